/*
 * Holds one equipment trait: a master row parsed from strings, per-slot copies bound to an item,
 * and the effect each trait applies. Master entries are built with the string[] constructor and
 * looked up by ID with GetEquipeTypeFromMaster. CreateEquipeType makes a slot copy with fresh kill
 * and upgrade counts. ExecuteEquipeType is called with an effect kind, acts only when it matches
 * the trait's own kind, and reads its values from the master entry. GetNewEquipeTypeIndex draws an
 * index weighted by the static m_arrPopTable.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 装備属性データ
/// </summary>
[System.Serializable]
public class EquipeTypeData {

	/** マスタ定義 */
	// ID
	public const int		C_DATA_ID          		   = 0;
	// 特性名
	public const int		C_DATA_NAME                = 1;
	// 説明文
	public const int		C_DATA_COMMENT             = 2;
	// 装備効果タイプ
	public const int		C_DATA_EFT_TYPE            = 3;
	// 解放先ID
	public const int		C_DATA_RLS_NO              = 4;
	// STR増加量
	public const int		C_DATA_STR                 = 5;
	// VIT増加量
	public const int		C_DATA_VIT                 = 6;
	// DEX増加量
	public const int		C_DATA_DEX                 = 7;
	// AGI増加量
	public const int		C_DATA_AGI                 = 8;
	// INT増加量
	public const int		C_DATA_INT                 = 9;
	// MND増加量
	public const int		C_DATA_MND                 = 10;
	// LUK増加量
	public const int		C_DATA_LUC                 = 11;
	// 経験値取得量増加率
	public const int		C_DATA_EXP                 = 12;
	// 魔術威力増加率
	public const int		C_DATA_MAT                 = 13;
	// HP回復増加量
	public const int		C_DATA_REGENE              = 14;
	// 移動スタミナ減少量
	public const int		C_DATA_STM_MINUS           = 15;
	// 矢ダメージ増加率
	public const int		C_DATA_ARROW_DMG           = 16;
	// 弾ダメージ増加量
	public const int		C_DATA_BULLET_DMG          = 17;
	// 装備値
	public const int		C_DATA_VALUE               = 18;
	// 出現確率
	public const int		C_DATA_POP_RATE            = 19;

	/** 効果処理ID */
	// 装備毎の効果
	public const int		C_TYPE_ADD					= 0;
	// 破壊防止
	public const int		C_TYPE_ANTI_BREAK			= 1;
	// 売却額増加
	public const int		C_TYPE_SELL					= 2;
	// 装着固定
	public const int		C_TYPE_NOROI				= 3;
	// 成長・進化
	public const int		C_TYPE_GROW					= 5;
	// 全体強化
	public const int		C_TYPE_MLP					= 6;
	// 職定致
	public const int		C_TYPE_JOB					= 7;


	/** クラス定義 */
	// ID
	public int		m_nTypeId;
	// 特性名
	public string	m_strName;
	// 特性説明
	public string	m_strComment;
	// 特性種別
	public int		m_nTypeEffect;
	// 解放先ID
	public int		m_nReleaseNo;
	// 装備補正値
	public Status	m_clsStatus;
	// その他補正値(カンマ区切り)
	public string	m_strExtraValue;
	// 出現確率
	public int		m_nPopRate;

	/** 装着情報（スロットに装着するときに都度上書き） */
	// 撃破数
	public int		m_nKillNum;
	// 強化数
	public int		m_nUpgradeNum;
	// 装着先アイテムクラスへの参照
	public ItemData	m_EquipeItem;


	/** クラス情報 */
	// 出現確率抽選用配列
	[System.NonSerialized]
	static public ArrayList		m_arrPopTable;


	/**
	 * コンストラクタ（初期化）
	 */
	public EquipeTypeData () {
		// The default constructor gives zero IDs and counts, empty strings and a new Status;
		// m_EquipeItem stays null.
		m_nTypeId      = 0;
		m_strName      = string.Empty;
		m_strComment   = string.Empty;
		m_nTypeEffect  = 0;
		m_nReleaseNo   = 0;

		m_clsStatus    = new Status();

		m_strExtraValue = string.Empty;
		m_nPopRate      = 0;
		m_nKillNum      = 0;
		m_nUpgradeNum   = 0;
	}


	/**
	 * コンストラクタ（マスタ用データ定義）
	 * 引数：マスタデータ
	 */
	public EquipeTypeData ( string[] strData ) {

		// 単一データの方にマスタデータを格納しておく
		m_nTypeId        = ConvInt( strData, C_DATA_ID );
		// Text columns are taken as they are; an array shorter than a column index throws
		// IndexOutOfRangeException.
		m_strName        = strData[C_DATA_NAME];
		m_strComment     = strData[C_DATA_COMMENT];
		m_nTypeEffect    = ConvInt( strData, C_DATA_EFT_TYPE );
		m_nReleaseNo     = ConvInt( strData, C_DATA_RLS_NO );

		m_clsStatus              = new Status();
		m_clsStatus.m_nStr       = ConvInt( strData, C_DATA_STR );
		m_clsStatus.m_nVit       = ConvInt( strData, C_DATA_VIT );
		m_clsStatus.m_nDex       = ConvInt( strData, C_DATA_DEX );
		m_clsStatus.m_nAgi       = ConvInt( strData, C_DATA_AGI );
		m_clsStatus.m_nInt       = ConvInt( strData, C_DATA_INT );
		m_clsStatus.m_nMnd       = ConvInt( strData, C_DATA_MND );
		m_clsStatus.m_nLuc       = ConvInt( strData, C_DATA_LUC );
		m_clsStatus.m_nGetExpRate  = ConvInt( strData, C_DATA_EXP );
		// Rate columns are stored on a base of 100: a magic column of 20 gives m_nMagicRate 120,
		// and a blank one gives 100.
		m_clsStatus.m_nMagicRate = 100 + ConvInt( strData, C_DATA_MAT );
		// Regene is stored plus one, and ExecuteEquipeType subtracts the 1 again, so a column of 3
		// adds 3.
		m_clsStatus.m_nRegene    = 1 + ConvInt( strData, C_DATA_REGENE );
		m_clsStatus.m_nWalkStamina   = ConvInt( strData, C_DATA_STM_MINUS );
		m_clsStatus.m_nArrowRate = 100 + ConvInt( strData, C_DATA_ARROW_DMG );
		m_clsStatus.m_nBulletRate = 100 + ConvInt( strData, C_DATA_BULLET_DMG );

		m_strExtraValue          = strData[C_DATA_VALUE];
		m_nPopRate               = ConvInt( strData, C_DATA_POP_RATE );
	}

	/**
	 * int変換処理
	 */
	private int ConvInt( string[] strData, int index ) {
		int tmp;

		// Text that does not parse, including empty text, becomes 0.
		if ( int.TryParse( strData[index], out tmp ) ) {
			return tmp;
		}

		return 0;
	}

	/**
	 * 撃破・強化数初期化コンストラクタ
	 * ユニットへの特性追加時はこちらを使用
	 */
	public EquipeTypeData CreateEquipeType( ItemData target ) {
		// Copies the master values into a new entry and assigns a Clone() of the Status rather
		// than the master's instance. It also resets the counts and binds the target item.
		EquipeTypeData tmp = new EquipeTypeData();
		tmp.m_nTypeId      = m_nTypeId;
		tmp.m_strName      = m_strName;
		tmp.m_strComment   = m_strComment;
		tmp.m_nTypeEffect  = m_nTypeEffect;
		tmp.m_nReleaseNo   = m_nReleaseNo;

		tmp.m_clsStatus    = m_clsStatus.Clone();

		tmp.m_strExtraValue = m_strExtraValue;
		tmp.m_nPopRate      = m_nPopRate;
		
		tmp.m_nKillNum      = 0;
		tmp.m_nUpgradeNum   = 0;
		tmp.m_EquipeItem    = target;		// 装着するアイテムの参照先をここで設定

		return tmp;
	}

	/**
	 * ステータス計算
	 */
	public int ExecuteEquipeType( UnitData equipeUnit, int nEffectNo ) {
		EquipeTypeData typeData;
		int retVal = 0;
		string[] stArr;

		// Effect values are read from the master entry for m_nTypeId, not from this instance's
		// m_clsStatus.
		typeData = GetEquipeTypeFromMaster( m_nTypeId );

		// Each call passes one effect kind; a trait of another kind returns 0 and changes nothing.
		if ( nEffectNo != m_nTypeEffect ) {
			return 0;
		}

		switch( nEffectNo ) {
		case C_TYPE_ADD:
			equipeUnit.m_clsRealStatus.m_nRegene += typeData.m_clsStatus.m_nRegene-1;
			equipeUnit.m_clsRealStatus.m_nWalkStamina += typeData.m_clsStatus.m_nWalkStamina;
			stArr = typeData.m_strExtraValue.Split(',');
			for ( int i = 0; i < stArr.Length; i++ ) {
				// An empty extra value splits into one empty element, and the check on stArr[0]
				// then skips adding any type.
				if ( stArr[0] != string.Empty ) {
					equipeUnit.m_clsRealStatus.m_arrTypeList.Add( int.Parse(stArr[i]) );
				}
			}
			break;
		case C_TYPE_ANTI_BREAK:
			// ANTI_BREAK and NOROI return 1 as a flag; SELL returns the integer held in the extra
			// value.
			retVal = 1;
			break;
		case C_TYPE_SELL:
			retVal = int.Parse( typeData.m_strExtraValue );
			break;
		case C_TYPE_NOROI:
			retVal = 1;
			break;
		case C_TYPE_GROW:
			// Kills are counted only while the item is below its upgrade limit.
			if ( m_EquipeItem.m_nUpgradeLimit > m_EquipeItem.m_nUpgradeNum ) {
				m_nKillNum++;
				// The threshold rises with each growth: with 0 upgrades the 6th kill grows the
				// item, and with 1 upgrade the 16th; the count then restarts at 0.
				if ( m_nKillNum > 5 + 10*m_nUpgradeNum ) {
					string oldName = m_EquipeItem.GetName();
					m_nUpgradeNum++;
					m_nKillNum = 0;
					m_EquipeItem.Upgrade( 1 );
					GameMain.SetMessageLog( oldName + "は成長して" + m_EquipeItem.GetName() + "になった" );
					MenuItemDisp menuItem = GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>();

				}
			}
			break;
		case C_TYPE_MLP:
			// MLP scales the unit's real status by the master status with MultipliedData, adds the
			// exp rate and appends every extra type.
			equipeUnit.m_clsRealStatus.MultipliedData( typeData.m_clsStatus );
			equipeUnit.m_clsRealStatus.m_nGetExpRate += typeData.m_clsStatus.m_nGetExpRate;
			stArr = typeData.m_strExtraValue.Split(',');
			for ( int i = 0; i < stArr.Length; i++ ) {
				equipeUnit.m_clsRealStatus.m_arrTypeList.Add( int.Parse(stArr[i]) );
			}
			break;
		case C_TYPE_JOB:
			// The unit's m_nJobDiv is compared with the master's STM_MINUS column as held in
			// m_nWalkStamina; types are added only on a match.
			if ( equipeUnit.m_clsJob.m_nJobDiv == typeData.m_clsStatus.m_nWalkStamina ) {
				stArr = typeData.m_strExtraValue.Split(',');
				for ( int i = 0; i < stArr.Length; i++ ) {
					if ( stArr[0] != string.Empty ) {
						equipeUnit.m_clsRealStatus.m_arrTypeList.Add( int.Parse(stArr[i]) );
					}
				}
			}
			break;
		}

		return retVal;
	}

	/**
	 * クローン作成
	 */
	public EquipeTypeData EquipeTypeClone() {
		// Same as CreateEquipeType without binding an item; kill and upgrade counts are not
		// carried over.
		EquipeTypeData tmp = new EquipeTypeData();
		tmp.m_nTypeId      = m_nTypeId;
		tmp.m_strName      = m_strName;
		tmp.m_strComment   = m_strComment;
		tmp.m_nTypeEffect  = m_nTypeEffect;
		tmp.m_nReleaseNo   = m_nReleaseNo;
		
		tmp.m_clsStatus    = m_clsStatus.Clone();

		tmp.m_strExtraValue = m_strExtraValue;
		tmp.m_nPopRate      = m_nPopRate;
		
		tmp.m_nKillNum      = 0;
		tmp.m_nUpgradeNum   = 0;

		return tmp;
	}

	/**
	 * マスタ上の特性取得処理
	 */
	static public EquipeTypeData GetEquipeTypeFromMaster( int index ) {

		// A linear search returns the first master entry with the ID, or null when none matches.
		for ( int i = 0; i < GameMain.m_EquipeTypeMaster.Count; i++  ) {
			if ( index == ((EquipeTypeData)GameMain.m_EquipeTypeMaster[i]).m_nTypeId ){
				return (EquipeTypeData)GameMain.m_EquipeTypeMaster[i];
			}
		}

		return null;
	}

	/**
	 * 特性追加抽選処理
	 */
	static public int GetNewEquipeTypeIndex() {
		// m_arrPopTable is read as ascending running totals. The draw falls below the last total,
		// and the first total above the draw picks the index. With totals 10, 30, 60 and an
		// exclusive upper bound, draws 0-9 give 0, 10-29 give 1, and 30-59 give 2; if no total
		// exceeds the draw, the result stays 0.
		int equipeTypeIndex = 0;
		// 最大値からランダム値を取得
		int nLottery = GameMain.rnd.Next( 0, (int)m_arrPopTable[m_arrPopTable.Count-1] );

		// 抽選値に該当するインデックスを検索
		for ( int i = 0; i < m_arrPopTable.Count; i++ ) {
			if ( nLottery < (int)m_arrPopTable[i] ) {
				equipeTypeIndex = i;
				break;
			}
		}

		return equipeTypeIndex;
	}
}
