/*
 * Handles the in-game control buttons: m_KeyDiv makes an instance a move, attack, skill or card
 * button, and m_KeyNo picks its direction or slot. Update polls the pointer each frame and
 * hit-tests it against this object's 2D collider. While the button is held, it moves the player,
 * tints the button, or counts hold frames toward a rest or a description popup. OnMouseUpAsButton
 * turns a short press into AttackExecute, SkillExecute or CardExecute. Actions are refused during
 * the enemy turn, during a running player motion, or while the static m_KeyStopFlg is set;
 * CardExecute sets it and Update clears it after the delayed card effect.
 */
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------
//ゲーム中のボタンの処理用のクラス
//--------------------------------------------------
public class GameButton : MonoBehaviour
{
	/// <summary>
	/// Values of m_KeyDiv; Update, OnMouseUpAsButton and Start branch on them.
	/// </summary>
	public const int C_DIV_MOVE = 0;
	public const int C_DIV_ATTACK = 1;
	public const int C_DIV_SKILL = 2;
	public const int C_DIV_CARD = 3;

	/// <summary>
	/// Values of m_KeyNo for move buttons; MoveExecute maps each to a one-cell offset, for example
	/// C_KEY_LU to (-1,-1) and C_KEY_RD to (1,1).
	/// </summary>
	public const int C_KEY_LU = 0; //7
	public const int C_KEY_CU = 1; //8
	public const int C_KEY_RU = 2; //9
	public const int C_KEY_LC = 3; //4
	public const int C_KEY_RC = 4; //6
	public const int C_KEY_LD = 5; //1
	public const int C_KEY_CD = 6; //2
	public const int C_KEY_RD = 7; //3

	//ボタンに指定するボタンの区分けの指定用
	public int m_KeyDiv;
	//ボタンに指定するボタン番号の指定用
	public int m_KeyNo;
	//同じボタンを押し続けている時間
	public int m_FrameCnt;

	//カード番号
	public int m_CardNo;
	//カードID
	public int m_CardId;

	//キー全部が押せなくなる
	public static bool m_KeyStopFlg;

	//スキルメッセージオブジェクト
	public GameObject m_SkillMessage;
	//カードメッセージオブジェクト
	public GameObject m_CardMessage;

	//カードのイメージのオブジェクト
	public GameObject m_CardImage;
	//カードの演出用フラグ
	public bool m_MotionFlg;
	//カードの演出遅延用
	public int m_Derey;
	//カードの使用フラグ
	public bool m_ExecuteFlg;

	/// <summary>
	/// Pointer position in screen space with z forced to 10, and its world-space conversion; both
	/// are refreshed in Update for the collider hit test.
	/// </summary>
	Vector3 mousePos;
	Vector3 worldMousePos;

	//--------------------------------------------------
	//開始時に実行
	//--------------------------------------------------
	void Start ()
	{
		//フレーム時間のクリア
		m_FrameCnt = 0;
		// m_KeyStopFlg is static, so each button's Start clears the one lock shared by all
		// buttons.
		m_KeyStopFlg = false;

		//カードの区分場合
		if (m_KeyDiv == C_DIV_CARD) {
			//イメージを提示
			m_CardImage = gameObject.transform.FindChild ("Image").gameObject;
			//イメージを設定
			m_CardImage.GetComponent<Image> ().sprite = CardData.GetFromMaster (m_CardId).GetSprite ();

			// Starts the rise animation in Update: after m_Derey frames the image climbs 10 units
			// per frame until it reaches y 0.
			m_MotionFlg = true;
		}
	}

	//--------------------------------------------------
	//マウスでボタンを押したとき
	//--------------------------------------------------
	void OnMouseUpAsButton ()
	{
		// While a card is being played, every button ignores releases.
		if (m_KeyStopFlg) {
			return;
		}

		//区分が攻撃の場合
		if (m_KeyDiv == C_DIV_ATTACK && m_FrameCnt < Application.targetFrameRate) {
			// A release counts as an attack only if the hold lasted fewer than targetFrameRate
			// frames; at 60, a release before 60 frames attacks, while holding to 60 triggers the
			// rest in Update instead.
			AttackExecute ();
		}

		//区分がスキルの場合
		if (m_KeyDiv == C_DIV_SKILL && m_FrameCnt < Application.targetFrameRate / 2) {
			// Skill and card buttons use half that threshold, 30 frames at 60; longer holds open
			// the description popup instead of acting.
			SkillExecute ();
		}

		//区分がカードの場合
		if (m_KeyDiv == C_DIV_CARD && m_FrameCnt < Application.targetFrameRate / 2) {
			CardExecute ();
		}
	}

