/*
 * Defines both the master rows for item kinds and the concrete items built from them in a dungeon
 * game. The string-array constructor parses a master row, those rows are kept in
 * GameMain.m_ItemMaster, and Create copies one into a playable instance with rolled stat rates and
 * equipment slots. An instance's final stats in m_clsRealStatus are rebuilt by SetRealStatus from
 * base stats, a rolled rate, an upgrade rate and slot bonuses, so Create, Upgrade and Downgrade
 * each end by calling it. m_bCheckFlg decides whether GetName, GetComment and GetPrice show real
 * or placeholder text, and ItemCheck spreads identification to other items with the same id.
 * Static helpers consume uses, log messages, sort item lists and keep the sorted collection
 * record.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemData {

    /*----- データインデックス -----*/
    public const int C_DATA_COL_ID = 0;
    public const int C_DATA_COL_DIV_MAIN = 1;
    public const int C_DATA_COL_DIV_SUB = 2;
    public const int C_DATA_COL_NOT_CHK = 3;
    public const int C_DATA_COL_NAME = 4;
    public const int C_DATA_COL_USE_NUM = 5;
    public const int C_DATA_COL_BUY = 6;
    public const int C_DATA_COL_SEL = 7;
    public const int C_DATA_COL_COMMENT = 8;
    public const int C_DATA_COL_IMAGE = 9;
    public const int C_DATA_COL_EFFECT = 10;
    /// <summary>
    /// Rows of main category 0 or 2 treat every column from here on as an effect entry, read until
    /// the first empty string.
    /// </summary>
    public const int C_DATA_COL_VALUE = 11;

    /// <summary>
    /// Shares column 11 with C_DATA_COL_VALUE: for equipment rows, columns 11 to 14 are fixed
    /// division fields and status cells start at 15, so the meaning of column 11 depends on the
    /// main category in column 1.
    /// </summary>
    public const int C_DATA_COL_DIV_EQP = 11;
    public const int C_DATA_COL_DIV_WEP = 12;
    public const int C_DATA_COL_DIV_HAND = 13;
    public const int C_DATA_COL_EQP_AVL = 14;
    public const int C_DATA_COL_STATUS = 15;

    /*----- どの設定を使うか（メインカテゴリー）-----*/
    public const int C_MAIN_DIV_ITEM = 0;
    public const int C_MAIN_DIV_EQUIPE = 1;
    public const int C_MAIN_DIV_SELL = 2;
    public enum C_ITEM_DIV_MODE { EQUIPE = C_MAIN_DIV_EQUIPE }

    /*----- どの設定を使うか（アイテムカテゴリー）-----*/
    public const int C_SUB_DIV_GLASS = 0;
    public const int C_SUB_DIV_BOOK = 1;
    public const int C_SUB_DIV_DRUG = 2;
    public const int C_SUB_DIV_FOOD = 3;
    public const int C_SUB_DIV_ARROW = 4;
    public const int C_SUB_DIV_BULLET = 5;
    public const int C_SUB_DIV_STONE = 6;

    /*----- NotCheckデータ -----*/
    public const int C_CHK_ALREADY = 0;  //確認済み（鑑定済みの装備品も含む）
    public const int C_CHK_UNREADY = 1;  //未鑑定

    /*----- 装備品の分類 -----*/
    public const int C_EQP_DIV_HAND = 0;  //武器
    public const int C_EQP_DIV_HED = 1;  //盾
    public const int C_EQP_DIV_BODY = 2;  //体
    public const int C_EQP_DIV_FOOT = 3;  //足
    public const int C_EQP_DIV_ACS = 4;  //装飾

    /*----- 武器の分類 -----*/
    public const int C_WEP_DIV_SWORD = 0;  //剣
    public const int C_WEP_DIV_DAGGER = 1;  //短剣
    public const int C_WEP_DIV_LANCE = 2;  //槍
    public const int C_WEP_DIV_AXE = 3;  //斧
    public const int C_WEP_DIV_ROD = 4;  //杖
    public const int C_WEP_DIV_FIST = 5;  //素手
    public const int C_WEP_DIV_SHIELD = 6;  //盾
    public const int C_WEP_DIV_BOW = 7;  //弓
    public const int C_WEP_DIV_GUN = 8;  //石

    /*----- 持ち方の種類 -----*/
    public const int C_HAND_ONE = 0;  //片手持ち
    public const int C_HAND_TWO = 1;  //両手持ち
    public enum C_ITEM_HAND_TYPE { ONE = C_HAND_ONE, TWO = C_HAND_TWO }

    /*----- 装備インデックス -----*/
    public const int C_DIV_IDX_ITM = 0;
    public const int C_DIV_IDX_SWD_ONE = 1;
    public const int C_DIV_IDX_SWD_TWO = 2;
    public const int C_DIV_IDX_DGR_ONE = 3;
    public const int C_DIV_IDX_DGR_TWO = 4;
    public const int C_DIV_IDX_LNC_ONE = 5;
    public const int C_DIV_IDX_LNC_TWO = 6;
    public const int C_DIV_IDX_AXE_ONE = 7;
    public const int C_DIV_IDX_AXE_TWO = 8;
    public const int C_DIV_IDX_ROD_ONE = 9;
    public const int C_DIV_IDX_ROD_TWO = 10;
    public const int C_DIV_IDX_FIST_ONE = 11;
    public const int C_DIV_IDX_FIST_TWO = 12;
    public const int C_DIV_IDX_SLD_ONE = 13;
    public const int C_DIV_IDX_SLD_TWO = 14;
    public const int C_DIV_IDX_BOW_ONE = 15;
    public const int C_DIV_IDX_BOW_TWO = 16;
    public const int C_DIV_IDX_GUN_ONE = 17;
    public const int C_DIV_IDX_GUN_TWO = 18;
    public const int C_DIV_IDX_HED = 19;
    public const int C_DIV_IDX_BODY = 20;
    public const int C_DIV_IDX_FOOT = 21;
    public const int C_DIV_IDX_ACS = 22;
    public const int C_DIV_IDX_SELL = 23;

    /// <summary>
    /// Percentage points added to a stat's upgrade rate per level; two levels add 40, so with a
    /// rolled rate of +10 a base of 10 becomes ceil(10 * 150 / 100) = 15 in SetRealStatus.
    /// </summary>
    public const int C_ADD_RTE = 20;  //強化1回あたりの補正加算値
    public const int C_DRUG_BASE = 11;  //「薬草」の値を吸った時の回復量
    public enum EQUIPE_TYPE_DIV { CURSED = EquipeTypeData.C_TYPE_NOROI }  //装備特性の効果区分（呪い）
    public const int C_NON_NUM = int.MaxValue;  //バッグに無い時の番号（どのバッグ番号よりも大きい）

	// アイテムアイテムID
	public int				m_nItemId;

    // アイテムカテゴリ（メイン）
    public int              m_nItemDivMain;

    // アイテムカテゴリ（サブ）
    public int              m_nItemDivSub;

    // 装備品（サブ）
    public int              m_nItemDivEquipe;

    // 武器カテゴリ
    public int              m_nItemDivWepon;

    // 持ち方カテゴリ
    public int              m_nItemDivHand;

    // 未鑑定設定
    public int              m_nNotCheck;

	// 本名
	public string			m_strRealName;

	// 表示名
	public string			m_strDispName;

    // NPC購入価格
    public int              m_nBuyPrice;

    // プレイヤー売却価格
    public int              m_nSelPrice;

	// 本説明
	public string			m_strRealComment;

	// 表示説明
	public string			m_strDispComment;

	// イメージ画像ID
	public int				m_nImageIndex;

	// 各所データ
	public ArrayList		m_arrValue;

	// 本ステータス
	public Status			m_clsBaseStatus;

	// 固有データマスタ値
	public int 			    m_nMasterIndex;

	// 装備部位
	public string[]        m_strEquipeType;

    // 使用回数
    public int				m_nUseCnt;

    // 装備由来ステータス補正値
    public Status           m_clsBaseAddRate;

    // 強化由来ステータス補正値
    public Status           m_clsUpgradeAddRate;

    // 合成最終ステータス
    public Status           m_clsRealStatus;

    // エフェクトインデックス
    public int              m_nEffectIndex;

    // 強化度
    public int              m_nUpgradeNum;

    // 強化限界値
    public int              m_nUpgradeLimit;

    // スロット数
    public int              m_nSlotNum;

    // スロットリスト
    public ArrayList        m_arrSlot;

    // 鑑定差分（限りなく撲滅したい…。もっといい方法はあるだろう）
    public bool             m_bCheckFlg;

    // アイテム取得シーケンス判定用
    public long             m_nFriendArrayIndex;

    // アイコン画像リスト
    public static Sprite[]  m_arrIcon;

    /*****************************
     *
     * クラス名	： ItemData
     * 関数名	： コンストラクタ
     * 機能		： 無名コンストラクタ
     *
     ******************************/
    public ItemData()
	{
		// Builds an empty item with fresh Status objects and an empty slot list, so that Create,
		// Clone and SetRealStatus can fill or read them directly; m_bCheckFlg starts true, which
		// the display methods treat as identified.
		this.m_nItemId				= 0;		//ID
        this.m_nItemDivMain         = 0;        //アイテムメイン大分類
        this.m_nItemDivSub          = 0;        //アイテムサブ分類
        this.m_strRealName          = string.Empty;
        this.m_strDispName          = string.Empty;
		this.m_nUseCnt			    = 0;
        this.m_clsBaseStatus        = new Status();
        this.m_clsBaseAddRate       = new Status();
        this.m_clsUpgradeAddRate    = new Status();
        this.m_clsRealStatus        = new Status();
        this.m_nImageIndex          = 0;
        this.m_nUpgradeNum          = 0;
        this.m_nUpgradeLimit        = 0;
        this.m_bCheckFlg            = true;
        this.m_nSlotNum             = 0;
        this.m_arrSlot              = new ArrayList();
        // An empty array, not null, so Length can be read on an item that never parsed column 14.
        this.m_strEquipeType        = new string[0];

    }

    /**************************************
    *
    * クラス名	： ItemData
    * 関数名	： ItemData
    * 機能		： 引数ありコンストラクタ
    *
    ****************************************/
    public ItemData(string[] strData, int masterIndex)
    {
        // Parses one master row. int.Parse throws on a non-numeric cell, so every numeric column
        // from 0 to 10 must hold an integer. m_clsBaseAddRate, m_clsUpgradeAddRate,
        // m_clsRealStatus and m_strDispName are not set here; Create gives each instance its own
        // rate and real-status objects.
        this.m_nItemId = int.Parse(strData[C_DATA_COL_ID]);
        this.m_nItemDivMain = int.Parse(strData[C_DATA_COL_DIV_MAIN]);
        this.m_nItemDivSub = int.Parse(strData[C_DATA_COL_DIV_SUB]);
        this.m_nNotCheck = int.Parse(strData[C_DATA_COL_NOT_CHK]);
        this.m_strRealName = strData[C_DATA_COL_NAME];
        this.m_nBuyPrice = int.Parse(strData[C_DATA_COL_BUY]);
        this.m_nSelPrice = int.Parse(strData[C_DATA_COL_SEL]);
        this.m_strRealComment = strData[C_DATA_COL_COMMENT];
        this.m_nImageIndex = int.Parse(strData[C_DATA_COL_IMAGE]);
        this.m_nEffectIndex = int.Parse(strData[C_DATA_COL_EFFECT]);
        this.m_nUpgradeNum = 0;
        this.m_nUpgradeLimit = 0;
        this.m_clsBaseStatus = new Status();
        this.m_bCheckFlg = true;
        this.m_nMasterIndex = masterIndex;
        this.m_nUseCnt = int.Parse(strData[C_DATA_COL_USE_NUM]);
        this.m_nSlotNum = 0;
        this.m_arrSlot = new ArrayList();
        // Categories 0 and 2 keep their effect strings in m_arrValue; category 1 parses equipment
        // divisions and base stats. Only category 1 sets m_strEquipeType, and only categories 0
        // and 2 set m_arrValue, so the other field stays null in each case.
        if (this.m_nItemDivMain == ItemData.C_MAIN_DIV_ITEM
            || this.m_nItemDivMain == ItemData.C_MAIN_DIV_SELL)
        {
            this.m_arrValue = new ArrayList();
            // Reading stops at the first empty cell, so trailing blank columns are dropped, and
            // any cell after a blank one is ignored as well.
            for (int i = C_DATA_COL_VALUE; i < strData.Length; i++)
            {
                if (strData[i] == string.Empty)
                {
                    break;
                }
                m_arrValue.Add(strData[i]);
            }
        }
        else if (this.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE)
        {
            this.m_nItemDivEquipe = int.Parse(strData[C_DATA_COL_DIV_EQP]);
            this.m_nItemDivWepon = int.Parse(strData[C_DATA_COL_DIV_WEP]);
            this.m_nItemDivHand = int.Parse(strData[C_DATA_COL_DIV_HAND]);
            // Column 14 holds equipment type ids separated by semicolons; Create later parses each
            // one with int.Parse and treats -1 as no fixed slot.
            this.m_strEquipeType = strData[C_DATA_COL_EQP_AVL].Split(';');
            for (int i = C_DATA_COL_STATUS; i < strData.Length; i++)
            {
                if (strData[i] == string.Empty)
                {
                    break;
                }

                // Each status cell, up to the first empty one, is passed in turn to Status.SetData
                // on the base status.
                this.m_clsBaseStatus.SetData(strData[i]);
            }
        }
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: Create
	* 機能: データ生成用スタティック関数
	*
	********************************/
    public static ItemData Create(int nIndex, bool bAddFlg)
    {
        // Scans the master list for the first row whose item id equals nIndex and returns null
        // when none matches, so callers must check the result; a matching row is copied by the
        // instance Create.
        ItemData item = null;
        int[] equipeSlotRate = { 50, 25, 10 };

        for (int i = 0; i < GameMain.m_ItemMaster.Count; i++)
        {
            if (nIndex == ((ItemData)GameMain.m_ItemMaster[i]).m_nItemId)
            {
                item = (ItemData)GameMain.m_ItemMaster[i];
                break;
            }
        }

        if(item == null)
        {
            return null;
        }

        return item.Create(bAddFlg);
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: Create
	* 機能: インスタンス生成用関数
	* 引数：bAddFlg 固有情報付き加算生成有無（true:固有情報あり）
	*
	********************************/
	public ItemData Create(bool bAddFlg)
	{
        // Percent chance for slot positions 0, 1 and 2. It is used twice: once to decide whether
        // an extra slot exists, and again to decide whether that slot receives a random type.
        int[] equipeSlotRate = { 50, 50, 50 };
        int nIdx = 0;
		ItemData retItem = new ItemData();

		//単純代入
		retItem.m_nItemId				= this.m_nItemId;
        retItem.m_nItemDivMain          = this.m_nItemDivMain;
        retItem.m_nItemDivSub           = this.m_nItemDivSub;
        retItem.m_nItemDivEquipe        = this.m_nItemDivEquipe;
        retItem.m_nItemDivWepon         = this.m_nItemDivWepon;
        retItem.m_nItemDivHand          = this.m_nItemDivHand;
        retItem.m_strRealName           = this.m_strRealName;
        retItem.m_nBuyPrice             = this.m_nBuyPrice;
        retItem.m_nSelPrice             = this.m_nSelPrice;
        retItem.m_strRealComment        = this.m_strRealComment;
        retItem.m_nImageIndex           = this.m_nImageIndex;
        retItem.m_nEffectIndex          = this.m_nEffectIndex;
        // m_arrValue and m_strEquipeType are assigned by reference, so the instance shares the
        // master's objects; UseItem therefore changes effect values only on a cloned list and puts
        // the shared one back afterwards.
        retItem.m_arrValue              = this.m_arrValue;
        // The base status is cloned, so Upgrade and Downgrade change this instance's copy rather
        // than the master row.
        retItem.m_clsBaseStatus         = this.m_clsBaseStatus.Clone();
        retItem.m_nUpgradeNum           = 0;
        retItem.m_nUpgradeLimit         = 0;
        retItem.m_nMasterIndex          = this.m_nMasterIndex;
        retItem.m_nNotCheck             = this.m_nNotCheck;
        retItem.m_bCheckFlg             = this.m_bCheckFlg;
        retItem.m_strDispName           = this.m_strDispName;
        retItem.m_strDispComment        = this.m_strDispComment;
        retItem.m_nUseCnt               = this.m_nUseCnt;
        retItem.m_strEquipeType         = this.m_strEquipeType;

        if (bAddFlg)
        {
            // Rolls the stat rates and the upgrade limit before any slot is built; the limit was
            // reset to 0 just above.
            InitAddStatus(retItem);
            retItem.m_nSlotNum = 0;
            if (this.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE)
            {
                retItem.m_arrSlot = new ArrayList();

                // Every id in the master's type list other than -1 becomes a slot filled from
                // EquipeTypeData's master; for example, types "5;-1" give one fixed slot.
                for(int i = 0; i < this.m_strEquipeType.Length; i++)
                {
                    nIdx = int.Parse(this.m_strEquipeType[i]);
                    if (nIdx != -1)
                    {
                        retItem.m_nSlotNum++;
                        retItem.m_arrSlot.Add(EquipeTypeData.GetEquipeTypeFromMaster(nIdx).CreateEquipeType(retItem));
                    }
                }

                // Each position from the fixed-slot count up to 2 adds a slot when rnd.Next(0,
                // 100), which yields 0 to 99, falls below 50. With one fixed slot, two rolls can
                // take m_nSlotNum to 1, 2 or 3. With three or more fixed slots, this loop does not
                // run.
                for(int i = retItem.m_nSlotNum; i < 3; i++)
                {
                    if (GameMain.rnd.Next(0, 100) < equipeSlotRate[i])
                    {
                        retItem.m_nSlotNum++;
                    }
                }

                // Extra slots are filled in a second pass, each with a fresh roll. A slot counted
                // in m_nSlotNum can therefore stay empty, and m_nSlotNum can exceed
                // m_arrSlot.Count. With one fixed slot and m_nSlotNum 3, the two rolls add zero,
                // one or two random types.
                for(int i = retItem.m_arrSlot.Count; i < retItem.m_nSlotNum; i++)
                {
                    nIdx = GameMain.rnd.Next(0, 100);
                    if (nIdx < equipeSlotRate[i])
                    {
                        nIdx = EquipeTypeData.GetNewEquipeTypeIndex();
                        retItem.m_arrSlot.Add(EquipeTypeData.GetEquipeTypeFromMaster(nIdx).CreateEquipeType(retItem));
                    }
                }
            }
        }
        else
        {
            // Without bAddFlg the item gets zero rates and no slots, even equipment with fixed
            // types, and its upgrade limit stays 0.
            retItem.m_clsBaseAddRate = new Status();
            retItem.m_nSlotNum = 0;
            retItem.m_arrSlot = new ArrayList();
        }

        // A fresh upgrade rate must exist before SetRealStatus, which reads it for every scaled
        // stat.
        retItem.m_clsUpgradeAddRate = new Status();
        SetRealStatus(retItem);

        return retItem;
	}

    /********************************
     *
     * クラス名：ItemData 
     * 関数名: Clone
     * 機能: クローン用関数
     * 
     * 復帰値：ItemData アイテムデータ
     *
     * ***************************/
	public ItemData Clone()
	{
        // Copies an instance field by field, including upgrade level, rates and real status. The
        // four Status objects are cloned so the copy can be upgraded on its own, while m_arrValue
        // and m_strEquipeType stay shared. The rate objects must be set, as Create does;
        // m_nFriendArrayIndex is not copied.
        ItemData clsData = new ItemData();
        
        //単純代入
        clsData.m_nItemId               = this.m_nItemId;
        clsData.m_nItemDivMain          = this.m_nItemDivMain;
        clsData.m_nItemDivSub           = this.m_nItemDivSub;
        clsData.m_nItemDivEquipe        = this.m_nItemDivEquipe;
        clsData.m_nItemDivWepon         = this.m_nItemDivWepon;
        clsData.m_nItemDivHand          = this.m_nItemDivHand;
        clsData.m_strRealName           = this.m_strRealName;
        clsData.m_strDispName           = this.m_strDispName;
        clsData.m_nBuyPrice             = this.m_nBuyPrice;
        clsData.m_nSelPrice             = this.m_nSelPrice;
        clsData.m_strRealComment        = this.m_strRealComment;
        clsData.m_strDispComment        = this.m_strDispComment;
        clsData.m_nImageIndex           = this.m_nImageIndex;
        clsData.m_nEffectIndex          = this.m_nEffectIndex;
        clsData.m_arrValue              = this.m_arrValue;
        clsData.m_clsBaseStatus         = this.m_clsBaseStatus.Clone();
        clsData.m_clsBaseAddRate        = this.m_clsBaseAddRate.Clone();
        clsData.m_clsUpgradeAddRate     = this.m_clsUpgradeAddRate.Clone();
        clsData.m_clsRealStatus         = this.m_clsRealStatus.Clone();
        clsData.m_nUpgradeNum           = this.m_nUpgradeNum;
        clsData.m_nUpgradeLimit         = this.m_nUpgradeLimit;
        clsData.m_nMasterIndex          = this.m_nMasterIndex;
        clsData.m_nUseCnt               = this.m_nUseCnt;
        clsData.m_strEquipeType         = this.m_strEquipeType;
        clsData.m_nNotCheck             = this.m_nNotCheck;
        clsData.m_bCheckFlg             = this.m_bCheckFlg;
        clsData.m_nSlotNum              = this.m_nSlotNum;

        // The slot list itself comes new from the default constructor, but it holds the same
        // EquipeTypeData objects, so any state inside a slot is shared by the original and the
        // copy.
        for(int i = 0; i < this.m_arrSlot.Count; i++)
        {
            clsData.m_arrSlot.Add((EquipeTypeData)this.m_arrSlot[i]);
        }

        return clsData;
	}

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: InitAddStatus
	* 機能: 加算ステータス初期化用関数
	*
	********************************/
    public static void InitAddStatus(ItemData target)
    {
        // Replaces any earlier rate object. Each rolled rate lies in -50 to 50 because Random.Next
        // excludes its upper bound. Mnd is not rolled, so its rate is whatever a new Status holds.
        // The upgrade limit is rolled from 1 to 50.
        target.m_clsBaseAddRate = new Status();
        target.m_clsBaseAddRate.m_nStr = GameMain.rnd.Next(-50, 51);
        target.m_clsBaseAddRate.m_nVit = GameMain.rnd.Next(-50, 51);
        target.m_clsBaseAddRate.m_nDex = GameMain.rnd.Next(-50, 51);
        target.m_clsBaseAddRate.m_nAgi = GameMain.rnd.Next(-50, 51);
        target.m_clsBaseAddRate.m_nInt = GameMain.rnd.Next(-50, 51);
        target.m_clsBaseAddRate.m_nLuc = GameMain.rnd.Next(-50, 51);
        target.m_nUpgradeLimit = GameMain.rnd.Next(1, 51);
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: SetRealStatus
	* 機能: 最終ステータス演算用関数
	*
	********************************/
    public void SetRealStatus(ItemData target)
    {
        //再初期化
        target.m_clsRealStatus = new Status();
        // Starts from a new Status so that repeated calls never stack bonuses; max HP and max
        // stamina are copied without scaling.
        target.m_clsRealStatus.m_nMaxHp = target.m_clsBaseStatus.m_nMaxHp;
        target.m_clsRealStatus.m_nMaxStamina = target.m_clsBaseStatus.m_nMaxStamina;
        // Each other stat is ceil(base * (100 + rolled rate + upgrade rate) / 100). For example,
        // base 10 with rolled -15 and upgrade +40 gives 10 * 1.25 = 12.5, rounded up to 13. A rate
        // sum of -100 gives 0, and a lower sum gives a negative value.
        target.m_clsRealStatus.m_nStr = Mathf.CeilToInt(target.m_clsBaseStatus.m_nStr * ((100 + target.m_clsBaseAddRate.m_nStr + target.m_clsUpgradeAddRate.m_nStr) / 100f));
        target.m_clsRealStatus.m_nVit = Mathf.CeilToInt(target.m_clsBaseStatus.m_nVit * ((100 + target.m_clsBaseAddRate.m_nVit + target.m_clsUpgradeAddRate.m_nVit) / 100f));
        target.m_clsRealStatus.m_nDex = Mathf.CeilToInt(target.m_clsBaseStatus.m_nDex * ((100 + target.m_clsBaseAddRate.m_nDex + target.m_clsUpgradeAddRate.m_nDex) / 100f));
        target.m_clsRealStatus.m_nAgi = Mathf.CeilToInt(target.m_clsBaseStatus.m_nAgi * ((100 + target.m_clsBaseAddRate.m_nAgi + target.m_clsUpgradeAddRate.m_nAgi) / 100f));
        target.m_clsRealStatus.m_nInt = Mathf.CeilToInt(target.m_clsBaseStatus.m_nInt * ((100 + target.m_clsBaseAddRate.m_nInt + target.m_clsUpgradeAddRate.m_nInt) / 100f));
        target.m_clsRealStatus.m_nMnd = Mathf.CeilToInt(target.m_clsBaseStatus.m_nMnd * ((100 + target.m_clsBaseAddRate.m_nMnd + target.m_clsUpgradeAddRate.m_nMnd) / 100f));
        target.m_clsRealStatus.m_nLuc = Mathf.CeilToInt(target.m_clsBaseStatus.m_nLuc * ((100 + target.m_clsBaseAddRate.m_nLuc + target.m_clsUpgradeAddRate.m_nLuc) / 100f));

        //装備由来の計算
        for (int i = 0; i < target.m_arrSlot.Count; i++)
        {
            // Slot bonuses come from the master entry for each slot's m_nTypeId, and only types
            // whose effect is C_TYPE_ADD count. They are added after scaling, so the rates do not
            // multiply them.
            EquipeTypeData clsEquipeType = EquipeTypeData.GetEquipeTypeFromMaster(((EquipeTypeData)target.m_arrSlot[i]).m_nTypeId);
        	if (clsEquipeType.m_nTypeEffect == EquipeTypeData.C_TYPE_ADD) {
	            target.m_clsRealStatus.AddData(clsEquipeType.m_clsStatus);
        	}
	    }

        // The division fields are then refreshed from the master row with the same item id,
        // overwriting the instance's values; if no master row matches, they keep their values.
        ItemData item = GetFromMaster(target.m_nItemId);

        if (item != null)
        {
            target.m_nItemDivMain = item.m_nItemDivMain;
            target.m_nItemDivSub = item.m_nItemDivSub;
            target.m_nItemDivEquipe = item.m_nItemDivEquipe;
            target.m_nItemDivWepon = item.m_nItemDivWepon;
            target.m_nItemDivHand = item.m_nItemDivHand;
        }

    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名  : Upgrade
	* 機能    : 武器強化
    * 引数    ：upgradeNum   強化数
    * 復帰値  ：int         必要ゴールド
	*
	********************************/
    public int Upgrade(int upgradeNum)
    {
        int nNeedGold = 0;
        int now = this.m_nUpgradeNum;

        this.m_nUpgradeNum += upgradeNum;

        // The branch depends only on m_nItemDivEquipe. HAND gets +1 flat base Str per level and
        // C_ADD_RTE points on the other six stats. Every value other than HAND or ACS gets +1 flat
        // base Vit and the points on the other six. ACS gets the points on all seven stats.
        if (this.m_nItemDivEquipe == C_EQP_DIV_HAND)
        {
            //武器
            this.m_clsBaseStatus.m_nStr += upgradeNum;
            this.m_clsUpgradeAddRate.m_nVit += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nDex += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nAgi += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nInt += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nMnd += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nLuc += (ItemData.C_ADD_RTE * upgradeNum);
        }
        else if (this.m_nItemDivEquipe != C_EQP_DIV_ACS)
        {
            //盾・防具
            this.m_clsUpgradeAddRate.m_nStr += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsBaseStatus.m_nVit += upgradeNum;
            this.m_clsUpgradeAddRate.m_nDex += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nAgi += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nInt += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nMnd += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nLuc += (ItemData.C_ADD_RTE * upgradeNum);
        }
        else if (this.m_nItemDivEquipe == C_EQP_DIV_ACS)
        {
            //装飾品
            this.m_clsUpgradeAddRate.m_nStr += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nVit += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nDex += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nAgi += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nInt += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nMnd += (ItemData.C_ADD_RTE * upgradeNum);
            this.m_clsUpgradeAddRate.m_nLuc += (ItemData.C_ADD_RTE * upgradeNum);
        }

        // Real stats are rebuilt before the cost is worked out; the cost depends only on the
        // starting level.
        SetRealStatus(this);

        // Cost is charged per level from the starting level: below 5 costs 100, below 10 costs
        // 1000, below 20 costs 5000, and 10000 above that. From level 4, upgradeNum 2 costs 100 +
        // 1000 = 1100. Gold is only returned here, not deducted. A zero or negative upgradeNum
        // returns 0 but still applies the stat changes.
        for (int i = 0; i < upgradeNum; i++ )
        {
            if ((now + i) < 5)
            {
                nNeedGold += (1 * 100);
            }
            else if ((now + i) < 10)
            {
                nNeedGold += (10 * 100);
            }
            else if ((now + i) < 20)
            {
                nNeedGold += (50 * 100);
            }
            else
            {
                nNeedGold += (100 * 100);
            }
        }

        return nNeedGold;
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名  : Downgrade
	* 機能    : 武器ダウン
    * 引数    ：downgradeNum   ダウン数
    * 復帰値  ：int         予約
	*
	********************************/
    public int Downgrade(int downgradeNum)
    {
        int now = this.m_nUpgradeNum;

        this.m_nUpgradeNum -= downgradeNum;

        // Mirrors Upgrade branch for branch, so Upgrade(n) followed by Downgrade(n) restores the
        // base stats and upgrade rates exactly; the method always returns 0.
        if (this.m_nItemDivEquipe == C_EQP_DIV_HAND)
        {
            //武器
            this.m_clsBaseStatus.m_nStr -= downgradeNum;
            this.m_clsUpgradeAddRate.m_nVit -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nDex -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nAgi -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nInt -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nMnd -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nLuc -= (ItemData.C_ADD_RTE * downgradeNum);
        }
        else if (this.m_nItemDivEquipe != C_EQP_DIV_ACS)
        {
            //盾・防具
            this.m_clsUpgradeAddRate.m_nStr -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsBaseStatus.m_nVit -= downgradeNum;
            this.m_clsUpgradeAddRate.m_nDex -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nAgi -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nInt -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nMnd -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nLuc -= (ItemData.C_ADD_RTE * downgradeNum);
        }
        else if (this.m_nItemDivEquipe == C_EQP_DIV_ACS)
        {
            //装飾品
            this.m_clsUpgradeAddRate.m_nStr -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nVit -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nDex -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nAgi -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nInt -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nMnd -= (ItemData.C_ADD_RTE * downgradeNum);
            this.m_clsUpgradeAddRate.m_nLuc -= (ItemData.C_ADD_RTE * downgradeNum);
        }

        // Real stats are rebuilt after every downgrade, so the lowered rates take effect at once.
        SetRealStatus(this);

        return 0;
    }

	/********************************
	*
	* クラス名：ItemData 
	* 関数名: GetName
	* 機能: 名称取得関数
	*
	********************************/
	public string GetName()
	{
        string strName = string.Empty;
        int nCurseFlg = 0;

        // An identified name can carry a curse prefix, the real name and "+level"; an identified
        // item named N at level 3 with a curse slot returning 1 reads "(呪)N+3".
        if (this.m_bCheckFlg)
        {
            // Non-equipment always gets 0 here, so only equipment can show the curse prefix, and
            // the prefix needs a return of exactly 1.
            nCurseFlg = ExecuteEquipeTypeArray(null, EquipeTypeData.C_TYPE_NOROI);

            if (nCurseFlg == 1)
            {
                strName = "(呪)";
            }

            if (this.m_nUpgradeNum > 0)
            {
                strName = strName + this.m_strRealName + "+" + this.m_nUpgradeNum;
            }
            else
            {
                strName += this.m_strRealName;
            }
        }
        else
        {
            // An unidentified item shows the display name set by SetDispDataItem or
            // SetDispDataEquipe, and equipment also gets the "(未鑑定)" prefix; the upgrade level and
            // any curse stay hidden.
            if (this.m_nItemDivMain == C_MAIN_DIV_EQUIPE)
            {
                strName = "(未鑑定)";
            }
            strName += this.m_strDispName;
        }

        // A use count above 1 is appended in either state, for example "[3]".
        if (m_nUseCnt > 1)
        {
            strName = strName + "[" + m_nUseCnt + "]";
        }

		return strName;
	}

    /********************************
    *
    * クラス名：ItemData 
    * 関数名: GetComment
    * 機能: 説明文取得関数
    *
    ********************************/
    public string GetComment()
    {
        // The real comment is shown only when identified; otherwise the placeholder from the
        // SetDispData methods is returned.
        if (this.m_bCheckFlg)
        {
            return this.m_strRealComment;
        }
        
        return this.m_strDispComment;
    }

    /********************************
    *
    * クラス名：ItemData 
    * 関数名: GetPrice
    * 機能: 売却価格取得関数
    *
    ********************************/
    public string GetPrice()
    {
        // An unidentified item shows "???" in place of its sell price; the buy price is never
        // returned here.
        if (this.m_bCheckFlg)
        {
            return this.m_nSelPrice.ToString();
        }

        return "???";
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: UseItem
	* 機能: 使用関数
	* 引数: nBagItemIndex 呼び出し元がアイテムバッグ時の配列番号（だめだこれ…。）
	*
	********************************/
    public void UseItem(int nBagItemIndex = -1)
    {
        // An effect index of -1 makes the item unusable: nothing happens and no use is consumed.
        if (this.m_nEffectIndex == -1)
        {
            return;
        }

        // A GLASS item restores 5 stamina before the main effect, capped at the maximum; 28 of 30
        // becomes 30.
        if (this.m_nItemDivSub == C_SUB_DIV_GLASS)
        {
            GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina += 5;
            if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina > GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxStamina)
            {
                GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxStamina;
            }
        }

        //酒豪が装備されている場合酒の回復効果が上昇する（この使用のときだけ）
        ArrayList arrValue = this.m_arrValue;
        // With type 36 in the player's list, the first effect entry whose code equals
        // Status.C_SET_DAT_NSTA has its amount raised by 20% and rounded up; entries are
        // "code;amount" strings. The change is made on a cloned list because m_arrValue is shared
        // with the master and with other instances.
        if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(36))
        {
            this.m_arrValue = (ArrayList)arrValue.Clone();
            for (int i = 0; i < this.m_arrValue.Count; i++)
            {
                string[] effectArray = ((string)this.m_arrValue[i]).Split(';');

                if (int.Parse(effectArray[0]) == Status.C_SET_DAT_NSTA)
                {
                    this.m_arrValue[i] = effectArray[0] + ";" + Mathf.CeilToInt(int.Parse(effectArray[1]) * 1.2f).ToString();
                    break;
                }
            }
        }
		
		//メッセージ＆ターンゼロセット
        if (GameMain.m_gameMode == 2)
        {
            // In game mode 2, the turn is passed, the menu return button is pressed and the use is
            // logged before the effect runs.
            GameDisp.ChangeTurn();

            //メニュー側の少しハアク
            GameMain.m_ReturnButton.GetComponent<ReturnButton>().ButtonSelect();
            GameMain.SetMessageLog(this.GetName() + "を使用しました");
        }

		ItemEffect.EffectExecute(this, GameMain.m_PlayerData.m_PlayerUnit, 0);
        // Puts the shared list back; this must follow EffectExecute so that the raised value
        // applies to this use only.
        this.m_arrValue = arrValue;
		
        if (this.m_nItemDivSub == C_SUB_DIV_BOOK)
        {
            // Reading a BOOK with type 31 in the player's list calls GameDisp.ChancelTurnChange
            // after the effect.
            if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(31))
            {
                GameDisp.ChancelTurnChange();
            }
        }
		
		//投擲消耗品はターンを減らさない
		if (this.m_nEffectIndex == ItemEffect.C_EFT_EQUIPE_TYPE)
		{
			// An item whose effect is C_EFT_EQUIPE_TYPE returns here, so its use count is not
			// reduced by this method.
			return;
		}
		
		// Any other used item loses one use; nBagItemIndex must still point at this item in the
		// bag, or be -1 when the item lies on the floor under the player.
		UseItemCountDown(this, nBagItemIndex);
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: SetDispDataItem
	* 機能: 未鑑定時の仮名・説明文章セット用関数
	* 引数: arrString    説明文配列
	*
	********************************/
    public void SetDispDataItem(ArrayList arrString)
    {
        // Only kinds marked unidentified in column 3 get a false name; any other kind keeps its
        // m_bCheckFlg, which both constructors set to true.
        if (this.m_nNotCheck == C_CHK_UNREADY)
        {
			//鑑定セルフが使われていたら鑑定済みにする
			if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(12))
			{
				// With type 12 in the player's list, the item stays identified and no word is
				// taken from the list.
				return;
			}

            //グローバルで０〜配列最大値までのランダム値をセット
            int selectWord = GameMain.rnd.Next(0, arrString.Count);

            //ランダム値を配列インデックスとした説明文をセット
            this.m_strDispName = arrString[selectWord] + GameMain.m_ItemSubDivText[m_nItemDivSub];
            this.m_strDispComment = "未鑑定のため詳細不明";
            this.m_bCheckFlg = false;
            arrString.RemoveAt(selectWord);
        }
    }

    public void SetDispDataEquipe()
    {
		//鑑定セルフが使われていたら鑑定済みにする
		if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(12))
		{
			// With type 12 in the player's list, the equipment stays identified.
			return;
		}

        // Marks equipment unidentified on every call, without testing column 3, but keeps its real
        // name and comment; GetName then adds the "(未鑑定)" prefix and hides the level and curse,
        // and GetPrice hides the price.
        this.m_strDispName = this.m_strRealName;
        this.m_strDispComment = this.m_strRealComment;
        this.m_bCheckFlg = false;
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: GetBaseStatus
	* 機能: 基本ステータス取得関数（主にIdentifyMenu用）
	*
	********************************/
    public Status GetBaseStatus()
    {
        // Shows stats without upgrades or slot bonuses. Only the rolled rate is applied, and the
        // flat +1 per level that Upgrade added to Str (weapons) or to Vit (other non-accessories)
        // is taken back out; accessories had nothing flat added.
        Status retStatus = new Status();
        int nStr = 0;
        int nVit = 0;

        if (m_nItemDivEquipe == C_EQP_DIV_HAND)
        {
            nStr = this.m_nUpgradeNum;
        }
        else if(m_nItemDivEquipe != C_EQP_DIV_ACS)
        {
            nVit = this.m_nUpgradeNum;
        }

        retStatus.m_nMaxHp = this.m_clsBaseStatus.m_nMaxHp;
        retStatus.m_nMaxStamina = this.m_clsBaseStatus.m_nMaxStamina;
        // A weapon with base Str 13 after three upgrades and a rolled rate of +50 shows ceil((13 -
        // 3) * 1.5) = 15.
        retStatus.m_nStr = Mathf.CeilToInt((this.m_clsBaseStatus.m_nStr - nStr) * ((100 + this.m_clsBaseAddRate.m_nStr) / 100f));
        retStatus.m_nVit = Mathf.CeilToInt((this.m_clsBaseStatus.m_nVit - nVit) * ((100 + this.m_clsBaseAddRate.m_nVit) / 100f));
        retStatus.m_nDex = Mathf.CeilToInt(this.m_clsBaseStatus.m_nDex * ((100 + this.m_clsBaseAddRate.m_nDex) / 100f));
        retStatus.m_nAgi = Mathf.CeilToInt(this.m_clsBaseStatus.m_nAgi * ((100 + this.m_clsBaseAddRate.m_nAgi) / 100f));
        retStatus.m_nInt = Mathf.CeilToInt(this.m_clsBaseStatus.m_nInt * ((100 + this.m_clsBaseAddRate.m_nInt) / 100f));
        retStatus.m_nMnd = Mathf.CeilToInt(this.m_clsBaseStatus.m_nMnd * ((100 + this.m_clsBaseAddRate.m_nMnd) / 100f));
        retStatus.m_nLuc = Mathf.CeilToInt(this.m_clsBaseStatus.m_nLuc * ((100 + this.m_clsBaseAddRate.m_nLuc) / 100f));

        return retStatus;
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: ExecuteEquipeTypeArray
	* 機能: 装備スロット効果実行関数
	*
	********************************/
	public int ExecuteEquipeTypeArray(UnitData equipeUnit, int nEffectNo)
	{
	    //装備スロットをチェックしてそれぞれの装備スロット効果を実行
        int retInt = 0;

        // Non-equipment has no slot effects and always returns 0.
        if (this.m_nItemDivMain != C_MAIN_DIV_EQUIPE)
        {
            return 0;
        }

        // A null slot list is replaced with an empty one, so the call returns 0 instead of
        // throwing.
        if (this.m_arrSlot == null)
        {
            this.m_arrSlot = new ArrayList();
        }

        // Every slot runs, and the result is the last positive code returned; zero and negative
        // codes are ignored, so codes 2, 0 and 1 give 1. equipeUnit may be null, as GetName and
        // AcidBreak pass.
        for (int i = 0; i < this.m_arrSlot.Count; i++)
        {
            int nRetCode = ((EquipeTypeData)this.m_arrSlot[i]).ExecuteEquipeType(equipeUnit, nEffectNo);
            if(nRetCode > 0)
            {
                retInt = nRetCode;
            }
        }

		return retInt;
	}
	
	/********************************
	*
	* クラス名：ItemData 
	* 関数名: CurseRelease
	* 機能: 呪い解除用関数
	*
	********************************/
	public int CurseRelease()
	{
        int curReturn = 0;
		
        // Removes every slot whose type effect is a curse; the i-- steps back after RemoveAt so
        // the slot shifted into position i is also checked. Returns 1 if any slot was removed,
        // otherwise 0.
        for (int i = 0; i < this.m_arrSlot.Count; i++)
        {
            if (((EquipeTypeData)this.m_arrSlot[i]).m_nTypeEffect == EquipeTypeData.C_TYPE_NOROI)
            {
				this.m_arrSlot.RemoveAt(i);
                i--;
				curReturn = 1;
            }
        }

		return curReturn;
	}

	/********************************
	*
	* クラス名：ItemData 
	* 関数名: AcidBreak
	* 機能: 腐食強酸用関数
	*
	********************************/
	public ItemData AcidBreak()
	{
        // The old name is read first so that the log can show both the old and the new name.
        string strName = GetName();
        // Any positive code from an anti-break slot leaves the item untouched.
        int nAntiBreak = ExecuteEquipeTypeArray(null, EquipeTypeData.C_TYPE_ANTI_BREAK);

        if (nAntiBreak != 0)
        {
            return this;
        }

        // An upgraded item loses one level and survives; N+2 becomes N+1.
        if (this.m_nUpgradeNum > 0)
        {
            this.Downgrade(1);
            GameMain.SetMessageLog(strName + "は強酸により" + this.GetName() + "になった");

			return this;
        }

        // An item at level 0 or below is destroyed: the method returns null and removes nothing
        // from any list.
        GameMain.SetMessageLog(strName + "は強酸により破壊された");
		
		return null;
	}
	
	/********************************
	*
	* クラス名：ItemData 
	* 関数名: UseItemCountDown
	* 機能: 使用減算共通処理
	*
	********************************/
	public static void UseItemCountDown(ItemData clsItem, int nBagItemIndex = -1)
	{
        // Arrows and bullets are never reduced here; every other item loses one use.
        if ((clsItem.m_nItemDivSub != ItemData.C_SUB_DIV_ARROW) && (clsItem.m_nItemDivSub != ItemData.C_SUB_DIV_BULLET))
        {
            clsItem.m_nUseCnt--;
            // At zero or below, the item is removed from the bag at nBagItemIndex, or, when the
            // index is -1, from the floor cell under the player.
            if (clsItem.m_nUseCnt <= 0)
            {
                if (nBagItemIndex != -1)
                {
                    GameMain.m_PlayerData.m_BagItemArray.RemoveAt(nBagItemIndex);
                }
                else
                {
                    // The floor item is found by matching the cell item's position against each
                    // map item. The first match is removed from the map list, cleared from the
                    // cell, and its game object destroyed. If the cell holds no item, nothing is
                    // removed.
                    MapData.CellData playerCell = GameMain.m_AdvInf.m_NowMapData.GetCellData(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos);

                    if (playerCell.m_Item != null)
                    {
                        for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count; i++)
                        {
                            if (playerCell.m_Item.m_Pos.Compare(((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i]).m_Pos))
                            {
                                GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt(i);
                                playerCell.m_Item = null;
                                UnityEngine.Object.Destroy(playerCell.m_ItemObject);
                                playerCell.m_ItemObject = null;
                                break;
                            }
                        }
                    }
                }
            }

            MenuItemDisp menuItemDisp = GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>();
        }
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: ItemCheck
	* 機能: 鑑定＆鑑定設定関数
	*
	********************************/
    public static void ItemCheck(ItemData clsItem)
    {
        // Does nothing for an item that is already identified.
        if (!clsItem.m_bCheckFlg)
        {
            clsItem.m_bCheckFlg = true;

            // Outside game mode 0, identification spreads by item id. Each dungeon object of the
            // item division with the same id is marked, and its id is added to m_ItemCheckArray
            // once per match. Matching map items and bag items are marked too. In mode 0, only
            // clsItem is marked.
            if (GameMain.m_gameMode != 0)
            {
                for (int i = 0; i < GameMain.m_AdvInf.m_NowDungeonData.m_DungeonObject.Count; i++)
                {
                    DungeonObject targetObj = (DungeonObject)GameMain.m_AdvInf.m_NowDungeonData.m_DungeonObject[i];
                    if (targetObj.m_ObjectDiv == DungeonObject.C_OBJ_DIV_ITEM)
                    {
                        ItemData targetItem = (ItemData)targetObj.m_Value;
                        if (clsItem.m_nItemId == targetItem.m_nItemId)
                        {
                            targetItem.m_bCheckFlg = true;
                            GameMain.m_AdvInf.m_ItemCheckArray.Add(targetItem.m_nItemId);
                        }
                    }
                }

                for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count; i++)
                {
                    ItemData targetItem = (ItemData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i]).m_Value;
                    if (clsItem.m_nItemId == targetItem.m_nItemId)
                    {
                        targetItem.m_bCheckFlg = true;
                    }
                }

                for (int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; i++)
                {
                    ItemData targetItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[i];
                    if (clsItem.m_nItemId == targetItem.m_nItemId)
                    {
                        targetItem.m_bCheckFlg = true;
                    }
                }
            }
            // The log shows the display name beside the real name; neither field is changed by
            // identification.
            GameMain.SetMessageLog(clsItem.m_strDispName + "は" + clsItem.m_strRealName + "でした");
            MenuItemDisp menuItemDisp = GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>();
        }
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: GetFromMaster
	* 機能: マスターデータ取得用関数
	*
	********************************/
    public static ItemData GetFromMaster(int nIndex)
    {
        // Returns the first master row with this id, or null when none matches; SetRealStatus uses
        // the null case to leave an item's divisions unchanged.
        ItemData item = null;

        for (int i = 0; i < GameMain.m_ItemMaster.Count; i++)
        {
            if (((ItemData)GameMain.m_ItemMaster[i]).m_nItemId == nIndex)
            {
                item = (ItemData)GameMain.m_ItemMaster[i];
                break;
            }
        }

        return item;
    }

    /********************************
	*
	* クラス名：ItemData 
	* 関数名: ItemIdComp
	* 機能: ソート用クラス
	*
    * 戻り値：instanceA < instanceB        -1
    * 戻り値：instanceA == instanceB       0
    * 戻り値：instanceA > instanceB        1
	********************************/
    public class ItemIdComp : IComparer
    {
        public ItemIdComp()
        {
        }

        public int Compare(object obj1, object obj2)
        {
            // Both arguments are cast, so this comparer works only on lists that hold ItemData.
            ItemData A = (ItemData)obj1;
            ItemData B = (ItemData)obj2;
            int nRtn = 0;

            //鑑定フラグ
            nRtn = Comparer.Default.Compare(A.m_bCheckFlg, B.m_bCheckFlg);
            // Comparer.Default orders false before true; negating the result puts identified items
            // first.
            if (nRtn != 0)
            {
                return nRtn * -1;
            }

            // Items with the same flag are ordered by sub category when unidentified and by item
            // id when identified, so identified ids 7 and 3 sort as 3, 7; equal keys return 0.
            if (!A.m_bCheckFlg)
            {
                nRtn = Comparer.Default.Compare(A.m_nItemDivSub, B.m_nItemDivSub);
                if (nRtn != 0)
                {
                    return nRtn;
                }
            }
            else
            {
                nRtn = Comparer.Default.Compare(A.m_nItemId, B.m_nItemId);
                if (nRtn != 0)
                {
                    return nRtn;
                }
            }

            return 0;
        }
    }

	/********************************
	*
	* クラス名：ItemData 
	* 関数名  ：ItemCollectionUpdate
	* 機能    ：アイテム図鑑更新
	*
	********************************/
    public static void ItemCollectionUpdate(ItemData item)
    {
        // Item id 999 is never recorded.
        if (item.m_nItemId == 999)
        {
            return;
        }

        // m_ItemRecord is kept in ascending order, so the scan returns on a match and stops at the
        // first larger id; with a record of 2, 5, 9 and id 6, it stops at 9 and 6 is then added.
        for (int i = 0; i < GameMain.m_PlayerData.m_ItemRecord.Count; i++)
        {
            if ((int)GameMain.m_PlayerData.m_ItemRecord[i] == item.m_nItemId)
            {
                return;
            }
            else if ((int)GameMain.m_PlayerData.m_ItemRecord[i] < item.m_nItemId)
            {
                continue;
            }
            else if ((int)GameMain.m_PlayerData.m_ItemRecord[i] > item.m_nItemId)
            {
                break;
            }
        }

        // The new id is appended, the collection menu is flagged to refresh, and Sort restores
        // ascending order for the next scan.
        GameMain.m_PlayerData.m_ItemRecord.Add(item.m_nItemId);
        GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_COLLECTION].GetComponent<MenuCollection>().m_ItemUpdateFlg = true;
        GameMain.m_PlayerData.m_ItemRecord.Sort();
    }
}
