/*
 * Drives the transition box's Animator by playing its fadeIn, fadeOut, stand and standAlpha
 * states, and shows or hides the box itself.
 */
using UnityEngine;

[System.Serializable]
public class transition : MonoBehaviour
{
	public GameObject transitionBox;

	private Animator anim;
	
	void Awake ()
	{
		// transitionBox must be assigned before Awake runs.
		anim = transitionBox.GetComponent(typeof(Animator)) as Animator;
	}

	void Start ()
	{
	}

	public void FadeIn ()
	{
		anim.Play("fadeIn");
	}

	public void FadeOut ()
	{
		anim.Play("fadeOut");
	}

	public void SetVisible (bool booleanValue)
	{
		transitionBox.SetActive(booleanValue);
	}

	public void Stand ()
	{
		anim.Play("stand");
	}

	public void StandAlpha ()
	{
		anim.Play("standAlpha");
	}
}
