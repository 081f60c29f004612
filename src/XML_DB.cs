/*
 * Loads the game's tables and the player's state from XML and writes the player's state back.
 * Q_DataLoad fills the table lists from the ROW elements of files under Resources/xml. It then
 * reads the save file, or NewPlayer when there is none: root attributes go into the public static
 * fields of XML_DB, and CAR and SCENE children become lis_CarData and lis_SceneData. Q_DataSave
 * writes the same shape in reverse. Read_Fields and Write_Fields match attribute names to public
 * field names by reflection. Q_DataSave walks both player lists, so Q_DataLoad has to run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's data, read from Resources/xml, and the player's data, saved by Q_DataSave as plain
/// XML in persistentDataPath and read back by Q_DataLoad (a new player from xml/NewPlayer.XML).
/// </summary>
public static class XML_DB
{
    public class clsScene
    {
        /// <summary>
        /// Each field is set only when its ROW carries an attribute of the same name; otherwise it
        /// keeps its default, null here and 0 for the ints.
        /// </summary>
        public string strLoadScene;
        public string PrizeType0;       // awards of rank 1..3: a_b_c
        public string strWPFileName;    // waypoint file in Resources/xml
        public int nTg_Dist;            // mode 2 target distance
        public int nTg_Lead;            // mode 3 lead target
        public int nTg_Award;           // mode 2/3 award
    }

    public class clsCar
    {
        public int nArmor;
    }

    public class clsCarDetail
    {
        public int nT;
        public int nLv;
        public string strContent;
    }

    public class clsBaseValue
    {
        public int nID;
        public string sValue;
    }

    // nB_ bought level, nL_ applied level, nSel_ pending selection.
    public class clsCarData
    {
        public int nB_Engine, nB_Turbo, nB_Gears, nB_Wheels, nB_Brake, nB_Susp;
        public int nL_Engine, nL_Turbo, nL_Gears, nL_Wheels, nL_Brake, nL_Susp;
        public int nSel_Engine, nSel_Turbo, nSel_Gears, nSel_Wheels, nSel_Brake, nSel_Susp;
        public int nWD_L_Gun, nWD_L_Launcher, nWD_L_Mine;
        public int nWD_L_Rocket_AntiM_Ground, nWD_L_Rocket_AntiM_Sky, nWD_L_Rocket_LRKM_Ground;
        public int nWD_L_Rocket_LRKM_Sky, nWD_L_Rocket_SRKM_Ground, nWD_L_Rocket_SRKM_Sky;
        public int nWD_Sel_Gun, nWD_Sel_Launcher, nWD_Sel_Mine;
        public int nWD_Sel_Rocket_AntiM_Ground, nWD_Sel_Rocket_AntiM_Sky, nWD_Sel_Rocket_LRKM_Ground;
        public int nWD_Sel_Rocket_LRKM_Sky, nWD_Sel_Rocket_SRKM_Ground, nWD_Sel_Rocket_SRKM_Sky;
    }

    // nLock 1 locked, 0 open; nRank the best rank.
    public class clsSceneData
    {
        public int nLock;
        public int nRank;
        public int nScore2;
        public int nScore3;
    }

    /// <summary>
    /// Set only as the last step of Q_DataLoad, so it stays false when any file fails to load or
    /// parse.
    /// </summary>
    public static bool g_bLoad_Done;
    /// <summary>
    /// True when no save file existed at load. Write_Fields saves only int, long and string fields,
    /// so this bool is never written.
    /// </summary>
    public static bool g_b_newbie;
    public static bool g_b_req_lang_sel;

    // Game data.
    public static List<clsScene> g_lis_Scene;
    /// <summary>
    /// Table lists keep the file's ROW order and are replaced on every Q_DataLoad.
    /// </summary>
    public static List<clsCar> g_lis_Car;
    public static List<clsCarDetail> g_lis_cardetail;
    public static List<clsBaseValue> g_lis_BaseValue_S;

    // The player's data: every int, long and string field below is saved.
    public static List<clsCarData> lis_CarData;
    public static List<clsSceneData> lis_SceneData;
    public static string g_Rec_Name;
    public static string g_str_Lang;
    public static int g_GV_GameMode;
    public static int g_nTrackSel;
    public static int g_nCarSel;
    public static int g_nSel_PlatformID;
    public static int g_nSet_Ctrl;
    public static int g_nSet_SW_Music;
    public static int g_nSet_View;
    public static int g_nAntiSO;
    public static int g_n_WordGUIStatus;
    public static int g_obs_nMoney;
    public static int g_obs_Now_nAdvClick;
    public static int g_obs_Now_nFBShare;
    public static int g_n_tmp_Acc_Score_Battle_New;
    public static int g_nRec_Item_Speed;
    public static int g_nRec_Item_Gun_G;
    public static int g_nRec_Item_Mine;
    public static int g_nRec_Item_Missile_SRAM_G;
    public static int g_nRec_Item_Missile_SRAM_S;
    public static int g_nRec_Item_Missile_LRCM_G;
    public static int g_nRec_Item_Missile_LRCM_S;
    public static int g_nRec_Item_Missile_AMM_G;
    public static int g_nRec_Item_Missile_AMM_S;
    public static int g_n_VIP_Rate;
    public static int g_n_VIP_Finish;
    public static long g_l_LastTimeVIP;
    public static long g_nLastTime_DailyReward;
    public static int g_nRewardMultiply;
    public static int g_n_DailyRewardVIP_Get;
    public static int g_n_daily_reward_speed;
    public static int g_n_daily_reward_mine;
    public static int g_n_daily_reward_missile;
    public static int g_n_daily_reward_gun;
    public static long g_l_interstitalAdv;

    /// <summary>
    /// Grows on demand in SndEffect_Play and is never shrunk. Private, so Read_Fields and
    /// Write_Fields never see it.
    /// </summary>
    static List<AudioSource> g_lis_SndEffect = new List<AudioSource>();

    static string g_str_SavePath
    {
        // Recomputed on each access, so a change to persistentDataPath takes effect on the next
        // load or save.
        get { return Path.Combine(Application.persistentDataPath, "PlayerData.XML"); }
    }

    public static void Q_DataLoad()
    {
        g_lis_Scene = Load_Rows<clsScene>("Scene");
        g_lis_Car = Load_Rows<clsCar>("Car");
        g_lis_cardetail = Load_Rows<clsCarDetail>("CarDetail");
        // Base values stand at their ID.
        g_lis_BaseValue_S = new List<clsBaseValue>();
        // Rows are placed at their nID, with blank rows filling any gaps. For example, IDs 0 and 3
        // give a list of four whose entries 1 and 2 have nID 0 and a null sValue. A repeated ID
        // keeps the last row. A negative ID fails on the indexer with ArgumentOutOfRangeException.
        foreach (clsBaseValue local_row in Load_Rows<clsBaseValue>("BaseValue"))
        {
            while (g_lis_BaseValue_S.Count <= local_row.nID)
                g_lis_BaseValue_S.Add(new clsBaseValue());
            g_lis_BaseValue_S[local_row.nID] = local_row;
        }

        // With no save file, a new player.
        g_b_newbie = !File.Exists(g_str_SavePath);
        // Both branches give a root element whose attributes and CAR/SCENE children feed the three
        // reads below.
        XmlElement local_root = g_b_newbie ? Load_XML("NewPlayer") : Load_XML_File(g_str_SavePath);
        // Static read (null target): every root attribute named like a public static field
        // overwrites it, and attributes with no such field are skipped.
        Read_Fields(local_root, typeof(XML_DB), null);
        lis_CarData = Read_Rows<clsCarData>(local_root, "CAR");
        lis_SceneData = Read_Rows<clsSceneData>(local_root, "SCENE");
        // Flags completion only after both player lists are filled.
        g_bLoad_Done = true;
    }

    public static void Q_DataSave()
    {
        XmlDocument local_doc = new XmlDocument();
        XmlElement local_root = local_doc.CreateElement("PLAYER");
        local_doc.AppendChild(local_root);
        // Attributes are written in the order GetFields returns, which reflection does not fix;
        // reading matches by name, so the order does not matter. A null string field is written as
        // an empty attribute and so reloads as an empty string.
        Write_Fields(local_root, typeof(XML_DB), null);
        // Throws NullReferenceException if Q_DataLoad has not filled lis_CarData and
        // lis_SceneData.
        foreach (clsCarData local_car in lis_CarData)
            Write_Fields((XmlElement)local_root.AppendChild(local_doc.CreateElement("CAR")), typeof(clsCarData), local_car);
        foreach (clsSceneData local_scene in lis_SceneData)
            Write_Fields((XmlElement)local_root.AppendChild(local_doc.CreateElement("SCENE")), typeof(clsSceneData), local_scene);
        // CreateDirectory does nothing when the folder exists; it is needed because Save fails
        // when the folder is missing.
        Directory.CreateDirectory(Application.persistentDataPath);
        // Replaces any earlier save file as a whole.
        local_doc.Save(g_str_SavePath);
    }

    public static void SndEffect_Play(int _nEffect)
    {
        // Creates one sound object per index up to the one asked for. For example, a first call
        // with 2 creates SndEffect_0, SndEffect_1 and SndEffect_2, then plays SndEffect_2. A
        // negative index throws from the indexer.
        while (g_lis_SndEffect.Count <= _nEffect)
            g_lis_SndEffect.Add(new GameObject("SndEffect_" + g_lis_SndEffect.Count).AddComponent<AudioSource>());
        g_lis_SndEffect[_nEffect].Play();
    }

    /// <summary>
    /// The text of the current language for an element name and index; empty when there is none.
    /// </summary>
    public static string XML_Get_Lang_Text(List<iGUICode_World.clsLang> _lis_Lang, string _strName, int _nSeq)
    {
        // Find returns the first matching row, so among duplicate Name/SEQ/language rows the
        // earliest wins. When g_str_Lang is null, only rows whose VAR is null match.
        iGUICode_World.clsLang local_row = _lis_Lang.Find(row => row.Name == _strName && row.SEQ == _nSeq && row.VAR == g_str_Lang);
        return local_row == null ? string.Empty : local_row.sTEXT;
    }

    public static XmlElement Load_XML(string _strFile)
    {
        // The name is given without the extension, which is always the upper-case .XML. Where the
        // file system is case-sensitive, the file name has to match that case.
        return Load_XML_File(Path.Combine(Application.dataPath, "Resources", "xml", _strFile + ".XML"));
    }

    static XmlElement Load_XML_File(string _strPath)
    {
        XmlDocument local_doc = new XmlDocument();
        // Throws when the file is missing or not well-formed XML, so a damaged save fails the
        // whole Q_DataLoad.
        local_doc.Load(_strPath);
        return local_doc.DocumentElement;
    }

    /// <summary>
    /// The ROW elements of a file in Resources/xml, each attribute into the field of its name.
    /// </summary>
    public static List<T> Load_Rows<T>(string _strFile) where T : new()
    {
        return Read_Rows<T>(Load_XML(_strFile), "ROW");
    }

    static List<T> Read_Rows<T>(XmlElement _root, string _strTag) where T : new()
    {
        List<T> local_lis = new List<T>();
        // The tag is an XPath relative to the root, so only direct child elements of that name are
        // read; a row with no attributes yields an all-default object.
        foreach (XmlElement local_node in _root.SelectNodes(_strTag))
        {
            T local_row = new T();
            Read_Fields(local_node, typeof(T), local_row);
            local_lis.Add(local_row);
        }
        return local_lis;
    }

    // _obj null: the static fields of _type.
    static void Read_Fields(XmlElement _node, Type _type, object _obj)
    {
        foreach (XmlAttribute local_attr in _node.Attributes)
        {
            // GetField matches case-sensitively, so an attribute whose case differs from the field
            // is ignored.
            FieldInfo local_field = _type.GetField(local_attr.Name, _obj == null ? BindingFlags.Public | BindingFlags.Static : BindingFlags.Public | BindingFlags.Instance);
            if (local_field != null)
                local_field.SetValue(_obj, Convert.ChangeType(local_attr.Value, local_field.FieldType, CultureInfo.InvariantCulture));
        }
    }

    static void Write_Fields(XmlElement _node, Type _type, object _obj)
    {
        foreach (FieldInfo local_field in _type.GetFields(_obj == null ? BindingFlags.Public | BindingFlags.Static : BindingFlags.Public | BindingFlags.Instance))
        {
            // Only int, long and string fields are saved; bools, lists and other types keep
            // whatever the loaded file or code set.
            if (local_field.FieldType == typeof(int) || local_field.FieldType == typeof(long) || local_field.FieldType == typeof(string))
                _node.SetAttribute(local_field.Name, Convert.ToString(local_field.GetValue(_obj), CultureInfo.InvariantCulture));
        }
    }
}
