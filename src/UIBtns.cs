using UnityEngine;

[System.Serializable]
public class UIBtns : MonoBehaviour
{
	private variables variables;
	private userData userData;

	private bool isMenuLock;

	void Awake ()
	{
		variables = GameObject.FindWithTag("variables").GetComponent("variables") as variables;
		userData = GetComponent("userData") as userData;

		// Row buttons stay locked until the screen reports its items ready.
		isMenuLock = true;
	}

	public void SetIsMenuLockFalse ()
	{
		isMenuLock = false;
	}

	/// <summary>
	/// The list rows' buttons call this with themselves: view&lt;id&gt; opens the details, star&lt;id&gt;
	/// gives a heart and back&lt;id&gt; takes one back. Ignored while the menu is locked.
	/// </summary>
	public void BtnItem (GameObject button)
	{
		if(isMenuLock)
			return;

		string buttonName = button.name;

		if(buttonName.StartsWith("view"))
		{
			SendMessage("BtnViewDetails", int.Parse(buttonName.Substring(4)));
		}
		else if(buttonName.StartsWith("star"))
		{
			userData.AddStar(int.Parse(buttonName.Substring(4)));
		}
		else if(buttonName.StartsWith("back"))
		{
			userData.SubstractStar(int.Parse(buttonName.Substring(4)));
		}
	}

	/// <summary>
	/// Shows a rewarded ad; once it is watched, one more heart and the screen shows it.
	/// </summary>
	public void BtnAds ()
	{
		if(Ads.RewardedAd.Show())
		{
			variables.GetReward();
			SendMessage("GetRewarded");
		}
	}
}
