/*
 * Runs the ranking screen: Awake caches sibling components and top-bar texts and hides the heart
 * counters, then Start localizes labels, highlights the chosen period tab, raises alerts and calls
 * ViewRank, which shows the transition overlay and asks userData for server data. InitItems builds
 * one row per sprite name in column 6 of variables.ItemMass(), filling rank labels, heart counts
 * and badges, and then unlocks the menu buttons. BtnViewDetails records detailItemId and starts
 * the ShowWindowDetail coroutine, while Escape and the close button undo it. The flags
 * isShowWindow and isPop decide what Escape closes and whether the large detail badge is touched.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class UIRank : MonoBehaviour
{
	/// <summary>
	/// The component references from here to UITextLanguage are filled in Awake: variables comes
	/// from the object tagged "variables" and the rest from this GameObject, and later methods use
	/// them without null checks.
	/// </summary>
	private userData userData;

	private xmlReader xmlReader;

	private debugController debugController;

	private UICategory UICategory;

	private scrollController scrollController;

	private UIBtns UIBtns;

	private transition transition;

	private spriteChanger spriteChanger;

	private functions functions;

	private variables variables;

	private UITextLanguage UITextLanguage;

	private int totalItemCount;

	private int rankCount;

	private string devideString;

	/// <summary>
	/// Starts false and becomes true only at the end of InitItems; BtnHot, BtnSetting, BtnCategory,
	/// BtnFavorite and BtnRankType check it, so no scene change starts while rows are still being
	/// built.
	/// </summary>
	private bool isMenuCanTouch;

	/// <summary>
	/// Id of the item shown in the detail window, set by BtnViewDetails and read by BtnVisit,
	/// BtnAddStar and BtnSubstractStar; BtnCloseWindowDetail sets it to 1000.
	/// </summary>
	private int detailItemId;

	/// <summary>
	/// Holds "none", "add" or "substract", set by the star buttons and by BtnCloseWindowDetail.
	/// </summary>
	private string countMode;

	/// <summary>
	/// Prefabs cloned for each row in InitItems: item is the row, rankNum the rank label and
	/// totalHeart the total-heart badge.
	/// </summary>
	public GameObject item;

	public GameObject rankNum;

	public GameObject windowDetail;

	public GameObject UIHeart;

	public GameObject totalHeart;

	/// <summary>
	/// The large sprites go on the detail window badge through SetBadgeOn/SetBadgeOff, and the
	/// small ones on a row badge through SetSmallBadgeOn/SetSmallBadgeOff.
	/// </summary>
	public Sprite badgeHeartRed;

	public Sprite badgeHeartGray;

	public Sprite badgeSmallHeartRed;

	public Sprite badgeSmallHeartGray;

	/// <summary>
	/// Placed on each row's btnViewDetails before that button is cloned.
	/// </summary>
	public Sprite blankSprite;

	/// <summary>
	/// Popup prefabs: pop is used by OpenMoreHearts and pop2 by OpenAlertConnection.
	/// </summary>
	public GameObject pop;

	public GameObject pop2;

	/// <summary>
	/// Label objects whose Text components receive localized strings in Start.
	/// </summary>
	public GameObject txtBtnHot;

	public GameObject txtBtnRank;

	public GameObject txtBtnCategory;

	public GameObject txtBtnFavorite;

	public GameObject txtBtnSetting;

	public GameObject txtAd;

	public GameObject txtTotally;

	public GameObject txtMonthly;

	public GameObject txtWeekly;

	public GameObject txtDaily;

	public GameObject txtBtnShare;

	public GameObject txtBtnVisit;

	public GameObject txtBannerPosition;

	/// <summary>
	/// Escape checks isShowWindow before isPop, so when both are true one press closes only the
	/// detail window.
	/// </summary>
	private bool isShowWindow;

	private bool isPop;

	private Text textLeftHeartCount;

	private Text textTotalHeartCount;

	private GameObject badgeMyHeartCount;

	/// <summary>
	/// Awake runs before Start. It hides the detail window and the top-bar heart counters and sets
	/// countMode to "none".
	/// </summary>
	public virtual void Awake()
	{
		Debug.Log(string.Concat("########  frameCount : ", Time.realtimeSinceStartup));
                variables = GameObject.FindGameObjectWithTag("variables").GetComponent<variables>();
                userData = GetComponent<userData>();
                xmlReader = GetComponent<xmlReader>();
                debugController = GetComponent<debugController>();
                UICategory = GetComponent<UICategory>();
                scrollController = GetComponent<scrollController>();
                transition = GetComponent<transition>();
                spriteChanger = GetComponent<spriteChanger>();
                functions = GetComponent<functions>();
                UITextLanguage = GetComponent<UITextLanguage>();
                // These must be cached before UIHeartHide(true) below deactivates them, because
                // GameObject.Find does not return inactive objects.
                textLeftHeartCount = (Text) GameObject.Find("Canvas/UItop/textLeftHeartCount").GetComponent(typeof(Text));
		textTotalHeartCount = (Text)GameObject.Find("Canvas/UItop/textTotalHeartCount").GetComponent(typeof(Text));
		badgeMyHeartCount = GameObject.Find("Canvas/UItop/badgeLeftHeartCount");

		windowDetail.SetActive(false);
		isShowWindow = false;
		isPop = false;

		UIHeartHide(true);
		countMode = "none";
	}

	public virtual void Start()
	{
		Debug.Log(string.Concat("########  frameCount : ", Time.realtimeSinceStartup));
		// Marks the current scene as "rank" in the shared variables before anything else reads it.
		variables.SetPresentScene("rank");

		// The menu buttons store "first" when leaving a screen, so arriving with it selects the
		// "totally" tab by default.
		if (variables.PresentRankType() == "first") variables.SetPresentRankType("totally");

		((Text)txtBtnHot.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnHot");
		((Text)txtBtnRank.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnRank");
		((Text)txtBtnCategory.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnCategory");
		((Text)txtBtnFavorite.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnFavorite");
		((Text)txtBtnSetting.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnSetting");

		((Text)txtAd.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("txtAd");
		((Text)txtTotally.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("totally");
		((Text)txtMonthly.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("monthly");
		((Text)txtWeekly.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("weekly");
		((Text)txtDaily.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("daily");
		((Text)txtBtnShare.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("sharePic");
		((Text)txtBtnVisit.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("seeMore");
		((Text)txtBannerPosition.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("txtBannerPosition");

		// The selected tab's label turns white and the other three turn black. Any other rank type
		// leaves the colors as the scene has them.
		var rankType = variables.PresentRankType();
		if (rankType == "totally")
		{
			((Text)txtTotally.GetComponent(typeof(Text))).color = new Color(1, 1, 1, 1);
			((Text)txtMonthly.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtWeekly.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtDaily.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
		}
		else if (rankType == "monthly")
		{
			((Text)txtTotally.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtMonthly.GetComponent(typeof(Text))).color = new Color(1, 1, 1, 1);
			((Text)txtWeekly.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtDaily.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
		}
		else if (rankType == "weekly")
		{
			((Text)txtTotally.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtMonthly.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtWeekly.GetComponent(typeof(Text))).color = new Color(1, 1, 1, 1);
			((Text)txtDaily.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
		}
		else if (rankType == "daily")
		{
			((Text)txtTotally.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtMonthly.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtWeekly.GetComponent(typeof(Text))).color = new Color(0, 0, 0, 1);
			((Text)txtDaily.GetComponent(typeof(Text))).color = new Color(1, 1, 1, 1);
		}

		// The offline popup does not stop the flow, so ViewRank still runs below.
		if (Application.internetReachability == NetworkReachability.NotReachable) OpenAlertConnection();

		// With zero or fewer hearts left, the more-hearts button plays its alert animation.
		if (variables.MyLeftHeartCount() <= 0) AlertMoreHearts();

		ViewRank();
	}

	/// <summary>
	/// Shows the transition overlay and requests server data. InitItems hides the overlay again
	/// when it finishes building the rows.
	/// </summary>
	public virtual void ViewRank()
	{
		Debug.Log(string.Concat("########  frameCount : ", Time.realtimeSinceStartup));

		transition.SetVisible(true);
		spriteChanger.SetBtnColorRed();
		userData.GetServerData();
	}

	/// <summary>
	/// Escape handling: with no window and no popup open it returns to the title scene; otherwise
	/// it closes the detail window first and the popup only when no window is open.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!isShowWindow && !isPop)
			{
				SceneManager.LoadScene("title");
			}
			else if (isShowWindow)
			{
				windowDetail.SetActive(false);
				UIHeartHide(true);
				GameObject.Find("Canvas/UItop/panelBtnsRankType").SetActive(true);
				isShowWindow = false;
			}
			else if (isPop)
			{
				Destroy(GameObject.FindWithTag("popup"));
				AlertStopMoreHearts();
				isPop = false;
			}
		}
	}

	/// <summary>
	/// Instantiate names the clone with a "(Clone)" suffix, so it is renamed "popup2" to let the
	/// path lookup below find its noticeMessage child under the object named Canvas.
	/// </summary>
	public virtual void OpenAlertConnection()
	{
		var popupObj = (GameObject) Instantiate(pop2, new Vector3(0, 0, 0), Quaternion.identity);
                popupObj.transform.SetParent((RectTransform)GameObject.FindWithTag("canvas").GetComponent(typeof(RectTransform)));
                popupObj.transform.localScale = new Vector3(13.8f, 22.9f, 1);
                popupObj.name = "popup2";

                ((Text)GameObject.Find("Canvas/popup2/noticeMessage").GetComponent(typeof(Text))).text =
                    UITextLanguage.GetUIText("alertNetwork");
	}

	/// <summary>
	/// Reads parallel columns 3 to 7 of ItemMass (title, designer, URL, sprite name, total hearts)
	/// by row index i. A row's own heart count comes from MyUsedHeartValueArray at the position
	/// where its sprite name appears in XmlSpriteNameArray.
	/// </summary>
	public virtual void InitItems()
	{
		var itemMass = variables.ItemMass();
		var itemTitleArray = (itemMass[3] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[3], typeof(Array));
		var itemDesignerArray = (itemMass[4] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[4], typeof(Array));
		var itemURLArray = (itemMass[5] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[5], typeof(Array));
		var spriteNameArray = (itemMass[6] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[6], typeof(Array));
		var itemHeartArray = (itemMass[7] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[7], typeof(Array));
		var xmlSpriteNameArray = variables.XmlSpriteNameArray();
		// Converted to string[] so that System.Array.IndexOf can match sprite names as strings.
		var xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
		var myUsedHeartValueArray = variables.MyUsedHeartValueArray();

		GameObject itemObj = null;
		GameObject rankNumObj = null;
		GameObject totalHeartObj = null;

		var itemsPanel = (RectTransform) GameObject.FindWithTag("itemsPanel").GetComponent("RectTransform");
		UIHeartHide(true);

		var itemPath = "Canvas/contentsPanel/scrollView/itemsPanel/";
		// One row per sprite name, named "item" plus that name; sprite name 12 gives "item12",
		// which the path lookups here and SetSmallBadgeOn/SetSmallBadgeOff depend on.
		for (var i = 0; i <= spriteNameArray.length - 1; i++)
		{
			itemObj = (GameObject) Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
			itemObj.transform.SetParent(itemsPanel);
			itemObj.name = "item" + spriteNameArray[i];

			rankNumObj = (GameObject) Instantiate(rankNum, new Vector3(1, 0, 0), Quaternion.identity);
			rankNumObj.transform.SetParent((RectTransform) itemObj.GetComponent("RectTransform"));
			rankNumObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			// Suffix by index: i=0 gives "1st", i=1 gives "2nd", i=2 gives "3rd" and every later
			// index gives "th", so i=3 gives "4th".
			switch (i)
			{
				case 0:
					((Text) rankNumObj.GetComponentInChildren(typeof(Text))).text = string.Empty + (i + 1) + "st";
					break;
				case 1:
					((Text) rankNumObj.GetComponentInChildren(typeof(Text))).text = string.Empty + (i + 1) + "nd";
					break;
				case 2:
					((Text) rankNumObj.GetComponentInChildren(typeof(Text))).text = string.Empty + (i + 1) + "rd";
					break;
				default:
					((Text) rankNumObj.GetComponentInChildren(typeof(Text))).text = string.Empty + (i + 1) + "th";
					break;
			}

			totalHeartObj = (GameObject) Instantiate(totalHeart, new Vector3(0, 0, 0), Quaternion.identity);
			totalHeartObj.transform.SetParent((RectTransform) itemObj.GetComponent("RectTransform"));
			var totalHeartRect = (RectTransform) totalHeartObj.GetComponent(typeof(RectTransform));
			// position returns a copy, so each axis is edited on the copy and written back. This
			// places the badge at world x=355, y=-392.
			var totalHeartPosition = totalHeartRect.position;
			totalHeartPosition.x = 355;
			totalHeartRect.position = totalHeartPosition;
			totalHeartPosition = totalHeartRect.position;
			totalHeartPosition.y = -392;
			totalHeartRect.position = totalHeartPosition;

			// The full-path lookups succeed only while the row is active and still named "item"
			// plus its sprite name, which is why the row is deactivated only at the end of the
			// loop.
			var textHeartCount = (Text) GameObject.Find(itemPath + itemObj.name + "/textHeartCount").GetComponent("Text");
			var textTitle = (Text) GameObject.Find(itemPath + itemObj.name + "/txtTitle").GetComponent("Text");
			var textDesigner = (Text) GameObject.Find(itemPath + itemObj.name + "/txtDesigner").GetComponent("Text");
			var textRankTotalHeart = (Text) GameObject.Find(itemPath + itemObj.name + "/rankTotalHeart(Clone)/txtRankTotalHeart")
				.GetComponent("Text");
			// Same object as textHeartCount; SetMyHeartCount below overwrites the text written to
			// it a few lines later.
			var textHeartCountAll = (Text) GameObject.Find(itemPath + itemObj.name + "/textHeartCount").GetComponent(typeof(Text));

			// The original button is renamed "view" plus the sprite name, given the blank sprite
			// and cloned under the row. The clone stays visible and the original is deactivated.
			var btnViewDetails = itemObj.transform.FindChild("btnViewDetails").gameObject;
			btnViewDetails.name = "view" + spriteNameArray[i];
			var btnImage = (Image) btnViewDetails.GetComponent("Image");
			btnImage.sprite = blankSprite;

			var btnViewDetailsCopy =
				(GameObject) Instantiate(btnViewDetails, btnViewDetails.transform.position, Quaternion.identity);
			btnViewDetailsCopy.transform.SetParent((RectTransform) itemObj.GetComponent("RectTransform"));
			btnViewDetailsCopy.name = "view" + spriteNameArray[i];
			btnViewDetails.SetActive(false);

			var btnHeartViewDetails = itemObj.transform.FindChild("btnHeartViewDetails").gameObject;
			btnHeartViewDetails.name = "view" + spriteNameArray[i];

			// Looked up by path before the rename, because the old name would no longer match
			// afterwards.
			var btnScreenshot = GameObject.Find(itemPath + itemObj.name + "/btnScreenshot");
			btnScreenshot.name = "view" + spriteNameArray[i];

			textHeartCount.text = string.Empty +
			               myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())];
			// Title reads "Title ( by Designer )". The txtDesigner label shows column 5, the same
			// value BtnVisit opens as a URL.
			textTitle.text = string.Empty + itemTitleArray[i] + " ( by " + itemDesignerArray[i] + " )";
			textDesigner.text = itemURLArray[i].ToString();
			textRankTotalHeart.text = string.Empty + itemHeartArray[i];

			// int.Parse throws FormatException unless both the heart value and the sprite name are
			// integer strings.
			SetMyHeartCount(textHeartCountAll,
				int.Parse(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())].ToString()),
				int.Parse(string.Empty + spriteNameArray[i]));

			InitChildItemPosition(itemObj, rankNumObj, i);
			// InitItems leaves every row it creates inactive.
			itemObj.SetActive(false);
		}

		textTotalHeartCount.text = " /" + variables.MyTotalHeartCount();

		// The id argument has no effect in the "leftHeart" branch.
		SetUIText("leftHeart", 1);

		ResetItemsPanelSize();
		scrollController.SetScrollNormalize();
		transition.SetVisible(false);
		Debug.Log(string.Concat("########  frameCount : ", Time.realtimeSinceStartup));
		isMenuCanTouch = true;
	}

	/// <summary>
	/// Text is blank for 0 or 1 and shows the number from 2 up. For example, 0 gives gray badges, 1
	/// gives red badges with no number and 3 gives "3" with red badges. SetBadgeOn/SetBadgeOff
	/// change the large badge only while the detail window is open.
	/// </summary>
	public virtual void SetMyHeartCount(Text textHeartCountAll, int heartValue, int spriteName)
	{
		if (heartValue <= 1)
		{
			textHeartCountAll.text = string.Empty;

			if (heartValue <= 0)
			{
				SetSmallBadgeOff(spriteName);
				SetBadgeOff();
			}
			else if (heartValue == 1)
			{
				SetSmallBadgeOn(spriteName);
				SetBadgeOn();
			}
		}
		else
		{
			textHeartCountAll.text = heartValue.ToString();
			SetSmallBadgeOn(spriteName);
			SetBadgeOn();
		}
	}

	/// <summary>
	/// "leftHeart" refreshes the top-bar count and its position. "heartCount" refreshes row idValue
	/// and the detail window, and any other string does nothing.
	/// </summary>
	public virtual void SetUIText(string textTypeValue, int idValue)
	{
		var itemMass = variables.ItemMass();
		var spriteNameArray = (itemMass[6] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[6], typeof(Array));
		var xmlSpriteNameArray = variables.XmlSpriteNameArray();
		var xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
		var myUsedHeartValueArray = variables.MyUsedHeartValueArray();

		if (textTypeValue == "leftHeart")
		{
			textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
			ResetUIPosition();
		}
		else if (textTypeValue == "heartCount")
		{
			var itemHeartText = (Text) GameObject.Find("Canvas/contentsPanel/scrollView/itemsPanel/item" + idValue +
			                                           "/textHeartCount").GetComponent(typeof(Text));
			var detailHeartText = (Text) GameObject.Find("Canvas/windowDetail/item/textHeartCount").GetComponent(typeof(Text));

			// Only the first entry whose sprite name parses to idValue is handled. A count of 0 or
			// 1 blanks the text and sets the small badge, and a count from 2 up writes the number
			// without touching the badge.
			for (var i = 0; i <= spriteNameArray.length - 1; i++)
			{
				if (idValue == int.Parse(spriteNameArray[i].ToString()))
				{
					var heartValue = myUsedHeartValueArray[
						System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())];

					if (int.Parse(heartValue.ToString()) <= 1)
					{
						itemHeartText.text = string.Empty;

						if (int.Parse(heartValue.ToString()) <= 0)
						{
							SetSmallBadgeOff(int.Parse(spriteNameArray[i].ToString()));
							break;
						}

						if (int.Parse(heartValue.ToString()) == 1)
						{
							SetSmallBadgeOn(int.Parse(spriteNameArray[i].ToString()));
							break;
						}
					}
					else if (int.Parse(heartValue.ToString()) >= 2)
					{
						itemHeartText.text = heartValue.ToString();
						break;
					}
				}
			}

			// Looks up idValue's own decimal text, so it matches "12" but not "012".
			var detailHeartValue = myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())];
			if (int.Parse(detailHeartValue.ToString()) <= 1)
			{
				detailHeartText.text = string.Empty;

				if (int.Parse(detailHeartValue.ToString()) <= 0) SetBadgeOff();
				else if (int.Parse(detailHeartValue.ToString()) == 1) SetBadgeOn();
			}
			else if (int.Parse(detailHeartValue.ToString()) >= 2)
			{
				detailHeartText.text = detailHeartValue.ToString();
			}
		}
	}

	/// <summary>
	/// SetParent without a second argument keeps the world transform, so local scale is reset to 1
	/// first. Row y is 0.8 - 0.69*objCount (row 2 gives -0.58), and the rank label sits at x=-0.42,
	/// 0.045 lower (row 2 gives -0.625).
	/// </summary>
	public virtual void InitChildItemPosition(GameObject obj, GameObject childObj, int objCount)
	{
		var objRect = (RectTransform) obj.GetComponent("RectTransform");
		var childRect = (RectTransform) childObj.GetComponent("RectTransform");
		objRect.localScale = new Vector3(1, 1, 1);

		var objPosition = objRect.position;
		objPosition.y = objCount * -0.69f + 0.8f;
		objRect.position = objPosition;

		var childPosition = childRect.position;
		childPosition.x = -0.42f;
		childRect.position = childPosition;

		childPosition = childRect.position;
		childPosition.y = objCount * -0.69f + 0.755f;
		childRect.position = childPosition;
	}

	/// <summary>
	/// A coroutine started by BtnViewDetails. isShowWindow is set first so that the
	/// SetBadgeOn/SetBadgeOff calls below reach the large badge.
	/// </summary>
	public virtual System.Collections.IEnumerator ShowWindowDetail(int idValue)
	{
		windowDetail.SetActive(true);
		isShowWindow = true;
		UIHeartHide(false);
		ResetUIPosition();

		var itemMass = variables.ItemMass();
		var itemTitleArray = (itemMass[3] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[3], typeof(Array));
		var itemDesignerArray = (itemMass[4] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[4], typeof(Array));
		var itemURLArray = (itemMass[5] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[5], typeof(Array));
		var spriteNameArray = (itemMass[6] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[6], typeof(Array));
		var itemHeartArray = (itemMass[7] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[7], typeof(Array));
		var xmlSpriteNameArray = variables.XmlSpriteNameArray();
		var myUsedHeartValueArray = variables.MyUsedHeartValueArray();
		var objPath = "Canvas/windowDetail/item/";

		for (var i = 0; i <= spriteNameArray.length - 1; i++)
		{
			if (idValue == int.Parse(string.Empty + spriteNameArray[i]))
			{
				((Text) GameObject.Find(objPath + "txtTitle").GetComponent(typeof(Text))).text =
					string.Empty + itemTitleArray[i];
				((Text) GameObject.Find(objPath + "txtDesigner").GetComponent(typeof(Text))).text =
					"by " + itemDesignerArray[i];
				((Text) GameObject.Find(objPath + "txtURL").GetComponent(typeof(Text))).text =
					string.Empty + itemURLArray[i];

				// Uses the same suffix rule as InitItems: index 0 gives "1st" and index 5 gives
				// "6th".
				switch (i)
				{
					case 0:
						((Text) GameObject.Find(objPath + "txtRanking").GetComponent(typeof(Text))).text =
							string.Empty + (i + 1) + "st";
						break;
					case 1:
						((Text) GameObject.Find(objPath + "txtRanking").GetComponent(typeof(Text))).text =
							string.Empty + (i + 1) + "nd";
						break;
					case 2:
						((Text) GameObject.Find(objPath + "txtRanking").GetComponent(typeof(Text))).text =
							string.Empty + (i + 1) + "rd";
						break;
					default:
						if (i >= 3)
							((Text) GameObject.Find(objPath + "txtRanking").GetComponent(typeof(Text))).text =
								string.Empty + (i + 1) + "th";
						break;
				}

				Sprite loadedSprite = null;
				// Resource names are zero-padded from idValue: 7 loads "007", 42 loads "042" and
				// 100 or more loads the name as it is. Resources.Load is synchronous, and yielding
				// the sprite only resumes the coroutine on the next frame.
				if (idValue <= 9)
				{
					loadedSprite =
						(Sprite) Resources.Load("00" + spriteNameArray[i], typeof(Sprite));
					yield return loadedSprite;
				}
				else if (idValue >= 10 && idValue <= 99)
				{
					loadedSprite =
						(Sprite) Resources.Load("0" + spriteNameArray[i], typeof(Sprite));
					yield return loadedSprite;
				}
				else if (idValue >= 100)
				{
					var spriteName = spriteNameArray[i] as string ??
					                 (string) RuntimeServices.Coerce(spriteNameArray[i], typeof(string));
					loadedSprite =
						(Sprite) Resources.Load(spriteName, typeof(Sprite));
					yield return loadedSprite;
				}

				Debug.Log("========================================= loaded sprite : " +
				          loadedSprite);
				var screenShotImage = ((Image) GameObject.Find(objPath + "screenShot").GetComponent(typeof(Image)));
				screenShotImage.overrideSprite = loadedSprite;
				// Sets the screenshot's local scale to 245 by 210 and its world y to 0.55.
				GameObject.Find(objPath + "screenShot").transform.localScale = new Vector3(245, 210, 1);

				float y = 0.55f;
				var screenShotPosition = GameObject.Find(objPath + "screenShot").transform.position;
				screenShotPosition.y = y;
				GameObject.Find(objPath + "screenShot").transform.position = screenShotPosition;

				var xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];

				// A count of 0 gives gray badges, 1 gives red badges and 2 or more shows the
				// number with red badges. A negative count blanks the text and leaves both badges
				// as they were.
				if (int.Parse(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())]
					    .ToString()) <= 1)
				{
					((Text) GameObject.Find(objPath + "textHeartCount").GetComponent(typeof(Text))).text =
						string.Empty;

					if (int.Parse(myUsedHeartValueArray[
							System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())]
						.ToString()) == 0)
					{
						SetBadgeOff();
						SetSmallBadgeOff(idValue);
					}
					else if (int.Parse(myUsedHeartValueArray[
							System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())]
						.ToString()) == 1)
					{
						SetBadgeOn();
						SetSmallBadgeOn(idValue);
					}
				}
				else
				{
					((Text) GameObject.Find(objPath + "textHeartCount").GetComponent(typeof(Text))).text =
						(string) (myUsedHeartValueArray[
							System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())] as string ??
						          (string) RuntimeServices.Coerce(
							          myUsedHeartValueArray[
								          System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())],
							          typeof(string)));
					SetBadgeOn();
					SetSmallBadgeOn(idValue);
				}

				((Text) GameObject.Find("Canvas/windowDetail/item/txtRankHeartCount").GetComponent(typeof(Text))).text =
					itemHeartArray[i].ToString();
				break;
			}
		}
	}

	/// <summary>
	/// "timeout" reuses the connection popup. "dataNothing" stores errorType for the alertError
	/// scene; LoadScene completes only on the next frame, so the key is written before that scene
	/// starts. Other strings are ignored.
	/// </summary>
	public virtual void SetAlert(string type)
	{
		switch (type)
		{
			case "timeout":
				OpenAlertConnection();
				break;
			case "dataNothing":
				SceneManager.LoadScene("alertError");
				PlayerPrefs.SetString("errorType", "rankDataNothing");
				break;
		}
	}

	public virtual void ResetItemsPanelSize()
	{
		// Height is 475 per entry of variables.SpriteNameArray(), not of the ItemMass column, so
		// 20 entries give 720 by 9500.
		var spriteNameArray = variables.SpriteNameArray();

		var itemsPanel = GameObject.FindWithTag("itemsPanel");
		var panelRect = (RectTransform) itemsPanel.GetComponent("RectTransform");
		int itemHeight = 475;

		panelRect.sizeDelta = new Vector2(720, itemHeight * spriteNameArray.length);
	}

	/// <summary>
	/// The text always comes from variables.MyTotalHeartCount(); countValue does not change it.
	/// </summary>
	public virtual void SetUserTotalHeartCount(int countValue)
	{
		textTotalHeartCount.text = " /" + variables.MyTotalHeartCount();
	}

	/// <summary>
	/// Does nothing unless the detail window is open.
	/// </summary>
	public virtual void SetBadgeOn()
	{
		if (isShowWindow)
		{
			var badgeObj = GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
			Image badgeImage = (Image) badgeObj.GetComponent("Image");
			badgeImage.sprite = badgeHeartRed;
		}
	}

	public virtual void SetBadgeOff()
	{
		if (isShowWindow)
		{
			var badgeObj = GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
			Image badgeImage = (Image) badgeObj.GetComponent("Image");
			badgeImage.sprite = badgeHeartGray;
		}
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so row "item" plus idValue must be active when
	/// this runs.
	/// </summary>
	public virtual void SetSmallBadgeOn(int idValue)
	{
		var badgeObj = GameObject.Find("Canvas/contentsPanel/scrollView/itemsPanel/item" + idValue +
		                             "/panelHeartCountActiveHeart");
		Image badgeImage = (Image) badgeObj.GetComponent("Image");
		badgeImage.sprite = badgeSmallHeartRed;
	}

	public virtual void SetSmallBadgeOff(int idValue)
	{
		var badgeObj = GameObject.Find("Canvas/contentsPanel/scrollView/itemsPanel/item" + idValue +
		                             "/panelHeartCountActiveHeart");
		Image badgeImage = (Image) badgeObj.GetComponent("Image");
		badgeImage.sprite = badgeSmallHeartGray;
	}

	/// <summary>
	/// Returns column 7 of the first entry whose sprite name parses to idValue, or 0 when no entry
	/// matches.
	/// </summary>
	public virtual int RankHeartNum(int idValue)
	{
		var itemMass = variables.ItemMass();
		var spriteNameArray = (itemMass[6] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[6], typeof(Array));
		var itemHeartArray = (itemMass[7] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[7], typeof(Array));

		int heartNum = 0;

		for (var i = 0; i <= spriteNameArray.length - 1; i++)
		{
			if (idValue == int.Parse(string.Empty + spriteNameArray[i]))
			{
				heartNum = int.Parse(string.Empty + itemHeartArray[i]);
				break;
			}
		}

		return heartNum;
	}

	/// <summary>
	/// Finds the column-5 value for detailItemId. If no entry matches, url stays null when it is
	/// handed to Application.OpenURL.
	/// </summary>
	public virtual void BtnVisit()
	{
		var itemMass = variables.ItemMass();
		var itemURLArray = (itemMass[5] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[5], typeof(Array));
		var spriteNameArray = (itemMass[6] as Array) ?? (Array) RuntimeServices.Coerce(itemMass[6], typeof(Array));

		string url = null;
		for (var i = 0; i <= spriteNameArray.length - 1; i++)
		{
			if (detailItemId == int.Parse(string.Empty + spriteNameArray[i]))
			{
				url = string.Empty + itemURLArray[i].ToString();
				break;
			}
		}

		Application.OpenURL(url);
	}

	/// <summary>
	/// The star data is flagged as changed before the star is added for the item in the open detail
	/// window.
	/// </summary>
	public virtual void BtnAddStar()
	{
		countMode = "add";

		Debug.Log("detail item id : " + detailItemId);

		userData.SetStarDataChangeTrue();
		userData.AddStar(detailItemId);
	}

	public virtual void BtnSubstractStar()
	{
		countMode = "substract";

		userData.SetStarDataChangeTrue();
		userData.SubstractStar(detailItemId);
	}

	/// <summary>
	/// Shows the rank-type tabs again, hides the window and heart counters, and resets countMode
	/// and detailItemId.
	/// </summary>
	public virtual void BtnCloseWindowDetail()
	{
		GameObject.Find("Canvas/UItop/panelBtnsRankType").SetActive(true);

		countMode = "none";
		detailItemId = 1000;
		windowDetail.SetActive(false);
		isShowWindow = false;

		UIHeartHide(true);
	}

	/// <summary>
	/// true deactivates the three top-bar heart objects and false activates them.
	/// </summary>
	public virtual void UIHeartHide(bool booleanValue)
	{
		if (booleanValue)
		{
			GameObject.Find("Canvas/UItop/textLeftHeartCount").SetActive(false);
			GameObject.Find("Canvas/UItop/badgeLeftHeartCount").SetActive(false);
			GameObject.Find("Canvas/UItop/textTotalHeartCount").SetActive(false);
		}
		else if (!booleanValue)
		{
			GameObject.Find("Canvas/UItop/textLeftHeartCount").SetActive(true);
			GameObject.Find("Canvas/UItop/badgeLeftHeartCount").SetActive(true);
			GameObject.Find("Canvas/UItop/textTotalHeartCount").SetActive(true);
		}
	}

	/// <summary>
	/// Sets the shared no-hearts flag and starts the looping alert animation; AlertStopMoreHearts
	/// reverses both.
	/// </summary>
	public virtual void AlertMoreHearts()
	{
		variables.SetIsAlertNoHearts(true);
		Animator animator = (Animator) GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
		animator.Play("btnMoreHeartAlert");
	}

	public virtual void AlertStopMoreHearts()
	{
		variables.SetIsAlertNoHearts(false);
		Animator animator = (Animator) GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
		animator.Play("btnMoreHeartStand");
	}

	/// <summary>
	/// Refreshes both top-bar counts from variables after a reward.
	/// </summary>
	public virtual void GetRewarded()
	{
		textTotalHeartCount.text = " /" + variables.MyTotalHeartCount();
		textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
	}

	/// <summary>
	/// Moves the total-heart text by the digit count of the left hearts: 100 or more gives x=-0.21,
	/// 10 to 99 gives -0.24 and fewer gives -0.28, so 42 gives -0.24. Only runs while the window is
	/// open.
	/// </summary>
	public virtual void ResetUIPosition()
	{
		if (isShowWindow)
		{
			var totalHeartObj = GameObject.FindWithTag("myTotalHeartCount");

			if (variables.MyLeftHeartCount() >= 100)
			{
				var position = totalHeartObj.transform.position;
				position.x = -0.21f;
				totalHeartObj.transform.position = position;
			}
			else if (variables.MyLeftHeartCount() >= 10)
			{
				var position = totalHeartObj.transform.position;
				position.x = -0.24f;
				totalHeartObj.transform.position = position;
			}
			else if (variables.MyLeftHeartCount() < 10)
			{
				var position = totalHeartObj.transform.position;
				position.x = -0.28f;
				totalHeartObj.transform.position = position;
			}
		}
	}

	/// <summary>
	/// Renamed "popup" so the path lookup below finds it. isPop lets Escape destroy it through its
	/// "popup" tag.
	/// </summary>
	public virtual void OpenMoreHearts()
	{
		var popupObj =
			(GameObject) Instantiate(pop, new Vector3(0, 0, 0), Quaternion.identity);
		popupObj.transform.SetParent((RectTransform)GameObject.FindWithTag("canvas").GetComponent(typeof(RectTransform)));
		popupObj.transform.localScale = new Vector3(13.8f, 22.9f, 1);
		popupObj.name = "popup";
		isPop = true;

		((Text) GameObject.Find("Canvas/popup/noticeMessage").GetComponent(typeof(Text))).text =
			UITextLanguage.GetUIText("alertOpenAds");
	}

	/// <summary>
	/// Stops the alert, clears the popup state, then sends BtnAds to the object named
	/// mainController.
	/// </summary>
	public virtual void OpenAds()
	{
		AlertStopMoreHearts();
		// The popup is destroyed, as on Escape.
		UnityEngine.Object.Destroy(GameObject.FindWithTag("popup"));
		isPop = false;
		variables.SetIsAlertNoHearts(false);

		Animator animator = (Animator) GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
		animator.Play("btnMoreHeartStand");

		GameObject.Find("mainController").SendMessage("BtnAds");
	}

	/// <summary>
	/// Hides the tabs and heart counters and records the id before the coroutine runs, which then
	/// shows the counters again.
	/// </summary>
	public virtual void BtnViewDetails(int idValue)
	{
		SetUIText("leftHeart", idValue);
		UIHeartHide(true);
		GameObject.Find("Canvas/UItop/panelBtnsRankType").SetActive(false);
		detailItemId = idValue;
		StartCoroutine(ShowWindowDetail(idValue));
	}

	/// <summary>
	/// Storing "first" makes a later return to the rank scene open on the "totally" tab, as Start
	/// maps it. BtnSetting, BtnCategory and BtnFavorite follow the same steps.
	/// </summary>
	public virtual void BtnHot()
	{
		if (isMenuCanTouch)
		{
			transition.SetVisible(true);
			scrollController.IsScroll(false);
			variables.SetPresentRankType("first");
			SceneManager.LoadScene("ingameHot");
		}
	}

	public virtual void BtnSetting()
	{
		if (isMenuCanTouch)
		{
			transition.SetVisible(true);
			scrollController.IsScroll(false);
			variables.SetPresentRankType("first");
			SceneManager.LoadScene("ingameSetting");
		}
	}

	public virtual void BtnCategory()
	{
		if (isMenuCanTouch)
		{
			transition.SetVisible(true);
			scrollController.IsScroll(false);
			variables.SetPresentRankType("first");
			SceneManager.LoadScene("ingameCategory");
		}
	}

	public virtual void BtnFavorite()
	{
		if (isMenuCanTouch)
		{
			transition.SetVisible(true);
			scrollController.IsScroll(false);
			variables.SetPresentRankType("first");
			SceneManager.LoadScene("ingameFavorite");
		}
	}

	/// <summary>
	/// The rank menu is already open, so this only logs.
	/// </summary>
	public virtual void BtnRank()
	{
		if (isMenuCanTouch) Debug.Log("/// you selected same menu");
	}

	/// <summary>
	/// The overlay is shown even when touches are locked. When unlocked, the rank scene reloads and
	/// Start colors the new tab.
	/// </summary>
	public virtual void BtnRankType(string rankTypeValue)
	{
		transition.SetVisible(true);
		if (isMenuCanTouch)
		{
			scrollController.IsScroll(false);

			variables.SetPresentRankType(rankTypeValue);
			SceneManager.LoadScene("ingameRank");
		}
	}

	/// <summary>
	/// Rebuilds in place without a scene load: rows tagged "item" are destroyed (Destroy takes
	/// effect at the end of the frame), the type is stored and ViewRank fetches the data again.
	/// </summary>
	public virtual void ItemDestroy(string rankTypeValue)
	{
		scrollController.ScrollRectNormalize();

		var items = GameObject.FindGameObjectsWithTag("item");

		for (var i = 0; i < items.Length; i++)
			Destroy(items[i]);

		variables.SetPresentRankType(rankTypeValue);
		ViewRank();
	}
}
