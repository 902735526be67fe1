/*
 * Highlights the ranking tab button that matches the current rank type and shows the other three
 * in their normal look. It works only through overrideSprite, so each Image's own sprite stays as
 * set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class spriteChanger : MonoBehaviour
{

	private variables variables;
	
	public GameObject btnRankMonthly;
	public GameObject btnRankWeekly;
	public GameObject btnRankDaily;
	public GameObject btnRankTotal;

	public Sprite alphaSprite;
	public Sprite totalSelected;
	public Sprite monthlySelected;
	public Sprite weeklySelected;
	public Sprite dailySelected;
	public Sprite totalNormal;
	public Sprite monthlyNormal;
	public Sprite weeklyNormal;
	public Sprite dailyNormal;

	void Awake ()
	{
		variables = GameObject.FindWithTag("variables").GetComponent("variables") as variables;
	}


	/// <summary>
	/// Resets all four buttons first, then overrides one for "daily", "weekly", "monthly" or
	/// "totally". Any other rank type leaves every button as it was, without the reset.
	/// </summary>
	public void SetBtnColorRed ()
	{
		string presentRankType = variables.PresentRankType();
		
		if(presentRankType == "daily")
		{
			SetBtnColorAlpha();
			Image buttonDailyImage = btnRankDaily.GetComponent("Image") as Image;
			buttonDailyImage.overrideSprite = dailySelected;
		}
		else if(presentRankType == "weekly")
		{
			SetBtnColorAlpha();
			Image buttonWeeklyImage = btnRankWeekly.GetComponent("Image") as Image;
			buttonWeeklyImage.overrideSprite = weeklySelected;
		}
		else if(presentRankType == "monthly")
		{
			SetBtnColorAlpha();
			Image buttonMonthlyImage = btnRankMonthly.GetComponent("Image") as Image;
			buttonMonthlyImage.overrideSprite = monthlySelected;
		}
		else if(presentRankType == "totally")
		{
			SetBtnColorAlpha();
			Image buttonTotalImage = btnRankTotal.GetComponent("Image") as Image;
			buttonTotalImage.overrideSprite = totalSelected;
		}
	}
	
	/// <summary>
	/// Puts each of the four buttons back on its normal sprite; SetBtnColorRed calls it before
	/// selecting one.
	/// </summary>
	public void SetBtnColorAlpha ()
	{
		Image buttonDailyImage = btnRankDaily.GetComponent("Image") as Image;
		buttonDailyImage.overrideSprite = dailyNormal;
		
		Image buttonWeeklyImage = btnRankWeekly.GetComponent("Image") as Image;
		buttonWeeklyImage.overrideSprite = weeklyNormal;
		
		Image buttonMonthlyImage = btnRankMonthly.GetComponent("Image") as Image;
		buttonMonthlyImage.overrideSprite = monthlyNormal;
		
		Image buttonTotalImage = btnRankTotal.GetComponent("Image") as Image;
		buttonTotalImage.overrideSprite = totalNormal;
	}
}
