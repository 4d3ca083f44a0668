/*
 * Defines a status effect attached to one unit. The constructor records its kind, remaining count
 * and icon, derives its firing timing from the kind, and makes sure the unit's map object has a
 * BuffPanel child that animates icons. Callers pass the current event to ExecuteBuff, which checks
 * it against the buff's stored timing and forwards matches to Execute. Execute applies the effect,
 * usually decrements m_nEnd and returns a flag. Delete later sweeps a unit's buff list, removing
 * each buff whose count reached zero and recomputing the unit's status.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]

// バフデータのクラス
public class BuffData
{
	/// <summary>
	/// Kind codes stored in m_nDiv; the constructor maps them to m_nTiming and Execute switches on
	/// them to pick the effect.
	/// </summary>
	public const int	C_DIV_NORMAL		= 0;		// 通常
	public const int	C_DIV_POISON		= 1;		// 毒
	public const int	C_DIV_PARALYZE		= 2;		// 麻痺
	public const int	C_DIV_CONFUSE		= 3;		// 混乱
	public const int	C_DIV_NOTMOVE		= 4;		// 移動不可
	public const int	C_DIV_UPTURN_ADD	= 5;		// ターン開始時に攻撃力が加算
	public const int	C_DIV_DOWNTURN_ADD	= 6;		// ターン開始時に防御力が加算
	public const int	C_DIV_UPCNT_ADD		= 7;		// 攻撃時に攻撃力加算
	public const int	C_DIV_DOWNCNT_ADD	= 8;		// 防御時に防御力加算
	public const int	C_DIV_BARRIER		= 9;		// 被攻撃時に支配時間減少か攻撃力防御力加算出来なくなる
	public const int	C_DIV_STUN			= 10;		// 支配時間減少
	public const int	C_DIV_UPTURN_MLP	= 11;		// ターン開始時に攻撃力が乗算
	public const int	C_DIV_DOWNTURN_MLP	= 12;		// ターン開始時に防御力が乗算
	public const int	C_DIV_MOVE_BUFF		= 13;		// 相手の移動範囲を減らす
	public const int	C_DIV_DOUBLE_DAMAGE	= 14;		// 入力ダメージにダメージ増加率
	public const int	C_DIV_REMOVE		= 15;		// 相手に状態異常をつける、解除する
	public const int	C_DIV_REGENE			= 16;		// リジェネ
	public const int	C_DIV_ROCKON			= 17;		// ロックオン
	public const int	C_DIV_STONE			= 18;		// 石化
	public const int	C_DIV_DAINSLEIF		= 19;		// ダインスレイフ
	public const int	C_DIV_TYRFING		= 20;		// ティルヴィング
	public const int	C_DIV_BUFF_BARRIER	= 21;		// 次被ダメをなくす
	public const int	C_DIV_PET_CONNECT	= 22;		// ペットと魂の契り
	public const int	C_DIV_CARDUSE		= 23;		// カードを使用不可にする
	public const int	C_DIV_SMORK			= 24;		// 使用した際に周囲5マスに煙幕
	/// <summary>
	/// Item-facing subset of kind codes: POISON and FOOD reuse the kind values 1 and 5, while
	/// ALL_CLR is 99, outside every kind code above.
	/// </summary>
	public enum C_BUF_DIV { POISON = C_DIV_POISON, FOOD = C_DIV_UPTURN_ADD, ALL_CLR = 99 }	// アイテム用のバフ区分(ALL_CLR:全解除)
	
	/// <summary>
	/// Event timings; m_nTiming holds the one a buff is tied to, and ExecuteBuff receives the one
	/// happening now. A buff can answer several events, e.g. a CONNECT-timed buff runs on TURN,
	/// DAMAGE, CONNECT and DEATH.
	/// </summary>
	public const int	C_TMG_NONE	= 0;	// タイミングなし
	public const int	C_TMG_ACTIVE	= 1;	// ターン開始時
	public const int	C_TMG_MOVE	= 2;	// 移動直前
	public const int	C_TMG_TURN	= 3;	// 移動後(力低下)
	public const int	C_TMG_DAMAGE	= 4;	// ダメージ判定直前(奮起無効化)
	public const int	C_TMG_MOVE_BUFF	= 5;	//相手の移動制限値決め
	public const int	C_TMG_DOUBLE_DAMAGE	= 6;	//受けたダメージに倍率かける
	public const int	C_TMG_REMOVE	= 7;	//ターン開始時
	public const int	C_TMG_DAINSLEIF	= 8;	// ダインスレイフ
	public const int	C_TMG_KILL	= 9;	// 倒した相手、味方問わず
	public const int	C_TMG_TYRFING	= 10;	// ティルヴィング
	public const int	C_TMG_ATTACK	= 11;	// 攻撃直後
	public const int	C_TMG_BUFF_SET	= 12;	// 状態異常付与時
	public const int	C_TMG_CONNECT	= 13;	// ペットが受けるダメージ、移動の処理
	public const int	C_TMG_DEATH		= 14;	// 死亡時
	public const int	C_TMG_SHOT		= 15;	// 射程スキル使用時
	
	public	string	m_strName;		// バフ名
	public	int		m_nDiv;			// バフの種類
	public	Status	m_clsStatus;	// 状態値
	/// <summary>
	/// Remaining activations; Delete removes the buff only when this is exactly zero.
	/// </summary>
	public	int		m_nEnd;			// 残り回数
	/// <summary>
	/// Set in the constructor from m_nDiv; kinds missing from its switch, such as C_DIV_NORMAL,
	/// keep 0 (C_TMG_NONE), which no inner case of ExecuteBuff matches, so they never execute.
	/// </summary>
	public	int		m_nTiming;		// どのタイミングで発動するか
	public	int		m_nImageIndex;	// 画像index
	public	UnitData	m_Unit;		// ユニットデータ
	
	[System.NonSerialized()] public	static int[]	m_nDefault;	// 初期バフ設定値
	
	/// <summary>
	/// Units linked through a PET_CONNECT buff; Execute casts each entry to UnitData and passes
	/// damage or link termination on to it.
	/// </summary>
	public ArrayList	m_ConnectUnitArray;		// ペットと魂の契りを結ぶユニットのデータ配列
	
	// バフの生成
	public BuffData(string strName, int nDiv, Status status, int end, int nImageIndex, UnitData unit, bool msgDisp)
	{
		m_strName		= strName;
		m_nDiv			= nDiv;
		m_clsStatus		= status;
		m_nEnd			= end;
		m_nImageIndex	= nImageIndex;
		m_Unit			= unit;
		m_ConnectUnitArray	= new ArrayList();
		
		// Several kinds share a timing: paralysis, confusion, stun, the attack/defence counters
		// and smoke fire at turn activation, while poison, regen, stone, card lock and the
		// per-turn stat kinds fire after movement.
		switch(nDiv)
		{
			case C_DIV_PARALYZE:
			case C_DIV_CONFUSE:
			case C_DIV_STUN:					m_nTiming	= C_TMG_ACTIVE;			break;
			case C_DIV_NOTMOVE:					m_nTiming	= C_TMG_MOVE;			break;
			case C_DIV_UPCNT_ADD:
			case C_DIV_DOWNCNT_ADD:
			case C_DIV_SMORK:					m_nTiming	= C_TMG_ACTIVE;			break;
			case C_DIV_POISON:
			case C_DIV_UPTURN_ADD:
			case C_DIV_DOWNTURN_ADD:
			case C_DIV_UPTURN_MLP:
			case C_DIV_DOWNTURN_MLP:
			case C_DIV_REGENE:
			case C_DIV_STONE:
			case C_DIV_CARDUSE:					m_nTiming	= C_TMG_TURN;			break;
			
			case C_DIV_BARRIER:					m_nTiming	= C_TMG_DAMAGE;			break;
			case C_DIV_MOVE_BUFF:				m_nTiming	= C_TMG_MOVE_BUFF;		break;
			case C_DIV_DOUBLE_DAMAGE:			m_nTiming	= C_TMG_DOUBLE_DAMAGE;	break;
			case C_DIV_REMOVE:					m_nTiming	= C_TMG_REMOVE;			break;
			case C_DIV_DAINSLEIF:				m_nTiming	= C_TMG_DAINSLEIF;		break;
			case C_DIV_TYRFING:					m_nTiming	= C_TMG_TYRFING;		break;
			case C_DIV_BUFF_BARRIER:			m_nTiming	= C_TMG_BUFF_SET;		break;
			case C_DIV_PET_CONNECT:				m_nTiming	= C_TMG_CONNECT;		break;
			case C_DIV_ROCKON:					m_nTiming	= C_TMG_SHOT;			break;
		}
		
		// Requires the unit to have a GameObject in the current map at m_clsPos, because its name
		// is dereferenced to find the panel.
		GameObject objUnit = GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_Unit.m_clsPos);
		
		GameObject buffPanelObj = GameObject.Find(objUnit.name + "/BuffPanel");
		// アニメーション用obj作成
		if(buffPanelObj == null){
			buffPanelObj = (GameObject)Object.Instantiate(Resources.Load("Prefab/BuffPanel"));
			buffPanelObj.name = "BuffPanel";
			buffPanelObj.transform.SetParent(objUnit.transform, false);
			buffPanelObj.GetComponent<BuffObject>().m_Unit = m_Unit;
		}

		// msgDisp lets callers create a buff without writing to the message log.
		if(msgDisp){
			GameMain.SetMessageLog(m_Unit.m_strName + "は" + strName + "の状態になった");
		}
	}
	
	// バフ用効果発動処理
	public int ExecuteBuff(int nTiming)
	{
		// Stays 0 when no inner case matches; otherwise it is whatever Execute returns.
		int		nFlg	= 0;		// 効果があった場合 -1
		
		// The outer switch is the event happening now, the inner one is this buff's timing. For
		// example, an ACTIVE-timed paralysis runs on both ACTIVE and MOVE, and a MOVE-timed
		// NOTMOVE also gets the ACTIVE call, which spends a count without blocking.
		switch(nTiming)
		{
			case C_TMG_ACTIVE:
				switch(m_nTiming)
				{
					case C_TMG_ACTIVE:
					case C_TMG_MOVE:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
				
			case C_TMG_MOVE:
				switch(m_nTiming)
				{
					case C_TMG_ACTIVE:
					case C_TMG_MOVE:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_TURN:
				switch(m_nTiming)
				{
					case C_TMG_TURN:
					case C_TMG_DAINSLEIF:
					case C_TMG_CONNECT:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_MOVE_BUFF:
				switch(m_nTiming)
				{
					case C_TMG_MOVE_BUFF:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_DAMAGE:
                switch (m_nTiming)
                {
                    case C_TMG_DAMAGE:
                    case C_TMG_CONNECT:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_DOUBLE_DAMAGE:
                switch (m_nTiming)
                {
                    case C_TMG_DOUBLE_DAMAGE:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_REMOVE:
                switch (m_nTiming)
                {
                    case C_TMG_REMOVE:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			// KILL reaches DAINSLEIF buffs, which refill their count there instead of dealing
			// damage.
			case C_TMG_KILL:
                switch (m_nTiming)
                {
                    case C_TMG_KILL:
                    case C_TMG_DAINSLEIF:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_TYRFING:
                switch (m_nTiming)
                {
                    case C_TMG_TYRFING:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			// TYRFING buffs also run on ATTACK, the only event on which Execute decrements their
			// count.
			case C_TMG_ATTACK:
                switch (m_nTiming)
                {
                    case C_TMG_TYRFING:
                    case C_TMG_ATTACK:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_BUFF_SET:
                switch (m_nTiming)
                {
                    case C_TMG_BUFF_SET:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_CONNECT:
                switch (m_nTiming)
                {
                    case C_TMG_CONNECT:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			// On DEATH only CONNECT-timed buffs run, letting a dying linked unit release its
			// partners.
			case C_TMG_DEATH:
                switch (m_nTiming)
                {
                    case C_TMG_CONNECT:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
			case C_TMG_SHOT:
                switch (m_nTiming)
                {
                    case C_TMG_SHOT:
						nFlg	= Execute(nTiming);
						break;
				}
				break;
		}
		
		return nFlg;
	}
	
	// バフ効果発動処理
	int Execute(int nTiming)
	{
		// -1 when the effect hit or stopped the unit, 1 after ROCKON fires, 0 otherwise.
		int		nFlg	= 0;		// 効果があった場合 -1
		
		// st is the unit's live status, so the HP changes below write to it directly.
		Status	st	= m_Unit.m_clsRealStatus;
		
		switch(m_nDiv)
		{
			case C_DIV_POISON:												// 毒処理
                // Two percent of max HP, rounded up: max HP 120 gives 2.4, so 3 damage. HP is not
                // clamped at zero here.
                int nPoisonDamage = Mathf.CeilToInt((float)(st.m_nMaxHp * 0.02));
                st.m_nNowHp -= nPoisonDamage;
                m_nEnd--;
                nFlg = -1;
                GameMain.SetMessageLog(m_Unit.m_strName + "は" + m_strName + "により" + nPoisonDamage + "のダメージを受けた");
                break;
			case C_DIV_REGENE:												// リジェネ処理
                // Heals 10% of max HP rounded up, then clamps: max HP 55 heals 6, and at 52 HP the
                // result 58 is capped to 55.
                int nHealValue = Mathf.CeilToInt(st.m_nMaxHp * 0.1f);
                st.m_nNowHp += nHealValue;
                if (st.m_nNowHp > st.m_nMaxHp)
                {
                    st.m_nNowHp = st.m_nMaxHp;
                }
                m_nEnd--;
                nFlg = -1;
                GameMain.SetMessageLog(m_Unit.m_strName + "は" + m_strName + "によりHPが" + nHealValue + "回復した");
                break;
			case C_DIV_PARALYZE:											// 麻痺処理
			case C_DIV_STUN:												// 支配時間減少
                nFlg = -1;
                m_nEnd--;
                GameMain.SetMessageLog(m_Unit.m_strName + "は" + m_strName + "により動けない");
                break;
			case C_DIV_NOTMOVE:											// 移動不可処理
                // Paralysis already blocks the unit, so this returns at once without spending a
                // NOTMOVE count.
                if (m_Unit.CheckBuff(C_DIV_PARALYZE))	//麻痺状態中は移動できない
                {
                    return -1;
                }
                // Only the MOVE event blocks; the ACTIVE call still uses up a count.
                if (nTiming == C_TMG_MOVE)
                {
                    nFlg = -1;
                    GameMain.SetMessageLog(m_Unit.m_strName + "は" + m_strName + "により移動できない");
                }
                m_nEnd--;
                break;
			case C_DIV_CONFUSE:											// 混乱処理
                // Bit mask of the nine cells around the departure point already tried as move
                // targets; 511 means all nine bits are set.
                int nTried = 0;		// 試した移動先（周囲9マス）
                while (true)
                {
                    if (nTried == 511)	//どこへも移動できない
                    {
                        return -1;
                    }
                    if (m_Unit.CheckBuff(C_DIV_PARALYZE))	//麻痺状態中は移動しない
                    {
                        return -1;
                    }
                    if (m_Unit.CheckBuff(C_DIV_NOTMOVE) && m_Unit.m_MotionDiv == UnitData.C_MTN_MOVE)	//移動不可状態中は移動しない
                    {
                        return -1;
                    }

                    if (m_Unit.m_MotionDep != null)
                    {
                        // Random offset of -1, 0 or 1 on each axis from the departure cell.
                        m_Unit.m_MotionDst = new Pos(m_Unit.m_MotionDep.pX + GameMain.rnd.Next(-1, 2), m_Unit.m_MotionDep.pY + GameMain.rnd.Next(-1, 2));


                        if (m_Unit.m_MotionDiv == UnitData.C_MTN_MOVE)
                        {
                            Pos ps = m_Unit.m_MotionDst;
                            // Bit index is (dx+1)*3 + (dy+1), so dx=1, dy=0 gives bit 7. Bits are
                            // recorded only for moves, so the 511 exit applies only to them.
                            nTried |= 1 << ((ps.pX - m_Unit.m_MotionDep.pX + 1) * 3 + ps.pY - m_Unit.m_MotionDep.pY + 1);

                            // A move target must be a cell with number 0 and no unit on it;
                            // otherwise another random cell is drawn.
                            if (GameMain.m_AdvInf.m_NowMapData.GetCellData(ps).m_CellNo != 0)
                                continue;

                            if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(ps) != null)
                                continue;

                            if (GameMain.m_AdvInf.m_NowMapData.GetCellData(ps).m_CellNo != 0 ||  GameMain.m_AdvInf.m_NowMapData.GetCellData(ps).m_CellNo != 0)
                                continue;
                        }

                        // For attacks and front skills, when both destination coordinates are
                        // nonzero, one of them is reset to the departure value with even odds.
                        if (m_Unit.m_MotionDiv == UnitData.C_MTN_ATTACK || m_Unit.m_MotionDiv == UnitData.C_MTN_FRONT_SKILL)
                        {
                            if (m_Unit.m_MotionDst.pX != 0 && m_Unit.m_MotionDst.pY != 0)
                            {
                                int ran = GameMain.rnd.Next(0, 2);
                                if (ran == 0)
                                {
                                    m_Unit.m_MotionDst.pX = m_Unit.m_MotionDep.pX;
                                }
                                else
                                {
                                    m_Unit.m_MotionDst.pY = m_Unit.m_MotionDep.pY;
                                }
                            }
                        }

                        // Retries until the chosen cell differs from the departure cell; with no
                        // departure set, the loop ends without changing the target.
                        if (!m_Unit.m_MotionDep.Compare(m_Unit.m_MotionDst))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                GameMain.SetMessageLog(m_Unit.m_strName + "は" + m_strName + "により混乱している");
                m_nEnd--;
                break;
			// These kinds only count down in Execute; no stat value is changed here.
			case C_DIV_UPTURN_ADD:											// ターン開始時に攻撃力が加算
                m_nEnd--;
                break;
			case C_DIV_DOWNTURN_ADD:										// ターン開始時に防御力が加算
                m_nEnd--;
                break;
			case C_DIV_UPCNT_ADD:											// 攻撃時に攻撃力加算
                m_nEnd--;
                GameMain.SetMessageLog(m_strName + "が発動した");
                break;
			case C_DIV_DOWNCNT_ADD:										// 防御時に防御力加算
                m_nEnd--;
                GameMain.SetMessageLog(m_strName + "が発動した");
                break;
			case C_DIV_BARRIER:											// 攻撃時に攻撃力防御力加算出来なくなる
                m_nEnd--;
                GameMain.SetMessageLog(m_strName + "が発動した");
                break;
			case C_DIV_UPTURN_MLP:											// ターン開始時に攻撃力が乗算
                m_nEnd--;
                break;
			case C_DIV_DOWNTURN_MLP:										// ターン開始時に防御力が乗算
                m_nEnd--;
                break;
			case C_DIV_MOVE_BUFF:											// 相手の移動範囲を減らす
                m_nEnd--;
                break;
			case C_DIV_DOUBLE_DAMAGE:										// 入力ダメージにダメージ増加率
                m_nEnd--;
                GameMain.SetMessageLog(m_strName + "が発動した");
                break;
			case C_DIV_REMOVE:												// 相手に状態異常をつける、解除する
                m_nEnd--;
                break;
			case C_DIV_ROCKON:												// ロックオン
                m_nEnd--;
                GameMain.SetMessageLog(m_strName + "が発動した");
                // ROCKON is the only kind that returns 1.
                nFlg = 1;
                break;
			case C_DIV_STONE:												// 石化
                m_nEnd--;
                break;
			case C_DIV_DAINSLEIF:
                 // A kill refills the count to 2. A turn event instead drains 5% of max HP rounded
                 // up (max HP 120 loses 6) and leaves m_nEnd unchanged.
                 if (nTiming == C_TMG_KILL)
                 {
                    m_nEnd = 2;
                 }
                 else //ターン開始時
                 {
                    GameMain.SetMessageLog("邪剣の力が体を蝕む");
                    int nVal = Mathf.CeilToInt((float)(st.m_nMaxHp * 0.05));
                    st.m_nNowHp -= nVal;
                    GameMain.SetMessageLog(m_Unit.m_strName + "は" + m_strName + "により" + nVal + "のダメージを受けた");
                 }
                 break;
			case C_DIV_TYRFING:
                 // Counts down only after an attack; the TYRFING event itself leaves the count
                 // unchanged.
                 if (nTiming == C_TMG_ATTACK)          //施行後かどうか
                 {
                     m_nEnd--;
                 }
                 break;
			case C_DIV_BUFF_BARRIER:
                m_nEnd--;
                GameMain.SetMessageLog(m_strName + "が発動した");
                break;
			case C_DIV_CARDUSE:
                m_nEnd--;
                break;
			case C_DIV_SMORK:
                m_nEnd--;
                break;
			case C_DIV_PET_CONNECT:											// ペットと魂の契り
                 if (nTiming == C_TMG_TURN)                           //発動タイミング確認
                 {
                     // Player units pay one stamina per turn to keep the link. At zero stamina,
                     // this buff and each partner's link buff are set to 0 and swept by Delete.
                     if (m_Unit.m_nUnitDiv == UnitData.C_UNT_PLAYER)    //プレイヤーキャラなら
                     {
                         if (m_Unit.m_clsRealStatus.m_nNowStamina > 0)
                         {
                             m_Unit.m_clsRealStatus.m_nNowStamina--;
                         }
                         else
                         {
                            GameMain.SetMessageLog("スタミナが切れたため魂の契りを維持できない");
                            m_nEnd = 0;
                            // Each partner must still carry a PET_CONNECT buff, since
                            // GetBuffData's result is dereferenced.
                            for (int i = 0; i < m_ConnectUnitArray.Count; i++)
                            {
                                UnitData clsConnectUnit;
                                clsConnectUnit = (UnitData)m_ConnectUnitArray[i];
                                clsConnectUnit.GetBuffData(C_DIV_PET_CONNECT).m_nEnd = 0;
                                Delete(clsConnectUnit);
                            }
                            Delete(m_Unit);
                        }
                     }
                 }
                 else if (nTiming == C_TMG_CONNECT)                   //ペットが移動もしくは受けたダメージ発生時
                 {
                     for (int i = 0; i < m_ConnectUnitArray.Count; i++)
                     {
                         UnitData clsConnectUnit;
                         clsConnectUnit = (UnitData)m_ConnectUnitArray[i];

                         // Replays each damage value this unit has recorded onto each partner:
                         // subtracts it from the partner's HP, adds it to the partner's damage
                         // list and starts its damage motion. A partner whose HP falls to zero or
                         // below then dies.
                         for (int k = 0; k < m_Unit.m_DamageArray.Count;k++ )
                         {
                             clsConnectUnit.m_clsRealStatus.m_nNowHp -= (int)m_Unit.m_DamageArray[k];
                             clsConnectUnit.m_DamageArray.Add((int)m_Unit.m_DamageArray[k]);
                             clsConnectUnit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellData(clsConnectUnit.m_clsPos).m_UnitObject, null, -1, UnitData.m_DamageFrame, true);
                         }
                         if (clsConnectUnit.m_clsRealStatus.m_nNowHp <= 0)
                         {
                             clsConnectUnit.DeathProc();
                         }
                     }
                 }
                 else if(nTiming == C_TMG_DEATH)                      //カードが死んだ時
                 {
                     // When this unit dies, every partner's link buff is zeroed and removed.
                     for (int i = 0; i < m_ConnectUnitArray.Count; i++)
                     {
                         UnitData clsConnectUnit;
                         clsConnectUnit = (UnitData)m_ConnectUnitArray[i];

                         clsConnectUnit.GetBuffData(C_DIV_PET_CONNECT).m_nEnd = 0;
                         Delete(clsConnectUnit);
                     }
                 }
                break;

		}
		
		return nFlg;
	}
	
	// バフ解除用
	static public void Delete(UnitData ud)
	{
		// Removes each buff on ud whose count is exactly zero; negative counts stay in the list.
		ArrayList	arr	= ud.m_clsRealStatus.m_arrBuffer;
		
		for(int i = 0; i < arr.Count; i++)
		{
			BuffData	bd	= (BuffData)arr[i];
			
			// 残り回数が0になったバフは削除
			if(bd.m_nEnd == 0)
			{
				if(bd.m_nDiv == C_DIV_TYRFING)			// ティルヴィング停止時は残付加減算
				{
					GameMain.SetMessageLog("三度の願いを叶えた剣の呪いが体を蝕む");
            		// Expiry of TYRFING costs 90% of max HP rounded up: max HP 100 loses 90.
            		int nVal = Mathf.CeilToInt((float)(ud.m_clsRealStatus.m_nMaxHp * 0.9));
            		ud.m_clsRealStatus.m_nNowHp -= nVal;
                GameMain.SetMessageLog(ud.m_strName + "は" + bd.m_strName + "により" + nVal + "のダメージを受けた");
				}
				
				// Buffs named 韋駄天 expire without a log line.
				if(bd.m_strName != "韋駄天")
				{
					GameMain.SetMessageLog(ud.m_strName + "は" + bd.m_strName + "の効果がなくなった");
				}
				
				// i-- keeps the loop on the entry that shifted into this slot, and SetRealStatus
				// recomputes the owner's status after each removal.
				bd.m_Unit.m_clsRealStatus.m_arrBuffer.RemoveAt(i);
				i--;
				bd.m_Unit.SetRealStatus();
				
				// Expiry of the buff named 全力指示 kills the unit.
				if(bd.m_strName == "全力指示")
				{
					GameMain.SetMessageLog(ud.m_strName + "は力を出し切った");
					
					ud.DeathProc();
				}
			}
		}
	}

	//BuffIdを受け取り、タイプに合わせて返す
	public static int BuffToType(int nBuffId)
	{
		// Maps a kind to its C_TYP_NOT_* code in Status; kinds other than poison, paralysis and
		// confusion return -1.
		switch (nBuffId)
		{
		case C_DIV_POISON:
			return Status.C_TYP_NOT_POISON;
		case C_DIV_PARALYZE:
			return Status.C_TYP_NOT_PARALYZE;
		case C_DIV_CONFUSE:
			return Status.C_TYP_NOT_CONFUSE;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Same mapping to the C_TYP_*_LITTLE codes, again -1 for any other kind.
	/// </summary>
	public static int BuffToLittleType(int nBuffId)
	{
		switch (nBuffId)
		{
		case C_DIV_POISON:
			return Status.C_TYP_POISON_LITTLE;
		case C_DIV_PARALYZE:
			return Status.C_TYP_PARALYZE_LITTLE;
		case C_DIV_CONFUSE:
			return Status.C_TYP_CONFUSE_LITTLE;
		default:
			return -1;
		}
	}
}
