/*
 * Holds a character's numeric stats (HP, stamina, experience, level, gold, seven attributes and
 * several percentage rates) plus two lists, with setters, adders and a getter keyed by the
 * C_SET_DAT_* codes. Records can arrive as "index;value" strings, which SetData and AddData split,
 * parse and route through the same switch as their (int, long) overloads. AddData(Status) and
 * MultipliedData combine whole Status objects: the first adds rates as offsets from a neutral 100,
 * the second treats the other object's fields as percentages. CreateAddData builds a uniform bonus
 * to pass to AddData, and C_TYP_* codes are stored in m_arrTypeList and queried with
 * CheckTypeList.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class Status
{
	/// <summary>
	/// Index codes 0x00 to 0x11 that SetData, AddData and GetData use to pick a field; the same
	/// number is the first column of a string record.
	/// </summary>
	public const int C_SET_DAT_NHP					= 0x00;												//ステータス：現在HP
	public const int C_SET_DAT_MHP					= 0x01;												//ステータス：最大HP
	public const int C_SET_DAT_NSTA					= 0x02;												//スタミナ
	public const int C_SET_DAT_MSTA					= 0x03;												//スタミナ
	public const int C_SET_DAT_EXP					= 0x04;												//経験値
	public const int C_SET_DAT_AEXP					= 0x05;												//上限経験値
	public const int C_SET_DAT_LVL					= 0x06;												//レベル
	public const int C_SET_DAT_GLD					= 0x07;												//お金
	public const int C_SET_DAT_STR					= 0x08;												//STR
	public const int C_SET_DAT_VIT					= 0x09;												//VIT
	public const int C_SET_DAT_DEX					= 0x0a;												//DEX
	public const int C_SET_DAT_AGI					= 0x0b;												//AGI
	public const int C_SET_DAT_INT					= 0x0c;												//INT
	public const int C_SET_DAT_MND					= 0x0d;												//MND
	public const int C_SET_DAT_LUC					= 0x0e;												//LUC
	public const int C_SET_DAT_ATK_RTE				= 0x0f;																		//武器攻撃力
	public const int C_SET_DAT_DEF_RTE				= 0x10;																		//防御力
	/// <summary>
	/// Type-flag record index: every setter and adder accepts it but changes no field, and the
	/// string forms skip parsing its value column.
	/// </summary>
	public const int C_SET_DAT_TYP					= 0x11;
	
	/// <summary>
	/// State codes kept in m_arrTypeList; CheckTypeList compares them by integer value, so each
	/// code must stay distinct.
	/// </summary>
	public const int C_TYP_NOT_POISON				= 0x00;												//状態：毒無効
	public const int C_TYP_NOT_PARALYZE				= 0x01;												//状態：麻痺無効
	public const int C_TYP_NOT_CONFUSE				= 0x02;												//状態：混乱無効
	public const int C_TYP_NOT_LEVELDOWN			= 0x03;												//状態：レベルダウン無効
	public const int C_TYP_NOT_KILLING				= 0x04;												//状態：即死無効
	public const int C_TYP_KILLING					= 0x05;												//状態：即死
	public const int C_TYP_PARYNG					= 0x06;												//状態：夜に強い
	public const int C_TYP_EQP_DROP					= 0x07;												//状態：身ぐるみはがされる
	public const int C_TYP_MURAMASA					= 0x08;												//状態：ムラマサ(仮)
	public const int C_TYP_FLAMBERG					= 0x09;												//状態：フランベルグ(仮)
	public const int C_TYP_SILENT					= 0x0A;												//状態：サイレント	
	public const int C_TYP_SERCH					= 0x0B;												//状態：罠を探しながら
	public const int C_TYP_ITEM_CHECK				= 0x0C;												//状態：アイテムを探しながら入手確率ＵＰ
	public const int C_TYP_EXT_ATTACK1_1			= 0x0D;												//状態：バシッ
	public const int C_TYP_EXT_ATTACK1_2			= 0x0E;												//状態：バキッ
	public const int C_TYP_WIND						= 0x0F;												//状態：フワッ
	public const int C_TYP_REGIST					= 0x10;												//状態：耐性付与
	public const int C_TYP_IAI_RATE					= 0x11;												//状態：居合率アップ
	public const int C_TYP_COOKING_DOWN				= 0x12;												//状態：調理時間減少
	public const int C_TYP_GRIMORE_UP				= 0x13;												//状態：グリモアのベストマッチ率アップ
	public const int C_TYP_CAPTURE_UP				= 0x14;												//状態：捕獲判定アップ
	public const int C_TYP_EXT_ATTACK1_3			= 0x15;												//状態：ボコッ
	public const int C_TYP_EXT_ATTACK2_1			= 0x16;												//状態：ドカッ
	public const int C_TYP_EXT_ATTACK2_2			= 0x17;												//状態：ズドン
	public const int C_TYP_EXT_ATTACK2_3			= 0x18;												//状態：ドガーン
	public const int C_TYP_FINISH_BUFF				= 0x19;												//状態：戦闘終了時に発生するバフ用
	public const int C_TYP_HUMAN_ATTACK				= 0x1A;												//状態：ﾋｭﾏﾆﾀﾘｱﾝ専用格闘ダメージUP
	public const int C_TYP_GET_TRAP					= 0x1B;												//状態：入手可能罠増加
	public const int C_TYP_PET_EXP_UP				= 0x1C;												//状態：ペットが入手する経験値を増加
	public const int C_TYP_COOKING_EXTRA			= 0x1D;												//状態：調理回数を増加
	public const int C_TYP_DANGER_BOOK				= 0x1E;												//状態：グリモア探しにエンカウンター判定が加わる
	public const int C_TYP_QUICK_READ				= 0x1F;												//状態：探索によりグリモアを見つける速度が上がる
	public const int C_TYP_CARD_UP					= 0x21;												//状態：カードを入手できる確率がアップ
	public const int C_TYP_TRAP_UP					= 0x22;												//状態：罠からのアイテム入手数がアップ
	public const int C_TYP_GOLD_GET_UP				= 0x23;												//状態：戦闘終了後のお金の入手数がアップ
	public const int C_TYP_EAT_UP					= 0x24;												//状態：食事の効果
	public const int C_TYP_LIMIT_BREAK				= 0x25;												//状態：ﾘﾐｯﾄﾌﾞﾚｲｶｰ
	public const int C_TYP_ATTACK_PLUS				= 0x26;												//状態：ボスディア専用スキル
	public const int C_TYP_POISON_LITTLE			= 0x27;												//状態：猛毒軽減
	public const int C_TYP_CONFUSE_LITTLE			= 0x28;												//状態：混乱軽減
	public const int C_TYP_PARALYZE_LITTLE			= 0x29;												//状態：麻痺軽減
	public const int C_TYP_POISON_ATTACK			= 0x2A;												//状態：猛毒付与
	public const int C_TYP_CONFUSE_ATTACK			= 0x2B;												//状態：混乱付与
	public const int C_TYP_PARALYZE_ATTACK			= 0x2C;												//状態：麻痺付与
	public const int C_TYP_ATKPLUS_RATE				= 0x2D;												//状態：与ダメージ増加
	public const int C_TYP_PENETRATER				= 0x2E;												//状態：貫通
	public const int C_TYP_PUSH_ATTACK				= 0x2F;												//状態：押し出し
	public const int C_TYP_HOLY_BLADE				= 0x30;												//状態：エクセラリバー判定用
	public const int C_TYP_DRAGON_BLADE				= 0x31;												//状態：竜剣判定用
	public const int C_TYP_GURDE					= 0x32;												//状態：グルード判定
	public const int C_TYP_KING						= 0x33;												//状態：キング判定
	public const int C_TYP_HUMAN					= 0x34;												//状態：ヒューマ判定
	public const int C_TYP_DRAGON					= 0x35;												//状態：ドラゴン判定
	public const int C_TYP_DARK						= 0x36;												//状態：ダーク判定
	public const int C_TYP_BLACKSMITH				= 0x37;												//状態：鍛冶職人判定
	public const int C_TYP_NIGHT_BLADE				= 0x38;												//状態：夜刀判定
	public const int C_TYP_DIANA					= 0x39;												//状態：地下ダイアナイベミサイル
	public const int C_TYP_HYPER_GUNTRET			= 0x3A;												//状態：地下ハイパーガントレット
	public const int C_TYP_IDATEN					= 0x3B;												//状態：地下韋駄天
	public const int C_TYP_NORN						= 0x3C;												//状態：地下ノルン＝ノエル
	public const int C_TYP_ACID						= 0x3D;												//状態：地下硫酸武器
	public const int C_TYP_FIRE_WEPON				= 0x3E;												//状態：地下フロッガ
	public const int C_TYP_ARMAGEST					= 0x3F;												//状態：地下アルマゲスト
	public const int C_TYP_TRAP_AVOID				= 0x40;												//状態：トラップ回避
	public const int C_TYP_HELL_POISON				= 0x41;												//状態：地下猛毒
	public const int C_TYP_ARIADNE					= 0x42;												//状態：地下アリアドネの糸
	public const int C_TYP_MAGIC_LINE				= 0x43;												//状態：地下マジックレーザー
	public const int C_TYP_DEATH_SCYTHE				= 0x44;												//状態：即死の大鎌
	public const int C_TYP_JUTOKU					= 0x45;												//状態：獣牙
	public const int C_TYP_MURASAME					= 0x46;												//状態：群雨一閃
	public const int C_TYP_BIGINER_ROD				= 0x47;												//状態：初心者の釣竿
	public const int C_TYP_TAMING					= 0x48;												//状態：テイミング
	public const int C_TYP_DOGTAG					= 0x49;												//状態：ドッグタグ
	public const int C_TYP_WEPONBREAK				= 0x4A;												//状態：武器破壊
	public const int C_TYP_REVENGE					= 0x4B;												//状態：復讐魂
	public const int C_TYP_EAT_ATTACK				= 0x4C;												//状態：修羅道
	public const int C_TYP_STORM_BRINGER			= 0x4D;												//状態：嵐を呼ぶ剣

	// 装備区分(ItemData.m_nItemDivEquipe の値)
	public enum EQUIPE_DIV_MODE { HAND = 0, ARMOR = 1, HELMET = 2, SHOES = 3, RING = 4 }
	
	
	/// <summary>
	/// Column positions within a split "index;value" record: column 0 holds the C_SET_DAT_* index
	/// and column 1 the value.
	/// </summary>
	public int C_DATA_COL_INDEX						= 0x00;
	public int C_DATA_COL_DATA						= 0x01;
	
	/// <summary>
	/// Current HP; AddData caps it at m_nMaxHp from above only, so the maximum should be set before
	/// current HP is added to.
	/// </summary>
	public int m_nNowHp			= 0;
	public int m_nMaxHp			= 0;
	
	public int m_nNowStamina	= 0;
	public int m_nMaxStamina	= 0;
	
	/// <summary>
	/// Experience is kept as a long, but GetData returns it through an int cast.
	/// </summary>
	public long m_lExp			= 0;			
	public long m_lAllExp		= 0;
	
	public int m_nLevel			= 0;
	public long m_lGold			= 0;
	
	public int m_nStr			= 0;
	public int m_nVit			= 0;
	public int m_nDex			= 0;
	public int m_nAgi			= 0;
	public int m_nInt			= 0;
	public int m_nMnd			= 0;
	public int m_nLuc			= 0;
	
	/// <summary>
	/// Percentage rates where 100 is neutral; AddData(Status) adds only the other object's offset
	/// from 100, so a rate of 120 contributes +20.
	/// </summary>
	public int m_nAtackRate		= 100;
	public int m_nDefenceRate	= 100;
	public int m_nArrowRate		= 100;
	public int m_nBulletRate	= 100;
	public int m_nMagicRate		= 100;
	public int m_nItemRate		= 100;
	/// <summary>
	/// Regeneration amount starting at 1; MultipliedData scales it the same way as the attributes.
	/// </summary>
	public int m_nRegene		= 1;
	public int m_nWalkStamina	= 0;				// 歩きスタミナ消費
	public int m_nStaminaRate	= 100;
	
	/// <summary>
	/// Rates that start at 0 and are summed directly by AddData(Status), unlike the 100-based rates
	/// above.
	/// </summary>
	public int m_nTrapRate		= 0;
	
	public int m_nGetExpRate		= 0;
	public int m_nGetJobExpRate		= 0;
	public int m_nGetGoldRate		= 0;
	
	/// <summary>
	/// Entries appended by AddData(Status); this class puts no constraint on their type.
	/// </summary>
	public ArrayList m_arrBuffer;
	public ArrayList m_arrTypeList;						// ステータスに影響しない状態フラグ
	
	/// <summary>
	/// Resets every scalar to its default and creates both lists empty, so the list-walking methods
	/// never meet a null list on a new instance.
	/// </summary>
	public Status() {
		m_nNowHp = 0;
		m_nMaxHp = 0;
		
		m_nNowStamina = 0;
		m_nMaxStamina = 0;
		
		m_lExp = 0;
		m_lAllExp = 0;
		
		m_nLevel = 0;
		m_lGold = 0;
		
		m_nStr = 0;
		m_nVit = 0;
		m_nDex = 0;
		m_nAgi = 0;
		m_nInt = 0;
		m_nMnd = 0;
		m_nLuc = 0;
		
		m_nAtackRate = 100;
		m_nDefenceRate = 100;
		m_nArrowRate = 100;
		m_nBulletRate = 100;
		m_nMagicRate = 100;
		m_nItemRate = 100;

		
		m_nStaminaRate	= 100;

		m_nGetExpRate	= 0;
		m_nGetJobExpRate= 0;
		m_nGetGoldRate	= 0;
		
		m_nTrapRate	= 0;
		
		m_nRegene = 1;
		m_nWalkStamina = 0;

		m_arrBuffer = new ArrayList();
		m_arrTypeList = new ArrayList();
	}
	
	// 文字列でステータス配列を渡し、ステータスを設定する
	public void SetData(string strData) {
		
		// "8;25" splits into ["8","25"]: index 8 (STR) with value 25, so m_nStr becomes 25.
		string[] arrData = strData.Split(';');
		int		 nIndex  = int.Parse(arrData[C_DATA_COL_INDEX]);
		long	 lData = 0;
		
		// A type-flag record may have no value column, so parsing is skipped for it; any other
		// index needs a parsable long in column 1, or long.Parse throws.
		if(nIndex != C_SET_DAT_TYP)
		{
			lData = long.Parse(arrData[C_DATA_COL_DATA]);	
		}

		// Indexes not listed fall through with no change; int fields receive the long value
		// through an unchecked cast.
		switch(nIndex) {
			case C_SET_DAT_NHP:
				m_nNowHp = (int)lData;
				break;

			case C_SET_DAT_MHP:
				m_nMaxHp = (int)lData;
				break;

			case C_SET_DAT_NSTA:
				m_nNowStamina = (int)lData;
				break;

			case C_SET_DAT_MSTA:
				m_nMaxStamina = (int)lData;
				break;

			case C_SET_DAT_EXP:
				m_lExp = lData;
				break;

			case C_SET_DAT_AEXP:			
				m_lAllExp = lData;
				break;

			case C_SET_DAT_LVL:
				m_nLevel = (int)lData;
				break;

			case C_SET_DAT_GLD:
				m_lGold = lData;
				break;

			case C_SET_DAT_STR:
				m_nStr = (int)lData;
				break;

			case C_SET_DAT_VIT:
				m_nVit = (int)lData;
				break;

			case C_SET_DAT_DEX:
				m_nDex = (int)lData;
				break;

			case C_SET_DAT_AGI:
				m_nAgi = (int)lData;
				break;

			case C_SET_DAT_INT:
				m_nInt = (int)lData;
				break;

			case C_SET_DAT_MND:
				m_nMnd = (int)lData;
				break;

			case C_SET_DAT_LUC:
				m_nLuc = (int)lData;
				break;

			case C_SET_DAT_TYP:
				break;
		}
	}
	
	/// <summary>
	/// Applies each record in order, so a later record for the same index overwrites an earlier
	/// one.
	/// </summary>
	public void SetData(string[] strDataArray) {
		for(int i = 0; i < strDataArray.Length; i++) {
			this.SetData(strDataArray[i]);	
		}
	}
	
	/// <summary>
	/// Same routing as the string form, but with an index and value that are already parsed.
	/// </summary>
	public void SetData(int nIndex, long lData) {
		switch(nIndex) {
			case C_SET_DAT_NHP:
				m_nNowHp = (int)lData;
				break;

			case C_SET_DAT_MHP:
				m_nMaxHp = (int)lData;
				break;

			case C_SET_DAT_NSTA:
				m_nNowStamina = (int)lData;
				break;

			case C_SET_DAT_MSTA:
				m_nMaxStamina = (int)lData;
				break;

			case C_SET_DAT_EXP:
				m_lExp = lData;
				break;

			case C_SET_DAT_AEXP:			
				m_lAllExp = lData;
				break;

			case C_SET_DAT_LVL:
				m_nLevel = (int)lData;
				break;

			case C_SET_DAT_GLD:
				m_lGold = lData;
				break;

			case C_SET_DAT_STR:
				m_nStr = (int)lData;
				break;

			case C_SET_DAT_VIT:
				m_nVit = (int)lData;
				break;

			case C_SET_DAT_DEX:
				m_nDex = (int)lData;
				break;

			case C_SET_DAT_AGI:
				m_nAgi = (int)lData;
				break;

			case C_SET_DAT_INT:
				m_nInt = (int)lData;
				break;

			case C_SET_DAT_MND:
				m_nMnd = (int)lData;
				break;

			case C_SET_DAT_LUC:
				m_nLuc = (int)lData;
				break;

			case C_SET_DAT_TYP:
				break;
		}
	}

	/// <summary>
	/// Adds the parsed value to the indexed field instead of replacing it, with the same record
	/// format and parse rules as SetData(string).
	/// </summary>
	public void AddData(string strData) {
		
		string[] arrData = strData.Split(';');
		int		 nIndex  = int.Parse(arrData[C_DATA_COL_INDEX]);
		long	 lData = 0;
		
		if(nIndex != C_SET_DAT_TYP)
		{
			lData = long.Parse(arrData[C_DATA_COL_DATA]);	
		}

		switch(nIndex) {
			case C_SET_DAT_NHP:
				m_nNowHp += (int)lData;
				// Caps current HP at the maximum: now 90, max 100, add 30 gives 120, which is
				// stored as 100. Negative values have no lower bound.
				if(m_nNowHp > m_nMaxHp)	m_nNowHp = m_nMaxHp;
				break;

			case C_SET_DAT_MHP:
				m_nMaxHp += (int)lData;
				break;

			case C_SET_DAT_NSTA:
				m_nNowStamina += (int)lData;
				if(m_nNowStamina > m_nMaxStamina) m_nNowStamina = m_nMaxStamina;
				break;

			case C_SET_DAT_MSTA:
				m_nMaxStamina += (int)lData;
				break;

			case C_SET_DAT_EXP:
				m_lExp += lData;
				break;

			// All-experience is assigned, not summed, in every AddData form.
			case C_SET_DAT_AEXP:			
				m_lAllExp = lData;
				break;

			case C_SET_DAT_LVL:
				m_nLevel += (int)lData;
				break;

			case C_SET_DAT_GLD:
				m_lGold += lData;
				break;

			case C_SET_DAT_STR:
				m_nStr += (int)lData;
				break;

			case C_SET_DAT_VIT:
				m_nVit += (int)lData;
				break;

			case C_SET_DAT_DEX:
				m_nDex += (int)lData;
				break;

			case C_SET_DAT_AGI:
				m_nAgi += (int)lData;
				break;

			case C_SET_DAT_INT:
				m_nInt += (int)lData;
				break;

			case C_SET_DAT_MND:
				m_nMnd += (int)lData;
				break;

			case C_SET_DAT_LUC:
				m_nLuc += (int)lData;
				break;

			case C_SET_DAT_TYP:
				break;
		}
	}
	
	/// <summary>
	/// Accumulates each record in order; two "7;50" records add 100 gold.
	/// </summary>
	public void AddData(string[] strDataArray) {
		for(int i = 0; i < strDataArray.Length; i++) {
			this.AddData(strDataArray[i]);	
		}
	}
	
	/// <summary>
	/// Numeric form of AddData(string), with the same capping and the same assignment for AEXP.
	/// </summary>
	public void AddData(int nIndex, long lData) {
		switch(nIndex) {
			case C_SET_DAT_NHP:
				m_nNowHp += (int)lData;
				if(m_nNowHp > m_nMaxHp)	m_nNowHp = m_nMaxHp;
				break;

			case C_SET_DAT_MHP:
				m_nMaxHp += (int)lData;
				break;

			case C_SET_DAT_NSTA:
				m_nNowStamina += (int)lData;
				if(m_nNowStamina > m_nMaxStamina) m_nNowStamina = m_nMaxStamina;
				break;

			case C_SET_DAT_MSTA:
				m_nMaxStamina += (int)lData;
				break;

			case C_SET_DAT_EXP:
				m_lExp += lData;
				break;

			case C_SET_DAT_AEXP:			
				m_lAllExp = lData;
				break;

			case C_SET_DAT_LVL:
				m_nLevel += (int)lData;
				break;

			case C_SET_DAT_GLD:
				m_lGold += lData;
				break;

			case C_SET_DAT_STR:
				m_nStr += (int)lData;
				break;

			case C_SET_DAT_VIT:
				m_nVit += (int)lData;
				break;

			case C_SET_DAT_DEX:
				m_nDex += (int)lData;
				break;

			case C_SET_DAT_AGI:
				m_nAgi += (int)lData;
				break;

			case C_SET_DAT_INT:
				m_nInt += (int)lData;
				break;

			case C_SET_DAT_MND:
				m_nMnd += (int)lData;
				break;

			case C_SET_DAT_LUC:
				m_nLuc += (int)lData;
				break;

			case C_SET_DAT_TYP:
				break;
		}
	}
	
	/// <summary>
	/// Merges another status as a bonus: HP, stamina, gold and attributes add directly, while
	/// experience, level, regeneration and walking stamina are left unchanged.
	/// </summary>
	public void AddData(Status clsStatus) {
		m_nNowHp += clsStatus.m_nNowHp;
		m_nMaxHp += clsStatus.m_nMaxHp;
		
		m_nNowStamina += clsStatus.m_nNowStamina;
		m_nMaxStamina += clsStatus.m_nMaxStamina;
		
		m_lGold += clsStatus.m_lGold;

		m_nStr += clsStatus.m_nStr;
		m_nVit += clsStatus.m_nVit;
		m_nDex += clsStatus.m_nDex;
		m_nAgi += clsStatus.m_nAgi;
		m_nInt += clsStatus.m_nInt;
		m_nMnd += clsStatus.m_nMnd;
		m_nLuc += clsStatus.m_nLuc;
		
		// Both sides start at 100, so only the other side's offset counts: 100 plus a 120 bonus
		// gives 120, and a second 120 bonus gives 140.
		m_nAtackRate += (clsStatus.m_nAtackRate - 100);
		m_nDefenceRate += (clsStatus.m_nDefenceRate - 100);
		m_nArrowRate += (clsStatus.m_nArrowRate - 100);
		m_nBulletRate += (clsStatus.m_nBulletRate - 100);
		m_nMagicRate += (clsStatus.m_nMagicRate - 100);
		m_nItemRate += (clsStatus.m_nItemRate - 100);
		
		m_nStaminaRate += (clsStatus.m_nStaminaRate - 100);
		
		m_nTrapRate += (clsStatus.m_nTrapRate);

		m_nGetExpRate += clsStatus.m_nGetExpRate;
		m_nGetJobExpRate+= clsStatus.m_nGetJobExpRate;
		m_nGetGoldRate += clsStatus.m_nGetGoldRate;

		
		//バフを追加
		for(int i = 0; i < clsStatus.m_arrBuffer.Count; i++) {
			// Entries are appended as they are, so repeated merges of the same source pile up
			// duplicates.
			this.m_arrBuffer.Add(clsStatus.m_arrBuffer[i]);	
		}
		
		// ステータスに影響しない状態一覧をコピー
		for(int i = 0; i < clsStatus.m_arrTypeList.Count; i++) {
			// Type flags are appended the same way; CheckTypeList needs only one match, so
			// duplicates do not change its answer.
			this.m_arrTypeList.Add(clsStatus.m_arrTypeList[i]);	
		}
	}
	
	/// <summary>
	/// Subtracts HP, stamina, gold and the seven attributes of another status; rates, experience,
	/// level and both lists are not touched.
	/// </summary>
	public void DiffData(Status clsStatus) {
		m_nNowHp -= clsStatus.m_nNowHp;
		m_nMaxHp -= clsStatus.m_nMaxHp;
		
		m_nNowStamina -= clsStatus.m_nNowStamina;
		m_nMaxStamina -= clsStatus.m_nMaxStamina;
		
		m_lGold -= clsStatus.m_lGold;

		m_nStr -= clsStatus.m_nStr;
		m_nVit -= clsStatus.m_nVit;
		m_nDex -= clsStatus.m_nDex;
		m_nAgi -= clsStatus.m_nAgi;
		m_nInt -= clsStatus.m_nInt;
		m_nMnd -= clsStatus.m_nMnd;
		m_nLuc -= clsStatus.m_nLuc;
	}
	
	/// <summary>
	/// Builds a status with HP at 100 times nAdd and each attribute at 10 times nAdd: nAdd 3 gives
	/// 300 HP and 30 in every attribute. Its rates stay at 100, so they add nothing when passed to
	/// AddData(Status).
	/// </summary>
	public static Status CreateAddData(int nAdd) {
		
		Status clsReturn = new Status();
		
		int nStatusAdd = nAdd * 10;
		int nHpAdd = nAdd * 100;
		
		clsReturn.m_nNowHp = nHpAdd;
		clsReturn.m_nMaxHp = nHpAdd;
		
		clsReturn.m_nStr = nStatusAdd;
		clsReturn.m_nVit = nStatusAdd;
		clsReturn.m_nDex = nStatusAdd;
		clsReturn.m_nAgi = nStatusAdd;
		clsReturn.m_nInt = nStatusAdd;
		clsReturn.m_nMnd = nStatusAdd;
		clsReturn.m_nLuc = nStatusAdd;
		
		return clsReturn;
	}
	
	
	// 指定されたインデックスのステータスを返す
	public int GetData(int nIndex) 
	{
		// Indexes not listed, including the type-flag index, return this 0.
		int nData = 0;
		
		switch(nIndex) 
		{
			case C_SET_DAT_NHP:
				nData = m_nNowHp;
				break;

			case C_SET_DAT_MHP:
				nData = m_nMaxHp;
				break;

			case C_SET_DAT_NSTA:
				nData = m_nNowStamina;
				break;

			case C_SET_DAT_MSTA:
				nData = m_nMaxStamina;
				break;

			// Long fields come back through an unchecked int cast.
			case C_SET_DAT_EXP:
				nData = (int)m_lExp;
				break;

			case C_SET_DAT_AEXP:			
				nData = (int)m_lAllExp;
				break;

			case C_SET_DAT_LVL:
				nData = m_nLevel;
				break;

			case C_SET_DAT_GLD:
				nData = (int)m_lGold;
				break;

			case C_SET_DAT_STR:
				nData = m_nStr;
				break;

			case C_SET_DAT_VIT:
				nData = m_nVit;
				break;

			case C_SET_DAT_DEX:
				nData = m_nDex;
				break;

			case C_SET_DAT_AGI:
				nData = m_nAgi;
				break;

			case C_SET_DAT_INT:
				nData = m_nInt;
				break;

			case C_SET_DAT_MND:
				nData = m_nMnd;
				break;

			case C_SET_DAT_LUC:
				nData = m_nLuc;
				break;
		}
		
		return nData;
	}
	
	/// <summary>
	/// Treats each field of the other status as a percentage bonus on this one: STR 50 with a bonus
	/// of 20 becomes 50 + (int)(50 × 0.2) = 60.
	/// </summary>
	public void MultipliedData(Status clsStatus) {
		// The cast truncates toward zero, so 55 with a bonus of 10 adds 5, not 5.5; rates, gold
		// and experience are not scaled.
		m_nNowHp += (int)(m_nNowHp * (clsStatus.m_nNowHp/100.0f));
		m_nMaxHp += (int)(m_nMaxHp * (clsStatus.m_nMaxHp/100.0f));
		
		m_nNowStamina += (int)(m_nNowStamina * (clsStatus.m_nNowStamina/100.0f));
		m_nMaxStamina += (int)(m_nMaxStamina * (clsStatus.m_nMaxStamina/100.0f));
		
		m_nStr += (int)(m_nStr * (clsStatus.m_nStr/100.0f));
		m_nVit += (int)(m_nVit * (clsStatus.m_nVit/100.0f));
		m_nDex += (int)(m_nDex * (clsStatus.m_nDex/100.0f));
		m_nAgi += (int)(m_nAgi * (clsStatus.m_nAgi/100.0f));
		m_nInt += (int)(m_nInt * (clsStatus.m_nInt/100.0f));
		m_nMnd += (int)(m_nMnd * (clsStatus.m_nMnd/100.0f));
		m_nLuc += (int)(m_nLuc * (clsStatus.m_nLuc/100.0f));
		
		m_nRegene +=(int)(m_nRegene * (clsStatus.m_nRegene/100.0f));
	}
	
	// 現在のステータスをコピーする
	public Status Clone() {
		// Copies every scalar field into a new instance; the type list is rebuilt as a new
		// ArrayList holding the same elements, while the buffer list stays as the constructor left
		// it.
		Status clsStatus = new Status();
		
		clsStatus.m_nNowHp = this.m_nNowHp;
		clsStatus.m_nMaxHp = this.m_nMaxHp;
		
		clsStatus.m_nNowStamina = this.m_nNowStamina;
		clsStatus.m_nMaxStamina = this.m_nMaxStamina;
		
		clsStatus.m_lExp = this.m_lExp;
		clsStatus.m_lAllExp = this.m_lAllExp;
		
		clsStatus.m_nLevel = this.m_nLevel;
		clsStatus.m_lGold = this.m_lGold;
		
		clsStatus.m_nStr = this.m_nStr;
		clsStatus.m_nVit = this.m_nVit;
		clsStatus.m_nDex = this.m_nDex;
		clsStatus.m_nAgi = this.m_nAgi;
		clsStatus.m_nInt = this.m_nInt;
		clsStatus.m_nMnd = this.m_nMnd;
		clsStatus.m_nLuc = this.m_nLuc;
		
		clsStatus.m_nAtackRate = this.m_nAtackRate;
		clsStatus.m_nDefenceRate = this.m_nDefenceRate;
		clsStatus.m_nArrowRate = this.m_nArrowRate;
		clsStatus.m_nBulletRate = this.m_nBulletRate;
		clsStatus.m_nMagicRate = this.m_nMagicRate;
		clsStatus.m_nItemRate = this.m_nItemRate;
		clsStatus.m_nTrapRate = this.m_nTrapRate;
		
		clsStatus.m_nRegene = this.m_nRegene;
		clsStatus.m_nWalkStamina = this.m_nWalkStamina;
		clsStatus.m_nStaminaRate = this.m_nStaminaRate;
		clsStatus.m_nGetExpRate = this.m_nGetExpRate;
		clsStatus.m_nGetJobExpRate= this.m_nGetJobExpRate;
		clsStatus.m_nGetGoldRate = this.m_nGetGoldRate;

		
		clsStatus.m_arrTypeList = new ArrayList();
		for(int i = 0; i < this.m_arrTypeList.Count; i++) {
			clsStatus.m_arrTypeList.Add(this.m_arrTypeList[i]);	
		}
		
		return clsStatus;
	}
	
	// 指定した状態が所持リストに入っているかどうかをチェック
	public bool CheckTypeList(int nType) {
		// Linear scan that unboxes each entry as int, so the list must hold boxed ints; it returns
		// at the first match.
		for(int i = 0; i < this.m_arrTypeList.Count; i++) {

			if((int)this.m_arrTypeList[i] == nType) {
				return true;
			}			
		}
		
		return false;
	}
}
