/*
 * Loads item records from an XML text asset into parallel string columns, caches them in the
 * shared variables component, and builds the item list for the present scene, which that scene's
 * UI then shows. GetItems and GetItemsLocal both start the MakeXmlArray coroutine; GetItems first
 * stores the sprite names and heart values that the hot and rank scenes match against the XML.
 * MakeXmlArray parses the XML only while variables reports it unloaded, then either calls
 * makeItemArray or, for an already cached rank or hot list, goes straight to that UI's InitItems.
 * makeItemArray filters the cached columns by scene, stores the result as an eight-column array in
 * variables, sets the matching loaded flag, and calls InitItems or opens an alert when nothing
 * matched.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using UnityScript.Lang;

public class xmlReader : MonoBehaviour {

	/// <summary>
	/// Set in Awake; every method below dereferences these, so Awake must have run before GetItems
	/// or GetItemsLocal is called.
	/// </summary>
	private debugController debugController;
	private appConfig appConfig;
	private userData userData;
	private UICategory UICategory;
	private UIRank UIRank;
	private UIFavorite UIFavorite;
	private UIHot UIHot;
	private variables variables;
	private TextAsset asset;
	private XmlDocument doc;
	private XmlNodeList nodes;
	private int xmlTotalItemCount;
	private int totalItemCount;

	/// <summary>
	/// Filled during the XML parse with one entry per str node, so index i in every column refers
	/// to the same item.
	/// </summary>
	private Array xmlItemIdArray;
	private Array xmlCategoryIdArray;
	private Array xmlCategoryNameArray;
	private Array xmlItemTitleArray;
	private Array xmlItemDesignerArray;
	private Array xmlItemURLArray;
	private Array xmlSpriteNameArray;

	private Array spriteNameArray;

	/// <summary>
	/// Rebuilt on each makeItemArray call and handed to variables inside the eight-column result.
	/// </summary>
	private Array itemIdArray;
	private Array categoryIdArray;
	private Array categoryNameArray;
	private Array itemTitleArray;
	private Array itemDesignerArray;
	private Array itemURLArray;




	/// <summary>
	/// Set only by GetItems, in matching order: entry i of the heart array belongs to entry i of
	/// the sprite array. Only the hot and rank branches read them.
	/// </summary>
	private Array receivedSpriteNameArray;
	private Array receivedItemHeartArray;


	//=== functions =======================================================================
	public void Awake () {

		// The variables component is found by tag on another object; the rest sit on this
		// GameObject. The "as" casts leave a field null when the component is absent.
		variables = GameObject.FindWithTag("variables").GetComponent("variables") as variables;
		debugController = GetComponent("debugController") as  debugController;
		appConfig = GetComponent("appConfig") as  appConfig;
		userData = GetComponent("userData") as  userData;
		UICategory = GetComponent("UICategory") as  UICategory;
		UIRank = GetComponent("UIRank") as  UIRank;
		UIHot = GetComponent("UIHot") as  UIHot;
		UIFavorite = GetComponent("UIFavorite") as  UIFavorite;

	}

	public void GetItems (Array receivedSpriteNameArrayValue, Array receivedItemHeartArrayValue) {

		receivedSpriteNameArray = receivedSpriteNameArrayValue;
		receivedItemHeartArray = receivedItemHeartArrayValue;

		StartCoroutine(MakeXmlArray());

	}

	/// <summary>
	/// Leaves the received arrays as they are, which fits the category and favorite scenes because
	/// their branches read only the cached XML columns.
	/// </summary>
	public void GetItemsLocal () {

		StartCoroutine(MakeXmlArray());

	}

	public IEnumerator MakeXmlArray () {	
		
		if(variables.IsXmlLoaded() == false){
			
			Debug.Log("///// XML loading");
			
			// New arrays each parse, so a parse never appends to columns from an earlier one.
			xmlItemIdArray = new Array();
			xmlCategoryIdArray = new Array();
			xmlCategoryNameArray = new Array();
			xmlItemTitleArray = new Array();
			xmlItemDesignerArray = new Array();
			xmlItemURLArray = new Array();
			xmlSpriteNameArray = new Array();
				
			// The path comes from variables; yielding the loaded asset resumes the coroutine on
			// the next frame.
			asset = (TextAsset)Resources.Load(variables.GetXmlFilePath());
			yield return asset;
				
			doc = new XmlDocument();
			doc.LoadXml (asset.text);
			
			// Selects each str element under the lang root; every str becomes one item.
			nodes = doc.SelectNodes("lang /str");
							
			foreach (XmlNode node in nodes) {
				// Each str must hold all seven child elements: SelectSingleNode returns null for a
				// missing one, reading InnerText then throws, and the coroutine stops before
				// anything is published.
				xmlItemIdArray.Add(node.SelectSingleNode("id").InnerText.ToString());				
				xmlCategoryIdArray.Add(node.SelectSingleNode("categoryId").InnerText.ToString());				
				xmlCategoryNameArray.Add(node.SelectSingleNode("categoryString").InnerText.ToString());				
				xmlItemTitleArray.Add(node.SelectSingleNode("title").InnerText.ToString());				
				xmlItemDesignerArray.Add(node.SelectSingleNode("designer").InnerText.ToString());				
				xmlItemURLArray.Add(node.SelectSingleNode("linkURL").InnerText.ToString());				
				xmlSpriteNameArray.Add(node.SelectSingleNode("spriteName").InnerText.ToString());				
			}

			// The columns are published before the loaded flag is set, so later calls that skip
			// the parse find them in variables.
			variables.SetXmlItemIdArray(xmlItemIdArray);
			variables.SetXmlCategoryIdArray(xmlCategoryIdArray);
			variables.SetXmlCategoryNameArray(xmlCategoryNameArray);
			variables.SetXmlItemTitleArray(xmlItemTitleArray);
			variables.SetXmlItemDesignerArray(xmlItemDesignerArray);
			variables.SetXmlItemURLArray(xmlItemURLArray);		
			variables.SetXmlSpriteNameArray(xmlSpriteNameArray);		
			variables.SetIsXmlLoaded(true);
		}else{
			Debug.Log(">>>>> XML load skiped");
		}

		// Rank and hot lists are cached per scene and rank type; a cached list is shown without
		// rebuilding. Category and favorite lists are always rebuilt.
		var presentScene = variables.PresentScene();
		if(presentScene == "rank") {
			var presentRankType = variables.PresentRankType();
			if(presentRankType == "totally"){
				if(variables.IsRankTLoaded() == false) {
					makeItemArray();
				} else {
					UIRank.InitItems();
				}
			}else if(presentRankType == "monthly"){
				if(variables.IsRankMLoaded() == false) {
					makeItemArray();
				} else {
					UIRank.InitItems();
				}
			}else if(presentRankType == "weekly"){
				if(variables.IsRankWLoaded() == false) {
					makeItemArray();
				} else {
					UIRank.InitItems();
				}
			}else if(presentRankType == "daily"){
				if(variables.IsRankDLoaded() == false) {
					makeItemArray();
				} else {
					UIRank.InitItems();
				}
			}

		} else if(presentScene == "hot") {
			if(variables.IsHotLoaded() == false) {
				makeItemArray();
			} else {
				UIHot.InitItems();
			}			
		} else {
			// Any other scene: category or favourites.
			makeItemArray();
		}
	}

	/// <summary>
	/// Reads the columns from variables rather than from the fields, so it also works when
	/// MakeXmlArray skipped the parse.
	/// </summary>
	public void makeItemArray () {
		
		Array xmlItemIdArray = variables.XmlItemIdArray();
		Array xmlCategoryIdArray = variables.XmlCategoryIdArray();
		Array xmlCategoryNameArray = variables.XmlCategoryNameArray();
		Array xmlItemTitleArray = variables.XmlItemTitleArray();
		Array xmlItemDesignerArray = variables.XmlItemDesignerArray();
		Array xmlItemURLArray = variables.XmlItemURLArray();		
		Array xmlSpriteNameArray = variables.XmlSpriteNameArray();	
		// ToBuiltin gives a string[] so System.Array.IndexOf can search the sprite names.
		var converted = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
		Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();	
		
		Array tempItemHeartArray = null;
		Array tempItemUserArray = new Array();
		
		itemIdArray = new Array();
		categoryIdArray = new Array();
		categoryNameArray = new Array();
		itemTitleArray = new Array();
		itemDesignerArray = new Array();
		itemURLArray = new Array();
		spriteNameArray = new Array();	
		tempItemHeartArray = new Array();
		
		//----------------------------------------------------
		// temporarily create array by received spriteName
		//----------------------------------------------------

		
		if(variables.PresentScene() == "hot" || variables.PresentScene() == "rank"){
			
			int index = 0;
			for(int i = 0; i <= (receivedSpriteNameArray.length-1); i++){
				// The lookup matches the received sprite name against the XML sprite names, so the
				// same index selects every field of that item. A name missing from the XML gives
				// -1, and that item is left out.
				index = System.Array.IndexOf(converted, receivedSpriteNameArray[i].ToString());
				if(index < 0) continue;
				
				itemIdArray.Add(xmlItemIdArray[index]);
				categoryIdArray.Add(xmlCategoryIdArray[index]);
				categoryNameArray.Add(xmlCategoryNameArray[index]);
				itemTitleArray.Add(xmlItemTitleArray[index]);
				itemDesignerArray.Add(xmlItemDesignerArray[index]);
				itemURLArray.Add(xmlItemURLArray[index]);		
				spriteNameArray.Add(xmlSpriteNameArray[index]);
				tempItemHeartArray.Add(receivedItemHeartArray[i]);
				
			}
			
		} else if(variables.PresentScene() == "favorite"){

			// Heart value i is read against XML item i, so this array must be in XML order. An
			// item is kept when its value parses to 1 or more; values "0", "2", "1" keep items 1
			// and 2.
			for(int i = 0; i <= (myUsedHeartValueArray.length-1); i++){
				if(UnityBuiltins.parseInt(myUsedHeartValueArray[i].ToString()) >= 1){
					itemIdArray.Add(xmlItemIdArray[i]);
					categoryIdArray.Add(xmlCategoryIdArray[i]);
					categoryNameArray.Add(xmlCategoryNameArray[i]);
					itemTitleArray.Add(xmlItemTitleArray[i]);
					itemDesignerArray.Add(xmlItemDesignerArray[i]);
					itemURLArray.Add(xmlItemURLArray[i]);		
					spriteNameArray.Add(xmlSpriteNameArray[i]);
					totalItemCount++;
				}
			}
			
		} else if (variables.PresentScene() == "category"){
			// Keeps items whose categoryId parses to the present category number; with
			// PresentCategoryNum 3, an item with categoryId "3" is kept and one with "4" is not.
			for(int i = 0; i <= (xmlSpriteNameArray.length-1); i++){
				if(UnityBuiltins.parseInt(xmlCategoryIdArray[i].ToString()) == variables.PresentCategoryNum()){
					itemIdArray.Add(xmlItemIdArray[i]);
					categoryIdArray.Add(xmlCategoryIdArray[i]);
					categoryNameArray.Add(xmlCategoryNameArray[i]);
					itemTitleArray.Add(xmlItemTitleArray[i]);
					itemDesignerArray.Add(xmlItemDesignerArray[i]);
					itemURLArray.Add(xmlItemURLArray[i]);		
					spriteNameArray.Add(xmlSpriteNameArray[i]);
					totalItemCount++;
				}
			}
		}
		
		
		// The column order is fixed as id, categoryId, categoryName, title, designer, URL, sprite
		// name, hearts. The heart column stays empty outside hot and rank.
		tempItemUserArray.Add(itemIdArray);
		tempItemUserArray.Add(categoryIdArray);
		tempItemUserArray.Add(categoryNameArray);
		tempItemUserArray.Add(itemTitleArray);
		tempItemUserArray.Add(itemDesignerArray);
		tempItemUserArray.Add(itemURLArray);
		tempItemUserArray.Add(spriteNameArray);
		tempItemUserArray.Add(tempItemHeartArray);
		
		// Each rank type has its own slot and flag, so switching between rank types reuses a list
		// built earlier.
		if (variables.PresentScene() == "rank"){
			//-----------------------------------------------------
			// Rank
			//-----------------------------------------------------
			if (variables.PresentRankType() == "totally"){
				variables.SetItemsRankT(tempItemUserArray);
				variables.SetIsRankTLoaded(true);
			} else if (variables.PresentRankType() == "monthly"){
				variables.SetItemsRankM(tempItemUserArray);
				variables.SetIsRankMLoaded(true);
			} else if (variables.PresentRankType() == "weekly"){
				variables.SetItemsRankW(tempItemUserArray);
				variables.SetIsRankWLoaded(true);
			} else if (variables.PresentRankType() == "daily"){
				variables.SetItemsRankD(tempItemUserArray);
				variables.SetIsRankDLoaded(true);
			}

		} else if (variables.PresentScene() == "hot"){
			//-----------------------------------------------------
			// Hot
			//-----------------------------------------------------
				variables.SetItemsHot(tempItemUserArray);
				variables.SetIsHotLoaded(true);
			
		} else {
			//-----------------------------------------------------
			// else
			//-----------------------------------------------------
			
			variables.SetItemsLocal(tempItemUserArray);
			variables.SetIsItemsLocalLoaded(true);
		}
		//-----------------------------------------------------
		// Call InitItems of the present scene's UI
		//-----------------------------------------------------
		
		if(itemIdArray.length >= 1){
			var presentScene = variables.PresentScene();
			if(presentScene == "rank") {
				UIRank.InitItems();						
				Debug.Log("/// call UIRank.InitItems ()");
			} else if(presentScene == "favorite") {
				UIFavorite.InitItems();						
				Debug.Log("/// call UIFavorite.InitItems ()");
			} else if(presentScene == "category") {
				UICategory.InitItems();						
				Debug.Log("/// call UICategory.InitItems ()");
			} else if(presentScene == "hot") {
				UIHot.InitItems();						
				Debug.Log("/// call UIHot.InitItems ()");
			}
		} else {
			
			if (variables.PresentScene() == "favorite") {
				UIFavorite.OpenAlertNoContents();
			} else if (variables.PresentScene() == "hot"){
				UIHot.OpenAlertConnection();
			}
			
			Debug.Log("error >>> items less than 1");
			
		}
	}
	
	
}
