/*
 * Title screen: resets the isFirstCategory preference, fills three labels with localized text and
 * loads the ingameHot scene on the first touch.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class title : MonoBehaviour
{

	public GameObject subtitle;
	public GameObject start;
	public GameObject explain;

	private UITextLanguage UITextLanguage;
	
	void Awake ()
	{
		PlayerPrefs.SetInt("isFirstCategory", 0);

		// Looked up in Awake so it is ready when Start sets the labels.
		UITextLanguage = GetComponent("UITextLanguage") as UITextLanguage;
	}

	// Use this for initialization
	void Start ()
	{
		(subtitle.GetComponent(typeof(Text)) as Text).text = UITextLanguage.GetUIText("subtitle");
		(start.GetComponent(typeof(Text)) as Text).text = UITextLanguage.GetUIText("start");
		(explain.GetComponent(typeof(Text)) as Text).text = UITextLanguage.GetUIText("gameExplain");
	}

	void Update ()
	{
		if (Input.touchCount >= 1)
		{
			Application.LoadLevel("ingameHot");
		}
	}
}
