/*
 * Holds one dungeon's definition, built from rows of strings whose first column tags the row kind.
 * A header row fills the scalar fields, floor and sound rows become FloorInf and SoundInf entries,
 * consecutive map rows are grouped per floor into MapData, and every other tag becomes a
 * DungeonObject. Create makes a per-run copy: object entries are cloned and their item display
 * data set up, while the floor, sound and map lists are new lists holding the same entries.
 * GetFloorInf picks the floor settings that apply to a given floor number.
 */
using UnityEngine;
using System.Collections;
using System;

public class DungeonData
{
    /// <summary>
    /// Column positions within a header row; column 0 is the tag.
    /// </summary>
    public const int C_DATA_COL_HED_DIV = 0;
    public const int C_DATA_COL_HED_ID = 1;
    public const int C_DATA_COL_HED_NAME = 2;
    public const int C_DATA_COL_HED_COMMENT = 3;
    public const int C_DATA_COL_HED_FLOOR = 4;
    public const int C_DATA_COL_HED_DIFFICULT = 5;
    public const int C_DATA_COL_HED_PROGRESS = 6;
    public const int C_DATA_COL_HED_SSCORE = 7;
    public const int C_DATA_COL_HED_LIMIT = 8;

    /// <summary>
    /// Column positions within a floor row; FloorInf reads from C_DATA_COL_FLR_START onward.
    /// </summary>
    public const int C_DATA_COL_FLR_DIV = 0;
    public const int C_DATA_COL_FLR_START = 1;
    public const int C_DATA_COL_FLR_MAPCHIP = 2;
    public const int C_DATA_COL_FLR_ROOM = 3;
    public const int C_DATA_COL_FLR_ENEMY = 4;
    public const int C_DATA_COL_FLR_TRAP = 5;
    public const int C_DATA_COL_FLR_ITEM = 6;
    public const int C_DATA_COL_FLR_LEVEL = 7;
    public const int C_DATA_COL_FLR_WIDTH = 8;
    public const int C_DATA_COL_FLR_HEIGHT = 9;

    /// <summary>
    /// Column positions within a map row: tag, floor number, then one line of map text.
    /// </summary>
    public const int C_DATA_COL_MAP_DIV = 0;
    public const int C_DATA_COL_MAP_FLOOR = 1;
    public const int C_DATA_COL_MAP_DATA = 2;

    /// <summary>
    /// Row tags in column 0. The constructor only switches on HD, FL, SD and MP, so EN, TR, IT and
    /// any unknown tag all go to DungeonObject.
    /// </summary>
    public const string C_DIV_STR_HED = "HD";
    public const string C_DIV_STR_FLOOR = "FL";
    public const string C_DIV_STR_ENEMY = "EN";
    public const string C_DIV_STR_TRAP = "TR";
    public const string C_DIV_STR_ITEM = "IT";
    public const string C_DIV_STR_MAP = "MP";
    public const string C_DIV_STR_SOUND = "SD";

    public int m_nDungeonId;                // Dungeon Id
    public string m_strDungeonName;         // Dungeon Name
    public string m_strComment;             // Comment
    public string m_strDifficult;           // 難易度
    public string m_strFloor;               // 現在フロア

    public ArrayList m_FloorInf;             // フロア情報
    public ArrayList m_SoundList;            // フロア別曲情報

    public ArrayList m_DungeonObject;        // 敵 アイテム　情報

    public ArrayList m_ExtraMapArray;        // マップ情報


    public int m_Progress;                  // 進行状況
    public int m_nSLankScore;               // 　Ｓランクスコア
    public int m_nLimit;                    // 制限情報

    /// <summary>
    /// Filled only by Create, from GameMain.m_UnreadyString; it is null on instances built by
    /// either constructor.
    /// </summary>
    public ArrayList m_UnreadyString;