	//--------------------------------------------------
	//毎フレーム更新
	//--------------------------------------------------
	void Update ()
	{
		//演出フラグがONの場合
		if (m_MotionFlg) {
			// Trace with the image starting at y -35: -25, -15, -5, then 5, which is clamped to 0
			// and ends the motion; an image already at or above 0 is snapped to 0 on the first
			// step.
			if (m_Derey > 0) {
				m_Derey -= 1;
			} else {

				//押したカード演出
				RectTransform RectTransform = m_CardImage.GetComponent<RectTransform> ();
				RectTransform.localPosition = new Vector3 (RectTransform.localPosition.x, RectTransform.localPosition.y + 10, 0);

				//戻ったら終了
				if (RectTransform.localPosition.y >= 0) {
					RectTransform.localPosition = new Vector3 (RectTransform.localPosition.x, 0, 0);
					m_MotionFlg = false;
				}
			}
		}

		if (m_ExecuteFlg) {
			// The counter keeps the value left by the press, because the early return below skips
			// the reset while m_KeyStopFlg is set; a press held more than 4 frames therefore runs
			// the card on the next frame, otherwise it waits until the count passes 4.
			if (m_FrameCnt > 4) {
				CardData cardData = CardData.GetFromMaster (m_CardId);
				cardData.CardExecute ();

				//まだ所持していれば墓地に移動
				if (GameMain.m_PlayerData.m_HandArray.Count > m_CardNo && (int)GameMain.m_PlayerData.m_HandArray [m_CardNo] == m_CardId) {
					GameMain.m_PlayerData.m_GraveyardArray.Add (GameMain.m_PlayerData.m_HandArray [m_CardNo]);
					GameMain.m_PlayerData.m_HandArray.RemoveAt (m_CardNo);
				}

				// Clearing the shared lock re-enables every button.
				m_KeyStopFlg = false;
				m_ExecuteFlg = false;

			} else {
				m_FrameCnt++;
			}
		}

		// On these early returns the hold counters, tint and popups are left untouched until input
		// is accepted again.
		if (m_KeyStopFlg || GameDisp.m_EnemyTurn) {
			return;
		}

		// 死亡時は処理をしない
		if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp <= 0) {
			return;
		}
		bool ButtonPushFlg = false;

