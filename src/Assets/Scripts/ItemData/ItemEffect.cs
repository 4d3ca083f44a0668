/*
 * Applies an item's effect to a unit. EffectExecute switches on clsItem.m_nEffectIndex (the
 * C_EFT_* values). Most cases read parameters from the item's m_arrValue strings, often
 * "key;value" pairs split on ';'. Depending on the case it changes the unit's m_clsRealStatus,
 * m_clsBaseStatus, buffs or type list, runs a skill from GameMain.m_SkillMaster, or acts on the
 * player's bag or the map, logging through GameMain.SetMessageLog. Every call, including one with
 * an index that has no case, ends with ItemData.ItemCheck on the item; nTiming is not read, and
 * Start and Update are empty.
 */
using UnityEngine;

public class ItemEffect : MonoBehaviour {
	/// <summary>
	/// Values 14 to 24 have no case in EffectExecute, so such an item only gets the final
	/// ItemCheck.
	/// </summary>
	public const int C_EFT_ADD = 0;
	public const int C_EFT_MLP = 1;
	public const int C_EFT_RETURN = 2;
	public const int C_EFT_ARROW = 3;
	public const int C_EFT_BULLET = 4;
	public const int C_EFT_STONE = 5;
	public const int C_EFT_FRUMBRG = 6;
	public const int C_EFT_MURAMASA = 7;
	public const int C_EFT_BUFF = 8;
	public const int C_EFT_CURE = 9;
	public const int C_EFT_BADFOOD = 10;
	public const int C_EFT_ALLATACK = 11;
	public const int C_EFT_ALLBUFF = 12;
	public const int C_EFT_SERCH = 13;
	public const int C_EFT_BASE_ADD = 25;
	public const int C_EFT_TYPE_ADD = 26;
	public const int C_EFT_BUFF_FOOD = 27;
	public const int C_EFT_BRAVE_FOOD = 28;
	public const int C_EFT_CURE_FOOD = 29;
	public const int C_EFT_HOLY_WARTER = 30;
	public const int C_EFT_MAP_RELEASE = 31;
	public const int C_EFT_EQUIPE_TYPE = 32;
	public const int C_EFT_DMG_DRUG = 33;
	public const int C_EFT_EXPLODE = 34;
	public const int C_EFT_CALL_MONSTER = 35;
	