    public DungeonData()
    {
        m_nDungeonId = 0;
        m_strDungeonName = string.Empty;
        m_strComment = string.Empty;
        m_strDifficult = "0";
        m_strFloor = "1";
        m_nSLankScore = 0;

        m_FloorInf = new ArrayList();
        m_DungeonObject = new ArrayList();
        m_ExtraMapArray = new ArrayList();
        m_SoundList = new ArrayList();
    }
    /// <summary>
    /// Rows are handled in order, so row order matters: a header row resets m_DungeonObject, and
    /// map groups are flushed as the floor number changes.
    /// </summary>
    public DungeonData(ArrayList arrData)
    {
        m_nDungeonId = 0;
        m_strDungeonName = string.Empty;
        m_strComment = string.Empty;
        m_strDifficult = "0";
        m_strFloor = "1";

        m_FloorInf = new ArrayList();
        m_DungeonObject = new ArrayList();
        m_ExtraMapArray = new ArrayList();
        m_SoundList = new ArrayList();

        int nMapFloor;
        // 0 means no map group is open yet. A new group starts whenever an MP row's floor differs
        // from the previous MP row's floor.
        int nLastMapFloor = 0;

        ArrayList arrMapData = null;

        string[] strArray;
        for (int ii = 0; ii < arrData.Count; ii++)
        {
            strArray = (string[])arrData[ii];

            switch (strArray[0])
            {
                case DungeonData.C_DIV_STR_HED:
                    SetHedData(strArray);
                    break;
                case DungeonData.C_DIV_STR_FLOOR:
                    m_FloorInf.Add(new DungeonData.FloorInf(strArray));
                    break;
                case DungeonData.C_DIV_STR_SOUND:
                    m_SoundList.Add(new DungeonData.SoundInf(strArray));
                    break;
                case DungeonData.C_DIV_STR_MAP:
                    nMapFloor = int.Parse(strArray[DungeonData.C_DATA_COL_MAP_FLOOR]);
                    // Only consecutive rows are grouped. MP rows for floors 3, 3, 5 give
                    // MapData(3, two lines) when the 5 arrives and MapData(5, one line) after the
                    // loop, while rows 3, 5, 3 give three entries.
                    if (nLastMapFloor != nMapFloor)
                    {
                        if (nLastMapFloor != 0)
                        {
                            // The current m_DungeonObject list is passed along with the lines.
                            m_ExtraMapArray.Add(new MapData(nLastMapFloor, arrMapData, m_DungeonObject));
                        }
                        arrMapData = new ArrayList();
                        nLastMapFloor = nMapFloor;
                    }

                    arrMapData.Add(strArray[DungeonData.C_DATA_COL_MAP_DATA]);

                    break;

                default:
                    m_DungeonObject.Add(new DungeonObject(strArray));
                    break;
            }
        }
        // Flushes the last open group, which the loop never adds because no later floor change
        // follows it.
        if (arrMapData != null)
            m_ExtraMapArray.Add(new MapData(nLastMapFloor, arrMapData, m_DungeonObject));

    }

    public void SetHedData(string[] strArray)
    {
        // int.Parse throws on a blank or non-numeric id, progress, score or limit cell, which
        // aborts the whole constructor.
        m_nDungeonId = int.Parse(strArray[DungeonData.C_DATA_COL_HED_ID]);
        m_strDungeonName = strArray[DungeonData.C_DATA_COL_HED_NAME];
        // Turns backslash-n sequences in the data into real line breaks.
        m_strComment = strArray[DungeonData.C_DATA_COL_HED_COMMENT].Replace("\\n", Environment.NewLine);
        m_strDifficult = strArray[DungeonData.C_DATA_COL_HED_DIFFICULT];
        m_strFloor = strArray[DungeonData.C_DATA_COL_HED_FLOOR];
        m_Progress = int.Parse(strArray[DungeonData.C_DATA_COL_HED_PROGRESS]);
        m_nSLankScore = int.Parse(strArray[DungeonData.C_DATA_COL_HED_SSCORE]);
        m_nLimit = int.Parse(strArray[DungeonData.C_DATA_COL_HED_LIMIT]);

        // Objects parsed from rows before the header are discarded here, so objects are kept only
        // when their rows follow the HD row.
        m_DungeonObject = new ArrayList();
    }


