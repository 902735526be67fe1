/*
 * Holds shared app state in one component that is kept alive across scene loads: item columns for
 * a local view, a hot view and four rank views, loading flags, the current scene and rank type,
 * the language, and a heart balance. On Awake a coroutine counts the entries in the bundled
 * English string file, resets the flags and picks the language. On the first run it seeds three
 * hearts and one zero per entry; otherwise it reads the saved values back from PlayerPrefs. The
 * SetItems methods each store one view from an array of column arrays. SpriteNameArray and
 * ItemMass later pick the columns to return from presentScene and presentRankType.
 */
using System;
using System.Collections;
using System.Xml;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class variables : MonoBehaviour
{
    /// <summary>
    /// Columns kept through single setters and getters, apart from the view columns below; nothing
    /// in this class reads them except their own getters.
    /// </summary>
    private Array xmlItemIdArray;
    private Array xmlCategoryIdArray;
    private Array xmlCategoryNameArray;
    private Array xmlItemTitleArray;
    private Array xmlItemDesignerArray;
    private Array xmlItemURLArray;
    private Array xmlSpriteNameArray;

    /// <summary>
    /// Local view columns, filled together by SetItemsLocal. This view has no heart column, so
    /// ItemMass returns seven columns for it instead of eight.
    /// </summary>
    private Array itemIdArray;
    private Array categoryIdArray;
    private Array categoryNameArray;
    private Array itemTitleArray;
    private Array itemDesignerArray;
    private Array itemURLArray;
    private Array spriteNameArray;

    /// <summary>
    /// Rank view columns, one group of eight per rank type (T, M, W and D). ItemMass maps them to
    /// "totally", "monthly", "weekly" and "daily" in that order of groups.
    /// </summary>
    private Array rankItemIdTArray;
    private Array rankCategoryIdTArray;
    private Array rankCategoryNameTArray;
    private Array rankItemTitleTArray;
    private Array rankItemDesignerTArray;
    private Array rankItemURLTArray;
    private Array rankSpriteNameTArray;
    private Array rankItemHeartTArray;

    private Array rankItemIdMArray;
    private Array rankCategoryIdMArray;
    private Array rankCategoryNameMArray;
    private Array rankItemTitleMArray;
    private Array rankItemDesignerMArray;
    private Array rankItemURLMArray;
    private Array rankSpriteNameMArray;
    private Array rankItemHeartMArray;

    private Array rankItemIdWArray;
    private Array rankCategoryIdWArray;
    private Array rankCategoryNameWArray;
    private Array rankItemTitleWArray;
    private Array rankItemDesignerWArray;
    private Array rankItemURLWArray;
    private Array rankSpriteNameWArray;
    private Array rankItemHeartWArray;

    private Array rankItemIdDArray;
    private Array rankCategoryIdDArray;
    private Array rankCategoryNameDArray;
    private Array rankItemTitleDArray;
    private Array rankItemDesignerDArray;
    private Array rankItemURLDArray;
    private Array rankSpriteNameDArray;
    private Array rankItemHeartDArray;

    /// <summary>
    /// Hot view columns, chosen when presentScene is "hot".
    /// </summary>
    private Array hotItemIdArray;
    private Array hotCategoryIdArray;
    private Array hotCategoryNameArray;
    private Array hotItemTitleArray;
    private Array hotItemDesignerArray;
    private Array hotItemURLArray;
    private Array hotSpriteNameArray;
    private Array hotItemHeartArray;

    /// <summary>
    /// InitVariables sets the six item-loading flags to false, and callers set them through their
    /// setters. isMyUsedHeartValueLoaded becomes true only in LoadData or SetMyUsedHeartValueArray,
    /// so it stays false on a first run.
    /// </summary>
    private bool isXmlLoaded;
    private bool isItemsLocalLoaded;
    private bool isRankTLoaded;
    private bool isRankMLoaded;
    private bool isRankWLoaded;
    private bool isRankDLoaded;
    private bool isHotLoaded;
    private bool isMyUsedHeartValueLoaded;
    /// <summary>
    /// Not reset by InitVariables, so it starts at the field default of false.
    /// </summary>
    private bool isMenuCanTouch;
    /// <summary>
    /// Starts null, and a null or unknown scene falls to the local view in SpriteNameArray and
    /// ItemMass.
    /// </summary>
    private string presentScene;
    private string presentRankType;
    private int presentCategoryNum;
    private bool isAlertNoHearts;
    private int myTotalHeartCount;
    private int myLeftHeartCount;
    private string urlNaverCafe;
    private string urlFacebookEnglish;
    private string urlFacebookKorean;
    /// <summary>
    /// Holds one entry per string node counted in InitVariables. After a first run it holds ints
    /// (0); after LoadData it holds the split strings ("0", "2").
    /// </summary>
    private Array myUsedHeartValueArray;
    /// <summary>
    /// Added to during InitVariables from its default of zero, so a second run of that coroutine
    /// would double it.
    /// </summary>
    private int xmlTotalItemCount;
    private string language;
    private string xmlPath;
    private bool isHeartAlert;

    public virtual void SetIsHeartAlert(bool boolValue) { isHeartAlert = boolValue; }

    public virtual bool IsHeartAlert() { return isHeartAlert; }

    public virtual void Awake()
    {
        // Keeps this component and its data when a new scene loads. InitVariables runs as a
        // coroutine, so everything after its first yield finishes after Awake returns; code that
        // reads these fields in the same frame still sees defaults.
        DontDestroyOnLoad(gameObject);
        StartCoroutine(InitVariables());
    }

    /// <summary>
    /// Writes both heart counts and the used-heart list on quit; setters such as
    /// SetMyTotalHeartCount change memory only and rely on this or a later SaveData.
    /// </summary>
    public virtual void OnApplicationQuit() { SaveData(); }

    public virtual IEnumerator InitVariables()
    {
        // The entry count always comes from the English file, whatever language is picked below.
        TextAsset asset = (TextAsset)Resources.Load("contentsStringsEnglish");
        // Suspends the coroutine once before the asset is parsed.
        yield return asset;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        // Each node the path selects adds one to xmlTotalItemCount; the count sizes the used-heart
        // list on a first run.
        XmlNodeList nodes = doc.SelectNodes("lang /str");
        foreach (XmlNode node in nodes)
        {
            xmlTotalItemCount++;
        }

        // The flags are reset only after counting, so during the first yield they still hold their
        // false defaults.
        isXmlLoaded = false;
        isItemsLocalLoaded = false;
        isRankTLoaded = false;
        isRankMLoaded = false;
        isRankWLoaded = false;
        isRankDLoaded = false;
        isHotLoaded = false;
        isHeartAlert = false;
        isMyUsedHeartValueLoaded = false;
        // "first" matches no case in SpriteNameArray or ItemMass. Until a real rank type is set,
        // the rank scene gets null from SpriteNameArray and an empty array from ItemMass.
        presentRankType = "first";
        myUsedHeartValueArray = new Array();

        // With no saved choice, the system language enum name (such as "Korean" or "English") is
        // used. It is written back at once, so later runs take the else branch.
        if (PlayerPrefs.GetString("language", "none") == "none")
        {
            language = Application.systemLanguage.ToString();
        }
        else
        {
            language = PlayerPrefs.GetString("language");
        }
        PlayerPrefs.SetString("language", language);

        // A missing "isSaved" key reads as "false" and counts as a first run. Any value other than
        // "false" or "true" runs neither branch, which leaves both counts at 0 and the list empty.
        if (PlayerPrefs.GetString("isSaved", "false") == "false")
        {
            myTotalHeartCount = 3;
            myLeftHeartCount = 3;
            // Example: with 3 counted nodes the list becomes 0,0,0, and SaveData stores it as
            // "0,0,0" and marks the data as saved.
            for (int i = 0; i < xmlTotalItemCount; i++)
            {
                myUsedHeartValueArray.Add(0);
            }
            SaveData();
        }
        else if (PlayerPrefs.GetString("isSaved") == "true")
        {
            LoadData();
        }

        // Fixed link strings, returned unchanged by the three Url getters below.
        urlNaverCafe = "http://cafe.naver.com/examplecafe/3";
        urlFacebookKorean = "https://www.facebook.com/examplepage";
        urlFacebookEnglish = "https://www.facebook.com/pages/Example-Page/1000000000000000";

        // Logs the state after start-up; the list prints through the array's own string form.
        print("\n///// xmlTotalItemCount : " + xmlTotalItemCount);
        print("\n///// myTotalHeartCount : " + myTotalHeartCount);
        print("\n///// myLeftHeartCount : " + myLeftHeartCount);
        print("\n///// language : " + language);
        print("\n///// isXmlLoaded : " + isXmlLoaded);
        print("\n///// isRankTLoaded : " + isRankTLoaded);
        print("\n///// isRankMLoaded : " + isRankMLoaded);
        print("\n///// isHotLoaded : " + isHotLoaded);
        print("\n///// isMyUsedHeartValueLoaded : " + isMyUsedHeartValueLoaded);
        print("\n///// myUsedHeartValueArray : " + myUsedHeartValueArray);
    }

    /// <summary>
    /// Stores the choice in memory and PlayerPrefs, so it replaces the system language on the next
    /// start. GetXmlFilePath recognizes only the exact string "Korean".
    /// </summary>
    public virtual void SetLanguage(string stringValue)
    {
        language = stringValue;
        PlayerPrefs.SetString("language", language);
    }

    /// <summary>
    /// "Korean" maps to the Korean file. "English" and any other language map to the English file.
    /// </summary>
    public virtual string GetXmlFilePath()
    {
        // The chosen resource name is also kept in xmlPath, which is overwritten on each call and
        // read nowhere else.
        switch (language)
        {
            case "Korean":
                xmlPath = "contentsStringsKorean";
                break;
            case "English":
            default:
                xmlPath = "contentsStringsEnglish";
                break;
        }
        return xmlPath;
    }

    public virtual string Language() { return language; }

    public virtual string UrlNaverCafe() { return urlNaverCafe; }

    public virtual string UrlFacebookKorean() { return urlFacebookKorean; }

    public virtual string UrlFacebookEnglish() { return urlFacebookEnglish; }

    /// <summary>
    /// The list is stored as one comma-joined string, for example "0,1,0". "isSaved" is set last,
    /// and InitVariables reads it to choose LoadData over first-run seeding.
    /// </summary>
    public virtual void SaveData()
    {
        PlayerPrefs.SetInt("myTotalHeartCount", myTotalHeartCount);
        PlayerPrefs.SetInt("myLeftHeartCount", myLeftHeartCount);
        string joined = myUsedHeartValueArray.join(",");
        PlayerPrefs.SetString("myUsedHeartValueArray", joined);
        PlayerPrefs.SetString("isSaved", "true");
    }

    public virtual void LoadData()
    {
        // GetInt returns 0 for a missing key.
        myTotalHeartCount = PlayerPrefs.GetInt("myTotalHeartCount");
        myLeftHeartCount = PlayerPrefs.GetInt("myLeftHeartCount");
        string saved = PlayerPrefs.GetString("myUsedHeartValueArray");
        // Splitting reverses SaveData's join, but the elements come back as strings, not ints. An
        // empty saved string yields one empty element, not an empty list.
        string[] parts = saved.Split(',');
        // The cast to IEnumerable makes the Array constructor take the parts as elements.
        myUsedHeartValueArray = new Array((IEnumerable)parts);
        isMyUsedHeartValueLoaded = true;
    }

    public virtual void SetMyUsedHeartValueArray(string myUsedHeartStringValue)
    {
        // The same parsing as LoadData, but from a caller-supplied string. The raw string is
        // written as is, and "isSaved" is left unchanged.
        string[] parts = myUsedHeartStringValue.Split(',');
        myUsedHeartValueArray = new Array((IEnumerable)parts);
        PlayerPrefs.SetString("myUsedHeartValueArray", myUsedHeartStringValue);
        isMyUsedHeartValueLoaded = true;
    }

    public virtual Array MyUsedHeartValueArray() { return myUsedHeartValueArray; }

    public virtual bool IsMyUsedHeartValueLoaded() { return isMyUsedHeartValueLoaded; }

    /// <summary>
    /// Adds one heart to both the total and the remaining count, and writes each count immediately
    /// rather than waiting for SaveData.
    /// </summary>
    public virtual void GetReward()
    {
        myTotalHeartCount++;
        PlayerPrefs.SetInt("myTotalHeartCount", myTotalHeartCount);
        myLeftHeartCount++;
        PlayerPrefs.SetInt("myLeftHeartCount", myLeftHeartCount);
    }

    /// <summary>
    /// Changes only the remaining count and persists it; no bound is checked here, and the total
    /// stays the same.
    /// </summary>
    public virtual void DecreaseMyLeftHeartCount()
    {
        myLeftHeartCount--;
        PlayerPrefs.SetInt("myLeftHeartCount", myLeftHeartCount);
    }

    public virtual void IncreaseMyLeftHeartCount()
    {
        myLeftHeartCount++;
        PlayerPrefs.SetInt("myLeftHeartCount", myLeftHeartCount);
    }

    /// <summary>
    /// Expects arrayValue to hold column arrays in this order: 0 id, 1 category id, 2 category
    /// name, 3 title, 4 designer, 5 URL, 6 sprite name. An element that is not an Array throws
    /// InvalidCastException.
    /// </summary>
    public virtual void SetItemsLocal(Array arrayValue)
    {
        itemIdArray = (Array)arrayValue[0];
        categoryIdArray = (Array)arrayValue[1];
        categoryNameArray = (Array)arrayValue[2];
        itemTitleArray = (Array)arrayValue[3];
        itemDesignerArray = (Array)arrayValue[4];
        itemURLArray = (Array)arrayValue[5];
        spriteNameArray = (Array)arrayValue[6];
        print(">>> set complete :: SetItemsLocal");
    }

    /// <summary>
    /// Uses the same column order as SetItemsLocal, plus index 7 for hearts. The M, W, D and hot
    /// setters below follow this layout.
    /// </summary>
    public virtual void SetItemsRankT(Array arrayValue)
    {
        rankItemIdTArray = (Array)arrayValue[0];
        rankCategoryIdTArray = (Array)arrayValue[1];
        rankCategoryNameTArray = (Array)arrayValue[2];
        rankItemTitleTArray = (Array)arrayValue[3];
        rankItemDesignerTArray = (Array)arrayValue[4];
        rankItemURLTArray = (Array)arrayValue[5];
        rankSpriteNameTArray = (Array)arrayValue[6];
        rankItemHeartTArray = (Array)arrayValue[7];
        print(">>> set complete :: SetItemsRank T");
    }

    public virtual void SetItemsRankM(Array arrayValue)
    {
        rankItemIdMArray = (Array)arrayValue[0];
        rankCategoryIdMArray = (Array)arrayValue[1];
        rankCategoryNameMArray = (Array)arrayValue[2];
        rankItemTitleMArray = (Array)arrayValue[3];
        rankItemDesignerMArray = (Array)arrayValue[4];
        rankItemURLMArray = (Array)arrayValue[5];
        rankSpriteNameMArray = (Array)arrayValue[6];
        rankItemHeartMArray = (Array)arrayValue[7];
        print(">>> set complete :: SetItemsRank M ");
    }

    public virtual void SetItemsRankW(Array arrayValue)
    {
        rankItemIdWArray = (Array)arrayValue[0];
        rankCategoryIdWArray = (Array)arrayValue[1];
        rankCategoryNameWArray = (Array)arrayValue[2];
        rankItemTitleWArray = (Array)arrayValue[3];
        rankItemDesignerWArray = (Array)arrayValue[4];
        rankItemURLWArray = (Array)arrayValue[5];
        rankSpriteNameWArray = (Array)arrayValue[6];
        rankItemHeartWArray = (Array)arrayValue[7];
        print(">>> set complete :: SetItemsRank W ");
    }

    public virtual void SetItemsRankD(Array arrayValue)
    {
        rankItemIdDArray = (Array)arrayValue[0];
        rankCategoryIdDArray = (Array)arrayValue[1];
        rankCategoryNameDArray = (Array)arrayValue[2];
        rankItemTitleDArray = (Array)arrayValue[3];
        rankItemDesignerDArray = (Array)arrayValue[4];
        rankItemURLDArray = (Array)arrayValue[5];
        rankSpriteNameDArray = (Array)arrayValue[6];
        rankItemHeartDArray = (Array)arrayValue[7];
        print(">>> set complete :: SetItemsRank D ");
    }

    /// <summary>
    /// Unlike the other view setters, this one prints no completion line.
    /// </summary>
    public virtual void SetItemsHot(Array arrayValue)
    {
        hotItemIdArray = (Array)arrayValue[0];
        hotCategoryIdArray = (Array)arrayValue[1];
        hotCategoryNameArray = (Array)arrayValue[2];
        hotItemTitleArray = (Array)arrayValue[3];
        hotItemDesignerArray = (Array)arrayValue[4];
        hotItemURLArray = (Array)arrayValue[5];
        hotSpriteNameArray = (Array)arrayValue[6];
        hotItemHeartArray = (Array)arrayValue[7];
    }

    /// <summary>
    /// Returns the stored column itself, so changes made by the caller show up here. An unknown
    /// rank type in the rank scene gives null.
    /// </summary>
    public virtual Array SpriteNameArray()
    {
        switch (presentScene)
        {
            case "hot":
                return hotSpriteNameArray;
            case "rank":
                switch (presentRankType)
                {
                    case "totally":
                        return rankSpriteNameTArray;
                    case "monthly":
                        return rankSpriteNameMArray;
                    case "weekly":
                        return rankSpriteNameWArray;
                    case "daily":
                        return rankSpriteNameDArray;
                    default:
                        return null;
                }
            default:
                return spriteNameArray;
        }
    }

    /// <summary>
    /// Builds a new outer array on each call, but the columns inside it are the stored ones. They
    /// come in the SetItems order, eight for hot and rank and seven for local, so index 7 exists
    /// only for views with hearts.
    /// </summary>
    public virtual Array ItemMass()
    {
        Array mass = new Array();
        switch (presentScene)
        {
            case "hot":
                mass.Add(hotItemIdArray);
                mass.Add(hotCategoryIdArray);
                mass.Add(hotCategoryNameArray);
                mass.Add(hotItemTitleArray);
                mass.Add(hotItemDesignerArray);
                mass.Add(hotItemURLArray);
                mass.Add(hotSpriteNameArray);
                mass.Add(hotItemHeartArray);
                return mass;
            case "rank":
                switch (presentRankType)
                {
                    case "totally":
                        mass.Add(rankItemIdTArray);
                        mass.Add(rankCategoryIdTArray);
                        mass.Add(rankCategoryNameTArray);
                        mass.Add(rankItemTitleTArray);
                        mass.Add(rankItemDesignerTArray);
                        mass.Add(rankItemURLTArray);
                        mass.Add(rankSpriteNameTArray);
                        mass.Add(rankItemHeartTArray);
                        return mass;
                    case "monthly":
                        mass.Add(rankItemIdMArray);
                        mass.Add(rankCategoryIdMArray);
                        mass.Add(rankCategoryNameMArray);
                        mass.Add(rankItemTitleMArray);
                        mass.Add(rankItemDesignerMArray);
                        mass.Add(rankItemURLMArray);
                        mass.Add(rankSpriteNameMArray);
                        mass.Add(rankItemHeartMArray);
                        return mass;
                    case "weekly":
                        mass.Add(rankItemIdWArray);
                        mass.Add(rankCategoryIdWArray);
                        mass.Add(rankCategoryNameWArray);
                        mass.Add(rankItemTitleWArray);
                        mass.Add(rankItemDesignerWArray);
                        mass.Add(rankItemURLWArray);
                        mass.Add(rankSpriteNameWArray);
                        mass.Add(rankItemHeartWArray);
                        return mass;
                    case "daily":
                        mass.Add(rankItemIdDArray);
                        mass.Add(rankCategoryIdDArray);
                        mass.Add(rankCategoryNameDArray);
                        mass.Add(rankItemTitleDArray);
                        mass.Add(rankItemDesignerDArray);
                        mass.Add(rankItemURLDArray);
                        mass.Add(rankSpriteNameDArray);
                        mass.Add(rankItemHeartDArray);
                        return mass;
                    // An unrecognized rank type, including the initial "first", logs an error and
                    // returns the empty array.
                    default:
                        Debug.Log("///// error : wrong rank type");
                        return mass;
                }
            default:
                mass.Add(itemIdArray);
                mass.Add(categoryIdArray);
                mass.Add(categoryNameArray);
                mass.Add(itemTitleArray);
                mass.Add(itemDesignerArray);
                mass.Add(itemURLArray);
                mass.Add(spriteNameArray);
                return mass;
        }
    }

    /// <summary>
    /// Memory only: unlike GetReward, neither count setter writes PlayerPrefs.
    /// </summary>
    public virtual void SetMyTotalHeartCount(int countValue) { myTotalHeartCount = countValue; }

    public virtual int MyTotalHeartCount() { return myTotalHeartCount; }

    public virtual void SetMyLeftHeartCount(int countValue) { myLeftHeartCount = countValue; }

    public virtual int MyLeftHeartCount() { return myLeftHeartCount; }

    /// <summary>
    /// Replaces only the id column of the hot view; the other hot columns keep their values.
    /// </summary>
    public virtual void SetHotItemIdArray(Array arrayValue) { hotItemIdArray = arrayValue; }

    public virtual Array HotItemIdArray() { return hotItemIdArray; }

    public virtual void SetHotItemHeartArray(Array arrayValue) { hotItemHeartArray = arrayValue; }

    /// <summary>
    /// Like the hot setter, each rank id setter replaces one column of its group and leaves the
    /// rest as they were.
    /// </summary>
    public virtual void SetRankItemIdTArray(Array arrayValue) { rankItemIdTArray = arrayValue; }

    public virtual Array RankItemHeartTArray() { return rankItemHeartTArray; }

    public virtual void SetRankItemIdMArray(Array arrayValue) { rankItemIdMArray = arrayValue; }

    public virtual Array RankItemHeartMArray() { return rankItemHeartMArray; }

    public virtual void SetRankItemIdWArray(Array arrayValue) { rankItemIdWArray = arrayValue; }

    public virtual Array RankItemHeartWArray() { return rankItemHeartWArray; }

    public virtual void SetRankItemIdDArray(Array arrayValue) { rankItemIdDArray = arrayValue; }

    public virtual Array RankItemHeartDArray() { return rankItemHeartDArray; }

    public virtual void SetXmlItemIdArray(Array arrayValue) { xmlItemIdArray = arrayValue; }

    public virtual Array XmlItemIdArray() { return xmlItemIdArray; }

    public virtual void SetXmlCategoryIdArray(Array arrayValue) { xmlCategoryIdArray = arrayValue; }

    public virtual Array XmlCategoryIdArray() { return xmlCategoryIdArray; }

    public virtual void SetXmlCategoryNameArray(Array arrayValue) { xmlCategoryNameArray = arrayValue; }

    public virtual Array XmlCategoryNameArray() { return xmlCategoryNameArray; }

    /// <summary>
    /// Also logs the new array, which the other xml setters do not.
    /// </summary>
    public virtual void SetXmlItemTitleArray(Array arrayValue)
    {
        xmlItemTitleArray = arrayValue;
        Debug.Log("///// setted xmlItemTitleArray : " + xmlItemTitleArray);
    }

    public virtual Array XmlItemTitleArray() { return xmlItemTitleArray; }

    public virtual void SetXmlItemDesignerArray(Array arrayValue) { xmlItemDesignerArray = arrayValue; }

    public virtual Array XmlItemDesignerArray() { return xmlItemDesignerArray; }

    public virtual void SetXmlItemURLArray(Array arrayValue) { xmlItemURLArray = arrayValue; }

    public virtual Array XmlItemURLArray() { return xmlItemURLArray; }

    public virtual void SetXmlSpriteNameArray(Array arrayValue) { xmlSpriteNameArray = arrayValue; }

    public virtual Array XmlSpriteNameArray() { return xmlSpriteNameArray; }

    public virtual void SetIsXmlLoaded(bool boolValue) { isXmlLoaded = boolValue; }

    public virtual bool IsXmlLoaded() { return isXmlLoaded; }

    public virtual void SetIsItemsLocalLoaded(bool boolValue) { isItemsLocalLoaded = boolValue; }

    public virtual bool IsItemsLocalLoaded() { return isItemsLocalLoaded; }

    public virtual void SetIsRankTLoaded(bool boolValue) { isRankTLoaded = boolValue; }

    public virtual bool IsRankTLoaded() { return isRankTLoaded; }

    public virtual void SetIsRankMLoaded(bool boolValue) { isRankMLoaded = boolValue; }

    public virtual bool IsRankMLoaded() { return isRankMLoaded; }

    public virtual void SetIsRankWLoaded(bool boolValue) { isRankWLoaded = boolValue; }

    public virtual bool IsRankWLoaded() { return isRankWLoaded; }

    public virtual void SetIsRankDLoaded(bool boolValue) { isRankDLoaded = boolValue; }

    public virtual bool IsRankDLoaded() { return isRankDLoaded; }

    public virtual void SetIsHotLoaded(bool boolValue) { isHotLoaded = boolValue; }

    public virtual bool IsHotLoaded() { return isHotLoaded; }

    public virtual void SetIsMenuCanTouch(bool boolValue) { isMenuCanTouch = boolValue; }

    public virtual bool IsMenuCanTouch() { return isMenuCanTouch; }

    /// <summary>
    /// Read by SpriteNameArray and ItemMass: "hot" and "rank" choose those views, and any other
    /// value chooses the local view.
    /// </summary>
    public virtual void SetPresentScene(string stringValue) { presentScene = stringValue; }

    public virtual string PresentScene() { return presentScene; }

    /// <summary>
    /// Used only when presentScene is "rank"; expected values are "totally", "monthly", "weekly"
    /// and "daily".
    /// </summary>
    public virtual void SetPresentRankType(string stringValue) { presentRankType = stringValue; }

    public virtual string PresentRankType() { return presentRankType; }

    public virtual void SetPresentCategoryNum(int intValue) { presentCategoryNum = intValue; }

    public virtual int PresentCategoryNum() { return presentCategoryNum; }

    public virtual void SetIsAlertNoHearts(bool boolValue) { isAlertNoHearts = boolValue; }

    public virtual bool IsAlertNoHearts() { return isAlertNoHearts; }
}
