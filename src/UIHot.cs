/// <summary>
/// Runs the "hot" list scene: Awake caches sibling components and the top-bar heart texts, then
/// Start fills the localized labels and heart counts, raises the network and no-hearts alerts, and
/// asks userData for server data through ViewHot. InitItems builds one row per entry of the
/// parallel arrays in variables.ItemMass (column 0 ids, 3 titles, 4 designers, 5 URLs, 6 sprite
/// names, 7 heart totals). It finds the user's own value for an item by looking up the sprite name
/// in XmlSpriteNameArray and reading MyUsedHeartValueArray at that index. Rows are later reached by
/// GameObject.Find paths built from "item" plus the sprite name, so those names must stay in step.
/// BtnViewDetails stores detailItemId and starts the ShowWindowDetail coroutine; the star, visit
/// and close buttons act on that id. isShowWindow and isPop record what is open, and Update's
/// Escape handling relies on them.
/// </summary>
[System.Serializable]
public class UIHot : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Sibling components on this GameObject, fetched by type name in Awake; variables is the
    /// exception and comes from the object tagged "variables".
    /// </summary>
    private xmlReader xmlReader;
    private debugController debugController;
    private UICategory UICategory;
    private scrollController scrollController;
    private UIBtns UIBtns;
    private transition transition;
    private spriteChanger spriteChanger;
    private functions functions;
    private userData userData;
    private variables variables;
    private UITextLanguage UITextLanguage;
    private int rankCount;
    private string devideString;
    /// <summary>
    /// Gates BtnFavorite, BtnSetting, BtnCategory and BtnRank; Awake sets it true and so does the
    /// end of InitItems.
    /// </summary>
    private bool isMenuCanTouch;
    /// <summary>
    /// Set only by the XmlLoadedComplete callback.
    /// </summary>
    private bool isXmlLoaded;
    /// <summary>
    /// Set true once InitItems has built every row.
    /// </summary>
    private bool isInitedItems;
    /// <summary>
    /// Set only by the IsLoadedHeartsTrue callback.
    /// </summary>
    private bool isLoadedHearts;
    /// <summary>
    /// True while the "more hearts" popup from OpenMoreHearts is open; Escape in Update and OpenAds
    /// clear it. The connection popup from OpenAlertConnection does not set it.
    /// </summary>
    private bool isPop;
    /// <summary>
    /// Holds "add", "substract" or "none", written by the star buttons and by closing the detail
    /// window.
    /// </summary>
    private string countMode;
    /// <summary>
    /// Hidden in Awake and shown by ShowWindowDetail; GameObject.Find only returns active objects,
    /// so paths under Canvas/windowDetail resolve only while it is shown.
    /// </summary>
    public UnityEngine.GameObject windowDetail;
    /// <summary>
    /// Prefab instantiated once per list row in InitItems.
    /// </summary>
    public UnityEngine.GameObject item;
    /// <summary>
    /// Prefab added under each row; InitItems finds it as "rankTotalHeart(Clone)", so the prefab
    /// itself must be named rankTotalHeart.
    /// </summary>
    public UnityEngine.GameObject totalHeart;
    /// <summary>
    /// Assigned to each row's view-details button image before that button is copied.
    /// </summary>
    public UnityEngine.Sprite blankSprite;
    /// <summary>
    /// Large red and gray sprites go on the detail window's badge; the small pair goes on each list
    /// row's badge.
    /// </summary>
    public UnityEngine.Sprite badgeHeartRed;
    public UnityEngine.Sprite badgeHeartGray;
    public UnityEngine.Sprite badgeSmallHeartRed;
    public UnityEngine.Sprite badgeSmallHeartGray;
    /// <summary>
    /// pop is the "more hearts" popup and pop2 the network popup; both are parented under the
    /// object tagged "canvas".
    /// </summary>
    public UnityEngine.GameObject pop;
    public UnityEngine.GameObject pop2;
    /// <summary>
    /// Label objects whose Text gets a localized string in Start.
    /// </summary>
    public UnityEngine.GameObject txtBtnHot;
    public UnityEngine.GameObject txtBtnRank;
    public UnityEngine.GameObject txtBtnCategory;
    public UnityEngine.GameObject txtBtnFavorite;
    public UnityEngine.GameObject txtBtnSetting;
    public UnityEngine.GameObject txtVisitFacebook;
    public UnityEngine.GameObject txtAd;
    public UnityEngine.GameObject txtBtnShare;
    public UnityEngine.GameObject txtBtnVisit;
    public UnityEngine.GameObject txtBannerPosition;
    /// <summary>
    /// Parsed sprite-name id of the item in the detail window. BtnVisit, BtnAddStar and
    /// BtnSubstractStar read it, and closing the window sets it to 1000.
    /// </summary>
    private int detailItemId;
    /// <summary>
    /// True while windowDetail is active. SetBadgeOn/SetBadgeOff check it so they only Find the
    /// large badge when the window can be found.
    /// </summary>
    private bool isShowWindow;
    private int totalItemCount;
    /// <summary>
    /// Top-bar texts, cached once in Awake and rewritten whenever the user's heart counts change.
    /// </summary>
    private UnityEngine.UI.Text textTotalHeartCount;
    private UnityEngine.UI.Text textLeftHeartCount;
    private UnityEngine.GameObject badgeMyHeartCount;
    
    /// <summary>
    /// Awake runs before Start, so every reference Start and ViewHot use is cached here first. A
    /// string-named GetComponent that finds nothing leaves the field null, and later calls on it
    /// would fail.
    /// </summary>
    public virtual void Awake()
    {
        // variables lives on a separate tagged object rather than on this one, so it is the shared
        // store every method reads item and heart data from.
        this.variables = ((variables) UnityEngine.GameObject.FindWithTag("variables").GetComponent("variables"));
        this.xmlReader = ((xmlReader) this.GetComponent("xmlReader"));
        this.debugController = ((debugController) this.GetComponent("debugController"));
        this.UICategory = ((UICategory) this.GetComponent("UICategory"));
        this.scrollController = ((scrollController) this.GetComponent("scrollController"));
        this.transition = ((transition) this.GetComponent("transition"));
        this.spriteChanger = ((spriteChanger) this.GetComponent("spriteChanger"));
        this.functions = ((functions) this.GetComponent("functions"));
        this.userData = ((userData) this.GetComponent("userData"));
        this.UITextLanguage = ((UITextLanguage) this.GetComponent("UITextLanguage"));
        // Menu buttons start enabled and no alert, popup or detail window is open.
        this.isMenuCanTouch = true;
        this.isXmlLoaded = false;
        this.isLoadedHearts = false;
        this.isPop = false;
        // Starting hidden means the detail-window paths cannot be found until ShowWindowDetail
        // reactivates it.
        this.windowDetail.SetActive(false);
        this.isShowWindow = false;
        // These paths need a root named "Canvas" with a child "UItop" holding objects with exactly
        // these names.
        this.textTotalHeartCount = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/UItop/textTotalHeartCount").GetComponent(typeof(UnityEngine.UI.Text)));
        this.textLeftHeartCount = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/UItop/textLeftHeartCount").GetComponent(typeof(UnityEngine.UI.Text)));
        this.badgeMyHeartCount = UnityEngine.GameObject.Find("Canvas/UItop/badgeLeftHeartCount");
    }
    
    /// <summary>
    /// Order matters: the scene name is registered first, then labels and counts are filled, alerts
    /// raised, and only then is the server request made through ViewHot.
    /// </summary>
    public virtual void Start()
    {
        // Registers "hot" as the current scene in the shared variables object.
        this.variables.SetPresentScene("hot");
        ((UnityEngine.UI.Text) this.txtBtnHot.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("btnHot");
        ((UnityEngine.UI.Text) this.txtBtnRank.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("btnRank");
        ((UnityEngine.UI.Text) this.txtBtnCategory.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("btnCategory");
        ((UnityEngine.UI.Text) this.txtBtnFavorite.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("btnFavorite");
        ((UnityEngine.UI.Text) this.txtBtnSetting.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("btnSetting");
        ((UnityEngine.UI.Text) this.txtVisitFacebook.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("visitFacebook");
        ((UnityEngine.UI.Text) this.txtAd.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("txtAd");
        ((UnityEngine.UI.Text) this.txtBtnShare.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("sharePic");
        ((UnityEngine.UI.Text) this.txtBtnVisit.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("seeMore");
        ((UnityEngine.UI.Text) this.txtBannerPosition.GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("txtBannerPosition");
        // Left and total counts are separate Text objects, e.g. 3 left of 10 shows "3" and " /10".
        this.textLeftHeartCount.text = this.variables.MyLeftHeartCount().ToString();
        this.textTotalHeartCount.text = " /" + this.variables.MyTotalHeartCount().ToString();
        // The network popup is shown but Start carries on, so ViewHot still requests data while
        // offline.
        if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            this.OpenAlertConnection();
        // Zero or negative remaining hearts start the more-hearts button's alert animation.
        if (this.variables.MyLeftHeartCount() <= 0)
            this.AlertMoreHearts();
        this.ViewHot();
    }
    
    /// <summary>
    /// Builds the network popup from pop2 under the canvas.
    /// </summary>
    public virtual void OpenAlertConnection()
    {
        // The popup is created at the origin and then reparented.
        UnityEngine.GameObject popup = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.pop2, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity));
        popup.transform.SetParent(((UnityEngine.RectTransform) UnityEngine.GameObject.FindWithTag("canvas").GetComponent("RectTransform")));
        // Same scale that OpenMoreHearts applies to its popup.
        popup.transform.localScale = new UnityEngine.Vector3(13.8f, 22.9f, 1);
        // The rename makes the path Canvas/popup2/noticeMessage resolve on the next line; it needs
        // the canvas object to be named "Canvas".
        popup.name = "popup2";
        ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/popup2/noticeMessage").GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("alertNetwork");
    }
    
    /// <summary>
    /// Escape is handled in priority order: with nothing open it loads "title"; otherwise the
    /// detail window closes first, and the popup only on a later press if both were open.
    /// </summary>
    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            if (!this.isShowWindow && !this.isPop)
                UnityEngine.Application.LoadLevel("title");
            else if (this.isShowWindow)
            {
                // Hiding the window and clearing the flag together keeps SetBadgeOn/SetBadgeOff
                // from looking for the hidden badge.
                this.windowDetail.SetActive(false);
                this.isShowWindow = false;
            }
            else if (this.isPop)
            {
                // Destroys the first object tagged "popup", so the pop prefab must carry that tag;
                // the animation is stopped and isPop cleared with it.
                UnityEngine.Object.Destroy(UnityEngine.GameObject.FindWithTag("popup"));
                this.AlertStopMoreHearts();
                this.isPop = false;
            }
    }
    
    /// <summary>
    /// Shows the transition overlay and requests server data through userData; the list itself is
    /// built in InitItems.
    /// </summary>
    public virtual void ViewHot()
    {
        this.transition.SetVisible(true);
        this.userData.GetServerData();
    }
    
    /// <summary>
    /// Only "timeout" and "dataNothing" do anything; any other string is ignored.
    /// </summary>
    public virtual void SetAlert(string type)
    {
        string alertType = type;
        if (alertType == "timeout")
            UnityEngine.Application.LoadLevel("alertConnection");
        else if (alertType == "dataNothing") {
            // "dataNothing" loads the alertError scene and stores errorType = "hotDataNothing" in
            // PlayerPrefs.
            UnityEngine.Application.LoadLevel("alertError");
            UnityEngine.PlayerPrefs.SetString("errorType", "hotDataNothing");
        }
    }
    
    /// <summary>
    /// Builds the scrolling list. The column arrays are pulled out of ItemMass by fixed index and
    /// coerced to UnityScript Arrays, then one row is created per sprite name and the shared
    /// layout, scroll and fade steps run after the loop.
    /// </summary>
    public virtual void InitItems()
    {
        // Columns 1 and 2 of ItemMass are not read here.
        UnityScript.Lang.Array itemMass = this.variables.ItemMass();
        object idData = itemMass[(int) 0];
        if (!(idData is UnityScript.Lang.Array))
            idData = Boo.Lang.Runtime.RuntimeServices.Coerce(idData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemIdArray;
        itemIdArray = ((UnityScript.Lang.Array) idData);
        object titleData = itemMass[(int) 3];
        if (!(titleData is UnityScript.Lang.Array))
            titleData = Boo.Lang.Runtime.RuntimeServices.Coerce(titleData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemTitleArray;
        itemTitleArray = ((UnityScript.Lang.Array) titleData);
        object designerData = itemMass[(int) 4];
        if (!(designerData is UnityScript.Lang.Array))
            designerData = Boo.Lang.Runtime.RuntimeServices.Coerce(designerData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemDesignerArray;
        itemDesignerArray = ((UnityScript.Lang.Array) designerData);
        object urlData = itemMass[(int) 5];
        if (!(urlData is UnityScript.Lang.Array))
            urlData = Boo.Lang.Runtime.RuntimeServices.Coerce(urlData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemURLArray;
        itemURLArray = ((UnityScript.Lang.Array) urlData);
        object spriteNameData = itemMass[(int) 6];
        if (!(spriteNameData is UnityScript.Lang.Array))
            spriteNameData = Boo.Lang.Runtime.RuntimeServices.Coerce(spriteNameData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array spriteNameArray;
        spriteNameArray = ((UnityScript.Lang.Array) spriteNameData);
        object heartData = itemMass[(int) 7];
        if (!(heartData is UnityScript.Lang.Array))
            heartData = Boo.Lang.Runtime.RuntimeServices.Coerce(heartData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemHeartArray;
        itemHeartArray = ((UnityScript.Lang.Array) heartData);
        // The XML sprite-name list becomes a string[] so Array.IndexOf can map a sprite name to
        // its slot in MyUsedHeartValueArray. Names must match as strings, and an absent name gives
        // -1.
        UnityScript.Lang.Array xmlSpriteNameArray = this.variables.XmlSpriteNameArray();
        string[] xmlSpriteNameString;
        xmlSpriteNameString = ((string[]) xmlSpriteNameArray.ToBuiltin(typeof(string)));
        UnityScript.Lang.Array myUsedHeartValueArray;
        myUsedHeartValueArray = this.variables.MyUsedHeartValueArray();
        UnityEngine.GameObject item;
        UnityEngine.GameObject itemHeart;
        UnityEngine.GameObject itemViewDetails;
        UnityEngine.Debug.Log("item title array : " + itemTitleArray);
        // Every index up to the sprite-name count is also used on the title, designer, URL and
        // heart columns, so those need at least as many entries.
        for (int index = 0; index <= spriteNameArray.length - 1; index += 1) {
            // Each row is created at the origin and then placed by InitChildItemPosition.
            item = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.item, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            // Rows go under the object tagged "itemsPanel"; the Find paths below assume it is
            // Canvas/windowHot/hotItemsPanel.
            item.transform.SetParent(((UnityEngine.RectTransform) UnityEngine.GameObject.FindWithTag("itemsPanel").GetComponent("RectTransform")));
            // The row name "item" + sprite name, e.g. "item12" for sprite name "12", is the key
            // every later Find and the badge methods build.
            item.name = "item" + spriteNameArray[index];
            // The heart counter is parented under the row so the row's Find paths can reach it.
            itemHeart = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.totalHeart, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity));
            itemHeart.transform.SetParent(((UnityEngine.RectTransform) item.GetComponent("RectTransform")));
            // World x and y of the heart counter are set in two separate read-modify-write steps,
            // to 355 and -392.
            UnityEngine.Vector3 heartPositionX = ((UnityEngine.RectTransform) itemHeart.GetComponent(typeof(UnityEngine.RectTransform))).position;
            heartPositionX.x = 355;
            ((UnityEngine.RectTransform) itemHeart.GetComponent(typeof(UnityEngine.RectTransform))).position = heartPositionX;
            UnityEngine.Vector3 heartPositionY = ((UnityEngine.RectTransform) itemHeart.GetComponent(typeof(UnityEngine.RectTransform))).position;
            heartPositionY.y = -392;
            ((UnityEngine.RectTransform) itemHeart.GetComponent(typeof(UnityEngine.RectTransform))).position = heartPositionY;
            // textHeartCountAll and textHeartCount below resolve to the same Text object.
            UnityEngine.UI.Text textHeartCountAll = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + spriteNameArray[index] + "/textHeartCount").GetComponent(typeof(UnityEngine.UI.Text)));
            UnityEngine.UI.Text txtTitle = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + spriteNameArray[index] + "/txtTitle").GetComponent("Text"));
            UnityEngine.UI.Text txtDesigner = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + spriteNameArray[index] + "/txtDesigner").GetComponent("Text"));
            UnityEngine.UI.Text textHeartCount = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + spriteNameArray[index] + "/textHeartCount").GetComponent("Text"));
            // "(Clone)" is the suffix Unity adds to the name of an instantiated object.
            UnityEngine.UI.Text txtRankTotalHeart = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + spriteNameArray[index] + "/rankTotalHeart(Clone)/txtRankTotalHeart").GetComponent("Text"));
            // This total is then overwritten by SetMyHeartCount, which writes the user's own value
            // or an empty string into the same Text. For example, a total of 40 with a user value
            // of 3 ends as "3", and a user value of 0 ends as "".
            textHeartCount.text = string.Empty + itemHeartArray[index];
            // Produces e.g. "T ( by D )" from title T and designer D.
            txtTitle.text = string.Empty + itemTitleArray[index] + " ( by " + itemDesignerArray[index] + " )";
            // The Text named txtDesigner is given the URL column.
            txtDesigner.text = string.Empty + itemURLArray[index];
            txtRankTotalHeart.text = string.Empty + itemHeartArray[index];
            // The row's button is renamed to "view" + sprite name and given the blank sprite. A
            // copy is then made at the same world position under the row, and the original is
            // hidden, so only the copy stays active.
            itemViewDetails = UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/" + item.name + "/btnViewDetails");
            itemViewDetails.name = "view" + spriteNameArray[index];
            UnityEngine.UI.Image viewDetailsImage = ((UnityEngine.UI.Image) itemViewDetails.GetComponent("Image"));
            viewDetailsImage.sprite = this.blankSprite;
            UnityEngine.GameObject viewDetailsCopy = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(itemViewDetails, itemViewDetails.transform.position, UnityEngine.Quaternion.identity);
            viewDetailsCopy.transform.SetParent(((UnityEngine.RectTransform) item.GetComponent("RectTransform")));
            viewDetailsCopy.name = "view" + spriteNameArray[index];
            itemViewDetails.SetActive(false);
            // The heart and screenshot buttons are also renamed "view" + sprite name, so a row
            // holds several active objects with that same name.
            UnityEngine.GameObject heartViewDetails = UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/" + item.name + "/btnHeartViewDetails");
            heartViewDetails.name = "view" + spriteNameArray[index];
            UnityEngine.GameObject screenshotButton = UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/" + item.name + "/btnScreenshot");
            screenshotButton.name = "view" + spriteNameArray[index];
            // Looks up the user's value by sprite name and passes the sprite name parsed as an int
            // as the row id. The small-badge path is rebuilt as "item" + that int, so the two
            // agree only when the name has no leading zeros, e.g. "12" becomes 12 and then
            // "item12".
            this.SetMyHeartCount(textHeartCountAll, UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[index]))])), UnityScript.Lang.UnityBuiltins.parseInt(string.Empty + spriteNameArray[index]));
            // Vertical placement uses the loop index, not the item id.
            this.InitChildItemPosition(item, index);
        }
        // Runs after every row exists: the top counter is repositioned, the panel is sized to the
        // row count, the scroll controller is set up, and the transition shown by ViewHot is
        // faded.
        this.isInitedItems = true;
        this.ResetUIPosition();
        this.SetUIText("heartCountAll", 1);
        // Panel height comes from SpriteNameArray, so it should have the same length as column 6
        // of ItemMass.
        this.ItemsPanelSize();
        this.scrollController.SetScrollNormalize();
        this.scrollController.InitScrollController();
        this.transition.FadeIn();
        // The menu buttons are enabled again.
        this.isMenuCanTouch = true;
    }
    
    /// <summary>
    /// Shows the user's value on a row and sets both badges. A value of 1 or less leaves the text
    /// blank: 0 or less gives gray badges and exactly 1 gives red. A value of 2 or more is written
    /// out with red badges, e.g. 5 shows "5". The large-badge calls do nothing while the detail
    /// window is closed.
    /// </summary>
    public virtual void SetMyHeartCount(UnityEngine.UI.Text textHeartCountAll, int heartValue, int spriteName)
    {
        if (heartValue <= 1) {
            textHeartCountAll.text = string.Empty;
            if (heartValue <= 0) {
                this.SetSmallBadgeOff(spriteName);
                this.SetBadgeOff();
            }
            else if (heartValue == 1) {
                this.SetSmallBadgeOn(spriteName);
                this.SetBadgeOn();
            }
        }
        else {
            textHeartCountAll.text = heartValue.ToString();
            this.SetSmallBadgeOn(spriteName);
            this.SetBadgeOn();
        }
    }
    
    /// <summary>
    /// Sets the row's world y from its index as index × -0.69 + 0.8, e.g. 0 → 0.8, 1 → 0.11, 2 →
    /// -0.58.
    /// </summary>
    public virtual void InitChildItemPosition(UnityEngine.GameObject obj, int objCount)
    {
        UnityEngine.RectTransform item;
        item = ((UnityEngine.RectTransform) obj.GetComponent("RectTransform"));
        // SetParent keeps the world scale by changing the local scale, so the local scale is reset
        // to 1 here.
        item.localScale = new UnityEngine.Vector3(1, 1, 1);
        float objectPosition;
        objectPosition = objCount * -0.69f + 0.8f;
        UnityEngine.Vector3 itemPosition = item.position;
        itemPosition.y = objectPosition;
        item.position = itemPosition;
    }
    
    /// <summary>
    /// Flag setter; nothing else in this class reads isXmlLoaded.
    /// </summary>
    public virtual void XmlLoadedComplete() => this.isXmlLoaded = true;
    
    /// <summary>
    /// Flag setter; nothing else in this class reads isLoadedHearts.
    /// </summary>
    public virtual void IsLoadedHeartsTrue() => this.isLoadedHearts = true;
    
    /// <summary>
    /// Works like OpenAlertConnection but uses pop, renames the instance to "popup" for the Find on
    /// the last line, and sets isPop so Escape and OpenAds can close it.
    /// </summary>
    public virtual void OpenMoreHearts()
    {
        UnityEngine.GameObject popup = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.pop, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity));
        popup.transform.SetParent(((UnityEngine.RectTransform) UnityEngine.GameObject.FindWithTag("canvas").GetComponent("RectTransform")));
        popup.transform.localScale = new UnityEngine.Vector3(13.8f, 22.9f, 1);
        popup.name = "popup";
        this.isPop = true;
        ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/popup/noticeMessage").GetComponent(typeof(UnityEngine.UI.Text))).text = this.UITextLanguage.GetUIText("alertOpenAds");
    }
    
    /// <summary>
    /// The steps are: stop the button alert, remove the popup and clear isPop, then send BtnAds to
    /// the object named mainController. SendMessage's default options log an error when no receiver
    /// handles the message.
    /// </summary>
    public virtual void OpenAds()
    {
        this.AlertStopMoreHearts();
        // The popup is found by tag and destroyed, as the back key does.
        UnityEngine.Object.Destroy(UnityEngine.GameObject.FindWithTag("popup"));
        this.isPop = false;
        UnityEngine.GameObject.Find("mainController").SendMessage("BtnAds");
    }
    
    /// <summary>
    /// Rereads the total from variables rather than using the argument, and keeps the " /" prefix
    /// used in Start.
    /// </summary>
    public virtual void SetUserTotalHeartCount(int countValue) => this.textTotalHeartCount.text = " /" + this.variables.MyTotalHeartCount();
    
    /// <summary>
    /// Handles two modes, "leftHeart" and "heartCount"; any other mode only reads the arrays.
    /// </summary>
    public virtual void SetUIText(string mode, int idValue)
    {
        UnityScript.Lang.Array itemMass = this.variables.ItemMass();
        object idData = itemMass[(int) 0];
        if (!(idData is UnityScript.Lang.Array))
            idData = Boo.Lang.Runtime.RuntimeServices.Coerce(idData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemIdArray;
        itemIdArray = ((UnityScript.Lang.Array) idData);
        object titleData = itemMass[(int) 3];
        if (!(titleData is UnityScript.Lang.Array))
            titleData = Boo.Lang.Runtime.RuntimeServices.Coerce(titleData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemTitleArray;
        itemTitleArray = ((UnityScript.Lang.Array) titleData);
        object designerData = itemMass[(int) 4];
        if (!(designerData is UnityScript.Lang.Array))
            designerData = Boo.Lang.Runtime.RuntimeServices.Coerce(designerData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemDesignerArray;
        itemDesignerArray = ((UnityScript.Lang.Array) designerData);
        object urlData = itemMass[(int) 5];
        if (!(urlData is UnityScript.Lang.Array))
            urlData = Boo.Lang.Runtime.RuntimeServices.Coerce(urlData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemURLArray;
        itemURLArray = ((UnityScript.Lang.Array) urlData);
        object spriteNameData = itemMass[(int) 6];
        if (!(spriteNameData is UnityScript.Lang.Array))
            spriteNameData = Boo.Lang.Runtime.RuntimeServices.Coerce(spriteNameData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array spriteNameArray;
        spriteNameArray = ((UnityScript.Lang.Array) spriteNameData);
        object heartData = itemMass[(int) 7];
        if (!(heartData is UnityScript.Lang.Array))
            heartData = Boo.Lang.Runtime.RuntimeServices.Coerce(heartData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemHeartArray;
        itemHeartArray = ((UnityScript.Lang.Array) heartData);
        UnityScript.Lang.Array xmlSpriteNameArray = this.variables.XmlSpriteNameArray();
        string[] xmlSpriteNameString;
        xmlSpriteNameString = ((string[]) xmlSpriteNameArray.ToBuiltin(typeof(string)));
        UnityScript.Lang.Array myUsedHeartValueArray;
        myUsedHeartValueArray = this.variables.MyUsedHeartValueArray();
        string textMode = mode;
        // After the left count changes, the total counter is shifted because the number of digits
        // may have changed.
        if (textMode == "leftHeart") {
            this.textLeftHeartCount.text = this.variables.MyLeftHeartCount().ToString();
            this.ResetUIPosition();
        }
        else if (textMode == "heartCount") {
            UnityEngine.UI.Text textHeartCountAll;
            textHeartCountAll = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + idValue + "/textHeartCount").GetComponent(typeof(UnityEngine.UI.Text)));
            for (int index = 0; index <= spriteNameArray.length - 1; index += 1)
                if (idValue == UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(spriteNameArray[index])))
                    if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[index]))])) <= 1) {
                        textHeartCountAll.text = string.Empty;
                        if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[index]))])) <= 0) {
                            this.SetSmallBadgeOff(UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(spriteNameArray[index])));
                            break;
                        }
                        else if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[index]))])) == 1) {
                            this.SetSmallBadgeOn(UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(spriteNameArray[index])));
                            break;
                        }
                    }
                    else if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[index]))])) >= 2) {
                        // A value of 2 or more writes the number into the row text.
                        textHeartCountAll.text = System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[index]))]);
                        break;
                    }
            UnityEngine.UI.Text myItemHeartValueText;
            // This Find needs windowDetail to be active, since inactive objects cannot be found.
            myItemHeartValueText = ((UnityEngine.UI.Text) UnityEngine.GameObject.Find("Canvas/windowDetail/item/textHeartCount").GetComponent(typeof(UnityEngine.UI.Text)));
            // The lookup here converts idValue back to a string, so it must equal the XML sprite
            // name exactly, e.g. 12 and "12". A value of 1 or less blanks the text with a gray (0
            // or less) or red (1) large badge, and 2 or more writes the number.
            if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(idValue))])) <= 1) {
                myItemHeartValueText.text = string.Empty;
                if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(idValue))])) <= 0)
                    this.SetBadgeOff();
                else if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(idValue))])) == 1)
                    this.SetBadgeOn();
            }
            else if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(idValue))])) >= 2)
                myItemHeartValueText.text = System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(idValue))]);
        }
    }
    
    /// <summary>
    /// Sizes the items panel to 720 wide and 475 per row, e.g. 8 sprite names give 3800.
    /// </summary>
    public virtual void ItemsPanelSize()
    {
        UnityEngine.RectTransform itemPanelRect;
        itemPanelRect = null;
        int itemHeight;
        UnityScript.Lang.Array spriteNameArray = this.variables.SpriteNameArray();
        UnityEngine.GameObject itemPanel;
        itemPanel = UnityEngine.GameObject.FindWithTag("itemsPanel");
        itemPanelRect = ((UnityEngine.RectTransform) itemPanel.GetComponent("RectTransform"));
        itemHeight = 475;
        itemPanelRect.sizeDelta = new UnityEngine.Vector2(720, itemHeight * spriteNameArray.length);
    }
    
    /// <summary>
    /// Finds the URL whose sprite name parses to detailItemId and opens it. If nothing matches, url
    /// stays null.
    /// </summary>
    public virtual void BtnVisit()
    {
        UnityScript.Lang.Array itemMass = this.variables.ItemMass();
        object urlData = itemMass[(int) 5];
        if (!(urlData is UnityScript.Lang.Array))
            urlData = Boo.Lang.Runtime.RuntimeServices.Coerce(urlData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemURLArray;
        itemURLArray = ((UnityScript.Lang.Array) urlData);
        object spriteNameData = itemMass[(int) 6];
        if (!(spriteNameData is UnityScript.Lang.Array))
            spriteNameData = Boo.Lang.Runtime.RuntimeServices.Coerce(spriteNameData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array spriteNameArray;
        spriteNameArray = ((UnityScript.Lang.Array) spriteNameData);
        string url;
        url = null;
        // Only the first matching row is used.
        for (int index = 0; index <= spriteNameArray.length - 1; index += 1)
            if (this.detailItemId == UnityScript.Lang.UnityBuiltins.parseInt(string.Empty + spriteNameArray[index])) {
                url = string.Empty + itemURLArray[index];
                break;
            }
        UnityEngine.Application.OpenURL(url);
    }
    
    /// <summary>
    /// Loads the favorite scene behind the transition, but only while isMenuCanTouch is set.
    /// </summary>
    public virtual void BtnFavorite()
    {
        UnityEngine.MonoBehaviour.print("/// UI BTNs : BtnFavorite ()");
        if (this.isMenuCanTouch) {
            this.transition.SetVisible(true);
            UnityEngine.Application.LoadLevel("ingameFavorite");
        }
    }
    
    /// <summary>
    /// The window is activated first so every Find under Canvas/windowDetail/item/ can succeed. The
    /// first row whose parsed sprite name equals idValue then fills the texts, the screenshot and
    /// the badges.
    /// </summary>
    public virtual System.Collections.IEnumerator ShowWindowDetail(int idValue)
    {
        this.windowDetail.SetActive(true);
        this.isShowWindow = true;
        UnityScript.Lang.Array itemMass;
        itemMass = this.variables.ItemMass();
        object idData = itemMass[(int) 0];
        if (!(idData is UnityScript.Lang.Array))
            idData = Boo.Lang.Runtime.RuntimeServices.Coerce(idData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemIdArray;
        itemIdArray = ((UnityScript.Lang.Array) idData);
        object titleData = itemMass[(int) 3];
        if (!(titleData is UnityScript.Lang.Array))
            titleData = Boo.Lang.Runtime.RuntimeServices.Coerce(titleData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemTitleArray;
        itemTitleArray = ((UnityScript.Lang.Array) titleData);
        object designerData = itemMass[(int) 4];
        if (!(designerData is UnityScript.Lang.Array))
            designerData = Boo.Lang.Runtime.RuntimeServices.Coerce(designerData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemDesignerArray;
        itemDesignerArray = ((UnityScript.Lang.Array) designerData);
        object urlData = itemMass[(int) 5];
        if (!(urlData is UnityScript.Lang.Array))
            urlData = Boo.Lang.Runtime.RuntimeServices.Coerce(urlData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemURLArray;
        itemURLArray = ((UnityScript.Lang.Array) urlData);
        object spriteNameData = itemMass[(int) 6];
        if (!(spriteNameData is UnityScript.Lang.Array))
            spriteNameData = Boo.Lang.Runtime.RuntimeServices.Coerce(spriteNameData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array spriteNameArray;
        spriteNameArray = ((UnityScript.Lang.Array) spriteNameData);
        object heartData = itemMass[(int) 7];
        if (!(heartData is UnityScript.Lang.Array))
            heartData = Boo.Lang.Runtime.RuntimeServices.Coerce(heartData, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array itemHeartArray;
        itemHeartArray = ((UnityScript.Lang.Array) heartData);
        UnityScript.Lang.Array xmlSpriteNameArray = this.variables.XmlSpriteNameArray();
        string[] xmlSpriteNameString;
        xmlSpriteNameString = ((string[]) xmlSpriteNameArray.ToBuiltin(typeof(string)));
        UnityScript.Lang.Array myUsedHeartValueArray;
        myUsedHeartValueArray = this.variables.MyUsedHeartValueArray();
        string objPath;
        objPath = "Canvas/windowDetail/item/";
        for (int i = 0; i <= spriteNameArray.length - 1; i += 1)
            if (idValue == UnityScript.Lang.UnityBuiltins.parseInt(string.Empty + spriteNameArray[i])) {
                ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "txtTitle").GetComponent(typeof(UnityEngine.UI.Text))).text = string.Empty + itemTitleArray[i];
                ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "txtDesigner").GetComponent(typeof(UnityEngine.UI.Text))).text = string.Empty + itemDesignerArray[i];
                ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "txtURL").GetComponent(typeof(UnityEngine.UI.Text))).text = string.Empty + itemURLArray[i];
                UnityEngine.Sprite loadedSprite;
                loadedSprite = null;
                // Resource names are zero-padded to three characters by idValue, e.g. 7 → "007",
                // 42 → "042", 123 → "123"; zero or negative ids also get "00".
                if (idValue <= 9) {
                    loadedSprite = (UnityEngine.Sprite) UnityEngine.Resources.Load("00" + spriteNameArray[i], typeof(UnityEngine.Sprite));
                    // Resources.Load has already returned the sprite; yielding an object Unity
                    // does not recognise as a yield instruction only resumes the coroutine on the
                    // next frame.
                    yield return loadedSprite;
                }
                else if (idValue >= 10 && idValue <= 99) {
                    loadedSprite = (UnityEngine.Sprite) UnityEngine.Resources.Load("0" + spriteNameArray[i], typeof(UnityEngine.Sprite));
                    yield return loadedSprite;
                }
                else if (idValue >= 100) {
                    object spriteName = spriteNameArray[i];
                    if (!(spriteName is string))
                        spriteName = Boo.Lang.Runtime.RuntimeServices.Coerce(spriteName, typeof(string));
                    loadedSprite = (UnityEngine.Sprite) UnityEngine.Resources.Load((string) spriteName, typeof(UnityEngine.Sprite));
                    yield return loadedSprite;
                }
                ((UnityEngine.UI.Image) UnityEngine.GameObject.Find(objPath + "screenShot").GetComponent(typeof(UnityEngine.UI.Image))).overrideSprite = loadedSprite;
                // The screenshot gets a fixed scale and a world y of 0.55 every time the window
                // opens.
                UnityEngine.GameObject.Find(objPath + "screenShot").transform.localScale = new UnityEngine.Vector3(245, 210, 1);
                UnityEngine.Vector3 shotPosition = UnityEngine.GameObject.Find(objPath + "screenShot").transform.position;
                shotPosition.y = 0.55f;
                UnityEngine.GameObject.Find(objPath + "screenShot").transform.position = shotPosition;
                ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "textHeartCount").GetComponent(typeof(UnityEngine.UI.Text))).text = System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[i]))]);
                ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "txtRankHeartCount").GetComponent(typeof(UnityEngine.UI.Text))).text = System.Convert.ToString(itemHeartArray[i]);
                // Same rule as SetMyHeartCount: 1 or less blanks the text, 0 or less gives gray
                // badges and 1 red, and 2 or more writes the number with red badges. Both the
                // large and the small badge are set, and isShowWindow is already true so the large
                // one updates.
                if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[i]))])) <= 1) {
                    ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "textHeartCount").GetComponent(typeof(UnityEngine.UI.Text))).text = string.Empty;
                    if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[i]))])) <= 0) {
                        this.SetBadgeOff();
                        this.SetSmallBadgeOff(idValue);
                    }
                    else {
                        if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[i]))])) == 1) {
                            this.SetBadgeOn();
                            this.SetSmallBadgeOn(idValue);
                        }
                    }
                }
                else if (UnityScript.Lang.UnityBuiltins.parseInt(System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[i]))])) >= 2) {
                    ((UnityEngine.UI.Text) UnityEngine.GameObject.Find(objPath + "textHeartCount").GetComponent(typeof(UnityEngine.UI.Text))).text = System.Convert.ToString(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString,System.Convert.ToString(spriteNameArray[i]))]);
                    this.SetBadgeOn();
                    this.SetSmallBadgeOn(idValue);
                }
                // Only the first matching row is shown.
                break;
            }
    }
    
    /// <summary>
    /// Only acts while isShowWindow is true, because the badge path cannot be found while the
    /// window is hidden.
    /// </summary>
    public virtual void SetBadgeOn()
    {
        if (this.isShowWindow) {
            UnityEngine.GameObject badge;
            badge = UnityEngine.GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
            UnityEngine.UI.Image badgeImage;
            badgeImage = null;
            badgeImage = ((UnityEngine.UI.Image) badge.GetComponent("Image"));
            badgeImage.sprite = this.badgeHeartRed;
        }
    }
    
    /// <summary>
    /// Same guard as SetBadgeOn, with the gray sprite instead.
    /// </summary>
    public virtual void SetBadgeOff()
    {
        if (this.isShowWindow) {
            UnityEngine.GameObject badge;
            badge = UnityEngine.GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
            UnityEngine.UI.Image badgeImage;
            badgeImage = null;
            badgeImage = ((UnityEngine.UI.Image) badge.GetComponent("Image"));
            badgeImage.sprite = this.badgeHeartGray;
        }
    }
    
    /// <summary>
    /// Not guarded, so the row "item" + idValue must already exist from InitItems for the Find to
    /// succeed.
    /// </summary>
    public virtual void SetSmallBadgeOn(int idValue)
    {
        UnityEngine.GameObject badge;
        badge = UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + idValue + "/panelHeartCountActiveHeart");
        UnityEngine.UI.Image badgeImage;
        badgeImage = null;
        badgeImage = ((UnityEngine.UI.Image) badge.GetComponent("Image"));
        badgeImage.sprite = this.badgeSmallHeartRed;
    }
    
    /// <summary>
    /// Same lookup as SetSmallBadgeOn, with the gray small sprite.
    /// </summary>
    public virtual void SetSmallBadgeOff(int idValue)
    {
        UnityEngine.GameObject badge;
        badge = UnityEngine.GameObject.Find("Canvas/windowHot/hotItemsPanel/item" + idValue + "/panelHeartCountActiveHeart");
        UnityEngine.UI.Image badgeImage;
        badgeImage = null;
        badgeImage = ((UnityEngine.UI.Image) badge.GetComponent("Image"));
        badgeImage.sprite = this.badgeSmallHeartGray;
    }
    
    /// <summary>
    /// Marks star data as changed, then adds a star to the item in the detail window; detailItemId
    /// must already be set by BtnViewDetails.
    /// </summary>
    public virtual void BtnAddStar()
    {
        this.countMode = "add";
        this.userData.SetStarDataChangeTrue();
        this.userData.AddStar(this.detailItemId);
        UnityEngine.MonoBehaviour.print("================ detailItemid : " + this.detailItemId);
    }
    
    /// <summary>
    /// Mirror of BtnAddStar, removing a star from detailItemId.
    /// </summary>
    public virtual void BtnSubstractStar()
    {
        this.countMode = "substract";
        this.userData.SetStarDataChangeTrue();
        this.userData.SubstractStar(this.detailItemId);
    }
    
    /// <summary>
    /// The id is stored before the coroutine starts, so the window's buttons act on this item even
    /// before the coroutine has finished its frame.
    /// </summary>
    public virtual void BtnViewDetails(int itemIdValue)
    {
        this.detailItemId = itemIdValue;
        this.StartCoroutine_Auto(this.ShowWindowDetail(itemIdValue));
    }
    
    /// <summary>
    /// Clears the mode, sets detailItemId to 1000, and hides the window together with its flag.
    /// </summary>
    public virtual void BtnCloseWindowDetail()
    {
        this.countMode = "none";
        this.detailItemId = 1000;
        this.windowDetail.SetActive(false);
        this.isShowWindow = false;
    }
    
    public virtual void BtnHot()
    {
        if (this.isMenuCanTouch) {
        }
    }
    
    /// <summary>
    /// Loads the setting scene behind the transition, but only while isMenuCanTouch is set.
    /// </summary>
    public virtual void BtnSetting()
    {
        if (this.isMenuCanTouch) {
            this.transition.SetVisible(true);
            UnityEngine.Application.LoadLevel("ingameSetting");
        }
    }
    
    /// <summary>
    /// Loads the category scene behind the transition, but only while isMenuCanTouch is set.
    /// </summary>
    public virtual void BtnCategory()
    {
        if (this.isMenuCanTouch) {
            this.transition.SetVisible(true);
            UnityEngine.Application.LoadLevel("ingameCategory");
        }
    }
    
    /// <summary>
    /// Loads the rank scene behind the transition, but only while isMenuCanTouch is set.
    /// </summary>
    public virtual void BtnRank()
    {
        UnityEngine.MonoBehaviour.print("########  frameCount : " + UnityEngine.Time.realtimeSinceStartup);
        if (this.isMenuCanTouch) {
            this.transition.SetVisible(true);
            UnityEngine.Application.LoadLevel("ingameRank");
        }
    }
    
    /// <summary>
    /// Unlike BtnSetting, this loads the setting scene without checking isMenuCanTouch or showing
    /// the transition.
    /// </summary>
    public virtual void BtnRequest()
    {
        UnityEngine.Application.LoadLevel("ingameSetting");
    }
    
    /// <summary>
    /// Sets the shared no-hearts flag and plays the alert state on the Animator of the object
    /// tagged "btnMoreHeart"; AlertStopMoreHearts reverses both.
    /// </summary>
    public virtual void AlertMoreHearts()
    {
        this.variables.SetIsAlertNoHearts(true);
        UnityEngine.Animator anim;
        anim = null;
        anim = ((UnityEngine.Animator) UnityEngine.GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(UnityEngine.Animator)));
        anim.Play("btnMoreHeartAlert");
    }
    
    /// <summary>
    /// Returns the button to the "btnMoreHeartStand" state and clears the no-hearts flag.
    /// </summary>
    public virtual void AlertStopMoreHearts()
    {
        // Called from the Escape handler and from OpenAds, so closing the popup either way also
        // stops the alert animation.
        this.variables.SetIsAlertNoHearts(false);
        UnityEngine.Animator anim;
        anim = null;
        anim = ((UnityEngine.Animator) UnityEngine.GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(UnityEngine.Animator)));
        anim.Play("btnMoreHeartStand");
    }
    
    /// <summary>
    /// Refreshes both top-bar texts from variables, using the same " /" format as Start.
    /// </summary>
    public virtual void GetRewarded()
    {
        this.textTotalHeartCount.text = " /" + this.variables.MyTotalHeartCount();
        this.textLeftHeartCount.text = this.variables.MyLeftHeartCount().ToString();
    }
    
    /// <summary>
    /// Moves the object tagged myTotalHeartCount on x according to the digits in the left count:
    /// 100 or more → -0.21, 10 to 99 → -0.24, below 10 (negatives included) → -0.28. For example,
    /// 42 gives -0.24, and the three branches cover every value.
    /// </summary>
    public virtual void ResetUIPosition()
    {
        UnityEngine.GameObject myTotalHeartCount;
        myTotalHeartCount = UnityEngine.GameObject.FindWithTag("myTotalHeartCount");
        if (this.variables.MyLeftHeartCount() >= 100) {
            UnityEngine.Vector3 position = myTotalHeartCount.transform.position;
            position.x = -0.21f;
            myTotalHeartCount.transform.position = position;
        }
        else if (this.variables.MyLeftHeartCount() >= 10) {
            UnityEngine.Vector3 position = myTotalHeartCount.transform.position;
            position.x = -0.24f;
            myTotalHeartCount.transform.position = position;
        }
        else if (this.variables.MyLeftHeartCount() < 10) {
            UnityEngine.Vector3 position = myTotalHeartCount.transform.position;
            position.x = -0.28f;
            myTotalHeartCount.transform.position = position;
        }
    }
}
