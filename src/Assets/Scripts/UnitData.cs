/*
 * Holds one grid unit's identity, cell, facing, base and computed stats, equipment, skills, buffs
 * and per-frame animation state, and carries out both its stat recomputation and its animated turn
 * actions. SetRealStatus rebuilds m_clsRealStatus from m_clsBaseStatus by stacking hand cards,
 * equipment, buffs, passive skills and job stats in a fixed order, then clamps the results.
 * MotionSet records an action and updates the map cells at once; Motion is then called once per
 * frame and hands off to Move, Attack, Damage, SkillFront or SkillNonTarget until it returns
 * false. Attacks call AtackCalc, which lowers the target's HP and queues numbers that the target's
 * Damage motion shows, and Damage calls DeathProc when HP has reached zero. The level, experience,
 * buff, item and equipment helpers read and write the shared GameMain state: the player data, the
 * current map, the skill master and the random source.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/**
 *  ユニット情報
 */
[Serializable]
public class UnitData {
    // 番号定義群
    public const int C_UNT_PLAYER = 0;
    /// <summary>
    /// Together with C_UNT_PLAYER these are the values of m_nUnitDiv. SetRealStatus, Move, Attack,
    /// AtackCalc and DeathProc branch on them, and DeathProc sends any value other than enemy or
    /// player down its friend branch.
    /// </summary>
    public const int C_UNT_ENEMY = 1;
    public const int C_UNT_FRIEND = 2;

    // 方向関連
    public const int C_DIR_DOWN = 0;    // ↓
    /// <summary>
    /// Values of m_nDirection. GetDirection only ever produces the four cardinal codes, and
    /// GetForwordPos and GetBackPos offset only for those four.
    /// </summary>
    public const int C_DIR_LEFT = 1;    // ←
    public const int C_DIR_RIGHT = 2;   // →
    public const int C_DIR_UP = 3;      // ↑
    /// <summary>
    /// For any code other than the four cardinal ones, the diagonal codes included, GetForwordPos
    /// and GetBackPos return the unit's own cell.
    /// </summary>
    public const int C_DIR_DL = 4;      // ↙
    public const int C_DIR_DR = 5;      // ↘
    public const int C_DIR_UL = 6;      // ↖
    public const int C_DIR_UR = 7;      // ↗
    /// <summary>
    /// These aliases hold the same numbers as the C_DIR_ cardinal constants, so either name can be
    /// compared with m_nDirection.
    /// </summary>
    public const int C_DOWN = C_DIR_DOWN;   // ↓ (向き変更用の別名)
    public const int C_LEFT = C_DIR_LEFT;   // ←
    public const int C_RIGHT = C_DIR_RIGHT; // →
    public const int C_UP = C_DIR_UP;       // ↑
    
    // 装備
    public const int C_EQP_RIGHT = 0;     // 右手
    /// <summary>
    /// Indices into the seven-entry m_arrEquipe. ItemEquipe puts hand items in 0–1, head, body and
    /// foot items in 2–4 and accessories in 5–6. Attack's acid handling treats indices up to
    /// C_EQP_LEFT as the weapon hands and indices from C_EQP_HED on as armour.
    /// </summary>
    public const int C_EQP_LEFT = 1;      // 左手
    public const int C_EQP_HED = 2;       // 頭
    public const int C_EQP_BODY = 3;      // 体
    public const int C_EQP_FOOT = 4;      // 足
    public const int C_EQP_ACS1 = 5;      // 装飾品1
    public const int C_EQP_ACS2 = 6;      // 装飾品2

    // アクションカウンター
    static public int C_FRM_MOVE_HIGH = 3;

    // モーション
    public const int C_MTN_NON = 0;      // なし
    /// <summary>
    /// Values of m_MotionDiv. Motion dispatches only move, attack, damage and the two skill kinds,
    /// so for C_MTN_NON and C_MTN_WIND it does nothing and returns false.
    /// </summary>
    public const int C_MTN_MOVE = 1;     // 移動
    public const int C_MTN_ATTACK = 2;   // 攻撃
    public const int C_MTN_DAMAGE = 3;   // 被弾
    public const int C_MTN_FRONT_SKILL = 4; // 前方指定スキル
    public const int C_MTN_NONTARGET_SKILL = 5; // ターゲットなしスキル
    public const int C_MTN_WIND = 6;     // 状態異常

    // モーション
    public static int m_MoveFrame = 6;              // 移動モーションフレーム数
    /// <summary>
    /// These frame counts are static and mutable, so one value is shared by every unit. Attack
    /// passes m_DamageFrame as the frame count of the target's damage motion and of the damage
    /// motion it reserves after a knock-back.
    /// </summary>
    public static int m_AtackFrame = 6;             // 攻撃モーションフレーム数
    public static int m_DamageFrame = 6;            // 被弾モーションフレーム数
    public static int m_FlyingFrame = 2;            // 飛行物モーションフレーム数
    /// <summary>
    /// Named frame-count constants kept beside the mutable statics above; the methods in this class
    /// animate from whatever count MotionSet received.
    /// </summary>
    public const int C_FRM_MOVE_DEFF = 6;           // 移動モーションフレーム数
    public const int C_FRM_MOVE_LOW = C_FRM_MOVE_DEFF;  // 移動モーションフレーム数(通常速度)
    public const int C_FRM_ATTACK_DEFF = 6;         // 攻撃モーションフレーム数
    public const int C_FRM_ATTACK_HIGH = 4;         // 攻撃モーションフレーム数
    public const int C_FRM_DAMAGE_DEFF = 6;         // 被弾モーションフレーム数
    public const int C_FRM_DAMAGE_HIGH = 6;         // 被弾モーションフレーム数
    public const int C_FRM_FLYING_DEFF = 2;         // 飛行物モーションフレーム数
    public const int C_FRM_FLYING_HIGH = 2;      // 飛行物モーションフレーム数

    /// <summary>
    /// Compared with entries of the player's monster record in DeathProc and passed to the legend
    /// collection, so it identifies the unit kind rather than the single instance.
    /// </summary>
    public int                  m_nUnitId;          // ユニットID
    public int                  m_nUnitDiv;         // ユニット区分
    public string               m_strName;          // 名称
    /// <summary>
    /// Grid cell of the unit. The map is indexed as m_MapData[pY][pX] with it. MotionSet moves it
    /// to the destination at the start of a move, before the animation runs.
    /// </summary>
    public Pos                  m_clsPos;           // 座標
    /// <summary>
    /// Set by MotionSet from the motion's start and end cells. GetForwordPos, GetBackPos and the
    /// knock-back in Attack read it.
    /// </summary>
    public int                  m_nDirection;       // 向き
    /// <summary>
    /// Long-lived stats: level, experience, gold and the rolled growth. SetRealStatus starts from a
    /// copy of these on every call.
    /// </summary>
    public Status               m_clsBaseStatus;    // 初期ステータス
    /// <summary>
    /// Derived stats rebuilt by SetRealStatus. Only the current HP, the current stamina and the
    /// buffer list survive a rebuild; every other field is recomputed from the base.
    /// </summary>
    public Status               m_clsRealStatus;    // 現在ステータス
    public Job                  m_clsJob;           // ジョブ
    /// <summary>
    /// Seven slots indexed by the C_EQP_ constants; null means the slot is empty, and every loop
    /// over it skips nulls.
    /// </summary>
    public ItemData[]           m_arrEquipe;        // 装備
    /// <summary>
    /// Holds boxed int skill numbers. SetRealStatus looks each one up with
    /// SkillData.GetSkillFromMaster, and for friends it replaces the whole list from the FriendData
    /// skill list.
    /// </summary>
    public ArrayList            m_arrSkillNo;       // スキル配列
    public int                  m_nImageIndex;      // 画像インデックス
    public int                  m_AnimIndex;        // アニメーション種類
    /// <summary>
    /// Sprites are excluded from serialization. The constructor allocates 12 empty entries and
    /// Clone copies the array reference by reference, so clones share sprite objects.
    /// </summary>
    [NonSerialized]
    public Sprite[]             m_sprImage;         // スプライト配列

    //　モーション
    public int                  m_MotionDiv;        // モーション種別
    /// <summary>
    /// Counts down from m_MotionNum. Each motion method animates while it is above 1 and finishes
    /// the action on the frame where it is 1 or less.
    /// </summary>
    public int                  m_MotionFrame;      // 描画フレーム数
    /// <summary>
    /// For moves this is the cell the unit left. For attacks, skills and damage it is the unit's
    /// own cell, and the animated object is fetched from that cell.
    /// </summary>
    public Pos                  m_MotionDep;        // 移動開始地点
    /// <summary>
    /// Target cell of the motion. It is null for damage motions, which is why MotionSet skips the
    /// direction update for them.
    /// </summary>
    public Pos                  m_MotionDst;        // 移動終了地点
    /// <summary>
    /// Total frame count of the current swing or step. Per-frame offsets are divided by it, and
    /// loops restart by copying it back into m_MotionFrame.
    /// </summary>
    public int                  m_MotionNum;        // 描画フレーム数（基本値）
    /// <summary>
    /// The reserve fields are written only when MotionSet receives nReserveFlg true; the active
    /// motion fields are left untouched in that case.
    /// </summary>
    public int                  m_MotionReserve;    // モーション予約
    public Pos                  m_MotionRsvDst;     // 移動終了地点（予約）
    public int                  m_MotionRsvFrm;     // 描画フレーム数（基本値）（予約）
    /// <summary>
    /// Screen offset of grid cell (0,0) for this unit's object, derived in MotionSet so that
    /// InitPos plus 50 px per column and minus 65 px per row gives the exact cell position.
    /// Example: local position (260,-130) at cell (5,2) gives InitPosX 260-250=10 and InitPosY
    /// -130+130=0.
    /// </summary>
    public float                m_InitPosX;         // 初期X座標
    public float                m_InitPosY;         // 初期Y座標
    /// <summary>
    /// The image colour captured when an active motion starts. Damage restores it at the end of the
    /// blink, with alpha forced to 1.
    /// </summary>
    public float                m_InitColorR;       // 初期赤
    public float                m_InitColorG;       // 初期緑
    public float                m_InitColorB;       // 初期青
    public float                m_InitColorA;       // 初期A
    /// <summary>
    /// Queue of damage numbers for the next Damage motion. AtackCalc appends 0 for misses and
    /// blocks and the final amount for hits; Damage displays the whole queue on its first frame and
    /// replaces the list when it finishes.
    /// </summary>
    public ArrayList            m_DamageArray;      // ダメージ配列
    /// <summary>
    /// Set by MotionSet when the target cell held a unit at that moment. Attack and SkillFront
    /// resolve a hit only while it is true and clear it after the hit; a loop sets it again.
    /// </summary>
    public bool                 m_AtkExtFlg;        // 攻撃処理フラグ
    /// <summary>
    /// Index into GameMain.m_SkillMaster that Motion uses each frame. ChainSkillProc can replace it
    /// in the middle of a chain, so the next swing runs a different skill.
    /// </summary>
    public int                  m_SkillId;          // 使用スキル
    /// <summary>
    /// m_LoopCnt counts the repeats already done and m_LoopNum is the number of extra repeats
    /// allowed. Attack and SkillFront restart the swing while the count is below the limit.
    /// </summary>
    public int                  m_LoopCnt;          // ループカウント数
    public int                  m_LoopNum;          // ループ回数
    public int                  m_RsvSkillId;          // 使用スキル（予約）
    public int                  m_Hate;             // 標的優先度

    // 共通クラス初期処理
    public UnitData() {
        m_nUnitId = 0;
        m_nUnitDiv = 0;
        m_strName = string.Empty;
        m_clsBaseStatus = new Status();
        m_clsRealStatus = new Status();
        // Both stat blocks start with 100 of 100 stamina; the real copy is overwritten by the
        // first SetRealStatus, but its stamina carries over.
        m_clsBaseStatus.m_nNowStamina = 100;
        m_clsBaseStatus.m_nMaxStamina = 100;
        m_clsRealStatus.m_nNowStamina = 100;
        m_clsRealStatus.m_nMaxStamina = 100;
        m_clsJob = new Job();
        // Seven slots, matching the C_EQP_ indices 0 to 6.
        m_arrEquipe = new ItemData[7]; // 装備反映箇所
        m_arrSkillNo = new ArrayList();
        m_sprImage = new Sprite[12];
        m_DamageArray = new ArrayList();
    }

    /// <summary>
    /// 複製
    /// </summary>
    /// <returns></returns>
    public UnitData Clone() {
        // Builds a new unit that copies identity, both stat blocks, job, equipment, image index,
        // skill list and sprites. Everything else, including m_clsPos, m_nDirection, m_AnimIndex,
        // buffs outside Status.Clone and all motion fields, keeps the constructor's values.
        UnitData data = new UnitData();

        data.m_nUnitId = m_nUnitId;
        data.m_nUnitDiv = m_nUnitDiv;
        data.m_strName = m_strName;
        data.m_clsBaseStatus = m_clsBaseStatus.Clone();
        data.m_clsRealStatus = m_clsRealStatus.Clone();
        // The job is recreated from its id through Job.JobCreate rather than taken over from this
        // unit's Job object.
        data.m_clsJob = Job.JobCreate(m_clsJob.m_nJobId);
        // Array.Clone is shallow, so both units point at the same ItemData objects while keeping
        // separate slot arrays.
        data.m_arrEquipe = (ItemData[])m_arrEquipe.Clone();
        data.m_nImageIndex = m_nImageIndex;

        // Skill numbers are copied one by one into the clone's own list, so later changes to
        // either list do not affect the other.
        for (int i = 0; i < m_arrSkillNo.Count; i++) {
            data.m_arrSkillNo.Add(m_arrSkillNo[i]);
        }

        data.m_sprImage = (Sprite[])m_sprImage.Clone();

        return data;
    }

