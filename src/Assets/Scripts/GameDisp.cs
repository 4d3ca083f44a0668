/*
 * Builds the on-screen dungeon floor and runs its turn loop frame by frame. Start lays out one
 * image per map cell on a 50×65 grid. It then places traps, items, the player, enemies and party
 * friends. It also sets up the camera, the minimap, tutorial prompts and some UI. Update first
 * handles player death and once-per-turn bookkeeping (stamina, hunger, regeneration), then
 * advances unit motions in a fixed priority: player, friends, any flying object, then enemies. A
 * later stage waits until every earlier stage is idle. Static flags such as m_EnemyTurn and
 * m_TurnChange carry turn state between frames and are flipped by ChangeTurn and
 * ChancelTurnChange.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.IO;
using System.Text;

public class GameDisp : MonoBehaviour
{
    /// <summary>
    /// Possible values for m_GameMode, which starts at C_MODE_WAIT.
    /// </summary>
    public const int C_MODE_WAIT = 0;
    public const int C_MODE_INVALID = 1;
    public const int C_MODE_ENEMY = 2;
    public const int C_MODE_EXTRA = 3;

    /// <summary>
    /// Update uses this as the regeneration period: when m_RegeneCount reaches 10, HP may
    /// regenerate and the counter restarts.
    /// </summary>
    public const int C_STAMINA_MINUS = 10;

    public int m_GameMode = C_MODE_WAIT;
    public AdventureData m_AdventureData;
    /// <summary>
    /// Jagged arrays indexed [row y][column x], shaped like the floor's cell data. m_MapChip
    /// entries stay null where the cell number is negative. m_MiniMapChip entries exist only for
    /// room cells.
    /// </summary>
    public GameObject[][] m_MapChip;
    public GameObject[][] m_MiniMapChip;
    public GameObject m_MiniMapPanel;

    /// <summary>
    /// Camera tween state. m_CameraMovingFrame counts down the frames left. m_CameraMovingNum keeps
    /// the total so the per-frame step stays constant. Dep and Dst are in cell coordinates, not
    /// pixels.
    /// </summary>
    public int m_CameraMovingFrame;
    public int m_CameraMovingNum;
    public Pos m_NowCameraPos;
    public Pos m_CameraMovingDep;
    public Pos m_CameraMovingDst;

    /// <summary>
    /// The container's local position at Start. When a camera move finishes, the final position is
    /// computed from this base, so rounding in the per-frame steps never builds up.
    /// </summary>
    public Vector3 m_InitPosition;

    /// <summary>
    /// Minimap colours. GetMiniMapColor replaces their alpha with the user's map alpha option, so
    /// the 0.4 here only matters where the colour is used directly.
    /// </summary>
    public static Color m_MapFloorColor = new Color(0, 0, 1, 0.4f);
    public static Color m_MapEnemyColor = new Color(1, 0, 0, 0.4f);
    public static Color m_MapPlayerColor = new Color(1, 1, 0, 0.4f);
    public static Color m_MapItemColor = new Color(0, 1, 1, 0.4f);
    public static Color m_MapStairsColor = new Color(1, 1, 1, 0.4f);
    public static Color m_MapClearColor = new Color(0, 0, 0, 0);
    public static Color m_MapNormalColor = new Color(1, 1, 1, 1);
    public static Color m_MapFriendColor = new Color(0, 1, 0, 0.4f);
    /// <summary>
    /// Floor tints chosen in Start from the floor's chip id (0 to 5) and applied to every map chip.
    /// </summary>
    public static Color m_DgnNormalColor = new Color(1, 1, 1, 1);
    public static Color m_DgnFireColor = new Color(1, 0.6f, 0.5f, 1);
    public static Color m_DgnIceColor = new Color(0.5f, 0.7f, 1, 1);
    public static Color m_DgnSandColor = new Color(0.8f, 0.8f, 0.2f, 1);
    public static Color m_DgnDarkColor = new Color(0.5f, 0.5f, 0.5f, 1);
    public static Color m_DgnForestColor = new Color(0.2f, 0.5f, 0.2f, 1);

    public GameObject m_PlayerObject;
    /// <summary>
    /// Turn flags shared across frames. A *Move flag means run that side's AI once on the next
    /// pass. A *Turn flag means keep animating that side until its motions finish. m_TurnChange
    /// asks Update to run the per-turn bookkeeping once. m_FriendSecondMove grants friends one more
    /// AI pass before enemies act.
    /// </summary>
    public static bool m_EnemyTurn = false;
    public static bool m_EnemyMove = false;
    public static bool m_FriendTurn = false;
    public static bool m_FriendMove = false;
    public static bool m_FriendSecondMove = false;
    public static bool m_TurnChange = false;
    /// <summary>
    /// Number of map chip children created in Start. The Get*MaxNum methods use it as the base when
    /// computing sibling indexes for layering.
    /// </summary>
    public int m_MapChipNum = 0;

    /// <summary>
    /// Turn counters for stamina loss and HP regeneration. Both start at 1 and are compared before
    /// they are incremented, which sets the exact period (see Update).
    /// </summary>
    public int m_MoveCount = 1;
    public int m_RegeneCount = 1;

    /// <summary>
    /// When true, Update does not call the player's DeathProc even if HP is at or below zero.
    /// </summary>
    public bool m_DethsFlg = false;

    /// <summary>
    /// A moving projectile. While its m_MotionFrame is above zero, Update animates only it and
    /// holds back the enemy phase. Any non-null value also postpones end-of-turn buff processing.
    /// </summary>
    public static DungeonObject m_FlyingObject;

    /// <summary>
    /// Orders units by grid row (pY) ascending. Units in the same row compare as equal.
    /// ArrayList.Sort is not stable, so their relative order may vary.
    /// </summary>
    class UnitYComp : IComparer {
	    public int Compare(object obj1, object obj2) {
		    UnitData data1 = (UnitData)obj1;
		    UnitData data2 = (UnitData)obj2;

		    int nRet = 0;

		    nRet = System.Collections.Comparer.Default.Compare(data1.m_clsPos.pY, data2.m_clsPos.pY);
		    if(nRet != 0) {
			    return nRet;
		    }

            return 0;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Fallback tint of opaque black, used when the floor's chip id is outside 0 to 5.
        Color clrColor = new Color(0, 0, 0, 1);
        // Static flags outlive this component, so they are reset here. Without the reset, a new
        // floor would inherit a half-finished turn from the previous one.
        m_EnemyTurn = false;
        m_EnemyMove = false;
        m_FriendTurn = false;
        m_FriendMove = false;
        m_TurnChange = false;
        m_MoveCount = 1;
        m_RegeneCount = 1;
        GameButton.m_KeyStopFlg = false;
        m_InitPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);

        m_AdventureData = GameMain.m_AdvInf;
        MapData.CellData[][] mapdata = m_AdventureData.m_NowMapData.m_MapData;
        // The first entry of the chip table is itself a list of sprites, indexed by a cell's
        // m_CellNo.
        ArrayList mapchipdata = (System.Collections.ArrayList)GameMain.m_MapChipArray[0];
        switch (m_AdventureData.m_NowDungeonData.GetFloorInf(m_AdventureData.m_nNowFloor).m_ChipId)
        {
            case 0:
                clrColor = m_DgnNormalColor;
                break;
            case 1:
                clrColor = m_DgnFireColor;
                break;
            case 2:
                clrColor = m_DgnIceColor;
                break;
            case 3:
                clrColor = m_DgnSandColor;
                break;
            case 4:
                clrColor = m_DgnDarkColor;
                break;
            case 5:
                clrColor = m_DgnForestColor;
                break;
        }

        m_MapChipNum = 0;

        m_MapChip = new GameObject[mapdata.Length][];

        for (int i = 0; i < mapdata.Length; i++)
        {
            m_MapChip[i] = new GameObject[mapdata[i].Length];
            for (int j = 0; j < mapdata[i].Length; j++)
            {
                MapData.CellData cell = mapdata[i][j];
                // Cells with a negative number get no chip, and their m_MapChip slot stays null.
                if (cell.m_CellNo >= 0)
                {
                    GameObject temp = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/MapChip"));
                    temp.GetComponent<Image>().sprite = (Sprite)mapchipdata[cell.m_CellNo];
                    temp.GetComponent<Image>().color = clrColor;
                    // The name encodes column then row as three digits each. For example, column
                    // 4, row 12 gives "MapChip004012".
                    temp.name = "MapChip" + j.ToString("000") + i.ToString("000");
                    temp.transform.SetParent(this.gameObject.transform, false);

                    RectTransform rTransform = temp.GetComponent<RectTransform>();
                    // Each column shifts 50 pixels right and each row 65 pixels down from the
                    // prefab's own offset. For example, cell (x=3, y=2) moves by (+150, −130).
                    // SetParent with false keeps this local position unchanged under the
                    // container.
                    rTransform.localPosition = new Vector3(rTransform.localPosition.x + (50 * j), rTransform.localPosition.y - (65 * i));

                    m_MapChip[i][j] = temp;
                    m_MapChipNum++;
                }
            }
        }

        ArrayList arrayObject = m_AdventureData.m_NowMapData.m_TrapArray;
        // Each trap builds its own visuals through TrapData.CreateObject, given its DungeonObject.
        for (int i = 0; i < arrayObject.Count; i++)
        {
            ((TrapData)((DungeonObject)arrayObject[i]).m_Value).CreateObject((DungeonObject)arrayObject[i]);
        }

        arrayObject = m_AdventureData.m_NowMapData.m_ItemArray;
        for (int i = 0; i < arrayObject.Count; i++)
        {
            DungeonObject dObject = ((DungeonObject)arrayObject[i]);
            // Item chips use the same 50×65 grid as map chips. The position is set before
            // parenting, and SetParent(…, false) keeps that local value.
            GameObject temp = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/ObjectChip"));
            temp.GetComponent<Image>().sprite = ItemData.m_arrIcon[((ItemData)dObject.m_Value).m_nImageIndex];
            RectTransform rTransform = temp.GetComponent<RectTransform>();
            rTransform.localPosition = new Vector3(rTransform.localPosition.x + (50 * dObject.m_Pos.pX), rTransform.localPosition.y - (65 * dObject.m_Pos.pY));
            temp.transform.SetParent(this.gameObject.transform, false);

            Pos pos = dObject.m_Pos;
            // The cell stores both the item's image and its DungeonObject, so later code can find
            // and remove either one from the map position.
            mapdata[pos.pY][pos.pX].m_ItemObject = temp;
            mapdata[pos.pY][pos.pX].m_Item = dObject;
        }

        GameObject pObject;
        // The player starts on the floor's initial cell, held in a new Pos built from m_InitPos's
        // coordinates.
        GameMain.m_PlayerData.m_PlayerUnit.m_clsPos = new Pos(m_AdventureData.m_NowMapData.m_InitPos.pX, m_AdventureData.m_NowMapData.m_InitPos.pY);
        pObject = GameMain.m_PlayerData.CreateObject("ObjectPlayer", new Color(1, 1, 1, 1), new Vector2(50, 65));
        m_PlayerObject = pObject;
        // The damage list starts empty on each floor.
        GameMain.m_PlayerData.m_PlayerUnit.m_DamageArray = new ArrayList();

        arrayObject = m_AdventureData.m_NowMapData.m_EnemyArray;
        for (int i = 0; i < arrayObject.Count; i++)
        {
            DungeonObject dObject = ((DungeonObject)arrayObject[i]);
            ((EnemyData)dObject.m_Value).m_EnemeyUnit.m_clsPos = dObject.m_Pos;
            ((EnemyData)dObject.m_Value).CreateObject("ObjectEnemy_" + i.ToString("00"), ((EnemyData)dObject.m_Value).m_Color, new Vector2(50, 65));

            Pos pos = ((EnemyData)dObject.m_Value).m_EnemeyUnit.m_clsPos;
            mapdata[pos.pY][pos.pX].m_Enemy = dObject;
            // Enemy level boost is the floor's m_LevelUp plus the user's enemy-level option. In
            // dungeon 19, another 150 per loop is added, and the base status gets a loop-based
            // bonus. Example: floor 5, option 2, loop count 2 gives 5 + 2 + 300 = 307.
            int nLevelUp = GameMain.m_AdvInf.m_NowDungeonData.GetFloorInf(GameMain.m_AdvInf.m_nNowFloor).m_LevelUp + GameMain.m_OptionData.m_EnemyLevel;
            if(GameMain.m_AdvInf.m_nDungeonId == 19)
            {
                nLevelUp += 150 * GameMain.m_AdvInf.m_DungeonLoopCnt;
                mapdata[pos.pY][pos.pX].m_UnitData.m_clsBaseStatus.AddData(Status.CreateAddData(GameMain.m_AdvInf.m_DungeonLoopCnt));
            }
            // The unit to level up is read back through the cell at the enemy's position.
            UnitData.EnemyLevelUpProc(mapdata[pos.pY][pos.pX].m_UnitData, null, nLevelUp);
        }

        // The party's friend list becomes the floor's friend list. The adventure-level list is
        // replaced with a new empty one further down, so during the floor, friends live only in
        // m_NowMapData.m_FriendArray.
        m_AdventureData.m_NowMapData.m_FriendArray = m_AdventureData.m_FriendArray;
        arrayObject = m_AdventureData.m_NowMapData.m_FriendArray;
        for (int i = 0 ; i < arrayObject.Count ; i++) {
            FriendData fObject = ((FriendData)arrayObject[i]);
            // Placement tries the player's own cell first. Then it tries spots two cells away in
            // this order: up, down, left, right, up-left, up-right, down-left, down-right. It
            // stops at the first non-null result from CheckUnitSet.
            Pos pos = DungeonObject.CheckUnitSet(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos);
            if(pos == null) {
                pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY - 2));
                if(pos == null) {
                    pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY + 2));
                    if(pos == null) {
                        pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX - 2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY));
                        if(pos == null) {
                            pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX + 2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY));
                            if(pos == null) {
                                pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX - 2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY - 2));
                                if(pos == null) {
                                    pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX + 2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY - 2));
                                    if(pos == null) {
                                        pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX - 2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY + 2));
                                        if(pos == null) {
                                            pos = DungeonObject.CheckUnitSet(new Pos(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pX + 2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY + 2));
                                            if(pos == null) {
                                                // When no spot is found, the friend is removed from
                                                // the floor's list. The index steps back so the next
                                                // friend, which shifts into slot i, is not skipped.
                                                arrayObject.RemoveAt(i);
                                                i--;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            fObject.m_FriendUnit.m_clsPos = pos;
            // The object name uses the current index, so after removals the numbering stays
            // consecutive among the friends that were placed.
            fObject.CreateObject("ObjectFrend_" + i.ToString("00"), new Color(fObject.m_ColorR, fObject.m_ColorG, fObject.m_ColorB, fObject.m_ColorA), new Vector2(50, 65));
            fObject.m_FriendUnit.m_DamageArray = new ArrayList();
        }
        m_AdventureData.m_FriendArray = new ArrayList();

        // Dungeon 18, floor 2 gets an extra "HellGate" prefab under the main display object.
        if(GameMain.m_AdvInf.m_nDungeonId == 18 && GameMain.m_AdvInf.m_nNowFloor == 2) {
            GameObject gObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/HellGate"));
            gObject.transform.SetParent(GameMain.m_GameDispObject.transform, false);
        }

        // The camera is treated as being at cell (0,0). Then a zero-frame move to the start cell
        // is set up, so the first CameraMove call snaps the container straight onto the player. If
        // the start cell is (0,0) itself, nothing moves, which is correct because the container is
        // already at m_InitPosition.
        m_NowCameraPos = new Pos(0, 0);
        CameraMoveSet(m_AdventureData.m_NowMapData.m_InitPos, 0);

        // The minimap panel goes under "MapMaskPanel". Each room cell becomes a 3×4-pixel square
        // in the same row and column layout as the main map.
        GameObject miniMapPanel = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/MiniMapPanel"));
        miniMapPanel.transform.SetParent(GameObject.Find("MapMaskPanel").transform, false);
        miniMapPanel.name = "MiniMapPanel";
        m_MiniMapPanel = miniMapPanel;

        m_MiniMapChip = new GameObject[mapdata.Length][];
        for (int i = 0; i < mapdata.Length; i++)
        {
            m_MiniMapChip[i] = new GameObject[mapdata[i].Length];
            for (int j = 0; j < mapdata[i].Length; j++)
            {
                MapData.CellData cell = mapdata[i][j];
                // Only room cells get minimap squares. SetMiniMapColor tests the same condition,
                // so it never touches the null slots.
                if (cell.m_CellNo == MapData.C_CELL_ROOM)
                {
                    GameObject temp = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/MiniMapCell"));
                    temp.GetComponent<Image>().color = GetMiniMapColor(new Pos(j ,i));
                    temp.name = "MiniMapCell" + j.ToString("000") + i.ToString("000");
                    temp.transform.SetParent(m_MiniMapPanel.transform, false);

                    RectTransform rTransform = temp.GetComponent<RectTransform>();
                    rTransform.localPosition = new Vector3(rTransform.localPosition.x + (3 * j), rTransform.localPosition.y - (4 * i));

                    m_MiniMapChip[i][j] = temp;
                }
            }
        }

        m_AdventureData.m_NowMapData.RoomCheck(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos);
        GameMain.m_MapPanel = m_MiniMapPanel;
        GameMain.m_OptionData.SetScale();

        // The option's high-speed frame count is copied into the static used by unit motion.
        UnitData.C_FRM_MOVE_HIGH = GameMain.m_OptionData.m_HighSpeedFrame;

        // In dungeon 0, a tutorial prefab is shown and key input is stopped. Floor 1 shows tuto1,
        // floor 2 shows tuto4, floor 3 shows tuto8, and any other floor falls back to tuto0.
        if(m_AdventureData.m_nDungeonId == 0) {
            int nNo = 0;
            if(m_AdventureData.m_nNowFloor == 1) {
                nNo = 1;
            } else if(m_AdventureData.m_nNowFloor == 2) {
                nNo = 4;
            } else if(m_AdventureData.m_nNowFloor == 3) {
                nNo = 8;
            }
            GameObject gObject = (GameObject)GameObject.Instantiate(Resources.Load("Tutorial/tuto" + nNo.ToString()));
            gObject.name = "tuto" + nNo.ToString();
            GameMain.m_MessageObject.SetActive(true);
            gObject.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);

            GameButton.m_KeyStopFlg = true;
        }

        // On entering a floor, one card is drawn if the hand holds fewer than 5 and the deck is
        // not empty. Status is then recomputed, since the hand affects it.
        if(GameMain.m_PlayerData.m_HandArray.Count < 5 && GameMain.m_PlayerData.m_NowDeckArray.Count > 0) {
            GameMain.m_PlayerData.m_HandArray.Add(GameMain.m_PlayerData.DrawCard());
            GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
        }

        // UI visibility and positions are applied only once per adventure, tracked by
        // m_UIDispSettingFlg. The high-speed toggle starts on when the default option is 0.
        if(!GameMain.m_AdvInf.m_UIDispSettingFlg) {
            GameMain.m_OptionData.SetUIDisp();
            GameMain.m_OptionData.SetUIPos();
            GameMain.m_AdvInf.m_UIDispSettingFlg = true;

            bool bIsOn = false;
            if(GameMain.m_OptionData.m_HighSpeedDefault == 0) {
                bIsOn = true;
            }
            GameMain.m_ControlPanel.transform.Find("Panel/Panel/Toggle").gameObject.GetComponent<Toggle>().isOn = bIsOn;
        }

        // The card display button appears only when the job at C_BTN_JOB_DUEL is selectable.
        if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT) {
            GameMain.m_ControlPanel.transform.Find("CardDispButton").gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        ArrayList arrayObject;

        int nMotionCount = 0;
        int nNextTurnEnemyCount = 0;
        bool bMotionRet;
        int nDiffHp = 0;
        
        EnemyData eData;
        FriendData fData;

        int nItemCount = 0;
        int nDamageCount = 0;
        bool bIsChanceleTunCnahge = false;
        bool bIsDungeonClearFlg = false;

        // Once player HP is at or below zero, every frame returns here and nothing else advances.
        // DeathProc is called only while m_DethsFlg is false and no message window is open.
        if(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp <= 0) {
            if(!m_DethsFlg && !GameMain.m_MessageObject.activeSelf) {
                GameMain.m_PlayerData.m_PlayerUnit.DeathProc();
            }
            return;
        }

        // A pending turn change is cancelled in two cases: the player just moved while holding a
        // move buff, or the player holds a remove buff. Either way the buff is executed and
        // ChancelTurnChange clears the flags. The turn counter, bookkeeping and enemy phase are
        // then skipped, and the player acts again.
        if(m_TurnChange) {
            if(GameMain.m_PlayerData.m_PlayerUnit.m_MotionDiv == UnitData.C_MTN_MOVE && GameMain.m_PlayerData.m_PlayerUnit.CheckBuff(BuffData.C_DIV_MOVE_BUFF)) {
                GameMain.m_PlayerData.m_PlayerUnit.ExecuteBuff(BuffData.C_TMG_MOVE_BUFF);
                bIsChanceleTunCnahge = true;
            }
            if(GameMain.m_PlayerData.m_PlayerUnit.CheckBuff(BuffData.C_DIV_REMOVE)) {
                GameMain.m_PlayerData.m_PlayerUnit.ExecuteBuff(BuffData.C_TMG_REMOVE);
                bIsChanceleTunCnahge = true;
            }
            if(bIsChanceleTunCnahge) {
                ChancelTurnChange();
            }
        }

        // Per-turn bookkeeping runs exactly once, because the flag is cleared first.
        if (m_TurnChange)
        {
            m_TurnChange = false;
            m_AdventureData.m_lNowTurn++;

            // nDiffHp is the HP change caused by turn-timed buffs. Regeneration below happens only
            // when this is zero.
            nDiffHp = GameMain.m_PlayerData.m_PlayerUnit.ExecuteBuff(BuffData.C_TMG_TURN);
            // Stamina drops by 1, clamped at zero, when the move counter equals the walk-stamina
            // value. With walk stamina 10, the counter goes 1…10, drops stamina on the 10th turn,
            // resets to 0 and is incremented back to 1. That gives one drop every 10 turns.
            if(m_MoveCount == GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nWalkStamina) {
                GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina--;
                if(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina < 0) {
                    GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina = 0;
                }
                m_MoveCount = 0;
            }

            // With no stamina left, the player loses 1 HP per turn and a message is logged.
            if(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina == 0) {
                GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp--;
                GameMain.SetMessageLog("空腹で体力が減りました");
            }

            // Uses the same counting scheme with period C_STAMINA_MINUS (10). Every 10th turn, HP
            // gains m_nRegene, but only if buffs left HP unchanged and stamina is above zero.
            if(m_RegeneCount == C_STAMINA_MINUS) {
                if(nDiffHp == 0 && GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina > 0) {
                    GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.AddData(Status.C_SET_DAT_NHP, GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nRegene);
                }
                m_RegeneCount = 0;
            }

            // Checked again here because hunger may have just brought HP to zero. Returning
            // prevents the rest of the turn from running for a dead player.
            if(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp <= 0) {
                GameMain.m_PlayerData.m_PlayerUnit.DeathProc();
                return;
            }

            m_RegeneCount++;
            m_MoveCount++;
            SetMiniMapColor();

            SortUnitDisp();

            // When friends exist and enemies are about to act, the friend phase is opened first.
            // The enemy phase below waits while m_FriendTurn is set.
            if(GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count != 0 && m_EnemyTurn) {
                m_FriendMove = true;
                m_FriendTurn = true;
                m_EnemyMove = true;
            }
        }

        // The camera advances every frame, even while units are mid-motion or blocked.
        CameraMove();

        // A queued player motion starts only after the current motion's frames have run out.
        if(GameMain.m_PlayerData.m_PlayerUnit.m_MotionReserve != 0 && GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame == 0) {
            UnitData clsUnit = GameMain.m_PlayerData.m_PlayerUnit;
            clsUnit.MotionSet(clsUnit.m_MotionReserve, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsUnit.m_clsPos), clsUnit.m_MotionRsvDst, clsUnit.m_RsvSkillId, clsUnit.m_MotionRsvFrm);
            clsUnit.m_MotionReserve = 0;
        }

        if(GameMain.m_PlayerData.m_PlayerUnit.m_MotionDiv != 0) {
            int nFloor = GameMain.m_AdvInf.m_nNowFloor;
            GameMain.m_PlayerData.m_PlayerUnit.Motion();
            // During attack and skill motions, the rest of the frame is skipped, so no other unit
            // moves until the player's action finishes.
            if(GameMain.m_PlayerData.m_PlayerUnit.m_MotionDiv == UnitData.C_MTN_ATTACK || GameMain.m_PlayerData.m_PlayerUnit.m_MotionDiv == UnitData.C_MTN_FRONT_SKILL || GameMain.m_PlayerData.m_PlayerUnit.m_MotionDiv == UnitData.C_MTN_NONTARGET_SKILL) {
                return;
            }

            // If the motion changed the floor number, processing stops for this frame.
            if(nFloor != GameMain.m_AdvInf.m_nNowFloor) {
                return;
            }

            // A queued move starts in the same frame the previous motion ends, so chained moves
            // play without a one-frame pause.
            if(GameMain.m_PlayerData.m_PlayerUnit.m_MotionReserve == UnitData.C_MTN_MOVE && GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame == 0) {
                UnitData clsUnit = GameMain.m_PlayerData.m_PlayerUnit;
                clsUnit.MotionSet(clsUnit.m_MotionReserve, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsUnit.m_clsPos), clsUnit.m_MotionRsvDst, clsUnit.m_RsvSkillId, clsUnit.m_MotionRsvFrm);
                clsUnit.m_MotionReserve = 0;
            }
        }

        // Friends being hit play their damage motion first. While any friend is in one, the rest
        // of the frame is skipped.
        arrayObject = m_AdventureData.m_NowMapData.m_FriendArray;
        for (int i = 0; i < arrayObject.Count; i++)
        {
            fData = ((FriendData)arrayObject[i]);
            if (fData.m_FriendUnit.m_MotionDiv == UnitData.C_MTN_DAMAGE)
            {
                bMotionRet = fData.m_FriendUnit.Motion();
                nDamageCount++;
            }
        }

        if(nDamageCount > 0) {
            return;
        }

        // AI runs once per friend turn, since m_FriendMove is cleared after the loop. Motion is
        // then advanced every frame, and a true result counts the friend as still moving.
        if(m_FriendTurn) {
            arrayObject = m_AdventureData.m_NowMapData.m_FriendArray;
            for(int i = 0 ; i < arrayObject.Count ; i++) {
                fData = ((FriendData)arrayObject[i]);
                if(m_FriendMove) {
                    fData.FriendAiProc();
                }
                bMotionRet = fData.m_FriendUnit.Motion();
                if(bMotionRet) {
                    nMotionCount++;
                }
            }
            m_FriendMove = false;

            // When nothing is animating, at most one friend's queued motion starts per frame,
            // because of the break. The return gives it a frame to play before anything else
            // proceeds.
            if(nMotionCount == 0 && GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame == 0) {
                for(int i = 0 ; i < arrayObject.Count ; i++) {
                    fData = ((FriendData)arrayObject[i]);
                    if(fData.m_FriendUnit.m_MotionReserve != 0 && fData.m_FriendUnit.m_MotionFrame == 0) {
                        UnitData clsUnit = fData.m_FriendUnit;
                        clsUnit.MotionSet(fData.m_FriendUnit.m_MotionReserve, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsUnit.m_clsPos), clsUnit.m_MotionRsvDst, clsUnit.m_RsvSkillId, clsUnit.m_MotionRsvFrm);
                        clsUnit.m_MotionReserve = 0;
                        nMotionCount++;
                        break;
                    }
                }
                if(nMotionCount != 0) {
                    return;
                }
            }

            // When all motion is finished and no projectile is in flight, the friend turn ends.
            // Turn-timed buffs are applied to each friend, and friends whose HP fell to zero or
            // below run DeathProc.
            if(nMotionCount == 0 && GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame == 0 && m_FlyingObject == null) {
                for(int i = 0 ; i < arrayObject.Count ; i++) {
                    fData = ((FriendData)arrayObject[i]);
                    nDiffHp = fData.m_FriendUnit.ExecuteBuff(BuffData.C_TMG_TURN);
                    if(fData.m_FriendUnit.m_clsRealStatus.m_nNowHp <= 0) {
                        fData.m_FriendUnit.DeathProc();
                    }
                }
                m_FriendTurn = false;

                // A second move reopens the friend phase for one more full AI pass before enemies
                // act.
                if(m_FriendSecondMove) {
                    m_FriendMove = true;
                    m_FriendTurn = true;
                    m_FriendSecondMove = false;
                    return;
                } else {
                    SetMiniMapColor();
                }
            }
        }

        // arrayObject still refers to the friend list here. This scan runs even outside the friend
        // phase. A friend with a queued motion starts it and reopens m_FriendTurn. Any queued,
        // attacking or skill-using friend makes the frame return early, which holds back the enemy
        // phase.
        nMotionCount = 0;
        for(int i = 0 ; i < arrayObject.Count ; i++) {
            if(((FriendData)arrayObject[i]).m_FriendUnit.m_MotionReserve != 0) {
                nMotionCount++;
                if(!m_FriendTurn) {
                    UnitData clsUnit = ((FriendData)arrayObject[i]).m_FriendUnit;
                    clsUnit.MotionSet(clsUnit.m_MotionReserve, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsUnit.m_clsPos), clsUnit.m_MotionRsvDst, clsUnit.m_RsvSkillId, clsUnit.m_MotionRsvFrm);
                    clsUnit.m_MotionReserve = 0;
                    m_FriendTurn = true;
                }
            } else if(((FriendData)arrayObject[i]).m_FriendUnit.m_MotionFrame != 0) {
                m_FriendTurn = true;
            }
            if(((FriendData)arrayObject[i]).m_FriendUnit.m_MotionDiv == UnitData.C_MTN_ATTACK || ((FriendData)arrayObject[i]).m_FriendUnit.m_MotionDiv == UnitData.C_MTN_FRONT_SKILL || ((FriendData)arrayObject[i]).m_FriendUnit.m_MotionDiv == UnitData.C_MTN_NONTARGET_SKILL) {
                nMotionCount++;
            }
        }

        if(nMotionCount != 0 ) {
            return;
        }

        // A projectile in flight pauses the enemy phase until its frames are used up.
        if(m_FlyingObject != null && m_FlyingObject.m_MotionFrame > 0) {
            m_FlyingObject.Motion();
            return;
        }

        // Enemies taking damage animate before any enemy acts. nItemCount counts those damage
        // motions, and any such motion returns early.
        arrayObject = m_AdventureData.m_NowMapData.m_EnemyArray;
        for (int i = 0; i < arrayObject.Count; i++)
        {
            eData = (EnemyData)((DungeonObject)arrayObject[i]).m_Value;
            if (eData.m_EnemeyUnit.m_MotionDiv == UnitData.C_MTN_DAMAGE)
            {
                bMotionRet = eData.m_EnemeyUnit.Motion();
                nItemCount++;
            }
        }
        if(nItemCount > 0) {
            return;
        }

        // The enemy phase mirrors the friend phase: AI once per turn, then Motion every frame
        // until all enemies are idle.
        if (m_EnemyTurn)
        {
            arrayObject = m_AdventureData.m_NowMapData.m_EnemyArray;
            for (int i = 0; i < arrayObject.Count; i++)
            {
                eData = (EnemyData)((DungeonObject)arrayObject[i]).m_Value;
                if (m_EnemyMove)
                {
                    eData.EnemyAiProc();
                }
                bMotionRet = eData.m_EnemeyUnit.Motion();
                if (bMotionRet)
                {
                    nMotionCount++;
                }
            }
            m_EnemyMove = false;

            // One queued enemy motion starts per frame, and only while the player, the other
            // enemies and the friend phase are all idle.
            if (nMotionCount == 0 && GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame == 0 && nItemCount == 0 && !m_FriendTurn)
            {
                for (int i = 0; i < arrayObject.Count; i++)
                {
                    eData = (EnemyData)((DungeonObject)arrayObject[i]).m_Value;
                    if (eData.m_EnemeyUnit.m_MotionReserve != 0 && eData.m_EnemeyUnit.m_MotionFrame == 0)
                    {
                        eData.m_EnemeyUnit.MotionSet(eData.m_EnemeyUnit.m_MotionReserve, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(eData.m_EnemeyUnit.m_clsPos), eData.m_EnemeyUnit.m_MotionRsvDst, eData.m_EnemeyUnit.m_RsvSkillId, eData.m_EnemeyUnit.m_MotionRsvFrm);
                        eData.m_EnemeyUnit.m_MotionReserve = 0;
                        nMotionCount++;
                        break;
                    }
                }
            }

            // The enemy turn ends only when no motion is running or queued, no projectile exists
            // and the friend phase is over. Then turn buffs apply to each enemy, dead enemies run
            // DeathProc, and the minimap is refreshed.
            if (nMotionCount == 0 && GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame == 0 && nItemCount == 0 && m_FlyingObject == null && !m_FriendTurn)
            {
                for (int i = 0; i < arrayObject.Count; i++)
                {
                    eData = (EnemyData)((DungeonObject)arrayObject[i]).m_Value;
                    nDiffHp = eData.m_EnemeyUnit.ExecuteBuff(BuffData.C_TMG_TURN);
                    if(eData.m_EnemeyUnit.m_clsRealStatus.m_nNowHp <= 0) {
                        eData.m_EnemeyUnit.DeathProc();
                    }
                }
                m_EnemyTurn = false;
                SetMiniMapColor();

                // If the player's status has C_TYP_IDATEN, the buff list is searched for a
                // division-13 buff with that exact name. When it is found, its m_nEnd is set to 1,
                // a message is logged, and the method returns. Otherwise a new buff with those
                // values is added to the player.
                if(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(Status.C_TYP_IDATEN)) {
                    for(int i = 0 ; i < GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_arrBuffer.Count ; i++) {
                        BuffData buffData = (BuffData)GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_arrBuffer[i];
                        if(buffData.m_nDiv == 13 && buffData.m_strName == "韋駄天") {
                            buffData.m_nEnd = 1;
                            GameMain.SetMessageLog(GameMain.m_PlayerData.m_PlayerUnit.m_strName + "は韋駄天の状態になった");
                            return;
                        }
                    }
                    GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_arrBuffer.Add(new BuffData("韋駄天", 13, new Status(), 1, 199, GameMain.m_PlayerData.m_PlayerUnit, false));
                }
            }
        }
    }

    /// <summary>
    /// A tween longer than one frame moves the container a fixed step each frame. It moves opposite
    /// to the camera in X, and with it in Y because rows grow downward. The last frame snaps to the
    /// exact cell offset from m_InitPosition. Example: (2,3) to (5,3) over 6 frames steps −25 in X
    /// five times (−125 in total), then snaps to 5 × 50 = 250 left of the start position.
    /// </summary>
    public void CameraMove()
    {
        float fDistanceX, fDistanceY;
        float fDiffX = 0, fDiffY = 0;

        if (m_CameraMovingFrame > 1)
        {
            fDistanceX = m_CameraMovingDst.pX - m_CameraMovingDep.pX;
            fDistanceY = m_CameraMovingDst.pY - m_CameraMovingDep.pY;
            if (fDistanceX != 0)
            {
                // Each step is the full pixel distance divided by the total frame count. Only five
                // of the six frames step, and the final snap makes up the difference.
                fDiffX = ((fDistanceX * 50) / m_CameraMovingNum) * -1;
            }
            if (fDistanceY != 0)
            {
                fDiffY = ((fDistanceY * 65) / m_CameraMovingNum);
            }
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x + fDiffX, this.gameObject.transform.localPosition.y + fDiffY);
            m_CameraMovingFrame--;
        }
        else
        {
            // Coordinates are compared rather than references. Once the container is on target,
            // this branch does nothing, and m_CameraMovingFrame stays at or below 1.
            if (m_NowCameraPos.pX != m_CameraMovingDst.pX || m_NowCameraPos.pY != m_CameraMovingDst.pY)
            {
                m_NowCameraPos = m_CameraMovingDst;
                fDiffX = 50 * m_NowCameraPos.pX * -1;
                fDiffY = 65 * m_NowCameraPos.pY;
                this.gameObject.transform.localPosition = new Vector3(m_InitPosition.x + fDiffX, m_InitPosition.y + fDiffY);
            }
        }
    }

    /// <summary>
    /// Records a move from the current camera cell. A frame count of 0 or 1 makes the next
    /// CameraMove snap directly to the destination.
    /// </summary>
    public void CameraMoveSet(Pos destination, int frame)
    {
        m_CameraMovingDep = m_NowCameraPos;
        m_CameraMovingDst = destination;
        m_CameraMovingFrame = frame;
        m_CameraMovingNum = frame;
    }

    /// <summary>
    /// Writes the cell numbers as tab-separated rows to a file under the persistent data path,
    /// overwriting any existing file. For example, row [0, −1, 2] is written as "0\t−1\t2".
    /// Substring(1) removes the leading tab, so a row with no cells would make it throw.
    /// </summary>
    public static void CrateMapdataFile(MapData.CellData[][] mapdata, string strFilePath)
    {
        StreamWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, strFilePath));
        StringBuilder strBuilder = new StringBuilder();
        StringBuilder rawStrBuilder = new StringBuilder();
        for (int y = 0; y < mapdata.Length; y++)
        {
            rawStrBuilder = new StringBuilder();
            for (int x = 0; x < mapdata[y].Length; x++)
            {
                rawStrBuilder.Append("\t" + mapdata[y][x].m_CellNo.ToString());
            }
            strBuilder.AppendLine(rawStrBuilder.ToString().Substring(1));
        }
        writer.Write(strBuilder.ToString());
        writer.Close();
    }

    /// <summary>
    /// Creates an object chip on the same 50×65 grid as map chips and parents it to the map
    /// container. The caller owns the returned object.
    /// </summary>
    public GameObject CreateObjectChip(Pos pos, Sprite spr)
    {
        GameObject temp = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/ObjectChip"));
        temp.GetComponent<Image>().sprite = spr;
        RectTransform rTransform = temp.GetComponent<RectTransform>();
        rTransform.localPosition = new Vector3(rTransform.localPosition.x + (50 * pos.pX), rTransform.localPosition.y - (65 * pos.pY));
        temp.transform.SetParent(this.gameObject.transform, false);

        return temp;
    }

    /// <summary>
    /// These return sibling indexes inside the container, assuming one child per chip, trap, item,
    /// the player and each enemy, in that order. Example: 200 chips, 3 traps, 4 items and 5 enemies
    /// give 206 here, 202 for traps, and 212 for all objects.
    /// </summary>
    public int GetItemMaxNum()
    {
        return m_MapChipNum + m_AdventureData.m_NowMapData.m_TrapArray.Count + m_AdventureData.m_NowMapData.m_ItemArray.Count - 1;
    }

    public int GetTrapMaxNum()
    {
        return m_MapChipNum + m_AdventureData.m_NowMapData.m_TrapArray.Count - 1;
    }

    public int GetObjectMaxNum()
    {
        return m_MapChipNum + m_AdventureData.m_NowMapData.m_TrapArray.Count + m_AdventureData.m_NowMapData.m_ItemArray.Count + 1 + m_AdventureData.m_NowMapData.m_EnemyArray.Count - 1;
    }

    /// <summary>
    /// Hidden cells (m_MapDisp false) are transparent. The exception is a trap whose id is 0 when
    /// the player has C_TYP_ARIADNE; it shows in the stairs colour. On visible cells, a unit's
    /// colour comes from its division. With no unit, an item uses the item colour. A trap with id 0
    /// then overrides either colour with the stairs colour. Note that clrItem holds the stairs
    /// colour and clrObject holds the item colour.
    /// </summary>
    public static Color GetMiniMapColor(Pos targetPos)
    {
        Color clrPlayer = m_MapPlayerColor;
        Color clrEnemy = m_MapEnemyColor;
        Color clrFriend = m_MapFriendColor;
        Color clrItem = m_MapStairsColor;
        Color clrObject = m_MapItemColor;
        Color clrFlor = m_MapFloorColor;

        clrPlayer.a = GameMain.m_OptionData.m_UI_Map.m_FrontAlpha;
        clrEnemy.a = GameMain.m_OptionData.m_UI_Map.m_FrontAlpha;
        clrFriend.a = GameMain.m_OptionData.m_UI_Map.m_FrontAlpha;
        clrItem.a = GameMain.m_OptionData.m_UI_Map.m_FrontAlpha;
        clrObject.a = GameMain.m_OptionData.m_UI_Map.m_FrontAlpha;
        clrFlor.a = GameMain.m_OptionData.m_UI_Map.m_FrontAlpha;

        MapData.CellData cellTarget = GameMain.m_AdvInf.m_NowMapData.GetCellData(targetPos);
        Color colorRet = clrFlor;
        TrapData trapData;

        if(cellTarget.m_MapDisp) {
            if(cellTarget.m_UnitData != null) {
                if(cellTarget.m_UnitData.m_nUnitDiv == UnitData.C_UNT_PLAYER) {
                    colorRet = clrPlayer;
                } else if(cellTarget.m_UnitData.m_nUnitDiv == UnitData.C_UNT_ENEMY) {
                    colorRet = clrEnemy;
                } else if(cellTarget.m_UnitData.m_nUnitDiv == UnitData.C_UNT_FRIEND) {
                    colorRet = clrFriend;
                }
            } else if(cellTarget.m_Item != null) {
                colorRet = clrObject;
            }

            if(cellTarget.m_Trap != null) {
                trapData = (TrapData)cellTarget.m_Trap.m_Value;
                if(trapData.m_TrapId == 0 && trapData.m_TrapId == 0) {
                    colorRet = clrItem;
                }
            }
        } else {
            colorRet = m_MapClearColor;
            if(cellTarget.m_Trap != null) {
                trapData = (TrapData)cellTarget.m_Trap.m_Value;
                if(trapData.m_TrapId == 0 && trapData.m_TrapId == 0 && GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(Status.C_TYP_ARIADNE)) {
                    colorRet = clrItem;
                }
            }
        }

        return colorRet;
    }

    /// <summary>
    /// Recolours every minimap square from the current cell state. Only room cells are touched,
    /// matching the cells that have squares.
    /// </summary>
    public void SetMiniMapColor()
    {
        MapData.CellData[][] mapdata = GameMain.m_AdvInf.m_NowMapData.m_MapData;
        MapData.CellData cell;

        for (int i = 0; i < mapdata.Length; i++)
        {
            for (int j = 0; j < mapdata[i].Length; j++)
            {
                cell = mapdata[i][j];
                if (cell.m_CellNo == MapData.C_CELL_ROOM)
                {
                    m_MiniMapChip[i][j].GetComponent<Image>().color = GetMiniMapColor(new Pos(j, i));
                }
            }
        }
    }

    /// <summary>
    /// Arms the next Update: turn bookkeeping runs once, and the enemy phase opens with its AI
    /// pending.
    /// </summary>
    public static void ChangeTurn()
    {
        m_EnemyTurn = true;
        m_EnemyMove = true;
        m_TurnChange = true;
    }

    /// <summary>
    /// Clears all three flags, so the pending turn change and enemy phase are dropped.
    /// </summary>
    public static void ChancelTurnChange()
    {
        m_EnemyTurn = false;
        m_EnemyMove = false;
        m_TurnChange = false;
    }

    /// <summary>
    /// Lists the player and the enemies (friends are not included) and sorts them by row. Each
    /// unit's object is then moved to the index returned by GetObjectMaxNum. A unit moved later
    /// lands after the one moved before it, so units lower on the map are drawn over those above.
    /// </summary>
    public void SortUnitDisp()
    {
        ArrayList arrayUnit = new ArrayList();
        UnitYComp unitYComp = new UnitYComp();

        arrayUnit.Add(GameMain.m_PlayerData.m_PlayerUnit);
        GameObject temp;
        for(int i = 0 ; i < m_AdventureData.m_NowMapData.m_EnemyArray.Count ; i++) {
            arrayUnit.Add(((EnemyData)((DungeonObject)m_AdventureData.m_NowMapData.m_EnemyArray[i]).m_Value).m_EnemeyUnit);
        }
        arrayUnit.Sort(unitYComp);
        for(int i = 0 ; i < arrayUnit.Count ; i++) {
            temp = m_AdventureData.m_NowMapData.GetCellUnitObject(((UnitData)arrayUnit[i]).m_clsPos);
            temp.transform.SetSiblingIndex(GetObjectMaxNum());
        }
    }
}
