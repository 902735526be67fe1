/*
 * Collects completion signals sent by name to SetTask and acts on them in Update. Only
 * "spriteLoaded" triggers work: it unlocks the menu once through UIBtns. The UI, save and load
 * flags are cleared one frame later, and the two XML flags are set but never cleared here.
 */
using UnityEngine;

[System.Serializable]
public class taskManager : MonoBehaviour
{
	private UICategory UICategory;
	private UIRank UIRank;
	private UIBtns UIBtns;

	private bool isXmlLoaded;
	private bool isRankXmlLoaded;
	private bool isSpriteLoaded;
	private bool isSetUIElements;
	private bool isUserDataSaved;
	private bool isUserDataLoaded;


	void Awake ()
	{
		UICategory = GetComponent("UICategory") as UICategory;
		UIRank = GetComponent("UIRank") as UIRank;
		UIBtns = GetComponent("UIBtns") as UIBtns;

		isXmlLoaded = false;
		isSpriteLoaded = false;
		isSetUIElements = false;
		isUserDataSaved = false;
		isUserDataLoaded = false;
	}

	void Update ()
	{
		if(isSpriteLoaded == true)
		{
			UIBtns.SetIsMenuLockFalse();
			
			// Cleared so the unlock runs once per signal.
			isSpriteLoaded = false;
		}

		if(isSetUIElements == true)
			isSetUIElements = false;

		if(isUserDataSaved == true)
			isUserDataSaved = false;

		if(isUserDataLoaded == true)
			isUserDataLoaded = false;
	}

	public void SetTask(string taskName)
	{
		// Unrecognized task names are ignored.
		switch(taskName)
		{
		case "xmlLoaded":
			isXmlLoaded = true;
			break;

		case "rankXmlLoaded":
			isRankXmlLoaded = true;
			break;

		case "spriteLoaded":
			isSpriteLoaded = true;
			break;

		case "setUIElements":
			isSetUIElements = true;
			break;

		case "userDataSaved":
			isUserDataSaved = true;
			break;

		case "userDataLoaded":
			isUserDataLoaded = true;
			break;
		}
	}
}
