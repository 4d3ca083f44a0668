/*
 * Holds one skill record parsed from a row of the skill table, plus the effect, timing and
 * explosion codes that drive it. ExecuteSkill is the single entry point: callers pass a timing
 * code with the acting unit and its target, the outer switch picks the timing and the inner switch
 * the effect number, and each branch changes real status, buffs, the bag, the deck or the current
 * map through the GameMain statics. Branches that launch a flying object hand it this instance and
 * store values in m_Money, m_BulletNum or m_CurseDamage, which the flying-hit branch reads later,
 * so both timings must run on the same instance. GetSkillFromMaster returns clones of master rows,
 * and the static helpers spread explosions and poison gas over a 3x3 area.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// データの登録
/// </summary>
[System.Serializable]
public class SkillData {

	#region クラス定数
	// スキル登録ファイルの列
	public const int C_DATA_COL_ID_JOB = 0;		// ジョブＩＤ
	/// <summary>
	/// Each column constant is a zero-based index into the string array given to
	/// SkillData(string[]). The constructor's switch compares the loop index against these values,
	/// so a cell's meaning is fixed by its position in the row. Changing a constant moves which
	/// cell lands in which field, and two constants sharing a value would not compile as switch
	/// labels.
	/// </summary>
	public const int C_DATA_COL_ID_SKL = 1;     // スキルＩＤ
	public const int C_DATA_COL_DIV = 2;		// タイプ：パッシブもしくはアクティブ
	public const int C_DATA_COL_NAME = 3;		// スキル名称
	public const int C_DATA_COL_COMMENT = 4;	// スキルコメント
	public const int C_DATA_COL_IMGBASE = 5;	// スキル画像ベース
	public const int C_DATA_COL_IMAGE = 6;		// スキル画像番号
	public const int C_DATA_COL_EFFECT = 7;		// スキルエフェクト番号
	public const int C_DATA_COL_STAMINA = 8;	// 消費スタミナ
	public const int C_DATA_COL_NOW_HP = 9;		// 加算現在ＨＰ
	public const int C_DATA_COL_MAX_HP = 10;	// 最大ＨＰ
	public const int C_DATA_COL_NOW_STAMINA = 11; // 加算現在スタミナ
	public const int C_DATA_COL_MAX_STAMINA = 12; // 最大スタミナ
	public const int C_DATA_COL_STR = 13;		// 筋力値
	public const int C_DATA_COL_VIT = 14;		// 体力値
	public const int C_DATA_COL_DEX = 15;		// 器用値
	public const int C_DATA_COL_AGI = 16;		// 敏捷値
	public const int C_DATA_COL_INT = 17;		// 知力値
	public const int C_DATA_COL_MND = 18;		// 精神値
	public const int C_DATA_COL_LUC = 19;		// 幸運値
	public const int C_DATA_COL_ATK_RTE = 20;	// 攻撃補正率
	public const int C_DATA_COL_DEF_RTE = 21;	// 防御補正率
	public const int C_DATA_COL_ARW_RTE = 22;	// 弓補正率
	public const int C_DATA_COL_BLT_RTE = 23;	// 銃補正率
	public const int C_DATA_COL_MGC_RTE = 24;	// 魔補正率
	public const int C_DATA_COL_ITM_RTE = 25;	// 道具補正率
	public const int C_DATA_COL_TRP_RTE = 26;	// 罠補正率
	public const int C_DATA_COL_BUF = 27;		// 状態異常ＩＤ
	public const int C_DATA_COL_STM_RTE = 28;	// スタミナ補正率
	public const int C_DATA_COL_WEP = 29;       // 武器タイプ
	public const int C_DATA_COL_ITM_NUM = 30;	// アイテム使用数
	public const int C_DATA_COL_TRN_NUM = 31;	// 状態維持時間
	public const int C_DATA_COL_ITM_ID = 32;	// アイテムＩＤ
	public const int C_DATA_COL_GET_EXP = 33;	// 経験値取得補正
	public const int C_DATA_COL_GET_JOB = 34;	// 職業経験値取得補正
	public const int C_DATA_COL_GET_GLD = 35;	// ゴールド取得補正
	public const int C_DATA_COL_EXTRA_DATA = 36;// 追加データ
	public const int C_DATA_COL_EFT_IDX = 37;	// エフェクト番号
	public const int C_DATA_COL_EFT_STS = 38;	// エフェクトアニメーション開始
	public const int C_DATA_COL_EFT_FRM = 39;	// エフェクトアニメーションフレーム数
	public const int C_DATA_COL_EFT_ADD = 40;	// エフェクトアニメーション増減
	public const int C_DATA_COL_FLY_IDX = 41;	// 飛翔体Index
	public const int C_DATA_COL_FLY_COL = 42;	// 飛翔体Color

    // スキル種別
    public const int C_SKILL_KIND_ALL = -1;	// すべて
	/// <summary>
	/// These are the values m_nSkillDiv holds after parsing. The all value is -1, so it cannot
	/// collide with either real kind.
	/// </summary>
	public const int C_SKILL_KIND_PSV = 0;	// パッシブ
	public const int C_SKILL_KIND_ACV = 1;	// アクティブ

	// 常時発動の効果番号
	public const int C_ECT_ADD = 0			;  //ステータス加算
	public const int C_ECT_MLP = 1			;  //ステータス乗算
	public const int C_ECT_DEF_RATE	= 2		;  //防御補正率加算
	public const int C_ECT_TRAP_AVOID = 3	;  //罠回避補正率加算
	public const int C_ECT_BAG = 4			;  //所持数+10
	public const int C_ECT_SHOT_RATE = 5	;  //射撃補正率加算
	public const int C_ECT_WPN_RATE	= 6		;  //武器補正率加算
	public const int C_ECT_ATK_RATE	= 7		;  //攻撃補正率加算
	public const int C_ECT_ENM_RATE	= 8		;  //命中回避補正率
	public const int C_ECT_LVL_STR = 9		;  //レベル補正筋力
	public const int C_ECT_RGN_UP = 10		;  //体力回復+3
	public const int C_ECT_STM_MINUS = 11	;  //スタミナ消費軽減
	public const int C_ECT_SKL_MINUS = 12	;  //スキル発動スタミナ
	public const int C_ECT_INTSTM_MINUS	= 13	;//知力による徘徊スタミナ
	public const int C_ECT_BUF_REGIST = 16;    //状態異常無効
	public const int C_ECT_DEATH_RATE = 17;	//仕込み刀時死亡回避
	public const int C_ECT_BARRIER_RATE = 18;	//結界回数加算
	public const int C_ECT_HIND = 19;	//アイテム合成
	public const int C_ECT_SERCH = 20;	//役職者アイテム拾い
	public const int C_ECT_ITEM_CHECK = 21;	//実際に拾うまでアイテム名が見えない
	public const int C_ECT_EXTRA_SET = 22;  //追加効果
	public const int C_ECT_DOUBLE_ADD = 23; //武器二本持ち時補正
	public const int C_ECT_SET_CHANGE = 24; //武器+装備同時装備時変更
	public const int C_ECT_MLP_EXTRA_SET = 25;	//ステータス乗算と追加セット
	public const int C_ECT_CURSE_MLP = 26;	//呪いが装備に付いているとき乗算
	public const int C_ECT_MND_REGENE = 27;	//精神依存のHP回復
	public const int C_ECT_FINISH_BUFF = 28;	//加護効果中に被ダメージでバフ解除
	public const int C_ECT_CHAIN_BLADE = 29;	//居合攻撃
	public const int C_ECT_DECK_UP = 30;	//デッキ枚数増加
    // 攻撃スキル
    public const int C_ECT_ATTACK = 100				; //単体戦士攻撃
	public const int C_ECT_ATTACK_BUFF_1 = 101		; //攻撃＋低確率でバフ
	public const int C_ECT_ATTACK_CNT = 102			; //連続単体攻撃
	public const int C_ECT_ATTACK_BUFF_2 = 103		; //攻撃＋攻撃力上昇
	public const int C_ECT_ATTACK_MAP = 104			; //範囲魔法攻撃
	public const int C_ECT_HEALING = 105			; //回復
	public const int C_ECT_CURE = 106				; //状態異常回復
	public const int C_ECT_FAR_ATTACK = 107			; //単体遠距離攻撃
	public const int C_ECT_FAR_BUFF = 108			; //単体遠距離バフ
	public const int C_ECT_SHIELD = 109				; //シールドバッシュ
	public const int C_ECT_TUMUJIKAZE = 110			; //つむじ風一閃
	public const int C_ECT_RANDOM_ATACK = 111		; //ランダム遠隔攻撃
	public const int C_ECT_ZENINAGE	= 112			; //銭投げ
	public const int C_ECT_FIRE_ONE	= 113			;  //一本火
	public const int C_ECT_FLAME_PILAR = 114		; //炎の柱
	public const int C_ECT_FIRE_RANGE = 115			; //焼夷火箭
	public const int C_ECT_WIND_ONE = 116			; //颶一火
    public const int C_ECT_GUN_KATA = 117           ; //射撃の型
    // バフスキル
    public const int C_ECT_BUFF_ADD	= 200			; //降魔！アルテミット！オン！菩薩の加護
    public const int C_ECT_BUFF_EXTRA = 202			; //自然界からの声・式神
	public const int C_ECT_BARRIER_CNT = 204		; //結界魔法
	public const int C_ECT_CREATE = 207				; //矢を作成する
	public const int C_ECT_ITEM_USE_1 = 208			; //矢を撃つ
	public const int C_ECT_ITEM_USE_2 = 209			; //弾丸を撃つ
	public const int C_ECT_STEAL = 210				; //盗む
	public const int C_ECT_REMOVE = 211				; //解呪
	public const int C_ECT_EXPLOD = 212				; //爆発
	public const int C_ECT_EQP_DROP = 213			; //装備破棄
	public const int C_ECT_BAG_DROP = 214			; //ドジをする
	public const int C_ECT_EQP_BREAK = 215			; //装備破壊
	public const int C_ECT_WIND_RANGE = 216			; //颶の十字陣
	public const int C_ECT_LEVELDOWN = 217			; //レベル減少魔トラップ
	public const int C_ECT_STAMINADAMAGE = 218		; //スタミナ減少攻撃
	public const int C_ECT_CONST_DMGUP = 219		; //固定ダメージ魔トラップ
	public const int C_ECT_BARRIER_BUFF = 222		; //拡張結界魔法
	public const int C_ECT_CAPTURE = 223			; //捕獲攻撃
	public const int C_ECT_CALL_PET = 224			; //テイムモンスター呼び出し
	public const int C_ECT_ATACK_PET = 225			; //テイムモンスターに攻撃命令
	public const int C_ECT_WAIT_PET = 226			; //テイムモンスターに待機命令
	public const int C_ECT_TURN_CHANGE = 227		; //作戦指揮
	public const int C_ECT_SOUL_PROMISE = 228		; //加護
	public const int C_ECT_RETURN = 229				; //宝玉戻し
	public const int C_ECT_PET_BUFF	= 230			; //テイムモンスターバフ
	public const int C_ECT_CREATE_TRAP = 231		; //罠を設置する
	public const int C_ECT_CALL_MONSTER = 232		; //人形召喚命令
	public const int C_ECT_MONSTER_BOMB	= 233		; //人形自爆命令
	public const int C_ECT_RELEASE_CURSE = 237		; //呪い浄化
	public const int C_ECT_ALL_BET = 238			; //全張り
	public const int C_ECT_DRAW_CARD = 240			; //カードドロー
	public const int C_ECT_DIS_CARD = 241			; //ハンド破棄
	public const int C_ECT_FINISH_CARD = 242		; //切り札ドロー
	public const int C_ECT_QUICK_DRAW = 243			; //早撃ち
	public const int C_ECT_NUKIUTI = 244			; //ぬきうち
	public const int C_ECT_CREATE_DRUG = 245		; //印刷
	public const int C_ECT_CREATE_FOOD = 246		; //配合
	public const int C_ECT_BREAK_ITEM = 247			; //分解
	public const int C_ECT_COPY_ITEM = 248			; //複製
	public const int C_ECT_DOUBLE_SHOT = 249		; //二連射
	public const int C_ECT_GATLING = 250			; //ガトリング
	public const int C_ECT_WIND_TRAP = 251			; //風の罠
	public const int C_ECT_ELEMENT_ARROW = 252		; //属性矢
	public const int C_ECT_CURSE_ADD = 253			; //呪いを付与する
	public const int C_ECT_FIRE_FLOWER = 254		; //火炎草を設置する
	public const int C_ECT_POISON_GAS = 255			; //毒ガスを設置する
	public const int C_ECT_EQP_DROP_EN = 256		; //ダメージにより装備を失う
	public const int C_ECT_BUFF_NON_TURN = 257		; //ターンが消費せずバフを付与する
	
	// エフェクト効果
	public const int C_ECT_EFFECT = 300				; //特殊エフェクト


	#region 登録用
	// タイミング用定数
	public const int C_TMG_STATUS_1 = 0;	// 戦闘開始時
	public const int C_TMG_STATUS_2 = 1;	// 戦闘開始時以外
	public const int C_TMG_SKILL_EXECUTE = 2;	// スキル発動時
	public const int C_TMG_EXTRA_ATTACK = 3;	// 追加攻撃時
	public const int C_TMG_FLYNG_HIT = 4;		// 飛翔体ヒット時
	public const int C_TMG_STATUS_EQUIPE = 5;	// 装備変更時
    public const int C_TMG_STATUS_LAST = 6;	// ステータス最終加味前
    public const int C_TMG_EXECUTE_START = 7;	//スキル実行開始時
    #endregion

    // 居合スキル
    public const int C_CHAIN_IAI_0  = 116;
    public const int C_CHAIN_IAI_11 = 87;
    public const int C_CHAIN_IAI_12 = 88;
    public const int C_CHAIN_IAI_13 = 89;
    public const int C_CHAIN_IAI_1F = 231;
    public const int C_CHAIN_IAI_21 = 90;
    public const int C_CHAIN_IAI_22 = 91;
    public const int C_CHAIN_IAI_23 = 92;
    public const int C_CHAIN_IAI_2F = 232;

    // 状態異常スキル対象
    public const int C_CALL_ATTACK  = 0;
    public const int C_CALL_MAGIC   = 1;
    public const int C_CALL_DEFFENCE = 2;

    // 令破バング専用
    public const int C_EXPLODE_MINE = 0;
    public const int C_EXPLODE_KOMUGI = 1;
    public const int C_EXPLODE_DRUG = 2;
    public const int C_EXPLODE_DOLL = 3;
    
    // デッキ無し
    public const int C_NO_DECK = 193;
    #endregion

    #region 変数
    // 基本
    public int m_nSkillIdJob;		// 取得職業Id
	/// <summary>
	/// GetSkillFromMaster and SkillIdComp both match on this value. ExecuteSkill also tests
	/// specific ids (74, 128, 132) to switch on special rules inside shared branches.
	/// </summary>
	public int m_nSkillIdSkill;     // スキルID
	public int m_nSkillDiv;			// スキル種別(0:パッシブ 1:アクティブ)
	public string m_strName;		// スキル名称
	/// <summary>
	/// This holds the skill's own parameters, filled from columns 9 to 28 and 33 to 35. Depending
	/// on the effect it is added to the user's real status, multiplied into it, or read field by
	/// field as percentages. For example, m_nStr 150 means 150% of the user's strength.
	/// </summary>
	public Status m_clsStatus;		// ステータス
	public int m_nEffectNo;			// パッシブ・アクティブ.エフェクト番号
	/// <summary>
	/// Some branches give part of this cost back after the skill runs. They scale it by the user's
	/// stamina rate percent before taking the refund share.
	/// </summary>
	public int m_nStamina;			// アクティブ：消費スタミナ
									// パッシブ：スキル発動の確率
	public int m_nItemNum;			// 効果指定個数
	/// <summary>
	/// This is passed to SetBuff in the count position, where other branches pass literal values
	/// such as 1 or 2.
	/// </summary>
	public int m_nTurnNum;			// 効果箇所
	/// <summary>
	/// Both constructors set this to -1, so it stays -1 when the row leaves the weapon column
	/// empty. It is compared against m_nItemDivWepon of the items in the two hand slots.
	/// </summary>
	public int m_nWeponDiv;			// 武器種類
	/// <summary>
	/// GetImage reads the skill icon array when this is 0 and the item icon array for any other
	/// value.
	/// </summary>
	public int m_nImageBase;		// 画像のグループ
	public int m_nImageIndex;		// 画像番号
	/// <summary>
	/// The arrow, bullet, gun-kata, gatling and pet-call branches look this id up in the bag
	/// through CheckBag. The create branch builds a new item from it.
	/// </summary>
	public int m_nItemId;			// 効果用ID
	/// <summary>
	/// The meaning of this value depends on the effect. It can be a value pushed onto the user's
	/// type list, the doll variant from 0 to 2, a trap master id, a wind-trap direction, the number
	/// of cells a push tries, or an explosion's damage.
	/// </summary>
	public int m_nExtraValue;		// 付加価値
	public string m_strComment;		// スキルコメント
	public int m_nBuffId;           // バフ効果ID
	/// <summary>
	/// The SetEffect instance overloads copy these four values into the EffectObject, and an
	/// m_nEffectAdd of 0 makes them draw nothing. The all-bet branch overwrites the four fields on
	/// this instance before calling SetEffect.
	/// </summary>
	public int m_nEffectIndex;      // エフェクト番号
	public int m_nEffectStart;      // エフェクトアニメーション開始
    public int m_nEffectFrame;      // エフェクトアニメーションフレーム数
    public int m_nEffectAdd;        // エフェクトアニメーション増減
    /// <summary>
    /// This is an index into DungeonObject.m_FlyingImage and is used only by branches that spawn a
    /// flying object.
    /// </summary>
    public int m_nFlyingIndex;      // 飛翔体番号
    /// <summary>
    /// This is kept as the raw cell text and split on ';' into at least three float parts, used as
    /// the red, green and blue of the projectile colour.
    /// </summary>
    public string m_strFlyingColor; // 飛翔体の色
    /// <summary>
    /// The coin-throw branch stores the gold thrown here, and the flying-hit branch deals one
    /// hundredth of it as damage.
    /// </summary>
    public int m_Money;             // スキルで所有を増減させる用
    /// <summary>
    /// The gun-kata and gatling branches set this to the count of the bullet stack they consume,
    /// and the hit is multiplied by it.
    /// </summary>
    public int m_BulletNum;         // 弾数用
    /// <summary>
    /// The curse-release branch stores the strength-based damage here before launching its
    /// projectile, and the hit subtracts the target's vitality from it.
    /// </summary>
    public int m_CurseDamage;       // 呪いダメージ
    /// <summary>
    /// This is shared by every instance and must be assigned before GetImage is called on a record
    /// with image base 0.
    /// </summary>
    public static Sprite[] m_arrIcon = null;	// アイコン画像
    #endregion

    #region コンストラクタ
    /// <summary>
    /// Creates an empty record with its own Status so Clone can fill fields one by one. Numeric
    /// fields not set here stay 0, apart from the weapon type, which is -1.
    /// </summary>
    public SkillData() {
        m_nSkillIdSkill = 0;
        m_nSkillIdJob = 0;
        m_nSkillDiv = 0;
        m_strName = string.Empty;        
        m_clsStatus = new Status();
		m_strComment = string.Empty;
		m_nWeponDiv = -1;
    }
    /// <summary>
    /// Builds a record from one row already split into cells. Each index that matches a column
    /// constant writes its field. Empty cells are skipped, so those fields keep their defaults,
    /// which means name and comment stay null here rather than empty. Indexes past column 42 match
    /// no case, and int.Parse throws on any non-integer text in a numeric column.
    /// </summary>
    public SkillData(string[] strData) {
        m_clsStatus = new Status();
		m_nWeponDiv = -1;

        for (int i = 0; i < strData.Length; i++) {
            if (strData[i] == string.Empty) continue;
            // The case labels appear in a different order from the column numbers, for example the
            // buff column 27 sits after the stamina-rate column 28. This is harmless because each
            // label matches by value.
            switch (i) {
                case SkillData.C_DATA_COL_ID_JOB:							// 取得職業Id
                    m_nSkillIdJob = int.Parse(strData[i]);
                    break;
				case SkillData.C_DATA_COL_ID_SKL:							// スキルID
					m_nSkillIdSkill = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_DIV:								// スキル種別(0:パッシブ 1:アクティブ)
					m_nSkillDiv = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_NAME:								// スキル名称
					m_strName = strData[i];
					break;
				case SkillData.C_DATA_COL_COMMENT:							// スキルコメント
					m_strComment = strData[i];
					break;
				case SkillData.C_DATA_COL_IMGBASE:							// 画像のグループ
					m_nImageBase = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_IMAGE:							// 画像番号
					m_nImageIndex = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_EFFECT:							// パッシブ・アクティブ.エフェクト番号
					m_nEffectNo = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_STAMINA:							// アクティブ：消費スタミナ,パッシブ：スキル発動の確率
					m_nStamina = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_NOW_HP:							// 加算現在ＨＰ
					// From here, the HP, stamina, stat, rate and gain columns are written into the
					// skill's own Status rather than into fields of SkillData.
					m_clsStatus.m_nNowHp = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_MAX_HP:							// 最大ＨＰ
					m_clsStatus.m_nMaxHp = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_NOW_STAMINA:						// 加算現在スタミナ
					m_clsStatus.m_nNowStamina = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_MAX_STAMINA:						// 最大スタミナ
					m_clsStatus.m_nMaxStamina = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_STR:								// 筋力値
					m_clsStatus.m_nStr = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_VIT:								// 体力値
					m_clsStatus.m_nVit = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_DEX:								// 器用値
					m_clsStatus.m_nDex = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_AGI:								// 敏捷値
					m_clsStatus.m_nAgi = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_INT:								// 知力値
					m_clsStatus.m_nInt = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_LUC:								// 幸運値
					m_clsStatus.m_nLuc = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_MND:								// 精神値
					m_clsStatus.m_nMnd = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_ATK_RTE:							// 攻撃補正率
					m_clsStatus.m_nAtackRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_DEF_RTE:							// 防御補正率
					m_clsStatus.m_nDefenceRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_ARW_RTE:							// 弓補正率
					m_clsStatus.m_nArrowRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_BLT_RTE:							// 銃補正率
					m_clsStatus.m_nBulletRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_MGC_RTE:							// 魔補正率
					m_clsStatus.m_nMagicRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_ITM_RTE:							// 道具補正率
					m_clsStatus.m_nItemRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_TRP_RTE:							// 罠補正率
					m_clsStatus.m_nTrapRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_STM_RTE:							// スタミナ補正率
					m_clsStatus.m_nStaminaRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_BUF:								// バフ効果ID
					m_nBuffId = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_WEP:								// 武器タイプ
					m_nWeponDiv = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_ITM_NUM:							// 効果指定個数
					m_nItemNum = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_EXTRA_DATA:						// 付加効果価値
					m_nExtraValue = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_TRN_NUM:							// 効果継続箇所
					m_nTurnNum = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_ITM_ID:							// アイテムＩＤ
					m_nItemId = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_GET_EXP:							// 経験値取得補正
					m_clsStatus.m_nGetExpRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_GET_JOB:							// 職業経験値取得補正
					m_clsStatus.m_nGetJobExpRate = int.Parse(strData[i]);
					break;
				case SkillData.C_DATA_COL_GET_GLD:							// ゴールド取得補正
					m_clsStatus.m_nGetGoldRate = int.Parse(strData[i]);
					break;
                case SkillData.C_DATA_COL_EFT_IDX:							// エフェクト番号
                    m_nEffectIndex = int.Parse(strData[i]);
                    break;
                case SkillData.C_DATA_COL_EFT_STS:							// エフェクトアニメーション開始
                    m_nEffectStart = int.Parse(strData[i]);
                    break;
                case SkillData.C_DATA_COL_EFT_FRM:							// エフェクトアニメーションフレーム数
                    m_nEffectFrame = int.Parse(strData[i]);
                    break;
                case SkillData.C_DATA_COL_EFT_ADD:							// エフェクトアニメーション増減
                    m_nEffectAdd = int.Parse(strData[i]);
                    break;
                case SkillData.C_DATA_COL_FLY_IDX:							// 飛翔体Index
                    m_nFlyingIndex = int.Parse(strData[i]);
                    break;
                case SkillData.C_DATA_COL_FLY_COL:							// 飛翔体Color
                    // The colour is stored unparsed. Its three semicolon-separated floats are
                    // parsed only when a projectile is launched.
                    m_strFlyingColor = strData[i];
                    break;
            }
        }
    }
    #endregion

    #region クローン
    /// <summary>
    /// Copies every field the parsing constructor fills. The Status is taken through its own Clone
    /// instead of sharing the reference, so editing the copy's Status does not touch the master's.
    /// m_Money, m_BulletNum and m_CurseDamage are not copied, so a clone starts with them at 0.
    /// </summary>
    public SkillData Clone() {
        SkillData ud = new SkillData();

        ud.m_nSkillIdJob = this.m_nSkillIdJob;
        ud.m_nSkillIdSkill = this.m_nSkillIdSkill;
        ud.m_nSkillDiv = this.m_nSkillDiv;
        ud.m_strName = this.m_strName;
        ud.m_clsStatus = this.m_clsStatus.Clone();
		ud.m_nEffectNo = this.m_nEffectNo;
		ud.m_nStamina = this.m_nStamina;
		ud.m_nWeponDiv = this.m_nWeponDiv;
		ud.m_nImageIndex = this.m_nImageIndex;
		ud.m_strComment = this.m_strComment;
		ud.m_nItemNum = this.m_nItemNum;
		ud.m_nExtraValue = this.m_nExtraValue;
		ud.m_nTurnNum = this.m_nTurnNum;
		ud.m_nImageBase = this.m_nImageBase;
		ud.m_nItemId = this.m_nItemId;
		ud.m_nBuffId = this.m_nBuffId;
        ud.m_nEffectIndex = this.m_nEffectIndex;
        ud.m_nEffectStart = this.m_nEffectStart;
        ud.m_nEffectFrame = this.m_nEffectFrame;
        ud.m_nEffectAdd = this.m_nEffectAdd;
        ud.m_nFlyingIndex = this.m_nFlyingIndex;
        ud.m_strFlyingColor = this.m_strFlyingColor;
        
        return ud;
    }
    #endregion

    /// <summary>
    /// アイコン取得
    /// </summary>
    public Sprite GetImage() {
        // Both arrays are indexed by m_nImageIndex without a range check, so the index must fit
        // whichever array the base value selects.
        if (m_nImageBase == 0) {
            return m_arrIcon[m_nImageIndex];
        }
        else {
            return ItemData.m_arrIcon[m_nImageIndex];
        }
    }

	#region 処理ロジック
	/// <summary>
	/// Runs this skill for one timing, and any timing and effect pair with no matching case does
	/// nothing and returns 0. from is the acting unit and to is the target, though some branches
	/// ignore to or act on the player directly. Only some branches set the return value: most
	/// single-target attacks return 1 if the target still has HP and 0 if it fell to 0 or below,
	/// and the equipment and bag drop branches return how many items were dropped.
	/// </summary>
	public int ExecuteSkill(int nTiming, UnitData from, UnitData to) {
		bool failure = false;
		int rate;
		int ret = 0;
		int num;
        int num_av = 0;
        int num_mv = 0;
		int nValue = 0;
		bool bCreated;						// オブジェクト作成フラグ
        string[] colorset;
		UnitData unit;
		EnemyData clsEnemy = null;
		Pos poscheck;
        Pos checkPos;
        BuffData bfd;
        Color setcol;
		Status st;
		ItemData item;
		MenuItemDisp MenuItem;
		GameDisp gameDisp;		//ゲームオブジェクトにアタッチされたGameDispスクリプトを取得
		GameObject obj;
        EffectObject eff;
        ArrayList arrBagIndex;
        FriendData clsFriend = null;
        MapData.CellData cell;
        TrapData trap;
        CardData card;

		switch( nTiming ) {
        case SkillData.C_TMG_STATUS_EQUIPE:			//装備変更時
            switch (this.m_nEffectNo) {
                // Finds the stat to move from and the stat to move to. Among Str to Luc in the
                // skill's Status, a value of 1 marks the destination and any other nonzero value
                // marks the source. If several fields qualify, the last one wins. The loop relies
                // on the C_SET_DAT_STR to C_SET_DAT_LUC codes being consecutive integers.
                case C_ECT_SET_CHANGE:
                    for (num = Status.C_SET_DAT_STR; num <= Status.C_SET_DAT_LUC; num++) {
                        nValue = this.m_clsStatus.GetData(num);
                        if (nValue != 0) {
                            if (nValue == 1) {
                                num_mv = num;
                            }
                            else {
                                num_av = num;
                            }
                        }
                    }
                    // For each equipped item, its value in the source stat is added to the
                    // destination stat and subtracted from the source on the user's real status.
                    // Example: skill Str 1 and Dex 2 with an item giving Dex +5 yields Str +5 and
                    // Dex -5.
                    for (var i = 0; i < from.m_arrEquipe.Length; i++) {
                        if (from.m_arrEquipe[i] != null) {
                            from.m_clsRealStatus.AddData(num_mv, from.m_arrEquipe[i].m_clsRealStatus.GetData(num_av));
                            from.m_clsRealStatus.AddData(num_av, from.m_arrEquipe[i].m_clsRealStatus.GetData(num_av) * -1);
                        }
                    }
                    break;
            }
            break;
        case SkillData.C_TMG_STATUS_1:		// 戦闘開始時

			switch( this.m_nEffectNo ) {
			  case SkillData.C_ECT_ADD :	//ステータス加算
			  case SkillData.C_ECT_DEF_RATE://防御補正率加算
			  case SkillData.C_ECT_TRAP_AVOID:
			  case SkillData.C_ECT_SHOT_RATE:
			  case SkillData.C_ECT_ATK_RATE:
			  case SkillData.C_ECT_SKL_MINUS:
                  // Works on a clone so that the trap-rate bonus added below does not change the
                  // master skill's Status.
                  st = this.m_clsStatus.Clone();
                  // The skill's base trap rate of 10, 30 or 50 picks how agility adds to it. At
                  // base 10 the bonus is agility capped at 10, at 30 it is ceil(agility/8) capped
                  // at 20, and at 50 it is ceil(agility/15) capped at 30. Example: base 30 with
                  // agility 100 gives 13, for a total of 43. Any other base adds nothing.
                  if (m_nEffectNo == C_ECT_TRAP_AVOID) {
                      rate = 0;
                      if (st.m_nTrapRate == 10) {
                          rate = from.m_clsRealStatus.m_nAgi;
                          if (rate > 10) rate = 10;
                      }
                      if (st.m_nTrapRate == 30) {
                          rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nAgi / 8f);
                          if (rate > 20) rate = 20;
                      }
                      if (st.m_nTrapRate == 50) {
                          rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nAgi / 15f);
                          if (rate > 30) rate = 30;
                      }
                      st.m_nTrapRate = this.m_clsStatus.m_nTrapRate + rate;
                  }
                  from.m_clsRealStatus.AddData(st);
                  break;

				case SkillData.C_ECT_BAG :	//バックパック
                    // Raises the bag limit by the skill's item count column rather than by a fixed
                    // amount.
                    GameMain.m_PlayerData.m_BagItemMax += this.m_nItemNum;
                    break;

                case SkillData.C_ECT_DECK_UP:
                    // Adds a fixed 10 to the deck limit regardless of the row's values.
                    GameMain.m_PlayerData.m_DeckMax += 10;
                    break;

                // Setting the variable named failure to true here means the bonus is granted. That
                // happens when either hand holds the skill's weapon type, or when the skill's
                // weapon type is 5 and at least one hand is empty. Only then is the whole skill
                // Status added.
                case SkillData.C_ECT_WPN_RATE :	//武器補正率加算
				  if( from.m_arrEquipe[1] != null 
					  && from.m_arrEquipe[1].m_nItemDivWepon == this.m_nWeponDiv ) { failure = true; }
				  if( from.m_arrEquipe[0] != null 
					  && from.m_arrEquipe[0].m_nItemDivWepon == this.m_nWeponDiv ) { failure = true; }
				  if( from.m_arrEquipe[1] == null || from.m_arrEquipe[0] == null ) {
					  if( this.m_nWeponDiv == 5 ) { failure = true; }
				  }
				  if( failure == true ) { from.m_clsRealStatus.AddData( this.m_clsStatus ); }
                  break;

                  // Applies only when every filled hand holds weapon type 5, and both hands empty
                  // also passes. It then adds the user's level to strength, so level 12 gives Str
                  // +12.
                  case SkillData.C_ECT_LVL_STR :	//レベルによる筋力補正
                    if (from.m_arrEquipe[1] != null && from.m_arrEquipe[1].m_nItemDivWepon != 5) { break; }
                    if (from.m_arrEquipe[0] != null && from.m_arrEquipe[0].m_nItemDivWepon != 5) { break; }
                    from.m_clsRealStatus.AddData(Status.C_SET_DAT_STR, from.m_clsRealStatus.m_nLevel);
                    break;

                  case SkillData.C_ECT_RGN_UP :	//体力回復+3
				  from.m_clsRealStatus.m_nRegene += 3 ;
				  break;

                  case SkillData.C_ECT_STM_MINUS:	//スタミナ消費軽減
                    // This overwrites the walking stamina cost with 15 instead of adding to it, so
                    // several such skills do not stack.
                    from.m_clsRealStatus.m_nWalkStamina = 15;
                    break;

                  // Needs at least one hand filled, and every filled hand must hold weapon type 1.
                  // Only then is 5 added to the type list that other code checks with
                  // CheckTypeList.
                  case C_ECT_DEATH_RATE:
                      if (from.m_arrEquipe[1] != null && from.m_arrEquipe[1].m_nItemDivWepon != 1) { break; }
                      if (from.m_arrEquipe[0] != null && from.m_arrEquipe[0].m_nItemDivWepon != 1) { break; }
                      if (from.m_arrEquipe[1] == null && from.m_arrEquipe[0] == null) { break; }
                      from.m_clsRealStatus.m_arrTypeList.Add(5);
                      break;

                  // Pushes the row's extra value onto the type list. Later checks such as
                  // CheckTypeList(71) in this class read entries added this way.
                  case C_ECT_EXTRA_SET:	//追加効果
                  case C_ECT_CHAIN_BLADE:	//居合攻撃
                      from.m_clsRealStatus.m_arrTypeList.Add(this.m_nExtraValue);
                      break;
            }
			break;

		case SkillData.C_TMG_STATUS_2:		// 戦闘開始時以外
            switch (this.m_nEffectNo) {
                // Multiplicative effects are kept in this separate timing apart from the
                // battle-start additions, so the two kinds are applied in the order the caller
                // runs the timings.
                case C_ECT_MLP:	//ステータス乗算
                    from.m_clsRealStatus.MultipliedData(this.m_clsStatus);
                    break;

                case C_ECT_INTSTM_MINUS:
                    from.m_clsRealStatus.MultipliedData(this.m_clsStatus);
                    // After multiplying, this lowers the stamina rate by 50 points.
                    from.m_clsRealStatus.m_nStaminaRate -= 50;
                    break;

                // Both hands must be filled and both must match the skill's weapon type. One empty
                // or mismatched hand skips the multiplier.
                case C_ECT_DOUBLE_ADD:	//武器二本持ち時補正
                    if (from.m_arrEquipe[1] != null) { if (from.m_arrEquipe[1].m_nItemDivWepon != this.m_nWeponDiv) { break; } } else { break; }
                    if (from.m_arrEquipe[0] != null) { if (from.m_arrEquipe[0].m_nItemDivWepon != this.m_nWeponDiv) { break; } } else { break; }
                    from.m_clsRealStatus.MultipliedData(this.m_clsStatus);
                    break;

                case C_ECT_MLP_EXTRA_SET:
                    from.m_clsRealStatus.MultipliedData(this.m_clsStatus);
                    from.m_clsRealStatus.m_arrTypeList.Add(this.m_nExtraValue);
                    break;

                // Counts curses by summing ExecuteEquipeType(from, 3) over every slot of every
                // equipped item. It then multiplies using a Status with rate × 10 in each of the
                // seven base stats. Example: two curses give 20 in each field.
                case C_ECT_CURSE_MLP:
                    rate = 0;
                    for (num = 0; num < from.m_arrEquipe.Length; num++) {
                        if (from.m_arrEquipe[num] != null) {
                            for (num_av = 0; num_av < from.m_arrEquipe[num].m_arrSlot.Count; num_av++) {
                                rate += ((EquipeTypeData)from.m_arrEquipe[num].m_arrSlot[num_av]).ExecuteEquipeType(from, 3);
                            }
                        }
                    }
                    st = new Status();
                    st.m_nStr = rate * 10;
                    st.m_nVit = rate * 10;
                    st.m_nDex = rate * 10;
                    st.m_nAgi = rate * 10;
                    st.m_nInt = rate * 10;
                    st.m_nMnd = rate * 10;
                    st.m_nLuc = rate * 10;
                    from.m_clsRealStatus.MultipliedData(st);
                    break;
            }
            break;

		case SkillData.C_TMG_STATUS_LAST:		// ステータス最終加味前
            switch (this.m_nEffectNo) {
                case C_ECT_MND_REGENE:
                    // Adds a tenth of the user's spirit to regeneration, using integer division,
                    // so Mnd 45 adds 4.
                    from.m_clsRealStatus.m_nRegene += from.m_clsRealStatus.m_nMnd / 10;
                    break;
            }
            break;

		case SkillData.C_TMG_SKILL_EXECUTE :		// スキル発動時
			switch( this.m_nEffectNo ) {
			  // Damage is the sum of three parts. The magic part is Int% of the user's
			  // intelligence passed through MagicDamageCommonCulc. The strength part is Str% of
			  // the user's strength, and the third part is (user Str − target Vit) × AtkRate%.
			  // Example: Str 50, Int 0, target Vit 20, skill Str 50 and AtkRate 100 give 25 + 30 +
			  // 0 = 55, passed to AtackCalc.
			  case SkillData.C_ECT_ATTACK :	//単体戦士攻撃
			  case C_ECT_CHAIN_BLADE:			//居合攻撃
                  rate = Mathf.CeilToInt( from.m_clsRealStatus.m_nInt * ( this.m_clsStatus.m_nInt / 100f ) );
                  rate = MagicDamageCommonCulc(rate, from, to, true);

                  num = Mathf.CeilToInt( from.m_clsRealStatus.m_nStr * ( this.m_clsStatus.m_nStr / 100f )) ;
                  num_mv = Mathf.CeilToInt( 
                                ( from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit ) 
                                * ( this.m_clsStatus.m_nAtackRate / 100f )) ;
                // For skill 128, the strength part is capped at 70% of the target's current HP,
                // floored. Example: target HP 50 caps it at 35.
                if (this.m_nSkillIdSkill == 128 && num > to.m_clsRealStatus.m_nNowHp * 0.7f) num = Mathf.FloorToInt(to.m_clsRealStatus.m_nNowHp * 0.7f);

                  UnitData.AtackCalc( from, to, ( num_mv + num + rate ) );
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  if (to.m_clsRealStatus.m_nNowHp <= 0) { ret = 0; }
				  else {
                      ret = 1;
				  }
				  break;

                  // The stun chance is Dex/3 plus Agi/3, each capped at 20, with a floor of 5,
                  // plus 10 for skill 74. Example: Dex 30 and Agi 90 give 10 + 20 = 30, and the
                  // stun lands when rnd.Next(0,100) returns below 30. This branch leaves ret at 0.
                  case SkillData.C_ECT_ATTACK_BUFF_1:	//単体戦士攻撃＋バフ
                      num = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (this.m_clsStatus.m_nStr / 100f));
                      num_mv = Mathf.CeilToInt(
                                    (from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit)
                                    * (this.m_clsStatus.m_nAtackRate / 100f));
                      UnitData.AtackCalc(from, to, (num_mv + num));

                      num = from.m_clsRealStatus.m_nDex / 3;
                      if (num > 20) num = 20;
                      rate = num;
                      num = from.m_clsRealStatus.m_nAgi / 3;
                      if (num > 20) num = 20;
                      rate += num;
                      if (rate < 5) rate = 5;
                      if (this.m_nSkillIdSkill == 74) rate += 10;

                      if (GameMain.rnd.Next(0, 100) < rate) {
                          to.SetBuff("気絶", BuffData.C_DIV_STUN, null, 2, 149);
                      }
                      SetEffect(to);
                      to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      break;

                  // The loop counters on the user are set to 4 and 1 only when m_LoopNum is 0, so
                  // a call made while they are already running leaves them untouched.
                  case SkillData.C_ECT_ATTACK_CNT:	//連続単体攻撃
                      if (from.m_LoopNum == 0) {
                          from.m_LoopNum = 4;
                          from.m_LoopCnt = 1;
                      }
                      num = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (this.m_clsStatus.m_nStr / 100f));
                      num_mv = Mathf.CeilToInt(
                                    (from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit)
                                    * (this.m_clsStatus.m_nAtackRate / 100f));
                      UnitData.AtackCalc(from, to, (num_mv + num));
                      SetEffect(to);
                      to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      if (to.m_clsRealStatus.m_nNowHp <= 0) { ret = 0; }
                      else {
                          ret = 1;
                      }
                      break;

                  // Deals the same strength and attack-rate damage, then gives the user a type 12
                  // buff built from the skill Status. SetRealStatus is called so the new buff is
                  // reflected at once.
                  case SkillData.C_ECT_ATTACK_BUFF_2:	//とっておきのジャパニーズ
                      num = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (this.m_clsStatus.m_nStr / 100f));
                      num_mv = Mathf.CeilToInt(
                                    (from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit)
                                    * (this.m_clsStatus.m_nAtackRate / 100f));
                      UnitData.AtackCalc(from, to, (num_mv + num));
                      from.SetBuff(m_strName, 12, this.m_clsStatus, this.m_nTurnNum, 157);
                      from.SetRealStatus();
                      SetEffect(to);
                      to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      break;

                  // Damage comes only from Vit% of the user's vitality. Unlike the chance-based
                  // stun above, the stun here is applied on every use.
                  case SkillData.C_ECT_SHIELD:	//シールドバッシュ
                      num_mv = Mathf.CeilToInt(from.m_clsRealStatus.m_nVit * (this.m_clsStatus.m_nVit / 100f));
                      UnitData.AtackCalc(from, to, num_mv);
                      to.SetBuff("気絶", BuffData.C_DIV_STUN, null, 2, 149);
                      SetEffect(to);
                      to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      break;

                  // Hits each enemy at a Manhattan distance of 1 or 2 whose x and y offsets are
                  // both other than ±2. That leaves exactly the eight surrounding cells. Only the
                  // (Str − Vit) × AtkRate part is dealt, and friends and the player are not
                  // scanned.
                  case SkillData.C_ECT_TUMUJIKAZE:	//つむじ風一閃
                      for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; num++) {
                          clsEnemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value;
                          poscheck = clsEnemy.m_EnemeyUnit.m_clsPos.GetToDistance(from.m_clsPos);
                          rate = Mathf.Abs(poscheck.pX) + Mathf.Abs(poscheck.pY);
                          if (rate <= 2 && rate != 0 && poscheck.pX != 2 && poscheck.pX != -2 && poscheck.pY != 2 && poscheck.pY != -2) {
                              num_mv = Mathf.CeilToInt(
                                            (from.m_clsRealStatus.m_nStr - clsEnemy.m_EnemeyUnit.m_clsRealStatus.m_nVit)
                                            * (this.m_clsStatus.m_nAtackRate / 100f));
                              UnitData.AtackCalc(from, clsEnemy.m_EnemeyUnit, num_mv);
                              SetEffect(clsEnemy.m_EnemeyUnit);
                              clsEnemy.m_EnemeyUnit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsEnemy.m_EnemeyUnit.m_clsPos), null, -1, UnitData.m_DamageFrame);
                          }
                      }
                      break;

                  // A random bonus percent from 0 up to 100 × ceil(Luc/20) − 1 is added to the
                  // base damage. Example: Luc 30 gives a limit of 200, so a base of 40 lands
                  // between 40 and 40 + 40×199/100 = 119.
                  case SkillData.C_ECT_RANDOM_ATACK:	//ランダム遠隔攻撃
                      num_mv = Mathf.CeilToInt(
                                        (from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit)
                                            * (this.m_clsStatus.m_nAtackRate / 100f));
                      rate = (100 * (Mathf.CeilToInt(from.m_clsRealStatus.m_nLuc / 20f)));
                      rate = GameMain.rnd.Next(0, rate);
                      UnitData.AtackCalc(from, to, (num_mv + (num_mv * rate) / 100));
                      SetEffect(to);
                      to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      if (to.m_clsRealStatus.m_nNowHp <= 0) { ret = 0; }
                      else {
                          ret = 1;
                      }
                      break;

                  // The skill is centred on the user and reaches a diamond of Manhattan radius 4,
                  // excluding its own cell. The player is always checked, friends only when the
                  // user's unit div is 1, and every enemy. Example: offset (3,1) is hit, but (3,2)
                  // is not. The fire variant also tests friends and enemies for the flour
                  // explosion, but not the player.
                  case SkillData.C_ECT_ATTACK_MAP:	//範囲魔法攻撃
                  case C_ECT_FIRE_RANGE:
                      poscheck = GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.GetToDistance(from.m_clsPos);
                      rate = Mathf.Abs(poscheck.pX) + Mathf.Abs(poscheck.pY);
                      if (rate <= 4 && rate != 0) {
                          rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * (this.m_clsStatus.m_nInt / 100f));
                          rate = MagicDamageCommonCulc(rate, from, GameMain.m_PlayerData.m_PlayerUnit, true);

                          num = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (this.m_clsStatus.m_nStr / 100f));
                          UnitData.AtackCalc(from, GameMain.m_PlayerData.m_PlayerUnit, (num + rate));
                          SetEffect(GameMain.m_PlayerData.m_PlayerUnit);
                          GameMain.m_PlayerData.m_PlayerUnit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      }
                      if (from.m_nUnitDiv == 1) {
                          for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++) {
                              clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num];
                              poscheck = clsFriend.m_FriendUnit.m_clsPos.GetToDistance(from.m_clsPos);
                              rate = Mathf.Abs(poscheck.pX) + Mathf.Abs(poscheck.pY);
                              if (rate <= 4 && rate != 0) {
                                  rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * (this.m_clsStatus.m_nInt / 100f));
                                  rate = MagicDamageCommonCulc(rate, from, clsFriend.m_FriendUnit, true);

                                  num_mv = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (this.m_clsStatus.m_nStr / 100f));
                                  UnitData.AtackCalc(from, clsFriend.m_FriendUnit, (num_mv + rate));
                                  SetEffect(clsFriend.m_FriendUnit);
                                  clsFriend.m_FriendUnit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsFriend.m_FriendUnit.m_clsPos), null, -1, UnitData.m_DamageFrame);
                                  if (this.m_nEffectNo == C_ECT_FIRE_RANGE) {
                                      KomugiExprodProc(clsFriend.m_FriendUnit, from);
                                  }
                              }
                          }
                      }
                      for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; num++) {
                          clsEnemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value;
                          poscheck = clsEnemy.m_EnemeyUnit.m_clsPos.GetToDistance(from.m_clsPos);
                          rate = Mathf.Abs(poscheck.pX) + Mathf.Abs(poscheck.pY);
                          if (rate <= 4 && rate != 0) {
                              rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * (this.m_clsStatus.m_nInt / 100f));
                              rate = MagicDamageCommonCulc(rate, from, clsEnemy.m_EnemeyUnit, true);

                              num_mv = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (this.m_clsStatus.m_nStr / 100f));
                              UnitData.AtackCalc(from, clsEnemy.m_EnemeyUnit, (num_mv + rate));
                              SetEffect(clsEnemy.m_EnemeyUnit);
                              clsEnemy.m_EnemeyUnit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsEnemy.m_EnemeyUnit.m_clsPos), null, -1, UnitData.m_DamageFrame);
                              if (this.m_nEffectNo == C_ECT_FIRE_RANGE) {
                                  KomugiExprodProc(clsEnemy.m_EnemeyUnit, from);
                              }
                          }
                      }
                      break;
                  // The whole bullet stack found in the bag becomes the shot count and is consumed
                  // with BulletUse(-1). Each hand holding item 365 adds 5. Every enemy within
                  // Manhattan distance 3 takes bullet damage times that count. Example: a stack of
                  // 6 with one such item in hand gives 11 times.
                  case SkillData.C_ECT_GUN_KATA :	//射撃の型
                      rate = GameMain.m_PlayerData.CheckBag(m_nItemId);
                      if (rate > -1) {
                           item = (ItemData)GameMain.m_PlayerData.m_BagItemArray[rate] ;
                          m_BulletNum = item.m_nUseCnt;
                          BulletUse(from, -1, m_nItemId);
                          if (from.m_arrEquipe[0] != null && from.m_arrEquipe[0].m_nItemId == 365) m_BulletNum += 5;
                          if (from.m_arrEquipe[1] != null && from.m_arrEquipe[1].m_nItemId == 365) m_BulletNum += 5;
                          for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; num++) {
                              clsEnemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value;
                              poscheck = clsEnemy.m_EnemeyUnit.m_clsPos.GetToDistance(from.m_clsPos);
                              rate = Mathf.Abs(poscheck.pX) + Mathf.Abs(poscheck.pY);
                              if (rate <= 3 && rate != 0) {
                                  num_mv = BulletDamageCulc(from, clsEnemy.m_EnemeyUnit);
                                  UnitData.AtackCalc(from, clsEnemy.m_EnemeyUnit, num_mv * m_BulletNum);
                                  SetEffect(clsEnemy.m_EnemeyUnit);
                                  clsEnemy.m_EnemeyUnit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(clsEnemy.m_EnemeyUnit.m_clsPos), null, -1, UnitData.m_DamageFrame);
                              }
                          }                          
                      }
                      else {
                          GameMain.SetMessageLog(from.m_strName + "は弾を持っていない");
                      }
                      break;

                  // Heals by Mnd% of the user's spirit, added to current HP through AddData. The
                  // tick count is appended so each popup object gets a distinct name.
                  case SkillData.C_ECT_HEALING:	//回復
                      num = Mathf.CeilToInt(from.m_clsRealStatus.m_nMnd * (this.m_clsStatus.m_nMnd / 100f));
                      from.m_clsRealStatus.AddData(Status.C_SET_DAT_NHP, num);
                      GameMain.SetMessageLog(from.m_strName + "は" + num.ToString() + "回復した");
                      DamageObject.Create(1, "Healing_" + System.DateTime.Now.Ticks.ToString(), from.m_clsPos, num, 6, false);
                      SetEffect(from);
                      break;

                  // Removes every buff whose div is 1, 2, 3, 4, 6, 8, 10 or 12 and keeps all
                  // others. Stepping num back after RemoveAt makes the loop re-read the element
                  // that shifted into the freed index.
                  case SkillData.C_ECT_CURE:	//状態異常回復
                      for (num = 0; num < from.m_clsRealStatus.m_arrBuffer.Count; num++) {
                          bfd = (BuffData)from.m_clsRealStatus.m_arrBuffer[num];
                          switch (bfd.m_nDiv) {
                              case 1:
                              case 2:
                              case 3:
                              case 4:
                              case 6:
                              case 8:
                              case 10:
                              case 12:
                                  GameMain.SetMessageLog(from.m_strName + "は" + bfd.m_strName + "を回復した");
                                  from.m_clsRealStatus.m_arrBuffer.RemoveAt(num);
                                  num--;
                                  break;
                              default: break;
                          }
                      }
                      SetEffect(from);
                      break;
                  // These branches only launch a projectile carrying this instance. Damage or
                  // buffs come later in the flying-hit timing. For skill 132 when the user has
                  // type 71, ceil(stamina × stamina rate%) − 1 is refunded. Example: cost 10 at
                  // rate 100 refunds 9.
                  case C_ECT_ELEMENT_ARROW:
                  case C_ECT_FAR_ATTACK:	//単体遠距離攻撃
                  case C_ECT_FAR_BUFF:	//単体遠距離バフ
                  case C_ECT_FIRE_ONE:     //一本火
                      colorset = m_strFlyingColor.Split(';');
                      setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                      DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex],setcol);
                      if (this.m_nSkillIdSkill == 132 && from.m_clsRealStatus.CheckTypeList(71)) {
                          from.m_clsRealStatus.m_nNowStamina += (Mathf.CeilToInt(this.m_nStamina * (from.m_clsRealStatus.m_nStaminaRate / 100f)) - 1);
                      }
                      break;

                    // The gold is taken from the player's base status, not from the user. A random
                    // amount from 100 up to ceil(Luc×500) is chosen, then capped to the gold held
                    // and kept in m_Money. Example: Luc 4 draws from 100 to 1999, and throwing
                    // 1500 deals 15 on hit.
                    case C_ECT_ZENINAGE:	//銭投げ
                    if (GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold < 100) {
                        GameMain.SetMessageLog("これ以上は勘弁してください・・・");
                        break;
                    }
                    else {
                        rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nLuc * 500f);
                        rate = GameMain.rnd.Next(100, rate);
                        if (GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold < rate) {
                            rate = (int)GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold;
                        }
                        GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold -= rate;
                        GameMain.SetMessageLog(from.m_strName + "は" + rate + "G投げた");
                        m_Money = rate;
                        colorset = m_strFlyingColor.Split(';');
                        setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                        DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol);
                    }
                    break;
                        
                  // The step vector is the forward cell minus the user's cell, and three cells in
                  // a line from the forward cell are tested. Example: a user at (5,5) facing (5,6)
                  // covers (5,6), (5,7) and (5,8). Any unit there takes Int% magic damage and may
                  // set off the flour explosion. The effect is drawn on each of the three cells
                  // whether or not a unit is there.
                  case SkillData.C_ECT_FLAME_PILAR:	//火柱
                      checkPos = from.GetForwordPos() ;
                      poscheck = checkPos.Add( new Pos( from.m_clsPos.pX * -1, from.m_clsPos.pY * -1 ) ) ;
                      for (num = 0; num < 3; num++) {
                          unit = GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(checkPos);
                          if (unit != null) {
                              rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * (this.m_clsStatus.m_nInt / 100f));
                              rate = MagicDamageCommonCulc(rate, from, unit, true);
                              UnitData.AtackCalc(from, unit, rate);
                              KomugiExprodProc(unit, from);
                              unit.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(unit.m_clsPos), null, -1, UnitData.m_DamageFrame);
                          }
                          SetEffect(checkPos);
                          checkPos = checkPos.Add(poscheck);
                      }
                      break;

                  // A target with type 15 resists the push. Otherwise it is moved to the farthest
                  // free cell along the user's facing, trying m_nExtraValue steps beyond the
                  // forward cell down to 1. A free cell has no unit and a cell number of 0.
                  // Example: extra value 3, user at (5,5) facing (5,6) tries (5,9), then (5,8),
                  // then (5,7).
                  case SkillData.C_ECT_WIND_ONE:	//颶一火
                  if( to.m_clsRealStatus.CheckTypeList( 15 ) == false ) {
                      gameDisp = GameMain.m_GameDispObject.GetComponent<GameDisp>() ;
                      poscheck = from.GetForwordPos() ;
                      checkPos = poscheck.Add( new Pos( from.m_clsPos.pX * -1, from.m_clsPos.pY * -1 ) ) ;
                      for( num = 0; num < this.m_nExtraValue; num++ ) {
                          poscheck = from.GetForwordPos().Add( checkPos.pX * (this.m_nExtraValue - num), checkPos.pY * (this.m_nExtraValue - num) ) ;
                          if(GameMain.m_AdvInf.m_NowMapData.m_MapData.Length - 1 < poscheck.pY) continue;
                          if( GameMain.m_AdvInf.m_NowMapData.GetCellUnitData( poscheck ) != null || GameMain.m_AdvInf.m_NowMapData.GetCellData( poscheck ).m_CellNo != 0 ) {
                              continue ;
                          }
                          to.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject( to.m_clsPos ), poscheck, -1, 3 ) ;
                          break ;
                      }
                  }
                  else {
                      GameMain.SetMessageLog( "しかし" + to.m_strName + "はその場で踏みとどまった" ) ;
                  }
                  break ;

                  // For the blood-sword buff, the player's existing buff is checked first. If it
                  // exists with m_nEnd 2, it is reset to 0 and BuffData.Delete runs on the user.
                  // If it exists otherwise, only a message is shown. In both cases no new buff is
                  // applied.
                  case SkillData.C_ECT_BUFF_ADD:	//バフ付与
                  if (this.m_nBuffId == BuffData.C_DIV_DAINSLEIF) {
                      bfd = GameMain.m_PlayerData.m_PlayerUnit.GetBuffData(BuffData.C_DIV_DAINSLEIF);
                      if (bfd != null) {
                          if (bfd.m_nEnd == 2) {
                              bfd.m_nEnd = 0;
                              BuffData.Delete(from);
                              break;
                          }
                          GameMain.SetMessageLog("ダーインスレイブは血を見るまで鞘に戻らない");
                          break;
                      }
                  }
                  from.SetBuff(this.m_strName, this.m_nBuffId, this.m_clsStatus, this.m_nTurnNum, this.m_nImageIndex);
                  from.SetRealStatus();
                  SetEffect(from);
                  break;

                  // Builds a type 5 buff whose Str and Vit come from the user's intelligence,
                  // scaled by the skill's Str and Vit percents. Example: Int 60 with skill Str 50
                  // gives Str +30.
                  case SkillData.C_ECT_BUFF_EXTRA:	//自然界からの声・式神
                  st = new Status();
                  st.m_nStr = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * (this.m_clsStatus.m_nStr / 100f));
                  st.m_nVit = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * (this.m_clsStatus.m_nVit / 100f));
                  from.SetBuff(this.m_strName, 5, st, this.m_nTurnNum, this.m_nImageIndex);
                  from.SetRealStatus();
                  SetEffect(from);
                  break;

                  // The win chance is ceil(Luc/5) percent, so Luc 42 gives 9%. A win grants a type
                  // 11 buff from the skill Status. A loss cuts current HP to ceil(1%), so 350
                  // becomes 4, and adds −99 to all seven stats. Both outcomes rewrite this
                  // instance's effect fields, so the animation drawn depends on the result.
                  case SkillData.C_ECT_ALL_BET:	//全張り
                  st = new Status();
                  num = Mathf.CeilToInt(from.m_clsRealStatus.m_nLuc / 5f);
                  GameMain.SetMessageLog(from.m_strName + "は全てを賭けたギャンブルを行う(成功率：" + num + "%)");
                  rate = GameMain.rnd.Next(0, 100);
                  if (rate < num) {
                      GameMain.SetMessageLog("全てを賭けたギャンブルに勝利し、強力なバフを手に入れた");
                      from.SetBuff("勝利の栄光", 11, this.m_clsStatus, this.m_nTurnNum, 197);
                      m_nEffectIndex = 7;
                      m_nEffectFrame = 4;
                      m_nEffectStart = 6;
                      m_nEffectAdd = 1;
                  }
                  else {
                      GameMain.SetMessageLog("全てを賭けたギャンブルに敗北し、現在の体力の99%を失い凶悪なデバフを受けた");
                      st.m_nStr = -99;
                      st.m_nVit = -99;
                      st.m_nDex = -99;
                      st.m_nAgi = -99;
                      st.m_nInt = -99;
                      st.m_nMnd = -99;
                      st.m_nLuc = -99;
                      from.m_clsRealStatus.m_nNowHp = Mathf.CeilToInt(from.m_clsRealStatus.m_nNowHp * 0.01f);
                      from.SetBuff(this.m_strName, 11, st, this.m_nTurnNum, 144);
                      m_nEffectIndex = 2;
                      m_nEffectFrame = 4;
                      m_nEffectStart = 9;
                      m_nEffectAdd = -2;
                  }
                  from.SetRealStatus();
                  SetEffect(from);
                  break;

                  case SkillData.C_ECT_TURN_CHANGE :	//作戦指揮
				  // Sets only a static flag on GameDisp. Nothing else happens here, and the flag
				  // is acted on outside this class.
				  GameDisp.m_FriendSecondMove = true;
				  break ;

                  // Works as a toggle. Without the buff, the user gets it with count 1, then every
                  // pet with ExpAddFlg 1 gets the same buff and each side records the other in
                  // m_ConnectUnitArray. The user's buff must exist before GetBuffData fetches it
                  // for linking. With the buff, m_nEnd is reset on the user and every linked unit,
                  // and each one's buff is deleted.
                  case SkillData.C_ECT_SOUL_PROMISE :	//加護
                  bfd = null ;
                  bfd = from.GetBuffData( this.m_nBuffId ) ;
				    if( bfd == null ) {
					    from.SetBuff( this.m_strName, this.m_nBuffId, this.m_clsStatus, 1 ,7) ;
                        bfd = from.GetBuffData(this.m_nBuffId);
                        for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++) {
                            clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num];
                            if (clsFriend.m_ExpAddFlg == 1) {
                                bfd.m_ConnectUnitArray.Add(clsFriend.m_FriendUnit);
                                clsFriend.m_FriendUnit.SetBuff(this.m_strName, this.m_nBuffId, this.m_clsStatus, 1, 7);
                                clsFriend.m_FriendUnit.GetBuffData(this.m_nBuffId).m_ConnectUnitArray.Add(from);
                                clsFriend.m_FriendUnit.SetRealStatus();
                            }
                        }
                        from.SetRealStatus();
				    }
				    else {
                        bfd.m_nEnd = 0 ;
                        for (num = 0; num < bfd.m_ConnectUnitArray.Count; num++) {
                            unit = (UnitData)bfd.m_ConnectUnitArray[num];
                            unit.GetBuffData(this.m_nBuffId).m_nEnd = 0;
                            BuffData.Delete(unit);
                        }
                        BuffData.Delete(from);
				    }
                  SetEffect(from);
				  break ;
			      
				// Acts only on the first friend with ExpAddFlg 1. It drops that friend's call item
				// on its cell and runs the death timing of any pet-connect buff. The friend is
				// then removed from the friend list, the map cell is cleared, its object is
				// destroyed, and its motion state and buffs are reset. The call item is placed
				// before the cell is cleared.
				case SkillData.C_ECT_RETURN :	//宝玉戻し
				  clsFriend = null ;
				  for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
					  if( (( FriendData )GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num]).m_ExpAddFlg == 1 ) {
						clsFriend = (( FriendData )GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num]) ;
						break ;
					  }
				  }
				  if( clsFriend != null ) {
					  DungeonObject.CreateItemObject( clsFriend.m_FriendUnit.m_clsPos, clsFriend.CreateCallItem() ) ;
					  GameMain.SetMessageLog( clsFriend.m_FriendUnit.m_strName + "を玉に戻した" ) ;
					  if( clsFriend.m_FriendUnit.CheckBuff( BuffData.C_DIV_PET_CONNECT ) ) {
						  clsFriend.m_FriendUnit.ExecuteBuff( BuffData.C_TMG_DEATH ) ;
					  }
					  for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
						  if( ((FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num]).m_FriendUnit == clsFriend.m_FriendUnit ) {
							 GameMain.m_AdvInf.m_NowMapData.m_FriendArray.RemoveAt( num );
							 num-- ;
							 break ;
						  }
					  }
					  GameMain.m_AdvInf.m_NowMapData.m_MapData[clsFriend.m_FriendUnit.m_clsPos.pY][clsFriend.m_FriendUnit.m_clsPos.pX].m_UnitData = null ;

					  GameObject.Destroy( GameMain.m_AdvInf.m_NowMapData.m_MapData[clsFriend.m_FriendUnit.m_clsPos.pY][clsFriend.m_FriendUnit.m_clsPos.pX].m_UnitObject );
					  clsFriend.m_FriendUnit.m_MotionDep = null ;
					  clsFriend.m_FriendUnit.m_MotionDst = null ;
					  clsFriend.m_FriendUnit.m_MotionNum = 0 ;
					  clsFriend.m_FriendUnit.m_MotionFrame = 0 ;
					  clsFriend.m_FriendUnit.m_MotionDiv = 0 ;
					  clsFriend.m_FriendUnit.m_clsRealStatus.m_arrBuffer = new ArrayList() ;
				  }
				  break ;

				// Buffs every active pet with ExpAddFlg 1, not only the first one, using the
				// skill's buff id and count.
				case SkillData.C_ECT_PET_BUFF :
				  clsFriend = null ;
				  for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
					  if( (( FriendData )GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num]).m_ExpAddFlg == 1 ) {
						clsFriend = (( FriendData )GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num]) ;
						clsFriend.m_FriendUnit.SetBuff( this.m_strName, this.m_nBuffId, this.m_clsStatus, this.m_nTurnNum, 160 ) ;
					  }
				  }
				  break ;

                  // Draws only when the deck is not empty. The hand holds 5 cards, so a sixth card
                  // pushes the oldest, at index 0, into the graveyard. Example: a hand of 5 plus a
                  // draw leaves the first card in the graveyard.
                  case C_ECT_DRAW_CARD:	//カードドロー
                    if (GameMain.m_PlayerData.m_NowDeckArray.Count > 0) {
                        GameMain.m_PlayerData.m_HandArray.Add(GameMain.m_PlayerData.DrawCard());
                        if (GameMain.m_PlayerData.m_HandArray.Count > 5) {
                            card = CardData.GetFromMaster((int)GameMain.m_PlayerData.m_HandArray[0]);
                            GameMain.SetMessageLog(card.m_strName + "を手札の枚数が上限を超えたため墓地に送りました");
                            GameMain.m_PlayerData.m_GraveyardArray.Add(GameMain.m_PlayerData.m_HandArray[0]);
                            GameMain.m_PlayerData.m_HandArray.RemoveAt(0);
                        }
                    }
                    GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
                    break;

                  case C_ECT_DIS_CARD:	//カードディスカード
                    // Moves the whole hand to the graveyard, oldest first, until the hand is
                    // empty.
                    while (GameMain.m_PlayerData.m_HandArray.Count > 0) {
                        card = CardData.GetFromMaster((int)GameMain.m_PlayerData.m_HandArray[0]);
                        GameMain.SetMessageLog(card.m_strName + "を手札から墓地に送りました");
                        GameMain.m_PlayerData.m_GraveyardArray.Add(GameMain.m_PlayerData.m_HandArray[0]);
                        GameMain.m_PlayerData.m_HandArray.RemoveAt(0);
                    }
                    GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
                    break;

                    // Searches the deck for the first entry equal to the special card, moves it to
                    // the hand, and stops. If the hand then exceeds 5, its oldest card is removed.
                    // num_mv stays −1 when no match is found, which triggers the not-in-deck
                    // message.
                    case C_ECT_FINISH_CARD:	//切り札ドロー
                    num_mv = -1;
                    for (num = 0; num < GameMain.m_PlayerData.m_NowDeckArray.Count; num++) {
                        if ((int)GameMain.m_PlayerData.m_NowDeckArray[num] == GameMain.m_PlayerData.m_SpecialCard) {
                            GameMain.m_PlayerData.m_HandArray.Add((int)GameMain.m_PlayerData.m_NowDeckArray[num]);
                            if (GameMain.m_PlayerData.m_HandArray.Count > 5) {
                                card = CardData.GetFromMaster((int)GameMain.m_PlayerData.m_HandArray[0]);
                                GameMain.SetMessageLog(card.m_strName + "を手札の枚数が上限を超えたため墓地に送りました");
                                GameMain.m_PlayerData.m_HandArray.RemoveAt(0);
                            }
                            num_mv = GameMain.m_PlayerData.m_SpecialCard;
                            GameMain.SetMessageLog("切り札の" + CardData.GetFromMaster(num_mv).m_strName + "をドローした");
                            GameMain.m_PlayerData.m_NowDeckArray.RemoveAt(num);
                            GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
                            SkillData.SetEffect(from.m_clsPos, 15, 5, 1, 5);
                            break;
                        }
                    }
                    if (num_mv == -1) {
                        GameMain.SetMessageLog(CardData.GetFromMaster(GameMain.m_PlayerData.m_SpecialCard).m_strName + "がデッキにありませんでした");
                    }
                    break;


                case C_ECT_BARRIER_CNT:	//結界魔法
				  // The barrier count is ceil(Int/30), so Int 75 gives 3.
				  rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nInt / 30f) ;
				  from.SetBuff( this.m_strName, BuffData.C_DIV_BARRIER, null, rate, this.m_nImageIndex ) ;
                  SetEffect(from);
				  break ;

                  case C_ECT_BARRIER_BUFF:	//拡張結界魔法
				  // The extended barrier count is ceil(Mnd/50), so Mnd 120 gives 3.
				  rate = Mathf.CeilToInt(from.m_clsRealStatus.m_nMnd / 50f) ;
                  from.SetBuff(this.m_strName, BuffData.C_DIV_BUFF_BARRIER, null, rate, this.m_nImageIndex);
                  SetEffect(from);
                  break;

                  // The item is created before the space check, but it enters the bag only when
                  // the bag is below its limit. For item 88 when the user has type 57, half of the
                  // scaled stamina cost is refunded. Example: cost 8 at rate 100 refunds 4.
                  case C_ECT_CREATE:	//矢を作成する
				  item = ItemData.Create( this.m_nItemId, false );
				  if( GameMain.m_PlayerData.m_BagItemMax > GameMain.m_PlayerData.m_BagItemArray.Count ) {
					  GameMain.SetMessageLog( item.GetName() + "を作成しました" ) ;
					  GameMain.m_PlayerData.m_BagItemArray.Add( item ) ;
                      ItemData.ItemCollectionUpdate(item);
                      if (this.m_nItemId == 88 && from.m_clsRealStatus.CheckTypeList(57)) {
                          from.m_clsRealStatus.m_nNowStamina += Mathf.CeilToInt(this.m_nStamina * (from.m_clsRealStatus.m_nStaminaRate / 100f) * 0.5f);
                      }
                  }
				  else {
					  GameMain.SetMessageLog( "持ち物がいっぱいなため" + item.GetName() + "を作成できませんでした" ) ;
				  }
				  break ;

                  // A user with unit div 1 can fire without the arrow in the bag, and nothing is
                  // consumed in that case. Otherwise one use is taken from the stack, and the
                  // stack is removed when its use count is 1 or less.
                  case C_ECT_ITEM_USE_1:	//矢を撃つ1
                  rate = GameMain.m_PlayerData.CheckBag( this.m_nItemId ) ;
                  if( rate > -1 || from.m_nUnitDiv == 1 ) {
                      colorset = m_strFlyingColor.Split(';');
                      setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                      DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol);
                      GameMain.SetMessageLog(from.m_strName + "は矢を放った");
                      if (rate > -1) {
                          item = (ItemData)GameMain.m_PlayerData.m_BagItemArray[rate];
                          if (item.m_nUseCnt > 1) item.m_nUseCnt -= 1;
                          else GameMain.m_PlayerData.m_BagItemArray.RemoveAt(rate);
                      }
                  }
                  else {
                      GameMain.SetMessageLog(from.m_strName + "は矢を持っていない");
                  }
				  break ;

                  // Fires only if the bullet item is in the bag. BulletUse then takes one use, or
                  // none while the lock-on buff is active.
                  case C_ECT_ITEM_USE_2:	//弾丸を撃つ
                  rate = GameMain.m_PlayerData.CheckBag( this.m_nItemId ) ;
                  if (rate > -1) {
                      colorset = m_strFlyingColor.Split(';');
                      setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                      DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from , DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol);
                      GameMain.SetMessageLog(from.m_strName + "は銃を撃った");
                      BulletUse(from, 1, this.m_nItemId);
				  }
				  else {
					  GameMain.SetMessageLog( from.m_strName + "は弾を持っていない" ) ;
				  }
                  break;

                  // The shot goes ahead only when CheckBag(id, 2) returns a list. Two bullets are
                  // then spent through BulletUse.
                  case C_ECT_DOUBLE_SHOT:	//二連射
                  rate = 0 ;
                  item = null ;
                  arrBagIndex = GameMain.m_PlayerData.CheckBag( this.m_nItemId, 2 ) ;
                  if (arrBagIndex != null) {
                      GameMain.SetMessageLog(from.m_strName + "は銃を二発撃った");
                      colorset = m_strFlyingColor.Split(';');
                      setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                      DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol, 1);
                      BulletUse(from, 2, this.m_nItemId);
                  }
                  else {
                      GameMain.SetMessageLog(from.m_strName + "は2発分の弾を持っていない");
                  }
                  break;

                  // The stack's whole use count becomes the multiplier, and the stack is consumed
                  // with BulletUse(-1). If BulletUse returns 1 on the lock-on path, so the stack
                  // is kept, holding item 364 in either hand sets the multiplier to 18. The item
                  // reference read before removal supplies the count passed to the projectile.
                  case C_ECT_GATLING:	//ガトリング
                  rate = 0 ;
                  rate = GameMain.m_PlayerData.CheckBag( this.m_nItemId ) ;
                  if (rate > -1) {
                      GameMain.SetMessageLog(from.m_strName + "は全弾撃った");
                      item = (ItemData)GameMain.m_PlayerData.m_BagItemArray[rate];
                      m_BulletNum = item.m_nUseCnt;
                      nValue = BulletUse(from, -1, this.m_nItemId);
                      if(nValue == 1) {
                          if (from.m_arrEquipe[0] != null && from.m_arrEquipe[0].m_nItemId == 364) m_BulletNum = 18;
                          if (from.m_arrEquipe[1] != null && from.m_arrEquipe[1].m_nItemId == 364) m_BulletNum = 18;
                      }
                      colorset = m_strFlyingColor.Split(';');
                      setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                      DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol, item.m_nUseCnt - 1);
                                        }
                  else {
                      GameMain.SetMessageLog(from.m_strName + "は弾を持っていない");
                  }
                  break;
                  
                  // Collects the first two bag items with weapon type 8 and hand div 0, stopping
                  // once it has two. The currently equipped items are appended to the bag before
                  // the swap, so the two saved indexes, both earlier in the bag, stay valid.
                  case C_ECT_QUICK_DRAW:	//早撃ち
                  rate = 0 ;
                  arrBagIndex = new ArrayList() ;
                  for( num = 0; num < GameMain.m_PlayerData.m_BagItemArray.Count; num++ ) {
                      if(((ItemData)GameMain.m_PlayerData.m_BagItemArray[num]).m_nItemDivWepon == 8) {
                          if(((ItemData)GameMain.m_PlayerData.m_BagItemArray[num]).m_nItemDivHand == 0) {
                          arrBagIndex.Add(num);
                          rate ++ ;
                          }
                      }
                      if(rate >= 2)break ;
                  }
                  if( arrBagIndex.Count == 2 ) {
                      if (GameMain.m_PlayerData.CheckBag( this.m_nItemId, 2 ) != null) {
                          GameMain.SetMessageLog(from.m_strName + "は素早く銃を抜き発砲した");
                          if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0] != null) GameMain.m_PlayerData.m_BagItemArray.Add(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0]);
                          if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[1] != null) GameMain.m_PlayerData.m_BagItemArray.Add(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[1]);
                          GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0] = (ItemData)GameMain.m_PlayerData.m_BagItemArray[(int)arrBagIndex[0]];
                          GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[1] = (ItemData)GameMain.m_PlayerData.m_BagItemArray[(int)arrBagIndex[1]];
                          // The indexes were found in ascending order, so removing the first
                          // shifts the second down by one. Example: indexes 2 and 5 remove entries
                          // 2 and then 4.
                          GameMain.m_PlayerData.m_BagItemArray.RemoveAt((int)arrBagIndex[0]);
                          GameMain.m_PlayerData.m_BagItemArray.RemoveAt((int)arrBagIndex[1]-1);
                          ExtraButton.BagItemOneSort(GameMain.m_PlayerData.m_BagItemArray.Count - 1, 0);
                          ExtraButton.BagItemOneSort(GameMain.m_PlayerData.m_BagItemArray.Count - 1, 0);
                          GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
                          colorset = m_strFlyingColor.Split(';');
                          setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                          DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol, 1	);
                          BulletUse(from, 2, this.m_nItemId);

                      }
                      else {
                          GameMain.SetMessageLog(from.m_strName + "は2発分の弾を持っていない");
                      }
                  }
                  else {
                      GameMain.SetMessageLog(from.m_strName + "は銃を２丁持っていない");
                  }
                  break ;

                  // Does the same swap as the quick draw, but for the first two bag items of
                  // weapon type 0 or 1. It then strikes the target for (Str − Vit) × AtkRate% and
                  // sets ret by whether the target survives.
                  case C_ECT_NUKIUTI:	//抜き撃ち
                  rate = 0 ;
                  arrBagIndex = new ArrayList() ;
                  for( num = 0; num < GameMain.m_PlayerData.m_BagItemArray.Count; num++ ) {
                      if(((ItemData)GameMain.m_PlayerData.m_BagItemArray[num]).m_nItemDivWepon == 1 || ((ItemData)GameMain.m_PlayerData.m_BagItemArray[num]).m_nItemDivWepon == 0) {
                          if(((ItemData)GameMain.m_PlayerData.m_BagItemArray[num]).m_nItemDivHand == 0) {
                              arrBagIndex.Add(num);
                              rate ++ ;
                          }
                      }
                      if(rate >= 2)break ;
                  }
                  if( arrBagIndex.Count == 2 ) {
                      GameMain.SetMessageLog(from.m_strName + "は素早く剣を抜き斬りつけた");
                      if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0] != null) GameMain.m_PlayerData.m_BagItemArray.Add(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0]);
                      if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[1] != null) GameMain.m_PlayerData.m_BagItemArray.Add(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[1]);
                      GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0] = (ItemData)GameMain.m_PlayerData.m_BagItemArray[(int)arrBagIndex[0]];
                      GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[1] = (ItemData)GameMain.m_PlayerData.m_BagItemArray[(int)arrBagIndex[1]];
                      GameMain.m_PlayerData.m_BagItemArray.RemoveAt((int)arrBagIndex[0]);
                      GameMain.m_PlayerData.m_BagItemArray.RemoveAt((int)arrBagIndex[1]-1);
                      ExtraButton.BagItemOneSort(GameMain.m_PlayerData.m_BagItemArray.Count - 1, 0);
                      ExtraButton.BagItemOneSort(GameMain.m_PlayerData.m_BagItemArray.Count - 1, 0);
                      GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
                      num_mv = Mathf.CeilToInt(
                                    (from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit)
                                    * (this.m_clsStatus.m_nAtackRate / 100f));
                      UnitData.AtackCalc(from, to, num_mv);
                      SetEffect(to);
                      to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                      if (to.m_clsRealStatus.m_nNowHp <= 0) { ret = 0; }
                      else {
                          ret = 1;
                      }
                  }
                  else {
                      GameMain.SetMessageLog(from.m_strName + "は剣を２本持っていない");
                      break;
                  }
                  break ;

                  // With a user of unit div 0, the enemy standing on the target's cell is looked
                  // up. The steal chance is the enemy's rate + Dex/10 + Luc, so rate 20, Dex 55
                  // and Luc 8 give 33%. On success the item goes to the bag, or to the floor when
                  // the bag is full. The enemy's steal item becomes −1, so it can be taken only
                  // once.
                  case C_ECT_STEAL:	//盗む
                    if (from.m_nUnitDiv == 0) {
                        for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; num++) {
                            if (((EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value).m_EnemeyUnit.m_clsPos.Compare(to.m_clsPos)) {
                                clsEnemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value;
                            }
                        }
                        if (clsEnemy != null) {
                            if (clsEnemy.m_SteelItem != -1) {
                                rate = GameMain.rnd.Next(0, 100);
                                if (rate < clsEnemy.m_SteelRate + from.m_clsRealStatus.m_nDex / 10 + from.m_clsRealStatus.m_nLuc) {
                                    item = ItemData.Create(clsEnemy.m_SteelItem, true);
                                    GameMain.SetMessageLog(item.GetName() + "を盗んだ");
                                    if (GameMain.m_PlayerData.m_BagItemArray.Count < GameMain.m_PlayerData.m_BagItemMax) {
                                        GameMain.m_PlayerData.m_BagItemArray.Add(item);
                                        ItemData.ItemCollectionUpdate(item);
                                    }
                                    else {
                                        DungeonObject.CreateItemObject(from.m_clsPos, item);
                                        GameMain.SetMessageLog("持ち物がいっぱいのため床に置いた");
                                    }
                                    clsEnemy.m_SteelItem = -1;
                                }
                                else {
                                    GameMain.SetMessageLog(clsEnemy.m_EnemeyUnit.m_strName + "から盗むのに失敗した");
                                }
                            }
                            else {
                                GameMain.SetMessageLog(clsEnemy.m_EnemeyUnit.m_strName + "は盗めるものを持っていない");
                            }
                        }
                    }
                    else {
                        // With any other user, a target of unit div 0 loses the first bag item.
                        // That item becomes the absolute drop of the enemy standing on the user's
                        // cell.
                        item = null;
                        if (to.m_nUnitDiv == 0) {
                            for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; num++) {
                                if (((EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value).m_EnemeyUnit.m_clsPos.Compare(from.m_clsPos)) {
                                    clsEnemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value;
                                }
                            }
                            if (GameMain.m_PlayerData.m_BagItemArray.Count > 0) {
                                item = (ItemData)GameMain.m_PlayerData.m_BagItemArray[0];
                                clsEnemy.m_AbsoluteDropItem = item;
                                GameMain.m_PlayerData.m_BagItemArray.RemoveAt(0);
                                GameMain.SetMessageLog(from.m_strName + "は" + item.GetName() + "を盗んだ");
                            }

                        }
                        if (item == null) {
                            GameMain.SetMessageLog(to.m_strName + "は盗みに失敗した");
                        }
                    }
                    SetEffect(to);
                    break;

                  // The four item-making skills only open the item selection screen in modes 1, 2,
                  // 3 and 0, passing this skill. The actual work happens after a choice is made.
                  case C_ECT_CREATE_DRUG :	//印刷
				  GameMain.ItemSelectDisp( 1, this ) ;
				  break ;

                  case C_ECT_CREATE_FOOD :	//配合
                  GameMain.ItemSelectDisp( 2, this ) ;
				  break ;

                  case C_ECT_COPY_ITEM :	//コピー
                  GameMain.ItemSelectDisp( 3, this ) ;
				  break ;

                  case C_ECT_BREAK_ITEM :	//分解
				  GameMain.ItemSelectDisp( 0, this ) ;
				  break ;

                  // Applies the remove-curse buff with count 1 and no Status. The effect itself is
                  // carried by the buff div.
                  case SkillData.C_ECT_REMOVE:	//解呪
                  from.SetBuff(m_strName, BuffData.C_DIV_REMOVE, null, 1, m_nImageIndex);
                  SetEffect(from);
                  break;

                  // Applies the row's buff id with count 1 and no Status.
                  case SkillData.C_ECT_BUFF_NON_TURN:	//ターンが消費せずバフを付与する
                  from.SetBuff(m_strName, m_nBuffId, null, 1, m_nImageIndex);
                  SetEffect(from);
                  break;

                  // Counts curses the same way as the curse-multiply passive. With none, only a
                  // message appears. Otherwise every equipped item is cleansed, the damage
                  // ceil(Str × (1 + count×10/100)) is stored, count×3 stamina is spent, and a
                  // projectile is launched. Example: Str 40 with 3 curses stores 52 and costs 9
                  // stamina.
                  case C_ECT_RELEASE_CURSE:	//呪い浄化
                  rate = 0;
                  for (num = 0; num < from.m_arrEquipe.Length; num++) {
                      if (from.m_arrEquipe[num] != null) {
                          for (num_av = 0; num_av < from.m_arrEquipe[num].m_arrSlot.Count; num_av++) {
                              rate += ((EquipeTypeData)from.m_arrEquipe[num].m_arrSlot[num_av]).ExecuteEquipeType(from, 3);
                          }
                      }
                  }
                  if (rate == 0) {
                      GameMain.SetMessageLog("呪いが存在しない");
                  }
                  else {
                      for (num = 0; num < from.m_arrEquipe.Length; num++) {
                          if (from.m_arrEquipe[num] != null) {
                              from.m_arrEquipe[num].CurseRelease();
                          }
                      }
                      m_CurseDamage = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * (1f + rate * 10 / 100f));
                      from.m_clsRealStatus.m_nNowStamina -= rate * 3;
                      colorset = m_strFlyingColor.Split(';');
                      setcol = new Color(float.Parse(colorset[0]), float.Parse(colorset[1]), float.Parse(colorset[2]));
                      DungeonObject.CreateFlyingObject(SkillData.C_TMG_EXTRA_ATTACK, from.m_clsPos.Clone(), this, from, DungeonObject.m_FlyingImage[m_nFlyingIndex], setcol);
                      from.SetRealStatus();
                  }
                  break;

                  // Looks at the player's equipment, not the user's, and picks the first item with
                  // a free slot, meaning slot count below slot number. It adds equip type 24 from
                  // the master to that slot.
                  case C_ECT_CURSE_ADD:	//呪いを付与する
                  item = null;
                  for( num = 0; num < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length; num++ ) {
                      item = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num];
                      if (item != null && item.m_arrSlot.Count < item.m_nSlotNum) break;
                      item = null;
                  }
                  if (item == null) {
                      GameMain.SetMessageLog("呪いの付与先が存在しません");
                  }
                  else {
                      EquipeTypeData etemp = EquipeTypeData.GetEquipeTypeFromMaster(24);
                      item.m_arrSlot.Add(etemp);
                  }
                  break;

                  // With type 67, half of the scaled stamina cost is refunded. Dolls are counted
                  // as friends that are neither card-made nor ExpAddFlg 1, and at 3 the call is
                  // refused. A null result from CheckUnitSet on the forward cell also fails.
                  // Otherwise m_nExtraValue from 0 to 2 picks the variant, and the doll is named
                  // from the skill name plus its job number + 1.
                  case C_ECT_CALL_MONSTER:	//人形召喚命令
                  if (from.m_clsRealStatus.CheckTypeList(67)) {
                      from.m_clsRealStatus.m_nNowStamina += (Mathf.CeilToInt(this.m_nStamina * (from.m_clsRealStatus.m_nStaminaRate / 100f)) / 2);
                  }
                  rate = 0;
                  for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++) {
                      clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num];
                      if (!clsFriend.m_CardFlg && clsFriend.m_ExpAddFlg == 0) {
                          rate++;
                      }
                  }
                  if (rate >= 3) {
                      GameMain.SetMessageLog("人形は３体までしか同時に操れません");
                  }
                  else {
                      poscheck = DungeonObject.CheckUnitSet(from.GetForwordPos());
                      if (poscheck == null) {
                          GameMain.SetMessageLog("人形の呼び出しに失敗した");
                      }
                      else {
                          switch (this.m_nExtraValue) {
                              case 0:
                                  num_av = Job.GetDollJobIndex(from.m_clsRealStatus.m_nDex, from.m_clsRealStatus.m_nInt, this.m_nExtraValue);
                                  clsFriend = FriendData.CreateFriendData(string.Empty, num_av, poscheck, 0, 54, 0, 4, Color.white);
                                  clsFriend.m_FriendUnit.m_strName = this.m_strName + "Type-" + (clsFriend.m_FriendUnit.m_clsJob.m_nJobNo + 1);
                                  break;
                              case 1:
                                  num_av = Job.GetDollJobIndex(from.m_clsRealStatus.m_nDex, from.m_clsRealStatus.m_nInt, this.m_nExtraValue);
                                  clsFriend = FriendData.CreateFriendData(string.Empty, num_av, poscheck, 0, 6, 1, 5, Color.white);
                                  clsFriend.m_FriendUnit.m_strName = this.m_strName + "Type-" + (clsFriend.m_FriendUnit.m_clsJob.m_nJobNo + 1);
                                  break;
                              case 2:
                                  num_av = Job.GetDollJobIndex(from.m_clsRealStatus.m_nDex, from.m_clsRealStatus.m_nInt, this.m_nExtraValue);
                                  clsFriend = FriendData.CreateFriendData(string.Empty, num_av, poscheck, 0, 97, 2, 2, Color.white);
                                  clsFriend.m_FriendUnit.m_strName = this.m_strName + "Type-" + (clsFriend.m_FriendUnit.m_clsJob.m_nJobNo + 1);
                                  break;
                          }
                          clsFriend.SetImage();
                          clsFriend.m_FriendId = FriendData.CreateFriendId();
                          obj = clsFriend.CreateObject("ObjectFrend_" + GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count.ToString("00"), Color.white, new Vector2(35, 40));
                          GameMain.SetMessageLog(clsFriend.m_FriendUnit.m_strName + "を召喚した");
                          // The new doll is levelled up to the user's level before it is added to
                          // the map's friend list.
                          UnitData.LevelUpProc(clsFriend.m_FriendUnit, null, from.m_clsRealStatus.m_nLevel);
                          GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Add(clsFriend);
                      }

                  }
                  break;
                  
                  // Every friend with AINo 0, 1 or 2 is removed and explodes. Its position is
                  // saved before DeathProc, and the blast deals the doll's intelligence as
                  // DOLL-type damage to the 3x3 area. The index is stepped back after each blast
                  // so the loop re-examines the same position.
                  case C_ECT_MONSTER_BOMB:	//人形自爆命令
                  if(GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count == 0) {
                      GameMain.SetMessageLog("人形がいないため爆発は起きなかった");
                  }
                  for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
                      clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num];
                      if (clsFriend.m_AINo == 0
                          || clsFriend.m_AINo == 1
                          || clsFriend.m_AINo == 2) {
			                  poscheck = clsFriend.m_FriendUnit.m_clsPos ;
                              clsFriend.m_FriendUnit.DeathProc();
                              ExprodProc(poscheck, C_EXPLODE_DOLL, clsFriend.m_FriendUnit.m_clsRealStatus.m_nInt);
                              num--;
                      }
                  }
                  break;

                  // Deals plain Str − Vit damage, and a capture is attempted only if that kills
                  // the target. The pet limit is checked first. Capture then succeeds on job ids
                  // 5, 20 and 37 or with type 20, and otherwise with a 20 + Luc percent chance.
                  case C_ECT_CAPTURE:	//捕獲攻撃
                  num_mv = Mathf.CeilToInt(
                                    (from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit));
                  UnitData.AtackCalc(from, to, num_mv);
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  if (to.m_clsRealStatus.m_nNowHp <= 0) {
                      if (GameMain.m_PlayerData.m_FriendArray.Count >= GameMain.m_PlayerData.m_PetMax) {
                          GameMain.SetMessageLog("モンスターの所持数上限を超えているため捕獲に失敗しました");
                      }
                      else if (from.m_clsJob.m_nJobId == 5 || from.m_clsJob.m_nJobId == 20 || from.m_clsJob.m_nJobId == 37
                          || GameMain.rnd.Next(0, 100) < (20 + from.m_clsRealStatus.m_nLuc) || from.m_clsRealStatus.CheckTypeList(20)) {
                          for (num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; num++) {
                              if (((EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value).m_EnemeyUnit.m_clsPos.Compare(to.m_clsPos)) {
                                  clsEnemy = (EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[num]).m_Value;
                                  // The enemy's eye value is reset from a fresh master copy made
                                  // with its AI number, so the new pet copies the master value
                                  // instead of the current one.
                                  clsEnemy.m_Eye = ((EnemyData)GameMain.m_EnemyMaster[clsEnemy.m_EnemeyUnit.m_nUnitId]).Create(clsEnemy.m_AINo).m_Eye;
                              }
                          }
                          if (clsEnemy == null) { break; }
                          if (clsEnemy.m_CaptureFlg == 1) {
                              GameMain.SetMessageLog("対象は捕獲できません");
                              break;
                          }
                          // An enemy with capture flag 1 is refused. Otherwise a pet is built from
                          // the enemy's base status with a random job from 61 to 66, since the
                          // upper bound of Next is exclusive. The pet's call item is set as the
                          // enemy's absolute drop, so it falls where the enemy died.
                          clsFriend = FriendData.CreateFriendData(to.m_strName, 0, new Pos(0, 0), 1, to.m_nImageIndex, 3, clsEnemy.m_Eye, clsEnemy.m_Color);
                          clsFriend.m_FriendId = FriendData.CreateFriendId();
                          clsFriend.m_IniStatus = clsEnemy.Create(0).m_EnemeyUnit.m_clsBaseStatus.Clone();
                          clsFriend.m_FriendUnit.m_clsJob = Job.JobCreate(GameMain.rnd.Next(61, 67));
                          clsFriend.SetPetJobData();
                          clsFriend.m_FriendUnit.m_clsJob.m_strName = to.m_strName;
                          clsFriend.m_AttackType = FriendData.GetAttackType(clsEnemy.m_AINo);
                          clsFriend.LevelInit();
                          clsFriend.SkillSet();
                          clsFriend.m_FriendUnit.SetRealStatus();
                          GameMain.m_PlayerData.m_FriendArray.Add(clsFriend);
                          item = clsFriend.CreateCallItem();
                          clsEnemy.m_AbsoluteDropItem = item;
                      }
                      else {
                          GameMain.SetMessageLog("モンスターの捕獲に失敗しました");
                          break;
                      }
                  }
                  break;

                  // Needs m_nItemNum of item 800 and a cell without a trap. The trap comes from
                  // the master by m_nExtraValue. Ids 2, 12 and 13 set its value to the user's
                  // dexterity, twice the dexterity, and the user's facing respectively.
                  case C_ECT_CREATE_TRAP:	//罠を設置する
                  arrBagIndex = GameMain.m_PlayerData.CheckBag(800,this.m_nItemNum);
                  if (arrBagIndex != null) {
                      cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(from.m_clsPos);
                      if (cell.m_Trap == null) {
                          trap = TrapData.GetTrapFromMaster(this.m_nExtraValue);
                          trap.m_EnemyHit = true;
                          trap.m_DispFlg = true;
                          trap.m_DeleteExists = 1;
                          if (this.m_nExtraValue == 2) {
                              trap.m_value = from.m_clsRealStatus.m_nDex;
                          }
                          if (this.m_nExtraValue == 12) {
                              trap.m_value = from.m_clsRealStatus.m_nDex*2;
                          }
                          if (this.m_nExtraValue == 13) {
                              trap.m_value = from.m_nDirection;
                          }
                          trap.CreateObject(from.m_clsPos);
                          // Each saved bag index is shifted down by the number of tools already
                          // processed before it is counted down.
                          for (num = 0; num < this.m_nItemNum; num++) {
                              ItemData.UseItemCountDown((ItemData)GameMain.m_PlayerData.m_BagItemArray[(int)arrBagIndex[num] - num], (int)arrBagIndex[num] - num);
                          }
                      }
                      else {
                          GameMain.SetMessageLog("既に罠があるところには設置できない");
                      }
                  }
                  else {
                      GameMain.SetMessageLog("トラップツールが足りません");
                  }
                  break;

				// Needs a call item in the bag and fewer than two active pets, meaning friends
				// with ExpAddFlg 1. The pet appears on the forward cell and gains 3 levels, or 6
				// with type 72, and then one use of the call item is taken.
				case C_ECT_CALL_PET :	//テイムモンスター呼び出し
                  rate = GameMain.m_PlayerData.CheckBag( m_nItemId ) ;
                  if (rate > -1) {
                      num_mv = 0 ;
                      for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
					    clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num] ;
					    if( clsFriend.m_ExpAddFlg == 1 ) { num_mv ++ ; }
					  }
                      if (num_mv >= 2) {
                          GameMain.SetMessageLog("テイムモンスターは２体までしか同時に行えません");
                      }
                      else {
                          item = (ItemData)GameMain.m_PlayerData.m_BagItemArray[rate];
                          clsFriend = GameMain.m_PlayerData.GetFriendData(item.m_nFriendArrayIndex);
                          clsFriend.CallPet(from.GetForwordPos(), item);
                          num = 3;
                          if (from.m_clsRealStatus.CheckTypeList(72)) {
                              num += 3;
                          }
                          UnitData.LevelUpProc(clsFriend.m_FriendUnit, null, num);
                          ItemData.UseItemCountDown(item, rate);
                      }
				  }
				  else {
					  GameMain.SetMessageLog( "呼び出せるモンスターがいません" ) ;
				  }
				  break ;

				// Toggles each active pet between eye 6 and its initial eye. An initial eye of 0
				// is first replaced by 3.
				case SkillData.C_ECT_ATACK_PET :	//テイムモンスターに攻撃命令
				  for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
					  clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num] ;
					  if( clsFriend.m_ExpAddFlg == 1 ) {
					  if( clsFriend.m_Eye != 6 ) { 
						  clsFriend.m_Eye = 6 ; 
						  GameMain.SetMessageLog( clsFriend.m_FriendUnit.m_strName + "に攻撃指示を出した" ) ;
					  }
					  else { 
						  if( clsFriend.m_InitEye == 0 ) { clsFriend.m_InitEye = 3 ; }
						  clsFriend.m_Eye = clsFriend.m_InitEye ;
						  GameMain.SetMessageLog( clsFriend.m_FriendUnit.m_strName + "の攻撃指示を解除した" ) ;
					  }
					  }
				  }
				  break ;

				// The same toggle, between eye −1 and the initial eye, again with 0 replaced by 3.
				case SkillData.C_ECT_WAIT_PET :	//テイムモンスターに待機命令
				  for( num = 0; num < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; num++ ) {
					  clsFriend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[num] ;
					  if( clsFriend.m_ExpAddFlg == 1 ) {
					  if( clsFriend.m_Eye != -1 ) { 
						  clsFriend.m_Eye = -1 ; 
						  GameMain.SetMessageLog( clsFriend.m_FriendUnit.m_strName + "に待機指示を出した" ) ;
					  }
					  else { 
						  if( clsFriend.m_InitEye == 0 ) { clsFriend.m_InitEye = 3 ; }
						  clsFriend.m_Eye = clsFriend.m_InitEye ;
						  GameMain.SetMessageLog( clsFriend.m_FriendUnit.m_strName + "の待機指示を解除した" ) ;
					  }
					  }
				  }
				  break ;

                  // An extra value of 0 is passed through as the explosion type, which equals
                  // C_EXPLODE_MINE and halves HP. Any other value is used as flat damage of the
                  // drug type.
                  case SkillData.C_ECT_EXPLOD:	//爆発
                  if (this.m_nExtraValue == 0) {
                      ExprodProc(from.m_clsPos, this.m_nExtraValue, 0);
                  }
                  else {
                      ExprodProc(from.m_clsPos, C_EXPLODE_DRUG, this.m_nExtraValue);
                  }
                  SetEffect(from);
                  break;

                  // Unless the player has type 7, the player's equipment is dropped onto the
                  // player's cell in slot order until m_nItemNum items have fallen. Only drops
                  // where CreateItemObject returns true count toward the total, which is also the
                  // return value.
                  case SkillData.C_ECT_EQP_DROP:	//装備破棄
				if( GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList( 7 ) == false ) {
					for( num = 0; num < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length; num++ ) {
						if( GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] != null ) {
							bCreated = DungeonObject.CreateItemObject(
												GameMain.m_PlayerData.m_PlayerUnit.m_clsPos,
												GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] );
							if( bCreated == true ) {
								GameMain.SetMessageLog( 
									GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num].GetName() + "が装備から外れた" ) ;
								GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] = null ;
								ret++ ;
							}
							if( ret >= this.m_nItemNum ) { break ; }
						}
					}
					if( ret != 0 ) { 
						MenuItem = (MenuItemDisp)GameMain.m_MenuArray[ 2 ].GetComponent( "MenuItemDisp" ) ;
						GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus() ;
					}
				}
				else {
					GameMain.SetMessageLog( GameMain.m_PlayerData.m_PlayerUnit.m_strName + "は装備を落とさないようにしっかり握った" ) ;
				}
                    SetEffect(to);
			      break ;
			          
					// Works like the drop above but only when the target has unit div 0. The items
					// land on the cell behind the player instead of under the player.
					case SkillData.C_ECT_EQP_DROP_EN :	//装備破棄(敵)
				if (to.m_nUnitDiv == 0) {
					if( GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList( 7 ) == false ) {
						for( num = 0; num < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length; num++ ) {
							if( GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] != null ) {
								bCreated = DungeonObject.CreateItemObject(
													GameMain.m_PlayerData.m_PlayerUnit.GetBackPos(),
													GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] );
								if( bCreated == true ) {
									GameMain.SetMessageLog( 
										GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num].GetName() + "が装備から外れた" ) ;
									GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] = null ;
									ret++ ;
								}
								if( ret >= this.m_nItemNum ) { break ; }
							}
						}
						if( ret != 0 ) { 
							MenuItem = (MenuItemDisp)GameMain.m_MenuArray[ 2 ].GetComponent( "MenuItemDisp" ) ;
							GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus() ;
						}
					}
					else {
						GameMain.SetMessageLog( GameMain.m_PlayerData.m_PlayerUnit.m_strName + "は装備を落とさないようにしっかり握った" ) ;
					}
				}
				SetEffect(to);
				break ;

				case SkillData.C_ECT_BAG_DROP :	//ドジをする
				// Returns early only for a non-null target whose unit div is not 0. Items are then
				// dropped from the front of the bag, and num is stepped back after each removal,
				// until m_nItemNum have fallen.
				if( to != null && to.m_nUnitDiv != 0 ) { break ; }
				for( num = 0; num < GameMain.m_PlayerData.m_BagItemArray.Count; num++ ) {
					if( GameMain.m_PlayerData.m_BagItemArray[num] != null ) {
						bCreated = DungeonObject.CreateItemObject(
											GameMain.m_PlayerData.m_PlayerUnit.m_clsPos,
											(ItemData)GameMain.m_PlayerData.m_BagItemArray[num] ) ;
						if( bCreated == true ) {
							GameMain.m_PlayerData.m_BagItemArray.RemoveAt( num ) ;
							num-- ;
							ret++ ;
						}
						if( ret >= this.m_nItemNum ) { break ; }
					}
				}
				if( ret != 0 ) { 
						GameMain.SetMessageLog( 
							GameMain.m_PlayerData.m_PlayerUnit.m_strName + "は転んでアイテムを落としてしまった" ) ;
						MenuItem = (MenuItemDisp)GameMain.m_MenuArray[ 2 ].GetComponent( "MenuItemDisp" ) ;
				}
                  SetEffect(to);
				break ;
			        
				case SkillData.C_ECT_EQP_BREAK :	//装備破壊
				// Checks hand slot 0 and then slot 1, and acts on the first filled one only. If
				// ExecuteEquipeTypeArray(null, 1) returns 0 or less, the item is destroyed.
				// Otherwise it survives with a message. When both slots are empty, the message
				// appears on the second pass.
				if( to.m_nUnitDiv == 0 ) {
					for( num = 0; num < 2; num++ ) {
						if( GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] != null ) {
							rate = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num].ExecuteEquipeTypeArray( null, 1 ) ;
							if( rate <= 0 ) {
								GameMain.SetMessageLog( 
									GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num].GetName() + "が壊れた" ) ;
								GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num] = null ;
							}
							else {
								GameMain.SetMessageLog( 
									"しかし" + GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[num].GetName() + "は壊れなかった" ) ;
							}
							GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
							break ;
						}
						else if( num == 1 ) {
							GameMain.SetMessageLog( "しかし壊すべき装備が存在しなかった" ) ;
						}
					}
                    if (ret != 0) {
                        MenuItem = (MenuItemDisp)GameMain.m_MenuArray[2].GetComponent("MenuItemDisp");
                    }
				}
                    SetEffect(to);
				break ;
			        
				case SkillData.C_ECT_WIND_RANGE :	//颶の十字陣
				// Acts on the player regardless of from and to. It tries the cells 3, then 2, then
				// 1 rows below the player and moves to the first free floor cell immediately,
				// moving the camera along. Example: a player at (4,2) tries (4,5), (4,4) and
				// (4,3).
				if( GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList( 15 ) == false ) {
					unit = GameMain.m_PlayerData.m_PlayerUnit ;
					gameDisp = GameMain.m_GameDispObject.GetComponent("GameDisp") as GameDisp ;
					poscheck = new Pos( 0, 0 ) ;
					for( num = 0; num < 3; num++ ) {
						poscheck = new Pos( unit.m_clsPos.pX, unit.m_clsPos.pY + (3 - num) ) ;
						if(GameMain.m_AdvInf.m_NowMapData.m_MapData.Length - 1 < poscheck.pY) continue;
						if( GameMain.m_AdvInf.m_NowMapData.GetCellUnitData( poscheck ) != null || GameMain.m_AdvInf.m_NowMapData.GetCellData( poscheck ).m_CellNo != 0 ) {
							continue ;
						}
						unit.MotionSet(UnitData.C_MTN_MOVE, gameDisp.m_PlayerObject, poscheck, -1, 0 ) ;
						unit.Motion() ;
						gameDisp.CameraMoveSet( unit.m_clsPos, 0 ) ;
						break ;
					}
				}
				else {
					GameMain.SetMessageLog( "しかし" + GameMain.m_PlayerData.m_PlayerUnit.m_strName + "はその場で踏みとどまった" ) ;
				}
				break ;
			        
				case SkillData.C_ECT_LEVELDOWN :	//レベル減少魔トラップ
				// A target with type 3 is immune. Otherwise it loses a level through
				// LevelDownProc.
				if( to.m_clsRealStatus.CheckTypeList( 3 ) ) {
					GameMain.SetMessageLog( "しかし" + to.m_strName + "には効果がなかった" ) ;
				}
				else {
                        UnitData.LevelDownProc(to, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject( to.m_clsPos ));
                        SetEffect(to);
                    }
    
				break ;
			        
				case SkillData.C_ECT_STAMINADAMAGE :	//スタミナ減少攻撃
				// Adds the skill's current-stamina value to the target and clamps the result at 0.
				// The log shows the value negated, so −20 removes 20 and logs 20, even if the
				// clamp took less.
				to.m_clsRealStatus.m_nNowStamina += this.m_clsStatus.m_nNowStamina ;
				if( to.m_clsRealStatus.m_nNowStamina < 0 ) {
					to.m_clsRealStatus.m_nNowStamina = 0 ;
				}
				GameMain.SetMessageLog( to.m_strName + "のスタミナが" + this.m_clsStatus.m_nNowStamina * -1 + "減った" ) ;
                SetEffect(to);
				break ;

                case C_ECT_WIND_TRAP:	//風の罠
				if( from.m_clsRealStatus.CheckTypeList( 15 ) == false ) {
					gameDisp = GameMain.m_GameDispObject.GetComponent("GameDisp") as GameDisp ;
					// Pushes the user, not the target, in a direction picked by the extra value: 3
					// goes up a row, 0 down a row, 1 left, and anything else right. It tries two
					// cells away first, then one.
					if(this.m_nExtraValue == 3) {
						poscheck = new Pos(from.m_clsPos.pX, from.m_clsPos.pY - 1 );
					}
					else if(this.m_nExtraValue == 0) {
						poscheck = new Pos(from.m_clsPos.pX, from.m_clsPos.pY + 1 );
					}
					else if(this.m_nExtraValue == 1) {
						poscheck = new Pos(from.m_clsPos.pX - 1, from.m_clsPos.pY );
					}
					else {
						poscheck = new Pos(from.m_clsPos.pX + 1, from.m_clsPos.pY );
					}
					checkPos = poscheck.Add( new Pos( from.m_clsPos.pX * -1, from.m_clsPos.pY * -1 ) ) ;
					for( num = 0; num < 2; num++ ) {
						poscheck = from.m_clsPos.Add( checkPos.pX * (2 - num), checkPos.pY * (2 - num) ) ;
						if(GameMain.m_AdvInf.m_NowMapData.m_MapData.Length - 1 < poscheck.pY) continue;
						if( GameMain.m_AdvInf.m_NowMapData.GetCellUnitData( poscheck ) != null || GameMain.m_AdvInf.m_NowMapData.GetCellData( poscheck ).m_CellNo != 0 ) {
							continue ;
						}
						from.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject( from.m_clsPos ), poscheck, -1, 3, true ) ;
						break ;
					}
				}
				else {
					GameMain.SetMessageLog( "しかし" + from.m_strName + "はその場で踏みとどまった" ) ;
				}
                break;

                  case SkillData.C_ECT_FIRE_FLOWER:	//火炎草
				  // The user takes ceil(20% of max HP) directly, without AtackCalc, so max HP 83
				  // costs 17. DeathProc runs if this leaves the user at 0 HP or below.
				  num = Mathf.CeilToInt( from.m_clsRealStatus.m_nMaxHp * 0.2f ) ;
				  from.m_clsRealStatus.m_nNowHp -= num ;
				  from.m_DamageArray.Add( num ) ;
				  GameMain.SetMessageLog( "火炎草が燃えて" + from.m_strName + "に" + num.ToString() + "のダメージ" ) ;
                    SetEffect(from);
                  from.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(from.m_clsPos), null, -1, UnitData.m_DamageFrame);
				  if( from.m_clsRealStatus.m_nNowHp <= 0 ) {
					from.DeathProc() ;
				  }
				  break ;

                  case SkillData.C_ECT_POISON_GAS:	//毒ガスを設置する
                  // Fills the 3x3 area around the user with poison through PoisonGas.
                  PoisonGas(from.m_clsPos);
                  SetEffect(from);
                  break;

                  case SkillData.C_ECT_EFFECT:	//特殊エフェクト
                  SetEffect(from);
                  break;

                  default: break;
			}
			break;

		case SkillData.C_TMG_EXECUTE_START :		//スキル実行開始時
			// These effects are spawned with fixed animation values on the user's unit object when
			// the skill starts. They ignore this skill's own effect fields.
			switch ( m_nEffectNo ) {
                    case SkillData.C_ECT_ATTACK_MAP:	//範囲魔法攻撃
				  obj = GameObject.Instantiate(Resources.Load("Prefab/EffectChip")) as GameObject ;
				  obj.transform.SetParent(GameMain.m_AdvInf.m_NowMapData.m_MapData[from.m_clsPos.pY][from.m_clsPos.pX].m_UnitObject.transform, false) ;
				  eff = obj.GetComponent<EffectObject>() ;
				  eff.m_ImageIndex = 15 ;
				  eff.m_AnimeNum = 5 ;
				  eff.m_ImageStart = 5 ;
				  eff.m_AnimeAdd = 1 ;
				  break ;

                  case SkillData.C_ECT_TUMUJIKAZE :	//つむじ風一閃
                  obj = GameObject.Instantiate(Resources.Load("Prefab/EffectChip")) as GameObject;
                  obj.transform.SetParent(GameMain.m_AdvInf.m_NowMapData.m_MapData[from.m_clsPos.pY][from.m_clsPos.pX].m_UnitObject.transform, false);
                  eff = obj.GetComponent<EffectObject>();
                  eff.m_ImageIndex = 1;
                  eff.m_AnimeNum = 10;
                  eff.m_ImageStart = 5;
                  eff.m_AnimeAdd = 1;
                  break;
			}


			break;

		case SkillData.C_TMG_FLYNG_HIT:	// 飛翔体ヒット時
			switch( m_nEffectNo ) {
                  // Uses the same three damage parts as the melee attack, but clamps the strength
                  // and attack-rate parts at 0. For skill 132 with type 71, the magic part drops
                  // to 20%. ShotBlock can cancel the whole hit.
                  case SkillData.C_ECT_FAR_ATTACK :	//単体遠距離攻撃
                  case SkillData.C_ECT_FIRE_ONE :	//一本火
                  rate = Mathf.CeilToInt( from.m_clsRealStatus.m_nInt * ( this.m_clsStatus.m_nInt / 100f ) );
                  rate = MagicDamageCommonCulc(rate, from, to, true);
                        if (this.m_nSkillIdSkill == 132 && from.m_clsRealStatus.CheckTypeList(71)) {
                            rate = Mathf.CeilToInt(rate * 0.2f);
                        }
                  num = Mathf.CeilToInt( from.m_clsRealStatus.m_nStr * ( this.m_clsStatus.m_nStr / 100f ) ) ;
                  if( num < 0 ) { num = 0 ; }
                  num_mv = Mathf.CeilToInt( 
                                ( from.m_clsRealStatus.m_nStr - to.m_clsRealStatus.m_nVit ) 
                                * ( this.m_clsStatus.m_nAtackRate / 100f ) ) ;
                  if( num_mv < 0 ) { num_mv = 0 ; }
                  failure = ShotBlock(to);
                  if (failure == true) { break; }
                  // A hit from a unit of div 2 on a target of div 0 with type 73 loses half its
                  // magic part, rounded up. Example: 15 becomes 15 − 8 = 7.
                  if(to.m_nUnitDiv == 0 && from.m_nUnitDiv == 2 && to.m_clsRealStatus.CheckTypeList(73)) {
                      rate -= Mathf.CeilToInt(rate * 0.5f);
                      if (rate < 0) { rate = 0; }
                  }
                  UnitData.AtackCalc( from, to, ( num_mv + num + rate ) ) ;
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  if (this.m_nEffectNo == C_ECT_FIRE_ONE) {
                      KomugiExprodProc(to, from);
                  }
                  break;

                  case SkillData.C_ECT_ZENINAGE:	//銭投げ
                  // Uses the gold amount stored by the skill-execute timing of this same instance,
                  // at one damage per 100 gold.
                  UnitData.AtackCalc(from, to, m_Money / 100);
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  break;

                  case SkillData.C_ECT_FAR_BUFF:	//単体遠距離バフ
				  // Here ShotBlock decides whether the buff lands at all, and the target receives
				  // no damage.
				  failure = ShotBlock(to);
				  if( failure == true ) { break ; }
				  to.SetBuff( this.m_strName , this.m_nBuffId, null, this.m_nTurnNum, this.m_nImageIndex );
                  SetEffect(to);
				  break ;

                  case SkillData.C_ECT_ITEM_USE_1 :	//矢を撃つ1
                  // Arrow damage comes from ArrowDamageCulc and may already include a negative
                  // result after the target's vitality is subtracted.
                  rate = ArrowDamageCulc(from, to);
                  UnitData.AtackCalc( from, to, rate ) ;
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  break;

                  case SkillData.C_ECT_DOUBLE_SHOT :	//二連射
                  case SkillData.C_ECT_ITEM_USE_2 :	//弾丸を撃つ
                  case C_ECT_QUICK_DRAW:	//早撃ち
                  rate = BulletDamageCulc(from, to);
                  UnitData.AtackCalc( from, to, rate ) ;
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  break;

                  case C_ECT_GATLING:	//ガトリング
                  rate = BulletDamageCulc(from, to);
                  // The bullet damage is multiplied by the stack count saved by the gatling
                  // skill-execute branch.
                  UnitData.AtackCalc(from, to, rate * m_BulletNum);
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  break;
                    
                  case C_ECT_RELEASE_CURSE:	//呪い浄化
                  // Subtracts the target's vitality from the damage stored when the curse was
                  // released.
                  num = m_CurseDamage - to.m_clsRealStatus.m_nVit;
                  UnitData.AtackCalc(from, to, num);
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  break;

                  case C_ECT_ELEMENT_ARROW:	//属性矢
                  rate = ArrowDamageCulc(from, to);
                  // Adds half the user's intelligence, rounded up, to the arrow damage, so Int 25
                  // adds 13.
                  rate += Mathf.CeilToInt(from.m_clsRealStatus.m_nInt * 0.5f);
                  UnitData.AtackCalc(from, to, rate);
                  SetEffect(to);
                  to.MotionSet(UnitData.C_MTN_DAMAGE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(to.m_clsPos), null, -1, UnitData.m_DamageFrame);
                  break;
			}
			break;
        
        default : break ;
        }

		// Holds 0 unless a branch set it.
		return ret ;
	}
	#endregion

	#region 当たり判定更新
    /// <summary>
    /// Takes a quarter of strength and a quarter of dexterity, each rounded up. It scales the total
    /// by the skill's arrow rate and then the user's arrow rate, and subtracts the target's
    /// vitality. Example: Str 40 and Dex 30 give 10 + 8 = 18, which becomes 27 at 150% and stays 27
    /// at 100%, and target Vit 10 leaves 17. The result can be negative.
    /// </summary>
    public int ArrowDamageCulc(UnitData from, UnitData to) {
        int nStrPart = Mathf.CeilToInt(from.m_clsRealStatus.m_nStr * 0.25f) ;
        int nDexPart = Mathf.CeilToInt(from.m_clsRealStatus.m_nDex * 0.25f) ;
        int iret = Mathf.CeilToInt((nDexPart + nStrPart) * ( this.m_clsStatus.m_nArrowRate / 100f )) ;
        iret = Mathf.CeilToInt( iret * ( from.m_clsRealStatus.m_nArrowRate / 100f ) ) ;
        return iret - to.m_clsRealStatus.m_nVit ;
	}
    /// <summary>
    /// Starts from 60% of dexterity, scales it by the skill's bullet rate and then the user's
    /// bullet rate, and subtracts the target's vitality. Example: Dex 50 gives 30, which becomes 60
    /// at 200% and 66 at 110%.
    /// </summary>
    public int BulletDamageCulc(UnitData from, UnitData to) {
        int inum = Mathf.CeilToInt(from.m_clsRealStatus.m_nDex * 0.6f) ;
        int iret =  Mathf.CeilToInt( inum * ( this.m_clsStatus.m_nBulletRate / 100f )) ;
        iret =  Mathf.CeilToInt( iret * ( from.m_clsRealStatus.m_nBulletRate / 100f ) ) ;
        return iret - to.m_clsRealStatus.m_nVit ;
	}
	/// <summary>
	/// Negative input becomes 0. Otherwise the value is scaled by the user's magic rate, and with
	/// the flag set the target's spirit/3 is subtracted. Integer division runs before CeilToInt, so
	/// Mnd 20 removes 6. Example: 40 at rate 120 gives 48, and after Mnd 20 it is 42.
	/// </summary>
	public static int MagicDamageCommonCulc(int intDamage, UnitData from, UnitData to, bool bMDefFlg) {
		//魔法計算処理共通
		int num ;
		if( intDamage < 0 ) { num = 0 ; } else {
			if( bMDefFlg ) {
                num = Mathf.CeilToInt(intDamage * (from.m_clsRealStatus.m_nMagicRate / 100f));
                num -= Mathf.CeilToInt(to.m_clsRealStatus.m_nMnd / 3);
			}
			else {
                num = Mathf.CeilToInt(intDamage * (from.m_clsRealStatus.m_nMagicRate / 100f));
			}
		}

		// A target with type 16 loses 3% per equip type 20 it carries, counting at least one.
		// Example: a count of 2 turns 42 into ceil(39.48) = 40.
		if( to.m_clsRealStatus.CheckTypeList( 16 ) ) {
			int ccnt = to.GetEquipeTypeNum( 20 ) ;
			if(ccnt==0)ccnt=1;
			num = Mathf.CeilToInt(num * ( 1.0f - 0.03f* ccnt ));
		}
        // A target of div 0 takes 5% less when the player has waiting card 5 in hand. The final
        // result is clamped to 0 or more.
        if(to.m_nUnitDiv == 0 && GameMain.m_PlayerData.ChecHandWaitCard(5)!=-1) {
            num = Mathf.CeilToInt(num * (1f - 0.05f));
        }

        if (num < 0) num = 0 ;
		return num ;
	}
	/// <summary>
	/// Only a target standing on the player's cell can block. Type 70 blocks without any cost.
	/// Otherwise, waiting card 1 in hand blocks and is moved to the graveyard. Returns true when
	/// the hit should be skipped.
	/// </summary>
	public bool ShotBlock(UnitData to) {
		bool bBlocked = false ;
        if (to.m_clsPos.Compare(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos)) {
            if (to.m_clsRealStatus.CheckTypeList(70)) {
                GameMain.SetMessageLog("村雨より出た水が攻撃を打ち消す");
                bBlocked = true;
            }
            if (bBlocked == false) {
                int nHandIndex = GameMain.m_PlayerData.ChecHandWaitCard(1);
                if (nHandIndex != -1) {
                    GameMain.SetMessageLog("撃ち落しが発動した");
                    GameMain.m_PlayerData.m_GraveyardArray.Add(GameMain.m_PlayerData.m_HandArray[nHandIndex]);
                    GameMain.m_PlayerData.m_HandArray.RemoveAt(nHandIndex);
                    bBlocked = true;
                }
            }
        }
        return bBlocked;
    }
	#endregion

	#region クラスメソッド

    /// <summary>
    /// 指定ユニットの位置にエフェクトを発生させる
    /// </summary>
    /// <param name="clsTo"></param>
    public void SetEffect(UnitData clsTo) {
        GameObject obj;
        EffectObject eff;

        // An m_nEffectAdd of 0 means no animation. The effect chip is parented to the unit object
        // of the cell the unit stands on, so it is placed with that object.
        if (m_nEffectAdd != 0) {
            obj = GameObject.Instantiate(Resources.Load("Prefab/EffectChip")) as GameObject;
            obj.transform.SetParent(GameMain.m_AdvInf.m_NowMapData.m_MapData[clsTo.m_clsPos.pY][clsTo.m_clsPos.pX].m_UnitObject.transform, false);
            eff = obj.GetComponent<EffectObject>();
            eff.m_ImageIndex = m_nEffectIndex;
            eff.m_AnimeNum = m_nEffectFrame;
            eff.m_ImageStart = m_nEffectStart;
            eff.m_AnimeAdd = m_nEffectAdd;
        }
    }
    public void SetEffect(Pos p) {
        GameObject obj;
        EffectObject eff;
        Vector2 pos;
        RectTransform prt;

        // Draws only on a cell that has a map chip and a cell number of 0. The chip's position is
        // shifted right and down by half the effect's size.
        if (GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MapChip[p.pY][p.pX] != null 
            && GameMain.m_AdvInf.m_NowMapData.GetCellData(p).m_CellNo == 0) {
            if (m_nEffectAdd != 0) {
                obj = GameObject.Instantiate(Resources.Load("Prefab/EffectChip")) as GameObject;
                obj.transform.SetParent(GameMain.m_GameDispObject.transform, false);
                pos = GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MapChip[p.pY][p.pX].GetComponent<RectTransform>().localPosition;
                prt = obj.GetComponent<RectTransform>();
                prt.localPosition = new Vector3(pos.x + prt.sizeDelta.x / 2, pos.y - prt.sizeDelta.y / 2);
                eff = obj.GetComponent<EffectObject>();
                eff.m_ImageIndex = m_nEffectIndex;
                eff.m_AnimeNum = m_nEffectFrame;
                eff.m_ImageStart = m_nEffectStart;
                eff.m_AnimeAdd = m_nEffectAdd;
            }
        }
    }
    public static void SetEffect(Pos p, int nIndex, int nFrame, int nAdd, int nStart) {
        GameObject obj;
        EffectObject eff;
        Vector2 pos;
        RectTransform prt;

        // Takes the animation values as arguments instead of from an instance. There is no zero
        // check on nAdd, so it always spawns when the cell test passes.
        if (GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MapChip[p.pY][p.pX] != null 
            && GameMain.m_AdvInf.m_NowMapData.GetCellData(p).m_CellNo == 0) {
            obj = GameObject.Instantiate(Resources.Load("Prefab/EffectChip")) as GameObject;
            obj.transform.SetParent(GameMain.m_GameDispObject.transform, false);
            pos = GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MapChip[p.pY][p.pX].GetComponent<RectTransform>().localPosition;
            prt = obj.GetComponent<RectTransform>();
            prt.localPosition = new Vector3(pos.x + prt.sizeDelta.x / 2, pos.y - prt.sizeDelta.y / 2);
            eff = obj.GetComponent<EffectObject>();
            eff.m_ImageIndex = nIndex;
            eff.m_AnimeNum = nFrame;
            eff.m_ImageStart = nStart;
            eff.m_AnimeAdd = nAdd;
        }
    }
    public static void SetEffect(GameObject go, int nIndex, int nFrame, int nAdd, int nStart) {
        GameObject obj;
        EffectObject eff;
        RectTransform prt;

        // Attaches the effect under any given object. A null object is skipped.
        if (go != null) {
            obj = GameObject.Instantiate(Resources.Load("Prefab/EffectChip")) as GameObject;
            obj.transform.SetParent(go.transform, false);
            prt = obj.GetComponent<RectTransform>();
            eff = obj.GetComponent<EffectObject>();
            eff.m_ImageIndex = nIndex;
            eff.m_AnimeNum = nFrame;
            eff.m_ImageStart = nStart;
            eff.m_AnimeAdd = nAdd;
        }
    }
    /// <summary>
    /// 任意タイミングで爆発させる
    /// </summary>
    /// <param name="clsPos"></param>
    /// <param name="nDamageType"></param>
    /// <param name="nDamage"></param>
    public static void ExprodProc(Pos clsPos, int nDamageType, int nDamage = 0) {
        // Applies the blast to the centre cell and its eight neighbours, one call each, so a unit
        // standing in the area is hit once per explosion.
        ExprodProc_Cell(clsPos.Add(0,0),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(-1,-1),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(-1,0),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(-1,1),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(0,-1),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(0,1),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(1,-1),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(1,0),nDamageType, nDamage);
        ExprodProc_Cell(clsPos.Add(1,1),nDamageType, nDamage);

        // Reuses the effect values of master skill 234 through a fresh clone, drawn at the centre
        // cell, and then plays the sound.
        SkillData.GetSkillFromMaster(234).SetEffect(clsPos);
        GameMain.PlaySe("explosion05");
    }
    /// <summary>
    /// 任意タイミングでの爆発処理のセル用
    /// </summary>
    /// <param name="clsPos"></param>
    /// <param name="nDamageType"></param>
    /// <param name="nDamage"></param>
    private static void ExprodProc_Cell(Pos clsPos, int nDamageType, int nDamage = 0) {
        int damage = 0;
        ItemData item;
        UnitData target;
        // Handles one cell of a blast. The cell's unit takes damage by type and dies at 0 HP or
        // below, and any item lying on the cell is burned.
        MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(clsPos);

        if (cell.m_UnitData != null) {
            target = cell.m_UnitData;
            switch (nDamageType) {
                case C_EXPLODE_MINE:
                    // Takes half the current HP with integer division, so the unit keeps at least
                    // 1. Examples: 9 loses 4, 2 loses 1, and 1 loses nothing. A unit already at 0
                    // or below takes 0.
                    if (target.m_clsRealStatus.m_nNowHp > 0) {
                        damage = target.m_clsRealStatus.m_nNowHp / 2;
                        if (target.m_clsRealStatus.m_nNowHp - damage <= 0) damage = target.m_clsRealStatus.m_nNowHp - 1;
                        target.m_clsRealStatus.m_nNowHp -= damage;
                    }
                    else { damage = 0; }
                    break;
                case C_EXPLODE_KOMUGI:
                case C_EXPLODE_DRUG:
                case C_EXPLODE_DOLL:
                    damage = nDamage;
                    target.m_clsRealStatus.m_nNowHp -= damage;
                    break;
            }
            GameMain.SetMessageLog(target.m_strName + "は" + damage + "のダメージを受けた");
            target.m_DamageArray.Add(damage);
            if (target.m_nUnitDiv == 0) {
                target.MotionSet(UnitData.C_MTN_DAMAGE, cell.m_UnitObject, null, -1, UnitData.m_DamageFrame, true);
            }
            else {
                target.MotionSet(UnitData.C_MTN_DAMAGE, cell.m_UnitObject, null, -1, UnitData.m_DamageFrame, true);
            }
            if (target.m_clsRealStatus.m_nNowHp <= 0) {
                target.DeathProc();
            }
        }
        // Finds the map item entry with the same position as the cell's item. It removes that
        // entry, clears the cell's item and destroys its object.
        if (cell.m_Item != null) {
            for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count; i++) {
                if (cell.m_Item.m_Pos.Compare(((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i]).m_Pos)) {
                    item = (ItemData)cell.m_Item.m_Value;
                    GameMain.SetMessageLog(item.GetName()+"は燃え尽き灰になった");
                    GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt(i);
                    cell.m_Item = null;
                    GameObject.Destroy(cell.m_ItemObject);
                    cell.m_ItemObject = null;
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fires only when the target's type 3 buff has the exact name checked here. The blast centres
    /// on the target and deals ceil(user Dex × 0.8), so Dex 25 deals 20. The first type 3 buff is
    /// then removed.
    /// </summary>
    private void KomugiExprodProc(UnitData target, UnitData ud) {
        BuffData bd = target.GetBuffData(3);
        if (bd != null && bd.m_strName == "小麦粉投げ") {
            GameMain.SetMessageLog("粉塵爆発が発生した！");
            ExprodProc(target.m_clsPos, C_EXPLODE_KOMUGI, Mathf.CeilToInt(ud.m_clsRealStatus.m_nDex * 0.8f));
            for (int i = 0; i < target.m_clsRealStatus.m_arrBuffer.Count; i++) {
                if (((BuffData)target.m_clsRealStatus.m_arrBuffer[i]).m_nDiv == 3) {
                    target.m_clsRealStatus.m_arrBuffer.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Covers the centre and its eight neighbours with poison. It uses the effect values of master
    /// skill 174 and the same sound as the explosion.
    /// </summary>
    public static void PoisonGas(Pos clsPos) {
        PoisonGas_Cell(clsPos.Add(0, 0));
        PoisonGas_Cell(clsPos.Add(-1, -1));
        PoisonGas_Cell(clsPos.Add(-1, 0));
        PoisonGas_Cell(clsPos.Add(-1, 1));
        PoisonGas_Cell(clsPos.Add(0, -1));
        PoisonGas_Cell(clsPos.Add(0, 1));
        PoisonGas_Cell(clsPos.Add(1, -1));
        PoisonGas_Cell(clsPos.Add(1, 0));
        PoisonGas_Cell(clsPos.Add(1, 1));

        SkillData.GetSkillFromMaster(174).SetEffect(clsPos);
        GameMain.PlaySe("explosion05");
    }
    private static void PoisonGas_Cell(Pos clsPos) {
        int damage = 0;
        UnitData target;
        MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(clsPos);

        if (cell.m_UnitData != null) {
            target = cell.m_UnitData;
            // Gives the unit on the cell a poison buff with count 3 and records a damage entry of
            // 0.
            target.SetBuff("毒ガス", BuffData.C_DIV_POISON, null, 3, 147);
            target.m_DamageArray.Add(damage);
        }
    }

    /// <summary>
    /// While the lock-on buff is active, its shot timing runs instead, no ammunition is spent, and
    /// the method returns 1. A use count of −1 removes the whole stack found by CheckBag. A
    /// positive count takes one use per shot and looks the stack up again each time, so a stack
    /// that ran out is removed. Otherwise the method returns 0.
    /// </summary>
    private int BulletUse(UnitData from, int nUseNum, int nItemId) {
        ItemData item;
        if (from.CheckBuff(BuffData.C_DIV_ROCKON)) {
            from.ExecuteBuff(BuffData.C_TMG_SHOT);
            return 1;
        }
        if (nUseNum == -1) {
            int iitemnum = GameMain.m_PlayerData.CheckBag(nItemId);
            GameMain.m_PlayerData.m_BagItemArray.RemoveAt(iitemnum);
        }
        for (int i = 0; i < nUseNum; i++) {
            int iitemnum = GameMain.m_PlayerData.CheckBag(nItemId);
            item = (ItemData)GameMain.m_PlayerData.m_BagItemArray[iitemnum];
            item.m_nUseCnt -= 1;
            if (item.m_nUseCnt <= 0) {
                GameMain.m_PlayerData.m_BagItemArray.RemoveAt(iitemnum);
            }
        }
        return 0;
    }

    #endregion

    /// <summary>
    /// スキルマスタから指定したスキルを抽出
    /// </summary>
    /// <param name="nSkillId"></param>
    /// <returns></returns>
    public static SkillData GetSkillFromMaster(int nSkillId) {
        SkillData skd = null;

        // Scans the whole master list and keeps a clone of the last match, or null when none is
        // found. Callers get a copy, so branches that overwrite effect fields do not change the
        // master.
        for (int i = 0; i < GameMain.m_SkillMaster.Count; i++) {
            SkillData temp = (SkillData)GameMain.m_SkillMaster[i];
            if (nSkillId == temp.m_nSkillIdSkill) {
                skd = temp.Clone();
            }
        }
        return skd;
    }

    /// <summary>
    /// Skill_Idによるソートのための比較クラス
    /// </summary>
    public class SkillIdComp : IComparer {
        public SkillIdComp() {
        }
        /// <summary>
        /// 比較子
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public int Compare(object obj1, object obj2) {
            // Casting throws an InvalidCastException if either object is not a SkillData.
            // Otherwise the records are ordered by skill id, ascending.
            SkillData comp1 = (SkillData)obj1;
            SkillData comp2 = (SkillData)obj2;
            int iret = 0;

            iret = Comparer.Default.Compare(comp1.m_nSkillIdSkill, comp2.m_nSkillIdSkill);
            if (iret != 0) { return iret; }

            return 0;
        }
    }
}