	public const int C_TMG_USE = 0;
	public const int C_TMG_HIT = 1;
	public const int C_TMG_EQUIPE = 2;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// clsUnit must be non-null for every case that touches its status. The arrow and bullet cases
	/// use GameMain's player unit instead of clsUnit.
	/// </summary>
	public static void EffectExecute( ItemData clsItem, UnitData clsUnit, int nTiming ) {
		string[] arrValue;
		Status clsData;
		int nWork, i ;
		System.Text.StringBuilder strBuild = new System.Text.StringBuilder()  ;
		Pos ComparePos;
		SkillData clsSkill;
		int nEatPlace, nUpValue ;
		ItemData clsWkItem;
		int nWkIndex;
		MenuItemDisp clsItemDisp;
		MapData.CellData StandCell;
		FriendData clsFriend;
	
		switch( clsItem.m_nEffectIndex ){
			case C_EFT_ADD:
				// AddData receives every entry. The log reports only the first entry, and only
				// when its key is the now-HP or now-stamina code; its value part, such as 20, is
				// shown as the amount.
				clsUnit.m_clsRealStatus.AddData( (string[])clsItem.m_arrValue.ToArray( typeof( string ))) ;
				arrValue = ((string)clsItem.m_arrValue[0]).Split( new char[]{';'})  ;
				if( arrValue[0] == Status.C_SET_DAT_NHP.ToString() ) {
					GameMain.SetMessageLog( clsUnit.m_strName + "の体力が" + arrValue[1] + " 回復しました" );
				} else if( arrValue[0] == Status.C_SET_DAT_NSTA.ToString() ) {
					GameMain.SetMessageLog( clsUnit.m_strName + "のスタミナが" + arrValue[1] + " 回復しました" );
				}
                break;
			case C_EFT_MLP:
				arrValue = ((string)clsItem.m_arrValue[0]).Split( new char[]{';'})  ;
				// Only the percent after ';' is read. Example: MaxHp 85 at 30 percent gives about
				// 25.5, which CeilToInt rounds up to 26. The log recomputes the same figure, so it
				// shows 26 even when the clamp below then caps HP at MaxHp.
				clsUnit.m_clsRealStatus.m_nNowHp = clsUnit.m_clsRealStatus.m_nNowHp + Mathf.CeilToInt( clsUnit.m_clsRealStatus.m_nMaxHp *( int.Parse( arrValue[1] ) / 100f ));
				GameMain.SetMessageLog( clsUnit.m_strName + "の体力が" + Mathf.CeilToInt( clsUnit.m_clsRealStatus.m_nMaxHp * ( int.Parse( arrValue[1] ) / 100f )) + " 回復しました" );
				if( clsUnit.m_clsRealStatus.m_nNowHp > clsUnit.m_clsRealStatus.m_nMaxHp ) {
					clsUnit.m_clsRealStatus.m_nNowHp = clsUnit.m_clsRealStatus.m_nMaxHp ;
				}
				// An optional second entry restores the same way for stamina, against
				// m_nMaxStamina, with its own cap.
				if( clsItem.m_arrValue.Count > 1 ) {
					arrValue = ( (string)clsItem.m_arrValue[1] ).Split( new char[]{';'} ) ;
					clsUnit.m_clsRealStatus.m_nNowStamina = clsUnit.m_clsRealStatus.m_nNowStamina + Mathf.CeilToInt( clsUnit.m_clsRealStatus.m_nMaxStamina * ( int.Parse( arrValue[1] ) / 100f ));
					GameMain.SetMessageLog( clsUnit.m_strName + "のスタミナが" + Mathf.CeilToInt( clsUnit.m_clsRealStatus.m_nMaxStamina * ( int.Parse( arrValue[1] ) / 100f )) + " 回復しました" );
					if( clsUnit.m_clsRealStatus.m_nNowStamina > clsUnit.m_clsRealStatus.m_nMaxStamina ) {
						clsUnit.m_clsRealStatus.m_nNowStamina = clsUnit.m_clsRealStatus.m_nMaxStamina ;
					}
				}
                break;
			case C_EFT_RETURN:
				TrapData.ReturnBase( ) ;
                break;
			// Arrow and bullet run a fixed skill for the player unit, whichever unit was passed
			// in.
			case C_EFT_ARROW:
				((SkillData)GameMain.m_SkillMaster[Skill.E_ADV_USE_YA]).ExecuteSkill( SkillData.C_TMG_SKILL_EXECUTE, GameMain.m_PlayerData.m_PlayerUnit, null ) ;
                break;
			case C_EFT_BULLET:
				((SkillData)GameMain.m_SkillMaster[Skill.E_ADV_USE_DAN]).ExecuteSkill( SkillData.C_TMG_SKILL_EXECUTE, GameMain.m_PlayerData.m_PlayerUnit, null  ) ;
                break;
			case C_EFT_STONE:
				GameMain.SetMessageLog( "しかし何も起きなかった" ) ;
                break;
			case C_EFT_FRUMBRG:
				// Adds a type code to the real-status type list; nothing in this method removes
				// it.
				clsUnit.m_clsRealStatus.m_arrTypeList.Add( Status.C_TYP_FLAMBERG ) ;
                break;
			case C_EFT_MURAMASA:
				clsUnit.m_clsRealStatus.m_arrTypeList.Add( Status.C_TYP_MURAMASA ) ;
                break;
			case C_EFT_BUFF:
				// m_arrValue[0] is both the division passed to SetBuff and the index into
				// BuffData.m_nDefault for the last argument; m_arrValue[1] is passed as the fourth
				// argument.
				clsUnit.SetBuff( clsItem.GetName( ), int.Parse(( string )clsItem.m_arrValue[0]), null, int.Parse(( string )clsItem.m_arrValue[1]), BuffData.m_nDefault[int.Parse(( string )clsItem.m_arrValue[0])] ) ;
                break;
			case C_EFT_CURE:	//status cure
				// After RemoveAt the loop steps back one index, so the element that shifted into
				// this slot is checked too. With ALL_CLR every buff is removed, and each removal
				// is logged.
				for( nWork = 0 ; nWork < clsUnit.m_clsRealStatus.m_arrBuffer.Count ; nWork ++ ) {
					if( (( BuffData )clsUnit.m_clsRealStatus.m_arrBuffer[nWork]).m_nDiv == int.Parse(( string )clsItem.m_arrValue[0]) ||  int.Parse(( string )clsItem.m_arrValue[0]) == (int)BuffData.C_BUF_DIV.ALL_CLR ) {
						GameMain.SetMessageLog(  (( BuffData )clsUnit.m_clsRealStatus.m_arrBuffer[nWork]).m_strName + "を解除しました" );
						clsUnit.m_clsRealStatus.m_arrBuffer.RemoveAt( nWork ) ;
						nWork-- ;
					}
				}
                break;
			case C_EFT_BADFOOD:	//status cure bad
				// Sets a buff exactly like C_EFT_BUFF, then applies only the third entry to the
				// real status and logs it the way C_EFT_ADD does.
				clsUnit.SetBuff( clsItem.GetName(), int.Parse(( string )clsItem.m_arrValue[0]), null, int.Parse(( string )clsItem.m_arrValue[1]), BuffData.m_nDefault[int.Parse(( string )clsItem.m_arrValue[0])] ) ;
				clsUnit.m_clsRealStatus.AddData( (string)clsItem.m_arrValue[2] ) ;
				arrValue = ((string)clsItem.m_arrValue[2]).Split( new char[]{';'})  ;
				if( arrValue[0] == Status.C_SET_DAT_NHP.ToString() ) {
					GameMain.SetMessageLog( clsUnit.m_strName + "の体力が" + arrValue[1] + " 回復しました" );
				} else if( arrValue[0] == Status.C_SET_DAT_NSTA.ToString() ) {
					GameMain.SetMessageLog( clsUnit.m_strName + "のスタミナが" + arrValue[1] + " 回復しました" );
				}
                break;
			case C_EFT_ALLATACK:
			case C_EFT_ALLBUFF:
				// Book items whose user has type 19 in the type list get a stronger version. The
				// attack variant takes the skill ID from m_arrValue[1]. The buff variant renames
				// the skill and adds 5 to m_nTurnNum on the object Clone returns, not on the
				// m_SkillMaster entry itself.
				clsSkill =  (SkillData)GameMain.m_SkillMaster[int.Parse( (string)clsItem.m_arrValue[0] )] ;
				if( clsItem.m_nItemDivSub == ItemData.C_SUB_DIV_BOOK && clsUnit.m_clsRealStatus.CheckTypeList( 19 ) ) {
					if( clsItem.m_nEffectIndex == C_EFT_ALLATACK ) {
						clsSkill = (SkillData)GameMain.m_SkillMaster[int.Parse( (string)clsItem.m_arrValue[1] )] ;
					} else if( clsItem.m_nEffectIndex == C_EFT_ALLBUFF ) {
						clsSkill = ((SkillData)GameMain.m_SkillMaster[int.Parse( (string)clsItem.m_arrValue[0] )]).Clone() ;
						clsSkill.m_strName = "ハイ" + clsSkill.m_strName ;
						clsSkill.m_nTurnNum = clsSkill.m_nTurnNum + 5 ;
					}
				}
				clsSkill.ExecuteSkill( SkillData.C_TMG_SKILL_EXECUTE, clsUnit, null ) ;
                break;
			case C_EFT_SERCH:
				// Runs ItemData.ItemCheck on every item in the player's bag; clsUnit is not used.
				for( nWkIndex = 0 ; nWkIndex < GameMain.m_PlayerData.m_BagItemArray.Count ; nWkIndex ++ ) {
					clsWkItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[nWkIndex] ;
					ItemData.ItemCheck( clsWkItem ) ;
				}
				break;
			case C_EFT_BASE_ADD:
				// Every entry goes to the base status first. The loop then logs each entry by its
				// key, and an entry with an unlisted key is applied without a message.
				// SetRealStatus runs only after all entries are added.
				clsUnit.m_clsBaseStatus.AddData( (string[])clsItem.m_arrValue.ToArray( typeof( string ))) ;
				for( nWork = 0 ; nWork < clsItem.m_arrValue.Count ; nWork ++ ) {
					arrValue = ((string)clsItem.m_arrValue[nWork]).Split( new char[]{';'})  ;
					if( arrValue[0] == Status.C_SET_DAT_MHP.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "の最大体力が" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_MSTA.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "の最大スタミナが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_STR.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のSTRが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_VIT.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のVITが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_DEX.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のDEXが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_AGI.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のAGIが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_INT.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のINTが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_MND.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のMNDが" + arrValue[1] + " 上昇しました" );
					} else if( arrValue[0] == Status.C_SET_DAT_LUC.ToString() ) {
						GameMain.SetMessageLog( clsUnit.m_strName + "のLUCが" + arrValue[1] + " 上昇しました" );
					}
				}
				clsUnit.SetRealStatus( ) ;
				break;
			case C_EFT_TYPE_ADD:
				// The type code is parsed from the first entry.
				clsUnit.m_clsRealStatus.m_arrTypeList.Add( int.Parse( ( string )clsItem.m_arrValue[0] ) ) ;
				break;
			case C_EFT_BUFF_FOOD:
				// Entry 0 is applied to the real status at once and always logged as stamina.
				// Entry 1 becomes the fourth SetBuff argument. Entries from index 2 on are summed
				// into clsData, which becomes the payload of a FOOD-division buff with 160 as its
				// last argument.
				clsData = new Status( ) ;
				clsUnit.m_clsRealStatus.AddData( (string)clsItem.m_arrValue[0] ) ;
				arrValue = ((string)clsItem.m_arrValue[0]).Split( new char[]{';'})  ;
				GameMain.SetMessageLog( clsUnit.m_strName + "のスタミナが" + arrValue[1] + " 回復しました" );
				for( i = 2 ; i < clsItem.m_arrValue.Count ; i++ ) {
					clsData.AddData( (string)clsItem.m_arrValue[i] ) ;
				}
				clsUnit.SetBuff( clsItem.m_strRealName, (int)BuffData.C_BUF_DIV.FOOD, clsData, int.Parse( ( string )clsItem.m_arrValue[1] ), 160 ) ;
				clsUnit.SetRealStatus( ) ;
				break;
			case C_EFT_BRAVE_FOOD:
				// "0" sets a multiplier of 100 (x1.0) and any other value sets 200 (x2.0).
				// nEatPlace then picks one of the seven cases 0 to 6.
				if( (string)clsItem.m_arrValue[0] == "0" ) {
					nWork = 100 ;
				} else {
					nWork = 200 ;
				}
				clsData = new Status( ) ;
				nEatPlace = GameMain.rnd.Next( 0, 7 ) ;
				switch( nEatPlace ) {
					case 0:
						// Example: MaxHp 80 with nWork 200 gives 40 x 2.0 = 80 HP, and stamina 50
						// x 2.0 = 100.
						clsData.m_nNowHp = Mathf.CeilToInt( clsUnit.m_clsRealStatus.m_nMaxHp / 2 * ( nWork / 100f ) ) ;
						clsData.m_nNowStamina = Mathf.CeilToInt( 50 * ( nWork / 100f ) ) ;
						clsUnit.m_clsRealStatus.AddData( clsData ) ;
						GameMain.SetMessageLog( "薬草の草原を食べた" );
						GameMain.SetMessageLog( "体力が" + clsData.m_nNowHp + "回復し、スタミナが" + clsData.m_nNowStamina + "回復した" );
						clsUnit.SetRealStatus( ) ;
						break;
					case 1:
						// At x1.0, STR rises by 3 and the other six stats by 2; at x2.0 the gains
						// are 6 and 4. Stamina rises by 20 or 40.
						clsData.m_nStr = Mathf.CeilToInt( 3 * ( nWork / 100f ) ) ;
						nUpValue = Mathf.CeilToInt( 2 * ( nWork / 100f ) ) ;
						clsData.m_nVit = nUpValue ;
						clsData.m_nDex = nUpValue ;
						clsData.m_nAgi = nUpValue ;
						clsData.m_nInt = nUpValue ;
						clsData.m_nMnd = nUpValue ;
						clsData.m_nLuc = nUpValue ;
						clsUnit.m_clsBaseStatus.AddData( clsData ) ;
						// A fresh Status is needed so the stamina change does not re-apply the
						// stat gains already added to the base status.
						clsData = new Status( ) ;
						clsData.m_nNowStamina = Mathf.CeilToInt( 20 * ( nWork / 100f ) ) ;
						clsUnit.m_clsRealStatus.AddData( clsData ) ;
						clsUnit.SetRealStatus( ) ;
						GameMain.SetMessageLog( "始まりの町を食べた" );
						GameMain.SetMessageLog( "スタミナが" + clsData.m_nNowStamina + "回復し、全パラメータが少し上昇した" );
						break;
					case 2:
						// Max HP and max stamina each rise by 15 at x1.0 or 30 at x2.0.
						nUpValue = Mathf.CeilToInt( 15 * ( nWork / 100f ) ) ;
						clsData.m_nMaxHp = nUpValue ;
						clsData.m_nMaxStamina = nUpValue ;
						clsUnit.m_clsBaseStatus.AddData( clsData ) ;
						clsData = new Status( ) ;
						clsData.m_nNowStamina = Mathf.CeilToInt( 50 * ( nWork / 100f ) ) ;
						clsUnit.m_clsRealStatus.AddData( clsData ) ;
						clsUnit.SetRealStatus( ) ;
						GameMain.SetMessageLog( "王城を食べた" );
						GameMain.SetMessageLog( "スタミナが" + clsData.m_nNowStamina + "回復し体力とスタミナの上限が" + nUpValue + "上昇した" );
						break;
					case 3:
						clsData = new Status( ) ;
						// The result is -25 or -50 stamina; the log multiplies by -1 to show a
						// positive amount.
						clsData.m_nNowStamina = Mathf.CeilToInt( 25 * ( nWork / 100f ) * -1 ) ;
						clsUnit.m_clsRealStatus.AddData( clsData ) ;
						clsUnit.SetRealStatus( ) ;
						GameMain.SetMessageLog( "砂漠を食べた" );
						GameMain.SetMessageLog( "スタミナが" + clsData.m_nNowStamina*-1 + "減少した" );
						break;
					case 4:
						GameMain.SetMessageLog( "毒の沼を食べた" );
						// Only adds a poison buff with a fixed name and 30 as its fourth argument;
						// there is no direct status change.
						clsUnit.SetBuff( "強力な毒", (int)BuffData.C_BUF_DIV.POISON, null, 30, BuffData.m_nDefault[(int)BuffData.C_BUF_DIV.POISON] ) ;
						break;
					case 5:
						// Example: MaxHp 90 with nWork 100 gives 30, applied as -30 HP, with +50
						// stamina; at nWork 200 it is -60 HP and +100 stamina. This method does
						// not clamp HP.
						clsData.m_nNowHp = Mathf.CeilToInt( clsUnit.m_clsRealStatus.m_nMaxHp / 3 * ( nWork / 100f ) ) * -1;
						clsData.m_nNowStamina = Mathf.CeilToInt( 50 * ( nWork / 100f ) ) ;
						clsUnit.m_clsRealStatus.AddData( clsData ) ;
						GameMain.SetMessageLog( "魔物の洞窟を食べた" );
						GameMain.SetMessageLog( "体力が" + clsData.m_nNowHp*-1 + "減少しし、スタミナが" + clsData.m_nNowStamina + "回復した" );
						clsUnit.SetRealStatus( ) ;
						break;
					case 6:
						// INT rises by 4 at x1.0 or 8 at x2.0, plus 50 or 100 stamina on the real
						// status.
						nUpValue = Mathf.CeilToInt( 4 * ( nWork / 100f ) ) ;
						clsData.m_nInt = nUpValue ;
						clsUnit.m_clsBaseStatus.AddData( clsData ) ;
						clsData = new Status( ) ;
						clsData.m_nNowStamina = Mathf.CeilToInt( 50 * ( nWork / 100f ) ) ;
						clsUnit.m_clsRealStatus.AddData( clsData ) ;
						clsUnit.SetRealStatus( ) ;
						GameMain.SetMessageLog( "魔王の城を食べた" );
						GameMain.SetMessageLog( "スタミナが" + clsData.m_nNowStamina + "回復し、INTが" + nUpValue + "上昇した" );
						break;
				}
				break;
			case C_EFT_CURE_FOOD:
				clsData = new Status( ) ;
				// Entry 0 is applied and logged as stamina. Entry 1 is the buff division to
				// remove, and ALL_CLR removes every buff. nWork only records whether anything was
				// removed, to pick the message ending; unlike C_EFT_CURE, removals are not logged
				// one by one.
				clsUnit.m_clsRealStatus.AddData( (string)clsItem.m_arrValue[0] ) ;
				arrValue = ((string)clsItem.m_arrValue[0]).Split( new char[]{';'})  ;
				strBuild.Append( "スタミナを" + arrValue[1] + "回復" );
				nWork = 0 ;
				for( i = 0 ; i < clsUnit.m_clsRealStatus.m_arrBuffer.Count ; i++ ) {
					if( (( BuffData )clsUnit.m_clsRealStatus.m_arrBuffer[i]).m_nDiv == int.Parse(( string )clsItem.m_arrValue[1]) ||  int.Parse(( string )clsItem.m_arrValue[1]) == (int)BuffData.C_BUF_DIV.ALL_CLR   ) {
						clsUnit.m_clsRealStatus.m_arrBuffer.RemoveAt( i ) ;
						i-- ;
						nWork = 1 ;
					}
				}
				if( nWork > 0 ) {
					strBuild.Append( "し、状態異常を解除しました" );
				} else {
					strBuild.Append( "しました" );
				}
				GameMain.SetMessageLog(  strBuild.ToString( ) );
				break;
			case C_EFT_HOLY_WARTER:
				// On the player, this releases curses on every bag item and every non-null
				// equipment slot. On any other unit it acts only if type 54 is in the type list,
				// dealing a fixed 30 damage.
				if( clsUnit.m_nUnitDiv == UnitData.C_UNT_PLAYER ) {
					for( i = 0 ; i < GameMain.m_PlayerData.m_BagItemArray.Count ; i++ ) {
						((ItemData)GameMain.m_PlayerData.m_BagItemArray[i]).CurseRelease( ) ;
					}
					for( i = 0 ; i < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length ; i++ ) {
						if( GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[i] != null ) {
							GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[i].CurseRelease( ) ;
						}
					}
					clsItemDisp = GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>( ) ;
					GameMain.SetMessageLog( "装備アイテムの呪いを解呪した" );
				} else if( clsUnit.m_clsRealStatus.CheckTypeList( 54 ) ) {
					nWork = 30 ;
					clsUnit.m_clsRealStatus.m_nNowHp = clsUnit.m_clsRealStatus.m_nNowHp - nWork ;
					clsUnit.m_DamageArray.Add( nWork );
					// The map is indexed row first (pY) and then column (pX). The damage motion
					// plays only when that cell holds unit data.
					StandCell = GameMain.m_AdvInf.m_NowMapData.m_MapData[clsUnit.m_clsPos.pY][clsUnit.m_clsPos.pX] ;
					if( StandCell.m_UnitData != null ) {
						clsUnit.MotionSet( UnitData.C_MTN_DAMAGE, StandCell.m_UnitObject, null, -1, 3, false ) ;
					};
					GameMain.SetMessageLog( "聖なる水が邪悪な者にダメージを与える！" );
				}
				break;
			case C_EFT_MAP_RELEASE:
				// Acts, and logs, only while a game display object exists; otherwise nothing
				// happens.
				if( GameMain.m_GameDispObject != null ) {
					GameMain.m_GameDispObject.GetComponent<GameDisp>().m_AdventureData.m_NowMapData.RoomAllCheck( ) ;
					GameMain.SetMessageLog( "現在の階層のマップが見えるようになった" );
				}
				break;
			case C_EFT_EQUIPE_TYPE:
				// Only opens the item selection display with this item; no status changes here.
				GameMain.ItemSelectDisp( (int)GameMain.MS_KIND.TYPE_MESSAGE4, null, clsItem ) ;
				break;
			case C_EFT_DMG_DRUG:
				// Damage is 10 plus the upgrade count, so a +3 item deals 13. HP drops directly,
				// and the motion needs the game display object, a check the holy-water case does
				// not make.
				nWork = 10 + clsItem.m_nUpgradeNum ;
				clsUnit.m_clsRealStatus.m_nNowHp = clsUnit.m_clsRealStatus.m_nNowHp - nWork ;
				clsUnit.m_DamageArray.Add( nWork );
				if( GameMain.m_GameDispObject != null ) {
					StandCell = GameMain.m_AdvInf.m_NowMapData.m_MapData[clsUnit.m_clsPos.pY][clsUnit.m_clsPos.pX] ;
					if( StandCell.m_UnitData != null ) {
						clsUnit.MotionSet( UnitData.C_MTN_DAMAGE, StandCell.m_UnitObject, null, -1, 3, false ) ;
					};
				}
				break;
			case C_EFT_EXPLODE:
				// Passes the unit's position, 2, and 10 plus the upgrade count to ExprodProc.
				SkillData.ExprodProc( clsUnit.m_clsPos, 2, 10 + clsItem.m_nUpgradeNum ) ;
				break;
			case C_EFT_CALL_MONSTER:
				// The friend comes from the item's m_nFriendArrayIndex and is placed at the
				// position GetForwordPos returns for the user.
				clsFriend = GameMain.m_PlayerData.GetFriendData( clsItem.m_nFriendArrayIndex ) ;
				clsFriend.CallPet( clsUnit.GetForwordPos(), clsItem ) ;
				break;
		}
		// Runs after every case, including an index with no case and the search case, which has
		// already checked the bag.
		ItemData.ItemCheck( clsItem ) ;
		
		return ;
	}
}