    public DungeonData Create()
    {
        // m_DungeonObject starts as the empty list from the parameterless constructor and is
        // filled with clones below.
        DungeonData DeepCopy = new DungeonData();

        DeepCopy.m_nDungeonId = m_nDungeonId;
        DeepCopy.m_strDungeonName = m_strDungeonName;
        DeepCopy.m_strComment = m_strComment;
        DeepCopy.m_strDifficult = m_strDifficult;
        DeepCopy.m_strFloor = m_strFloor;
        // A new list holding the same FloorInf and SoundInf objects, so a change to an entry shows
        // in both copies.
        DeepCopy.m_FloorInf = new ArrayList(m_FloorInf);
        DeepCopy.m_SoundList = new ArrayList(m_SoundList);
        DeepCopy.m_nSLankScore = m_nSLankScore;
        DeepCopy.m_nLimit = m_nLimit;

        DeepCopy.m_Progress = m_Progress;

        // The list is copied from the global GameMain.m_UnreadyString, not from this instance, and
        // every item in the copy is given that same list.
        DeepCopy.m_UnreadyString = new ArrayList();
        for (int ii = 0; ii < GameMain.m_UnreadyString.Count; ii++)
        {
            DeepCopy.m_UnreadyString.Add(GameMain.m_UnreadyString[ii]);
        }              

        ItemData item_buf;
        for (int ii = 0; ii < m_DungeonObject.Count; ii++)
        {
            DeepCopy.m_DungeonObject.Add(((DungeonObject)m_DungeonObject[ii]).Clone());
            // Index ii of the copy matches index ii of the source because exactly one clone is
            // added per pass.
            if (((DungeonObject)DeepCopy.m_DungeonObject[ii]).m_ObjectDiv == DungeonObject.C_OBJ_DIV_ITEM)
            {
                item_buf = (ItemData)((DungeonObject)DeepCopy.m_DungeonObject[ii]).m_Value;

                if (item_buf.m_nItemDivMain == ItemData.C_MAIN_DIV_ITEM)
                {
                    item_buf.SetDispDataItem(DeepCopy.m_UnreadyString);
                }
                else if (item_buf.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE)
                {
					// Any exception from either call is swallowed, leaving that equipment item as
					// it stands and letting the copy go on.
					try
					{
						// rnd.Next(0, 100) yields 0 to 99, so the roll passes for 50 of 100
						// values. Only when the roll fails is ExecuteEquipeTypeArray called with
						// the CURSED type, and a nonzero result from it also triggers
						// SetDispDataEquipe.
						if (GameMain.rnd.Next (0, 100) < 50 || item_buf.ExecuteEquipeTypeArray (null, (int)ItemData.EQUIPE_TYPE_DIV.CURSED)!=0) {
							item_buf.SetDispDataEquipe ();
						}
					}catch(System.Exception)
					{
					}
                }


            }
        }

        // Map entries are shared in the same way as the floor and sound entries.
        DeepCopy.m_ExtraMapArray = new ArrayList(m_ExtraMapArray);


        return DeepCopy;
    }
    /// <summary>
    /// Returns the last entry, in list order, whose m_Floor is at or below nFloor. With entries
    /// starting at 1, 5 and 10, floor 7 gives the entry for 5, and floor 0 gives null.
    /// </summary>
    public DungeonData.FloorInf GetFloorInf(int nFloor)
    {
        DungeonData.FloorInf NowFloorInf;
        DungeonData.FloorInf buf = null;

        for (int ii = 0; ii < m_FloorInf.Count; ii++)
        {
            NowFloorInf = (DungeonData.FloorInf)m_FloorInf[ii];
            if (NowFloorInf.m_Floor <= nFloor)
            {
                buf = NowFloorInf;
            }
        }
        return buf;
    }