    /// <summary>
    /// ステータス調整
    /// </summary>
    public void SetRealStatus() {
        // ベースステータスをコピー
        Status tmpState = m_clsBaseStatus.Clone();
        // Only current HP, current stamina and the buffer list come from the previous real status.
        // Every other field restarts from the base values, so the layers below are applied afresh
        // on each call and do not pile up across calls.
        tmpState.m_nNowHp = m_clsRealStatus.m_nNowHp;
        tmpState.m_nNowStamina = m_clsRealStatus.m_nNowStamina;
        tmpState.m_arrBuffer = m_clsRealStatus.m_arrBuffer;

        // From here on every layer adds to or multiplies this fresh object. The order of the
        // blocks below decides which bonuses a multiplier also scales.
        m_clsRealStatus = tmpState;

        // 種別ごとの処理
        if (m_nUnitDiv == C_UNT_PLAYER) {   // プレイヤー
            // 手札所持量
            GameMain.m_PlayerData.m_BagItemMax = PlayerData.C_BAG_DEFAULT_MAX;
            // デッキ量
            GameMain.m_PlayerData.m_DeckMax = PlayerData.C_DECK_DEFAULT_MAX;
            // 初期値
            GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nWalkStamina = 10;
            // These writes go through GameMain.m_PlayerData.m_PlayerUnit. When this unit is that
            // player unit, they land on the fresh status assigned above, resetting walk stamina to
            // 10, regeneration to 1 and the type list to empty before any layer adds to them.
            GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nRegene = 1;
            GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_arrTypeList = new ArrayList();

            // 手札持ち状況反映
            for (int i = 0; i < GameMain.m_PlayerData.m_HandArray.Count; i++) {
                // Hand entries are boxed card ids. A passive card whose extra value is 0 adds its
                // status block directly to the real status.
                CardData cd = CardData.GetFromMaster((int)GameMain.m_PlayerData.m_HandArray[i]);

                if (cd != null && cd.m_nCardType == CardData.C_TYPE_PASSIVE && cd.m_nExtraValue == 0) {
                    m_clsRealStatus.AddData(cd.m_clsStatus);
                }

                // Ids with no master card are removed from the hand, and i is stepped back so the
                // element that moved into index i is not skipped. Example: hand [3,99,7] with 99
                // unknown removes index 1, i goes back to 0, and the next pass reads 7 at index 1.
                if (cd == null) {
                    GameMain.m_PlayerData.m_HandArray.RemoveAt(i);
                    i--;
                }
            }
        }
        else if (m_nUnitDiv == C_UNT_FRIEND) { // 味方

            // The friend's experience and job-experience rates depend on the player's job id: +50
            // for 5, +75 for 20 and +100 for 37. Only one of these branches applies.
            if (GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobId == 5) {
                m_clsRealStatus.m_nGetExpRate += 50;
                m_clsRealStatus.m_nGetJobExpRate += 50;
            }
            else if (GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobId == 20) {
                m_clsRealStatus.m_nGetExpRate += 75;
                m_clsRealStatus.m_nGetJobExpRate += 75;
            }
            else if (GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobId == 37) {
                m_clsRealStatus.m_nGetExpRate += 100;
                m_clsRealStatus.m_nGetJobExpRate += 100;
            }

            // This bonus stacks with the job bonus above; for example, job 20 plus this type adds
            // 125 to both rates.
            if (GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(Status.C_TYP_PET_EXP_UP)) {
                m_clsRealStatus.m_nGetExpRate += 50;
                m_clsRealStatus.m_nGetJobExpRate += 50;
            }

            // The friend's FriendData entry is found by position, so this block only takes effect
            // when an adventure is active and the unit's position matches an entry.
            if (GameMain.m_AdvInf != null) {

                FriendData fData = null;

                for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; i++) {
                    // The first FriendData whose unit stands on the same cell is taken. A null
                    // m_clsPos never matches.
                    if (m_clsPos != null && m_clsPos.Compare(((FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[i]).m_FriendUnit.m_clsPos)) {
                        fData = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[i];
                        break;
                    }
                }

                // For friends that gain experience, the skill list is rebuilt: one skill per five
                // levels, in list order, capped by the list length. Example: level 12 gives 12/5 =
                // 2, so the first two skills. The level read here is still the base value copied
                // above.
                if (fData != null && fData.m_ExpAddFlg == 1) {
                    m_arrSkillNo = new ArrayList();

                    // The loop stops at whichever limit comes first, so a friend below level 5
                    // ends with an empty skill list.
                    for (int i = 0; i < m_clsRealStatus.m_nLevel / 5 && i < fData.m_SkillNo.Count; i++) {
                        m_arrSkillNo.Add(fData.m_SkillNo[i]);
                    }
                }
            }
        }


        // 装備反映
        for (int i = 0; i < m_arrEquipe.Length; i++) {
            // Equipment layer: each filled slot adds its item's stats, runs its item effect if it
            // has one, then runs the item's slot types in modes 0 and 7.
            if (m_arrEquipe[i] != null) {

                // 装備のみ
                m_clsRealStatus.AddData(m_arrEquipe[i].m_clsRealStatus);

                // An effect index of -1 means the item has no item effect to run.
                if (m_arrEquipe[i].m_nEffectIndex!= -1) {
                    ItemEffect.EffectExecute(m_arrEquipe[i], this, 2); //ステータス変更
                }

                m_arrEquipe[i].ExecuteEquipeTypeArray(this, 0); // ステータス反映
                m_arrEquipe[i].ExecuteEquipeTypeArray(this, 7); // ステータス倍率反映
            }
        }

        // バフ反映(ステータス補正その1)
        for (int i = 0; i < m_clsRealStatus.m_arrBuffer.Count; i++) {
            // First buff pass: for each buff, every connected unit's current real status is cloned
            // and multiplied by the buff's status, and only pet-connect buffs add the result. It
            // reads the connected units' status as it stands, so the result depends on whether
            // they were recomputed before this unit.
            Status tmpStat = new Status();

            BuffData bd = (BuffData)m_clsRealStatus.m_arrBuffer[i];
            for (int j = 0; j < bd.m_ConnectUnitArray.Count; j++) {
                tmpStat = ((UnitData)(bd.m_ConnectUnitArray[j])).m_clsRealStatus.Clone();
                tmpStat.MultipliedData(bd.m_clsStatus);
                // HP and stamina of the scaled copy are zeroed so that adding it changes no HP or
                // stamina totals; the stamina rate is set to 100 instead of the copied value.
                tmpStat.m_nNowHp = 0;
                tmpStat.m_nMaxHp = 0;
                tmpStat.m_nNowStamina = 0;
                tmpStat.m_nMaxStamina = 0;
                tmpStat.m_nStaminaRate = 100;

                if (bd.m_nDiv == BuffData.C_DIV_PET_CONNECT) {
                    m_clsRealStatus.AddData(tmpStat);
                }
            }
        }

        // スキル効果（前処理で可能なもの）
        for (int i = 0; i < m_arrSkillNo.Count; i++) {
            // The four passive-skill passes in this method run at C_TMG_STATUS_EQUIPE,
            // C_TMG_STATUS_1, C_TMG_STATUS_2 and C_TMG_STATUS_LAST, in that order, interleaved
            // with the buff passes. Skill numbers are unboxed with an int cast.
            SkillData skill = SkillData.GetSkillFromMaster((int)m_arrSkillNo[i]);
            // Only passive skills run during a recomputation. The timing argument lets
            // ExecuteSkill pick which of its effects belong to this stage.
            if (skill.m_nSkillDiv == SkillData.C_SKILL_KIND_PSV) {
                skill.ExecuteSkill(SkillData.C_TMG_STATUS_EQUIPE, this, null);
            }
        }

        // 共通パラメータ
        m_clsRealStatus.AddData(m_clsJob.m_clsIniStatus);

        // バフ反映(ステータス補正その2)
        for (int i = 0; i < m_clsRealStatus.m_arrBuffer.Count; i++) {
            // Additive buffs (down and up) are applied after the job's stats, so they add flat
            // amounts that the multiplier pass below also scales.
            BuffData bd = (BuffData)m_clsRealStatus.m_arrBuffer[i];
            if (bd.m_nDiv == BuffData.C_DIV_DOWNTURN_ADD || bd.m_nDiv == BuffData.C_DIV_UPTURN_ADD) {
                m_clsRealStatus.AddData(bd.m_clsStatus);
            }
        }

        // スキル効果（ステータス固定加算系処理）
        for (int i = 0; i < m_arrSkillNo.Count; i++) {
            // Fixed-add passive skills run after the additive buffs and before any multiplier.
            SkillData skill = SkillData.GetSkillFromMaster((int)m_arrSkillNo[i]);
            if (skill.m_nSkillDiv == SkillData.C_SKILL_KIND_PSV) {
                skill.ExecuteSkill(SkillData.C_TMG_STATUS_1, this, null);
            }
        }

        // 装備反映(常時ステータス加算以外)
        for (int i = 0; i < m_arrEquipe.Length; i++) {
            // Equipment's final mode 6 runs only for items that carry an item effect, after all
            // additive layers.
            if (m_arrEquipe[i] != null && m_arrEquipe[i].m_nEffectIndex != -1) {

                m_arrEquipe[i].ExecuteEquipeTypeArray(this, 6); // ステータス反映最終
            }
        }

        // バフ反映(ステータス補正その3)
        for (int i = 0; i < m_clsRealStatus.m_arrBuffer.Count; i++) {
            // Multiplier buffs, including the two named sword buffs, are applied after every
            // additive layer, so they scale equipment, job and additive buff bonuses as well.
            BuffData bd = (BuffData)m_clsRealStatus.m_arrBuffer[i];
            if (bd.m_nDiv == BuffData.C_DIV_DOWNTURN_MLP || bd.m_nDiv == BuffData.C_DIV_UPTURN_MLP || bd.m_nDiv == BuffData.C_DIV_DAINSLEIF || bd.m_nDiv == BuffData.C_DIV_TYRFING) {
                m_clsRealStatus.MultipliedData(bd.m_clsStatus);
            }
        }

        // スキル効果（ステータス個別倍率処理処理）
        for (int i = 0; i < m_arrSkillNo.Count; i++) {
            // Per-stat multiplier skills run after the buff multipliers.
            SkillData skill = SkillData.GetSkillFromMaster((int)m_arrSkillNo[i]);
            if (skill.m_nSkillDiv == SkillData.C_SKILL_KIND_PSV) {
                skill.ExecuteSkill(SkillData.C_TMG_STATUS_2, this, null);
            }
        }

        //  混乱：ステータスの上昇幅変更
        if (m_clsRealStatus.CheckTypeList(30)) {
            // While type 30 is in the type list, Int and Mnd are raised by 10% and rounded up; for
            // example, Int 25 becomes 27.5 and then 28.
            m_clsRealStatus.m_nInt = Mathf.CeilToInt(m_clsRealStatus.m_nInt * 1.1f);
            m_clsRealStatus.m_nMnd = Mathf.CeilToInt(m_clsRealStatus.m_nMnd * 1.1f);
        }

        // スキル効果（ステータス倍率処理処理）
        for (int i = 0; i < m_arrSkillNo.Count; i++) {
            // Final multiplier skills run last among the skill passes, after the type-30
            // adjustment.
            SkillData skill = SkillData.GetSkillFromMaster((int)m_arrSkillNo[i]);
            if (skill.m_nSkillDiv == SkillData.C_SKILL_KIND_PSV) {
                skill.ExecuteSkill(SkillData.C_TMG_STATUS_LAST, this, null);
            }
        }

        // プレイヤー限定処理
        if (m_nUnitDiv == C_UNT_PLAYER) {

            // 移動スタミナ再設定
            m_clsRealStatus.m_nWalkStamina = m_clsRealStatus.m_nWalkStamina + (m_clsRealStatus.m_nAgi / 10);

            // 移動スタミナ軽減
            if (GameMain.m_PlayerData.ChecHandWaitCard(6) != -1) {
                // A waiting hand card with id 6 adds one more to walk stamina. The first step of
                // this block added Agi/10, for example 2 for Agi 25.
                m_clsRealStatus.m_nWalkStamina += 1;
            }

            // Each slot of each equipped item contributes its mode-3 value. Half of the total,
            // rounded up, is taken off walk stamina. Example: 10 + 2 + 1 = 13, and val 5 removes
            // ceil(2.5) = 3, leaving 10.
            int val = 0;
            for (int i = 0; i < m_arrEquipe.Length; i++) {
                if (m_arrEquipe[i] != null) {
                    for (int j = 0; j < m_arrEquipe[i].m_arrSlot.Count; j++) {

                        val += ((EquipeTypeData)m_arrEquipe[i].m_arrSlot[j]).ExecuteEquipeType(this, 3);
                    }
                }
            }
            m_clsRealStatus.m_nWalkStamina = m_clsRealStatus.m_nWalkStamina - Mathf.CeilToInt(val / 2f);

            // Walk stamina never drops below 1, however large the equipment deduction is.
            if (m_clsRealStatus.m_nWalkStamina < 1) {
                m_clsRealStatus.m_nWalkStamina = 1;
            }

            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_TRAP_AVOID)) {
                // Trap rate rises by 15 for each equipped slot of type 66, counting at least one.
                // Example: two such slots give +30, and none gives +15.
                int num = GetEquipeTypeNum(66);
                if (num == 0)
                    num = 1;
                m_clsRealStatus.m_nTrapRate += 15 * num;
            }
        }

        // 整合性考慮
        if (m_clsRealStatus.m_nStr < 0)
            m_clsRealStatus.m_nStr = 0;

        // Each primary stat is floored at 0 after all the layers, since subtractive buffs and the
        // Str-lowering buff can drive it negative.
        if (m_clsRealStatus.m_nVit < 0)
            m_clsRealStatus.m_nVit = 0;

        if (m_clsRealStatus.m_nDex < 0)
            m_clsRealStatus.m_nDex = 0;

        if (m_clsRealStatus.m_nAgi < 0)
            m_clsRealStatus.m_nAgi = 0;

        if (m_clsRealStatus.m_nInt < 0)
            m_clsRealStatus.m_nInt = 0;

        if (m_clsRealStatus.m_nMnd < 0)
            m_clsRealStatus.m_nMnd = 0;

        if (m_clsRealStatus.m_nLuc < 0)
            m_clsRealStatus.m_nLuc = 0;

        // Current HP is capped at the new maximum but never raised here, so losing max HP can cut
        // current HP while gaining max HP leaves it as it was. HP is not floored here.
        if (m_clsRealStatus.m_nMaxHp < m_clsRealStatus.m_nNowHp)
            m_clsRealStatus.m_nNowHp = m_clsRealStatus.m_nMaxHp;

        // Current stamina is kept within 0 and the recomputed maximum.
        if (m_clsRealStatus.m_nMaxStamina < m_clsRealStatus.m_nNowStamina)
            m_clsRealStatus.m_nNowStamina = m_clsRealStatus.m_nMaxStamina;

        if (m_clsRealStatus.m_nNowStamina < 0)
            m_clsRealStatus.m_nNowStamina = 0;
    }

    /// <summary>
    /// プレイヤーステータス初期化
    /// </summary>
    public void PlayerStatusInit() {
        // Resets the base stats to the level-1 values, recomputes, fills HP and stamina, then
        // clears buffs and motion state.
        m_clsBaseStatus.m_nLevel = 1;
        m_clsBaseStatus.m_nNowHp = 15;
        m_clsBaseStatus.m_nMaxHp = 15;
        m_clsBaseStatus.m_nNowStamina = 100;
        m_clsBaseStatus.m_nMaxStamina = 100;
        m_clsBaseStatus.m_nStr = 3;
        m_clsBaseStatus.m_nVit = 2;
        m_clsBaseStatus.m_nAgi = 2;
        m_clsBaseStatus.m_nDex = 2;
        m_clsBaseStatus.m_nInt = 2;
        m_clsBaseStatus.m_nMnd = 2;
        m_clsBaseStatus.m_nLuc = 2;
        m_clsBaseStatus.m_lExp = 0;
        m_clsBaseStatus.m_nGetExpRate = 0;
        m_clsBaseStatus.m_nGetJobExpRate = 0;

        // The recomputation has to come before the HP and stamina fill so that the maximums
        // include job, equipment and hand-card bonuses.
        SetRealStatus();

        m_clsRealStatus.m_nNowHp = m_clsRealStatus.m_nMaxHp;
        m_clsRealStatus.m_nNowStamina = m_clsRealStatus.m_nMaxStamina;
        // The buff list is cleared only after the recomputation, so buffs present before the call
        // still shaped the stats just computed, until the next SetRealStatus.
        m_clsRealStatus.m_arrBuffer = new ArrayList();
        m_MotionDep = null;
        m_MotionDst = null;
        m_MotionNum = 0;
        m_MotionFrame = 0;
        m_MotionDiv = 0;

        // These job-experience bonuses go on the base status after the recomputation, so they
        // reach m_clsRealStatus only on the next SetRealStatus. Each bonus is +50, for +100 at
        // most.
        int exp0 = GameMain.m_PlayerData.m_JobExpUp0;
        if (exp0 > 0) m_clsBaseStatus.m_nGetJobExpRate += 50;

        int exp1 = GameMain.m_PlayerData.m_JobExpUp1;
        if (exp1 > 0) m_clsBaseStatus.m_nGetJobExpRate += 50;
    }

    /// <summary>
    /// モーション処理受付
    /// </summary>
    /// <returns></returns>
    public bool Motion() {
        // Called once per frame. A true result means the motion still has frames to run; false
        // means it ended this frame or there was nothing to dispatch.
        bool result = false;

        switch (m_MotionDiv) {
            case C_MTN_MOVE:
                result = Move(); break;
            case C_MTN_ATTACK:
                result = Attack(); break;
            case C_MTN_DAMAGE:
                result = Damage(); break;
            case C_MTN_NONTARGET_SKILL:
                // Both skill motions look the skill up through m_SkillId each frame, so a change
                // ChainSkillProc makes during one swing takes effect on the next.
                result = SkillNonTarget((SkillData)GameMain.m_SkillMaster[m_SkillId]); break;
            case C_MTN_FRONT_SKILL:
                result = SkillFront((SkillData)GameMain.m_SkillMaster[m_SkillId]); break;

        }

        return result;
    }

    /// <summary>
    /// モーション設定
    /// </summary>
    /// <param name="nMotinDiv">モーション種別</param>
    /// <param name="obj">対象オブジェクト</param>
    public void MotionSet(int nMotionDiv, GameObject obj, Pos destination, int skilId, int frame, bool nReserveFlg = false) {

        // Reserve branch: the request is stored for later, and the active motion, cells and object
        // position are not touched.
        if (nReserveFlg) {
            m_MotionReserve = nMotionDiv;         // モーション種別
            m_MotionRsvDst = destination;         // 移動終了地点
            m_MotionRsvFrm = frame;               // モーション枚数
            m_RsvSkillId = skilId;                // 使用スキルID
        }
        else {
            m_MotionDiv = nMotionDiv;         // モーション種別
            // The start point is the same Pos object as m_clsPos at this moment; for a move,
            // m_clsPos is then replaced by the destination while m_MotionDep keeps the old cell.
            m_MotionDep = m_clsPos;           // 移動開始地点
            m_MotionDst = destination;        // 移動終了地点
            m_MotionFrame = frame;            // モーション枚数
            m_MotionNum = frame;              // モーション基準枚数
            // The grid origin is derived from the object's current position: subtract 50 px per
            // column, and add 65 px per row because screen y goes down as the row number goes up.
            m_InitPosX = obj.transform.localPosition.x - (50 * m_MotionDep.pX); //起点X座標
            m_InitPosY = obj.transform.localPosition.y - (65 * m_MotionDep.pY * -1);  //起点Y座標

            // The image is found by its hierarchy path under the object's name, so the object's
            // name must be unique in the scene. Its colour is saved for Damage to restore.
            Image img = GameObject.Find(obj.name + "/UnitImage").GetComponent<Image>();
            m_InitColorR = img.color.r;
            m_InitColorG = img.color.g;
            m_InitColorB = img.color.b;
            m_InitColorA = img.color.a;

            if (nMotionDiv == C_MTN_MOVE) {
                //移動処理
                int check = ExecuteBuff(BuffData.C_TMG_MOVE);
                // Only a result of exactly -1 cancels the move: the motion fields are cleared and
                // the unit stays on its cell. ExecuteBuff returns the last negative value any buff
                // produced.
                if (check == -1) {
                    m_MotionDep = null;
                    m_MotionDst = null;
                    m_MotionNum = 0;
                    m_MotionFrame = 0;
                    m_MotionDiv = 0;
                    return;
                }

                // 入れ替え処理
                GameObject swapObject = null;
                UnitData swapUnit = null;

                // A friend on the destination cell is remembered so that the two units can swap
                // places instead of blocking the move.
                if (GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_UnitData != null &&
                    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_UnitData.m_nUnitDiv == UnitData.C_UNT_FRIEND) {
                    swapObject = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_UnitObject;
                    swapUnit = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_UnitData;
                }

                //移動先座標情報を自分のものにする
                m_clsPos = m_MotionDst;
                // The map cells are updated before any animation: the mover's data and object move
                // to the destination now, and Move later animates the object that is already
                // registered there.
                GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_UnitData = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_UnitData;
                GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_UnitObject = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_UnitObject;

                // The vacated cell is emptied here. The swap block below refills it with the
                // friend when there is one.
                GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_UnitData = null;
                GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_UnitObject = null;

                // 入れ替え処理
                if (swapObject != null && swapUnit != null) {
                    // The friend gets a mirrored move from the destination back to the mover's old
                    // cell, with the same frame count and its own grid origin. Its colours are not
                    // captured and move buffs are not run for it.
                    swapUnit.m_MotionDiv = nMotionDiv;         // モーション種別
                    swapUnit.m_MotionDep = destination;        // 移動開始地点
                    swapUnit.m_MotionDst = m_MotionDep;           // 移動終了地点
                    swapUnit.m_MotionFrame = frame;            // モーション枚数
                    swapUnit.m_MotionNum = frame;              // モーション基準枚数
                    swapUnit.m_InitPosX = swapObject.transform.localPosition.x - (50 * swapUnit.m_MotionDep.pX); //起点X座標
                    swapUnit.m_InitPosY = swapObject.transform.localPosition.y - (65 * swapUnit.m_MotionDep.pY * -1);  //起点Y座標

                    // The friend is registered in the old cell and its position set before it
                    // animates, matching how the mover was handled.
                    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_UnitData = swapUnit;
                    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_UnitObject = swapObject;

                    swapUnit.m_clsPos = swapUnit.m_MotionDst;
                    // The friend's facing is derived from its reversed move.
                    swapUnit.m_nDirection = swapUnit.GetDirection(swapUnit.m_MotionDep, swapUnit.m_MotionDst);

                }

            }
            else if (nMotionDiv == C_MTN_ATTACK || nMotionDiv == C_MTN_FRONT_SKILL) {
                // 攻撃処理
                int check = ExecuteBuff(BuffData.C_TMG_ACTIVE);
                // As with moves, only a result of exactly -1 from the active-timing buffs cancels
                // the attack or front skill.
                if (check == -1) {
                    m_MotionDep = null;
                    m_MotionDst = null;
                    m_MotionNum = 0;
                    m_MotionFrame = 0;
                    m_MotionDiv = 0;
                    return;
                }
                // The hit flag records whether a unit stood on the target cell when the action
                // began. Attack and SkillFront skip hit resolution when it is false.
                m_AtkExtFlg = false;
                if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(m_MotionDst) != null) {
                    m_AtkExtFlg = true;
                }
            }

            // Damage motions pass a null destination, so the unit keeps its facing when it is hit.
            if (m_MotionDep != null && m_MotionDst != null) {
                // 向き設定
                m_nDirection = GetDirection(m_MotionDep, m_MotionDst);
            }

            // 使用スキル
            if (skilId >= 0) {
                // Callers pass -1 for plain moves, attacks and damage, which leaves the previously
                // chosen skill id in place.
                m_SkillId = skilId;
            }
        }
    }

    /// <summary>
    /// 向き計算
    /// </summary>
    /// <param name="from">移動元</param>
    /// <param name="to">移動先</param>
    /// <returns></returns>
    public int GetDirection(Pos from, Pos to) {

        // The result depends only on the distance returned by GetToDistance. Vertical distance
        // wins over horizontal, so a diagonal step gives up or down, and a zero distance gives
        // C_DIR_DOWN.
        Pos diff = from.GetToDistance(to);

        int nDirection = C_DIR_DOWN;

        // 上下
        if (diff.pY >= 1) {
            nDirection = C_DIR_DOWN;
        }
        else if (diff.pY <= -1) {
            nDirection = C_DIR_UP;
        }
        else {

            // 左右
            if (diff.pX >= 1) {
                nDirection = C_DIR_RIGHT;
            }
            else if (diff.pX <= -1) {
                nDirection = C_DIR_LEFT;
            }
        }

        return nDirection;
    }

    /// <summary>
    /// 移動モーション
    /// </summary>
    /// <returns></returns>
    public bool Move() {

        // Slides the object one cell over m_MotionNum frames, then snaps it to the exact cell and
        // resolves item and trap effects on the landing cell.
        float moveValX;
        float moveValY;

        // 計算値初期化
        float setX = 0;
        float setY = 0;

        bool result = false;

        // Frames above 1 add a fixed step; the last frame replaces any rounding drift with an
        // exact position.
        if (m_MotionFrame > 1) {

            // 一回あたりの移動値を計算
            moveValX = m_MotionDst.pX - m_MotionDep.pX;
            moveValY = m_MotionDst.pY - m_MotionDep.pY;

            if (moveValX != 0) {
                // Per-frame step in pixels. Example: with 6 frames and one column, each of frames
                // 6 to 2 moves 50/6 ≈ 8.33 px, 41.7 px in total, and the final frame snaps to the
                // full 50.
                setX = moveValX * 50 / m_MotionNum;
            }

            if (moveValY != 0) {
                // Rows grow downward while screen y grows upward, hence the 65 px per row with the
                // sign flipped.
                setY = moveValY * 65 / m_MotionNum * -1 ;
            }

            // The object is taken from the destination cell because MotionSet already moved it
            // there.
            GameObject obj = GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_MotionDst);

            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + setX, obj.transform.localPosition.y + setY);

            m_MotionFrame--;
            result = true;
        }
        else {

            if (m_MotionDep != null) {

                // The exact cell position is rebuilt from the origin saved in MotionSet, so steps
                // that did not add up exactly leave no drift.
                setX = 50 * m_MotionDst.pX;
                setY = 65 * m_MotionDst.pY * -1;

                GameObject obj = GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(m_MotionDst);
                obj.transform.localPosition = new Vector3(m_InitPosX + setX, m_InitPosY + setY);

                // アイテム取得
                MapData.CellData cData = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst);

                int rnd = 0;

                // Only the player reacts to items, following the option setting: pick up at once,
                // show the foot command, or just log the item. The room check also runs only for
                // the player.
                if (m_nUnitDiv == UnitData.C_UNT_PLAYER) {

                    if (GameMain.m_OptionData.m_ItemOnMotion == OptionData.C_ITEM_GET) {
                        ItemGet();
                    }
                    else if (GameMain.m_OptionData.m_ItemOnMotion == OptionData.C_ITEM_FOOT) {

                        cData = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst);

                        if (cData.m_Item != null) {
                            GameMain.SetMessageLog(((ItemData)cData.m_Item.m_Value).GetName() + "の上に乗った");
                            GameMain.m_FootCommand.SetActive(true);
                        }
                        else {
                            GameMain.m_FootCommand.SetActive(false);
                        }
                    }
                    else {

                        if (cData.m_Item != null) {
                            GameMain.SetMessageLog(((ItemData)cData.m_Item.m_Value).GetName() + "の上に乗った");
                        }
                    }

                    //リスナー設定
                    GameMain.m_AdvInf.m_NowMapData.RoomCheck(m_MotionDst);
                }

                //罠感知
                if (cData.m_Trap != null) {

                    // The trap is read before any roll so that the reveal and delete logic below
                    // can still use it after a successful avoid.
                    TrapData trap = (TrapData)cData.m_Trap.m_Value;


                    // Players are always tested, enemies only when the trap affects enemies, and
                    // friends never.
                    if (m_nUnitDiv == UnitData.C_UNT_PLAYER || (m_nUnitDiv == UnitData.C_UNT_ENEMY && trap.m_EnemyHit)) {

                        // The trap fires when the roll of 0–99 is at least the unit's trap rate,
                        // so the trap rate is the avoid chance in percent. Example: rate 30 avoids
                        // on rolls 0–29 and fires on 30–99. Stairs and return traps fire
                        // regardless of the roll.
                        rnd = GameMain.rnd.Next(0, 100);

                        if (rnd >= m_clsRealStatus.m_nTrapRate || trap.m_TrapId == TrapData.C_TRAP_STAIRS || trap.m_TrapId == TrapData.C_TRAP_RETURN) {
                            // When TrapEffect reports the falling trap, the motion is cleared and
                            // the method returns at once, skipping the trap reveal and the normal
                            // cleanup below.
                            if (((TrapData)cData.m_Trap.m_Value).TrapEffect(this) == TrapData.C_TRAP_FALL) { // 即死トラップを使用した場合
                                m_MotionDep = null;
                                m_MotionDst = null;
                                m_MotionNum = 0;
                                m_MotionFrame = 0;
                                m_MotionDiv = 0;
                                return result;
                            }
                        }
                        else {

                            // An avoided trap is disarmed when the unit has C_TYP_GET_TRAP: an
                            // item is given, the trap is removed from the map list and its cell,
                            // and its object is destroyed.
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_GET_TRAP)) {
                                
                                GameMain.SetMessageLog(m_strName + "は足元の罠を解除した" );
                                // Clearing the local reference makes the reveal and delete block
                                // below skip this trap.
                                trap = null;

                                ItemGet(ItemData.Create(800, false)); // 仕掛け

                                // 罠削除
                                for (int j = 0; j < GameMain.m_AdvInf.m_NowMapData.m_TrapArray.Count; j++) {
                                    if (cData.m_Trap.m_Pos.Compare(((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_TrapArray[j]).m_Pos)) {
                                        GameMain.m_AdvInf.m_NowMapData.m_TrapArray.RemoveAt(j);
                                        break;
                                    }
                                }
                                cData.m_Trap = null;
                                UnityEngine.Object.Destroy(cData.m_TrapObject);
                            }
                            else {
                                GameMain.SetMessageLog(m_strName + "は足元の罠を回避した");
                            }
                        }



                        // A trap that fired or was only sidestepped is either deleted, when its
                        // m_DeleteExists is 1, or left in place and made permanently visible.
                        if (trap != null) {

                            // 罠削除
                            if (((TrapData)cData.m_Trap.m_Value).m_DeleteExists == 1) {

                                for (int j = 0; j < GameMain.m_AdvInf.m_NowMapData.m_TrapArray.Count; j++) {
                                    if (cData.m_Trap.m_Pos.Compare(((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_TrapArray[j]).m_Pos)) {
                                        GameMain.m_AdvInf.m_NowMapData.m_TrapArray.RemoveAt(j);
                                        break;
                                    }
                                }

                                cData.m_Trap = null;
                                UnityEngine.Object.Destroy(cData.m_TrapObject);
                            }
                            else {
                                ((TrapData)cData.m_Trap.m_Value).m_DispFlg = true;

                                // Full alpha shows the trap image from now on, keeping its colour.
                                UnityEngine.UI.Image img = cData.m_TrapObject.GetComponent<Image>();
                                img.color = new Color(img.color.r, img.color.g, img.color.b, 1.0f);

                            }
                        }
                    }
                }

                // Clearing the motion fields makes the next Motion call return false, which ends
                // the move.
                m_MotionDep = null;
                m_MotionDst = null;
                m_MotionNum = 0;
                m_MotionFrame = 0;
                m_MotionDiv = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// 攻撃モーション
    /// </summary>
    /// <returns></returns>
    public bool Attack() {

        // Plays a half-cell lunge toward the target and back, resolves the hit on the last frame,
        // and repeats the swing while extra loops remain and the target lives.
        float moveValX;
        float moveValY;

        // 計算値初期化
        float setX = 0;
        float setY = 0;

        bool result = false;

        MapData.CellData map;
        GameObject obj;

        int cnt;
        bool bAfterImage = false;

        // The first frame of each swing logs the attack. Extra loops are counted only when none
        // are set yet and the target cell was occupied, so the count is fixed once per attack.
        if (m_MotionNum == m_MotionFrame) {

            GameMain.SetMessageLog(m_strName + "の攻撃");

            if (m_LoopNum == 0 && m_AtkExtFlg) {

                // 回数攻撃
                if (m_clsRealStatus.CheckTypeList(38)) {
                    // Type 38 sets the extra swings to Agi/50, rounded up; for example, Agi 120
                    // gives 3.
                    m_LoopNum = Mathf.CeilToInt(m_clsRealStatus.m_nAgi / 50.0f);
                }

                if (m_nUnitDiv == C_UNT_PLAYER) {
                    // カード　攻撃回数増加
                    cnt = GameMain.m_PlayerData.ChecHandWaitCard(2);
                    // A waiting hand card with id 2 is spent, moved to the graveyard, for one
                    // extra swing.
                    if (cnt != -1) {
                        GameMain.SetMessageLog(m_strName + "は連続剣を発動した" );
                        m_LoopNum++;
                        GameMain.m_PlayerData.m_GraveyardArray.Add(GameMain.m_PlayerData.m_HandArray[cnt]);
                        GameMain.m_PlayerData.m_HandArray.RemoveAt(cnt);
                        SkillData.SetEffect(m_clsPos, 5, 4, 2, 5);
                    }

                    bool tmpChk = false;
                    // カード　攻撃回数増加(敏捷ステッカーの枚数に応じて)
                    if (m_clsRealStatus.CheckTypeList(45)) {
                        cnt = GetEquipeTypeNum(30);
                        // The chance is 20% per slot of type 30 plus Luc; for example, two slots
                        // and Luc 15 give 55%.
                        if (GameMain.rnd.Next(0, 100) < (cnt * 20 + m_clsRealStatus.m_nLuc)) {
                            m_LoopNum++;
                            tmpChk = true;
                        }

                        if (tmpChk)
                            GameMain.SetMessageLog(m_strName + "は剣の舞を発動した");
                    }

                    // 狂戦士　固定値攻撃回数増加
                    if (m_clsRealStatus.CheckTypeList(58)) {
                        // Type 58 always adds one more swing for the player.
                        m_LoopNum++;
                    }

                }
            }
        }


        // Lunge animation: each step is half a cell divided by m_MotionNum, and the second half
        // reverses. Example: 6 frames give steps of about 4.17 px; frames 6, 5 and 4 move out and
        // frames 3 and 2 move back, leaving about 4.17 px that the final frame corrects.
        if (m_MotionFrame > 1) {

            // 一回あたりの移動値を計算
            moveValX = m_MotionDst.pX - m_MotionDep.pX;
            moveValY = m_MotionDst.pY - m_MotionDep.pY;

            if (moveValX != 0) {
                setX = moveValX * 50 / m_MotionNum / 2;
            }

            if (moveValY != 0) {
                setY = moveValY * 65 / m_MotionNum / 2 * -1;

            }

            // The turn-around point is m_MotionNum/2 in integer division, so an odd count spends
            // one more frame moving out.
            if (m_MotionFrame <= (m_MotionNum / 2)) {

                setX = setX * -1;
                setY = setY * -1;
            }

            // The attacker's object is taken from its own cell, since attacks do not change cells.
            map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX];

            obj = map.m_UnitObject;
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + setX, obj.transform.localPosition.y + setY);

            m_MotionFrame--;
            result = true;
        }
        else {

            if (m_MotionDep != null) {

                // 地点が違う場合は補正する
                if (m_clsPos.pX != m_MotionDst.pX || m_clsPos.pY != m_MotionDst.pY) {
                    setX = 50 * m_clsPos.pX;
                    setY = 65 * m_clsPos.pY * -1;

                    map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX];

                    obj = map.m_UnitObject;
                    obj.transform.localPosition = new Vector3(m_InitPosX + setX, m_InitPosY + setY);
                }

                if (m_AtkExtFlg) {
                    // 攻撃処理

                    map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDst.pY][m_MotionDst.pX];

                    // The target may have moved or died since MotionSet; with an empty cell
                    // nothing is resolved and only the flag is reset.
                    if (map.m_UnitData != null) {

                        // カード　残像回避
                        if (map.m_UnitData.m_clsPos.Compare(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos)) {
                            // When the target is the player and a waiting hand card with id 3
                            // exists, the card is spent and the whole hit is skipped, with no
                            // damage, acid or knock-back.
                            cnt = GameMain.m_PlayerData.ChecHandWaitCard(3);
                            if (cnt != -1) {
                                GameMain.SetMessageLog(m_strName + "は残像を攻撃した");
                                GameMain.m_PlayerData.m_GraveyardArray.Add(GameMain.m_PlayerData.m_HandArray[cnt]);
                                GameMain.m_PlayerData.m_HandArray.RemoveAt(cnt);
                                bAfterImage = true;
                                SkillData.SetEffect(map.m_Pos, 5, 4, 2, 5);
                            }
                        }


                        if (!bAfterImage) {

                            // The target's damage motion starts now. AtackCalc below fills its
                            // damage queue before the next frame, when Damage reads it.
                            map.m_UnitData.MotionSet(C_MTN_DAMAGE, map.m_UnitObject, null, -1, m_DamageFrame);

                            ItemData item = null;

                            // When the target has acid, the attacker's first filled hand slot,
                            // right before left, is replaced with whatever AcidBreak returns.
                            if (map.m_UnitData.m_clsRealStatus.CheckTypeList(Status.C_TYP_ACID)) {
                                // 武器耐久値減少
                                for (int j = 0; j <= C_EQP_LEFT; j++) {
                                    if (m_arrEquipe[j] != null) {

                                        item = m_arrEquipe[j].AcidBreak();
                                        m_arrEquipe[j] = item;

                                        break;
                                    }
                                }
                            }

                            // When the attacker has acid, a 30% roll replaces the target's first
                            // filled armour slot, head onward, with whatever AcidBreak returns.
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_ACID) && GameMain.rnd.Next(0, 100) < 30) {
                                // 防具耐久値減少
                                for (int j = C_EQP_HED; j < map.m_UnitData.m_arrEquipe.Length; j++) {
                                    if (map.m_UnitData.m_arrEquipe[j] != null) {

                                        item = map.m_UnitData.m_arrEquipe[j].AcidBreak();
                                        map.m_UnitData.m_arrEquipe[j] = item;

                                        break;
                                    }
                                }
                            }

                            // 貫通攻撃
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_PENETRATER)) {
                                // Base damage is Str minus the target's Vit, halved Vit for
                                // piercing. Example: Str 30 against Vit 20 gives 10, or 30 - 10 =
                                // 20 when piercing.
                                cnt = m_clsRealStatus.m_nStr - (map.m_UnitData.m_clsRealStatus.m_nVit / 2);
                            }
                            else {
                                cnt = m_clsRealStatus.m_nStr - map.m_UnitData.m_clsRealStatus.m_nVit;
                            }

                            // 炎上
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_FIRE_WEPON)) {
                                // The fire weapon adds a fifth of Int, rounded down; for example,
                                // Int 24 adds 4.
                                cnt += Mathf.FloorToInt(m_clsRealStatus.m_nInt * 0.2f);
                            }

                            AtackCalc(this, map.m_UnitData, cnt);

                            // ソードブレイカー
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_WEPONBREAK)) {
                                // The Str cut is 30, or 50 when the attacker's job division is 4.
                                // It is applied as a one-turn multiplier buff with a negative Str
                                // value, and the target is recomputed so it takes effect before
                                // its next action.
                                cnt = 30;

                                if (m_clsJob.m_nJobDiv == 4) {
                                    cnt = cnt + 20;
                                }

                                Status tmp = new Status();
                                tmp.m_nStr = cnt * -1;
                                map.m_UnitData.SetBuff("ソードブレイカー", BuffData.C_DIV_UPTURN_MLP, tmp, 1, 156);
                                map.m_UnitData.SetRealStatus();
                            }

                            // 強奪
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EAT_ATTACK) && m_nUnitDiv == C_UNT_ENEMY && map.m_UnitData.m_nUnitDiv == C_UNT_PLAYER) {
                                // Only an enemy hitting the player can steal, at 20%. The first
                                // bag item with effect index 10 is preferred, else the first item
                                // with main division 0 and sub-division 3; it is removed from the
                                // bag and its effect runs on the enemy.
                                if (GameMain.rnd.Next(0, 100) < 20) {

                                    ItemData iData = null;
                                    cnt = -1;

                                    // アイテム検索
                                    for (int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; i++) {
                                        iData = (ItemData)GameMain.m_PlayerData.m_BagItemArray[i];
                                        if (iData.m_nEffectIndex == 10) {
                                            cnt = i;
                                            break;
                                        }
                                    }

                                    if (cnt == -1) {
                                        for (int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; i++) {
                                            iData = (ItemData)GameMain.m_PlayerData.m_BagItemArray[i];
                                            if (iData.m_nItemDivMain == 0 && iData.m_nItemDivSub == 3) {
                                                cnt = i;
                                                break;
                                            }
                                        }
                                    }

                                    // 吸収実行
                                    if (cnt != -1) {
                                        // If neither search finds an item, nothing is taken and no
                                        // message is logged.
                                        GameMain.SetMessageLog(m_strName + "は" + iData.GetName() + "を食べた");
                                        GameMain.m_PlayerData.m_BagItemArray.RemoveAt(cnt);
                                        ItemEffect.EffectExecute(iData, this, 0);
                                    }
                                }
                            }

                            // 吹き飛ばし
                            if (m_clsRealStatus.CheckTypeList(Status.C_TYP_PUSH_ATTACK) && GameMain.rnd.Next(0, 100) < 10 + m_clsRealStatus.m_nLuc && !map.m_UnitData.m_clsRealStatus.CheckTypeList(15)) {
                                // Knock-back chance is 10 plus Luc percent, and targets with type
                                // 15 are never pushed.
                                GameDisp disp = GameMain.m_GameDispObject.GetComponent<GameDisp>();

                                // Facing offset as a unit step: the cell ahead minus the
                                // attacker's own cell. Example: facing right from (3,3), the cell
                                // ahead is (4,3) and the offset is (1,0).
                                Pos clsDir = GetForwordPos().Add(new Pos(m_clsPos.pX * -1, m_clsPos.pY * -1));
                                Pos clsBlowPos;
                                UnitData ud;
                                GameObject go;

                                for (int i = 0; i < 1; i++) {

                                    // 前提条件
                                    clsBlowPos = GetForwordPos().Add(clsDir.pX * (i + 1), clsDir.pY * (i + 1));
                                    // Only the bottom edge of the map is checked here. The landing
                                    // cell also has to be empty floor, with cell number 0 and no
                                    // unit.
                                    if (GameMain.m_AdvInf.m_NowMapData.m_MapData.Length - 1 < clsBlowPos.pY) {
                                        continue;
                                    }

                                    if (!(GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(clsBlowPos) == null && GameMain.m_AdvInf.m_NowMapData.GetCellData(clsBlowPos).m_CellNo == 0)) {
                                        continue;
                                    }

                                    ud = map.m_UnitData;
                                    go = map.m_UnitObject;

                                    // This replaces the damage motion started above with a
                                    // three-frame move, so the target's cell and position change
                                    // at once. The damage motion is queued again through the
                                    // reserve fields with m_DamageFrame frames.
                                    ud.MotionSet(C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(ud.m_clsPos), clsBlowPos, -1, 3, false);
                                    ud.MotionSet(C_MTN_DAMAGE, go, null, -1, m_DamageFrame, true);

                                    break;
                                }
                            }
                        }
                    }

                    // Cleared so that a finished swing cannot resolve twice; the loop block below
                    // sets it again for a repeat.
                    m_AtkExtFlg = false;

                }
                else if(this.CheckBuff(BuffData.C_DIV_DOUBLE_DAMAGE)) { // フォースストライク的な処理
                    // When the swing had no target at MotionSet time, the double-damage buff is
                    // still run at its double-damage timing.
                    ExecuteBuff(BuffData.C_TMG_DOUBLE_DAMAGE);
                }

                // The target cell is read again because the hit resolution above may have changed
                // what it holds.
                map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDst.pY][m_MotionDst.pX];

                //  罠がある場合、盤面オブジェクト常時表示に変更
                if (map.m_Trap != null) {
                    ((TrapData)map.m_Trap.m_Value).m_DispFlg = true;

                    UnityEngine.UI.Image img = map.m_TrapObject.GetComponent<Image>();
                    img.color = new Color(img.color.r, img.color.g, img.color.b, 1.0f);
                }

                //ループ処理A（周回型のループ）
                bool loopchk = false;
                // The swing repeats while loops remain and a living unit still stands on the
                // target cell. Example: m_LoopNum 2 gives three swings as m_LoopCnt goes 0, 1, 2.
                // Resetting m_MotionFrame makes the next frame count as a first frame again.
                if (m_LoopCnt < m_LoopNum && map.m_UnitData != null && map.m_UnitData.m_clsRealStatus.m_nNowHp > 0) {
                    m_MotionFrame = m_MotionNum;
                    m_LoopCnt++;
                    m_AtkExtFlg = true;
                    loopchk = true;
                }

                // モーション情報クリア
                if (!loopchk) {
                    // Ending the attack also resets both loop counters, so the next attack starts
                    // with no extra swings.
                    m_MotionDep = null;
                    m_MotionDst = null;
                    m_MotionNum = 0;
                    m_MotionFrame = 0;
                    m_MotionDiv = 0;
                    m_LoopNum = 0;
                    m_LoopCnt = 0;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 前方スキル
    /// </summary>
    /// <returns></returns>
    public bool SkillFront(SkillData clsSkill) {

        // Same lunge as Attack, but the hit runs the skill and ChainSkillProc may switch to a
        // follow-up skill and add a loop.
        float moveValX;
        float moveValY;

        // 計算値初期化
        float setX = 0;
        float setY = 0;

        bool result = false;

        MapData.CellData map;
        GameObject obj;
        int nHit = 0;

        // The skill name is logged at the start of every swing, so each link in a chain appears in
        // the log under its own name.
        if (m_MotionNum == m_MotionFrame) {
            GameMain.SetMessageLog(m_strName + "の" + clsSkill.m_strName);
        }

        // The per-frame lunge steps and turn-around point match Attack's.
        if (m_MotionFrame > 1) {

            // 一回あたりの移動値を計算
            moveValX = m_MotionDst.pX - m_MotionDep.pX;
            moveValY = m_MotionDst.pY - m_MotionDep.pY;

            if (moveValX != 0) {
                setX = moveValX * 50 / m_MotionNum / 2;
            }

            if (moveValY != 0) {
                setY = moveValY * 65 / m_MotionNum / 2 * -1;
            }

            if (m_MotionFrame <= (m_MotionNum / 2)) {
                setX = setX * -1;
                setY = setY * -1;
            }

            map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX];

            obj = map.m_UnitObject;
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + setX, obj.transform.localPosition.y + setY);

            m_MotionFrame--;
            result = true;
        }
        else {

            if (m_MotionDep != null) {

                // 地点が違う場合は補正する
                if (m_clsPos.pX != m_MotionDst.pX || m_clsPos.pY != m_MotionDst.pY) {
                    setX = 50 * m_clsPos.pX;
                    setY = 65 * m_clsPos.pY * -1;

                    map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX];

                    obj = map.m_UnitObject;
                    obj.transform.localPosition = new Vector3(m_InitPosX + setX, m_InitPosY + setY);
                }


                if (m_AtkExtFlg) {
                    // 攻撃処理

                    map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDst.pY][m_MotionDst.pX];

                    if (map.m_UnitData != null) {
                        // ExecuteSkill's result decides whether the chain may continue.
                        // ChainSkillProc may then change m_SkillId and raise m_LoopNum for the
                        // next swing.
                        nHit = clsSkill.ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, this, map.m_UnitData);
                        ChainSkillProc(clsSkill);
                    }

                    m_AtkExtFlg = false;

                }
                else if (this.CheckBuff(BuffData.C_DIV_DOUBLE_DAMAGE)) { // フォースストライク的な処理
                    ExecuteBuff(BuffData.C_TMG_DOUBLE_DAMAGE);
                }

                map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDst.pY][m_MotionDst.pX];

                //  罠がある場合、盤面オブジェクト常時表示に変更
                if (map.m_Trap != null) {
                    ((TrapData)map.m_Trap.m_Value).m_DispFlg = true;

                    UnityEngine.UI.Image img = map.m_TrapObject.GetComponent<Image>();
                    img.color = new Color(img.color.r, img.color.g, img.color.b, 1.0f);
                }


                //ループ処理（当たり判定があることが条件）
                if (m_LoopCnt < m_LoopNum && (nHit==1 || m_SkillId == 231 || m_SkillId == 232)) {
                    m_MotionFrame = m_MotionNum;
                    m_LoopCnt++;
                    m_AtkExtFlg = true;
                } else {
                    // モーション情報クリア
                    m_MotionDep = null;
                    m_MotionDst = null;
                    m_MotionNum = 0;
                    m_MotionFrame = 0;
                    m_MotionDiv = 0;
                    m_LoopNum = 0;
                    m_LoopCnt = 0;
                }

            }
        }

        return result;
    }

    /// <summary>
    /// 範囲スキル
    /// </summary>
    /// <returns></returns>
    public bool SkillNonTarget(SkillData clsSkill) {

        // Runs an untargeted skill: the start timing on the first frame, a lunge toward
        // m_MotionDst, then the execute timing with no target on the last frame. It never loops.
        float moveValX;
        float moveValY;

        // 計算値初期化
        float setX = 0;
        float setY = 0;

        bool result = false;

        MapData.CellData map;
        GameObject obj;

        int flg = 0;

        // The start timing runs once, on the first frame, before any animation.
        if (m_MotionNum == m_MotionFrame) {
            GameMain.SetMessageLog(m_strName + "の" + clsSkill.m_strName);

            clsSkill.ExecuteSkill(SkillData.C_TMG_EXECUTE_START, this, null);
        }

        // The animation matches the other lunges even though the skill takes no target unit.
        if (m_MotionFrame > 1) {

            // 一回あたりの移動値を計算
            moveValX = m_MotionDst.pX - m_MotionDep.pX;
            moveValY = m_MotionDst.pY - m_MotionDep.pY;

            if (moveValX != 0) {
                setX = moveValX * 50 / m_MotionNum / 2;
            }

            if (moveValY != 0) {
                setY = moveValY * 65 / m_MotionNum / 2 * -1;
            }

            if (m_MotionFrame <= (m_MotionNum / 2)) {
                setX = setX * -1;
                setY = setY * -1;
            }

            map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX];

            obj = map.m_UnitObject;
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + setX, obj.transform.localPosition.y + setY);

            m_MotionFrame--;
            result = true;
        }
        else {

            // On the last frame the position is corrected, the skill's execute timing runs with a
            // null target, and the motion and loop limit are cleared.
            if (m_MotionDep != null) {

                // 地点が違う場合は補正する
                if (m_clsPos.pX != m_MotionDst.pX || m_clsPos.pY != m_MotionDst.pY) {
                    setX = 50 * m_clsPos.pX;
                    setY = 65 * m_clsPos.pY * -1;

                    map = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX];

                    obj = map.m_UnitObject;
                    obj.transform.localPosition = new Vector3(m_InitPosX + setX, m_InitPosY + setY);
                }

                // 攻撃処理
                flg = clsSkill.ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, this, null);

                // モーション情報クリア
                m_MotionDep = null;
                m_MotionDst = null;
                m_MotionNum = 0;
                m_MotionFrame = 0;
                m_MotionDiv = 0;
                m_LoopNum = 0;

            }
        }

        return result;
    }

    /// <summary>
    /// 追加攻撃プロシージャ群
    /// </summary>
    public void ChainSkillProc(SkillData clsSkill) {

        // Picks a follow-up skill after a front skill lands. C_TYP_IAI_RATE adds a base 20% to
        // every rolled chance. A success sets m_SkillId and adds one loop, which SkillFront turns
        // into another swing.
        int rank = 0;

        if (m_clsRealStatus.CheckTypeList(Status.C_TYP_IAI_RATE)) {
            rank = 20;
        }

        // Chains: 116 leads to 87 or 90, 87 to 88, 88 to 89, 89 to 231, 90 to 91, 91 to 92 and 92
        // to 231's counterpart 232; the last link of each chain needs type 25 and no roll.
        switch (clsSkill.m_nSkillIdSkill) {
            case 116:
                if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EXT_ATTACK1_1)) { //薙ぎ払い
                    // Chance is Agi percent on top of the base; for example, Agi 45 with the base
                    // gives 65%. When C_TYP_EXT_ATTACK1_1 is present, the other branch from 116 is
                    // never considered.
                    rank += m_clsRealStatus.m_nAgi;
                    if (GameMain.rnd.Next(0, 100) < rank) {
                        m_SkillId = 87;
                        m_LoopNum++;
                    }
                }
                else if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EXT_ATTACK2_1)) { // ツインエッジ
                    if (m_nUnitDiv == C_UNT_PLAYER) {
                        // For players, both hands must hold items whose weapon division is 0 or 1;
                        // otherwise the switch is left with no follow-up. Other units skip this
                        // check.
                        if (this.m_arrEquipe[C_EQP_LEFT] == null || (this.m_arrEquipe[C_EQP_LEFT].m_nItemDivWepon != 0 && this.m_arrEquipe[C_EQP_LEFT].m_nItemDivWepon != 1)) {
                            break;
                        }
                        if (this.m_arrEquipe[C_EQP_RIGHT] == null || (this.m_arrEquipe[C_EQP_RIGHT].m_nItemDivWepon != 0 && this.m_arrEquipe[C_EQP_RIGHT].m_nItemDivWepon != 1)) {
                            break;
                        }
                    }

                    // Chance is Dex/3 + Agi/3 with integer division; for example, Dex 30 and Agi
                    // 45 with the base give 20 + 10 + 15 = 45%.
                    rank += m_clsRealStatus.m_nDex / 3 + m_clsRealStatus.m_nAgi / 3;
                    if (GameMain.rnd.Next(0, 100) < rank) {
                        m_SkillId = 90;
                        m_LoopNum++;
                    }
                }
                break;
            case 87: // なぎはらい
                if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EXT_ATTACK1_2)) { //つばめがえし
                    // Chance is Agi/2 on top of the base.
                    rank += m_clsRealStatus.m_nAgi / 2;
                    if (GameMain.rnd.Next(0, 100) < rank) {
                        m_SkillId = 88;
                        m_LoopNum++;
                    }
                }
                break;
            case 88: // つばめがえし
                if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EXT_ATTACK1_3)) { //断魔ざん
                    // Each stat is divided by 10 separately, so Str 19, Dex 19 and Agi 19 add only
                    // 3.
                    rank += m_clsRealStatus.m_nStr / 10 + m_clsRealStatus.m_nDex / 10 + m_clsRealStatus.m_nAgi / 10;
                    if (GameMain.rnd.Next(0, 100) < rank) {
                        m_SkillId = 89;
                        m_LoopNum++;
                    }
                }
                break;
            case 89:
                // With type 25 the follow-up is certain; no roll is made.
                if (m_clsRealStatus.CheckTypeList(25)) { //断魔二刀
                    m_SkillId = 231;
                    m_LoopNum++;
                }
                break;
            case 90: // ツインエッジ
                if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EXT_ATTACK2_2)) { //ブレードダンス
                    // Chance is Dex/5 + Agi/5 on top of the base.
                    rank += m_clsRealStatus.m_nDex / 5 + m_clsRealStatus.m_nAgi / 5;
                    if (GameMain.rnd.Next(0, 100) < rank) {
                        m_SkillId = 91;
                        m_LoopNum++;
                    }
                }
                break;
            case 91: // ブレードダンス
                if (m_clsRealStatus.CheckTypeList(Status.C_TYP_EXT_ATTACK2_3)) { // ブレードストーム
                    // Chance is Dex/7 + Agi/7 on top of the base.
                    rank += m_clsRealStatus.m_nDex / 7 + m_clsRealStatus.m_nAgi / 7;
                    if (GameMain.rnd.Next(0, 100) < rank) {
                        m_SkillId = 92;
                        m_LoopNum++;
                    }
                }
                break;
            case 92: // ブレードストーム
                // With type 25 the follow-up is certain, as for skill 89.
                if (m_clsRealStatus.CheckTypeList(25)) { // ちりじり
                    m_SkillId = 232;
                    m_LoopNum++;
                }
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// 攻撃計算
    /// </summary>
    /// <param name="clsFrom"></param>
    /// <param name="clsTo"></param>
    /// <param name="nDamage"></param>
    public static void AtackCalc(UnitData clsFrom, UnitData clsTo, int nDamage) {

        // Resolves one hit: crit, lethal-blow and evasion rolls, scaling, special multipliers,
        // blocks, then HP loss, lifesteal, status effects and hate. toStat is the target's live
        // status object, so the HP change applies directly to the target.
        Status toStat = clsTo.m_clsRealStatus;
        Status fromStat = clsFrom.m_clsRealStatus;
        int rnd = 0;
        bool oneAttack = false;
        string strMessage = string.Empty;

        if (clsTo.m_DamageArray == null) clsTo.m_DamageArray = new ArrayList();

        // The Tyrfing buff runs its attack timing before any roll.
        if (clsFrom.CheckBuff(BuffData.C_DIV_TYRFING)) {
            clsFrom.ExecuteBuff(BuffData.C_TMG_ATTACK);
        }

        // 必殺率計算
        int cri = fromStat.m_nDex / 2 + fromStat.m_nLuc - (toStat.m_nDex / 10);
        if (cri < 1)
            cri = 1;

        rnd = GameMain.rnd.Next(0, 100);

        if (rnd < cri) {
            nDamage = Mathf.CeilToInt(nDamage * 1.5f);
            strMessage = "クリティカル！";
        }

        // Damage is raised to 1 here, but the scaling below can still bring it down to 0.
        if (nDamage < 1)
            nDamage = 1;

        // A lethal blow is possible unless the target has C_TYP_NOT_KILLING. Its chance is Dex/5 +
        // Luc, clamped to 1–50, plus 10 with the death scythe, so at most 60%.
        if (!clsTo.m_clsRealStatus.CheckTypeList(Status.C_TYP_NOT_KILLING)) {
            if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_KILLING) || clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_MURAMASA) || clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_DEATH_SCYTHE)) {

                // 必殺の一撃
                int lth = fromStat.m_nDex / 5 + fromStat.m_nLuc;
                if (lth < 1)
                    lth = 1;
                if (lth > 50)
                    lth = 50;

                if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_DEATH_SCYTHE)) {
                    lth += 10;
                }

                rnd = GameMain.rnd.Next(0, 100);

                // The Muramasa message appears only when neither the killing type nor the scythe
                // is present. The blow itself is applied near the end, after evasion and the block
                // checks, so those can still stop it.
                if(rnd < lth) {
                    if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_KILLING) || clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_DEATH_SCYTHE)) {
                        strMessage = clsFrom.m_strName + "は必殺の一撃を放った";
                    }
                    else {
                        strMessage = "村正が妖しく光る";
                    }

                    oneAttack = true;
                }
            }
        }

        // メッセージ表示
        if (strMessage != string.Empty) {
            // This message is logged before evasion is rolled, so a crit or lethal-blow message
            // can come before a miss.
            GameMain.SetMessageLog(strMessage);
        }

        // 回避計算
        int avo = 40;                                                   // 回避上限
        if (clsTo.m_clsRealStatus.CheckTypeList(37)) {    // 華麗
            avo = 80; // 回避上限
        }
        int nAvoid = toStat.m_nAgi/6 + toStat.m_nLuc - (fromStat.m_nDex / 5 + fromStat.m_nLuc);
        if (nAvoid > avo) { // 回避上限
            nAvoid = avo;
        }

        // The player's waiting hand card with id 4 adds 5 after the cap, so evasion can reach 45
        // or 85.
        if (clsTo.m_nUnitDiv == C_UNT_PLAYER && GameMain.m_PlayerData.ChecHandWaitCard(4) != -1) {
            nAvoid += 5;
        }

        // A miss queues 0 so the damage motion still shows a result, and the method ends before
        // any buff or effect below.
        if (GameMain.rnd.Next(0, 100) < nAvoid) {
            GameMain.SetMessageLog(clsTo.m_strName + "は攻撃を回避した");
            clsTo.m_DamageArray.Add(0);
            return;
        }

        // 基礎ダメージ
        float atackScale = (fromStat.m_nAtackRate / 100.0f); // 与倍率
        float defenceScale = (toStat.m_nDefenceRate / 100.0f); // 被倍率

        nDamage = Mathf.CeilToInt(nDamage * atackScale * defenceScale);
        if (nDamage < 0)
            nDamage = 0;

        // 以下、追加処理群

        // 魔剣シバの威力増加
        if (clsFrom.CheckBuff(BuffData.C_DIV_DOUBLE_DAMAGE)) {
            clsFrom.ExecuteBuff(BuffData.C_TMG_DOUBLE_DAMAGE);
            nDamage *= 2;
        }

        // 霊体特効
        if (clsFrom.m_clsRealStatus.CheckTypeList(26) && clsTo.m_clsRealStatus.CheckTypeList(52)) {
            // Each multiplier below applies in order and rounds up on its own, so the order
            // changes the result by a point at times.
            nDamage = Mathf.CeilToInt(nDamage * 1.1f);
        }

        // 魔人特効
        int num;

        if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_HOLY_BLADE) && clsTo.m_clsRealStatus.CheckTypeList(Status.C_TYP_DARK)) {
            // カード枚数確認
            num = clsFrom.GetEquipeTypeNum(40/*女神のカード*/);
            if (num == 0) {
                num = 1;
            }
            nDamage = Mathf.CeilToInt(nDamage * (1 + num * 0.5f));
        }

        // 女神キラー
        if (clsFrom.m_clsRealStatus.CheckTypeList(49) && clsTo.m_clsRealStatus.CheckTypeList(53)) {
            // カード枚数確認
            num = clsFrom.GetEquipeTypeNum(41/*悪魔のカード*/);
            if (num == 0) {
                num = 1;
            }
            nDamage = Mathf.CeilToInt(nDamage * (1 + num *0.5f));
        }

        // ソウルクラッシャー
        if (clsFrom.m_clsRealStatus.CheckTypeList(56)) {
            nDamage = Mathf.CeilToInt(nDamage * 1.5f);
        }

        // ブラッドガンデット
        if (clsFrom.m_clsRealStatus.CheckTypeList(75)) {
            // HP fraction tiers. Example: 25 of 100 HP is 0.25, which falls in the ≤0.30 tier, so
            // damage × 1.5. At full HP the factor is 1.05.
            float per = clsFrom.m_clsRealStatus.m_nNowHp / (float)clsFrom.m_clsRealStatus.m_nMaxHp;

            if (per <= 0.01f) {
                nDamage = Mathf.CeilToInt(nDamage * 3);
            }
            else if(per <= 0.10f) {
                nDamage = Mathf.CeilToInt(nDamage * 2);
            }
            else if (per <= 0.30f) {
                nDamage = Mathf.CeilToInt(nDamage * 1.5f);
            }
            else if (per <= 0.50f) {
                nDamage = Mathf.CeilToInt(nDamage * 1.3f);
            }
            else if (per <= 0.70f) {
                nDamage = Mathf.CeilToInt(nDamage * 1.1f);
            }
            else if (per <= 1.00f) {
                nDamage = Mathf.CeilToInt(nDamage * 1.05f);
            }
        }

        // 遮断
        if (clsTo.CheckBuff(BuffData.C_DIV_BARRIER)) {
            clsTo.ExecuteBuff(BuffData.C_TMG_DAMAGE);
            clsTo.m_DamageArray.Add(0);
            GameMain.PlaySe("retro07");
            return;
        }

        int rate;

        // 斥力
        if (clsTo.m_clsRealStatus.CheckTypeList(Status.C_TYP_PARYNG)) {
            // Parry chance is Dex/5 + Luc, clamped to 1–35%.
            rate = toStat.m_nDex / 5 + toStat.m_nLuc;
            if (rate < 1)
                rate = 1;
            if (rate > 35)
                rate = 35;

            rnd = GameMain.rnd.Next(0, 100);

            if (rnd < rate) {
                GameMain.SetMessageLog(clsTo.m_strName + "は攻撃を弾いた");
                clsTo.m_DamageArray.Add(0);
                GameMain.PlaySe("retro07");
                return;
            }
        }

        // バックステップ
        if (clsTo.m_clsRealStatus.CheckTypeList(63)) {

            // Backstep chance is Int/8 + Luc, clamped to 1–50%.
            rate = toStat.m_nInt / 8 + toStat.m_nLuc;
            if (rate < 1)
                rate = 1;
            if (rate > 50)
                rate = 50;

            rnd = GameMain.rnd.Next(0, 100);

            if (rnd < rate) {
                GameMain.SetMessageLog(clsTo.m_strName + "は攻撃を先読みして回避した");
                clsTo.m_DamageArray.Add(0);
                GameMain.PlaySe("retro07");
                return;
            }
        }

        // 剣陣カード
        if (clsTo.m_clsRealStatus.CheckTypeList(50) && GameMain.rnd.Next(0, 100) < (20 + clsTo.m_clsRealStatus.m_nLuc)) {
            GameMain.SetMessageLog(clsTo.m_strName + "は盾でダメージを軽減した");
            nDamage = Mathf.CeilToInt(nDamage * 0.7f);
        }

        // 女神の加護
        if (clsTo.m_clsRealStatus.CheckTypeList(60)) {
            // This halves every hit that reaches it and takes 3 stamina without a lower bound
            // check here.
            GameMain.SetMessageLog(clsTo.m_strName + "は女神の加護によりスタミナを3消費しダメージを軽減した");
            nDamage = Mathf.CeilToInt(nDamage * 0.5f);
            clsTo.m_clsRealStatus.m_nNowStamina -= 3;
        }

        // A lethal blow overrides all the scaling above with the target's full max HP.
        if (oneAttack) {
            nDamage = toStat.m_nMaxHp;
        }

        // A buff of division 18 on the attacker adds its Str value flat, after the lethal-blow
        // override.
        BuffData buf = clsFrom.GetBuffData(18);
        if (buf != null) {
            nDamage += buf.m_clsStatus.m_nStr;
        }

        // ダメージ反映
        toStat.m_nNowHp = toStat.m_nNowHp - nDamage;

        // ダメージアレイ
        clsTo.m_DamageArray.Add(nDamage);

        // 魔剣バルムンク
        if (clsFrom.CheckBuff(BuffData.C_DIV_TYRFING) || clsFrom.CheckBuff(BuffData.C_DIV_DAINSLEIF)) {
            // Lifesteal heals half the final damage, rounded down, capped at max HP; for example,
            // 15 damage heals 7.
            clsFrom.m_clsRealStatus.m_nNowHp += (nDamage / 2);

            if (clsFrom.m_clsRealStatus.m_nNowHp > clsFrom.m_clsRealStatus.m_nMaxHp) {
                clsFrom.m_clsRealStatus.m_nNowHp = clsFrom.m_clsRealStatus.m_nMaxHp;
            }

            GameMain.SetMessageLog("魔剣が" + (nDamage / 2) + "のHPを吸い取りました");
        }

        // 沈静剤
        buf = clsTo.GetBuffData(BuffData.C_DIV_PET_CONNECT);
        // The target's pet-connect buff runs its connect timing on every hit that lands.
        if (buf != null)
            buf.ExecuteBuff(BuffData.C_TMG_CONNECT);

        GameMain.PlaySe("battle17");

        GameMain.SetMessageLog("LV" + clsTo.m_clsRealStatus.m_nLevel + clsTo.m_strName + "に" + nDamage + "のダメージ");

        // Status effects roll only on survivors. A kill is handled below, but the unit itself is
        // removed later, when its Damage motion ends and calls DeathProc.
        if (clsTo.m_clsRealStatus.m_nNowHp > 0) {

            // 出血付与
            if (clsFrom.m_clsRealStatus.CheckTypeList(9)) {
                rnd = GameMain.rnd.Next(0, 100);
                // Bleed chance is 20 + Luc/2 percent.
                if (rnd < (20 + clsFrom.m_clsRealStatus.m_nLuc / 2))
                    clsTo.SetBuff("出血", BuffData.C_DIV_POISON, null, 20, 146);
            }

            int epc;

            // 毒塗り
            if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_POISON_ATTACK)) {
                // Chance is 10 per slot of type 27 plus Luc/2, so with no such slot only luck
                // counts.
                epc = clsFrom.GetEquipeTypeNum(27);
                rnd = GameMain.rnd.Next(0, 100);
                if (rnd < (10 * epc + clsFrom.m_clsRealStatus.m_nLuc / 2))
                    clsTo.SetBuff("毒", BuffData.C_DIV_POISON, null, 5, 147);
            }

            // 猛毒塗り
            if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_CONFUSE_ATTACK)) {
                // Chance is 5 per slot of type 28 plus Luc/2.
                epc = clsFrom.GetEquipeTypeNum(28);
                rnd = GameMain.rnd.Next(0, 100);
                if (rnd < (5 * epc + clsFrom.m_clsRealStatus.m_nLuc / 2))
                    clsTo.SetBuff("混乱", BuffData.C_DIV_CONFUSE, null, 5, 143);
            }

            // 麻痺塗り
            if (clsFrom.m_clsRealStatus.CheckTypeList(Status.C_TYP_PARALYZE_ATTACK)) {
                // Chance is 5 per slot of type 29 plus Luc/2.
                epc = clsFrom.GetEquipeTypeNum(29);
                rnd = GameMain.rnd.Next(0, 100);
                if (rnd < (5 * epc + clsFrom.m_clsRealStatus.m_nLuc / 2))
                    clsTo.SetBuff("麻痺", BuffData.C_DIV_PARALYZE, null, 3, 141);
            }

            // 痺れ付与
            if (clsFrom.m_clsRealStatus.CheckTypeList(65)) {
                // Type 65 always poisons for 10 turns, then rolls 15% each for confusion and
                // paralysis, independent of luck.
                clsTo.SetBuff("毒", BuffData.C_DIV_POISON, null, 10, 147);
                epc = clsFrom.GetEquipeTypeNum(28);
                rnd = GameMain.rnd.Next(0, 100);
                if (rnd < 15)
                    clsTo.SetBuff("混乱", BuffData.C_DIV_CONFUSE, null, 8, 143);

                epc = clsFrom.GetEquipeTypeNum(29);
                rnd = GameMain.rnd.Next(0, 100);
                if (rnd < 15)
                    clsTo.SetBuff("麻痺", BuffData.C_DIV_PARALYZE, null, 8, 141);
            }


        }
        else {

            // Only kills by the player run the Dainsleif kill timing and the equipment's mode-5
            // on-kill effects.
            if(clsFrom.m_nUnitDiv == UnitData.C_UNT_PLAYER) {
                // 撃破時のバフ処理
                if (clsFrom.CheckBuff(BuffData.C_DIV_DAINSLEIF)) {
                    clsFrom.ExecuteBuff(BuffData.C_TMG_KILL);
                }

                // 敵を倒した場合の、装備処理
                for (int i = 0; i < clsFrom.m_arrEquipe.Length; i++) {
                    if (clsFrom.m_arrEquipe[i] != null) {
                        clsFrom.m_arrEquipe[i].ExecuteEquipeTypeArray(null, 5); // 常時装備スキル発動
                    }
                }
            }
        }

        // 敵の場合はヘイトを加算
        if (clsTo.m_nUnitDiv == UnitData.C_UNT_ENEMY) {
            // Each enemy entry standing on the target's cell gains 5 m_Eye. This is reached only
            // when damage was applied, not on a miss or block.
            for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; i++) {
                DungeonObject dd = ((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[i]);
                if (((EnemyData)dd.m_Value).m_EnemeyUnit.m_clsPos.Compare(clsTo.m_clsPos)) {
                    ((EnemyData)dd.m_Value).m_Eye += 5;
                }
            }
        }
    }

    /// <summary>
    /// ダメージモーション
    /// </summary>
    /// <returns></returns>
    public bool Damage() {
        // Blinks the unit's image while showing the queued damage numbers, then restores the
        // colour and runs DeathProc if HP is 0 or less.
        bool bRet = false;
        TextEdit ctl = new TextEdit();
        string str;

        Color col;

        // The object is fetched from m_MotionDep, which MotionSet set to the unit's own cell for
        // damage motions.
        GameObject obj = GameMain.m_AdvInf.m_NowMapData.m_MapData[m_MotionDep.pY][m_MotionDep.pX].m_UnitObject;

        // A null or empty queue ends the motion at once, returns false and leaves a fresh empty
        // list.
        if (m_DamageArray == null) {
            m_MotionDep = null;
            m_MotionDst = null;
            m_MotionNum = 0;
            m_MotionFrame = 0;
            m_MotionDiv = 0;
            m_DamageArray = new ArrayList();

            return false;
        }
        else if (m_DamageArray.Count == 0) {
            m_MotionDep = null;
            m_MotionDst = null;
            m_MotionNum = 0;
            m_MotionFrame = 0;
            m_MotionDiv = 0;
            m_DamageArray = new ArrayList();
            return false;
        }

        GameObject imageObject;

        // A BigImage child is preferred. The second lookup uses the name of whatever the first
        // lookup chose, so a UnitImage under BigImage wins.
        imageObject = GameObject.Find(obj.name + "/BigImage");
        if (imageObject != null) {
            obj = imageObject;
        }

        imageObject = GameObject.Find(obj.name + "/UnitImage");
        if (imageObject != null) {
            obj = imageObject;
        }

        // Popup names combine the cell as two digits each and the current tick count; for example,
        // cell (3,12) gives DamageText0312 followed by the ticks.
        str = "DamageText" + m_clsPos.pX.ToString("00") + m_clsPos.pY.ToString("00") + DateTime.Now.Ticks.ToString();

        // On the first frame every queued number gets a popup; only the first is created with the
        // last argument false.
        if (m_MotionNum == m_MotionFrame) {
            // ダメージ表示
            DamageObject.Create(0, str + "_0", m_MotionDep, (int)m_DamageArray[0], m_MotionNum, false);
            for (int i = 1; i < m_DamageArray.Count; i++) {
                DamageObject.Create(0, str + "_" + i, m_MotionDep, (int)m_DamageArray[i], m_MotionNum, true);
            }

            // 主人公が負けたら
            if (m_clsRealStatus.m_nNowHp <= 0 && m_nUnitDiv == C_UNT_PLAYER) {
                Application.targetFrameRate = 10;
                m_MotionNum = 16;
                m_MotionFrame = 16;
                GameMain.SetMessageLog(GameMain.m_PlayerData.m_PlayerUnit.m_strName + "は倒れた");
            }
        }

        if (m_MotionFrame > 1) {
            col = obj.GetComponent<Image>().color;

            // Alpha alternates every two frames. With 6 frames: frame 6 → 0.3, frames 5 and 4 →
            // 1.0, frames 3 and 2 → 0.3.
            if ((m_MotionFrame / 2) % 2 == 0) {
                obj.GetComponent<Image>().color = new Color(col.r, col.g, col.b, 1.0f);
            }
            else {
                obj.GetComponent<Image>().color = new Color(col.r, col.g, col.b, 0.3f);
            }

            m_MotionFrame--;

            bRet = true;
        }
        else {
            // The saved colour is restored with full alpha, whatever alpha was saved.
            obj.GetComponent<Image>().color = new Color(m_InitColorR, m_InitColorG, m_InitColorB, 1.0f);

            // Death is processed only after the blink ends, so the unit stays on its cell for the
            // whole animation.
            if (m_clsRealStatus.m_nNowHp <= 0) {
                // ゲームオーバーとユニットの掃除
                DeathProc();
            }

            m_MotionDep = null;
            m_MotionDst = null;
            m_MotionNum = 0;
            m_MotionFrame = 0;
            m_MotionDiv = 0;
            m_DamageArray = new ArrayList();
        }

        return bRet;
    }

    /// <summary>
    /// 目の前の座標を取得
    /// </summary>
    /// <returns></returns>
    public Pos GetForwordPos() {
        // The cell one step in the facing direction, where up is row minus 1. For a diagonal or
        // unknown code, the unit's own cell is returned.
        Pos clsPos;

        if (m_nDirection == C_DIR_UP) {
            clsPos = m_clsPos.Add(0, -1);
        }
        else if (m_nDirection == C_DIR_LEFT) {
            clsPos = m_clsPos.Add(-1, 0);
        }
        else if (m_nDirection == C_DIR_RIGHT) {
            clsPos = m_clsPos.Add(1, 0);
        }
        else if (m_nDirection == C_DIR_DOWN) {
            clsPos = m_clsPos.Add(0, 1);
        }
        else {
            clsPos = m_clsPos;
        }

        return clsPos;
    }

    /// <summary>
    /// 逆方向の座標を取得
    /// </summary>
    /// <returns></returns>
    public Pos GetBackPos() {

        // The mirror of GetForwordPos: the cell one step behind the facing direction, or the
        // unit's own cell for non-cardinal codes.
        Pos clsPos;

        if (m_nDirection == C_DIR_UP) {
            clsPos = m_clsPos.Add(0, 1);
        }
        else if (m_nDirection == C_DIR_LEFT) {
            clsPos = m_clsPos.Add(1, 0);
        }
        else if (m_nDirection == C_DIR_RIGHT) {
            clsPos = m_clsPos.Add(-1, 0);
        }
        else if (m_nDirection == C_DIR_DOWN) {
            clsPos = m_clsPos.Add(0, -1);
        }
        else {
            clsPos = m_clsPos;
        }

        return clsPos;
    }

    /// <summary>
    /// Raises the base level while the real-status experience reaches the table entry at the
    /// current level's index. Example: level 3 with experience at or above m_ExpTable[3] and
    /// m_ExpTable[4] but below m_ExpTable[5] ends at level 5. Growth for all gained levels is
    /// rolled at once, the unit is recomputed and HP refilled, and a panel and a sound follow.
    /// </summary>
    public static void LevelUpProc(UnitData ud, GameObject clsParent, bool messageDisp) {

        int num = 0;

        // The loop stops at the end of the experience table, so levels cannot pass its length.
        for (int i = ud.m_clsBaseStatus.m_nLevel; i < GameMain.m_ExpTable.Length; i++) {

            if (ud.m_clsRealStatus.m_lExp < GameMain.m_ExpTable[i]) { 
                break;
            }

            num++;
            ud.m_clsBaseStatus.m_nLevel++;
        }

        if (num > 0) {

            ud.m_clsBaseStatus.AddData(GetLevelUpStatus(ud, num, messageDisp));
            ud.SetRealStatus();
            // HP is refilled after the recomputation so it matches the new maximum.
            ud.m_clsRealStatus.m_nNowHp = ud.m_clsRealStatus.m_nMaxHp;

            // アイコン描画
            if (clsParent != null) {
                GameObject objLevelUp = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/LevelUpPanele"));
                objLevelUp.transform.SetParent(clsParent.transform, false);
            }

            GameMain.PlaySe("jingle05");
        }
    }


    /// <summary>
    /// Forces nUpNum levels. Each step sets base experience to the table entry for the current
    /// level, then raises the level. Example: level 4 and two levels set experience to
    /// m_ExpTable[4], then to m_ExpTable[5], ending at level 6. Real-status experience is not
    /// touched.
    /// </summary>
    public static void LevelUpProc(UnitData ud, GameObject clsParent, int nUpNum, bool messageDisp = false) {

        int num = 0;

        int plv = ud.m_clsBaseStatus.m_nLevel;
        for (int i = plv; i < (plv + nUpNum); i++) {

            // Adding the difference is the same as setting base experience to m_ExpTable at the
            // current level.
            ud.m_clsBaseStatus.m_lExp += GameMain.m_ExpTable[ud.m_clsBaseStatus.m_nLevel] - ud.m_clsBaseStatus.m_lExp; // 最低でも1上がる
            num++;
            ud.m_clsBaseStatus.m_nLevel++;
        }

        ud.m_clsBaseStatus.AddData(GetLevelUpStatus(ud, num,messageDisp));
        ud.SetRealStatus();
        ud.m_clsRealStatus.m_nNowHp = ud.m_clsRealStatus.m_nMaxHp;

        // アイコン描画
        if (clsParent != null) {
            GameObject objLevelUp = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/LevelUpPanele"));
            objLevelUp.transform.SetParent(clsParent.transform, false);
        }

    }

    /// <summary>
    /// Raises an enemy nUpNum levels with no experience bookkeeping, then rolls growth, recomputes
    /// and refills HP like the other level-up paths.
    /// </summary>
    public static void EnemyLevelUpProc(UnitData ud, GameObject clsParent, int nUpNum, bool messageDisp = false) {

        int num = 0;

        int plv = ud.m_clsBaseStatus.m_nLevel;
        for (int i = plv; i < (plv + nUpNum); i++) {
            num++;
            ud.m_clsBaseStatus.m_nLevel++;
        }

        ud.m_clsBaseStatus.AddData(GetLevelUpStatus(ud, num, messageDisp));
        ud.SetRealStatus();
        ud.m_clsRealStatus.m_nNowHp = ud.m_clsRealStatus.m_nMaxHp;

        // アイコン描画
        if (clsParent != null) {
            GameObject objLevelUp = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/LevelUpPanele"));
            objLevelUp.transform.SetParent(clsParent.transform, false);
        }

    }

    /// <summary>
    /// Rolls growth for nUp levels from the job's growth rates and returns it as a delta status to
    /// add to the base.
    /// </summary>
    public static Status GetLevelUpStatus(UnitData ud, int nUp, bool messageDisp) {

        Status status = new Status();
        Status grow = ud.m_clsJob.m_clsGrwRate;

        System.Text.StringBuilder strBld = new System.Text.StringBuilder();

        // Stamina is zeroed explicitly so that adding this delta leaves stamina as it was.
        status.m_nNowStamina = 0;
        status.m_nMaxStamina = 0;

        for (int i = 0; i < nUp; i++) {
            status.m_nMaxHp += GetGrwStatus(grow.m_nMaxHp);
            status.m_nStr += GetGrwStatus(grow.m_nStr);
            status.m_nVit += GetGrwStatus(grow.m_nVit);
            status.m_nDex += GetGrwStatus(grow.m_nDex);
            status.m_nAgi += GetGrwStatus(grow.m_nAgi);
            status.m_nInt += GetGrwStatus(grow.m_nInt);
            status.m_nMnd += GetGrwStatus(grow.m_nMnd);
            status.m_nLuc += GetGrwStatus(grow.m_nLuc);
        }

        if (messageDisp) {
            // メッセージ
            strBld.AppendLine(ud.m_strName + "はレベルが  " + nUp.ToString() + " 上がった");

            strBld.AppendLine("最大HPが " + status.m_nMaxHp.ToString() + "上がった");
            strBld.AppendLine("STRが " + status.m_nStr.ToString() + " 上がった");
            strBld.AppendLine("VITが " + status.m_nVit.ToString() + " 上がった");
            strBld.AppendLine("AGIが " + status.m_nAgi.ToString() + " 上がった");
            strBld.AppendLine("DEXが " + status.m_nDex.ToString() + " 上がった");
            strBld.AppendLine("INTが " + status.m_nInt.ToString() + " 上がった");
            strBld.AppendLine("MNDが " + status.m_nMnd.ToString() + " 上がった");
            strBld.AppendLine("LUCが " + status.m_nLuc.ToString() + " 上がった");

            GameMain.SetMessageLog(strBld.ToString());
        }

        return status;
    }

    /// <summary>
    /// Rates are in hundredths: each whole 100 is a guaranteed point and the rest is a percent
    /// chance of one more. Example: 150 gives 1 plus a 50% chance of 2; 80 gives 1 at 80%.
    /// </summary>
    public static int GetGrwStatus(int rate) {

        int ret = 0;

        int rnd = GameMain.rnd.Next(0, 100);


        ret += (rate / 100);

        if (rnd < ((rate % 100))) {
            ret++;
        }

        return ret;
    }

    /// <summary>
    /// Drops one level: experience goes back to the previous level's table entry, one level of
    /// growth is rolled again and taken off, the unit is recomputed and HP is capped.
    /// </summary>
    public static void LevelDownProc(UnitData ud, GameObject clsParent) {

        int num = 0;

        // Real and base experience are each reset from their own level; both levels match after
        // any SetRealStatus, since the real status copies the base.
        ud.m_clsRealStatus.m_lExp = GameMain.m_ExpTable[ud.m_clsRealStatus.m_nLevel - 1];
        ud.m_clsBaseStatus.m_lExp = GameMain.m_ExpTable[ud.m_clsBaseStatus.m_nLevel - 1];

        ud.m_clsBaseStatus.m_nLevel -= 1;

        // The amount removed is a new random roll, not the amount gained when the level was
        // reached.
        ud.m_clsBaseStatus.AddData(GetLevelDownStatus(ud, 1));
        ud.SetRealStatus();

        if (ud.m_clsRealStatus.m_nNowHp > ud.m_clsRealStatus.m_nMaxHp) {
            ud.m_clsRealStatus.m_nNowHp = ud.m_clsRealStatus.m_nMaxHp;
        }

        // アイコン描画
        if (clsParent != null) {
            GameObject objLevelDown = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/LevelDownPanel"));
            objLevelDown.transform.SetParent(clsParent.transform, false);
        }

        GameMain.PlaySe("magical28");
    }

    /// <summary>
    /// Returns a negative delta for one level from fresh growth rolls and always logs it; the
    /// logged values are negative numbers. nUp only appears in the message.
    /// </summary>
    public static Status GetLevelDownStatus(UnitData ud, int nUp) {

        Status status = new Status();

        Status grow = ud.m_clsJob.m_clsGrwRate;

        System.Text.StringBuilder strBld = new System.Text.StringBuilder();

        status.m_nNowStamina = 0;
        status.m_nMaxStamina = 0;

        status.m_nMaxHp = status.m_nMaxHp - GetGrwStatus(grow.m_nMaxHp);
        status.m_nStr = status.m_nStr - GetGrwStatus(grow.m_nStr);
        status.m_nVit = status.m_nVit - GetGrwStatus(grow.m_nVit);
        status.m_nDex = status.m_nDex - GetGrwStatus(grow.m_nDex);
        status.m_nAgi = status.m_nAgi - GetGrwStatus(grow.m_nAgi);
        status.m_nInt = status.m_nInt - GetGrwStatus(grow.m_nInt);
        status.m_nMnd = status.m_nMnd - GetGrwStatus(grow.m_nMnd);
        status.m_nLuc = status.m_nLuc - GetGrwStatus(grow.m_nLuc);

        // メッセージ
        strBld.AppendLine("レベルが  " + nUp.ToString() + " 下がった");

        strBld.AppendLine("最大HPが " + status.m_nMaxHp.ToString("0") + "下がった");
        strBld.AppendLine("STRが " + status.m_nStr.ToString("0") + " 下がった");
        strBld.AppendLine("VITが " + status.m_nVit.ToString("0") + " 下がった");
        strBld.AppendLine("AGIが " + status.m_nAgi.ToString("0") + " 下がった");
        strBld.AppendLine("DEXが " + status.m_nDex.ToString("0") + " 下がった");
        strBld.AppendLine("INTが " + status.m_nInt.ToString("0") + " 下がった");
        strBld.AppendLine("MNDが " + status.m_nMnd.ToString("0") + " 下がった");
        strBld.AppendLine("LUCが " + status.m_nLuc.ToString("0") + " 下がった");

        GameMain.SetMessageLog(strBld.ToString());

        return status;
    }

    /// <summary>
    /// 経験値取得プロシージャ情報
    /// </summary>
    /// <param name="nExp"></param>
    public void GetExpProc(int nExp) {

        // 割合加算 + 修正値加算
        int adjustExp = Mathf.CeilToInt(nExp * (1 + m_clsRealStatus.m_nGetExpRate / 100.0f));

        // ダンジョンデバフ
        float debuff = 1;
        // Bit 4 of the dungeon's limit flags halves the gained experience. Example: 40 experience
        // at a 50 rate gives 60, and 30 with the halving.
        if ((GameMain.m_AdvInf.m_NowDungeonData.m_nLimit & 4) == 4) {
            debuff = 0.5f;
        }

        // 通常経験値
        m_clsRealStatus.m_lExp += Mathf.CeilToInt(adjustExp * debuff);
        m_clsBaseStatus.m_lExp += Mathf.CeilToInt(adjustExp * debuff);

        // The lifetime total gets the bonus-adjusted amount without the dungeon halving.
        m_clsRealStatus.m_lAllExp += adjustExp;
        m_clsBaseStatus.m_lAllExp += adjustExp;

        GameMain.SetMessageLog(m_strName + "は" + Mathf.CeilToInt(adjustExp * debuff) + "の経験値を獲得した");
    }

    /// <summary>
    /// 敵を倒した際の処理
    /// </summary>
    public void DeathProc() {

        // A pet-connect buff runs its death timing before the rest of the cleanup.
        if (CheckBuff(BuffData.C_DIV_PET_CONNECT)) {
            ExecuteBuff(BuffData.C_TMG_DEATH);
        }


        // The enemy entry is matched by reference to this object, not by position.
        if (m_nUnitDiv == UnitData.C_UNT_ENEMY) {

            DungeonObject clsEnemyObj;
            for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count; i++) {

                clsEnemyObj = (DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[i];
                if (((EnemyData)clsEnemyObj.m_Value).m_EnemeyUnit == this) {

                    EnemyData cData = (EnemyData)clsEnemyObj.m_Value;


                    int cnt = 0;

                    UnitData uData = GameMain.m_PlayerData.m_PlayerUnit;

                    // Gold is scaled by the player's gold rate and rounded up, for example 30 at a
                    // 20 rate gives 36. The adventure tally adds the unscaled amount.
                    int drop = Mathf.CeilToInt(cData.m_DropGold * (1 + uData.m_clsRealStatus.m_nGetGoldRate / 100.0f));
                    uData.m_clsBaseStatus.m_lGold += drop;
                    GameMain.m_AdvInf.m_GetGold += cData.m_DropGold;

                    GameMain.SetMessageLog(cData.m_EnemeyUnit.m_strName + "を倒した：経験[" + cData.m_DropExp + "] 金[" + drop + "]");

                    // 主人公の経験値データ入力
                    GameMain.m_PlayerData.m_PlayerUnit.GetExpProc(cData.m_DropExp);

                    // 主人公のレベルアップ処理
                    UnitData.LevelUpProc(GameMain.m_PlayerData.m_PlayerUnit, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos), true);

                    // 友軍の経験値データ入力
                    for (int j = 0; j < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; j++) {

                        FriendData fData = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[j];

                        // Only friends flagged to gain experience get experience, level-ups and
                        // job experience from the kill.
                        if (fData.m_ExpAddFlg == 1) {

                            cnt = 0;
                            // 友軍の経験値データ入力
                            fData.m_FriendUnit.GetExpProc(cData.m_DropExp);

                            // 友軍のレベルアップ処理
                            UnitData.LevelUpProc(fData.m_FriendUnit, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(fData.m_FriendUnit.m_clsPos), true);

                            // 友軍の職業経験値データ入力
                            Job jData = fData.m_FriendUnit.m_clsJob;
                            // Job experience is scaled by the friend's job-experience rate. The
                            // job level then rises once for each consecutive table entry from the
                            // current job level that the total reaches.
                            jData.m_lExp += Mathf.CeilToInt(cData.m_DropExp * (1 + fData.m_FriendUnit.m_clsRealStatus.m_nGetJobExpRate / 100.0f));
                            for (int num = jData.m_nJobLevel; num < GameMain.m_JobExpTable[jData.m_nJobNo].Length; num++) {

                                if (jData.m_lExp >= GameMain.m_JobExpTable[jData.m_nJobNo][num]) {
                                    jData.m_nJobLevel++;
                                    cnt++;
                                }
                                else {
                                    break;
                                }

                            }

                            if (cnt > 0) {
                                GameMain.SetMessageLog(fData.m_FriendUnit.m_strName + "の召喚時レベルが" + jData.m_nJobLevel+ "になった");
                            }
                        }
                    }


                    // モンスター図鑑入力
                    int mId = m_nUnitId;
                    // The monster id is added only if it is not in the record yet; the record is
                    // then kept sorted and the collection menu is flagged to refresh.
                    for (int j = 0; j < GameMain.m_PlayerData.m_MonsterRecord.Count; j++) {
                        if (((int)GameMain.m_PlayerData.m_MonsterRecord[j]) == m_nUnitId) {
                            mId = -1;
                            break;
                        }
                    }

                    if (mId != -1) {
                        GameMain.m_PlayerData.m_MonsterRecord.Add(mId);
                        GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_COLLECTION].GetComponent<MenuCollection>().m_MonsterUpdateFlg = true;
                        GameMain.m_PlayerData.m_MonsterRecord.Sort();
                    }

                    // レジェンド図鑑入力
                    LegendData.SetCollection(LegendData.C_TYPE_MONSATER, ((EnemyData)clsEnemyObj.m_Value).m_EnemeyUnit.m_nUnitId);

                    // An absolute drop always appears. Otherwise one roll serves both drops, so
                    // the second rate acts as a cumulative threshold. Example: rates 10 and 25
                    // give item 1 on 0–9 and item 2 on 10–24.
                    if (cData.m_AbsoluteDropItem == null) {
                        // 敵ドロップ
                        ItemData item = null;

                        int rnd = GameMain.rnd.Next(0, 100);

                        if (rnd < cData.m_DropRate1) {
                            item = ItemData.Create(cData.m_DropItem1, true);
                            if (item != null) {
                                DungeonObject.CreateItemObject(cData.m_EnemeyUnit.m_clsPos, item);
                            }
                        } else if (rnd < cData.m_DropRate2) {
                            item = ItemData.Create(cData.m_DropItem2, true);
                            if (item != null) {
                                DungeonObject.CreateItemObject(cData.m_EnemeyUnit.m_clsPos, item);
                            }
                        }                        
                    }

                    else {
                        // 絶対ドロップ
                        DungeonObject.CreateItemObject(cData.m_EnemeyUnit.m_clsPos, cData.m_AbsoluteDropItem);
                    }

                    // The entry is removed and i stepped back so the loop continues over the
                    // shifted list.
                    GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.RemoveAt(i);
                    i--;
                }
            }
        }
        else if (m_nUnitDiv == UnitData.C_UNT_PLAYER) {

            // 賢者の石
            int no = GameMain.m_PlayerData.CheckBag(90);

            // The bag item with id 90 revives the player at 1 HP, restores 30 frames per second
            // and runs skill 217. The return skips the cleanup at the end, so the unit stays on
            // the map with its buffs.
            if (no != -1)
            {
                GameMain.m_PlayerData.m_BagItemArray.RemoveAt(no);
                GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp = 1;

                Application.targetFrameRate = 30;

                ((SkillData)GameMain.m_SkillMaster[217]).ExecuteSkill(SkillData.C_TMG_SKILL_EXECUTE, GameMain.m_PlayerData.m_PlayerUnit, null);


                GameMain.SetMessageLog("賢者の石が光り輝き" + m_strName + "は立ち上がった");
                return;
            }

            // ゲームオーバー
            GameObject Obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/DeathMessage"));

            // The game-over message is placed under the shared message object, which is then
            // shown.
            Obj.name = "DeathMessage";
            Obj.transform.SetParent(GameMain.m_MessageObject.transform, false);

            GameMain.m_MessageObject.SetActive(true);

            // CM
            int rnd = GameMain.rnd.Next(0, 100);

            // In 70% of deaths, outside dungeon 18, the two objects found by name are hidden.
            if (rnd < 70 && GameMain.m_AdvInf.m_nDungeonId != 18) {
                GameObject.Find("CMMessage").SetActive(false);
                GameObject.Find("CMButton").SetActive(false);
            }

            GameMain.m_GameDispObject.GetComponent<GameDisp>().m_DethsFlg = true;
        }
        else {
            // For friends, the first matching FriendData entry is removed and the search stops.
            for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; i++) {
                if (((FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[i]).m_FriendUnit == this) {
                    GameMain.SetMessageLog(((FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[i]).m_FriendUnit.m_strName + "は倒れた");
                    GameMain.m_AdvInf.m_NowMapData.m_FriendArray.RemoveAt(i);
                    i--;
                    break;
                }
            }
        }

        // 状態異常クリア
        m_clsRealStatus.m_arrBuffer = new ArrayList();

        // スタックからユニットデータを除外
        GameMain.m_AdvInf.m_NowMapData.m_MapData[m_clsPos.pY][m_clsPos.pX].m_UnitData = null;
        // The cell is cleared using m_clsPos and the unit's object is destroyed, including for a
        // player at game over.
        UnityEngine.Object.Destroy(GameMain.m_AdvInf.m_NowMapData.m_MapData[m_clsPos.pY][m_clsPos.pX].m_UnitObject);

        m_MotionDep = null;
        m_MotionDst = null;
        m_MotionNum = 0;
        m_MotionFrame = 0;
        m_MotionDiv = 0;
    }

    /// <summary>
    /// バフ処理
    /// </summary>
    public int ExecuteBuff(int nTiming) {
        // Runs every buff at the given timing and returns the last negative result, or 0. The unit
        // is then handed to BuffData.Delete. MotionSet treats -1 as a cancelled action.
        int nRet;
        int nResult = 0;

        for (int i = 0; i < m_clsRealStatus.m_arrBuffer.Count; i++) {
            nRet = ((BuffData)m_clsRealStatus.m_arrBuffer[i]).ExecuteBuff(nTiming);
            if (nRet < 0) {
                nResult = nRet;
            }
        }

        BuffData.Delete(this);

        return nResult;
    }

    /// <summary>
    /// バフ設定
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="nDiv"></param>
    /// <param name="status"></param>
    /// <param name="end"></param>
    /// <param name="imageIndex"></param>
    public void SetBuff(string strName, int nDiv, Status status, int end, int imageIndex) {

        // Adds a buff unless blocked, resisted or already present. With the same division and
        // name, it only resets the duration.
        ArrayList arrBuff = m_clsRealStatus.m_arrBuffer;
        BuffData bf;

        int nInvalidType = BuffData.BuffToType(nDiv);
        int nReduceType = BuffData.BuffToLittleType(nDiv);
        int cnt = 0;

        // Without the game display object, no buff is applied at all.
        if (GameMain.m_GameDispObject == null) {
            return;
        }

        // A buff barrier blocks the listed divisions and runs its buff-set timing instead.
        if (this.CheckBuff(BuffData.C_DIV_BUFF_BARRIER)) {
            if (nDiv == 1 || nDiv == 2 || nDiv == 3 || nDiv == 4 || nDiv == 6 || nDiv == 8 || nDiv == 10 || nDiv == 11) {
                this.ExecuteBuff(BuffData.C_TMG_BUFF_SET);
                return;
            }
        }

        // 効かない
        if (nInvalidType != -1 && this.m_clsRealStatus.CheckTypeList(nInvalidType)) {
            GameMain.SetMessageLog(m_strName + "に" + strName + "は効果がなかった");
            return;
        }

        // A resistance type gives a 20% chance per equipment slot whose type effect is 0 and whose
        // extra value text equals the type number. Example: two matching slots give 40%; having
        // the type with no matching slot gives 0%.
        if (nReduceType != -1) {
            if (this.m_clsRealStatus.CheckTypeList(nReduceType)) {
                // 効かない
                for (int i = 0; i < this.m_arrEquipe.Length; i++) {
                    if (m_arrEquipe[i] != null) {
                        for (int j = 0; j < this.m_arrEquipe[i].m_arrSlot.Count; j++) {
                            if (((EquipeTypeData)this.m_arrEquipe[i].m_arrSlot[j]).m_nTypeEffect == 0 && ((EquipeTypeData)this.m_arrEquipe[i].m_arrSlot[j]).m_strExtraValue == nReduceType.ToString()) {
                                cnt++;
                            }
                        }
                    }
                }

                // 対象の装備数 ＊ 20% の確率で発動
                if (GameMain.rnd.Next(0, 100) < cnt * 20) {
                    GameMain.SetMessageLog(this.m_strName + "に" + strName + "は効果がなかった");
                    return;
                }
            }
        }

        // 存在チェック
        for (int i = 0; i < arrBuff.Count; i++) {
            bf = (BuffData)arrBuff[i];
            if (nDiv == bf.m_nDiv && bf.m_strName == strName) { // 重ねがけ不可
                bf.m_nEnd = end;
                GameMain.SetMessageLog(m_strName + "は" + strName + "の状態になった");
                return;
            }
        }
        
        // 追加
        BuffData bfData = new BuffData(strName, nDiv, status, end, imageIndex, this, true);
        arrBuff.Add(bfData);
    }

    /// <summary>
    /// バフ確認
    /// </summary>
    /// <param name="nDiv"></param>
    /// <returns></returns>
    public bool CheckBuff(int nDiv) {

        // Returns on the first buff with the given division.
        ArrayList arrBuff = m_clsRealStatus.m_arrBuffer;
        BuffData data;

        for (int i = 0; i < arrBuff.Count; i++) {
            data = (BuffData)arrBuff[i];
            if (nDiv == data.m_nDiv) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// バフ確認
    /// </summary>
    /// <param name="nDiv"></param>
    /// <returns></returns>
    public BuffData GetBuffData(int nDiv) {

        // Returns the first buff with the given division, or null when none is present.
        ArrayList arrBuff = m_clsRealStatus.m_arrBuffer;
        BuffData data;

        for (int i = 0; i < arrBuff.Count; i++) {
            data = (BuffData)arrBuff[i];
            if (nDiv == data.m_nDiv) {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// アイテム取得
    /// </summary>
    /// <returns></returns>
    public ItemData ItemGet() {

        // Moves the item on this unit's cell into the player's bag when there is room, always
        // using the player data whichever unit calls. The item is returned even when the bag is
        // full.
        ItemData iData = null;
        MapData.CellData cData = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_clsPos);


        if (cData.m_Item != null) {

            iData = (ItemData)cData.m_Item.m_Value;

            // Room means the count is below the maximum, so a bag at its maximum refuses the
            // pickup.
            if (GameMain.m_PlayerData.m_BagItemMax > GameMain.m_PlayerData.m_BagItemArray.Count) {
                GameMain.SetMessageLog(iData.GetName() + "を拾いました");
                GameMain.m_PlayerData.m_BagItemArray.Add(iData);
                ItemData.ItemCollectionUpdate(iData);

                for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count; i++) {
                    // The map entry at the same position is removed. The cell's item and object
                    // are cleared only when such an entry is found.
                    if (cData.m_Item.m_Pos.Compare(((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i]).m_Pos)) {
                        GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt(i);
                        cData.m_Item = null;
                        UnityEngine.Object.Destroy(cData.m_ItemObject);
                        cData.m_ItemObject = null;
                        break;
                    }
                }

                GameMain.PlaySe("onepoint07");

            }
            else {
                GameMain.SetMessageLog("持ち物がいっぱいなため" + iData.GetName() + "を拾えませんでした");
            }
        }

        return iData;
    }

    /// <summary>
    /// アイテム取得(引数指定)
    /// </summary>
    /// <returns></returns>
    public void ItemGet(ItemData clsItem) {

        // Adds a given item to the player's bag when there is room. When the bag is full, only a
        // message is logged and the item is placed nowhere.
        ItemData iData = clsItem;


        if (GameMain.m_PlayerData.m_BagItemMax > GameMain.m_PlayerData.m_BagItemArray.Count) {
            GameMain.SetMessageLog(iData.GetName() + "を手に入れました");
            GameMain.m_PlayerData.m_BagItemArray.Add(iData);
            ItemData.ItemCollectionUpdate(iData);
        }
        else {
            GameMain.SetMessageLog("持ち物がいっぱいなため" + iData.GetName() + "を入手できませんでした");
        }
    }

    /// <summary>
    /// アイテム装備
    /// </summary>
    /// <param name="nTarget"></param>
    /// <returns></returns>
    public int ItemEquipe(ItemData clsItem, int itemFrom) {

        // Chooses the slot for the item and lists occupied slots that must be released first,
        // checks that the bag can take them, releases them, then places the item. It returns the
        // slot index or -1.
        int no;
        ArrayList unselectable = new ArrayList();
        ArrayList baglist = GameMain.m_PlayerData.m_BagItemArray;
        int ceq = -1;

        // ゲーム画面において、アイテム名を設定
        clsItem.SetRealStatus(clsItem);

        switch (clsItem.m_nItemDivEquipe) {
            case 0: // 手

                // For hand division 0, slots 0 then 1 are tried: the first empty one is taken, but
                // a slot holding a hand-division-1 item stops the search. If no slot is found,
                // slot 0 is released and reused.
                if (clsItem.m_nItemDivHand == 0) {
                    for (int i = 0; i < 2; i++) {
                        if (m_arrEquipe[0 + i] != null && m_arrEquipe[0 + i].m_nItemDivHand == 1) {

                            break;
                        }
                        else if (m_arrEquipe[0 + i] == null) {
                            ceq = 0 + i;
                            break;
                        }
                    }

                    if (ceq == -1) {
                        unselectable.Add(0);
                        ceq = 0;
                    }
                }
                else {
                    // Any other hand division releases both filled hand slots and uses slot 0.
                    for (int i = 0; i < 2; i++) {
                        if (m_arrEquipe[0 + i] != null) {
                            unselectable.Add(0 + i);
                        }
                    }

                    ceq = 0;
                }

                break;

            case 1: // 頭

                // Head, body and foot each have one slot, which is released if it is filled.
                if (m_arrEquipe[2] != null) {

                    unselectable.Add(2);
                }

                ceq = 2;

                break;

            case 2: // 体

                if (m_arrEquipe[3] != null) {
                    unselectable.Add(3);
                }

                ceq = 3;

                break;

            case 3: // 足

                if (m_arrEquipe[4] != null) {
                    unselectable.Add(4);
                }

                ceq = 4;

                break;

            case 4: // 装飾品

                // The first empty accessory slot is used; with both filled, slot 5 is released and
                // reused.
                for (int i = 0; i < 2; i++) {
                    if (m_arrEquipe[5 + i] == null) {
                        ceq = 5 + i;
                        break;
                    }
                }

                if (ceq == -1) {
                    unselectable.Add(5);
                    ceq = 5;
                }

                break;
        }

        int cnt = 0;
        if (itemFrom == 1) {
            cnt++;
        }

        // The bag must hold the released items; the minus one counts the new item leaving the bag,
        // and itemFrom 1 adds one more. Example: 19 of 20 with two releases and itemFrom 0 gives
        // 19 + 1 + 0 = 20, which is allowed.
        if (baglist.Count + (unselectable.Count - 1) + cnt > GameMain.m_PlayerData.m_BagItemMax) {
            MessageData.DispMessage(1); // これ以上もてません
            return -1;
        }

        int nRet;

        // Any failed release returns -1 at once, after the earlier slots in the list were already
        // released.
        for (int i = 0; i < unselectable.Count; i++) {
            no = (int)unselectable[i];
            nRet = ItemRelease(no, itemFrom);

            if (nRet < 0) {
                return -1;
            }
        }

        // The slot is filled without a stat recomputation here; ItemRelease recomputed only for
        // the slots it emptied.
        m_arrEquipe[ceq] = clsItem;

        return ceq;
    }

    /// <summary>
    /// アイテム解除
    /// </summary>
    /// <param name="nTarget"></param>
    /// <returns></returns>
    public int ItemRelease(int nTarget, int itemFrom) {

        // Moves an equipped item of the player unit into the bag, whichever unit calls. It returns
        // 0, or -1 when the slot is empty, the bag is full or the item cannot be removed.
        ItemData item;
        int addresult = 0;

        if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[nTarget] == null) {
            return -1;
        }

        // itemFrom 0 allows one slot more. Example: a bag at 20 of 20 passes with itemFrom 0 (19
        // is below 20) and fails with itemFrom 1.
        if (itemFrom == 0) {
            addresult = -1;
        }

        if (GameMain.m_PlayerData.m_BagItemArray.Count + addresult >= GameMain.m_PlayerData.m_BagItemMax) {
            MessageData.DispMessage(1); // これ以上もてません
            return -1;
        }

        if (GameMain.m_GameDispObject != null) {
            // The curse check runs only while the game display exists; a positive mode-3 result
            // keeps the item equipped.
            if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[nTarget].ExecuteEquipeTypeArray(null, 3) > 0) {

                MessageData mData = new MessageData(0, "呪われている","この装備は呪われているためダンジョン内では外せない");
                mData.DispMessage();
                return -1;
            }
        }




        item = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[nTarget];
        GameMain.m_PlayerData.m_BagItemArray.Add(item);
        GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[nTarget] = null;
        // Stats are recomputed at once and the bag menu is rebuilt, so both reflect the removal.
        GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
        GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>().BagItemInitialize();

        return 0;
    }

    /// <summary>
    /// Counts matching slots across all equipment, so one item with two matching slots counts
    /// twice.
    /// </summary>
    public int GetEquipeTypeNum(int index) {

        int num = 0;

        for (int i = 0; i < m_arrEquipe.Length; i++) {
            if (m_arrEquipe[i] != null) {
                for (int j = 0; j < m_arrEquipe[i].m_arrSlot.Count; j++) {
                    if (((EquipeTypeData)m_arrEquipe[i].m_arrSlot[j]).m_nTypeId == index) {
                        num++;
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// アイテムを投げる
    /// </summary>
    /// <param name="cnt"></param>
    public void ItemThrow(ItemData clsItem) {

        // Starts a flying object from a copy of the player's position, using the item's icon and a
        // white colour. A null item does nothing.
        if (clsItem == null) return;

        DungeonObject.CreateFlyingObject(2, GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.Clone(), 
            clsItem, this, ItemData.m_arrIcon[clsItem.m_nImageIndex], new Color(1.0f, 1.0f, 1.0f), 0);
    }

    /// <summary>
    /// Subtracts the target's Vit and floors at 0; for example, 12 against Vit 15 gives 0.
    /// </summary>
    public static int NormalDamageCommonCulc(int nDamage, UnitData from, UnitData to) {

        int dmg = nDamage - to.m_clsRealStatus.m_nVit;
        if (dmg < 0) {
            dmg = 0;
        }

        return dmg;
    }
}
