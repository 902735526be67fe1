/*
 * Drives a category screen that lists items as scrolling cards, shows one item in a detail window,
 * and tracks heart counts per item. Awake gathers sibling components and scene objects. Start
 * either opens the category picker or asks xmlReader for items, depending on the "isFirstCategory"
 * PlayerPrefs flag. InitItems builds one card per entry of the sprite-name array in
 * variables.ItemMass(), and SetItems then fills the cards, sizes the panel and fades in. Cards and
 * their children are found again later by GameObject.Find paths built from the sprite names, so
 * their names must match. Scene changes go through SceneManager, and the flag is reset before most
 * of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Every dependency is resolved by string name or tag at runtime, so renamed components, tags or
/// hierarchy paths fail only when the lookup runs.
/// </summary>
[Serializable]
public class UICategory : MonoBehaviour
{
    private userData userData;

    private debugController debugController;

    private scrollController scrollController;

    private xmlReader xmlReader;

    private appConfig appConfig;

    private transition transition;

    private UIBtns UIBtns;

    private functions functions;

    private variables variables;

    private UITextLanguage UITextLanguage;

    public GameObject UIwindowCategory;

    public GameObject item;

    public GameObject itemsPanel;

    public GameObject windowDetail;

    public Sprite badgeHeartRed;

    public Sprite badgeHeartGray;

    public Sprite badgeSmallHeartRed;

    public Sprite badgeSmallHeartGray;

    public GameObject pop;

    public GameObject txtBtnHot;

    public GameObject txtBtnRank;

    public GameObject txtBtnCategory;

    public GameObject txtBtnFavorite;

    public GameObject txtBtnSetting;

    public GameObject txtAd;

    public GameObject txtBtnShare;

    public GameObject txtBtnVisit;

    public GameObject txtBannerPosition;

    private GameObject childItem;

    private Text textItemTitle;

    private Text textTitle;

    /// <summary>
    /// Never assigned or read by the methods here; visibleItemCount is the counter that InitItems
    /// actually advances.
    /// </summary>
    private int totalItemCount;

    private int visibleItemCount;

    /// <summary>
    /// Unused by the shown methods.
    /// </summary>
    private string previousTitle;

    private bool isCheckUITextVisible;

    private bool isTimer;

    private float timer;

    /// <summary>
    /// Gates the bottom navigation buttons. It stays false until the picker is opened in Start or
    /// the cards are filled in SetItems.
    /// </summary>
    private bool isMenuCanTouch;

    private bool isSpriteLoaded;

    private bool isInitedItems;

    /// <summary>
    /// True while the category picker is shown. Escape and BtnCategory branch on it.
    /// </summary>
    private bool isMenuOpen;

    /// <summary>
    /// Id of the item in the detail window, parsed from its sprite name. The star buttons and
    /// BtnVisit use it; BtnCloseWindowDetail sets it to 1000.
    /// </summary>
    private int detailItemId;

    /// <summary>
    /// True while windowDetail is active. SetBadgeOn and SetBadgeOff only touch the large badge
    /// while it is set.
    /// </summary>
    private bool isShowWindow;

    /// <summary>
    /// True while the "need more hearts" popup exists, so Escape removes the popup instead of
    /// leaving the scene.
    /// </summary>
    private bool isPop;

    private Text textTotalHeartCount;

    private Text textLeftHeartCount;

    private GameObject badgeMyHeartCount;

    public virtual void Awake()
    {
        // variables sits on a separately tagged object. The other components are fetched from this
        // same GameObject by type name, so each one must be attached beside this script.
        variables = (variables)GameObject.FindWithTag("variables").GetComponent("variables");
        userData = (userData)GetComponent("userData");
        debugController = (debugController)GetComponent("debugController");
        scrollController = (scrollController)GetComponent("scrollController");
        xmlReader = (xmlReader)GetComponent("xmlReader");
        appConfig = (appConfig)GetComponent("appConfig");
        transition = (transition)GetComponent("transition");
        UIBtns = (UIBtns)GetComponent("UIBtns");
        functions = (functions)GetComponent("functions");
        UITextLanguage = (UITextLanguage)GetComponent("UITextLanguage");
        // The detail window starts hidden so that isShowWindow, set false below, matches what is
        // on screen.
        windowDetail.SetActive(false);
        visibleItemCount = 0;
        isCheckUITextVisible = false;
        isTimer = false;
        timer = 0;
        isMenuCanTouch = false;
        isSpriteLoaded = false;
        isInitedItems = false;
        isShowWindow = false;
        isPop = false;
        // These header objects are looked up once by full hierarchy path, and later methods reuse
        // the cached Text references.
        textTotalHeartCount = (Text)GameObject.Find("Canvas/UItop/textTotalHeartCount").GetComponent(typeof(Text));
        textLeftHeartCount = (Text)GameObject.Find("Canvas/UItop/textLeftHeartCount").GetComponent(typeof(Text));
        badgeMyHeartCount = GameObject.Find("Canvas/UItop/badgeLeftHeartCount");
        textTitle = (Text)GameObject.FindWithTag("UITextTitle").GetComponent(typeof(Text));
    }

    public virtual void Start()
    {
        // The localised labels below come from UITextLanguage using fixed keys, one per caption
        // object.
        variables.SetPresentScene("category");
        ((Text)txtBtnHot.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnHot");
        ((Text)txtBtnRank.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnRank");
        ((Text)txtBtnCategory.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnCategory");
        ((Text)txtBtnFavorite.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnFavorite");
        ((Text)txtBtnSetting.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("btnSetting");
        ((Text)txtAd.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("txtAd");
        ((Text)txtBtnShare.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("sharePic");
        ((Text)txtBtnVisit.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("seeMore");
        ((Text)txtBannerPosition.GetComponent(typeof(Text))).text = UITextLanguage.GetUIText("txtBannerPosition");
        // The left-heart number is written before ResetUIPosition, which moves the total-count
        // object by the digit count of the same value.
        textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
        SetMyTotalHeartCount(variables.MyTotalHeartCount());
        ResetUIPosition();
        // GetInt returns 0 when the key was never stored, so a first visit also opens the picker.
        // ChangeCategory stores 1 before reloading this scene, which sends the reload down the
        // else branch.
        if (PlayerPrefs.GetInt("isFirstCategory") == 0)
        {
            // The picker opens with a fixed category preset in variables, and the fade overlay is
            // hidden so the picker can be touched at once.
            variables.SetPresentCategoryNum(13);
            UIwindowCategory.SetActive(true);
            transition.SetVisible(false);
            SetUIWindowCategory();
            isMenuOpen = true;
            isMenuCanTouch = true;
        }
        else
        {
            UIwindowCategory.SetActive(false);
            isMenuOpen = false;
            transition.SetVisible(true);
            // With a category already chosen, the overlay stays visible and items are requested
            // from xmlReader. This method builds no cards itself.
            xmlReader.GetItemsLocal();
        }

        // Zero or negative hearts starts the alert animation on the more-hearts button.
        if (variables.MyLeftHeartCount() <= 0) AlertMoreHearts();
    }

    public virtual void Update()
    {
        // The branch order matters. If both the detail window and the popup are open, the window
        // closes first and a second press removes the popup. Leaving the scene only happens when
        // neither is open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isShowWindow && !isPop && isMenuOpen)
            {
                // With the picker open and nothing on top of it, back leaves for the title scene.
                SceneManager.LoadScene("title");
            }
            else if (!isMenuOpen && !isShowWindow && !isPop)
            {
                // With the card list showing, back clears the flag and reloads this scene, so
                // Start opens the picker again.
                PlayerPrefs.SetInt("isFirstCategory", 0);
                SceneManager.LoadScene("ingameCategory");
            }
            else if (isShowWindow)
            {
                windowDetail.SetActive(false);
                isShowWindow = false;
            }
            else if (isPop)
            {
                UnityEngine.Object.Destroy(GameObject.FindWithTag("popup"));
                // The alert animation is stopped together with the popup so that the no-hearts
                // state in variables is reset.
                AlertStopMoreHearts();
                isPop = false;
            }
        }

        // The timer only advances while isTimer is set. Awake clears it, and no shown method sets
        // it.
        if (isTimer) timer += Time.deltaTime;
    }

    /// <summary>
    /// Builds one card per sprite name, in array order. Each card's index i sets its vertical
    /// position, and its sprite name becomes part of its object name. SetItems runs at the end to
    /// fill the text on every card.
    /// </summary>
    public virtual void InitItems()
    {
        // ItemMass() returns a list of parallel arrays, and slot i of each belongs to the same
        // item. Each slot is coerced to a script Array when it is not one already.
        var itemMass = variables.ItemMass();
        var titleObject = itemMass[3];
        if (!(titleObject is Array)) titleObject = RuntimeServices.Coerce(titleObject, typeof(Array));
        var itemTitleArray = (Array)titleObject;
        var designerObject = itemMass[4];
        if (!(designerObject is Array)) designerObject = RuntimeServices.Coerce(designerObject, typeof(Array));
        var itemDesignerArray = (Array)designerObject;
        var urlObject = itemMass[5];
        if (!(urlObject is Array)) urlObject = RuntimeServices.Coerce(urlObject, typeof(Array));
        var itemURLArray = (Array)urlObject;
        var spriteNameObject = itemMass[6];
        if (!(spriteNameObject is Array)) spriteNameObject = RuntimeServices.Coerce(spriteNameObject, typeof(Array));
        var spriteNameArray = (Array)spriteNameObject;
        Debug.Log(RuntimeServices.op_Addition("///// spriteNameArray : ", spriteNameArray));
        var xmlSpriteNameArray = variables.XmlSpriteNameArray();
        // Converted to string[] so System.Array.IndexOf can find a sprite name's position. That
        // position indexes myUsedHeartValueArray, so the two arrays are parallel.
        var xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
        var myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        for (var i = 0; i <= spriteNameArray.length - 1; i++)
        {
            visibleItemCount++;
            // SetParent keeps the world transform by default. InitChildItemPosition resets the
            // local scale afterwards.
            childItem = (GameObject)Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity);
            childItem.transform.SetParent((RectTransform)GameObject.FindWithTag("itemsPanel").GetComponent("RectTransform"));
            // Renaming the clone to "item" plus its sprite name makes every later path lookup
            // work. For example, sprite "12" becomes "item12", reached as
            // ".../itemsPanel/item12/...".
            childItem.name = RuntimeServices.op_Addition("item", spriteNameArray[i]);
            // GameObject.Find matches by name path, so each sprite name must be unique for a path
            // to reach its own card.
            var textHeartCountAll = (Text)GameObject.Find(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item",
                        spriteNameArray[i]), "/textHeartCount")).GetComponent(typeof(Text));
            var btnViewDetails = GameObject.Find(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/",
                        childItem.name), "/btnViewDetails"));
            // The child buttons are renamed with a prefix plus the sprite name: "view" for the
            // three viewing buttons, "star" for add and "back" for subtract.
            btnViewDetails.name = RuntimeServices.op_Addition("view", spriteNameArray[i]);
            var btnHeartViewDetails = GameObject.Find(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/",
                        childItem.name), "/btnHeartViewDetails"));
            btnHeartViewDetails.name = RuntimeServices.op_Addition("view", spriteNameArray[i]);
            var btnScreenshot = GameObject.Find(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/",
                        childItem.name), "/btnScreenshot"));
            btnScreenshot.name = RuntimeServices.op_Addition("view", spriteNameArray[i]);
            var btnAddStar = GameObject.Find(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/",
                        childItem.name), "/btnAddStar"));
            btnAddStar.name = RuntimeServices.op_Addition("star", spriteNameArray[i]);
            var btnSubstractStar = GameObject.Find(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/",
                        childItem.name), "/btnSubstractStar"));
            btnSubstractStar.name = RuntimeServices.op_Addition("back", spriteNameArray[i]);
            childItem.SetActive(false);
            // The used-heart value is found by the sprite name's position in the xml name list.
            // The sprite name, parsed as an int, is the id that SetSmallBadge builds its path
            // from. The path only matches the card when the name is written exactly as that
            // integer.
            SetMyHeartCount(textHeartCountAll,
                UnityBuiltins.parseInt(myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())]
                    .ToString()),
                UnityBuiltins.parseInt(RuntimeServices.op_Addition(string.Empty, spriteNameArray[i])));
            // The loop index, not the sprite name, sets the card's height.
            InitChildItemPosition(childItem, i);
        }

        SetItems();
    }

    /// <summary>
    /// Turns a used-heart value into the card text and the badge colours. With 0 or less the text
    /// is empty and the badges are gray. With exactly 1 the text is empty and the badges are red.
    /// With 2 or more the number is shown and the badges are red. For example, 3 shows "3" in red.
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
    /// Runs after InitItems: card text, then panel height, then header and card labels, then scroll
    /// setup. Touch is unlocked last and the fade-in starts.
    /// </summary>
    public virtual void SetItems()
    {
        InitChildItemContents();
        InitItemsPanelSize();
        SetUIText("leftHeart", 0);
        SetUIText("itemTitle", 0);
        SetUIText("itemCreater", 0);
        // "heartCountAll" matches none of SetUIText's branches, so this call only refreshes the
        // total-heart text that SetUIText always writes.
        SetUIText("heartCountAll", 0);
        scrollController.InitScrollController();
        UIBtns.SetIsMenuLockFalse();
        isMenuCanTouch = true;
        transition.FadeIn();
    }

    /// <summary>
    /// Panel height is 475 per sprite name at a fixed width of 720. For example, 4 items give a
    /// height of 1900.
    /// </summary>
    public virtual void InitItemsPanelSize()
    {
        scrollController.ScrollRectNormalize();
        int itemSumHeight = default(int);
        var itemMass = variables.ItemMass();
        var spriteNameObject = itemMass[6];
        if (!(spriteNameObject is Array)) spriteNameObject = RuntimeServices.Coerce(spriteNameObject, typeof(Array));
        var spriteNameArray = (Array)spriteNameObject;
        var itemsPanelRect = (RectTransform)itemsPanel.GetComponent("RectTransform");
        itemSumHeight = 475;
        itemsPanelRect.sizeDelta = new Vector2(720, itemSumHeight * spriteNameArray.length);
    }

    /// <summary>
    /// Same sizing, but the count comes from variables.SpriteNameArray() and each item is 440 high.
    /// For example, 4 items give 1760.
    /// </summary>
    public virtual void ResetItemsPanelSize()
    {
        scrollController.ScrollRectNormalize();
        var spriteNameArray = variables.SpriteNameArray();
        int itemSumHeight = default(int);
        var itemsPanelRect = (RectTransform)itemsPanel.GetComponent("RectTransform");
        itemSumHeight = 440;
        itemsPanelRect.sizeDelta = new Vector2(720, itemSumHeight * spriteNameArray.length);
    }

    /// <summary>
    /// Labels the 18 picker buttons. Button i, from 1 to 18 inclusive, gets the text for key
    /// "category" plus i, such as "category7" for btnCategory7.
    /// </summary>
    public virtual void SetUIWindowCategory()
    {
        Text myText = null;
        for (var i = 1; i <= 18; i++)
        {
            myText = (Text)GameObject.Find(RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("Canvas/windowCategory/btnCategory", i), "/Text"))
                .GetComponent("Text");
            myText.text = UITextLanguage.GetUIText(RuntimeServices.op_Addition("category", i));
        }
    }

    /// <summary>
    /// The label shows " /" plus variables.MyTotalHeartCount(), for example " /25". The text is
    /// read from variables, not from countValue.
    /// </summary>
    public virtual void SetMyTotalHeartCount(int countValue)
    {
        Text textTotalHeartCountHere = null;
        textTotalHeartCountHere = (Text)GameObject.Find("Canvas/UItop/textTotalHeartCount").GetComponent("Text");
        textTotalHeartCountHere.text =
            RuntimeServices.op_Addition(" /", variables.MyTotalHeartCount().ToString());
    }

    /// <summary>
    /// Refreshes one part of the screen, chosen by typeValue. idValue is only read by "heartCount",
    /// where it is the parsed sprite id of one card. Whatever the type, the total-heart label is
    /// refreshed first.
    /// </summary>
    public virtual void SetUIText(string typeValue, int idValue)
    {
        var itemMass = variables.ItemMass();
        var titleObject = itemMass[3];
        if (!(titleObject is Array)) titleObject = RuntimeServices.Coerce(titleObject, typeof(Array));
        var itemTitleArray = (Array)titleObject;
        var designerObject = itemMass[4];
        if (!(designerObject is Array)) designerObject = RuntimeServices.Coerce(designerObject, typeof(Array));
        var itemDesignerArray = (Array)designerObject;
        var urlObject = itemMass[5];
        if (!(urlObject is Array)) urlObject = RuntimeServices.Coerce(urlObject, typeof(Array));
        var itemURLArray = (Array)urlObject;
        var spriteNameObject = itemMass[6];
        if (!(spriteNameObject is Array)) spriteNameObject = RuntimeServices.Coerce(spriteNameObject, typeof(Array));
        var spriteNameArray = (Array)spriteNameObject;
        var xmlSpriteNameArray = variables.XmlSpriteNameArray();
        var xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
        var myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        Text textTotalHeartCountHere = null;
        textTotalHeartCountHere = (Text)GameObject.Find("Canvas/UItop/textTotalHeartCount").GetComponent("Text");
        textTotalHeartCountHere.text =
            RuntimeServices.op_Addition(" /", variables.MyTotalHeartCount().ToString());
        var typeValueLocal = typeValue;
        int i;
        int i2;
        int i3;
        Text textHeartCount;
        Text textHeartCountInDetail;
        // "leftHeart" also moves the total-count object to fit the digit count of the new number.
        if (typeValueLocal == "leftHeart")
        {
            textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
            ResetUIPosition();
        }
        else if (typeValueLocal == "itemTitle")
        {
            // Each title reads "title ( by designer )". For example, title "Sky" and designer "D1"
            // give "Sky ( by D1 )".
            i = 0;
            for (; i <= spriteNameArray.length - 1; i++)
            {
                var itemTitle =
                    (Text)GameObject.Find(
                            RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item",
                                    spriteNameArray[i]), "/txtTitle"))
                        .GetComponent(typeof(Text));
                itemTitle.text = RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition(string.Empty, itemTitleArray[i]), " ( by "),
                        itemDesignerArray[i].ToString()), " )");
            }
        }
        else if (typeValueLocal == "itemCreater")
        {
            // Despite the branch name, the txtDesigner field on each card gets the URL slot, not
            // the designer slot.
            i2 = 0;
            for (; i2 <= spriteNameArray.length - 1; i2++)
            {
                var txtDesigner =
                    (Text)GameObject.Find(
                            RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item",
                                    spriteNameArray[i2]), "/txtDesigner"))
                        .GetComponent(typeof(Text));
                txtDesigner.text = RuntimeServices.op_Addition(string.Empty, itemURLArray[i2].ToString());
            }
        }
        else if (typeValueLocal == "heartCount")
        {
            // The card is found as "item" plus idValue, so idValue must equal the sprite name that
            // the card was named after.
            textHeartCount =
                (Text)GameObject.Find(
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", idValue),
                            "/textHeartCount"))
                    .GetComponent(typeof(Text));
            textHeartCountInDetail =
                (Text)GameObject.Find("Canvas/windowDetail/item/textHeartCount").GetComponent(typeof(Text));
            // The value is read from the parallel used-heart array. Values 0 and 1 clear both
            // number texts and set the badge colour. Negative values only clear the texts.
            if (UnityBuiltins.parseInt(
                    myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())].ToString()) <= 1)
            {
                textHeartCount.text = string.Empty;
                textHeartCountInDetail.text = string.Empty;
                if (UnityBuiltins.parseInt(
                        myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())].ToString()) == 0)
                {
                    SetBadgeOff();
                    SetSmallBadgeOff(idValue);
                }
                else if (UnityBuiltins.parseInt(
                             myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())].ToString()) == 1)
                {
                    SetBadgeOn();
                    SetSmallBadgeOn(idValue);
                }
            }
            else if (UnityBuiltins.parseInt(
                         myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())].ToString()) >= 2)
            {
                // At 2 or more, the number is written to both the card and the detail window, and
                // the badges are left as they were.
                textHeartCount.text =
                    myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())].ToString();
                textHeartCountInDetail.text =
                    myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, idValue.ToString())].ToString();
            }
        }
    }

    /// <summary>
    /// Colours the large heart in the detail window. It does nothing while the window is closed, so
    /// card-only updates can call it freely.
    /// </summary>
    public virtual void SetBadgeOn()
    {
        if (isShowWindow)
        {
            var badge = GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
            var badgeImage = (Image)badge.GetComponent("Image");
            badgeImage.sprite = badgeHeartRed;
        }
    }

    public virtual void SetBadgeOff()
    {
        if (isShowWindow)
        {
            var badge = GameObject.Find("Canvas/windowDetail/item/panelHeartCountActiveHeart");
            var badgeImage = (Image)badge.GetComponent("Image");
            badgeImage.sprite = badgeHeartGray;
        }
    }

    /// <summary>
    /// The path is "item" plus idValue. For example, id 12 reaches
    /// itemsPanel/item12/panelHeartCountActiveHeart.
    /// </summary>
    public virtual void SetSmallBadgeOn(int idValue)
    {
        var badge = GameObject.Find(
            RuntimeServices.op_Addition(
                RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", idValue),
                "/panelHeartCountActiveHeart"));
        var badgeImage = (Image)badge.GetComponent("Image");
        badgeImage.sprite = badgeSmallHeartRed;
    }

    public virtual void SetSmallBadgeOff(int idValue)
    {
        var badge = GameObject.Find(
            RuntimeServices.op_Addition(
                RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", idValue),
                "/panelHeartCountActiveHeart"));
        var badgeImage = (Image)badge.GetComponent("Image");
        badgeImage.sprite = badgeSmallHeartGray;
    }

    /// <summary>
    /// Fills each card's title and URL line the same way as SetUIText's "itemTitle" and
    /// "itemCreater" branches, in one pass. It then unlocks the menu through UIBtns.
    /// </summary>
    public virtual void InitChildItemContents()
    {
        var itemMass = variables.ItemMass();
        var titleObject = itemMass[3];
        if (!(titleObject is Array)) titleObject = RuntimeServices.Coerce(titleObject, typeof(Array));
        var itemTitleArray = (Array)titleObject;
        var designerObject = itemMass[4];
        if (!(designerObject is Array)) designerObject = RuntimeServices.Coerce(designerObject, typeof(Array));
        var itemDesignerArray = (Array)designerObject;
        var urlObject = itemMass[5];
        if (!(urlObject is Array)) urlObject = RuntimeServices.Coerce(urlObject, typeof(Array));
        var itemURLArray = (Array)urlObject;
        var spriteNameObject = itemMass[6];
        if (!(spriteNameObject is Array)) spriteNameObject = RuntimeServices.Coerce(spriteNameObject, typeof(Array));
        var spriteNameArray = (Array)spriteNameObject;
        var xmlSpriteNameArray = variables.XmlSpriteNameArray();
        var myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        for (var i = 0; i <= spriteNameArray.length - 1; i++)
        {
            var itemTitle =
                (Text)GameObject.Find(
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i]),
                            "/txtTitle"))
                    .GetComponent("Text");
            itemTitle.text = RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, itemTitleArray[i]), " ( by "),
                    itemDesignerArray[i].ToString()), " )");
            var txtDesigner =
                (Text)GameObject.Find(
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition("Canvas/contentsPanel/scrollView/itemsPanel/item", spriteNameArray[i]),
                            "/txtDesigner"))
                    .GetComponent("Text");
            txtDesigner.text = RuntimeServices.op_Addition(string.Empty, itemURLArray[i].ToString());
        }

        UIBtns.SetIsMenuLockFalse();
    }

    /// <summary>
    /// The card's world y is objCount × -0.69 + 0.8. This gives 0.8, 0.11 and -0.58 for indices 0,
    /// 1 and 2, so each card sits 0.69 below the one before.
    /// </summary>
    public virtual void InitChildItemPosition(GameObject obj, int objCount)
    {
        var itemRect = (RectTransform)obj.GetComponent("RectTransform");
        // Scale is reset to 1 because parenting with world-position-stays can leave the clone
        // scaled to match its old world size.
        itemRect.transform.localScale = new Vector3(1, 1, 1);
        var ypos = objCount * -0.69f + 0.8f;
        var pos = itemRect.transform.position;
        pos.y = ypos;
        itemRect.transform.position = pos;
    }

    public virtual string GetTxtTopTitle() => textTitle.text;

    /// <summary>
    /// Star changes apply to the item last opened through BtnViewDetails. The change flag is set
    /// before the edit.
    /// </summary>
    public virtual void BtnAddStar()
    {
        userData.SetStarDataChangeTrue();
        userData.AddStar(detailItemId);
    }

    public virtual void BtnSubstractStar()
    {
        userData.SetStarDataChangeTrue();
        userData.SubstractStar(detailItemId);
    }

    /// <summary>
    /// Runs as a coroutine from BtnViewDetails. The window opens at once, then the code searches
    /// for the sprite whose parsed name equals idValue. It fills the window from that entry and
    /// stops at the first match. If nothing matches, the window opens with its previous contents.
    /// </summary>
    public virtual IEnumerator ShowWindowDetail(int idValue)
    {
        windowDetail.SetActive(true);
        isShowWindow = true;
        var itemMass = variables.ItemMass();
        var itemIdObject = itemMass[0];
        if (!(itemIdObject is Array)) itemIdObject = RuntimeServices.Coerce(itemIdObject, typeof(Array));
        var itemIdArray = (Array)itemIdObject;
        var titleObject = itemMass[3];
        if (!(titleObject is Array)) titleObject = RuntimeServices.Coerce(titleObject, typeof(Array));
        var itemTitleArray = (Array)titleObject;
        var designerObject = itemMass[4];
        if (!(designerObject is Array)) designerObject = RuntimeServices.Coerce(designerObject, typeof(Array));
        var itemDesignerArray = (Array)designerObject;
        var urlObject = itemMass[5];
        if (!(urlObject is Array)) urlObject = RuntimeServices.Coerce(urlObject, typeof(Array));
        var itemURLArray = (Array)urlObject;
        var spriteNameObject = itemMass[6];
        if (!(spriteNameObject is Array)) spriteNameObject = RuntimeServices.Coerce(spriteNameObject, typeof(Array));
        var spriteNameArray = (Array)spriteNameObject;
        var xmlSpriteNameArray = variables.XmlSpriteNameArray();
        var xmlSpriteNameString = xmlSpriteNameArray.ToBuiltin(typeof(string)) as string[];
        var myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        var objPath = "Canvas/windowDetail/item/";
        for (var i = 0; i <= spriteNameArray.length - 1; i++)
        {
            if (idValue == UnityBuiltins.parseInt(RuntimeServices.op_Addition(string.Empty, spriteNameArray[i])))
            {
                ((Text)GameObject.Find(RuntimeServices.op_Addition(objPath, "txtTitle")).GetComponent(typeof(Text)))
                    .text = RuntimeServices.op_Addition(string.Empty, itemTitleArray[i]);
                ((Text)GameObject.Find(RuntimeServices.op_Addition(objPath, "txtDesigner"))
                    .GetComponent(typeof(Text))).text = RuntimeServices.op_Addition(string.Empty, itemDesignerArray[i]);
                ((Text)GameObject.Find(RuntimeServices.op_Addition(objPath, "txtURL")).GetComponent(typeof(Text)))
                    .text = RuntimeServices.op_Addition(string.Empty, itemURLArray[i]);
                Sprite loadedSprite = null;
                // The resource name is left-padded from the id's size. Ids up to 9 get "00" and
                // ids from 10 to 99 get "0", so id 7 with sprite name "7" loads "007" and id 42
                // loads "042". Ids of 100 or more load the name as it is.
                if (idValue <= 9)
                {
                    loadedSprite = (Sprite)Resources.Load(RuntimeServices.op_Addition("00", spriteNameArray[i]),
                        typeof(Sprite));
                    // Yielding a non-instruction value resumes the coroutine on the next frame.
                    // The screenshot is assigned after that pause.
                    yield return loadedSprite;
                }
                else if (idValue >= 10 && idValue <= 99)
                {
                    loadedSprite = (Sprite)Resources.Load(RuntimeServices.op_Addition("0", spriteNameArray[i]),
                        typeof(Sprite));
                    yield return loadedSprite;
                }
                else if (idValue >= 100)
                {
                    var spriteName = spriteNameArray[i];
                    if (!(spriteName is string)) spriteName = RuntimeServices.Coerce(spriteName, typeof(string));
                    loadedSprite = (Sprite)Resources.Load((string)spriteName, typeof(Sprite));
                    yield return loadedSprite;
                }

                ((Image)GameObject.Find(RuntimeServices.op_Addition(objPath, "screenShot"))
                        .GetComponent(typeof(Image)))
                    .overrideSprite = loadedSprite;
                // Fixed scale and height for the screenshot, reapplied on every open.
                GameObject.Find(RuntimeServices.op_Addition(objPath, "screenShot")).transform.localScale =
                    new Vector3(245, 210, 1);
                var pos = GameObject.Find(RuntimeServices.op_Addition(objPath, "screenShot")).transform.position;
                pos.y = 0.55f;
                GameObject.Find(RuntimeServices.op_Addition(objPath, "screenShot")).transform.position = pos;
                // The same 0/1/≥2 rule as SetMyHeartCount. Here the ≥2 branch also turns both
                // badges red, because the window is already marked open.
                if (UnityBuiltins.parseInt(
                        myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())].ToString()) <= 1)
                {
                    ((Text)GameObject.Find(RuntimeServices.op_Addition(objPath, "textHeartCount"))
                        .GetComponent(typeof(Text))).text = string.Empty;
                    if (UnityBuiltins.parseInt(
                            myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())].ToString()) == 0)
                    {
                        SetBadgeOff();
                        SetSmallBadgeOff(idValue);
                    }
                    else if (UnityBuiltins.parseInt(
                                 myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())].ToString()) == 1)
                    {
                        SetBadgeOn();
                        SetSmallBadgeOn(idValue);
                    }
                }
                else
                {
                    var textHeartCount =
                        (Text)GameObject.Find(RuntimeServices.op_Addition(objPath, "textHeartCount"))
                            .GetComponent(typeof(Text));
                    var heartValue = myUsedHeartValueArray[System.Array.IndexOf(xmlSpriteNameString, spriteNameArray[i].ToString())];
                    if (!(heartValue is string)) heartValue = RuntimeServices.Coerce(heartValue, typeof(string));
                    textHeartCount.text = (string)heartValue;
                    SetBadgeOn();
                    SetSmallBadgeOn(idValue);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Stores the id first, so the star buttons and BtnVisit act on this item even while the
    /// coroutine is still loading.
    /// </summary>
    public virtual void BtnViewDetails(int itemIdValue)
    {
        detailItemId = itemIdValue;
        StartCoroutine(ShowWindowDetail(itemIdValue));
    }

    /// <summary>
    /// Finds the URL at the same index as the sprite whose parsed name equals detailItemId. If none
    /// matches, url stays null when passed to OpenURL.
    /// </summary>
    public virtual void BtnVisit()
    {
        var itemMass = variables.ItemMass();
        var urlObject = itemMass[5];
        if (!(urlObject is Array)) urlObject = RuntimeServices.Coerce(urlObject, typeof(Array));
        var itemURLArray = (Array)urlObject;
        var spriteNameObject = itemMass[6];
        if (!(spriteNameObject is Array)) spriteNameObject = RuntimeServices.Coerce(spriteNameObject, typeof(Array));
        var spriteNameArray = (Array)spriteNameObject;
        var xmlSpriteNameArray = variables.XmlSpriteNameArray();
        var myUsedHeartValueArray = variables.MyUsedHeartValueArray();
        string url = null;
        for (var i = 0; i <= spriteNameArray.length - 1; i++)
        {
            if (detailItemId == UnityBuiltins.parseInt(RuntimeServices.op_Addition(string.Empty, spriteNameArray[i])))
            {
                url = RuntimeServices.op_Addition(string.Empty, itemURLArray[i].ToString());
                break;
            }
        }

        Application.OpenURL(url);
    }

    /// <summary>
    /// Sets detailItemId to a fixed value so that a stale id is not used after closing.
    /// </summary>
    public virtual void BtnCloseWindowDetail()
    {
        detailItemId = 1000;
        windowDetail.SetActive(false);
        isShowWindow = false;
    }

    /// <summary>
    /// The navigation buttons only work once isMenuCanTouch is set. Each clears the flag so that a
    /// later entry into the category scene opens the picker.
    /// </summary>
    public virtual void BtnRank()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            PlayerPrefs.SetInt("isFirstCategory", 0);
            SceneManager.LoadScene("ingameRank");
        }
    }

    public virtual void BtnFavorite()
    {
        print("/// UI BTNs : BtnFavorite ()");
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            // Only this button starts a fade-out before loading. The scene load is requested in
            // the same frame.
            transition.FadeOut();
            PlayerPrefs.SetInt("isFirstCategory", 0);
            SceneManager.LoadScene("ingameFavorite");
        }
    }

    public virtual void BtnHot()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            PlayerPrefs.SetInt("isFirstCategory", 0);
            SceneManager.LoadScene("ingameHot");
        }
    }

    public virtual void BtnSetting()
    {
        if (isMenuCanTouch)
        {
            transition.SetVisible(true);
            PlayerPrefs.SetInt("isFirstCategory", 0);
            SceneManager.LoadScene("ingameSetting");
        }
    }

    /// <summary>
    /// Opening the picker closes the detail window first. Closing is only allowed when the flag is
    /// 1, meaning the scene was entered through ChangeCategory, so on a first visit this button
    /// cannot dismiss the picker.
    /// </summary>
    public virtual void BtnCategory()
    {
        if (isMenuCanTouch)
        {
            if (!isMenuOpen)
            {
                windowDetail.SetActive(false);
                isShowWindow = false;
                UIwindowCategory.SetActive(true);
                SetUIWindowCategory();
                isMenuOpen = true;
            }
            else if (isMenuOpen && PlayerPrefs.GetInt("isFirstCategory") == 1)
            {
                UIwindowCategory.SetActive(false);
                isMenuOpen = false;
            }
        }
    }

    /// <summary>
    /// Stores the flag and the chosen category, then reloads this scene. Start then skips the
    /// picker and requests that category's items.
    /// </summary>
    public virtual void ChangeCategory(int selectedCategoryIdValue)
    {
        PlayerPrefs.SetInt("isFirstCategory", 1);
        variables.SetPresentCategoryNum(selectedCategoryIdValue);
        SceneManager.LoadScene("ingameCategory");
    }

    /// <summary>
    /// Sets isSpriteLoaded, which no method here reads.
    /// </summary>
    public virtual void SpriteLoadedComplete() => isSpriteLoaded = true;

    /// <summary>
    /// The popup is parented to the canvas and named "popup", which makes the
    /// "Canvas/popup/noticeMessage" lookup below work. isPop routes Escape to remove it.
    /// </summary>
    public virtual void OpenMoreHearts()
    {
        var popup = (GameObject)Instantiate(pop, new Vector3(0, 0, 0), Quaternion.identity);
        popup.transform.SetParent((RectTransform)GameObject.FindWithTag("canvas").GetComponent("RectTransform"));
        popup.transform.localScale = new Vector3(13.8f, 22.9f, 1);
        popup.name = "popup";
        isPop = true;
        ((Text)GameObject.Find("Canvas/popup/noticeMessage").GetComponent(typeof(Text))).text =
            UITextLanguage.GetUIText("alertOpenAds");
    }

    /// <summary>
    /// Clears the alert and the popup before sending "BtnAds" to the object named "mainController",
    /// which must exist in the scene.
    /// </summary>
    public virtual void OpenAds()
    {
        AlertStopMoreHearts();
        UnityEngine.Object.Destroy(GameObject.FindWithTag("popup"));
        isPop = false;
        GameObject.Find("mainController").SendMessage("BtnAds");
    }

    /// <summary>
    /// The no-hearts flag in variables and the button animation are switched together.
    /// AlertStopMoreHearts undoes both.
    /// </summary>
    public virtual void AlertMoreHearts()
    {
        variables.SetIsAlertNoHearts(true);
        Animator animator = null;
        animator = (Animator)GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
        animator.Play("btnMoreHeartAlert");
    }

    public virtual void AlertStopMoreHearts()
    {
        variables.SetIsAlertNoHearts(false);
        Animator animator = null;
        animator = (Animator)GameObject.FindWithTag("btnMoreHeart").GetComponent(typeof(Animator));
        animator.Play("btnMoreHeartStand");
    }

    /// <summary>
    /// Rewrites both header numbers from variables, in the same formats Start and
    /// SetMyTotalHeartCount use. It does not call ResetUIPosition.
    /// </summary>
    public virtual void GetRewarded()
    {
        textTotalHeartCount.text = RuntimeServices.op_Addition(" /", variables.MyTotalHeartCount().ToString());
        textLeftHeartCount.text = variables.MyLeftHeartCount().ToString();
    }

    /// <summary>
    /// Moves the total-count object's world x by the digit count of the left-heart number. At 100
    /// or more x is -0.21, from 10 to 99 it is -0.24, and below 10 it is -0.28, which includes
    /// negative values. For example, 57 hearts gives x = -0.24.
    /// </summary>
    public virtual void ResetUIPosition()
    {
        var myTotalHeartCount = GameObject.FindWithTag("myTotalHeartCount");
        float xpos;
        Vector3 pos;
        float temp2;
        Vector3 pos2;
        float xpos3;
        Vector3 pos3;
        if (variables.MyLeftHeartCount() >= 100)
        {
            xpos = -0.21f;
            pos = myTotalHeartCount.transform.position;
            float temp;
            pos.x = temp = xpos;
            myTotalHeartCount.transform.position = pos;
        }
        else if (variables.MyLeftHeartCount() >= 10)
        {
            temp2 = -0.24f;
            pos2 = myTotalHeartCount.transform.position;
            float xpos2;
            pos2.x = xpos2 = temp2;
            myTotalHeartCount.transform.position = pos2;
        }
        else if (variables.MyLeftHeartCount() < 10)
        {
            xpos3 = -0.28f;
            pos3 = myTotalHeartCount.transform.position;
            float temp3;
            pos3.x = temp3 = xpos3;
            myTotalHeartCount.transform.position = pos3;
        }
    }
}