		// マウスの座標を取得
		mousePos = Input.mousePosition;
		// ScreenToWorldPoint needs a depth from the camera; only x and y of the result are used
		// for the 2D overlap test.
		mousePos.z = 10;
		worldMousePos = Camera.main.ScreenToWorldPoint (mousePos);
		Vector2 screenPos = (Vector2)worldMousePos;
		// クリックした座標にコライダを持つオジェクトはあるか！？
		Collider2D collider = Physics2D.OverlapPoint (screenPos);
		// The button counts as pressed only when the collider found at the pointer is this
		// object's own; a held left mouse button or any touch counts as holding it.
		if (collider == GetComponent<Collider2D> ()) {
			if (Input.GetMouseButton (0) || Input.touchCount > 0) {
				//区分が移動の場合
				switch (m_KeyDiv) {
				case C_DIV_MOVE:
					// Move buttons act on every held frame; MoveExecute's own motion and
					// enemy-turn checks decide when a repeated move can start.
					MoveExecute ();
					this.gameObject.GetComponent<Image> ().color = new Color (1, 1, 0);
					break;
				case C_DIV_ATTACK:
					//押してる時間延長
					m_FrameCnt += 1;
					// Holding for targetFrameRate frames with stamina above 0 rests: the turn
					// passes, HP grows by m_nRegene, and ExecuteBuff runs with C_TMG_ACTIVE.
					// m_FrameCnt is not reset here.
					if (m_FrameCnt >= Application.targetFrameRate && !GameDisp.m_EnemyTurn && GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina > 0) {						
						//ターンを進める
						GameDisp.ChangeTurn ();
						//回復１
						GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.AddData (Status.C_SET_DAT_NHP, GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nRegene);
						//回復パネルを追加する
						GameMain.SetMessageLog (GameMain.m_PlayerData.m_PlayerUnit.m_strName + "は休憩して体力を回復した");
						//ターン経過時の自分の体力回復
						GameMain.m_PlayerData.m_PlayerUnit.ExecuteBuff (BuffData.C_TMG_ACTIVE);
					}
					break;
				case C_DIV_SKILL:
					//押してる時間延長
					m_FrameCnt += 1;
					//スキルメッセージゅびゅぽで
					if (m_FrameCnt >= Application.targetFrameRate / 2 && m_SkillMessage == null) {
						//キー番号
						int SkillKeyNo = int.Parse (gameObject.name.Substring (gameObject.name.Length - 1, 1));

						// The slot number is the last character of the object's name, so a name
						// ending in 2 reads slot 2. The popup opens only if the player has more
						// skills than that number, and only while m_SkillMessage is null, so each
						// button has at most one.
						if (SkillKeyNo < GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count) {
							//スキルメッセージ枠の提示
							m_SkillMessage = Instantiate (Resources.Load ("Prefab/DSkillComment")) as GameObject;
							// The popup's text children are then found by global name, and each is
							// written twice, for the main and the _Back copy.
							m_SkillMessage.transform.SetParent (GameObject.Find ("ControlMaskPanel").transform, false);
							m_SkillMessage.name = "DSkillComment";

							SkillData SkillData = GameMain.m_PlayerData.GetPlayerEquipeSkill (m_KeyNo);

							GameObject.Find ("DSkillCommentName").GetComponent<Text> ().text = SkillData.m_strName;
							GameObject.Find ("DSkillCommentName_Back").GetComponent<Text> ().text = SkillData.m_strName;
							GameObject.Find ("DSkillCommentText").GetComponent<Text> ().text = SkillData.m_strComment;
							GameObject.Find ("DSkillCommentText_Back").GetComponent<Text> ().text = SkillData.m_strComment;
							if (SkillData.m_nSkillDiv == 1) {
								GameObject.Find ("DSkillDivText").GetComponent<Text> ().text = "アクティブ";
								GameObject.Find ("DSkillDivText_Back").GetComponent<Text> ().text = "アクティブ";
							} else {
								GameObject.Find ("DSkillDivText").GetComponent<Text> ().text = "パッシブ";
								GameObject.Find ("DSkillDivText_Back").GetComponent<Text> ().text = "パッシブ";
							}
						}
					}
					break;
				case C_DIV_CARD:
					//押してる時間延長
					m_FrameCnt += 1;
					//スキルメッセージゅびゅぽで
					if (m_FrameCnt >= Application.targetFrameRate / 2 && m_CardMessage == null) {
						// The card popup reuses the skill description prefab and fills the same
						// named texts from CardData, with GetTypeName in the category text.
						CardData CardData = CardData.GetFromMaster (m_CardId);

						//スキルメッセージ枠の提示
						m_CardMessage = Instantiate (Resources.Load ("Prefab/DSkillComment")) as GameObject;
						m_CardMessage.transform.SetParent (GameObject.Find ("ControlMaskPanel").transform, false);
						m_CardMessage.name = "DSkillComment";

						GameObject.Find ("DSkillCommentName").GetComponent<Text> ().text = CardData.m_strName;
						GameObject.Find ("DSkillCommentName_Back").GetComponent<Text> ().text = CardData.m_strName;
						GameObject.Find ("DSkillCommentText").GetComponent<Text> ().text = CardData.m_strComment;
						GameObject.Find ("DSkillCommentText_Back").GetComponent<Text> ().text = CardData.m_strComment;
						GameObject.Find ("DSkillDivText").GetComponent<Text> ().text = CardData.GetTypeName ();
						GameObject.Find ("DSkillDivText_Back").GetComponent<Text> ().text = CardData.GetTypeName ();
					}
					break;
				}

				// Set for every division once the button is held over its collider, so the release
				// branch below is skipped this frame.
				ButtonPushFlg = true;
			}
		}

