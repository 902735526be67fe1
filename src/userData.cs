/*
 * Downloads and uploads item heart data for the hot and rank screens, and tracks the hearts the
 * player spends on items. GetServerData either starts the ServerData coroutine or reloads arrays
 * already held by variables. ServerData requests a space-separated list and parses it into
 * parallel id and heart arrays for xmlReader. While a request is pending, Update times it and
 * sends the player to the alertConnection scene after timeLimit seconds. On the ingameRank level,
 * a finished download chains UploadData, which sends every item with a positive spent-heart count.
 * AddStar and SubstractStar move one heart between the player's remaining count and an item's
 * spent count, then refresh the current scene's UI.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Array = UnityScript.Lang.Array;

[Serializable]
public class userData : MonoBehaviour
{
	private UICategory UICategory;
	private UIFavorite UIFavorite;
	private UIHot UIHot;

	appConfig appConfig;
	debugController debugController;
	functions functions;
	xmlReader xmlReader;
	private UIRank UIRank;
	private UIBtns UIBtns;
	variables variables;

	private Array starArray;
	private Array starIsArray;
	private int userTotalStarCount;
	private int userLeftStarCount;
	private int isNewGame;
	private int isStarSaved;

	private string serverURL;
	private string requestString;
	private string responseString;
	private string userID;

	private int uploadItemCount;
	/// <summary>
	/// Parallel lists built by SetUploadItem, where id i goes with heart i. They stay null until
	/// SetRequestString creates them.
	/// </summary>
	private Array uploadItemIdArray;
	private Array uploadItemHeartArray;

	private bool isUpload;
	/// <summary>
	/// isWaitWWW and timer are shared between ServerData, which sets them around its request, and
	/// Update, which times that request.
	/// </summary>
	private bool isWaitWWW;
	private float timer;
	private bool isResponse;
	private int finalStarValue;
	/// <summary>
	/// Seconds a server request may take before Update treats it as a timeout; Awake sets it to 5.
	/// </summary>
	private float timeLimit;

	public virtual void Awake() {
		// variables comes from a separate object found by tag, while every other component must
		// sit on this same GameObject.
		variables = (variables)GameObject.FindWithTag("variables").GetComponent("variables");
		UICategory = (UICategory)GetComponent("UICategory");
		UIFavorite = (UIFavorite)GetComponent("UIFavorite");
		appConfig = (appConfig)GetComponent("appConfig");
		debugController = (debugController)GetComponent("debugController");
		functions = (functions)GetComponent("functions");
		xmlReader = (xmlReader)GetComponent("xmlReader");
		UIRank = (UIRank)GetComponent("UIRank");
		UIBtns = (UIBtns)GetComponent("UIBtns");
		UIHot = (UIHot)GetComponent("UIHot");

		requestString = String.Empty;
		responseString = String.Empty;
		userID = String.Empty;
		serverURL = String.Empty;

		isUpload = false;

		isWaitWWW = false;
		timer = 0;
		isResponse = true;

		starArray = new Array();
		starIsArray = new Array();

		timeLimit = 5;
	}
	public virtual void IsNewGame(bool booleanValue) {
		// The stored flag is the inverse of the argument: a new game saves 0 and a continued game
		// saves 1, so anything reading the isNewGame key must expect that mapping.
		if(booleanValue == true) {
			// new game
			isNewGame = 0;
		} else if(booleanValue == false) {
			// continue game
			isNewGame = 1;
		}

		PlayerPrefs.SetInt("isNewGame", isNewGame);
	}
	public virtual void IsStarSaved(bool booleanValue) {
		// Unlike IsNewGame, true maps to 1 here.
		if(booleanValue == true) {
			// star already saved
			isStarSaved = 1;
		} else if(booleanValue == false) {
			// star not saved
			isStarSaved = 0;
		}
		
		PlayerPrefs.SetInt("isStarSaved", isStarSaved);
	}
	public virtual void SetStarDataChangeTrue() {

	}

	// wait for server's response
	// if too long, it is timeover
	public virtual void Update() {
		if(isWaitWWW) {
			// The timer runs only while ServerData is waiting, and ServerData resets it to zero
			// once the reply arrives.
			timer += Time.deltaTime;

			if(timer > timeLimit) {
				isResponse = false;
				responseString = "0:";

				print("sever connect fail : time over");

				isWaitWWW = false;

				// Leaving the scene is the timeout path. isWaitWWW is cleared first so this branch
				// runs only once per request.
				Application.LoadLevel("alertConnection");
			}
		}
	}

	public virtual void GetServerData() {
		string presentScene = variables.PresentScene();

		// Each screen downloads only when the XML data or that screen's own loaded flag is
		// missing; otherwise the arrays already held by variables are reused. Other scenes and
		// unknown rank types do nothing.
		if(presentScene == "hot") {
			if(variables.IsXmlLoaded() == false || variables.IsHotLoaded() == false) {
				// hot icon datas is not downloaded yet
				Debug.Log("///// there is not Hot datas. I will download it");
				StartCoroutine(ServerData());
			} else {
				// hot icon datas are downloaded already
				Debug.Log("///// load saved xml Hot data.");
				GetItemSavedData();
			}
		} else if(presentScene == "rank") {
			string presentRankType = variables.PresentRankType();

			if(presentRankType == "totally") {
				if(variables.IsXmlLoaded() == false || variables.IsRankTLoaded() == false) {
					// rank T item are not downloaded yet
					Debug.Log("///// there is not rank T datas. I will download it");
					StartCoroutine(ServerData());
				} else {
					GetItemSavedData();
				}
			} else if(presentRankType == "monthly") {
				if(variables.IsXmlLoaded() == false || variables.IsRankMLoaded() == false) {
					// rank M item are not downloaded yet
					StartCoroutine(ServerData());
				} else {
					GetItemSavedData();
				}
			} else if(presentRankType == "weekly") {
				if(variables.IsXmlLoaded() == false || variables.IsRankWLoaded() == false) {
					// rank W item are not downloaded yet
					StartCoroutine(ServerData());
				} else {
					GetItemSavedData();
				}
			} else if(presentRankType == "daily") {
				if(variables.IsXmlLoaded() == false || variables.IsRankDLoaded() == false) {
					// rank D item are not downloaded yet
					StartCoroutine(ServerData());
				} else {
					GetItemSavedData();
				}
			}
		}
	}

	/// <summary>
	/// Passes entries 6 and 7 of ItemMass in the same id and heart slots that ServerData fills from
	/// the server.
	/// </summary>
	public virtual void GetItemSavedData() {
		Debug.Log(">>>>> skiped connect Server and download data.");

		// reload saved xml data
		xmlReader.GetItems(variables.ItemMass()[6] as Array, variables.ItemMass()[7] as Array);
	}

	public virtual IEnumerator ServerData() {
		print("\n///// presentScene : " + variables.PresentScene());
		print("\n///// presentRankType : " + variables.PresentRankType());

		int itemCount = 0;
		Array itemIdArray = new Array();
		Array itemHeartArray = new Array();

		string presentScene = variables.PresentScene();

		if(presentScene == "hot") {
			// Only the hot request names the user and asks for 30 items. Each rank request asks
			// for up to 99 and picks the period with its flag letter. If neither scene matches,
			// requestString keeps its previous value.
			string userDeviceId = appConfig.GetUserDeviceId();
			requestString = appConfig.GetServerURL() + "getg.php?limit=30&flag=H&user=" + userDeviceId;
		} else if(presentScene == "rank") {
			string presentRankType = variables.PresentRankType();
	
			if(presentRankType == "totally") {
				requestString = appConfig.GetServerURL() + "getg.php?limit=99&flag=T";
			} else if(presentRankType == "monthly") {
				requestString = appConfig.GetServerURL() + "getg.php?limit=99&flag=M";
			} else if(presentRankType == "weekly") {
				requestString = appConfig.GetServerURL() + "getg.php?limit=99&flag=W";
			} else if(presentRankType == "daily") {
				requestString = appConfig.GetServerURL() + "getg.php?limit=99&flag=D";
			}
		}

		WWW www = new WWW(requestString);

		// Raising isWaitWWW before yielding lets Update time the request every frame while this
		// coroutine is suspended.
		isWaitWWW = true;

		if(isWaitWWW) {
			yield return www;

			// Once the reply arrives, the wait state is reset so Update stops counting and the
			// next request starts from zero.
			isWaitWWW = false;
			timer = 0;
			isResponse = true;
		} else {
			string p = variables.PresentScene();

			if(p == "hot") {
				UIHot.SetAlert("timeOut");
			} else if(p == "rank") {
				UIRank.SetAlert("timeOut");
			}
		}
		
		// A failed or empty reply holds no list to parse; it is answered as a timeout is.
		if(!String.IsNullOrEmpty(www.error) || www.text == "") {
			Application.LoadLevel("alertConnection");
			yield break;
		}

		// parsing return data from server
		responseString = www.text;
		// The reply is a count followed by space-separated "id,heart" pairs. For "2 15,3 22,7",
		// itemCount is 2, the ids are "15" and "22", and the hearts are "3" and "7".
		string[] returnData = responseString.Split(' ');
		itemCount = int.Parse(returnData[0]);
		for(int i = 1; i <= returnData.Length - 1; i++) {
		    // Each token must contain a comma, because indexing element 1 of a token without one
		    // throws.
		    string[] returnItemData = returnData[i].Split(',');
		    itemIdArray.Add(returnItemData[0]);
		    itemHeartArray.Add(returnItemData[1]);
		}

		// A mismatch between the stated count and the parsed pairs is only logged, and the parsed
		// arrays are still passed on.
		if(itemCount != itemIdArray.length || itemCount != itemHeartArray.length || itemIdArray.length != itemHeartArray.length) {
			Debug.Log("received data is wrong.");
		}
		
		Debug.Log("\n///// REQUEST STRING : " + requestString);
		Debug.Log("\n///// received spriteNameArray : " + itemIdArray);
		Debug.Log("\n///// received itemHeartArray : " + itemHeartArray);

		// get heart value from server
		xmlReader.GetItems(itemIdArray, itemHeartArray);

		print("=++++++++++++++++++++++++++++");

		// upload
		if(Application.loadedLevelName == "ingameRank") {
			// The upload runs only on the ingameRank level, and only after the received items have
			// been handed to xmlReader.
			StartCoroutine(UploadData());
		}
	}

	public virtual string GetResponseString() {
		return responseString;
	}

	public virtual IEnumerator UploadData() {
		if(IsUpload() == true) {
			requestString = SetRequestString();
			WWW www = new WWW(requestString);

			yield return www;

			// The upload's reply overwrites the download reply that GetResponseString returns.
			responseString = www.text;

			Debug.Log("##### request string : " + requestString);
			Debug.Log("##### response string : " + responseString);
			Debug.Log("##### uploaded complete");
		} else {
			Debug.Log(">>>>> skiped upload favorite data to server.");
		}
	}

	// if variables here it have upload favorite xml datas then it need to upload data
	public virtual bool IsUpload() {
		// The spent-heart values are joined with no separator and checked one character at a time,
		// so any entry with a nonzero digit counts. For [0, 12, 0] the string is "0120", and the
		// '1' returns true. Every character must be a digit, because int.Parse throws on anything
		// else. Nothing is uploaded until the XML data is loaded.
		Array t = variables.MyUsedHeartValueArray();

		print("++++ myUsedHeartValueArray : " + t);

		String strValue = t.join(String.Empty);
		
		for(int i = 0; i <= strValue.Length - 1; i++) {
			if(int.Parse("" + strValue[i]) >= 1 && variables.IsXmlLoaded() == true) {
				return true;
			}
		}
	
		return false;
	}

	public virtual string SetRequestString() {
        uploadItemIdArray = new Array();
        uploadItemHeartArray = new Array();

        userID = appConfig.GetUserDeviceId();
        
        // SetUploadItem reads the arrays, userID and serverURL set here, so this setup must run
        // first. Called on its own beforehand, SetUploadItem would call Clear on null arrays.
        serverURL = appConfig.GetServerURL() + "putrecords.php?";

		return SetUploadItem();
	}
	public virtual string SetUploadItem() {
		Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
		Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
		
		uploadItemIdArray.Clear();
		uploadItemHeartArray.Clear();
		
		// make upload item array : item id, heart count1
		for(int i = 0; i <= myUsedHeartValueArray.length - 1; i++) {
			// The sprite names and spent-heart values are matched by index. With names
			// ["101","102","103"] and spent [0,2,1], the ids become 102,103 and the hearts 2,1.
			if(int.Parse("" + myUsedHeartValueArray[i]) >= 1) {
				uploadItemIdArray.Add(int.Parse("" + xmlSpriteNameArray[i]));
				uploadItemHeartArray.Add(int.Parse("" + myUsedHeartValueArray[i]));
			}
		}

		int itemCount = uploadItemHeartArray.length;

		Debug.Log("uploadItemHeartArray.length" + uploadItemHeartArray.length);

		// That example produces count=2&pic=102,103&heart=2,1, following the putrecords.php?
		// prefix and the device id.
		return serverURL 
			+ "user=" + userID 
			+ "&count=" + itemCount
			+ "&pic=" + uploadItemIdArray.Join(",")
			+ "&heart=" + uploadItemHeartArray.Join(",");
	}

	public virtual void MakeRequestString() {

	}

	public virtual bool IsPossibleGiveHeart() {
		return false;
	}

	public virtual void ResetStarArray() {
		starArray.clear();
	}

	public virtual void AddStar(int idValue) {
		Array itemMass = variables.ItemMass();
		
		Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
		string[] xmlSpriteNameString = (xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[]);
		Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
		
		// variables -> myLeftHeartValue
		if(variables.MyLeftHeartCount() >= 1) {
			variables.DecreaseMyLeftHeartCount();

			// The item's slot is found by matching idValue, as a string, against the sprite names.
			// With names ["101","102"], spent [0,2] and 3 hearts left, AddStar(102) leaves 2
			// hearts and spent [0,3].
			myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, ("" + idValue))] = int.Parse("" + myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, ("" + idValue))]) + 1;
			
			// myUsedStarArray
			// The array is written back as a comma string, so variables keeps its own stored copy
			// in step.
			String usedStarString = myUsedHeartValueArray.join(",");
			variables.SetMyUsedHeartValueArray(usedStarString);
			
			// The UI is refreshed after the counts change, so it shows the new values. The
			// out-of-hearts alert appears when this spend used the last heart. Scenes not listed
			// get no UI update.
			string presentScene = variables.PresentScene();
			
			if(presentScene == "favorite") {
				UIFavorite.SetUIText("leftHeart", idValue);
				UIFavorite.SetUIText("heartCount", idValue);

				if(variables.MyLeftHeartCount() <= 0) {
					UIFavorite.AlertMoreHearts();
				}
			} else if(presentScene == "rank") {
				UIRank.SetUIText("leftHeart", idValue);
				UIRank.SetUIText("heartCount", idValue);

				if(variables.MyLeftHeartCount() <= 0) {
					UIRank.AlertMoreHearts();
				}
			} else if(presentScene == "hot") {
				UIHot.SetUIText("leftHeart", idValue);
				UIHot.SetUIText("heartCount", idValue);

				if(variables.MyLeftHeartCount() <= 0) {
					UIHot.AlertMoreHearts();
				}
			}else if(presentScene == "category") {
				UICategory.SetUIText("leftHeart", idValue);
				UICategory.SetUIText("heartCount", idValue);

				if(variables.MyLeftHeartCount() <= 0) {
					UICategory.AlertMoreHearts();
				}
			}
		}
	}

	public virtual void SubstractStar(int idValue) {
		Array itemMass = variables.ItemMass();
		
		Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
		string[] xmlSpriteNameString = (xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[]);
		Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
		
		// variables -> myLeftHeartValue
		if(int.Parse("" + myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, ("" + idValue))]) >= 1) {
			variables.IncreaseMyLeftHeartCount();

			myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, ("" + idValue))] = int.Parse("" + myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, ("" + idValue))]) - 1;
			
			// myUsedStarArray
			String usedStarString = myUsedHeartValueArray.join(",");
			variables.SetMyUsedHeartValueArray(usedStarString);
			
			string presentScene = variables.PresentScene();
			if(presentScene == "favorite") {
				UIFavorite.SetUIText("leftHeart", idValue);
				UIFavorite.SetUIText("heartCount", idValue);
				// Returning a heart always dismisses the out-of-hearts alert, since at least one
				// heart is now left.
				UIFavorite.AlertStopMoreHearts();
			} else if(presentScene == "rank") {
				UIRank.SetUIText("leftHeart", idValue);
				UIRank.SetUIText("heartCount", idValue);
				UIRank.AlertStopMoreHearts();
			} else if(presentScene == "hot") {
				UIHot.SetUIText("leftHeart", idValue);
				UIHot.SetUIText("heartCount", idValue);
				UIHot.AlertStopMoreHearts();
			}else if(presentScene == "category") {
				UICategory.SetUIText("leftHeart", idValue);
				UICategory.SetUIText("heartCount", idValue);
				UICategory.AlertStopMoreHearts();
			}
		} else {
			Debug.Log("///// it have no heart");
		}
	}
}
