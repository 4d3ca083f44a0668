/*
 * Describes a dungeon trap loaded from CSV rows and turns it into map chips and in-game effects.
 * Master entries live in GameMain.m_TrapMaster. GetTrapFromMaster hands out per-placement copies
 * made by Create, which CreateObject then registers in the current map's cell and trap list and
 * draws as a tinted chip that may be invisible. When a unit triggers a trap, TrapEffect applies a
 * buff, a skill, direct damage or a message panel according to m_TrapId. The static helpers
 * rebuild the display for the next floor, return to the base menu, or spawn enemies inside the
 * room that holds a unit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapData
{
    /// <summary>
    /// Column positions in a CSV row as read by the string[] constructor; column 3 is never read
    /// there.
    /// </summary>
    public const int C_DATA_COL_ID = 0;
    public const int C_DATA_COL_NAM = 1;
	public const int C_DATA_COL_DELETE	= 2;
	public const int C_DATA_COL_COMMENT	= 3;
    /// <summary>
    /// Trap kinds; the id also indexes m_TrapImage, selects the branch in TrapEffect and picks the
    /// tint in CreateObject.
    /// </summary>
    public const int C_TRAP_STAIRS = 0;		//階段 
    public const int C_TRAP_HASAMI = 1;		//挟み罠
    public const int C_TRAP_BOMB = 2;		//爆発罠
    public const int C_TRAP_CONFUSE = 3;	//混乱罠
    public const int C_TRAP_POISON = 4;		//毒罠
    public const int C_TRAP_PARALYZE = 5;	//麻痺罠
    public const int C_TRAP_FALL = 6;		//落し穴罠
    public const int C_TRAP_MONSTER = 7;	//モンスターハウス罠
    public const int C_TRAP_WARP = 8;		//ワープゾーン
    public const int C_TRAP_RETURN = 9;		//帰還の罠
    public const int C_TRAP_EQP_DROP = 10;  //装備外し罠
    public const int C_TRAP_BAG_DROP = 11;  //転び罠
    public const int C_TRAP_EDGE = 12;	    //刃の罠
    public const int C_TRAP_WIND = 13;	    //吹き飛ばし罠
    public const int C_TRAP_CONTINUE = 14;	//コンティニュー

    /// <summary>
    /// Skill ids used by trap effects: the bomb, equip and bag values index GameMain.m_SkillMaster
    /// directly, while edge and wind go through SkillData.GetSkillFromMaster.
    /// </summary>
    public const int C_SKILL_NO_BOMB = 216; 	//爆発罠
    public const int C_SKILL_NO_EQUIPE = 223;	//装備外し罠
    public const int C_SKILL_NO_BAG = 224;	//転び罠
    public const int C_SKILL_NO_EDGE = 235;		//刃の罠
    public const int C_SKILL_NO_WIND = 236;	//吹き飛ばし罠
	
	public int			m_TrapId;				// Main数値
	public string		m_TrapName;				// 名称
	public int			m_DeleteExists;			// 未使用
	/// <summary>
	/// Whether the chip is drawn without the search status; Create sets it true only for stairs.
	/// </summary>
	public bool			m_DispFlg;				// 表示フラグ
    public bool         m_EnemyHit;             // 敵があたるか

    /// <summary>
    /// -1 means unset: the bomb clamps it to 0 damage, the edge trap swaps in 10 and stores it, and
    /// the wind trap passes it through unchanged.
    /// </summary>
    public int          m_value;                // 罠効果の値

    /// <summary>
    /// Shared sprites indexed by m_TrapId, so there must be an entry for every id that is placed,
    /// including C_TRAP_RETURN after a stairs conversion.
    /// </summary>
    public static Sprite[]	m_TrapImage;

	// デフォルトコンストラクタ
	public TrapData()
	{
		m_TrapId 			= 0;
		m_TrapName			= string.Empty;
		m_DeleteExists		= 0;
        m_DispFlg           = false;
        // -1 marks the effect value as unset; see m_value.
        m_value             = -1;
	}

	// CSVから読み込むので、受け取る形を作っておく
	public TrapData(string[] strData)
	{
		// int.Parse throws on a non-numeric id or delete column, so a malformed row stops loading;
		// m_DispFlg and m_EnemyHit keep their default false.
		m_TrapId	 	= int.Parse(strData[C_DATA_COL_ID]);
		m_TrapName	 	= strData[C_DATA_COL_NAM];
		m_DeleteExists  = int.Parse(strData[C_DATA_COL_DELETE]);
        m_value = -1;
	}

	/// <summary>
	/// Builds the per-placement copy handed out by GetTrapFromMaster. Only the id, name and delete
	/// value are carried over, so m_value starts at -1 from the parameterless constructor, and
	/// later changes to a placed trap leave the master entry untouched.
	/// </summary>
	public TrapData Create()
	{
		TrapData	clsCopy	= new TrapData();
			
		clsCopy.m_TrapId			= m_TrapId;
		clsCopy.m_TrapName		= m_TrapName;
		clsCopy.m_DeleteExists	= m_DeleteExists;

        //デフォルト階段以外は不可視
        if (m_TrapId != C_TRAP_STAIRS)
        {
            clsCopy.m_DispFlg = false;
        }
        else
        {
            clsCopy.m_DispFlg = true;
        }

        return clsCopy;
	}

    //罠の効果
    public int TrapEffect(UnitData ud)
    {
        GameObject obj;

        float magnify = 1.0f;
        int addDiv = 0;

        // Scaling for enemies: when an enemy triggers the trap and the player's real status passes
        // CheckTypeList(34), damage is multiplied by 1.5 and buff turns gain 5; for example,
        // confuse then lasts 10 turns instead of 5.
        if (ud.m_nUnitDiv == UnitData.C_UNT_ENEMY && GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(34) )
        {
            //地雷魔なら敵は上昇する
            magnify = 1.5f;
            addDiv = 5;
        }

        // Ids without a case, such as C_TRAP_WARP, do nothing here and only return the id.
        switch (m_TrapId)
        {
            case C_TRAP_STAIRS:
                // Stairs only show a prompt panel under MessageCanvas and freeze key input; no
                // floor change happens in this method.
                obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/StairsMessage"));
                obj.name = "StairsMessage";
                GameMain.m_MessageObject.SetActive(true);
                obj.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
                GameButton.m_KeyStopFlg = true;
                break;

            //挟み罠：BUFF 攻撃ダウン 残10
            case C_TRAP_HASAMI:
                // Buff length is 10 plus addDiv turns; the trailing number is passed to SetBuff as
                // is.
                ud.SetBuff(m_TrapName, BuffData.C_DIV_NOTMOVE, null, (10+addDiv), 193);
                break;

            //爆発罠：回避＋即ダメージ＋経験値＋満腹
            case C_TRAP_BOMB:
                // m_nExtraValue is set on the result of Clone() rather than on the m_SkillMaster
                // entry.
                SkillData sd = ((SkillData)GameMain.m_SkillMaster[C_SKILL_NO_BOMB]).Clone();
                
                // Worked values: an unset m_value of -1 gives ceil(-1.0) = -1, which is clamped to
                // 0; an m_value of 7 on a scaled enemy gives ceil(10.5) = 11.
                int nBomb = Mathf.CeilToInt(m_value * magnify);
                if (nBomb < 0)
                {
                    nBomb = 0;
                }
                sd.m_nExtraValue = nBomb;
                sd.ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, ud, null);
                break;

            //混乱罠：BUFF 混乱 残5
            case C_TRAP_CONFUSE:
                ud.SetBuff(m_TrapName, BuffData.C_DIV_CONFUSE, null, (5+addDiv), 143);
                break;

            //毒罠：BUFF 防御ダウン 残10
            case C_TRAP_POISON:
                ud.SetBuff(m_TrapName, BuffData.C_DIV_POISON, null, (10 + addDiv), 147);
                break;

            //麻痺罠：BUFF 麻痺 残5
            case C_TRAP_PARALYZE:
                ud.SetBuff(m_TrapName, BuffData.C_DIV_PARALYZE, null, (5+addDiv), 141);
                break;

            //落し穴罠：フロア移動
            case C_TRAP_FALL:
                GameMain.SetMessageLog("落とし穴の罠が発動した");
                // Same prompt pattern as stairs, using the FallMessage prefab.
                obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/FallMessage"));
                obj.name = "FallMessage";
                GameMain.m_MessageObject.SetActive(true);
                obj.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
                GameButton.m_KeyStopFlg = true;
                break;

            //モンスターハウス罠：敵を召喚
            case C_TRAP_MONSTER:
                GameMain.SetMessageLog("モンスター召喚の罠が発動した");
                // Spawning depends on whether ud stands inside a room; see CreateEnemys.
                CreateEnemys(ud);
                break;

            //帰還の罠
            case C_TRAP_RETURN:
                // Same prompt pattern, using the ReturnMessage prefab.
                obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/ReturnMessage"));
                obj.name = "ReturnMessage";
                GameMain.m_MessageObject.SetActive(true);
                obj.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
                GameButton.m_KeyStopFlg = true;
                break;

            //装備外し罠
            //スキルを使用して、装備を強制外し後、プレイヤーに付加して終了
            case C_TRAP_EQP_DROP:
                // Equipment removal and bag drop always target the player unit, whichever unit ud
                // is.
                GameMain.SetMessageLog("装備外しの罠が発動した");
                ((SkillData)GameMain.m_SkillMaster[C_SKILL_NO_EQUIPE]).ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, GameMain.m_PlayerData.m_PlayerUnit, null);
                break;

            //転び罠
            case C_TRAP_BAG_DROP:
                GameMain.SetMessageLog("転び罠が発動した");
                ((SkillData)GameMain.m_SkillMaster[C_SKILL_NO_BAG]).ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, GameMain.m_PlayerData.m_PlayerUnit, null);
                break;

             //刃の罠
            case C_TRAP_EDGE:
                GameMain.SetMessageLog("刃の罠が発動した");
                SkillData sdEdge = SkillData.GetSkillFromMaster(C_SKILL_NO_EDGE);
                // An unset value becomes 10 and is written back to this trap, so later triggers
                // also use 10; with enemy scaling that gives ceil(15.0) = 15 damage.
                if (m_value == -1)
                {
                    m_value = 10;
                }

                int nEdge = Mathf.CeilToInt(m_value * magnify);

                // HP is reduced directly rather than through the skill, and it can go below zero
                // before the death check.
                ud.m_clsRealStatus.m_nNowHp = ud.m_clsRealStatus.m_nNowHp - nEdge;

                GameMain.SetMessageLog(ud.m_strName + "は" + nEdge + "のダメージを受けた");
                // The damage amount is also queued in m_DamageArray next to the log message.
                ud.m_DamageArray.Add(nEdge);

                // The cell's m_UnitObject is the chip that plays the damage motion.
                MapData.CellData celldataEdge = GameMain.m_AdvInf.m_NowMapData.GetCellData(ud.m_clsPos);
                if (ud.m_nUnitDiv == UnitData.C_UNT_PLAYER)
                {
                    ud.MotionSet(UnitData.C_MTN_DAMAGE, celldataEdge.m_UnitObject, null, -1, UnitData.m_DamageFrame, true);
                }
                else
                {
                    ud.MotionSet(UnitData.C_MTN_DAMAGE, celldataEdge.m_UnitObject, null, -1, UnitData.m_DamageFrame, true);
                }
                // Death is checked straight after the damage; the edge skill below runs afterwards
                // in either case.
                if (ud.m_clsRealStatus.m_nNowHp <= 0)
                {
					ud.DeathProc();
                }

                sdEdge.ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, ud, null);
                break;

            //吹き飛ばし罠
            case C_TRAP_WIND:
                GameMain.SetMessageLog("吹き飛ばし罠が発動した");

                SkillData sdWind = SkillData.GetSkillFromMaster(C_SKILL_NO_WIND);
                // m_value is passed unscaled, so magnify does not apply to wind, and an unset -1
                // reaches the skill as is.
                sdWind.m_nExtraValue = m_value;
                sdWind.ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, ud, null);
                break;

            //コンテニュー罠
             case C_TRAP_CONTINUE:
                // Same prompt pattern, using the ContinueMessage prefab.
                obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/ContinueMessage"));
                obj.name = "ContinueMessage";
                GameMain.m_MessageObject.SetActive(true);
                obj.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
                GameButton.m_KeyStopFlg = true;
                break;

        }

        // The id is returned whether or not a branch ran.
        return m_TrapId;
    }



    /// <summary>
    /// 指定位置に、指定IndexのTrapを生成します
    /// </summary>
    public void CreateObject(Pos pos)
    {
        // Registers this trap on the current map at pos and draws its chip. A new DungeonObject
        // wrapping this instance goes into both m_TrapArray and the cell, so later changes to this
        // TrapData, such as the stairs conversion, are seen through both.
        GameObject obj;
        MapData.CellData celldata = GameMain.m_AdvInf.m_NowMapData.GetCellData(pos);

        //罠データ作成
        DungeonObject dgnObject = new DungeonObject();
        dgnObject = new DungeonObject();
        dgnObject.m_Value = this;
        dgnObject.m_ObjectDiv = DungeonObject.C_OBJ_DIV_TRAP;
        dgnObject.m_Pos = pos;
        GameMain.m_AdvInf.m_NowMapData.m_TrapArray.Add(dgnObject);

        //最終階は階段を帰還の罠にする
        int floornum = -1;
        // If m_strFloor is not an integer, TryParse leaves floornum at 0. Otherwise stairs become
        // a return trap on the floor whose number equals it: with "30" and m_nNowFloor 30 they
        // convert, while floor 29 keeps its stairs.
        int.TryParse(GameMain.m_AdvInf.m_NowDungeonData.m_strFloor, out floornum);

        if (((TrapData)dgnObject.m_Value).m_TrapId == C_TRAP_STAIRS && GameMain.m_AdvInf.m_nNowFloor == floornum)
        {
            ((TrapData)dgnObject.m_Value).m_TrapId = C_TRAP_RETURN;
        }
        //罠を生成
        obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/ObjectChip"));
        // The sprite is chosen after the conversion, so converted stairs show the return image.
        obj.GetComponent<Image>().sprite = m_TrapImage[((TrapData)dgnObject.m_Value).m_TrapId];
        RectTransform transform = obj.GetComponent<RectTransform>();
        // Cells are 50 by 65 units with y growing downward: pos (3,2) shifts the prefab's position
        // by +150 on x and -130 on y.
        transform.localPosition = new Vector3(transform.localPosition.x + 50 * dgnObject.m_Pos.pX, transform.localPosition.y - 65 * dgnObject.m_Pos.pY);
        // worldPositionStays false keeps the local offset computed above under the new parent.
        obj.transform.SetParent(GameMain.m_GameDispObject.transform, false);

        //マップデータへ追加
        celldata.m_TrapObject = obj;
        celldata.m_Trap = dgnObject;

        //表示フラグがない場合は、見えないようにしておく
        Image chip = obj.GetComponent<Image>();

        // With the search status, every trap is marked visible and keeps the prefab's alpha;
        // without it, traps whose m_DispFlg is false get alpha 0.
        if (!(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(Status.C_TYP_SERCH)))
        {
            if (((TrapData)dgnObject.m_Value).m_DispFlg == false)
            {
                chip.color = new Color(1.0f, 1.0f, 1.0f, 0f);
            }
        }
        else
        {
            ((TrapData)dgnObject.m_Value).m_DispFlg = true;
        }

        //罠の種類に応じて色をつける
        switch (((TrapData)dgnObject.m_Value).m_TrapId)
        {
            // Each tint keeps the current alpha, so a hidden trap stays hidden after tinting.
            case TrapData.C_TRAP_POISON:
                chip.color = new Color(0.0f, 1.0f, 0.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_PARALYZE:
                chip.color = new Color(1.0f, 1.0f, 0.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_CONFUSE:
                chip.color = new Color(1.0f, 0.5f, 1.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_WARP:
                chip.color = new Color(0.0f, 0.5f, 1.0f, chip.color.a);
                break;
        }

        // The sibling index sets draw order among the display's children, and later siblings draw
        // over earlier ones.
        obj.transform.SetSiblingIndex(GameMain.m_GameDispObject.GetComponent<GameDisp>().GetItemMaxNum());
    }

    /// <summary>
    /// 指定位置に、指定IndexのTrapを生成します
    /// </summary>
    public void CreateObject(DungeonObject dgnObject)
    {
        // Draws a trap record that already exists: nothing is added to m_TrapArray, and the
        // TrapData stored in dgnObject is read and converted.
        GameObject obj;
        MapData.CellData celldata = GameMain.m_AdvInf.m_NowMapData.GetCellData(dgnObject.m_Pos);

        //最終階は階段を帰還の罠にする
        int floornum = -1;
        // Same last-floor stairs conversion as the Pos overload.
        int.TryParse(GameMain.m_AdvInf.m_NowDungeonData.m_strFloor, out floornum);

        if (((TrapData)dgnObject.m_Value).m_TrapId == C_TRAP_STAIRS && GameMain.m_AdvInf.m_nNowFloor == floornum)
        {
            ((TrapData)dgnObject.m_Value).m_TrapId = C_TRAP_RETURN;
        }
        //罠を生成
        obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/ObjectChip"));
        obj.GetComponent<Image>().sprite = m_TrapImage[((TrapData)dgnObject.m_Value).m_TrapId];
        RectTransform transform = obj.GetComponent<RectTransform>();
        transform.localPosition = new Vector3(transform.localPosition.x + 50 * dgnObject.m_Pos.pX, transform.localPosition.y - 65 * dgnObject.m_Pos.pY);
        obj.transform.SetParent(GameMain.m_GameDispObject.transform, false);

        //マップデータへ追加
        celldata.m_TrapObject = obj;
        celldata.m_Trap = dgnObject;

        //表示フラグがない場合は、見えないようにしておく
        Image chip = obj.GetComponent<Image>();

        if (!(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(Status.C_TYP_SERCH)))
        {
            if (((TrapData)dgnObject.m_Value).m_DispFlg == false)
            {
                chip.color = new Color(1.0f, 1.0f, 1.0f, 0f);
            }
        }
        else
        {
            ((TrapData)dgnObject.m_Value).m_DispFlg = true;
        }

        //罠の種類に応じて色をつける
        Color colFloor;
        // A default Color is all zero, so a floor chip id outside 0–4 gives the fall trap a black
        // tint.
        colFloor = new Color();
        switch (((TrapData)dgnObject.m_Value).m_TrapId)
        {
            case TrapData.C_TRAP_POISON:
                chip.color = new Color(0.0f, 1.0f, 0.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_PARALYZE:
                chip.color = new Color(1.0f, 1.0f, 0.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_CONFUSE:
                chip.color = new Color(1.0f, 0.5f, 1.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_WARP:
                chip.color = new Color(0.0f, 0.5f, 1.0f, chip.color.a);
                break;
            case TrapData.C_TRAP_FALL:
                // The fall trap takes the current floor's base colour from GameDisp by m_ChipId
                // and keeps the chip's alpha.
                switch (GameMain.m_AdvInf.m_NowDungeonData.GetFloorInf(GameMain.m_AdvInf.m_nNowFloor).m_ChipId)
                {
                    //通常、火、氷、砂、闇
                    case 0:
                        colFloor = GameDisp.m_DgnNormalColor;
                        break;
                    case 1:
                        colFloor = GameDisp.m_DgnFireColor;
                        break;
                    case 2:
                        colFloor = GameDisp.m_DgnIceColor;
                        break;
                    case 3:
                        colFloor = GameDisp.m_DgnSandColor;
                        break;
                    case 4:
                        colFloor = GameDisp.m_DgnDarkColor;
                        break;
                }
                chip.color = new Color(colFloor.r, colFloor.g, colFloor.b, chip.color.a);
                break;
            case TrapData.C_TRAP_CONTINUE:
                // The continue trap is forced fully opaque, overriding the hidden alpha set above.
                chip.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                m_DispFlg = true;
                break;
        }

        // Draw order here comes from GetTrapMaxNum.
        obj.transform.SetSiblingIndex(GameMain.m_GameDispObject.GetComponent<GameDisp>().GetTrapMaxNum());
    }


    /// <summary>
    /// 下Floorへ移動します
    /// </summary>
    static public void MoveFloor()
    {
        // Motion state of the player and of every enemy is cleared first, so no pending move
        // carries into the rebuilt floor.
        GameMain.m_PlayerData.m_PlayerUnit.m_MotionDep = null;
        GameMain.m_PlayerData.m_PlayerUnit.m_MotionDst = null;
        GameMain.m_PlayerData.m_PlayerUnit.m_MotionNum = 0;
        GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame = 0;
        GameMain.m_PlayerData.m_PlayerUnit.m_MotionDiv = 0;

        for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; i++)
        {
            UnitData ud = ((EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[i]).m_Value).m_EnemeyUnit;

            ud.m_MotionDep = null;
            ud.m_MotionDst = null;
            ud.m_MotionNum = 0;
            ud.m_MotionFrame = 0;
            ud.m_MotionDiv = 0;
        }

        // Input stays blocked until the new display panel is in place at the end.
        GameButton.m_KeyStopFlg = true;

        FriendData fd;
        ArrayList tempFriend = new ArrayList();
        //フレンド追加
        for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; i++)
        {
            fd = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[i];
            // Only friends with m_ExpAddFlg 1 go on to the next floor, and their buff lists are
            // emptied, as the player's is below.
            if (fd.m_ExpAddFlg == 1)
            {
                tempFriend.Add(fd);
                fd.m_FriendUnit.m_clsRealStatus.m_arrBuffer = new ArrayList();
            }
        }

        GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_arrBuffer = new ArrayList();

        // m_Ticks and m_FriendArray are set before TempSave so the save contains them; rnd is then
        // seeded with the same tick value, cast to int, before CreateFloor builds the new map.
        GameMain.m_AdvInf.m_Ticks = System.DateTime.Now.Ticks;
        GameMain.m_AdvInf.m_FriendArray = tempFriend;
        SaveClass.TempSave(GameMain.m_AdvInf);
        GameMain.rnd = new System.Random((int)GameMain.m_AdvInf.m_Ticks);
        GameMain.m_AdvInf.CreateFloor();
        // The minimap is reached through the old display, so it is destroyed before that display
        // is replaced.
        Object.Destroy(GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MiniMapPanel);

        // The old panel is found by name: on floor 12 this destroys "GameDispPanel_0011", and on
        // floor 1 it targets "GameDispPanel_0050" instead.
        if (GameMain.m_AdvInf.m_nNowFloor != 1)
        {
            Object.Destroy(GameObject.Find("GameDispPanel_" + (GameMain.m_AdvInf.m_nNowFloor - 1).ToString("0000")));
        }
        else
        {
            Object.Destroy(GameObject.Find("GameDispPanel_0050"));
        }

        //画面生成
        GameObject objGameDisp;
        objGameDisp = (GameObject)Object.Instantiate(Resources.Load("Prefab/GameDispPanel"));
        // The panel is named with the four-digit floor number so the next MoveFloor can find and
        // destroy it.
        objGameDisp.name = "GameDispPanel_" + GameMain.m_AdvInf.m_nNowFloor.ToString("0000");
        objGameDisp.transform.SetParent(GameObject.Find("GameMaskPanel").transform, false);
        GameMain.m_GameDispObject = objGameDisp;
        GameDisp.ChancelTurnChange();
        // Input is released only after the new display exists.
        GameButton.m_KeyStopFlg = false;
        GameMain.PlaySe("stairs");
    }

    /// <summary>
    /// 拠点へ戻ります
    /// </summary>
    static public void ReturnBase()
    {
        Application.targetFrameRate = 30;

        UnitData.m_MoveFrame = 8;

        //インスペクターをオフ
        GameObject.Find("ControlPanel/Panel/Panel/Toggle").GetComponent<Toggle>().isOn = false;

        // The minimap is fetched through the game display's GameDisp, so it must be destroyed
        // before m_GameDispObject is destroyed and set to null below.
        Object.Destroy(GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MiniMapPanel);

        //生成物を削除
        Object.Destroy(GameMain.m_GameDispObject);

        //リザルト画面表示
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Prefab/ResultPanel"));
        obj.name = "ResultPanel";
        obj.transform.SetParent(GameMain.m_ResultPanel.transform, false);

        //BaseMenu表示
        GameMain.m_objMenuBase.SetActive(true);
        GameMain.m_gameMode = 0;
        GameMain.m_GameCanvas.SetActive(false);
        // Cleared so that later null checks, such as the one in UISettingMessage.Execute, see no
        // game display.
        GameMain.m_GameDispObject = null;
        GameMain.m_ControlCanvas.SetActive(false);
        GameMain.m_MapCanvas.SetActive(false);
        GameMain.SetReturnButton(false);
        //全部消したい
        for (int i = 0; i < GameMain.m_MenuArray.Length; i++)
        {
            // Every panel in m_MenuArray is deactivated, while the base menu and the result panel
            // stay shown.
            GameMain.m_MenuArray[i].SetActive(false);
        }
        GameMain.PlaySe("stairs");
    }

    /// <summary>
    /// 指定UnitDataの位置から、部屋外なら多めの、部屋内なら少なめの数、敵を生成します
    /// </summary>
    static public void CreateEnemys(UnitData ud)
    {
        MapData.DungeonRect parentRect = null;

		// A map without room rectangles cannot spawn enemies; the same message is logged as for a
		// unit outside every room.
		if( GameMain.m_AdvInf.m_NowMapData.m_arrRect == null )
		{
			GameMain.SetMessageLog("ここでは敵は集まらない");
			return;
		}
        for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_arrRect.Count; i++)
        {
            // The first rectangle whose room contains the unit's position is used.
            if (((MapData.DungeonRect)GameMain.m_AdvInf.m_NowMapData.m_arrRect[i]).room.UnitInCheck(ud.m_clsPos))
            {
                parentRect = ((MapData.DungeonRect)GameMain.m_AdvInf.m_NowMapData.m_arrRect[i]).room;
                break;
            }
        }

        if (parentRect != null)
        {
            MapData mapdata = GameMain.m_AdvInf.m_NowMapData;
            ArrayList monsterparam = new ArrayList();
            // Candidates come from CreatePopRate over the dungeon's object table, then
            // CreateDungeonObject places them within the room bounds; the value 5 is passed
            // through to it.
            monsterparam = mapdata.CreatePopRate(GameMain.m_AdvInf.m_NowDungeonData.m_DungeonObject, 0);
            ArrayList enemys = mapdata.CreateDungeonObject(monsterparam, 5, parentRect.pX, parentRect.pY, parentRect.width, parentRect.height);

            for (int i = 0; i < enemys.Count; i++)
            {
                // Names combine the current enemy count with i, and the count grows as each enemy
                // is added: with 3 enemies already present, i=0 gives "ObjectEnemy_Add03" and i=1
                // gives "ObjectEnemy_Add05".
                DungeonObject enemy = (DungeonObject)enemys[i];

                // Candidates that land on an occupied cell are skipped and never added to
                // m_EnemyArray.
                if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(enemy.m_Pos) != null)
                {
                    continue;
                }

                ((EnemyData)enemy.m_Value).m_EnemeyUnit.m_clsPos = enemy.m_Pos;
                ((EnemyData)enemy.m_Value).CreateObject("ObjectEnemy_Add" + (GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count + i).ToString("00"), ((EnemyData)enemy.m_Value).m_Color, new Vector2(50f, 65f));

                Pos pos;

                pos = ((EnemyData)enemy.m_Value).m_EnemeyUnit.m_clsPos;
                // The cell's m_Enemy is set before the level-up, which reads m_UnitData from that
                // same cell.
                GameMain.m_AdvInf.m_NowMapData.m_MapData[pos.pY][pos.pX].m_Enemy = enemy;

                // The level-up uses the current floor's m_LevelUp value.
                UnitData.EnemyLevelUpProc(GameMain.m_AdvInf.m_NowMapData.m_MapData[pos.pY][pos.pX].m_UnitData, null, GameMain.m_AdvInf.m_NowDungeonData.GetFloorInf(GameMain.m_AdvInf.m_nNowFloor).m_LevelUp);

                //敵データ配置
                mapdata.m_EnemyArray.Add(enemys[i]);
            }
			// Logged after the loop, even when every candidate was skipped.
			GameMain.SetMessageLog("室内にモンスターが発生した！");
        }
		else
		{
			GameMain.SetMessageLog("ここでは敵は集まらない");
			return;
		}
    }

		/// <summary>
		/// 指定したIDの罠を取得
		/// </summary>
		/// <returns>The trap.</returns>
		public static TrapData GetTrapFromMaster( int index )
		{
			// Linear search of m_TrapMaster by m_TrapId; the first match is returned as a fresh
			// Create() copy, and an unknown id returns null.
			for( int i=0; i<GameMain.m_TrapMaster.Count; i++ )
			{
				TrapData	trapdata = (TrapData)GameMain.m_TrapMaster[i];

				if( trapdata.m_TrapId == index )
				{
					return trapdata.Create();
				}
			}

			return null;
		}
}