    /// <summary>
    /// Settings for a run of floors starting at m_Floor; GetFloorInf matches a floor number to the
    /// entry covering it.
    /// </summary>
    public class FloorInf
    {
        // 情報の格納
        public int m_Floor;         // 最初の階層
        public int m_ChipId;        // 使用するマップチップ
        public int m_RoomNum;       // 部屋数
        public int m_EnemeyNum;     // 敵数
        public int m_TrapNum;       // トラップ数
        public int m_ItemNum;       // アイテム数
        public int m_LevelUp;       // 能力加算

        /// <summary>
        /// Neither constructor's reset lines set these, so they stay 0 unless a row supplies them.
        /// </summary>
        public int m_MapWidth;
        public int m_MapHeight;

        /// <summary>
        /// フロア情報の初期設定
        /// </summary>
        public FloorInf()
        {
            m_Floor = 0;
            m_ChipId = 0;
            m_RoomNum = 0;
            m_EnemeyNum = 0;
            m_TrapNum = 0;
            m_ItemNum = 0;
            m_LevelUp = 0;
        }

        public FloorInf(string[] strData)
        {
            m_Floor = 0;
            m_ChipId = 0;
            m_RoomNum = 0;
            m_EnemeyNum = 0;
            m_TrapNum = 0;
            m_ItemNum = 0;
            m_LevelUp = 0;

            int nData;
            // Empty cells are skipped and keep their zero defaults. Every other cell from column 1
            // on is parsed with int.Parse, even past column 9, where the switch ignores the value.
            for (int ii = DungeonData.C_DATA_COL_FLR_START; ii < strData.Length; ii++)
            {
                if (strData[ii] == string.Empty)
                    continue;

                nData = int.Parse(strData[ii]);
                switch (ii)
                {
                    case DungeonData.C_DATA_COL_FLR_START:
                        m_Floor = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_MAPCHIP:
                        m_ChipId = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_ROOM:
                        m_RoomNum = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_ENEMY:
                        m_EnemeyNum = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_TRAP:
                        m_TrapNum = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_ITEM:
                        m_ItemNum = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_LEVEL:
                        m_LevelUp = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_WIDTH:
                        m_MapWidth = nData;
                        break;
                    case DungeonData.C_DATA_COL_FLR_HEIGHT:
                        m_MapHeight = nData;
                        break;
                }
            }
        }

        //--------------------------------------------------
        // MEMO : フロア情報 クローン (ディープコピー)
        //--------------------------------------------------
        public FloorInf Clone()
        {
            // Copies all nine fields, including the map width and height that the parameterless
            // constructor leaves at 0.
            FloorInf DeepCopy = new FloorInf();

            DeepCopy.m_Floor = m_Floor;
            DeepCopy.m_ChipId = m_ChipId;
            DeepCopy.m_RoomNum = m_RoomNum;
            DeepCopy.m_EnemeyNum = m_EnemeyNum;
            DeepCopy.m_TrapNum = m_TrapNum;
            DeepCopy.m_ItemNum = m_ItemNum;
            DeepCopy.m_LevelUp = m_LevelUp;
            DeepCopy.m_MapWidth = m_MapWidth;
            DeepCopy.m_MapHeight = m_MapHeight;

            return DeepCopy;
        }
    }

    public class SoundInf
    {
        public int m_nFloorNo;
        public string m_strSoundName;

        public SoundInf()
        {
            m_nFloorNo = -1;
            m_strSoundName = string.Empty;
        }

        public SoundInf(string[] strData)
        {
            // Reads fixed columns 1 (floor number) and 2 (sound name) without the column
            // constants, so a row shorter than three cells throws.
            m_nFloorNo = int.Parse(strData[1]);
            m_strSoundName = strData[2];
        }

    }

}
