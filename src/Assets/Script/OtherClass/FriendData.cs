/*
 * Holds one ally unit's saved state and runs that ally's turn in the dungeon. The state is a
 * UnitData plus image source, colour, AI number, attack type, vision and a list of skills to
 * learn. FriendAiProc picks a visible enemy and, by m_AINo, attacks, uses a skill through
 * OutRangeAttack or steps through MoveToTarget and MovePermission; with no enemy in view it
 * follows the player. CallPet puts a stored ally on the map: it checks the active count, finds a
 * cell, resets the level, builds the display object with CreateObject and then adds itself to the
 * map's friend list. Everything reads and writes shared GameMain state: the current map, the
 * player and the random generator.
 */
using UnityEngine;
using	System;
using	System.Collections;
using	UnityEngine.UI;

//================================================================
///<summary> 触手ダンジョン用データクラス</summary>
[Serializable]	//シリアライズ対象にするためのアトリビュート
public class FriendData {

	//---------------------------
	//定数
	public	const	int	C_AI_DOLL_ATTACK		= 0;
	public	const	int	C_AI_DOLL_MAGIC			= 1;
	public	const	int	C_AI_DOLL_DEFENCE		= 2;
	public	const	int	C_AI_PET_NORMAL			= 3;
	public	const	int	C_AI_PET_WAIT			= 4;
	public	const	int	C_AI_PET_COME			= 5;
	public	const	int	C_AI_FIRE				= 6;
	//動作状態
	public	const	int	C_STATE_WAIT			= 0;
	public	const	int	C_STATE_BAG				= 1;
	public	const	int	C_STATE_ACTIVE			= 2;
	//
	public	const	int	C_ATTACK_NORMAL			= 0;
	public	const	int	C_ATTACK_FIRE			= 1;
	public	const	int	C_ATTACK_ICE			= 2;
	public	const	int	C_ATTACK_POISON			= 3;
	public	const	int	C_ATTACK_SUMI			= 4;
	public	const	int	C_ATTACK_LEVELDOWN		= 5;

	/// <summary>
	/// Counter shared by all instances; CreateFriendId increments it.
	/// </summary>
	[NonSerialized]
	public static int m_nIdCnt = 0;



	//---------------------------
	//変数
	public	long			m_FriendId;			//フレンドID
	public	UnitData		m_FriendUnit;		//ユニット情報
	public	Status			m_IniStatus;		//初期ステータス
	/// <summary>
	/// CallPet sets this to 1, and it counts the allies on the map that have 1 to cap them at two.
	/// </summary>
	public	int				m_ExpAddFlg;		//経験値加算フラグ
	public	int				m_ImageIndex;		//イメージ画像番号
	/// <summary>
	/// SetImage loads the player sprite sheet when this is 0 and the enemy sheet for any other
	/// value.
	/// </summary>
	public	int				m_ImageFrom;		//参照元
	/// <summary>
	/// The four colour parts are stored as floats, and CallPet applies them to the UnitImage child
	/// after the object is built.
	/// </summary>
	public	float			m_ColorR;			//色
	public	float			m_ColorG;			//色
	public	float			m_ColorB;			//色
	public	float			m_ColorA;			//色
	/// <summary>
	/// Selects the branch of both switches in FriendAiProc; C_AI_PET_WAIT and C_AI_PET_COME have no
	/// case there, so such units take no action.
	/// </summary>
	public	int				m_AINo;				//AI番号
	/// <summary>
	/// Read only under C_AI_PET_NORMAL in FriendAiProc and by SkillSet when it chooses the fifth
	/// skill.
	/// </summary>
	public	int				m_AttackType;		//攻撃手段
	public	int				m_DropExp;			//ドロップ経験値
	public	int				m_DropGold;			//ドロップゴールド
	/// <summary>
	/// Manhattan radius for the enemy search in FriendAiProc; CallPet resets it from m_InitEye,
	/// which defaults to 3 when it is 0.
	/// </summary>
	public	int				m_Eye;				//視界
	public	int				m_InitEye;			//初期視界設定
	public	int				m_NowState;			//現在行動中
	public	bool			m_CardFlg;			//カード研究出来る
	/// <summary>
	/// Skill IDs in the order they are granted: LevelUpProc adds one per five levels, starting from
	/// index 0.
	/// </summary>
	public 	ArrayList		m_SkillNo;			//覚えるスキル番号



	//-----------------------
	//コンストラクタ
	public FriendData() {
		// Starts the unit in the friend division with 5/5 HP, 1 STR and 1 INT, the attack-doll AI,
		// waiting state and an empty skill list.
		m_FriendUnit = new UnitData();
		m_FriendUnit.m_nUnitDiv = UnitData.C_UNT_FRIEND;
		m_ExpAddFlg = 0;
		m_FriendUnit.m_clsBaseStatus.m_nMaxHp = 5;
	    m_FriendUnit.m_clsBaseStatus.m_nNowHp = 5;
		m_FriendUnit.m_clsBaseStatus.m_nStr = 1;
		m_FriendUnit.m_clsBaseStatus.m_nInt = 1;
		m_FriendUnit.m_clsRealStatus.m_nMaxHp = 5;
		m_FriendUnit.m_clsRealStatus.m_nNowHp = 5;
		m_AINo = C_AI_DOLL_ATTACK;
		m_NowState = C_STATE_WAIT;
		m_CardFlg = false;
		m_SkillNo = new ArrayList();
	}


