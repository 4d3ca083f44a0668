/*
 * Fills the equipment detail screen for m_TargetItem when it starts, and closes it on request.
 * Start refreshes the item's real status, then writes the name, icon, type, upgrade count and
 * price. It fills two status panels: current real values with GetRealDiffStatus, and base values
 * with GetBaseDiffStatus, each number coloured by SetDiffColor. The two diff methods pick the
 * player unit's equipment slots the item would take, then combine the item's status with the
 * statuses of the items it would displace. Trait slot labels also receive the trait ID that
 * EquipeCommentDisp uses for its hold pop-up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 装備品の詳細情報表示クラス
/// </summary>
public class EquipeDetail : MonoBehaviour {
	
	// 詳細表示対象データ
	public ItemData	m_TargetItem;

	// Use this for initialization
	void Start () {
		TextEdit tedit = new TextEdit();

		// The real status must be refreshed before m_clsRealStatus is read for the top panel and
		// by GetRealDiffStatus.
		m_TargetItem.SetRealStatus( m_TargetItem );

		// 基礎表示系
		tedit.SetGuiText( "EquipeDetailMessage/InfItemName", m_TargetItem.GetName() );
		Image im = GameObject.Find( "EquipeDetailMessage/InfItemImage" ).GetComponent<Image>();
		im.sprite = ItemData.m_arrIcon[m_TargetItem.m_nImageIndex];
		tedit.SetGuiText( "TypeLabel/Value", GameMain.GetItemDivName( m_TargetItem ) );
		// Shows, for example, "2 / 5" for two upgrades out of a limit of five.
		tedit.SetGuiText( "UpgradeLabel/Value",  m_TargetItem.m_nUpgradeNum.ToString() + " / " + m_TargetItem.m_nUpgradeLimit.ToString() );
		tedit.SetGuiText( "SelLabel/Value",  m_TargetItem.m_nSelPrice.ToString() + "G" );

		// ステータス系
		string[] panelName = { "NowStStPanel", "BaseStStPanel" };
		// Top panel: real values with their difference against the gear now equipped. Bottom
		// panel: the same for base values.
		SetStatusString( panelName[0], "Value", m_TargetItem.m_clsRealStatus );
		SetDiffString( panelName[0], "Diff", GetRealDiffStatus() );
		SetStatusString( panelName[1], "Value", m_TargetItem.GetBaseStatus() );
		SetDiffString( panelName[1], "Diff", GetBaseDiffStatus() );

		tedit.SetGuiText( "EqpCommentLabel/InfItemComment", m_TargetItem.GetComment() );

		// Three trait labels are filled. Unchecked items show ？？？ on every label. Labels past
		// m_nSlotNum are greyed as unavailable. Labels within it show the trait name, or stay
		// blank when the slot list is shorter.
		for ( int i = 0; i < 3; i++ ) {
			if ( m_TargetItem.m_bCheckFlg == true ) {
				if ( i < m_TargetItem.m_nSlotNum ) {
					if ( i < m_TargetItem.m_arrSlot.Count ) {
						// Setting m_TypeNo hands the trait ID to the label's EquipeCommentDisp, so
						// holding the label shows this trait's description.
						tedit.SetGuiText( "EquipeTypePanel/Type" + i + "Label/Value", ((EquipeTypeData)m_TargetItem.m_arrSlot[i]).m_strName );
						GameObject.Find("EquipeTypePanel/Type"+i+"Label").GetComponent<EquipeCommentDisp>().m_TypeNo = ((EquipeTypeData)m_TargetItem.m_arrSlot[i]).m_nTypeId;
					} else {
						tedit.SetGuiText( "EquipeTypePanel/Type" + i + "Label/Value", string.Empty );
						// -1 goes to every label without a trait; the hold pop-up opens only if
						// the master has an entry with that ID.
						GameObject.Find("EquipeTypePanel/Type"+i+"Label").GetComponent<EquipeCommentDisp>().m_TypeNo = -1;
					}
				} else {
					tedit.SetGuiText( "EquipeTypePanel/Type" + i + "Label/Value", "特性追加不可" );
					// Value and caption both turn grey at half alpha to mark the slot as unusable.
					tedit.SetGuiColor( "EquipeTypePanel/Type" + i + "Label/Value", 0.5f, 0.5f, 0.5f, 0.5f );
					tedit.SetGuiColor( "EquipeTypePanel/Type" + i + "Label/Label", 0.5f, 0.5f, 0.5f, 0.5f );
					GameObject.Find("EquipeTypePanel/Type"+i+"Label").GetComponent<EquipeCommentDisp>().m_TypeNo = -1;
				}
			} else {
				tedit.SetGuiText( "EquipeTypePanel/Type" + i + "Label/Value", "？？？" );
				GameObject.Find("EquipeTypePanel/Type"+i+"Label").GetComponent<EquipeCommentDisp>().m_TypeNo = -1;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/**
	 * ステータス詳細文字列描画
	 */
	void SetStatusString( string strPanel, string strColumn, Status sts ) {
		TextEdit tedit = new TextEdit();

		// "+0;-0" gives positives and zero a plus sign: 5 shows "+5", -3 shows "-3", and 0 shows
		// "+0".
		tedit.SetGuiText( strPanel + "/StrLabel/" + strColumn, sts.m_nStr.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/VitLabel/" + strColumn, sts.m_nVit.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/DexLabel/" + strColumn, sts.m_nDex.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/AgiLabel/" + strColumn, sts.m_nAgi.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/IntLabel/" + strColumn, sts.m_nInt.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/MndLabel/" + strColumn, sts.m_nMnd.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/LucLabel/" + strColumn, sts.m_nLuc.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/HpLabel/" + strColumn, sts.m_nMaxHp.ToString("+0;-0") );
		tedit.SetGuiText( strPanel + "/StmLabel/" + strColumn, sts.m_nMaxStamina.ToString("+0;-0") );
		
		// Colour follows the sign of the same value, so totals and differences share one scheme.
		SetDiffColor( strPanel + "/StrLabel/" + strColumn, sts.m_nStr );
		SetDiffColor( strPanel + "/VitLabel/" + strColumn, sts.m_nVit );
		SetDiffColor( strPanel + "/DexLabel/" + strColumn, sts.m_nDex );
		SetDiffColor( strPanel + "/AgiLabel/" + strColumn, sts.m_nAgi );
		SetDiffColor( strPanel + "/IntLabel/" + strColumn, sts.m_nInt );
		SetDiffColor( strPanel + "/MndLabel/" + strColumn, sts.m_nMnd );
		SetDiffColor( strPanel + "/LucLabel/" + strColumn, sts.m_nLuc );
		SetDiffColor( strPanel + "/HpLabel/" + strColumn, sts.m_nMaxHp );
		SetDiffColor( strPanel + "/StmLabel/" + strColumn, sts.m_nMaxStamina );
	}

	/**
	 * 装備補正ステータス詳細文字列描画
	 */
	void SetDiffString( string strPanel, string strColumn, Status sts ) {
		TextEdit tedit = new TextEdit();

		// Same as SetStatusString but in brackets: 4 shows "(+4)", -2 shows "(-2)", and 0 shows
		// "(+0)".
		tedit.SetGuiText( strPanel + "/StrLabel/" + strColumn, sts.m_nStr.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/VitLabel/" + strColumn, sts.m_nVit.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/DexLabel/" + strColumn, sts.m_nDex.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/AgiLabel/" + strColumn, sts.m_nAgi.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/IntLabel/" + strColumn, sts.m_nInt.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/MndLabel/" + strColumn, sts.m_nMnd.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/LucLabel/" + strColumn, sts.m_nLuc.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/HpLabel/" + strColumn, sts.m_nMaxHp.ToString( "(+0);(-0)" ) );
		tedit.SetGuiText( strPanel + "/StmLabel/" + strColumn, sts.m_nMaxStamina.ToString( "(+0);(-0)" ) );
		
		SetDiffColor( strPanel + "/StrLabel/" + strColumn, sts.m_nStr );
		SetDiffColor( strPanel + "/VitLabel/" + strColumn, sts.m_nVit );
		SetDiffColor( strPanel + "/DexLabel/" + strColumn, sts.m_nDex );
		SetDiffColor( strPanel + "/AgiLabel/" + strColumn, sts.m_nAgi );
		SetDiffColor( strPanel + "/IntLabel/" + strColumn, sts.m_nInt );
		SetDiffColor( strPanel + "/MndLabel/" + strColumn, sts.m_nMnd );
		SetDiffColor( strPanel + "/LucLabel/" + strColumn, sts.m_nLuc );
		SetDiffColor( strPanel + "/HpLabel/" + strColumn, sts.m_nMaxHp );
		SetDiffColor( strPanel + "/StmLabel/" + strColumn, sts.m_nMaxStamina );
	}

	/**
	 * 装備時の変動ステータスを取得
	 */
	public Status GetRealDiffStatus() {
		// indexArr collects the unit equipment slots whose items the target would displace. Only
		// those feed the sum, so if the target fits a free slot, its status is combined with an
		// empty Status.
		ItemData targetItem;
		ArrayList	indexArr = new ArrayList();
		ArrayList curArr = GameMain.m_PlayerData.m_BagItemArray;
		ItemData[] unitEquip = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe;
		int equipIndex = -1;
		
		targetItem = m_TargetItem;
		
		// Non-equipment items return a new Status, so both diff columns show whatever a fresh
		// Status holds.
		if ( targetItem.m_nItemDivMain != (int)ItemData.C_ITEM_DIV_MODE.EQUIPE ) {
			return new Status();
		}
		
		switch ( targetItem.m_nItemDivEquipe ) {
		case (int)Status.EQUIPE_DIV_MODE.HAND:
			// One-handed: the hand slots are HAND*2 and HAND*2+1. The scan stops at a two-handed
			// item, and the first empty slot is taken with nothing displaced. If neither slot is
			// free, the item in HAND*2 is displaced. Example: HAND*2 holds a one-handed item and
			// HAND*2+1 is empty, so indexArr stays empty.
			if ( targetItem.m_nItemDivHand == (int)ItemData.C_ITEM_HAND_TYPE.ONE ) {
				for ( int i = 0; i < 2; i++ ) {
					if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i] != null && unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i].m_nItemDivHand == (int)ItemData.C_ITEM_HAND_TYPE.TWO ) {
						break;
					}
					if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i] == null ) {
						equipIndex = ((int)Status.EQUIPE_DIV_MODE.HAND*2) + i;
						break;
					}
				}
				if ( equipIndex == -1 ) {
					indexArr.Add( (int)Status.EQUIPE_DIV_MODE.HAND*2 );
					equipIndex = (int)Status.EQUIPE_DIV_MODE.HAND*2;
				}
			} else {
				// Two-handed: every occupied hand slot is displaced, so two one-handed items both
				// count against the target.
				for ( int i = 0; i < 2; i++ ) {
					if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i] != null ) {
						indexArr.Add( ((int)Status.EQUIPE_DIV_MODE.HAND*2) + i );
					}
				}
				equipIndex = (int)Status.EQUIPE_DIV_MODE.HAND*2;
			}
			break;
		case (int)Status.EQUIPE_DIV_MODE.ARMOR:
			// Armor, helmet and shoes each use a single slot and displace its occupant when there
			// is one.
			if ( unitEquip[(int)Status.EQUIPE_DIV_MODE.ARMOR*2] != null ) {
				indexArr.Add( (int)Status.EQUIPE_DIV_MODE.ARMOR*2 );
			}
			equipIndex = (int)Status.EQUIPE_DIV_MODE.ARMOR*2;
			break;
		case (int)Status.EQUIPE_DIV_MODE.HELMET:
			if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HELMET*2)-1] != null ) {
				indexArr.Add( ((int)Status.EQUIPE_DIV_MODE.HELMET*2)-1 );
			}
			equipIndex = ((int)Status.EQUIPE_DIV_MODE.HELMET*2)-1;
			break;
		case (int)Status.EQUIPE_DIV_MODE.SHOES:
			if ( unitEquip[(int)Status.EQUIPE_DIV_MODE.SHOES+1] != null ) {
				indexArr.Add( (int)Status.EQUIPE_DIV_MODE.SHOES+1 );
			}
			equipIndex = (int)Status.EQUIPE_DIV_MODE.SHOES+1;
			break;
		case (int)Status.EQUIPE_DIV_MODE.RING:
			// Rings use two slots starting at RING+1. A free slot means nothing is displaced;
			// otherwise the ring in the first slot is displaced.
			for ( int i = 0; i < 2; i++ ) {
				if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.RING+1) + i] == null ) {
					equipIndex = ((int)Status.EQUIPE_DIV_MODE.RING+1) + i;
					break;
				}
			}
			if ( equipIndex == -1 ) {
				indexArr.Add( (int)Status.EQUIPE_DIV_MODE.RING+1 );
				equipIndex = (int)Status.EQUIPE_DIV_MODE.RING+1;
			}
			break;
		}

		Status diffSt = new Status();
		// Statuses of the displaced items are summed with AddData, then combined with the target's
		// status by DiffData.
		for ( int i = 0; i < indexArr.Count; i++ ) {
			diffSt.AddData( unitEquip[(int)indexArr[i]].m_clsRealStatus );
		}

		// DiffData acts on the value returned by Clone(), not on m_clsRealStatus itself.
		Status baseSt = targetItem.m_clsRealStatus.Clone();
		baseSt.DiffData( diffSt );

		return baseSt;
	}

	/**
	 * 装備時の変動ステータスを取得
	 */
	public Status GetBaseDiffStatus() {
		// Chooses displaced slots exactly as GetRealDiffStatus does, but reads GetBaseStatus() of
		// the target and of each displaced item, feeding the bottom panel's diff column.
		ItemData targetItem;
		ArrayList	indexArr = new ArrayList();
		ArrayList curArr = GameMain.m_PlayerData.m_BagItemArray;
		ItemData[] unitEquip = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe;
		int equipIndex = -1;
		
		targetItem = m_TargetItem;
		
		if ( targetItem.m_nItemDivMain != (int)ItemData.C_ITEM_DIV_MODE.EQUIPE ) {
			return new Status();
		}
		
		switch ( targetItem.m_nItemDivEquipe ) {
		case (int)Status.EQUIPE_DIV_MODE.HAND:
			if ( targetItem.m_nItemDivHand == (int)ItemData.C_ITEM_HAND_TYPE.ONE ) {
				for ( int i = 0; i < 2; i++ ) {
					if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i] != null && unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i].m_nItemDivHand == (int)ItemData.C_ITEM_HAND_TYPE.TWO ) {
						break;
					}
					if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i] == null ) {
						equipIndex = ((int)Status.EQUIPE_DIV_MODE.HAND*2) + i;
						break;
					}
				}
				if ( equipIndex == -1 ) {
					indexArr.Add( (int)Status.EQUIPE_DIV_MODE.HAND*2 );
					equipIndex = (int)Status.EQUIPE_DIV_MODE.HAND*2;
				}
			} else {
				for ( int i = 0; i < 2; i++ ) {
					if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HAND*2) + i] != null ) {
						indexArr.Add( ((int)Status.EQUIPE_DIV_MODE.HAND*2) + i );
					}
				}
				equipIndex = (int)Status.EQUIPE_DIV_MODE.HAND*2;
			}
			break;
		case (int)Status.EQUIPE_DIV_MODE.ARMOR:
			if ( unitEquip[(int)Status.EQUIPE_DIV_MODE.ARMOR*2] != null ) {
				indexArr.Add( (int)Status.EQUIPE_DIV_MODE.ARMOR*2 );
			}
			equipIndex = (int)Status.EQUIPE_DIV_MODE.ARMOR*2;
			break;
		case (int)Status.EQUIPE_DIV_MODE.HELMET:
			if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.HELMET*2)-1] != null ) {
				indexArr.Add( ((int)Status.EQUIPE_DIV_MODE.HELMET*2)-1 );
			}
			equipIndex = ((int)Status.EQUIPE_DIV_MODE.HELMET*2)-1;
			break;
		case (int)Status.EQUIPE_DIV_MODE.SHOES:
			if ( unitEquip[(int)Status.EQUIPE_DIV_MODE.SHOES+1] != null ) {
				indexArr.Add( (int)Status.EQUIPE_DIV_MODE.SHOES+1 );
			}
			equipIndex = (int)Status.EQUIPE_DIV_MODE.SHOES+1;
			break;
		case (int)Status.EQUIPE_DIV_MODE.RING:
			for ( int i = 0; i < 2; i++ ) {
				if ( unitEquip[((int)Status.EQUIPE_DIV_MODE.RING+1) + i] == null ) {
					equipIndex = ((int)Status.EQUIPE_DIV_MODE.RING+1) + i;
					break;
				}
			}
			if ( equipIndex == -1 ) {
				indexArr.Add( (int)Status.EQUIPE_DIV_MODE.RING+1 );
				equipIndex = (int)Status.EQUIPE_DIV_MODE.RING+1;
			}
			break;
		}
		
		Status diffSt = new Status();
		for ( int i = 0; i < indexArr.Count; i++ ) {
			diffSt.AddData( unitEquip[(int)indexArr[i]].GetBaseStatus() );
		}
		
		Status baseSt = targetItem.GetBaseStatus();
		baseSt.DiffData( diffSt );
		
		return baseSt;
	}

	/**
	 * 数値に応じて文字色を設定
	 */
	public void SetDiffColor( string strName, int nValue ) {
		TextEdit textEdit = new TextEdit();

		// Negative values are red, positive values light blue, and zero black, all at full alpha.
		if ( nValue < 0 ) {
			textEdit.SetGuiColor( strName, 1.0f, 0.0f, 0.0f, 1.0f );
		} else if ( nValue > 0 ) {
			textEdit.SetGuiColor( strName, 0.0f, 0.5f, 1.0f, 1.0f );
		} else {
			textEdit.SetGuiColor( strName, 0.0f, 0.0f, 0.0f, 1.0f );
		}
	}

	/**
	 * 画面削除
	 */
	public void CloseDisp() {
		// Destroy takes effect at the end of the frame, so the lines below still run.
		Destroy( gameObject );

		// 所持品操作しているか確認
		if ( GameMain.m_ItemSelectMessage == null ) {
			GameMain.m_MessageObject.SetActive( false );
		}

		// Resets the static GameButton.m_KeyStopFlg to false when the screen closes.
		GameButton.m_KeyStopFlg = false;
	}
}
