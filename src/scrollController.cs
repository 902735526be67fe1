/*
 * Shows only the item rows near the scroll position and hides the rest, so screenshot sprites are
 * loaded just for rows close to view. InitScrollController shows the first five rows and starts
 * the per-frame loop. Each Update then turns the items panel's height into a pivot index.
 * SetVisibleItem fills visibleArray with rows newly within three of the pivot, and invisibleArray
 * with rows that fell out of range, and SetItemOn and SetItemOff apply both lists. previousPivot
 * carries the last pivot between frames, so only the difference is touched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class scrollController : MonoBehaviour
{
	private variables variables;

	private GameObject itemsPanel;
	private float visibleItemNum;
	/// <summary>
	/// Names of the rows to activate and load sprites for on the next SetItemOn; rebuilt on each
	/// Update.
	/// </summary>
	private Array visibleArray;
	/// <summary>
	/// Names of the rows to deactivate and blank on the next SetItemOff.
	/// </summary>
	private Array invisibleArray;
	private int previousPivot;
	private int pivot;
	/// <summary>
	/// Gates Update; stays false until InitScrollController or IsScroll(true) sets it.
	/// </summary>
	private bool isScroll;
	private ScrollRect scrollbox;
	private bool isFirst;

	/// <summary>
	/// Assigned to the screenShot images of hidden rows in place of their loaded sprites.
	/// </summary>
	public Sprite blankSprite;

	void Awake()
	{
		variables = GameObject.FindWithTag("variables").GetComponent("variables") as variables;
		itemsPanel = GameObject.FindWithTag("itemsPanel");
		
		previousPivot = 0;
		pivot = 0;
		isScroll = false;
		isFirst = true;
		
	}

	/// <summary>
	/// Scrolls back to the top (normalized position 1) and rebuilds the first window; the scroll
	/// rect is looked up by tag on every call.
	/// </summary>
	public void SetScrollNormalize()
	{
		scrollbox = GameObject.FindWithTag("scrollRect").GetComponent(typeof(ScrollRect)) as ScrollRect;
		pivot = 1;
		scrollbox.verticalNormalizedPosition = 1;

		InitScrollController();
	}
	
	/// <summary>
	/// Same reset as SetScrollNormalize, but the visible items are not reinitialized.
	/// </summary>
	public void ScrollRectNormalize()
	{
		scrollbox = GameObject.FindWithTag("scrollRect").GetComponent(typeof(ScrollRect)) as ScrollRect;
		pivot = 1;
		scrollbox.verticalNormalizedPosition = 1;
	}

	// Update is called once per frame
	void Update ()
	{
		if(isScroll)
		{
			pivot = SetScrollPivot();
			SetVisibleItem(pivot, previousPivot);
			SetItemOn();
			SetItemOff();
			
			// Saved only after both lists are applied, so the next frame diffs against this one.
			previousPivot = pivot;
		}
	}
	
	/**
	* Scroll Pivot Setter
	*/
	public int SetScrollPivot()
	{
		Array currentArray = variables.SpriteNameArray();

		// The panel's y position is scaled by 1.45 to give a row index; for example, y 4 gives 5.8
		// before parseInt.
		visibleItemNum = itemsPanel.transform.position.y * 1.45f;
		// Clamped to the range 0 to the row count; the negated comparisons also send NaN to 0.
		if(!(visibleItemNum > 0))
			visibleItemNum = 0;
		else if(!(visibleItemNum < currentArray.length))
			visibleItemNum = currentArray.length;
		
		return UnityBuiltins.parseInt(visibleItemNum);
	}

	/**
	 * InitScrollController
	 */
	public void InitScrollController ()
	{
		Array currentArray = variables.SpriteNameArray();
		
		int maxVal = 0;
		// At most five rows are shown at start; a three-row list shows indices 0 to 2.
		if(currentArray.length <= 5)
			maxVal = currentArray.length;
		else
			maxVal = 5;
		visibleArray = new Array();
		invisibleArray = new Array();
		
		for (var i = 0; i <= maxVal - 1; i++)
		{
			visibleArray.Add(currentArray[i]);
		}

		isFirst = true;
		
		SetItemOn();
		
		isScroll = true;
		// Reported through SendMessage to SetTask on this GameObject's components; taskManager's
		// SetTask turns "spriteLoaded" into a menu unlock on its next Update.
		SendMessage("SetTask", "spriteLoaded");
	}


	/**
	 *	Set Visible Item
	 */
	public void SetVisibleItem(int pivotValue, int previousPivotValue)
	{
		Array currentArray = variables.SpriteNameArray();
		// Both lists are rebuilt on each call; when the pivot is unchanged (diff 0) they stay
		// empty and nothing is toggled.
		visibleArray.Clear();
		invisibleArray.Clear();
		
		// The old and new windows each span the pivot plus or minus 3, clamped to the valid
		// indices 0 to length-1.
		int previousMin = (previousPivotValue - 3);
		if(previousMin <= 0)
			previousMin = 0;
		
		int previousMax = (previousPivotValue + 3);
		if(previousMax >= currentArray.length - 1)
			previousMax = currentArray.length - 1;
		
		var min = (pivotValue - 3);
		if(min <= 0)
			min = 0;
		
		var max = (pivotValue + 3);
		if(max >= currentArray.length - 1)
			max = currentArray.length - 1;

		var diff = previousPivotValue - pivotValue;
		if(diff < 0)
		{
			// Only rows past the old window are loaded; e.g. previous pivot 5, new pivot 7 gives
			// previousMax 8 and min 9, max 10.
			min = previousMax + 1;
			
			// After a jump larger than a window, the gap is skipped; for example, previous 5 and
			// new 20 give min 9, then 17, so rows 17 to 23 load.
			if((pivotValue - min) >= 4)
				min = pivotValue - 3;

			if(min <= 0)
				min = 0;


			for (var i = min; i <= max; i++)
			{
				visibleArray.Add(currentArray[i]);
			}

			// Rows from the old window's start up to pivot-4 are hidden; in the 5-to-7 example
			// these are rows 2 and 3.
			for (var j = previousMin; j <= (pivotValue - 4); j++)
			{
				invisibleArray.Add(currentArray[j]);
			}
		}
		else if(diff > 0)
		{
			// The mirror of the downward case: only rows above the old window are loaded.
			max = previousMin - 1;
			
			// Same gap skip as the downward case; for example, previous 20 and new 5 cap max at 8
			// instead of 16.
			if((max - pivotValue) >= 4)
				max = pivotValue + 3;
				
			if(max >= currentArray.length - 1)
				max = currentArray.length - 1;


			for (var k = min; k <= max; k++)
			{
				visibleArray.Add(currentArray[k]);
			}
			
			// Rows from pivot+4 to the old window's end are hidden; previous 7 and new 5 hide rows
			// 9 and 10.
			for (var l = (pivotValue + 4); l <= previousMax; l++)
			{
				invisibleArray.Add(currentArray[l]);
			}
		}
	}

	
	public void SetItemOn()
	{
		string itemPath = null;
		// The item path depends on the scene, so the same component serves both the hot window and
		// the contents scroll view.
		if(variables.PresentScene() == "hot")
			itemPath = "Canvas/windowHot/hotItemsPanel/item";
		else
			itemPath = "Canvas/contentsPanel/scrollView/itemsPanel/item";
		
		Array currentArray = variables.SpriteNameArray();
		Sprite spritePlaceholder = null;
		
		// isFirst forces item 0 on after each init, before the window loop; it is reset so later
		// frames skip it. An empty list has no item 0.
		if(isFirst == true && visibleArray.length > 0)
		{
			// Right after init, visibleArray[0] and currentArray[0] name the same row, so this
			// block loads that row's sprite.
			GameObject.Find(itemPath + visibleArray[0]).SetActive(true);
			isFirst = false;
			
			if(UnityBuiltins.parseInt("" + currentArray[0]) <= 9)
			{
				spritePlaceholder = Resources.Load("00" + currentArray[0], typeof(Sprite)) as Sprite;
				(GameObject.Find(itemPath + visibleArray[0] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = spritePlaceholder;
			}
			else if(UnityBuiltins.parseInt("" + currentArray[0]) >= 10 && UnityBuiltins.parseInt("" + currentArray[0]) <= 99)
			{
				spritePlaceholder = Resources.Load("0" + currentArray[0], typeof(Sprite)) as Sprite;
				(GameObject.Find(itemPath + visibleArray[0] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = spritePlaceholder;
			}
			else if(UnityBuiltins.parseInt("" + currentArray[0]) >= 100)
			{
				spritePlaceholder = Resources.Load("" + currentArray[0], typeof(Sprite)) as Sprite;
				(GameObject.Find(itemPath + visibleArray[0] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = spritePlaceholder;
			}
		}
		
		for (var i = 0; i <= visibleArray.length - 1; i++)
		{
			GameObject.Find(itemPath + visibleArray[i]).SetActive(true);
			
			// Sprite resources use three-digit zero padding: 7 loads "007", 42 loads "042" and 120
			// loads "120".
			if(UnityBuiltins.parseInt("" + visibleArray[i]) <= 9)
			{
				spritePlaceholder = Resources.Load("00" + visibleArray[i], typeof(Sprite)) as Sprite;
				(GameObject.Find(itemPath + visibleArray[i] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = spritePlaceholder;
			}
			else if(UnityBuiltins.parseInt("" + visibleArray[i]) >= 10 && UnityBuiltins.parseInt("" + visibleArray[i]) <= 99)
			{
				spritePlaceholder = Resources.Load("0" + visibleArray[i], typeof(Sprite)) as Sprite;
				(GameObject.Find(itemPath + visibleArray[i] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = spritePlaceholder;
			}
			else if(UnityBuiltins.parseInt("" + visibleArray[i]) >= 100)
			{
				spritePlaceholder = Resources.Load("" + visibleArray[i], typeof(Sprite)) as Sprite;
				(GameObject.Find(itemPath + visibleArray[i] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = spritePlaceholder;
			}
		}
	}
	
	// Scroll off
	public void SetItemOff ()
	{
		string itemPath = null;
		if(variables.PresentScene() == "hot")
			itemPath = "Canvas/windowHot/hotItemsPanel/item";
		else
			itemPath = "Canvas/contentsPanel/scrollView/itemsPanel/item";
		
		for (var i = 0; i <= invisibleArray.length - 1; i++)
		{
			// Hidden rows are deactivated and their screenshot is set to blankSprite, so a row
			// that comes back is reloaded through SetItemOn.
			GameObject.Find(itemPath + invisibleArray[i]).SetActive(false);
			
			(GameObject.Find(itemPath + invisibleArray[i] + "/screenShot").GetComponent(typeof(Image)) as Image).sprite = blankSprite;	
		}
	}
	
	/// <summary>
	/// Toggles the Update loop and empties both lists; with true, the next Update recomputes the
	/// lists from the pivots.
	/// </summary>
	public void IsScroll (bool boolValue)
	{
		isScroll = boolValue;
		visibleArray.Clear();
		print("++++++++++++++ visibleArray cleared : " + visibleArray);
		invisibleArray.Clear();
	}
}