	//--------------------------
	//クラスメソッド

	//フレンドAI処理
	public void FriendAiProc()
	{
		// targetNearDirection holds the offset from GetToDistance, and distance is its Manhattan
		// length.
		Pos	targetNearDirection = null;
		int distance = 0;

		//移動中は行動しない
		if (m_FriendUnit.m_MotionDst != null ) {
			return;
		}

		UnitData targetUnit = null;
		// Sentinel values: the first enemy within m_Eye always beats nearDistance 999.
		int	maxHate = -999;
		int	nearDistance = 999;
		// The choice depends on list order: a nearer enemy always takes over, and a farther one
		// takes over only with higher hate. Example: A at 2 with hate 5, then B at 3 with hate 8
		// makes B the target; a later C at 1 with hate 0 then replaces B.
		for(int cnt = 0; cnt < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; cnt++) {
			EnemyData enemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[cnt]).m_Value;
			targetNearDirection = m_FriendUnit.m_clsPos.GetToDistance(enemy.m_EnemeyUnit.m_clsPos);
			// Offset (2,-1) gives distance 3, so a diagonal neighbour counts as 2, not 1.
			distance = Mathf.Abs(targetNearDirection.pX) + Mathf.Abs(targetNearDirection.pY);
			if (distance <= m_Eye) {
				if (nearDistance > distance) {
					nearDistance = distance;
					maxHate = enemy.m_EnemeyUnit.m_Hate;
					targetUnit = enemy.m_EnemeyUnit;
				} else {
					// nearDistance is not updated here, so later enemies are still compared with
					// the nearest distance found so far.
					if (maxHate < enemy.m_EnemeyUnit.m_Hate) {
						targetUnit = enemy.m_EnemeyUnit;
						maxHate = enemy.m_EnemeyUnit.m_Hate;
					}
				}
			}
		}

