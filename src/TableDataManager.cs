/*
 * Defines the game's data tables, each of which reads one named file into a static collection that
 * static lookups read afterward, plus TableDataManager, which loads the CSV tables in its Awake.
 * For a CSV table, Load creates or clears the static store and then calls LoadFile, and Parse
 * turns one row of string fields into a record in a fixed column order. The JSON tables walk an
 * array in the parsed document instead. Because each store is static, a table class keeps one copy
 * shared by all its instances, and a later Load replaces it. Lookups by ID log an error and return
 * null when the ID is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AreaTable : CSVParser
{
    /// <summary>
    /// Static, so every AreaTable shares it, and it stays null until the first Load. Both Parse and
    /// the static getters depend on Load having created it.
    /// </summary>
    static Dictionary<int, AreaData> dicData;
    public AreaTable()
    {
    }

    /// <summary>
    /// Clears any earlier rows before LoadFile, so calling this again leaves only the new file's
    /// rows.
    /// </summary>
    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, AreaData>();

        if (dicData.Count > 0)
            dicData.Clear();

        LoadFile(strfile);

        return true;
    }

    /// <summary>
    /// m_iColumNum consumes fields left to right, so the file's column order must match these
    /// assignments exactly. A repeated ID makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;

        AreaData temp = new AreaData();

        temp.ID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.NameID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.SummaryID = Convert.ToInt32(inputData[m_iColumNum++]);
        // Parsed with the invariant culture, so 1.5 reads as one and a half even on a device whose
        // locale uses a comma as the decimal separator.
        temp.UnLockTime = Convert.ToSingle(inputData[m_iColumNum++], System.Globalization.CultureInfo.InvariantCulture);
        temp.UnLockCoin = Convert.ToUInt64(inputData[m_iColumNum++]);
        temp.Prefab = Convert.ToString(inputData[m_iColumNum++]);

        dicData.Add(temp.ID, temp);
    }

    /// <summary>
    /// An unknown ID throws KeyNotFoundException, and a call before any Load throws
    /// NullReferenceException. Both are caught, logged through _Debug and turned into a null
    /// result, so callers must check for null.
    /// </summary>
    static public AreaData GetDataID(int iID)
    {
        AreaData temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("AreaData GetDataID Fail ID :" + iID);
        }
        return temp;
    }

    /// <summary>
    /// Not guarded like GetDataID, so it throws NullReferenceException if called before Load.
    /// </summary>
    static public int GetTableCount()
    {
        return dicData.Count;
    }

}

public class LabItemTable : CSVParser
{
    static Dictionary<int, LabItemData> dicData;

    public LabItemTable()
    {
    }

    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, LabItemData>();

        if (dicData.Count > 0)
            dicData.Clear();

        LoadFile(strfile);

        return true;
    }

    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;

        LabItemData temp = new LabItemData();

        // Rows are keyed by EquipID, so each equip item may appear only once in the file.
        temp.EquipID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.UnLockPrice = Convert.ToUInt64(inputData[m_iColumNum++]);

        dicData.Add(temp.EquipID, temp);
    }

    static public LabItemData GetDataID(int iID)
    {
        LabItemData temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("LabItemData GetDataID Fail ID :" + iID);
        }

        return temp;
    }

    static public int GetDataSize()
    {
        return dicData.Count;
    }
}

public class RecipeTable : CSVParser
{
    static Dictionary<int, RecipeData> dicData;

    public RecipeTable()
    {
    }

    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, RecipeData>();

        if (dicData.Count > 0)
            dicData.Clear();

        LoadFile(strfile);

        return true;
    }

    /// <summary>
    /// Eleven columns are read in the order assigned below. StuffID_01 and StuffID_02 are the two
    /// values that CheckCombineItem matches against.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;

        RecipeData temp = new RecipeData();

        temp.ID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.Category = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.Grade = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.NameID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.SummaryID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.StuffID_01 = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.StuffID_02 = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.Prefab = Convert.ToString(inputData[m_iColumNum++]);
        temp.Coin = Convert.ToUInt64(inputData[m_iColumNum++]);
        temp.Time = Convert.ToSingle(inputData[m_iColumNum++], System.Globalization.CultureInfo.InvariantCulture);
        temp.Lab_Point = Convert.ToUInt64(inputData[m_iColumNum++]);

        dicData.Add(temp.ID, temp);
    }

    public void AddItemIcon(RecipeData pData)
    {
    }

    static public RecipeData GetDataID(int iID)
    {
        RecipeData temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("RecipeData GetDataID Fail ID :" + iID);
        }

        return temp;
    }

    /// <summary>
    /// Both IDs must themselves be recipe IDs; otherwise -1 is returned after GetDataID logs an
    /// error. The pair is tried both ways, so argument order does not matter. For example, if
    /// recipe 12 has StuffID_01 3 and StuffID_02 7, CombineItem(7, 3) finds nothing for (7, 3), and
    /// the second try, CheckCombineItem(3, 7), returns 12.
    /// </summary>
    static public int CombineItem(int iLID, int iRID)
    {
        int iRet = -1;

        RecipeData pLRecipe = GetDataID(iLID);
        RecipeData pRRecipe = GetDataID(iRID);

        if (pLRecipe == null || pRRecipe == null)
            return iRet;

        iRet = CheckCombineItem(iLID, iRID);
        if (iRet >= 0)
            return iRet;

        iRet = CheckCombineItem(iRID, iLID);

        return iRet;
    }

    /// <summary>
    /// This check is directional. It collects the recipes whose StuffID_01 is iID, skipping any
    /// with a negative StuffID_01, and then returns the ID of the first one whose StuffID_02 is
    /// iCheckID, or -1 if none does. When several recipes match, the dictionary's enumeration order
    /// decides which one is returned.
    /// </summary>
    static public int CheckCombineItem(int iID, int iCheckID)
    {
        List<RecipeData> listRecipe = new List<RecipeData>();
        listRecipe.Clear();

        foreach (KeyValuePair<int, RecipeData> item in dicData)
        {
            if (item.Value.StuffID_01 < 0)
                continue;

            if (item.Value.StuffID_01 == iID)
            {
                listRecipe.Add(item.Value);
                continue;
            }
        }



        for (int i = 0; i < listRecipe.Count; ++i)
        {
            if (listRecipe[i].StuffID_02 == iCheckID)
            {
                return listRecipe[i].ID;
            }
        }

        return -1;
    }
}

/// <summary>
/// Has its own static dictionary, separate from RecipeTable's, so loading one does not fill the
/// other.
/// </summary>
public class RecipeTableJ : JsonTable
{
    static Dictionary<int, RecipeData> dicData;

    public RecipeTableJ()
    {
    }

    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, RecipeData>();

        dicData.Clear();

        Parse(strfile);

        return true;
    }

    public bool Parse(string strJSON)
    {
        // On a failed read the method stops here and leaves the dictionary empty, because Load has
        // already cleared it.
        if (false == ReadJSON(strJSON))
            return false;

        JsonIndex = 0;
        // Walks the Recipe array by JsonIndex, setting JsonTemp to the current entry before the
        // GetData calls for that entry.
        while (JsonIndex < m_jsonData["Recipe"].Count)
        {
            RecipeData temp = new RecipeData();

            JsonTemp = m_jsonData["Recipe"][JsonIndex];

            // Only these fields are taken from each JSON entry; Category, Coin, Time and Lab_Point
            // are not set by this parser.
            temp.ID = GetDataValue("ObjectID");
            temp.Grade = GetDataValue("Grade");
            temp.NameID = GetDataValue("Name");
            temp.SummaryID = GetDataValue("Summary");
            temp.StuffID_01 = GetDataValue("StuffID_1");
            temp.StuffID_02 = GetDataValue("StuffID_2");
            temp.Prefab = GetDataStr("PF");

            dicData.Add(temp.ID, temp);

            JsonIndex++;
        }

        return true;
    }

    static public RecipeData GetDataID(int iID)
    {
        RecipeData temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("RecipeData GetDataID Fail ID :" + iID);
        }

        return temp;
    }
}

public class ShopTable : CSVParser
{
    static Dictionary<int, ShopData> dicData;

    public ShopTable()
    {
    }

    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, ShopData>();

        if (dicData.Count > 0)
            dicData.Clear();

        LoadFile(strfile);

        return true;
    }

    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;

        ShopData temp = new ShopData();

        temp.ItemID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.NameID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.PayType = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.PayValue = Convert.ToSingle(inputData[m_iColumNum++], System.Globalization.CultureInfo.InvariantCulture);
        temp.ChargeValue = Convert.ToInt32(inputData[m_iColumNum++]);

        dicData.Add(temp.ItemID, temp);

    }

    static public ShopData GetDataID(int iID)
    {
        ShopData temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("ShopData GetDataID Fail ID :" + iID);
        }
        return temp;
    }

}

/// <summary>
/// Kept as a list rather than a dictionary, so many rows may share a GroupID or an ObjectID, and
/// rows stay in the order Parse receives them.
/// </summary>
public class StageGroupTable : CSVParser
{
    static List<StageGroupData> listData;
    public StageGroupTable() { }

    public bool Load(int type, string strfile)
    {
        if (listData == null)
            listData = new List<StageGroupData>();

        if (listData.Count > 0)
            listData.Clear();

        LoadFile(strfile);

        return true;
    }

    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;

        StageGroupData temp = new StageGroupData();

        temp.GroupID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.Type = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.ObjectID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.Reward = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.PrefabName = Convert.ToString(inputData[m_iColumNum++]);

        listData.Add(temp);
    }

    /// <summary>
    /// Appends matching rows to pOutData without clearing it, so the caller must pass an empty list
    /// to get only this group.
    /// </summary>
    static public void GetStageObjectList(int iGroupID, ref List<StageGroupData> pOutData)
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            if (listData[i].GroupID == iGroupID)
            {
                pOutData.Add(listData[i]);
            }
        }
    }

    /// <summary>
    /// Collects every row whose Type is ITEM_USE or ITEM_EQUIP across all groups, appending to
    /// pOutData the same way GetStageObjectList does.
    /// </summary>
    static public void GetItemList(ref List<StageGroupData> pOutData)
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            if (listData[i].Type == (int)STAGE_GROUP_TYPE.ITEM_USE
                || listData[i].Type == (int)STAGE_GROUP_TYPE.ITEM_EQUIP)
            {
                pOutData.Add(listData[i]);
            }
        }
    }

    static public int GetSize()
    {
        return listData.Count;
    }

    /// <summary>
    /// Returns the Type of the first row with this ObjectID, or 10 when no row matches.
    /// </summary>
    static public int GetItemType(int iObjectID)
    {

        for (int i = 0; i < listData.Count; ++i)
        {
            if (listData[i].ObjectID == iObjectID)
            {
                return listData[i].Type;
            }
        }

        return 10;
    }



}

public class StageTable : CSVParser
{
    static Dictionary<int, StageData> dicData = null;

    /// <summary>
    /// listStageCount[a] holds the number of stages in area a, with index 0 seeded to 0 by Load.
    /// sID is the area whose count is currently being increased.
    /// </summary>
    static List<int> listStageCount;
    static int sID;

    public StageTable()
    {
    }

    /// <summary>
    /// Resets the counts to a single 0 and sID to 0 before parsing, because IncreaseCount builds on
    /// both as it sees each row.
    /// </summary>
    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, StageData>();

        if (listStageCount == null)
            listStageCount = new List<int>();

        listStageCount.Clear();
        sID = 0;
        listStageCount.Add(0);

        if (dicData.Count > 0)
            dicData.Clear();

        LoadFile(strfile);

        return true;
    }

    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;

        StageData temp = new StageData();

        temp.ID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.AreaID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.NameID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.SummaryID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.StageObjectID = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.Prefab = Convert.ToString(inputData[m_iColumNum++]);
        temp.HintGem = Convert.ToInt32(inputData[m_iColumNum++]);
        temp.GetCoin = Convert.ToUInt64(inputData[m_iColumNum++]);
        temp.GetGem = Convert.ToInt32(inputData[m_iColumNum++]);
        dicData.Add(temp.ID, temp);

        IncreaseCount(temp.AreaID);
    }

    /// <summary>
    /// Counts consecutive rows per area. For AreaIDs 1, 1, 1, 2, 2 the list goes from [0] to [0,1],
    /// [0,2], [0,3], [0,3,1] and then [0,3,2]. A new area only moves sID up by one and never reads
    /// iAreaID's value, so the counts line up with area IDs only when rows are grouped by area and
    /// the IDs rise by one from 1.
    /// </summary>
    protected static void IncreaseCount(int iAreaID)
    {
        if (iAreaID == sID)
            listStageCount[sID]++;
        else
        {
            sID++;
            listStageCount.Add(1);
        }

    }

    static public StageData GetDataID(int iID)
    {
        StageData temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("StageData GetDataID Fail ID :" + iID);
        }

        return temp;
    }

    /// <summary>
    /// iStageID is a zero-based position within the area, not a stage ID. With stages 201, 202 and
    /// 203 of area 2 enumerated in that order, GetStageData(2, 1) returns stage 202. Returns null
    /// when the area has fewer stages.
    /// </summary>
    static public StageData GetStageData(int iAreaID, int iStageID)
    {
        int iCount = 0;

        foreach (var item in dicData)
        {
            if (item.Value.AreaID == iAreaID)
            {
                if (iCount == iStageID)
                {
                    return item.Value;
                }

                ++iCount;
            }
        }

        return null;
    }

    /// <summary>
    /// Appends to listArea without clearing it.
    /// </summary>
    static public void FindArea(int iAreaID, ref List<StageData> listArea)
    {
        foreach (var item in dicData)
        {
            if (item.Value.AreaID == iAreaID)
            {
                listArea.Add(item.Value);
            }
        }
    }

    /// <summary>
    /// Indexed by area ID. Index 0 holds the seed value 0, and an ID beyond the last counted area
    /// throws.
    /// </summary>
    static public int GetStageCount(int iIndex)
    {
        return listStageCount[iIndex];
    }
}

public class StringTable : CSVParser
{
    static Dictionary<int, string> dicData = null;

    public StringTable()
    {

    }

    /// <summary>
    /// The file is chosen by language: when GetLanguage returns 0, String becomes String_kor, and
    /// any other value gives String_eng.
    /// </summary>
    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, string>();

        if (dicData.Count > 0)
            dicData.Clear();

        if (MyGameManager.GetGI().GetLanguage() == 0)
            strfile += "_kor";
        else
            strfile += "_eng";

        LoadFile(strfile);

        return true;
    }

    /// <summary>
    /// Uses the same clearing and suffix choice as Load, with the language read at the time of the
    /// call. TableDataManager.ReloadString calls it.
    /// </summary>
    public void ReLoad(string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, string>();

        if (dicData.Count > 0)
            dicData.Clear();

        if (MyGameManager.GetGI().GetLanguage() == 0)
            strfile += "_kor";
        else
            strfile += "_eng";

        LoadFile(strfile);
    }

    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;
        int iKey = 0;
        string strValue = string.Empty;

        // Column 0 is the integer key and column 1 the text; a repeated key makes Add throw.
        iKey = Convert.ToInt32(inputData[m_iColumNum++]);
        strValue = Convert.ToString(inputData[m_iColumNum++]);

        dicData.Add(iKey, strValue);
    }

    static public string GetDataID(int iID)
    {
        string temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("StringTable GetDataID Fail ID :" + iID);
        }

        return temp;
    }
}

public class StringTableJ : JsonTable
{
    static Dictionary<int, string> dicDataString;

    public StringTableJ() { }

    public bool ReadDataTableJSON(string strJSON)
    {
        if (MyGameManager.GetGI().GetLanguage() == 0)
            strJSON += "_kor";
        else
            strJSON += "_eng";

        // ReadJSON runs before the dictionary is touched, so a failed read returns false and keeps
        // the strings from the last successful read.
        if (false == ReadJSON(strJSON))
            return false;

        if (dicDataString == null)
            dicDataString = new Dictionary<int, string>();

        dicDataString.Clear();

        // Each entry of the String array supplies a StringID key and its text, and JsonTemp is
        // pointed at the entry before the two GetData calls.
        for (int i = 0; i < m_jsonData["String"].Count; ++i)
        {
            JsonTemp = m_jsonData["String"][i];
            int iStringID = GetDataValue("StringID");
            string strValue = GetDataStr("String");

            dicDataString.Add(iStringID, strValue);
        }

        return true;
    }

    static public string GetDataID(int iID)
    {
        string temp = null;

        try
        {
            temp = dicDataString[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("DataString GetDataID Fail ID :" + iID);
        }

        return temp;
    }

}

public class UnitTable : CSVParser
{
    static Dictionary<int, string> dicData;

    public UnitTable() { }

    public bool Load(int type, string strfile)
    {
        if (dicData == null)
            dicData = new Dictionary<int, string>();

        if (dicData.Count > 0)
            dicData.Clear();

        LoadFile(strfile);

        return true;
    }

    public override void Parse(string[] inputData)
    {
        int m_iColumNum = 0;
        string strValue = string.Empty;

        strValue = Convert.ToString(inputData[m_iColumNum++]);

        // Only the first column is read. The key is the row's position, taken from Count before
        // Add, so the first row gets 0, the second gets 1, and GetDataID(n) returns row n.
        dicData.Add(dicData.Count, strValue);
    }

    static public string GetDataID(int iID)
    {
        string temp = null;

        try
        {
            temp = dicData[iID];
        }
        catch (Exception)
        {
            _Debug.LogError("UnitData GetDataID Fail ID :" + iID);
        }

        return temp;
    }

    static public int GetDataSize()
    {
        return dicData.Count;
    }
}

public class TableDataManager : Singleton<TableDataManager>
{
    protected StringTable m_StringTable = new StringTable();
    protected StageTable m_StageTable = new StageTable();
    protected StageGroupTable m_StageGroupTable = new StageGroupTable();
    protected RecipeTable m_RecipeTable = new RecipeTable();
    protected ShopTable m_ShopTable = new ShopTable();
    protected AreaTable m_AreaTable = new AreaTable();
    protected LabItemTable m_LabItemTable = new LabItemTable();
    protected UnitTable m_UnitTable = new UnitTable();

    public TableDataManager() { }

    /// <summary>
    /// Each Load clears and refills its table's static store, so running this again rebuilds every
    /// table. The String table is loaded before the rest.
    /// </summary>
    public void Awake()
    {
        _Debug.Log("======= Table Load Start =====");

        _Debug.Log("======= String Table read first. =====");
        m_StringTable.Load(0, "String");
        _Debug.Log("======= String Table read End =====");

        m_StageTable.Load(0, "Stage");
        m_StageGroupTable.Load(0, "ObjectGroup");
        m_RecipeTable.Load(0, "Recipe");
        m_ShopTable.Load(0, "Shop");
        m_AreaTable.Load(0, "Area");
        m_LabItemTable.Load(0, "LabItem");
        m_UnitTable.Load(0, "Unit");

        _Debug.Log("======= Table Load End   =====");
    }

    public void Init()
    {
    }

    /// <summary>
    /// Rereads only the string table, choosing the _kor or _eng file from the language current at
    /// this call.
    /// </summary>
    public void ReloadString()
    {
        m_StringTable.ReLoad("String");
    }
}