		//押してない場合
		if (!ButtonPushFlg) {
			//区分が移動の場合
			switch (m_KeyDiv) {
			case C_DIV_MOVE:
				// Without a hold, a move button goes back to white from the yellow tint; the other
				// divisions reset their hold count and destroy any open popup.
				this.gameObject.GetComponent<Image> ().color = new Color (1, 1, 1);
				break;
			case C_DIV_ATTACK:
				//押してる時間リセット
				m_FrameCnt = 0;
				break;
			case C_DIV_SKILL:
				//押してる時間リセット
				m_FrameCnt = 0;

				//スキルメッセージがあれば削除する
				if (m_SkillMessage != null) {
					Destroy (m_SkillMessage);
				}
				break;
			case C_DIV_CARD:
				//押してる時間リセット
				m_FrameCnt = 0;

				//スキルメッセージがあれば削除する
				if (m_CardMessage != null) {
					Destroy (m_CardMessage);
				}
				break;
			}
		}
	}

	//--------------------------------------------------
	//移動処理
	//--------------------------------------------------
	void MoveExecute ()
	{
		// Facing is set before the wall and unit checks, so a blocked move still turns the player
		// without using the turn.
		UnitData clsPlayerUnit = GameMain.m_PlayerData.m_PlayerUnit;
		GameDisp GameDisp = GameMain.m_GameDispObject.GetComponent<GameDisp> ();
		Pos Addpos = null;
		Pos Nextpos = null;

		// モーション中は処理をしない
		if (clsPlayerUnit.m_MotionFrame > 0) {
			return;
		}

		if (GameDisp.m_EnemyTurn) {
			return;
		}

		//キーの方向にあわせて移動先のセルの提示
		switch (m_KeyNo) {
		case C_KEY_LU:
			Addpos = new Pos (-1, -1);
			// The direction codes set here are what AttackExecute and SkillExecute read: up keys
			// give 3, left 1, right 2 and down keys 0; diagonal keys take the code of their
			// vertical part.
			clsPlayerUnit.m_nDirection = 3;
			break;
		case C_KEY_CU:
			Addpos = new Pos (0, -1);
			clsPlayerUnit.m_nDirection = 3;
			break;
		case C_KEY_RU:
			Addpos = new Pos (1, -1);
			clsPlayerUnit.m_nDirection = 3;
			break;
		case C_KEY_LC:
			Addpos = new Pos (-1, 0);
			clsPlayerUnit.m_nDirection = 1;
			break;
		case C_KEY_RC:
			Addpos = new Pos (1, 0);
			clsPlayerUnit.m_nDirection = 2;
			break;
		case C_KEY_LD:
			Addpos = new Pos (-1, 1);
			clsPlayerUnit.m_nDirection = 0;
			break;
		case C_KEY_CD:
			Addpos = new Pos (0, 1);
			clsPlayerUnit.m_nDirection = 0;
			break;
		case C_KEY_RD:
			Addpos = new Pos (1, 1);
			clsPlayerUnit.m_nDirection = 0;
			break;
		}

		//移動先の位置の作成
		Nextpos = clsPlayerUnit.m_clsPos.Add (Addpos);

		//移動先が壁の場合
		if (GameMain.m_AdvInf.m_NowMapData.m_MapData [Nextpos.pY] [Nextpos.pX].m_CellNo != MapData.C_CELL_ROOM) {
			// The map is indexed row first, [y][x]; any cell other than C_CELL_ROOM blocks the
			// move and the turn is kept.
			return;
		}

		//移動先に別のユニットがいる場合
		if (GameMain.m_AdvInf.m_NowMapData.GetCellData (Nextpos).m_UnitData != null) {
			// A unit on the target cell blocks the move unless its m_nUnitDiv is C_UNT_FRIEND.
			if (GameMain.m_AdvInf.m_NowMapData.GetCellData (Nextpos).m_UnitData.m_nUnitDiv != UnitData.C_UNT_FRIEND) {
				return;
			}
		}

		// 移動 & 移動先表示
		clsPlayerUnit.MotionSet (UnitData.C_MTN_MOVE, GameDisp.m_PlayerObject, clsPlayerUnit.m_clsPos.Add (Addpos), -1, UnitData.m_MoveFrame, false);
		GameDisp.CameraMoveSet (clsPlayerUnit.m_clsPos, UnitData.m_MoveFrame);

		//ターンを進める
		GameDisp.ChangeTurn ();
	}

	//--------------------------------------------------
	//攻撃処理
	//--------------------------------------------------
	void AttackExecute ()
	{
		// Attacks only the straight neighbour in the facing direction, for example facing 1
		// targets (-1, 0); facing codes outside 0 to 3 leave Addpos null.
		UnitData clsPlayerUnit = GameMain.m_PlayerData.m_PlayerUnit;
		GameDisp GameDisp = GameMain.m_GameDispObject.GetComponent<GameDisp> ();
		Pos Addpos = null;

		// モーション中は処理をしない
		if (clsPlayerUnit.m_MotionFrame > 0) {
			return;
		}

		if (GameDisp.m_EnemyTurn) {
			return;
		}

		//方向にあわせて攻撃先のセルの提示
		switch (clsPlayerUnit.m_nDirection) {
		case 3:
			Addpos = new Pos (0, -1);
			clsPlayerUnit.m_nDirection = 3;
			break;
		case 1:
			Addpos = new Pos (-1, 0);
			clsPlayerUnit.m_nDirection = 1;
			break;
		case 2:
			Addpos = new Pos (1, 0);
			clsPlayerUnit.m_nDirection = 2;
			break;
		case 0:
			Addpos = new Pos (0, 1);
			clsPlayerUnit.m_nDirection = 0;
			break;
		}

		//攻撃を記載
		clsPlayerUnit.MotionSet (UnitData.C_MTN_ATTACK, GameDisp.m_PlayerObject, clsPlayerUnit.m_clsPos.Add (Addpos), -1, UnitData.m_AtackFrame, false);

		//ターンを進める
		GameDisp.ChangeTurn ();
	}

	//--------------------------------------------------
	//スキル処理
	//--------------------------------------------------
	void SkillExecute ()
	{
		// Checks run in this order: idle and player turn, filled slot, weapon rules, then stamina.
		// Every refusal returns before ChangeTurn, so a failed skill never uses the turn.
		UnitData clsPlayerUnit = GameMain.m_PlayerData.m_PlayerUnit;
		Pos Addpos = null;

		// モーション中は処理をしない
		if (clsPlayerUnit.m_MotionFrame > 0) {
			return;
		}

		if (GameDisp.m_EnemyTurn) {
			return;
		}

		// スキル所得していなくても処理をしない
		if (GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count <= m_KeyNo) {
			// m_KeyNo must be below the number of learned skills; with 2 skills, only slots 0 and
			// 1 act.
			return;
		}

		//方向にあわせて攻撃先のセルの提示
		switch (clsPlayerUnit.m_nDirection) {
		case 3:
			Addpos = new Pos (0, -1);
			clsPlayerUnit.m_nDirection = 3;
			break;
		case 1:
			Addpos = new Pos (-1, 0);
			clsPlayerUnit.m_nDirection = 1;
			break;
		case 2:
			Addpos = new Pos (1, 0);
			clsPlayerUnit.m_nDirection = 2;
			break;
		case 0:
			Addpos = new Pos (0, 1);
			clsPlayerUnit.m_nDirection = 0;
			break;
		}

		if (m_KeyNo == -1) {
			return;
		}

		//スキルデータ
		SkillData SkillData = GameMain.m_PlayerData.GetPlayerEquipeSkill (m_KeyNo);
		bool ExecuteFlg = false;

		//武器指定対象の場合
		if (SkillData.m_nWeponDiv != -1) {
			//装備武器分だけループさせチェック
			if (clsPlayerUnit.m_arrEquipe [1] != null && clsPlayerUnit.m_arrEquipe [1].m_nItemDivWepon == SkillData.m_nWeponDiv) {
				// A skill tied to a weapon type needs a matching item in slot 0 or 1, or, when
				// either slot is empty, must have the C_WEP_DIV_FIST type.
				ExecuteFlg = true;
			}
			if (clsPlayerUnit.m_arrEquipe [0] != null && clsPlayerUnit.m_arrEquipe [0].m_nItemDivWepon == SkillData.m_nWeponDiv) {
				ExecuteFlg = true;
			}

			//素手扱いならTRUE
			if (clsPlayerUnit.m_arrEquipe [1] == null || clsPlayerUnit.m_arrEquipe [0] == null) {
				if (SkillData.m_nWeponDiv == ItemData.C_WEP_DIV_FIST) {
					ExecuteFlg = true;
				}
			}

			if (!ExecuteFlg) {
				GameMain.SetMessageLog ("対象外の装備のため発動しない");
				return;
			}
		}

		//左右個別武器指定の場合
		ExecuteFlg = true;
		// Effect numbers 244, 249 and 117 additionally need both slots filled and both items of
		// the skill's weapon type.
		if (SkillData.m_nEffectNo == 244 || SkillData.m_nEffectNo == 249 || SkillData.m_nEffectNo == 117) {
			//装備武器分だけループさせチェック
			if (clsPlayerUnit.m_arrEquipe [1] != null && clsPlayerUnit.m_arrEquipe [1].m_nItemDivWepon != SkillData.m_nWeponDiv) {
				ExecuteFlg = false;
			}
			if (clsPlayerUnit.m_arrEquipe [0] != null && clsPlayerUnit.m_arrEquipe [0].m_nItemDivWepon != SkillData.m_nWeponDiv) {
				ExecuteFlg = false;
			}
			if (!ExecuteFlg || clsPlayerUnit.m_arrEquipe [1] == null || clsPlayerUnit.m_arrEquipe [0] == null) {
				GameMain.SetMessageLog ("対象外の装備のため発動しない");
				return;
			}
		}

		ExecuteFlg = true;
		//短剣＋武手
		if (SkillData.m_nEffectNo == 243) {
			// Effect 243 needs both slots filled, each holding an item whose weapon type is 0 or
			// 1.
			if (clsPlayerUnit.m_arrEquipe [1] != null && clsPlayerUnit.m_arrEquipe [1].m_nItemDivWepon != 1 && clsPlayerUnit.m_arrEquipe [1].m_nItemDivWepon != 0) {
				ExecuteFlg = false;
			}
			if (ExecuteFlg && clsPlayerUnit.m_arrEquipe [0] != null && clsPlayerUnit.m_arrEquipe [0].m_nItemDivWepon != 1 && clsPlayerUnit.m_arrEquipe [0].m_nItemDivWepon != 0) {
				ExecuteFlg = false;
			}
			if (!ExecuteFlg || clsPlayerUnit.m_arrEquipe [1] == null || clsPlayerUnit.m_arrEquipe [0] == null) {
				GameMain.SetMessageLog ("対象外の装備のため発動しない");
				return;
			}
		}

		//スタミナを消費する
		if (SkillData.m_nStamina <= clsPlayerUnit.m_clsRealStatus.m_nNowStamina) {
			// The check uses the base cost, but the amount taken is scaled by m_nStaminaRate
			// percent and rounded up; cost 10 at rate 75 takes ceil(7.5) = 8.
			clsPlayerUnit.m_clsRealStatus.m_nNowStamina = clsPlayerUnit.m_clsRealStatus.m_nNowStamina - Mathf.CeilToInt (SkillData.m_nStamina * (clsPlayerUnit.m_clsRealStatus.m_nStaminaRate / 100.0f));
		} else {
			//ターンを使用しない
			GameMain.SetMessageLog ("スタミナが足りないため発動しない");
			return;
		}

		//ターンを進める
		GameDisp.ChangeTurn ();

		//モーションセット
		PlayerSkillMotionSet (clsPlayerUnit, SkillData, Addpos);

		//音を再生
		GameMain.PlaySe ("Flash01");
	}

	//--------------------------------------------------
	//プレイヤー用のスキルエフェクトを流す
	//--------------------------------------------------
	public static void PlayerSkillMotionSet (UnitData ud, SkillData sd, Pos addPos)
	{
		// Picks the motion from the effect number: the first group starts motion 4, all other
		// groups motion 5, aimed at the cell addPos away from the unit. An effect number in no
		// case starts no motion.
		GameDisp GameDisp = GameMain.m_GameDispObject.GetComponent<GameDisp> ();

		switch (sd.m_nEffectNo) {
		//遠距離攻撃系
		case 210:
		case 223:
		case 244:
		case 100:
		case 101:
		case 102:
		case 103:
		case 109:
		case 111:
		case 116:
			//モーション設定
			ud.MotionSet (4, GameDisp.m_PlayerObject, ud.m_clsPos.Add (addPos), sd.m_nSkillIdSkill, UnitData.m_AtackFrame, false);

			break;
		//近距離攻撃系
		/*短剣なし*/
		case 200:
		case 202:
		case 204:
		case 207:
		case 208:
		case 209:
		case 222:
		case 224:
		case 227:
		case 228:
		case 229:
		case 230:
		case 231:
		case 232:
		case 233:
		case 237:
		case 238:
		case 240:
		case 241:
		case 242:
		/*短剣あり*/
		case 243:
		case 249:
		case 250:
		/*まっすぐ前*/
		case 252:
		case 253:
		/*レベル100*/
		case 104:
		case 105:
		case 106:
		case 107:
		case 108:
		case 110:
		case 112:
		case 113:
		case 114:
		case 115:
		case 117:

			ud.MotionSet (5, GameDisp.m_PlayerObject, ud.m_clsPos.Add (addPos), sd.m_nSkillIdSkill, UnitData.m_AtackFrame, false);
			break;

		//AOE
		case 211:
		// When reached from SkillExecute, ChancelTurnChange comes right after the ChangeTurn that
		// SkillExecute has already issued.
		case 225:
		case 226:
		case 257:
			//切断フラグ
			GameDisp.ChancelTurnChange ();
			//モーション設定
			ud.MotionSet (5, GameDisp.m_PlayerObject, ud.m_clsPos.Add (addPos), sd.m_nSkillIdSkill, UnitData.m_AtackFrame, false);

			break;
		//近接系スタミナ戻る
		//sp
		case 245:
		//おかし
		case 246:
		// This group adds back the same scaled amount SkillExecute took, cost 10 at rate 75
		// returning 8, so the skill's net stamina cost is zero.
		case 247:
		case 248:
			//切断フラグ
			GameDisp.ChancelTurnChange ();
			//モーション設定
			ud.MotionSet (5, GameDisp.m_PlayerObject, ud.m_clsPos.Add (addPos), sd.m_nSkillIdSkill, UnitData.m_AtackFrame, false);
			//スキルに対応したスタミナ
			ud.m_clsRealStatus.m_nNowStamina = ud.m_clsRealStatus.m_nNowStamina + Mathf.CeilToInt (sd.m_nStamina * (ud.m_clsRealStatus.m_nStaminaRate / 100.0f));

			break;
		}
	}

	//--------------------------------------------------
	//カード使用処理
	//--------------------------------------------------
	public void CardExecute ()
	{
		// Runs on a short tap. It refuses during a motion, during the enemy turn, or for card type
		// 3, and otherwise flashes the card image. It then sets the shared key lock and
		// m_ExecuteFlg, so Update applies the card a few frames later and moves it to the
		// graveyard.
		CardData CardData = CardData.GetFromMaster (m_CardId);

		// モーション中は処理をしない
		if (GameMain.m_PlayerData.m_PlayerUnit.m_MotionFrame > 0) {
			return;
		}
		if (GameDisp.m_EnemyTurn) {
			return;
		}

		//パッシブならリターン
		if (CardData.m_nCardType == 3) {
			return;
		}

		//イメージを点滅エフェクト
		SkillData.SetEffect (m_CardImage, 5, 4, 2, 5);

		UnitData clsPlayerUnit = GameMain.m_PlayerData.m_PlayerUnit;
		Pos Addpos = null;

		// モーション中は処理をしない
		if (clsPlayerUnit.m_MotionFrame > 0) {
			return;
		}

		if (GameDisp.m_EnemyTurn) {
			return;
		}

		// スキル所得していなくても処理をしない
		if (m_KeyNo == -1) {
			// An m_KeyNo of -1 stops here after the flash has started but before anything is
			// locked or executed.
			return;
		}

		//キー操作をさせない
		m_KeyStopFlg = true;

		//演出を始める
		m_ExecuteFlg = true;
	}
}