		//-----------------------------
		//ターゲット対象が存在するとき対象にAI徹底する
		//ターゲットがいない時は、プレイヤーにつきしたがう
		Pos	playerDir;
		if (targetUnit != null) {
			// Recomputed for the chosen target, because the loop leaves the values of the last
			// enemy it checked.
			targetNearDirection = m_FriendUnit.m_clsPos.GetToDistance(targetUnit.m_clsPos);		//ターゲットからの距離
			distance = Mathf.Abs(targetNearDirection.pX) + Mathf.Abs(targetNearDirection.pY);	//距離をセット
			// DirToPos also turns the unit when the code is 0–3; for diagonal codes 4–7 it returns
			// (0,-1) and does not turn it.
			playerDir = DirToPos(WherePlayer(targetNearDirection));
			switch(m_AINo) {
				case	C_AI_DOLL_ATTACK:												//攻撃タイプ
					// At distance 2 the target may be diagonal, and then playerDir is the (0,-1)
					// fallback; the skill is aimed at the neighbouring cell, not at the target.
					if ((m_FriendUnit.m_clsJob.m_nJobNo >= 4)							//12職以上
						&& (distance == 2)												//距離２
						&& (m_FriendUnit.m_clsRealStatus.m_arrBuffer.Count == 0)) {		//防御力バフ無し
						playerDir = DirToPos(WherePlayer(targetNearDirection));
						m_FriendUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 154, UnitData.m_AtackFrame, true);  
					} else {
						// Distance 1 is always a straight neighbour. Job 2+ uses skill 121 half
						// the time; otherwise job 5+ uses 122 and lower jobs make a normal attack.
						if (distance == 1) {
							if (m_FriendUnit.m_clsJob.m_nJobNo >= 2) {
								if (GameMain.rnd.Next(0, 100) < 50) {
									m_FriendUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 121, UnitData.m_AtackFrame, true);
								} else {
									if (m_FriendUnit.m_clsJob.m_nJobNo >= 5) {							//15職以上
										m_FriendUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 122, UnitData.m_AtackFrame, true);
									} else {
										m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);						//通常攻撃
									}
								}
							} else {
								m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);						//通常攻撃
							}
						} else {
							// Any other distance, including diagonal 2 when the skill condition
							// failed, makes the unit step closer.
							MoveToTarget(m_FriendUnit.m_clsPos.GetToDistance(targetUnit.m_clsPos));			//ターゲットに近づく
						}
					}
					break;
				case	C_AI_DOLL_DEFENCE:												//防衛タイプ
					// The checks run in order and stop at the first one that fails, so random
					// numbers are drawn only once the earlier conditions hold; this changes the
					// shared random sequence.
					if ((m_FriendUnit.m_clsJob.m_nJobNo >= 2)							//４職以上
						&& (distance == 2) 												//距離２
						&& (m_FriendUnit.m_clsRealStatus.m_arrBuffer.Count == 0)) {		//攻撃力バフ無し
						m_FriendUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 153, UnitData.m_AtackFrame, true);							//攻撃力バフ
					} else {
						// Heal: job 5+, HP below max, and a draw of 0–9 out of 0–99 (10 in 100).
						if ((m_FriendUnit.m_clsJob.m_nJobNo >= 5) 						//15職以上
							&& (m_FriendUnit.m_clsRealStatus.m_nMaxHp > m_FriendUnit.m_clsRealStatus.m_nNowHp)
							&& (GameMain.rnd.Next(0, 100) < 10)) {					
							m_FriendUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 150, UnitData.m_AtackFrame, true);								//ヒール
						} else {
							if (distance == 1) {
								// Job 4+ has a 30 in 100 chance of skill 127 on the neighbouring
								// cell; otherwise it makes a normal attack.
								if ((m_FriendUnit.m_clsJob.m_nJobNo >= 4) 						//12職以上
									&& (GameMain.rnd.Next(0, 100) < 30)) {
									m_FriendUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 127, UnitData.m_AtackFrame, true);							//ディオ系
								} else {
									m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);							//通常攻撃
								}
							} else {
								MoveToTarget(m_FriendUnit.m_clsPos.GetToDistance(targetUnit.m_clsPos));		//ターゲットに近づく
							}
						}
					}
					break;
				case	C_AI_DOLL_MAGIC:												//魔法タイプ
					// The skill tier depends on job: below 2 uses 139, 2–3 uses 132 and 4+ uses
					// 133, each with range 10.
					if (m_FriendUnit.m_clsJob.m_nJobNo < 2) {
						//５の職業基調
						if(OutRangeAttack(targetNearDirection, distance, 139, 10)) {//通常属性攻撃
							//何もなし
						} else {
							// OutRangeAttack returns false both when distance is 10 or more and
							// when the target is diagonal, so the step here can line the unit up
							// on an axis.
							MoveToTarget(targetNearDirection);
						}
					} else {
						if (m_FriendUnit.m_clsJob.m_nJobNo < 4) {
							//９の職業基調
							if(OutRangeAttack(targetNearDirection, distance, 132, 10)) {//炎属性攻撃
								//何もなし
							} else {
								MoveToTarget(targetNearDirection);
							}
						} else {
							//13の職業基調
							if(OutRangeAttack(targetNearDirection, distance, 133, 10)) {//氷属性攻撃
								//何もなし
							} else {
								MoveToTarget(targetNearDirection);
							}
						}
						
					}
					break;
				case	C_AI_PET_NORMAL:												//ペット通常タイプ
					// Pet units act on m_AttackType, which GetAttackType derives from the enemy AI
					// number.
					switch(m_AttackType) {
						case	C_ATTACK_NORMAL:	//通常攻撃
							if (distance == 1) {
								m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);						//通常攻撃
							} else {
								MoveToTarget(targetNearDirection);
							}
							break;
						case	C_ATTACK_FIRE:	//ファイア
							if(OutRangeAttack(targetNearDirection, distance, 132, 10)) {//炎属性攻撃
								//何もなし
							} else {
								MoveToTarget(targetNearDirection);
							}
							break;
						case	C_ATTACK_ICE:	//アイスバレット
							// Ice uses skill 229 at range 10.
							if(OutRangeAttack(targetNearDirection, distance, 229, 10)) {//通常属性攻撃
								//何もなし
							} else {
								MoveToTarget(targetNearDirection);
							}
							break;
						case	C_ATTACK_POISON:	//毒属性攻撃
							if (distance == 1) {
								if (GameMain.rnd.Next(0, 100) < 30) {
									// At distance 1 the target is a straight neighbour and inside
									// range 10, so this call always fires; its return value is not
									// needed.
									OutRangeAttack(targetNearDirection, distance, 142, 10);	//毒属性攻撃
								} else {
									m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);						//通常攻撃
								}
							} else {
								MoveToTarget(targetNearDirection);
							}
							break;
						case	C_ATTACK_SUMI:	//スミ属性攻撃
							if (distance == 1) {
								if (GameMain.rnd.Next(0, 100) < 20) {
									// Range 2 still covers distance 1, so this also always fires.
									OutRangeAttack(targetNearDirection, distance, 226, 2);	//スミ属性攻撃
								} else {
									m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);						//通常攻撃
								}
							} else {
								MoveToTarget(targetNearDirection);
							}
							break;
						case	C_ATTACK_LEVELDOWN:	//レベルダウン属性攻撃
							if (distance == 1) {
								if (GameMain.rnd.Next(0, 100) < 40) {
									// 40 in 100 chance of front skill 222 on the neighbouring
									// cell; otherwise a normal attack.
									playerDir = DirToPos(WherePlayer(targetNearDirection));
									m_FriendUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 222, UnitData.m_AtackFrame, true);							//防御力デバフ
								} else {
									m_FriendUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), targetUnit.m_clsPos, -1, UnitData.m_AtackFrame, true);						//通常攻撃
								}
							} else {
								MoveToTarget(targetNearDirection);
							}
							break;
					}
					break;
				case	C_AI_FIRE:														//炎属性タイプ
					// Same ranged pattern as the fire pet: skill 132 within 10, else approach.
					if(OutRangeAttack(targetNearDirection, distance, 132, 10)) {		//炎属性攻撃
						//何もなし
					} else {
						MoveToTarget(targetNearDirection);
					}
					break;

			}
		} else {
			// No enemy in view, so the offset is measured to the player instead.
			targetNearDirection = m_FriendUnit.m_clsPos.GetToDistance(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos);
			distance = Mathf.Abs(targetNearDirection.pX) + Mathf.Abs(targetNearDirection.pY);	//距離をセット
			playerDir = DirToPos(WherePlayer(targetNearDirection));
			switch(m_AINo) {
			case	C_AI_DOLL_ATTACK:													//攻撃タイプ
			case	C_AI_DOLL_MAGIC:													//魔法タイプ
			case	C_AI_PET_NORMAL:													//ペット通常タイプ
			case	C_AI_FIRE:															//炎属性タイプ
				// Follows until straight-adjacent; a diagonal neighbour is distance 2, so the unit
				// keeps stepping.
				if (distance != 1) {
					MoveToTarget(m_FriendUnit.m_clsPos.GetToDistance(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos));
				}
				break;
			case	C_AI_DOLL_DEFENCE:													//防衛タイプ
				// Without a target the defence type never moves; it only tries the 10-in-100 heal
				// when hurt.
				if ((m_FriendUnit.m_clsJob.m_nJobNo >= 5) 						//15職以上
					&& (m_FriendUnit.m_clsRealStatus.m_nMaxHp > m_FriendUnit.m_clsRealStatus.m_nNowHp)
					&& (GameMain.rnd.Next(0, 100) < 10)) {					
					m_FriendUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(playerDir), 150, UnitData.m_AtackFrame, true);								//ヒール
				}
				break;
			}
		}
	}

	//攻撃可能の場合は処理を実行する
	public bool	OutRangeAttack(Pos clsDistance, int nDistance, int nSkillId, int nRange)
	{
		//nRange以内なら攻撃を行う
		if (nDistance < nRange) {

			// The test is strict: with range 10 the skill fires at distance 9 but not at 10.
			Pos	pos;

			int nDir = WherePlayer(clsDistance);
			// Only the straight codes 0–3 are accepted; diagonals 4–7 return false and start no
			// motion.
			if (nDir == 3) {
				m_FriendUnit.m_nDirection = nDir;
			} else if (nDir == 1) {
				m_FriendUnit.m_nDirection = nDir;
			} else if (nDir == 2) {
				m_FriendUnit.m_nDirection = nDir;
			} else if (nDir == 0) {
				m_FriendUnit.m_nDirection = nDir;
			} else {
				return false;
			}

			// The target cell is the neighbouring cell in that direction, so the skill is sent
			// along the axis toward the target.
			pos = DirToPos(nDir);
			m_FriendUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(pos), nSkillId, UnitData.m_AtackFrame, true);						//スキル
			return true;
		}

		//nRange外なら攻撃を行わない
		return false;
	}

	//対象が４方向どの方向にいるか
	public int WherePlayer(Pos clsDistance)
	{
		// Maps the signs of the offset to a direction code: straight (0,-)→3, (-,0)→1, (+,0)→2,
		// (0,+)→0; diagonal (-,-)→6, (+,-)→7, (-,+)→4, (+,+)→5. Example: (3,0) gives 2, which
		// DirToPos turns into (1,0).
		if ((clsDistance.pX < 0) && (clsDistance.pY < 0)) {
			return 6;
		} else if((clsDistance.pX == 0) && (clsDistance.pY < 0)) {
			return 3;
		} else if((clsDistance.pX > 0) && (clsDistance.pY < 0)) {
			return 7;
		} else if((clsDistance.pX < 0) && (clsDistance.pY == 0)) {
			return 1;
		} else if((clsDistance.pX > 0) && (clsDistance.pY == 0)) {
			return 2;
		} else if((clsDistance.pX < 0) && (clsDistance.pY > 0)) {
			return 4;
		} else if((clsDistance.pX == 0) && (clsDistance.pY > 0)) {
			return 0;
		} else if((clsDistance.pX > 0) && (clsDistance.pY > 0)) {
			return 5;
		}
		// A zero offset falls through to 0.
		return 0;
	}
	/// <summary>
	/// Inverse of WherePlayer for the straight codes: it returns the unit step and turns the unit
	/// to face it. Any other code returns (0,-1) without turning.
	/// </summary>
	public Pos DirToPos(int nDirection)
	{
		//下
		if (nDirection == 3) {
			m_FriendUnit.m_nDirection = nDirection;
			return new Pos(0, -1);

		//左
		} else if (nDirection == 1) {
			m_FriendUnit.m_nDirection = nDirection;
			return new Pos(-1,0);

		//右
		} else if (nDirection == 2) {
			m_FriendUnit.m_nDirection = nDirection;
			return new Pos(1, 0);

		//上
		} else if (nDirection == 0) {
			m_FriendUnit.m_nDirection = nDirection;
			return new Pos(0, 1);
		}
		return new Pos(0, -1);
	}
	/// <summary>
	/// Tries candidate steps in a fixed order, each checked by MovePermission, and starts only the
	/// first one allowed. If none passes, the unit stays put this turn.
	/// </summary>
	public void MoveToTarget(Pos clsDistance)
	{
		Pos	tmpPos;

		//移動対象がX・Y両方ずれている時
		if ((clsDistance.pX != 0) && (clsDistance.pY != 0)) {
			// Dividing by the absolute value keeps only the sign: (-3,2) becomes (-1,1). The
			// fallbacks are then vertical-only, then horizontal-only.
			tmpPos = new Pos((clsDistance.pX)/Mathf.Abs(clsDistance.pX), (clsDistance.pY)/Mathf.Abs(clsDistance.pY));
			if (MovePermission(m_FriendUnit.m_clsPos , m_FriendUnit.m_clsPos.Add(tmpPos))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(tmpPos), -1, UnitData.m_MoveFrame, false);						//移動
			} else if (MovePermission(m_FriendUnit.m_clsPos, m_FriendUnit.m_clsPos.Add(new Pos(0, tmpPos.pY)))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(0, tmpPos.pY)), -1, UnitData.m_MoveFrame, false);						//移動
				tmpPos.pX = 0;
			} else if (MovePermission(m_FriendUnit.m_clsPos, m_FriendUnit.m_clsPos.Add(new Pos(tmpPos.pX, 0)))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(tmpPos.pX, 0)), -1, UnitData.m_MoveFrame, false);						//移動
				tmpPos.pY = 0;
			}

		//移動対象がYのみずれている時
		} else if ((clsDistance.pX == 0) && (clsDistance.pY != 0)) {
			tmpPos = new Pos(0, (clsDistance.pY)/Mathf.Abs(clsDistance.pY));
			if (MovePermission(m_FriendUnit.m_clsPos , m_FriendUnit.m_clsPos.Add(tmpPos))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(0, tmpPos.pY)), -1, UnitData.m_MoveFrame, false);						//移動
			} else if (MovePermission(m_FriendUnit.m_clsPos , m_FriendUnit.m_clsPos.Add(new Pos(1, 0)))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(1, 0)), -1, UnitData.m_MoveFrame, false);						//移動
			} else if (MovePermission(m_FriendUnit.m_clsPos , m_FriendUnit.m_clsPos.Add(new Pos(-1, 0)))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(-1, 0)), -1, UnitData.m_MoveFrame, false);						//移動
			}

		//移動対象がXのみずれている時
		} else if ((clsDistance.pX != 0) && (clsDistance.pY == 0)) {
			tmpPos = new Pos((clsDistance.pX)/Mathf.Abs(clsDistance.pX), 0);
			if (MovePermission(m_FriendUnit.m_clsPos, m_FriendUnit.m_clsPos.Add(tmpPos))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(tmpPos.pX, 0)), -1, UnitData.m_MoveFrame, false);						//移動
			} else if (MovePermission(m_FriendUnit.m_clsPos , m_FriendUnit.m_clsPos.Add(new Pos(0, 1)))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(0, 1)), -1, UnitData.m_MoveFrame, false);						//移動
			} else if (MovePermission(m_FriendUnit.m_clsPos , m_FriendUnit.m_clsPos.Add(new Pos(0, -1)))) {
				m_FriendUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), m_FriendUnit.m_clsPos.Add(new Pos(0, -1)), -1, UnitData.m_MoveFrame, false);						//移動
			}
		}
	}
	//移動対象パスに移動できるか
	public bool	MovePermission(Pos posFrom, Pos posTo)
	{
		// The step from posFrom to posTo; the corner check below uses it.
		Pos	getKakuDir = posFrom.GetToDistance(posTo);

		//移動先のセルが0以外なら移動できない
		if (GameMain.m_AdvInf.m_NowMapData.m_MapData[posTo.pY][posTo.pX].m_CellNo != MapData.C_CELL_ROOM) {
			return false;
		}

		//移動先にユニットがいたら移動できない
		if (GameMain.m_AdvInf.m_NowMapData.m_MapData[posTo.pY][posTo.pX].m_UnitData != null) {
			return false;
		}
			
		//進行方向の左右のいずれかに壁がある場合
		if ((GameMain.m_AdvInf.m_NowMapData.m_MapData[posFrom.pY][posFrom.pX + getKakuDir.pX].m_CellNo != MapData.C_CELL_ROOM)
			|| (GameMain.m_AdvInf.m_NowMapData.m_MapData[posFrom.pY + getKakuDir.pY][posFrom.pX].m_CellNo != MapData.C_CELL_ROOM)) {
			return false;
		}

		return true;
	}

	//画像のセット
	private Sprite[] SetPlayerImage(int nIndex)
	{
		//Spriteを取得
		string	strName;
		// Index 7 gives "image/Player/Player_007", padded to three digits.
		strName = "image/Player/Player_" + nIndex.ToString("000");
		Sprite[]	getImage = Resources.LoadAll<Sprite>(strName);

		m_FriendUnit.m_sprImage = getImage;
		return getImage;
	}

	//オブジェクトの作成
	public GameObject	CreateObject(string strName, Color color, Vector2 imageSize)
	{
		//追加しようとする場所のユニットを取得
		if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(m_FriendUnit.m_clsPos) != null) {
			return null;
		}

		//各セットをデフォルトに戻す
		m_FriendUnit.m_MotionDep = null;
		m_FriendUnit.m_MotionDst = null;
		m_FriendUnit.m_MotionNum = 0;
		m_FriendUnit.m_MotionFrame = 0;
		m_FriendUnit.m_MotionDiv = 0;

		//ユニット本体を作成して親を登録
		GameObject clsObject =(GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/ObjectChip"));
		RectTransform	rect = clsObject.GetComponent<RectTransform>();
		// Places the chip 50 px per X cell and 65 px down per Y cell, the same 50x65 size that
		// CallPet passes as imageSize.
		rect.localPosition = new Vector3(rect.localPosition.x + (50 * m_FriendUnit.m_clsPos.pX),
											rect.localPosition.y - (65 * m_FriendUnit.m_clsPos.pY));
		clsObject.transform.SetParent(GameMain.m_GameDispObject.transform, false);
		// The chip background is kept almost invisible at alpha 0.01; the visible sprite is on the
		// child.
		clsObject.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,0.01f);

		GameObject	clsImageObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UnitImage"));
		clsImageObj.transform.SetParent(clsObject.transform, false);
		clsImageObj.name = "UnitImage";
		// SetImage must run before m_sprImage[0] is read on the next line.
		SetImage();
		clsImageObj.GetComponent<Image>().sprite = m_FriendUnit.m_sprImage[0];
		clsImageObj.GetComponent<Image>().color = color;
		clsImageObj.GetComponent<RectTransform>().sizeDelta = imageSize;

		//ユニットチップセット
		clsImageObj.AddComponent<UnitChip>().m_UnitData = m_FriendUnit;

		clsObject.name = strName;//ユニット本体のオブジェクト名更新

		//配列に書き込む
		Pos clsPos = m_FriendUnit.m_clsPos;
		// Registers the unit and its object in the map cell; after this, MovePermission treats the
		// cell as occupied.
		GameMain.m_AdvInf.m_NowMapData.m_MapData[clsPos.pY][clsPos.pX].m_UnitData = m_FriendUnit;
		GameMain.m_AdvInf.m_NowMapData.m_MapData[clsPos.pY][clsPos.pX].m_UnitObject = clsObject;

		m_FriendUnit.SetRealStatus();
		

		//エフェクト表示
		SkillData.SetEffect(clsPos, 15, 5, 1, 5);


		return clsObject;
	}

	private Sprite[] SetEnemyImage(int nIndex)
	{
		//Spriteを取得
		string	strName;
		strName = "image/Enemy/mons_" + nIndex.ToString("000");
		Sprite[]	decodeImage = Resources.LoadAll<Sprite>(strName);

		Sprite[]	getImage;
		getImage = new Sprite[12];
		// A 12-sprite sheet is regrouped in blocks of three: source 6–8 go to slots 0–2, 9–11 to
		// 3–5, 3–5 to 6–8 and 0–2 to 9–11.
		if (decodeImage.Length == 12) {
			getImage[0] = decodeImage[6];
			getImage[1] = decodeImage[7];
			getImage[2] = decodeImage[8];
			getImage[3] = decodeImage[9];
			getImage[4] = decodeImage[10];
			getImage[5] = decodeImage[11];
			getImage[6] = decodeImage[3];
			getImage[7] = decodeImage[4];
			getImage[8] = decodeImage[5];
			getImage[9] = decodeImage[0];
			getImage[10] = decodeImage[1];
			getImage[11] = decodeImage[2];
		} else {
			// Any other sheet size fills all 12 slots with the first sprite.
			getImage[0] = decodeImage[0];
			getImage[1] = decodeImage[0];
			getImage[2] = decodeImage[0];
			getImage[3] = decodeImage[0];
			getImage[4] = decodeImage[0];
			getImage[5] = decodeImage[0];
			getImage[6] = decodeImage[0];
			getImage[7] = decodeImage[0];
			getImage[8] = decodeImage[0];
			getImage[9] = decodeImage[0];
			getImage[10] = decodeImage[0];
			getImage[11] = decodeImage[0];
		}

		m_FriendUnit.m_sprImage = getImage;
		return getImage;
	}

	//行動状態の取得
	public string	GetStateString()
	{
		// Any state other than the three constants returns the empty string.
		string strState = String.Empty;
		switch (m_NowState) {
		case	C_STATE_WAIT:
			strState = "待機中";
			break;
		case	C_STATE_ACTIVE:
			strState = "行動中";
			break;
		case	C_STATE_BAG:
			strState = "持ち物内";
			break;
		}
		return strState;
	}

	//フレンド生成アイテムの作成
	public ItemData	CreateCallItem()
	{
		// Builds the call item from item 1000 and stores m_FriendId in m_nFriendArrayIndex, so the
		// item refers back to this friend.
		ItemData clsItem = ItemData.Create(1000, false);
		clsItem.m_strRealName = m_FriendUnit.m_strName + "呼び出しの玉";
		clsItem.m_strRealComment = m_FriendUnit.m_strName + "を呼び出すための玉";
		clsItem.m_nItemId = 999;
		clsItem.m_nSelPrice = 0;
		clsItem.m_nFriendArrayIndex = m_FriendId;
		clsItem.m_nEffectIndex = 35;
		clsItem.m_nItemDivMain = 0;
		clsItem.m_nImageIndex = 155;
		clsItem.m_nItemDivSub = 7;
		return clsItem;
	}

	//--------------------------
	//各種ステータスセッティング

	//画像情報のセッティング
	public void	SetImage()
	{
		// Both loaders store the sprite array on m_FriendUnit.m_sprImage, which CreateObject
		// reads.
		if (m_ImageFrom == 0) {
			SetPlayerImage(m_ImageIndex);
		} else {
			SetEnemyImage(m_ImageIndex);
		}
	}

	//職業データの成長率ランダム補正
	//テイムモンスター用
	public void SetPetJobData()
	{
		Status tmpGrw = m_FriendUnit.m_clsJob.m_clsGrwRate;
		// Next(20, 201) adds 20 to 200 inclusive to each of the eight growth rates.
		tmpGrw.m_nMaxHp += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nStr += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nVit += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nDex += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nAgi += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nInt += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nMnd += GameMain.rnd.Next(20, 201);
		tmpGrw.m_nLuc += GameMain.rnd.Next(20, 201);
	}

	//初期化メソッド
	public void LevelInit()
	{
		// Resets the unit from a clone of m_IniStatus: level 1, zero experience and rates, no
		// learned skills, real status rebuilt and HP full.
		m_FriendUnit.m_clsBaseStatus = m_IniStatus.Clone();
		m_FriendUnit.m_clsBaseStatus.m_nLevel = 1;
		m_FriendUnit.m_clsBaseStatus.m_nGetExpRate = 0;
		m_FriendUnit.m_clsBaseStatus.m_nGetJobExpRate = 0;
		//スキルクリア
		m_FriendUnit.m_arrSkillNo = new ArrayList();

		m_FriendUnit.SetRealStatus();
		m_FriendUnit.m_clsRealStatus.m_nNowHp = m_FriendUnit.m_clsRealStatus.m_nMaxHp;
		m_FriendUnit.m_clsRealStatus.m_lExp = 0;
		m_FriendUnit.m_clsBaseStatus.m_lExp = 0;
		// Each of the two player values that is above 0 adds 1 * (100 / 2) = 50 to the job
		// experience rate, so both together give 100; 0 or a negative value adds nothing.
		if (GameMain.m_PlayerData.m_PetExpUp0 != 0) {
			int nIndex = GameMain.m_PlayerData.m_PetExpUp0;
			if (nIndex > 0) {
				m_FriendUnit.m_clsBaseStatus.m_nGetJobExpRate = m_FriendUnit.m_clsBaseStatus.m_nGetJobExpRate + (1 * (100 / 2));
			}
		}
		if (GameMain.m_PlayerData.m_PetExpUp1 != 0) {
			int nIndex = GameMain.m_PlayerData.m_PetExpUp1;
			if (nIndex > 0) {
				m_FriendUnit.m_clsBaseStatus.m_nGetJobExpRate = m_FriendUnit.m_clsBaseStatus.m_nGetJobExpRate + (1 * (100 / 2));
			}
		}
	}

	//レベルアップ処理
	public void	LevelUpProc(int nExp)
	{
		//経験値をセット
		m_FriendUnit.GetExpProc(nExp);

		//レベルアップ時処理
		UnitData.LevelUpProc(m_FriendUnit, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_FriendUnit.m_clsPos), true);



		//スキルセット
		for(int SkillCnt = m_FriendUnit.m_arrSkillNo.Count; SkillCnt < m_FriendUnit.m_clsRealStatus.m_nLevel / 5 && SkillCnt < m_SkillNo.Count; SkillCnt++) {
				// Runs after the experience and level-up calls, so the current level is used. One
				// skill per five levels, continuing after those already learned and capped by
				// m_SkillNo.Count. Example: level 12 with none learned gives 12 / 5 = 2, so
				// m_SkillNo[0] and [1] are added.
				m_FriendUnit.m_arrSkillNo.Add((int)m_SkillNo[SkillCnt]);
		}
	}

	//-------------
	//スキルセット
	public void	SkillSet()
	{
		// Picks one ID from each of the first four tables and a fifth from the fire or normal
		// table; no ID appears in both a first-four table and a fifth-skill table, so the five are
		// distinct.
		int[] nNoAttack = {0, 4, 8, 12, 16, 20, 24, 28, 36};
		int[] nNoZoneSkill = {1, 5, 9, 13, 17, 21, 25, 29, 37};
		int[] nNoTargetSkill = {2, 6, 10, 14, 18, 22, 26, 30, 38};
		int[] nNoBuff = {45, 46, 47, 48, 49, 51, 52, 64, 68, 69, 70, 71, 95, 96, 97, 99};
		int[] nNoNormal = {115, 126, 143, 150, 153, 154};
		int[] nNoFire = {133, 137, 143, 144, 149, 161, 170};

		// The list order is the grant order: the single-target skill comes first at level 5 and
		// the element skill last.
		m_SkillNo = new ArrayList();

		//単体スキル
		int nSelect = GameMain.rnd.Next(0, nNoAttack.Length);
		m_SkillNo.Add(nNoAttack[nSelect]);

		//全体スキル
		nSelect = GameMain.rnd.Next(0, nNoZoneSkill.Length);
		m_SkillNo.Add(nNoZoneSkill[nSelect]);

		//対象スキル
		nSelect = GameMain.rnd.Next(0, nNoTargetSkill.Length);
		m_SkillNo.Add(nNoTargetSkill[nSelect]);

		//バフスキル
		nSelect = GameMain.rnd.Next(0, nNoBuff.Length);
		m_SkillNo.Add(nNoBuff[nSelect]);

		//属性でとる
		if ((m_AttackType == C_ATTACK_ICE) || (m_AttackType == C_ATTACK_FIRE)) {
			nSelect = GameMain.rnd.Next(0, nNoFire.Length);
			m_SkillNo.Add(nNoFire[nSelect]);
		} else {
			nSelect = GameMain.rnd.Next(0, nNoNormal.Length);
			m_SkillNo.Add(nNoNormal[nSelect]);
		}
	}

	//仲間の呼び出し
	public void CallPet(Pos pos, ItemData clsItem)
	{
		//既に召喚している仲間が２体以上だったら召還しない
		int nUseCount = 0;
		// Counts the friends on the current map whose flag is 1; with two or more, the call stops
		// before any change is made.
		foreach(FriendData friend in GameMain.m_AdvInf.m_NowMapData.m_FriendArray) {

			//経験値が入っていたら
			if (friend.m_ExpAddFlg == 1) {
				nUseCount++;
			}
		}

		if (nUseCount >= 2) {
			GameMain.SetMessageLog("テイムモンスターは２体までしか同時に行えません");
			return;
		}

		//召還地点に他のモンスターがいたら
		Pos	setPos;
		// CheckUnitSet returns a free cell near pos, or null when none is found.
		setPos = DungeonObject.CheckUnitSet(pos);
		if (setPos == null) {
			GameMain.SetMessageLog(m_FriendUnit.m_strName + "の呼び出しに失敗した");
			return;
		}

		//----------------
		//フレンドデータ設定
		m_FriendUnit.m_clsPos = setPos;
		// Order matters: the image is loaded first, LevelInit resets stats from m_IniStatus, and
		// then the flag marks this ally as active.
		SetImage();
		LevelInit();
		m_ExpAddFlg = 1;
		if (m_InitEye == 0) {
			m_InitEye = 3;
		}
		m_Eye = m_InitEye;

		//----------------
		//フレンドオブジェクト生成
		GameObject clsFriendObject = CreateObject("ObjectFrend_" + GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count.ToString("00"), new Color(1.0f, 1.0f, 1.0f, 1.0f), new Vector2(50f, 65f));
		clsFriendObject.transform.Find("UnitImage").GetComponent<Image>().color = new Color(m_ColorR, m_ColorG, m_ColorB, m_ColorA);


		//----------------
		//以外はフレンド初期化処理
		GameMain.SetMessageLog(m_FriendUnit.m_strName + "を呼び出した");


		//初期レベルアップ
		UnitData.LevelUpProc(m_FriendUnit, null, m_FriendUnit.m_clsJob.m_nJobLevel - 1, false);


		//リストに登録
		GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Add(this);
	}


	//フレンドデータの動的生成
	public static FriendData CreateFriendData(string strName, int nJobNo, Pos pos, int nImageFrom, int nImageNo, int nAI, int nEye, Color color)
	{
		// m_FriendId, m_AttackType, m_IniStatus and m_SkillNo are left at their defaults here.
		FriendData friend = new FriendData();
		//------------
		//ユニット情報
		friend.m_FriendUnit.m_strName = strName;
		friend.m_FriendUnit.m_clsJob = Job.GetJobMasterData(nJobNo);
		// SetRealStatus runs after the job is assigned, so the real status reflects that job.
		friend.m_FriendUnit.SetRealStatus();
		friend.m_ImageFrom = nImageFrom;
		friend.m_ImageIndex = nImageNo;
		friend.m_ColorR = color.r;
		friend.m_ColorG = color.g;
		friend.m_ColorB = color.b;
		friend.m_ColorA = color.a;
		friend.m_Eye = nEye;	//視界
		friend.m_InitEye = nEye;	//初期視界
							
		friend.m_FriendUnit.m_clsPos = pos;
		friend.m_AINo = nAI;
		return friend;
	}

	//エネミーデータから攻撃タイプを取得する
	public static int GetAttackType(int nAiNo)
	{
		// Enemy AI numbers not listed here give C_ATTACK_NORMAL; three AI numbers share
		// C_ATTACK_ICE.
		var nAttack = C_ATTACK_NORMAL;	//通常攻撃
		switch (nAiNo) {
		case	EnemyData.C_AI_FIRE:		//炎属性攻撃
			nAttack = C_ATTACK_FIRE;
			break;
		case	EnemyData.C_AI_POISON:		//毒属性攻撃
			nAttack = C_ATTACK_POISON;
			break;
		case	EnemyData.C_AI_SUMI:		//スミ
			nAttack = C_ATTACK_SUMI;
			break;
		case	EnemyData.C_AI_LEVELDOWN:		//レベルダウン属性攻撃
			nAttack = C_ATTACK_LEVELDOWN;
			break;
		case	EnemyData.C_AI_HELFIRE:		//氷属性攻撃・Ｂ
		case	EnemyData.C_AI_HIFIRE:		//氷属性攻撃・Ａ
		case	EnemyData.C_AI_QUEEN: //氷属性攻撃
			nAttack = C_ATTACK_ICE;
			break;
		}

		return nAttack;
	}

	//攻撃手段情報　ログ表示用
	public string GetAttackName()
	{
		// Any other attack type returns the empty string.
		string strReturn = string.Empty;
		switch(m_AttackType) {
		case	C_ATTACK_NORMAL:
			strReturn = "通常攻撃";
			break;
		case	C_ATTACK_FIRE:
			strReturn = "ファイア";
			break;
		case	C_ATTACK_ICE:
			strReturn = "アイスバレット";
			break;
		case	C_ATTACK_POISON:
			strReturn = "毒攻撃";
			break;
		case	C_ATTACK_SUMI:
			strReturn = "スミ";
			break;
		case	C_ATTACK_LEVELDOWN:
			strReturn = "レベルダウン";
			break;
		}
		return strReturn;
	}

	/// <summary>
	/// フレンドIDの作成
	/// </summary>
	public static long	CreateFriendId()
	{
		m_nIdCnt++;
		// Adding the counter keeps IDs apart within one tick: two calls at tick T give T+1 and
		// T+2. The counter is static and is not saved with the data.
		return DateTime.Now.Ticks + m_nIdCnt;
	}
}
