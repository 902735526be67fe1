/*
 * Builds and runs a scrolling list of item entries, a detail window for one entry and the heart
 * counters shown above them. Awake caches sibling components and UI objects. Start sets localized
 * labels, calls xmlReader.GetItemsLocal and starts the no-hearts alert when no hearts are left.
 * InitItems clones one entry per sprite name and names each clone and its buttons after that
 * sprite name, because every later lookup finds them by a path built from that name. Heart values
 * come from variables.MyUsedHeartValueArray, at the index where the sprite name sits in
 * XmlSpriteNameArray. The flags isShowWindow and isPop are shared by Update's Escape handling, the
 * detail window, the badge setters and the popups.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class UIFavorite : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake; every reference except variables comes from a component on this same
    /// GameObject, and variables is found by the "variables" tag.
    /// </summary>
    private userData userData;
    private debugController debugController;
    private scrollController scrollController;
    private xmlReader xmlReader;
    private UITextLanguage UITextLanguage;
    private appConfig appConfig;
    private transition transition;
    private UIBtns UIBtns;
    private functions functions;
    private variables variables;
    
    
    /// <summary>
    /// Template cloned once per sprite name in InitItems.
    /// </summary>
    public GameObject item;
    
    /// <summary>
    /// Its RectTransform height is set from the item count; InitItems parents clones under the
    /// object tagged "itemsPanel" instead of using this field.
    /// </summary>
    public GameObject itemsPanel;
    
    /// <summary>
    /// Deactivated in Awake and activated by ShowWindowDetail before any of its children are looked
    /// up by path.
    /// </summary>
    public GameObject windowDetail;
    
    /// <summary>
    /// The large red/gray pair is used on the detail window badge and the small pair on each list
    /// entry's badge.
    /// </summary>
    public Sprite badgeHeartRed;
    
    public Sprite badgeHeartGray;
    
    public Sprite badgeSmallHeartRed;
    
    public Sprite badgeSmallHeartGray;
    
    /// <summary>
    /// Popup prefabs: pop is opened by OpenMoreHearts, pop2 by OpenAlertNoContents.
    /// </summary>
    public GameObject pop;
    
    public GameObject pop2;
    
    /// <summary>
    /// These label objects get localized text in Start.
    /// </summary>
    public GameObject txtBtnHot;
    
    public GameObject txtBtnRank;
    
    public GameObject txtBtnCategory;
    
    public GameObject txtBtnFavorite;
    
    public GameObject txtBtnSetting;
    
    public GameObject txtAd;
    
    public GameObject txtBtnShare;
    
    public GameObject txtBtnVisit;
    
    public GameObject txtBannerPosition;
    
    /// <summary>
    /// Holds the most recent clone made by InitItems.
    /// </summary>
    private GameObject childItem;
    
    private Text textItemTitle;
    
    private Text textTitle;
    
    private int totalItemCount;
    
    /// <summary>
    /// Reset to 0 in Awake and raised by one for each clone InitItems creates.
    /// </summary>
    private int visibleItemCount;
    
    private string previousTitle;
    
    private bool isCheckUITextVisible;
    
    private bool isTimer;
    
    /// <summary>
    /// Adds the frame time in Update, but only while isTimer is true.
    /// </summary>
    private float timer;
    
    /// <summary>
    /// Gates the scene-changing menu buttons; SetItems sets it to true as its last step.
    /// </summary>
    private bool isMenuCanTouch;
    
    private bool isSpriteLoaded;
    
    private bool isXmlLoaded;
    
    private bool isInitedItems;
    
    private bool isMenuOpen;
    
    /// <summary>
    /// Sprite number of the entry opened in the detail window; set by BtnViewDetails and read by
    /// the star buttons and BtnVisit.
    /// </summary>
    private int detailItemId;
    
    /// <summary>
    /// True while the detail window is open; Escape closes the window first, and
    /// SetBadgeOn/SetBadgeOff act only while it is true.
    /// </summary>
    private bool isShowWindow;
    
    /// <summary>
    /// True while the "popup" from OpenMoreHearts is open, so Escape can close it.
    /// </summary>
    private bool isPop;
    
    private Text textTotalHeartCount;
    
    private Text textLeftHeartCount;
    
    private GameObject badgeMyHeartCount;
    
    public virtual void Awake()
    {
        // variables lives on another object found by tag; if none is tagged, GetComponent is
        // called on null and throws.
        variables = ((variables)(((GameObject.FindWithTag("variables"))).GetComponent("variables")));
        userData = (userData)GetComponent("userData");
        debugController = (debugController)GetComponent("debugController");
        scrollController = (scrollController)GetComponent("scrollController");
        xmlReader = (xmlReader)GetComponent("xmlReader");
        UITextLanguage = (UITextLanguage)GetComponent("UITextLanguage");
        appConfig = (appConfig)GetComponent("appConfig");
        transition = (transition)GetComponent("transition");
        UIBtns = (UIBtns)GetComponent("UIBtns");
        functions = (functions)GetComponent("functions");
        visibleItemCount = 0;
        isCheckUITextVisible = false;
        // Hidden here; GameObject.Find cannot see children of an inactive object, so the window
        // must be activated before its parts are looked up.
        windowDetail.SetActive(false);
        isTimer = false;
        timer = 0;
        isMenuCanTouch = false;
        isSpriteLoaded = false;
        isInitedItems = false;
        isShowWindow = false;
        isPop = false;
        // Hard-coded scene paths: if an object is renamed or moved, Find returns null and the
        // GetComponent call throws.
        textTotalHeartCount = ((Text)(GameObject.Find("Canvas/UItop/textTotalHeartCount").GetComponent(typeof(Text))));
        textLeftHeartCount = ((Text)(GameObject.Find("Canvas/UItop/textLeftHeartCount").GetComponent(typeof(Text))));
        badgeMyHeartCount = GameObject.Find("Canvas/UItop/badgeLeftHeartCount");
        textTitle = ((Text)(GameObject.FindWithTag("UITextTitle").GetComponent(typeof(Text))));
    }
    
    public virtual void Start()
    {
        // Records the current scene in the shared variables object before anything else runs.
        variables.SetPresentScene("favorite");
        ((Text)(txtBtnHot.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("btnHot");
        ((Text)(txtBtnRank.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("btnRank");
        ((Text)(txtBtnCategory.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("btnCategory");
        ((Text)(txtBtnFavorite.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("btnFavorite");
        ((Text)(txtBtnSetting.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("btnSetting");
        ((Text)(txtAd.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("txtAd");
        ((Text)(txtBtnShare.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("sharePic");
        ((Text)(txtBtnVisit.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("seeMore");
        ((Text)(txtBannerPosition.GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("txtBannerPosition");
        // Runs after the labels are set.
        xmlReader.GetItemsLocal();
        // A left-heart count of zero or less starts the attention animation on the more-hearts
        // button.
        if (variables.MyLeftHeartCount() <= 0) AlertMoreHearts();
    }
    
    public virtual void Update()
    {
        // Escape has three cases: with no window and no popup it loads "title"; an open detail
        // window is closed first; otherwise an open popup is destroyed. Closing the window here
        // does not reset detailItemId, unlike BtnCloseWindowDetail.
        if (Input.GetKeyDown(KeyCode.Escape))
            if ((!isShowWindow && !isPop)) Application.LoadLevel("title");
            else if (isShowWindow) { windowDetail.SetActive(false); isShowWindow = false; }
            else if (isPop) { UnityEngine.Object.Destroy(GameObject.FindWithTag("popup")); AlertStopMoreHearts(); isPop = false; }
        // The timer advances only while isTimer is set.
        if (isTimer) timer += Time.deltaTime;
    }

    public virtual void InitItems()
    {
        // ItemMass columns 3 to 6 are parallel arrays (title, designer, URL, sprite name), so
        // index i refers to the same entry in each.
        var itemMass = variables.ItemMass();
        var itemTitleArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[3], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemDesignerArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[4], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemURLArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[5], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var spriteNameArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[6], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        UnityScript.Lang.Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
        // Converted to string[] so System.Array.IndexOf can find a sprite name's position, which
        // is also its index into the used-heart array.
        string[] xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
        UnityScript.Lang.Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        // Runs once per sprite name; with an empty array no clones are made, but SetItems still
        // runs.
        for (int i = 0; i <= spriteNameArray.length - 1; i++)
        {
            visibleItemCount++;
            // Clones at the origin; InitChildItemPosition sets the real position later in this
            // same pass.
            childItem = ((GameObject)(GameObject.Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity)));
            // Moves the clone under the tagged items panel so the full
            // "Canvas/contentsPanel/scrollView/itemsPanel/..." paths below can reach it.
            childItem.transform.SetParent(((RectTransform)((GameObject.FindWithTag("itemsPanel")).GetComponent("RectTransform"))));
            // Sprite name "12" gives "item12"; every later path lookup for this entry depends on
            // this name.
            childItem.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("item", spriteNameArray[i]);
            // The clone is still active here, so Find can reach its children.
            Text textHeartCountAll = ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i]), "/textHeartCount")).GetComponent(typeof(Text))));
            // Each button is found under the renamed clone and then renamed with a prefix plus the
            // sprite name; three buttons share the "view" prefix, while the star buttons get
            // "star" and "back".
            GameObject btnViewDetails = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/", childItem.name), "/btnViewDetails"));
            btnViewDetails.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("view", spriteNameArray[i]);
            GameObject btnHeartViewDetails = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/", childItem.name), "/btnHeartViewDetails"));
            btnHeartViewDetails.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("view", spriteNameArray[i]);
            GameObject btnScreenshot = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/", childItem.name), "/btnScreenshot"));
            btnScreenshot.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("view", spriteNameArray[i]);
            GameObject btnAddStar = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/", childItem.name), "/btnAddStar"));
            btnAddStar.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("star", spriteNameArray[i]);
            GameObject btnSubstractStar = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/", childItem.name), "/btnSubstractStar"));
            btnSubstractStar.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("back", spriteNameArray[i]);
            // Deactivated only after all child lookups, because Find cannot reach children of an
            // inactive object.
            childItem.SetActive(false);
            // The heart value is read at the sprite name's index in the XML list, and the sprite
            // name is parsed as an int to rebuild the badge path; for example, "7" becomes 7 and
            // then the path "item7".
            SetMyHeartCount(textHeartCountAll, UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString()))].ToString()), UnityBuiltins.parseInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, spriteNameArray[i])));
            // Passes the loop index, which sets the vertical slot of the clone.
            InitChildItemPosition(childItem, i);
        }
        // Runs once, after all clones exist.
        SetItems();
    }

    /// <summary>
    /// Maps a heart value to display: 0 or less shows no number and gray badges; 1 shows no number
    /// and red badges; 2 or more shows the number and red badges, so 3 shows "3".
    /// </summary>
    public virtual void SetMyHeartCount(Text textHeartCountAll, int heartValue, int spriteName)
    {
        if (heartValue <= 1)
        {
            // A single heart is shown by the red badge alone, without a number.
            textHeartCountAll.text = string.Empty;
            if (heartValue <= 0)
            {
                // The large badge changes only while the detail window is open; the small badge
                // belongs to this list entry.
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
    /// Fills entry texts, sizes the panel, refreshes the top and entry texts, then starts the
    /// scroll, unlocks the menu and fades in; menu buttons accept touches only after this.
    /// </summary>
    public virtual void SetItems()
    {
        // InitChildItemContents also calls InitScrollController and SetIsMenuLockFalse, so both
        // run twice during SetItems.
        InitChildItemContents();
        InitItemsPanelSize();
        // Each SetUIText call also rewrites the total heart text before it handles its type.
        SetUIText("leftHeart", 0);
        SetUIText("title", 0);
        SetUIText("itemTitle", 0);
        SetUIText("itemCreater", 0);
        SetUIText("heartCountAll", 0);
        scrollController.InitScrollController();
        UIBtns.SetIsMenuLockFalse();
        transition.FadeIn();
        isMenuCanTouch = true;
    }

    public virtual void InitItemsPanelSize()
    {
        // Size comes from variables.SpriteNameArray rather than the ItemMass column used to build
        // the clones.
        scrollController.ScrollRectNormalize();
        int itemHeight;
        itemHeight = default(int);
        UnityScript.Lang.Array spriteNameArray = variables.SpriteNameArray();
        RectTransform itemsPanelRect = null;
        itemsPanelRect = ((RectTransform)(itemsPanel.GetComponent("RectTransform")));
        // With 485 per row, 4 items give a panel of 720 by 1940.
        itemHeight = 485;
        itemsPanelRect.sizeDelta = new Vector2(720, itemHeight * spriteNameArray.length);
    }
    
    /// <summary>
    /// Same as InitItemsPanelSize but with 440 per row, so 4 items give 720 by 1760.
    /// </summary>
    public virtual void ResetItemsPanelSize()
    {
        UnityScript.Lang.Array spriteNameArray = variables.SpriteNameArray();
        scrollController.ScrollRectNormalize();
        RectTransform panelRect = null;
        int itemHeight;
        itemHeight = default(int);
        panelRect = ((RectTransform)(itemsPanel.GetComponent("RectTransform")));
        itemHeight = 440;
        panelRect.sizeDelta = new Vector2(720, itemHeight * spriteNameArray.length);
    }
    
    /// <summary>
    /// Text comes from variables.MyTotalHeartCount rather than from the argument; a total of 50
    /// shows as " /50".
    /// </summary>
    public virtual void SetUserTotalHeartCount(int countValue)
    { textTotalHeartCount.text = RuntimeServices.op_Addition(" /", variables.MyTotalHeartCount().ToString()); }
    
    /// <summary>
    /// Dispatches on typeValue; idValue is read only in the "heartCount" case, where it is the
    /// sprite number of one entry.
    /// </summary>
    public virtual void SetUIText(string typeValue, int idValue)
    {
        var itemMass = variables.ItemMass();
        var itemTitleArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[3], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemDesignerArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[4], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemURLArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[5], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var spriteNameArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[6], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        UnityScript.Lang.Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
        string[] xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
        UnityScript.Lang.Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        // Refreshed on every call, whatever the type.
        textTotalHeartCount.text = RuntimeServices.op_Addition(" /", variables.MyTotalHeartCount().ToString());
        string textType = typeValue;
        if (textType == "leftHeart")
        {
            // Changing the left count can change its digit count, so the total label is moved to
            // match.
            textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
            ResetUIPosition();
        }
        else if (textType == "title") textTitle.text = appConfig.GetCategoryName();
        else if (textType == "itemTitle")
        {
            int i1 = 0;
            // Rewrites every entry's title as "title ( by designer )", so title "T" and designer
            // "D" give "T ( by D )".
            while (i1 <= spriteNameArray.length - 1)
            {
                Text txtTitle = ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i1]), "/txtTitle")).GetComponent(typeof(Text))));
                txtTitle.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, itemTitleArray[i1]), " ( by "), itemDesignerArray[i1].ToString()), " )");
                i1++;
            }
        }
        else if (textType == "itemCreater")
        {
            // The designer text field gets the entry's URL.
            int i2 = 0;
            while (i2 <= spriteNameArray.length - 1)
            {
                Text txtDesigner = ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i2]), "/txtDesigner")).GetComponent(typeof(Text))));
                txtDesigner.text = itemURLArray[i2].ToString();
                i2++;
            }
        }
        else if (textType == "heartCount")
        {
            // Looks up both the list entry and the detail window; the detail lookup needs the
            // window active, since Find skips inactive objects.
            Text textHeartCountAll = ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", idValue), "/textHeartCount")).GetComponent(typeof(Text))));
            Text textHeartCountAllDetail = ((Text)(GameObject.Find("Canvas/windowDetail/item/textHeartCount").GetComponent(typeof(Text))));
            // idValue.ToString() must match the XML sprite name exactly, so 7 matches "7" but not
            // "007".
            if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) <= 1)
            {
                textHeartCountAll.text = string.Empty;
                textHeartCountAllDetail.text = string.Empty;
                if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) <= 0)
                {
                    SetBadgeOff();
                    SetSmallBadgeOff(idValue);
                }
                else if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) == 1)
                {
                    SetBadgeOn();
                    SetSmallBadgeOn(idValue);
                }
            }
            else if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) >= 2)
            {
                // Two or more hearts show the count in both places; badge sprites are left as they
                // are in this case.
                textHeartCountAll.text = myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString();
                textHeartCountAllDetail.text = myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString();
            }
        }
    }
    
    /// <summary>
    /// Acts only while the detail window is open, because its badge cannot be found while the
    /// window is inactive.
    /// </summary>
    public virtual void SetBadgeOn()
    {
        if (isShowWindow)
        {
            GameObject badgeHeartCount = GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
            Image imageBadgeHeartCount = (Image)badgeHeartCount.GetComponent("Image");
            imageBadgeHeartCount.sprite = badgeHeartRed;
        }
    }
    
    public virtual void SetBadgeOff()
    {
        if (isShowWindow)
        {
            GameObject badgeHeartCount = GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
            Image imageBadgeHeartCount = (Image)badgeHeartCount.GetComponent("Image");
            imageBadgeHeartCount.sprite = badgeHeartGray;
        }
    }

    /// <summary>
    /// The badge is found by the entry name built from idValue, so 7 looks under "item7".
    /// </summary>
    public virtual void SetSmallBadgeOn(int idValue)
    {
        GameObject badgeHeartCount = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", idValue), "/panelHeartCountActiveHeart"));
        Image imageBadgeHeartCount = (Image)badgeHeartCount.GetComponent("Image");
        imageBadgeHeartCount.sprite = badgeSmallHeartRed;
    }
    
    public virtual void SetSmallBadgeOff(int idValue)
    {
        GameObject badgeHeartCount = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", idValue), "/panelHeartCountActiveHeart"));
        Image imageBadgeHeartCount = (Image)badgeHeartCount.GetComponent("Image");
        imageBadgeHeartCount.sprite = badgeSmallHeartGray;
    }

    /// <summary>
    /// Sets the same title and URL texts as the "itemTitle" and "itemCreater" cases of SetUIText,
    /// then starts the scroll and unlocks the menu.
    /// </summary>
    public virtual void InitChildItemContents()
    {
        var itemMass = variables.ItemMass();
        var itemTitleArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[3], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemDesignerArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[4], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemURLArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[5], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var spriteNameArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[6], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        UnityScript.Lang.Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
        UnityScript.Lang.Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        for (int i = 0; i <= spriteNameArray.length - 1; i++)
        {
            Text txtTitle = ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i]), "/txtTitle")).GetComponent("Text")));
            txtTitle.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, itemTitleArray[i]), " ( by "), itemDesignerArray[i].ToString()), " )");
            Text txtDesigner = ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i]), "/txtDesigner")).GetComponent("Text")));
            txtDesigner.text = itemURLArray[i].ToString();
        }
        scrollController.InitScrollController();
        UIBtns.SetIsMenuLockFalse();
    }
    
    /// <summary>
    /// Places a clone by its index in world coordinates and resets its scale to 1 after parenting.
    /// </summary>
    public virtual void InitChildItemPosition(GameObject obj, int objCount)
    {
        RectTransform itemRect = (RectTransform)obj.GetComponent("RectTransform");
        itemRect.localScale = new Vector3(1, 1, 1);
        // Each slot is 0.69 lower: index 0 gives 0.8, index 1 gives 0.11 and index 2 gives -0.58.
        float y = objCount * -0.69f + 0.8f;
        Vector3 position = itemRect.position;
        position.y = y;
        itemRect.position = position;
        // Called for every clone, so the flag is set as soon as the first item is placed.
        IsInitedItemsComplete();
    }

    public virtual string GetTxtTopTitle()
    { return textTitle.text; }
    
    /// <summary>
    /// Marks star data as changed and then adds a star to the entry now open in the detail window.
    /// </summary>
    public virtual void BtnAddStar()
    {
        userData.SetStarDataChangeTrue();
        userData.AddStar(detailItemId);
    }
    
    public virtual void BtnCloseWindowDetail()
    {
        // Clears the current detail id to 1000 as well as hiding the window.
        detailItemId = 1000;
        windowDetail.SetActive(false);
        isShowWindow = false;
    }
    
    public virtual void BtnSubstractStar()
    {
        userData.SetStarDataChangeTrue();
        userData.SubstractStar(detailItemId);
    }
    
    /// <summary>
    /// Stores the id before the coroutine starts, so the star and visit buttons act on this entry.
    /// </summary>
    public virtual void BtnViewDetails(int itemIdValue)
    {
        MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("++++++++++ itemId : ", itemIdValue));
        detailItemId = itemIdValue;
        StartCoroutine(ShowWindowDetail(itemIdValue));
    }
    
    /// <summary>
    /// Finds the entry whose sprite name, parsed as an int, equals detailItemId and opens its URL;
    /// the search stops at the first match.
    /// </summary>
    public virtual void BtnVisit()
    {
        var itemMass = variables.ItemMass();
        var itemURLArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[5], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var spriteNameArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[6], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        UnityScript.Lang.Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
        UnityScript.Lang.Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        string url = null;
        for (int i = 0; i <= spriteNameArray.length - 1; i++)
        {
            if (detailItemId == UnityBuiltins.parseInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, spriteNameArray[i])))
            {
                url = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, itemURLArray[i].ToString());
                break;
            }
        }
        Application.OpenURL(url);
    }

    /// <summary>
    /// Activates the window, then finds the entry whose sprite name parses to idValue and fills the
    /// window's texts, screenshot and heart display from it; only the first match is used.
    /// </summary>
    public virtual IEnumerator ShowWindowDetail(int idValue)
    {
        MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("________________ idvalue : ", idValue));
        // Must come first so GameObject.Find can reach the window's children, and so
        // SetBadgeOn/SetBadgeOff act.
        windowDetail.SetActive(true);
        isShowWindow = true;
        var itemMass = variables.ItemMass();
        var itemTitleArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[3], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemDesignerArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[4], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var itemURLArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[5], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        var spriteNameArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(itemMass[6], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
        UnityScript.Lang.Array xmlSpriteNameArray = variables.XmlSpriteNameArray();
        string[] xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
        UnityScript.Lang.Array myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        string objPath = "Canvas/windowDetail/item/";
        MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("spriteNameArray : ", spriteNameArray));
        for (int i = 0; i <= spriteNameArray.length - 1; i++)
        {
            MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("idValue : ", idValue), "   spriteNameArray : "), spriteNameArray[i]));
            if (idValue == UnityBuiltins.parseInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, spriteNameArray[i])))
            {
                MonoBehaviour.print("---------------");
                ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "txtTitle")).GetComponent(typeof(Text)))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, itemTitleArray[i]);
                ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "txtDesigner")).GetComponent(typeof(Text)))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, itemDesignerArray[i]);
                ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "txtURL")).GetComponent(typeof(Text)))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, itemURLArray[i]);
                Sprite loadedSprite = null;
                // The resource name is zero-padded to three digits by idValue: 7 loads "007", 42
                // loads "042" and 123 loads "123".
                if (idValue <= 9)
                {
                    loadedSprite = ((Sprite)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("00", spriteNameArray[i]), typeof(Sprite))));
                    // Resources.Load has already finished; yielding a non-instruction object only
                    // resumes the coroutine on the next frame.
                    yield return loadedSprite;
                }
                else if (idValue >= 10 && idValue <= 99)
                {
                    loadedSprite = ((Sprite)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("0", spriteNameArray[i]), typeof(Sprite))));
                    yield return loadedSprite;
                }
                else if (idValue >= 100)
                {
                    loadedSprite = (Sprite)Resources.Load((string)RuntimeServices.Coerce(spriteNameArray[i], typeof(string)), typeof(Sprite));
                    yield return loadedSprite;
                }
                MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("loadedSprite : ", loadedSprite));
                (((Image)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "screenShot")).GetComponent(typeof(Image))))).overrideSprite = loadedSprite;
                // Sets a fixed scale and world y for the screenshot each time an entry is shown.
                GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "screenShot")).transform.localScale = new Vector3(245, 210, 1);
                float screenShotY = 0.55f;
                Vector3 screenShotPosition = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "screenShot")).transform.position;
                screenShotPosition.y = screenShotY;
                GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "screenShot")).transform.position = screenShotPosition;
                // Same heart rules as SetMyHeartCount, applied to the detail window's count text
                // and both badges.
                if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) <= 1)
                {
                    ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "textHeartCount")).GetComponent(typeof(Text)))).text = string.Empty;
                    if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) <= 0)
                    {
                        SetBadgeOff();
                        SetSmallBadgeOff(idValue);
                    }
                    else if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) == 1)
                    {
                        SetBadgeOn();
                        SetSmallBadgeOn(idValue);
                    }
                }
                else if (UnityBuiltins.parseInt(myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString()) >= 2)
                {
                    ((Text)(GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition(objPath, "textHeartCount")).GetComponent(typeof(Text)))).text = myUsedHeartValueArray[(System.Array.IndexOf(xmlSpriteNameString, idValue.ToString()))].ToString();
                    SetBadgeOn();
                    SetSmallBadgeOn(idValue);
                }
                // Stops at the first match; if none matches, the window opens still showing
                // whatever it held before.
                break;
            }
        }
    }

    /// <summary>
    /// The menu buttons below do nothing until SetItems has set isMenuCanTouch.
    /// </summary>
    public virtual void BtnRank()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            // Starts the upload coroutine and then requests the scene load in the same call.
            StartCoroutine(userData.UploadData());
            Application.LoadLevel("ingameRank");
        }
    }

    /// <summary>
    /// Only logs; it loads no scene.
    /// </summary>
    public virtual void BtnFavorite()
    { MonoBehaviour.print("/// UI BTNs : BtnFavorite ()"); }
    
    public virtual void BtnHot()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            Application.LoadLevel("ingameHot");
        }
    }
    
    public virtual void BtnSetting()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            Application.LoadLevel("ingameSetting");
        }
    }
    
    public virtual void BtnCategory()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            Application.LoadLevel("ingameCategory");
        }
    }
    
    /// <summary>
    /// These callbacks only set their flags.
    /// </summary>
    public virtual void SpriteLoadedComplete()
    { isSpriteLoaded = true; }
    
    public virtual void XmlLoadedComplete()
    { isXmlLoaded = true; }
    
    /// <summary>
    /// Replaces this scene with "alertNoneContents".
    /// </summary>
    public virtual void XmlLoadedAlert()
    { Application.LoadLevel("alertNoneContents"); }
    
    public virtual void IsInitedItemsComplete()
    { isInitedItems = true; }
    
    /// <summary>
    /// The clone is named "popup" so the "Canvas/popup/noticeMessage" path can reach it; this
    /// requires the object tagged "canvas" to be named "Canvas".
    /// </summary>
    public virtual void OpenMoreHearts()
    {
        GameObject alertMoreHearts = ((GameObject)(GameObject.Instantiate(pop, new Vector3(0, 0, 0), Quaternion.identity)));
        alertMoreHearts.transform.SetParent(((RectTransform)((GameObject.FindWithTag("canvas")).GetComponent("RectTransform"))));
        alertMoreHearts.transform.localScale = new Vector3(13.8f, 22.9f, 1);
        alertMoreHearts.name = "popup";
        // Lets Escape close this popup; Escape and OpenAds destroy it by the "popup" tag rather
        // than by its name.
        isPop = true;
        ((Text)(GameObject.Find("Canvas/popup/noticeMessage").GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("alertOpenAds");
    }
    
    /// <summary>
    /// Same setup as OpenMoreHearts but with pop2 named "popup2"; isPop is not set, so Escape acts
    /// as if no popup were open.
    /// </summary>
    public virtual void OpenAlertNoContents()
    {
        GameObject alertNoContents = ((GameObject)(GameObject.Instantiate(pop2, new Vector3(0, 0, 0), Quaternion.identity)));
        alertNoContents.transform.SetParent(((RectTransform)((GameObject.FindWithTag("canvas")).GetComponent("RectTransform"))));
        alertNoContents.transform.localScale = new Vector3(13.8f, 22.9f, 1);
        alertNoContents.name = "popup2";
        ((Text)(GameObject.Find("Canvas/popup2/noticeMessage").GetComponent(typeof(Text)))).text = UITextLanguage.GetUIText("alertFavoriteNoContents");
    }

    /// <summary>
    /// Stops the button animation and destroys the "popup"-tagged object, then asks mainController
    /// to run BtnAds.
    /// </summary>
    public virtual void OpenAds()
    {
        AlertStopMoreHearts();
        UnityEngine.Object.Destroy(GameObject.FindWithTag("popup"));
        // Cleared so the next Escape goes back to its normal handling.
        isPop = false;
        // The GameObject must be named exactly "mainController"; otherwise Find returns null and
        // the call throws.
        GameObject.Find("mainController").SendMessage("BtnAds");
    }
    
    /// <summary>
    /// Marks the no-hearts state in variables and plays the alert animation on the button tagged
    /// "btnMoreHeart".
    /// </summary>
    public virtual void AlertMoreHearts()
    {
        variables.SetIsAlertNoHearts(true);
        Animator animator = (Animator)GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
        animator.Play("btnMoreHeartAlert");
    }
    
    /// <summary>
    /// Plays the standing animation and clears the no-hearts flag.
    /// </summary>
    public virtual void AlertStopMoreHearts()
    {
        variables.SetIsAlertNoHearts(false);
        Animator animator = (Animator)GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
        animator.Play("btnMoreHeartStand");
    }
    
    /// <summary>
    /// Refreshes both heart counters from variables.
    /// </summary>
    public virtual void GetRewarded()
    {
        textTotalHeartCount.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(" /", variables.MyTotalHeartCount().ToString());
        textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
    }
    
    /// <summary>
    /// Shifts the total label by the number of digits in the left-heart count: 100 or more gives x
    /// -0.21, 10 to 99 gives -0.24, and below 10 gives -0.28, so 45 gives -0.24.
    /// </summary>
    public virtual void ResetUIPosition()
    {
        GameObject myTotalHeartCount = GameObject.FindWithTag("myTotalHeartCount");
        if (variables.MyLeftHeartCount() >= 100)
        {
            Vector3 position = myTotalHeartCount.transform.position;
            position.x = -0.21f;
            myTotalHeartCount.transform.position = position;
        }
        else if (variables.MyLeftHeartCount() >= 10)
        {
            Vector3 position = myTotalHeartCount.transform.position;
            position.x = -0.24f;
            myTotalHeartCount.transform.position = position;
        }
        else if (variables.MyLeftHeartCount() < 10)
        {
            Vector3 position = myTotalHeartCount.transform.position;
            position.x = -0.28f;
            myTotalHeartCount.transform.position = position;
        }
    }
}
