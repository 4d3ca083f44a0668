/*
 * Holds one enemy's table data and runs its turn-by-turn behaviour on the dungeon map. The row
 * constructor parses a row of split text into a template EnemyData. Create clones that template
 * into a live enemy with a chosen AI number, and CreateObject or CreateObject_Transform puts its
 * image on screen and writes it into the current map cell. Each turn EnemyAiProc picks a target
 * among the player and friend units, then switches on m_AINo to queue motions through
 * UnitData.MotionSet, using the movement helpers, OutRangeAttack and MovePermission. All map,
 * player and random state comes from GameMain's static fields, and m_AiCnt carries each AI's
 * multi-turn pattern from one call to the next.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields are public and are filled either by the row constructor, for a template, or by Create,
/// for a live copy. The column constants index the split row, and the C_AI_ constants are the
/// values EnemyAiProc switches on.
/// </summary>
public class EnemyData
{
    /// <summary>
    /// Column indexes into the string array passed to the row constructor. Every field is read by
    /// fixed position, so this order must match the data rows exactly.
    /// </summary>
    public const int C_DATA_COL_ID = 0;

    public const int C_DATA_COL_NAM = 1;

    public const int C_DATA_COL_JOB = 2;

    public const int C_DATA_COL_IMG = 3;

    public const int C_DATA_COL_CAPTURE = 4;

    public const int C_DATA_COL_SIZE = 5;

    /// <summary>
    /// The colour column holds three ';'-separated floats read as r, g and b. Any further parts are
    /// ignored, and alpha is left to the Color constructor's default of 1.
    /// </summary>
    public const int C_DATA_COL_COL = 6;

    public const int C_DATA_COL_HP = 7;

    public const int C_DATA_COL_STR = 8;

    public const int C_DATA_COL_VIT = 9;

    public const int C_DATA_COL_DEX = 10;

    public const int C_DATA_COL_AGI = 11;

    public const int C_DATA_COL_INT = 12;

    public const int C_DATA_COL_MND = 13;

    public const int C_DATA_COL_LUC = 14;

    public const int C_DATA_COL_EXP = 15;

    public const int C_DATA_COL_GLD = 16;

    public const int C_DATA_COL_EYE = 17;

    /// <summary>
    /// The steal, drop and type columns hold ';'-separated pairs or lists and may be empty. The
    /// constructor turns an empty pair column into an item id of -1.
    /// </summary>
    public const int C_DATA_COL_STEEL = 18;

    public const int C_DATA_COL_DROP1 = 19;

    public const int C_DATA_COL_DROP2 = 20;

    public const int C_DATA_COL_TYPE = 21;

    /// <summary>
    /// This is the highest column read, and it is read without a length check, so every row needs
    /// at least 23 entries.
    /// </summary>
    public const int C_DATA_COL_CLCOMMET = 22;

    /// <summary>
    /// Values for m_AINo. EnemyAiProc switches on them once when a target is in sight and again,
    /// with a smaller set of cases, when none is. A value with no case in the relevant switch
    /// leaves the enemy idle in that situation.
    /// </summary>
    public const int C_AI_WALK = 0;

    public const int C_AI_STOP = 1;

    public const int C_AI_SERCH = 2;

    public const int C_AI_FIRE = 3;

    public const int C_AI_HELFIRE = 4;

    public const int C_AI_HIFIRE = 5;

    public const int C_AI_BLACK = 6;

    public const int C_AI_POISON = 7;

    public const int C_AI_DEATH = 8;

    public const int C_AI_WEPONNOCK = 9;

    public const int C_AI_RESERVE = 10;

    public const int C_AI_GOLEM = 11;

    public const int C_AI_LIZARD = 12;

    public const int C_AI_WEPONBREAK = 13;

    public const int C_AI_SUMI = 14;

    public const int C_AI_DORAGON = 15;

    public const int C_AI_WYVERN = 16;

    public const int C_AI_LEVELDOWN = 17;

    public const int C_AI_ASIBARAI = 18;

    public const int C_AI_MAOU_1 = 19;

    public const int C_AI_MAOU_2 = 20;

    public const int C_AI_PENGUIN = 21;

    public const int C_AI_STAMINA = 22;

    public const int C_AI_QUEEN = 23;

    public const int C_AI_STEAL = 24;

    public const int C_AI_WAITFIRE = 25;

    public const int C_AI_DEVILEYE = 26;

    public const int C_AI_KUJIRA = 27;

    public const int C_AI_ARMOR = 28;

    public const int C_AI_NECROMANCER = 29;

    public const int C_AI_MAOU_RE_BASE = 30;

    public const int C_AI_MAOU_RE_RIGHT = 31;

    public const int C_AI_MAOU_RE_LEFT = 32;

    public const int C_AI_SPEED_MOVE = 33;

    public const int C_AI_KYOUGEKI = 34;

    public const int C_AI_MINOTAUROS = 35;

    /// <summary>
    /// Neither switch in EnemyAiProc has a case for this value, so an enemy with it never acts
    /// through that method.
    /// </summary>
    public const int C_AI_NONE = 36;

    public const int C_AI_GERYUON = 38;

    public const int C_AI_DEVIL_LEADER = 39;

    public const int C_AI_SATAN = 40;

    public const int C_AI_BERUZEBUBU = 41;

    public const int C_AI_LUCIFER = 42;

    public const int C_AI_HIGH_STAMINA = 43;

    public const int C_AI_ROOT_MOVE = 44;

    public const int C_AI_LAST_HERO = 45;

    public const int C_AI_ROOT_FIRE = 46;

    /// <summary>
    /// The unit record shared with the map. CreateObject stores this same object in the cell's
    /// m_UnitData, and every position, status and motion call in this class goes through it.
    /// </summary>
    public UnitData m_EnemeyUnit;

    /// <summary>
    /// The tint that SammonEnemy passes to CreateObject for the unit image. Create copies it
    /// component by component.
    /// </summary>
    public Color m_Color;

    /// <summary>
    /// Selects the behaviour branch in EnemyAiProc. The C_AI_SATAN and C_AI_BERUZEBUBU branches
    /// rewrite it at runtime to move the enemy on to its next form.
    /// </summary>
    public int m_AINo;

    public int m_DropExp;

    public int m_DropGold;

    /// <summary>
    /// Sight range in Manhattan cells: a target counts only when |pX| + |pY| of its offset is at
    /// most this value.
    /// </summary>
    public int m_Eye;

    /// <summary>
    /// Parsed from the capture column and copied by Create; no method in this class reads it.
    /// </summary>
    public int m_CaptureFlg;

    /// <summary>
    /// Chooses which sprites GetEnemyImage keeps, and the image size and UnitChip handling in both
    /// CreateObject methods. It must be set before GetEnemyImage is called.
    /// </summary>
    public int m_Size;

    /// <summary>
    /// Set to -1 when the steal column is empty. Otherwise it holds the first value of the pair,
    /// and m_SteelRate holds the second.
    /// </summary>
    public int m_SteelItem;

    public int m_SteelRate;

    /// <summary>
    /// Set to -1 when the first drop column is empty. Otherwise it holds the pair's first value,
    /// and m_DropRate1 holds its second.
    /// </summary>
    public int m_DropItem1;

    public int m_DropRate1;

    public int m_DropItem2;

    /// <summary>
    /// Stored as a running total: the second pair's rate is added to m_DropRate1, so the two rates
    /// form consecutive thresholds. With drop columns "5;10" and "7;15", m_DropRate1 is 10 and
    /// m_DropRate2 is 25. If the first drop column is empty, m_DropRate1 keeps its default of 0 and
    /// m_DropRate2 is just the second rate.
    /// </summary>
    public int m_DropRate2;

    /// <summary>
    /// Null after both constructors and not copied by Create. The C_AI_STEAL branch stops attacking
    /// and only flees once this is non-null.
    /// </summary>
    public ItemData m_AbsoluteDropItem;

    /// <summary>
    /// Text of the comment column, stored as read and copied by Create.
    /// </summary>
    public string m_ClComment;

    /// <summary>
    /// A per-enemy turn counter whose meaning depends on m_AINo. It can be a position in a
    /// multi-turn cycle, a summon count, a shot count, or the heading code for route wandering.
    /// Instances from Create start at 0, and each form change resets it so the new form starts its
    /// pattern from the beginning.
    /// </summary>
    private int m_AiCnt;

    /// <summary>
    /// Builds an empty shell for Create to fill. The numeric fields stay at 0 and the unit is a
    /// fresh UnitData.
    /// </summary>
    public EnemyData()
    {
        this.m_EnemeyUnit = new UnitData();
        this.m_AINo = 0;
        this.m_AiCnt = 0;
        this.m_AbsoluteDropItem = null;
    }

    /// <summary>
    /// Parses one split data row into a template enemy. Every numeric column goes through int.Parse
    /// or float.Parse, so a missing or non-numeric value throws and no object is produced. Current
    /// HP and stamina are set to their maxima, so the template starts at full strength.
    /// </summary>
    public EnemyData(string[] strData)
    {
        this.m_EnemeyUnit = new UnitData();
        this.m_EnemeyUnit.m_nUnitId = int.Parse(strData[C_DATA_COL_ID]);
        // Marks the unit with UnitData.C_UNT_ENEMY. The id, name, job and image index come
        // straight from their columns, and the job id is handed to Job.JobCreate.
        this.m_EnemeyUnit.m_nUnitDiv = UnitData.C_UNT_ENEMY;
        this.m_EnemeyUnit.m_strName = strData[C_DATA_COL_NAM];
        this.m_EnemeyUnit.m_clsJob = Job.JobCreate(int.Parse(strData[C_DATA_COL_JOB]));
        this.m_EnemeyUnit.m_nImageIndex = int.Parse(strData[C_DATA_COL_IMG]);
        // Splits the colour column into its parts. For example, "1;0.5;0.5" gives r 1, g 0.5, b
        // 0.5 and alpha 1.
        string[] arrData = strData[C_DATA_COL_COL].Split(new char[]
        {
            ';'
        });
        this.m_Color = new Color(float.Parse(arrData[0]), float.Parse(arrData[1]), float.Parse(arrData[2]));
        this.m_CaptureFlg = int.Parse(strData[C_DATA_COL_CAPTURE]);
        this.m_Size = int.Parse(strData[C_DATA_COL_SIZE]);
        // m_Size is parsed on the line above because GetEnemyImage reads it to decide which
        // sprites to return. Swapping these two lines would load sprites by the default size of 0.
        this.m_EnemeyUnit.m_sprImage = this.GetEnemyImage(this.m_EnemeyUnit.m_nImageIndex);
        Status clsBaseStatus = this.m_EnemeyUnit.m_clsBaseStatus;
        clsBaseStatus.m_nMaxHp = int.Parse(strData[C_DATA_COL_HP]);
        clsBaseStatus.m_nStr = int.Parse(strData[C_DATA_COL_STR]);
        clsBaseStatus.m_nVit = int.Parse(strData[C_DATA_COL_VIT]);
        clsBaseStatus.m_nDex = int.Parse(strData[C_DATA_COL_DEX]);
        clsBaseStatus.m_nAgi = int.Parse(strData[C_DATA_COL_AGI]);
        clsBaseStatus.m_nInt = int.Parse(strData[C_DATA_COL_INT]);
        clsBaseStatus.m_nMnd = int.Parse(strData[C_DATA_COL_MND]);
        clsBaseStatus.m_nLuc = int.Parse(strData[C_DATA_COL_LUC]);
        // Current values are taken from the base maxima just parsed. Stamina has no column of its
        // own, so it takes whatever m_nMaxStamina the base status already holds.
        this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp = clsBaseStatus.m_nMaxHp;
        this.m_EnemeyUnit.m_clsRealStatus.m_nNowStamina = clsBaseStatus.m_nMaxStamina;
        this.m_DropExp = int.Parse(strData[C_DATA_COL_EXP]);
        this.m_DropGold = int.Parse(strData[C_DATA_COL_GLD]);
        this.m_Eye = int.Parse(strData[C_DATA_COL_EYE]);
        this.m_AbsoluteDropItem = null;
        this.m_ClComment = strData[C_DATA_COL_CLCOMMET];
        // The steal, drop and type columns are parsed inside this block. Each pair column is
        // written as item and rate separated by ';'.
        if (strData.Length > 18)
        {
            // An empty pair column stores an id of -1 and leaves the rate at 0. The same rule
            // applies to both drop columns below.
            if (strData[C_DATA_COL_STEEL] != string.Empty)
            {
                arrData = strData[C_DATA_COL_STEEL].Split(new char[]
                {
                    ';'
                });
                this.m_SteelItem = int.Parse(arrData[0]);
                this.m_SteelRate = int.Parse(arrData[1]);
            }
            else
            {
                this.m_SteelItem = -1;
            }
            if (strData[C_DATA_COL_DROP1] != string.Empty)
            {
                arrData = strData[C_DATA_COL_DROP1].Split(new char[]
                {
                    ';'
                });
                this.m_DropItem1 = int.Parse(arrData[0]);
                this.m_DropRate1 = int.Parse(arrData[1]);
            }
            else
            {
                this.m_DropItem1 = -1;
            }
            if (strData[C_DATA_COL_DROP2] != string.Empty)
            {
                arrData = strData[C_DATA_COL_DROP2].Split(new char[]
                {
                    ';'
                });
                this.m_DropItem2 = int.Parse(arrData[0]);
                // m_DropRate1 has already been set above, or left at 0, so the steal and drop1
                // parsing must stay ahead of this line for the running total to be right.
                this.m_DropRate2 = this.m_DropRate1 + int.Parse(arrData[1]);
            }
            else
            {
                this.m_DropItem2 = -1;
            }
            // The type column is a ';'-separated list of ints added to the base status type list.
            // An empty column splits into a single empty string.
            arrData = strData[C_DATA_COL_TYPE].Split(new char[]
            {
                ';'
            });
            for (int i = 0; i < arrData.Length; i++)
            {
                // An empty first entry means the column was empty, and the loop then adds nothing.
                if (arrData[0] == string.Empty)
                {
                    break;
                }
                this.m_EnemeyUnit.m_clsBaseStatus.m_arrTypeList.Add(int.Parse(arrData[i]));
            }
        }
    }

    /// <summary>
    /// Makes a live enemy from this template with AI number nAI. The unit is cloned through
    /// UnitData.Clone, the colour is rebuilt, and the drop, steal, sight, size and capture values
    /// are copied. m_AbsoluteDropItem is not copied, so it stays null from the default constructor,
    /// and the new instance's m_AiCnt starts at 0.
    /// </summary>
    public EnemyData Create(int nAI)
    {
        EnemyData result = new EnemyData();
        result.m_EnemeyUnit = this.m_EnemeyUnit.Clone();
        result.m_EnemeyUnit.m_clsBaseStatus.m_nNowHp = result.m_EnemeyUnit.m_clsBaseStatus.m_nMaxHp;
        // Rebuilt from its r, g, b and a components, so the copy holds the same four values.
        result.m_Color = new Color(this.m_Color.r, this.m_Color.g, this.m_Color.b, this.m_Color.a);
        result.m_Size = this.m_Size;
        // The AI number comes from the caller rather than the template, so one data row can appear
        // with different behaviours.
        result.m_AINo = nAI;
        result.m_DropExp = this.m_DropExp;
        result.m_DropGold = this.m_DropGold;
        result.m_Eye = this.m_Eye;
        result.m_SteelItem = this.m_SteelItem;
        result.m_SteelRate = this.m_SteelRate;
        result.m_DropItem1 = this.m_DropItem1;
        result.m_DropItem2 = this.m_DropItem2;
        result.m_DropRate1 = this.m_DropRate1;
        result.m_DropRate2 = this.m_DropRate2;
        result.m_ClComment = this.m_ClComment;
        this.m_AiCnt = 0;
        result.m_CaptureFlg = this.m_CaptureFlg;
        return result;
    }

    /// <summary>
    /// Runs one turn for this enemy. It first chooses a target among the player and the friend
    /// units, then either acts on that target according to m_AINo or, with no target, wanders. A
    /// branch that finds nothing to do leaves the enemy idle for the turn; some branches also log,
    /// summon or change form.
    /// </summary>
    public void EnemyAiProc()
    {
        // While m_MotionDst is set, the enemy skips its turn entirely, and nothing below runs.
        if (this.m_EnemeyUnit.m_MotionDst != null)
        {
            return;
        }
        // Distances are Manhattan: the offset from GetToDistance is summed as |pX| + |pY|. A
        // player two cells across and one down is at distance 3.
        Pos toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos);
        int nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
        // The sentinels -999 and 999 make the first friend in sight win whenever the player was
        // not chosen.
        int nMaxHate = -999;
        int nMinDistance = 999;
        UnitData clsTarget = null;
        // The player is the first candidate, but only inside m_Eye and only without the
        // C_DIV_SMORK buff. With that buff the player is ignored even when adjacent.
        if (nDistance <= this.m_Eye && !GameMain.m_PlayerData.m_PlayerUnit.CheckBuff(BuffData.C_DIV_SMORK))
        {
            nMaxHate = GameMain.m_PlayerData.m_PlayerUnit.m_Hate;
            nMinDistance = nDistance;
            clsTarget = GameMain.m_PlayerData.m_PlayerUnit;
        }
        // Each friend in sight replaces the current choice if it is strictly closer, or, failing
        // that, if its m_Hate beats the best hate so far. A hate switch does not update
        // nMinDistance. Example: player at distance 3 with hate 10, friend A at 2 with hate 0,
        // friend B at 5 with hate 5. A wins on distance and the best hate drops to 0, then B wins
        // on hate, so B is the target.
        for (int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; i++)
        {
            FriendData friendData = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[i];
            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(friendData.m_FriendUnit.m_clsPos);
            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
            if (nDistance <= this.m_Eye)
            {
                if (nMinDistance > nDistance)
                {
                    nMinDistance = nDistance;
                    nMaxHate = friendData.m_FriendUnit.m_Hate;
                    clsTarget = friendData.m_FriendUnit;
                }
                else if (nMaxHate < friendData.m_FriendUnit.m_Hate)
                {
                    clsTarget = friendData.m_FriendUnit;
                    nMaxHate = friendData.m_FriendUnit.m_Hate;
                }
            }
        }
        // With a target, the offset is recomputed against that target. Every branch below ends in
        // return, or in break to the return after the switch, so the wander switch further down
        // runs only when no target was found.
        if (clsTarget != null)
        {
            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
            switch (this.m_AINo)
            {
                // Attacks only when the target is adjacent (distance exactly 1); otherwise takes
                // one step toward it through MoveToTarget.
                case C_AI_WALK:
                case C_AI_SERCH:
                case C_AI_ROOT_MOVE:
                    if (nDistance == 1)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    this.MoveToTarget(toDistance);
                    return;

                // Works like the walkers but closes in by up to two cells in a single motion.
                // MoveToTarget_Speed stops early once the enemy is adjacent.
                case C_AI_SPEED_MOVE:
                    if (nDistance == 1)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    this.MoveToTarget_Speed(toDistance, 2);
                    return;

                // Never moves toward a target; it only strikes one that is adjacent.
                case C_AI_STOP:
                    if (nDistance == 1)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    return;

                // When adjacent, a roll below 50 from GameMain.rnd.Next(0, 100) uses front skill
                // 115 instead of a normal attack. For an adjacent target,
                // DirToPos(WherePlayer(...)) is the one-cell step onto the target, so the skill
                // lands on the target's cell.
                case C_AI_KYOUGEKI:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 50)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 115, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // Shoots from range when OutRangeAttack succeeds, which needs the target in the
                // same row or column and closer than 10. Otherwise it steps toward the target. A
                // shot that fires breaks out to the common return.
                case C_AI_FIRE:
                case C_AI_ROOT_FIRE:
                    if (!this.OutRangeAttack(toDistance, nDistance, 132, 10))
                    {
                        this.MoveToTarget(toDistance);
                        return;
                    }
                    break;

                // Same pattern with a range of 4, so only targets at distance 1 to 3 in a straight
                // line are shot at.
                case C_AI_HELFIRE:
                    if (!this.OutRangeAttack(toDistance, nDistance, 135, 4))
                    {
                        this.MoveToTarget(toDistance);
                        return;
                    }
                    break;

                // Same pattern as the fire group with skill 137.
                case C_AI_HIFIRE:
                    if (!this.OutRangeAttack(toDistance, nDistance, 137, 10))
                    {
                        this.MoveToTarget(toDistance);
                        return;
                    }
                    break;

                // Same pattern as the fire group with skill 229.
                case C_AI_QUEEN:
                    if (!this.OutRangeAttack(toDistance, nDistance, 229, 10))
                    {
                        this.MoveToTarget(toDistance);
                        return;
                    }
                    break;

                // An adjacent target is always in a straight line, so on rolls below 30 this
                // OutRangeAttack call always fires. Other rolls make a normal attack, and a
                // distant target is walked toward.
                case C_AI_POISON:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 30)
                        {
                            this.OutRangeAttack(toDistance, nDistance, 142, 10);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // On rolls below 20, uses front skill 218 on an adjacent target; other rolls
                // attack, and a distant target is walked toward.
                case C_AI_WEPONNOCK:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 20)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 218, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // Same shape as the branch above, with a chance of rolls below 10 and front skill
                // 220.
                case C_AI_WEPONBREAK:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 10)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 220, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // A range of 2 is enough because this call only happens at distance 1. Rolls below
                // 20 use skill 226 and other rolls attack.
                case C_AI_SUMI:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 20)
                        {
                            this.OutRangeAttack(toDistance, nDistance, 226, 2);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // The golem never moves toward a target: every action needs distance 1, and
                // otherwise the case breaks and the turn is idle. A stunned target (C_DIV_STUN)
                // always draws skill 124. Otherwise the roll picks skill 121 below 30, skill 122
                // from 30 to 59, and a normal attack from 60 up.
                case C_AI_GOLEM:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                        if (clsTarget.CheckBuff(BuffData.C_DIV_STUN) && nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 124, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nRate < 30 && nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 121, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nRate < 60 && nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 122, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                // Checks run in order, and several ignore distance. At exactly distance 2 it uses
                // non-target skill 135. At current HP of 50 or less (an absolute number, not a
                // share of max) it uses front skill 126. A roll below 20 uses front skill 141.
                // Only after those does it attack an adjacent target, and it never walks.
                case C_AI_LIZARD:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        if (nDistance == 2)
                        {
                            // Non-target skills here and in the branches below are given the cell
                            // at offset (0, 1) from the enemy as their destination.
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 135, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp <= 50)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 126, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nRate < 20)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 141, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                // Beyond distance 2 it only shoots skill 132 along a row or column; a target off
                // those lines leaves it idle. Within 2 it prefers skill 135 at distance 2, then
                // skill 159 when below half HP and carrying C_DIV_UPTURN_ADD, then front skill 115
                // on a roll below 50, then a normal attack.
                case C_AI_DORAGON:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        if (nDistance > 2)
                        {
                            if (this.OutRangeAttack(toDistance, nDistance, 132, 10))
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (nDistance == 2)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 135, UnitData.m_AtackFrame, true);
                                return;
                            }
                            // m_nMaxHp / 2 is integer division. With a maximum of 101 the limit is
                            // 50, so an HP of 49 qualifies and 50 does not.
                            if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp < this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp / 2 && this.m_EnemeyUnit.CheckBuff(BuffData.C_DIV_UPTURN_ADD))
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 159, UnitData.m_AtackFrame, true);
                                return;
                            }
                            if (nRate < 50)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 115, UnitData.m_AtackFrame, true);
                                return;
                            }
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                // m_AiCnt counts every turn with a target; on the fifth such turn the enemy uses
                // skill 221 and the count restarts, giving four ordinary turns, then one special.
                // Ordinary turns shoot 132 from distance 2 or more when lined up, use non-target
                // skill 132 at exactly 2 when not lined up, attack at 1, and otherwise stay idle.
                case C_AI_WYVERN:
                    {
                        GameMain.rnd.Next(0, 100);
                        this.m_AiCnt++;
                        if (this.m_AiCnt >= 5)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 221, UnitData.m_AtackFrame, true);
                            this.m_AiCnt = 0;
                            return;
                        }
                        if (nDistance >= 2)
                        {
                            if (this.OutRangeAttack(toDistance, nDistance, 132, 10))
                            {
                                return;
                            }
                            if (nDistance <= 2)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 132, UnitData.m_AtackFrame, true);
                                return;
                            }
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                // On rolls below 20, uses front skill 219 on an adjacent target; other rolls
                // attack, and a distant target is walked toward.
                case C_AI_ASIBARAI:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 20)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 219, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // On rolls below 20, uses front skill 222 on an adjacent target; other rolls
                // attack, and a distant target is walked toward.
                case C_AI_LEVELDOWN:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 20)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 222, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // Uses the same front skill 222 as the branch above, but on rolls below 70, so
                // most adjacent turns use the skill.
                case C_AI_DEVIL_LEADER:
                    if (nDistance == 1)
                    {
                        if (GameMain.rnd.Next(0, 100) < 70)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 222, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    else
                    {
                        this.MoveToTarget(toDistance);
                    }
                    return;

                // Always uses front skill 227 instead of a normal attack when adjacent, and walks
                // in otherwise.
                case C_AI_STAMINA:
                    if (nDistance == 1)
                    {
                        Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 227, UnitData.m_AtackFrame, true);
                        return;
                    }
                    this.MoveToTarget(toDistance);
                    return;

                // Same as the branch above with front skill 233.
                case C_AI_HIGH_STAMINA:
                    if (nDistance == 1)
                    {
                        Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 233, UnitData.m_AtackFrame, true);
                        return;
                    }
                    this.MoveToTarget(toDistance);
                    return;

                // Once m_AbsoluteDropItem holds an item, the enemy only flees: the offset is
                // negated before EscapeFromTarget, which steps along the sign of its argument.
                // Before that, adjacent turns split evenly between front skill 212 (rolls below
                // 50) and a normal attack.
                case C_AI_STEAL:
                    {
                        if (this.m_AbsoluteDropItem != null)
                        {
                            this.EscapeFromTarget(new Pos(toDistance.pX * -1, toDistance.pY * -1));
                            return;
                        }
                        if (nDistance == 1)
                        {
                            int nRate = GameMain.rnd.Next(0, 100);
                            if (nRate < 50)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 212, UnitData.m_AtackFrame, true);
                                return;
                            }
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        else
                        {
                            this.MoveToTarget(toDistance);
                        }
                        return;
                    }
                // Same as the stamina branch, with front skill 128 on every adjacent turn.
                case C_AI_ARMOR:
                    if (nDistance == 1)
                    {
                        Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 128, UnitData.m_AtackFrame, true);
                        return;
                    }
                    this.MoveToTarget(toDistance);
                    return;

                // Never moves: it shoots when lined up within range and otherwise waits.
                case C_AI_WAITFIRE:
                    this.OutRangeAttack(toDistance, nDistance, 132, 10);
                    break;

                // m_AiCnt counts shots that fired. Until it reaches 5, each turn shoots skill 144
                // on a roll below 20 and skill 142 otherwise, and only a shot that fires raises
                // the count. With the count at 5 it shoots 137 and resets to 0, whether or not
                // that shot fired.
                case C_AI_DEVILEYE:
                    if (this.m_AiCnt != 5)
                    {
                        bool bAttack;
                        if (GameMain.rnd.Next(0, 100) < 20)
                        {
                            bAttack = this.OutRangeAttack(toDistance, nDistance, 144, 10);
                        }
                        else
                        {
                            bAttack = this.OutRangeAttack(toDistance, nDistance, 142, 10);
                        }
                        if (bAttack)
                        {
                            this.m_AiCnt++;
                            return;
                        }
                        break;
                    }
                    else
                    {
                        this.OutRangeAttack(toDistance, nDistance, 137, 10);
                        this.m_AiCnt = 0;
                        return;
                    }

                // A fixed cycle on m_AiCnt. At 0 it shoots 229 when lined up, and moves to 1 only
                // if that fires. At 1 to 4 it logs a message, uses skill 150 on its own cell and
                // counts up. At 5 it logs another message and counts up, and at 6 it uses skill
                // 221 and resets. After a shot, six turns pass before the next chance to shoot,
                // and it never walks.
                case C_AI_KUJIRA:
                    if (this.m_AiCnt >= 6)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 221, UnitData.m_AtackFrame, true);
                        this.m_AiCnt = 0;
                        return;
                    }
                    if (this.m_AiCnt >= 5)
                    {
                        GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は大きく空気を吸い込んだ");
                        this.m_AiCnt++;
                        return;
                    }
                    if (this.m_AiCnt >= 1)
                    {
                        GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は体を休めている");
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos, 150, UnitData.m_AtackFrame, true);
                        this.m_AiCnt++;
                        return;
                    }
                    if (this.OutRangeAttack(toDistance, nDistance, 229, 10))
                    {
                        this.m_AiCnt++;
                        return;
                    }
                    break;

                // A seven-turn cycle on m_AiCnt, wrapped back to 0 once it passes 6. Turn 0 only
                // logs, turn 1 logs and summons up to three enemies around itself, and turns 2 to
                // 6 use skill 132 if the target is adjacent. The count rises every turn, and this
                // enemy never walks or makes a normal attack.
                case C_AI_NECROMANCER:
                    if (this.m_AiCnt > 6)
                    {
                        this.m_AiCnt = 0;
                    }
                    // This branch has no return, so the count still advances at the end of the
                    // case.
                    if (nDistance == 1 && this.m_AiCnt >= 2)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 132, UnitData.m_AtackFrame, true);
                    }
                    if (this.m_AiCnt == 1)
                    {
                        GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "はサモンアンデッドを使用した");
                        this.SammonEnemy(3, this.m_EnemeyUnit.m_clsPos);
                    }
                    if (this.m_AiCnt == 0)
                    {
                        GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は呪文を唱えている");
                    }
                    this.m_AiCnt++;
                    return;

                // Needs two adjacent turns in a row: the first only logs and sets m_AiCnt to 1,
                // and the second uses front skill 118 and clears it. A turn without an adjacent
                // target clears the count and walks, so the charge is lost if the target steps
                // away.
                case C_AI_MINOTAUROS:
                    if (nDistance == 1)
                    {
                        if (this.m_AiCnt == 0)
                        {
                            this.m_AiCnt = 1;
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は力を溜めている");
                            return;
                        }
                        Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 118, UnitData.m_AtackFrame, true);
                        this.m_AiCnt = 0;
                        return;
                    }
                    this.m_AiCnt = 0;
                    this.MoveToTarget(toDistance);
                    return;

                // Attacks when adjacent and otherwise shoots 142 if lined up within 10; it never
                // walks.
                case C_AI_GERYUON:
                    if (nDistance == 1)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        return;
                    }
                    this.OutRangeAttack(toDistance, nDistance, 142, 10);
                    return;

                // The opening skill 135 is used only while m_AiCnt is 0 and the target is more
                // than 3 away. This case only ever raises m_AiCnt, so that skill is used at most
                // once. After that it shoots 133 when lined up and walks otherwise.
                case C_AI_MAOU_1:
                    {
                        GameMain.rnd.Next(0, 100);
                        if (nDistance > 3 && this.m_AiCnt == 0)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 135, UnitData.m_AtackFrame, true);
                            this.m_AiCnt++;
                            return;
                        }
                        if (!this.OutRangeAttack(toDistance, nDistance, 133, 10))
                        {
                            this.MoveToTarget(toDistance);
                            return;
                        }
                        break;
                    }
                // m_AiCnt rises every turn and drives one of two cycles chosen by HP. At half HP
                // or more, counts 1 to 4 are ordinary turns, 5 uses skill 172, and 6 uses skill
                // 137 and resets. Below half, counts 1 to 3 are ordinary, 4 uses skill 144, 5 uses
                // skill 172, and 6 uses front skill 126 and resets. On ordinary turns, a roll
                // below 30 tries to shoot 137, and a roll from 30 to 59 with an adjacent target
                // uses front skill 128.
                case C_AI_MAOU_2:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp >= this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp / 2)
                        {
                            this.m_AiCnt++;
                            if (this.m_AiCnt == 6)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 137, UnitData.m_AtackFrame, true);
                                this.m_AiCnt = 0;
                                return;
                            }
                            if (this.m_AiCnt >= 5)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 172, UnitData.m_AtackFrame, true);
                                return;
                            }
                            if (nRate < 30)
                            {
                                if (this.OutRangeAttack(toDistance, nDistance, 137, 10))
                                {
                                    return;
                                }
                            }
                            else if (nRate < 60 && nDistance == 1)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 128, UnitData.m_AtackFrame, true);
                                return;
                            }
                        }
                        else
                        {
                            this.m_AiCnt++;
                            if (this.m_AiCnt == 6)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 126, UnitData.m_AtackFrame, true);
                                this.m_AiCnt = 0;
                                return;
                            }
                            if (this.m_AiCnt == 5)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 172, UnitData.m_AtackFrame, true);
                                return;
                            }
                            if (this.m_AiCnt >= 4)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 144, UnitData.m_AtackFrame, true);
                                this.m_AiCnt = 4;
                                return;
                            }
                            if (nRate < 30)
                            {
                                if (this.OutRangeAttack(toDistance, nDistance, 137, 10))
                                {
                                    return;
                                }
                            }
                            else if (nRate < 60 && nDistance == 1)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 128, UnitData.m_AtackFrame, true);
                                return;
                            }
                        }
                        // Common tail for both HP bands: attack when adjacent, use skill 136
                        // within distance 3, and otherwise stay idle. This form never walks.
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nDistance <= 3)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 136, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                // Uses the same ranged and front-skill rolls as C_AI_MAOU_2, but only while at
                // half HP or more, and attacks when adjacent. Skill 136 within distance 3 needs
                // the map's enemy list to hold exactly one entry, so it is held back while any
                // other enemy remains. This form never walks.
                case C_AI_MAOU_RE_BASE:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp >= this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp / 2)
                        {
                            if (nRate < 30)
                            {
                                if (this.OutRangeAttack(toDistance, nDistance, 137, 10))
                                {
                                    return;
                                }
                            }
                            else if (nRate < 60 && nDistance == 1)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 128, UnitData.m_AtackFrame, true);
                                return;
                            }
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nDistance <= 3 && GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 136, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                // Stays idle while the player's pY, not the chosen target's, is more than 3 above
                // the enemy's and the target is farther than 2. Otherwise m_AiCnt counts up and
                // wraps past 6 to 0. On adjacent turns, a roll below 30 uses front skill 121, 30
                // to 39 uses front skill 218 and sets the count to 1, and the rest attack. A
                // target that is not adjacent is walked toward.
                case C_AI_MAOU_RE_RIGHT:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        if (GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY > this.m_EnemeyUnit.m_clsPos.pY + 3 && nDistance > 2)
                        {
                            break;
                        }
                        this.m_AiCnt++;
                        if (this.m_AiCnt > 6)
                        {
                            this.m_AiCnt = 0;
                        }
                        if (nRate < 30 && nDistance == 1)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 121, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (nRate < 40 && nDistance == 1)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 218, UnitData.m_AtackFrame, true);
                            this.m_AiCnt = 1;
                            return;
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.MoveToTarget(toDistance);
                        return;
                    }
                // Same idle gate and counter as the right-side branch. Adjacent rolls below 20 use
                // front skill 122. Any other roll reaches OutRangeAttack, which at distance 1
                // always fires skill 132, so an adjacent target never gets a normal attack. Away
                // from the target it shoots when lined up or walks in.
                case C_AI_MAOU_RE_LEFT:
                    {
                        int nRate = GameMain.rnd.Next(0, 100);
                        if (GameMain.m_PlayerData.m_PlayerUnit.m_clsPos.pY > this.m_EnemeyUnit.m_clsPos.pY + 3 && nDistance > 2)
                        {
                            break;
                        }
                        this.m_AiCnt++;
                        if (this.m_AiCnt > 6)
                        {
                            this.m_AiCnt = 0;
                        }
                        if (nRate < 20 && nDistance == 1)
                        {
                            Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 122, UnitData.m_AtackFrame, true);
                            return;
                        }
                        if (!this.OutRangeAttack(toDistance, nDistance, 132, 10))
                        {
                            this.MoveToTarget(toDistance);
                            return;
                        }
                        break;
                    }
                // At 70% HP or more, compared as a float so that a maximum of 1000 needs at least
                // 700, it uses front skill 128 on an adjacent target, or skill 136 within 3 when
                // it is the only enemy, and otherwise idles. Below that it changes form in place
                // to C_AI_BERUZEBUBU, keeping the same unit data but taking a new AI number, name
                // and screen object.
                case C_AI_SATAN:
                    {
                        GameMain.rnd.Next(0, 100);
                        if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp >= this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp * 0.7f)
                        {
                            if (nDistance == 1)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 128, UnitData.m_AtackFrame, true);
                                return;
                            }
                            if (nDistance <= 3 && GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count == 1)
                            {
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 136, UnitData.m_AtackFrame, true);
                                return;
                            }
                        }
                        else
                        {
                            GameMain.SetMessageLog("フォームチェンジ・ベルゼブブ");
                            this.m_AINo = C_AI_BERUZEBUBU;
                            this.m_EnemeyUnit.m_strName = "蝿の王ベルゼブブ";
                            // The old screen object is destroyed and the cell's reference cleared
                            // before the replacement is built. CreateObject_Transform is used
                            // because it skips the GetCellUnitData check that CreateObject makes,
                            // and this cell still holds the unit's m_UnitData.
                            UnityEngine.Object.Destroy(GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject);
                            GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject = null;
                            // default(Vector2) is a zero size. It is kept only when m_Size is 0 or
                            // 6; for any other size, the size branch in CreateObject_Transform
                            // replaces it.
                            GameObject gameObject = this.CreateObject_Transform("ObjectEnemy_00", new Color(0.5f, 0.5f, 1f), default(Vector2));
                            GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject = gameObject;
                            // The form change uses up the turn: skill 221 is queued, the counter
                            // restarts, and an effect is set on the new object.
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 221, UnitData.m_AtackFrame, true);
                            this.m_AiCnt = 0;
                            SkillData.SetEffect(gameObject, 15, 5, 1, 5);
                            return;
                        }
                        break;
                    }
                // At 40% HP or more, the first turn always summons. Later turns summon again only
                // while the target is more than 4 away and m_AiCnt is below 5; each summon raises
                // the count, so there are at most five summons. Otherwise it attacks when adjacent
                // or tries to shoot 137. Below 40% it changes to C_AI_LUCIFER.
                case C_AI_BERUZEBUBU:
                    if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp >= this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp * 0.4f)
                    {
                        if (this.m_AiCnt == 0 || (nDistance > 4 && this.m_AiCnt < 5))
                        {
                            this.m_AiCnt++;
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "はサモンモンスターを使用した");
                            this.SammonEnemy(3, this.m_EnemeyUnit.m_clsPos);
                            return;
                        }
                        if (nDistance == 1)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                            return;
                        }
                        this.OutRangeAttack(toDistance, nDistance, 137, 10);
                        break;
                    }
                    else
                    {
                        GameMain.SetMessageLog("フォームチェンジ・ルシファー");
                        this.m_AINo = C_AI_LUCIFER;
                        this.m_EnemeyUnit.m_strName = "黎明の堕天使ルシファー";
                        // m_Size is set to 6 before GetEnemyImage, so the new sprite set is
                        // returned whole. CreateObject_Transform then keeps the passed 50 by 65
                        // size and adds a UnitChip.
                        this.m_Size = 6;
                        UnityEngine.Object.Destroy(GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject);
                        GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject = null;
                        this.m_EnemeyUnit.m_sprImage = this.GetEnemyImage(83);
                        GameObject gameObject = this.CreateObject_Transform("ObjectEnemy_00", new Color(1f, 1f, 1f), new Vector2(50f, 65f));
                        GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject = gameObject;
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 221, UnitData.m_AtackFrame, true);
                        this.m_AiCnt = 0;
                        // The real-status type list is replaced with a new list rather than
                        // appended to, so types from the earlier form are dropped. This happens
                        // after CreateObject_Transform has already called SetRealStatus.
                        this.m_EnemeyUnit.m_clsRealStatus.m_arrTypeList = new ArrayList();
                        this.m_EnemeyUnit.m_clsRealStatus.m_arrTypeList.Add(4);
                        this.m_EnemeyUnit.m_clsRealStatus.m_arrTypeList.Add(52);
                        this.m_EnemeyUnit.m_clsRealStatus.m_arrTypeList.Add(38);
                        SkillData.SetEffect(gameObject, 15, 5, 1, 5);
                        return;
                    }

                // Opens with two setup turns: at count 0 it uses skill 162, and at count 1 it adds
                // C_TYP_ATTACK_PLUS to its types, logs, and shows an effect. From then on, each
                // turn it moves up to two cells and then acts from the new position.
                case C_AI_LUCIFER:
                    if (this.m_AiCnt == 0)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 162, UnitData.m_AtackFrame, true);
                        this.m_AiCnt = 1;
                        return;
                    }
                    if (this.m_AiCnt == 1)
                    {
                        GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "はアタックプラスを使用した");
                        GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は移動後に攻撃が可能になった");
                        this.m_EnemeyUnit.m_clsRealStatus.m_arrTypeList.Add(Status.C_TYP_ATTACK_PLUS);
                        this.m_AiCnt = 2;
                        SkillData.SetEffect(GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject, 15, 5, 1, 5);
                        return;
                    }
                    this.MoveToTarget_Speed(toDistance, 2);
                    // The offset is taken again from m_clsPos after the move call, so the checks
                    // below use the recomputed distance rather than the one from the top of the
                    // method.
                    toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                    nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                    // An attack after moving needs the count at 2, and an attack sets it to 3. On
                    // the next turn the count is no longer 2, so no attack is made; the count goes
                    // back to 2 and an adjacent target is hit with skill 137 instead. At most
                    // every other turn therefore ends in a normal attack.
                    if (nDistance == 1 && this.m_AiCnt == 2)
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_ATTACK, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), clsTarget.m_clsPos, -1, UnitData.m_AtackFrame, true);
                        this.m_AiCnt = 3;
                        return;
                    }
                    this.m_AiCnt = 2;
                    // When the target is not lined up, skill 136 is used within distance 3; beyond
                    // that, the turn ends after the move.
                    if (!this.OutRangeAttack(toDistance, nDistance, 137, 10))
                    {
                        if (nDistance <= 3)
                        {
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 136, UnitData.m_AtackFrame, true);
                            return;
                        }
                        break;
                    }
                    break;

                // While HP is at least half and m_AiCnt is 12 or less, m_AiCnt % 6 picks one of
                // six phases. These run twice (counts 0 to 11) before the count returns to 0. Once
                // HP drops below half, or the count passes 12, the second branch takes over: a
                // full heal at any count up to 13, then a chase phase from 14. Because the count
                // then stays above 12, the first branch is not taken again, even at full HP.
                case C_AI_LAST_HERO:
                    if (this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp >= this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp * 0.5f && this.m_AiCnt <= 12)
                    {
                        // Phase 0 only logs a message and advances the count.
                        if (this.m_AiCnt % 6 == 0)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は休憩して体力を回復した");
                            this.m_AiCnt++;
                            return;
                        }
                        // Phase 1 moves up to three cells, then uses front skill 116 if adjacent,
                        // or shoots 132 if lined up. If neither happens, it logs and returns
                        // without advancing, so phase 1 repeats next turn.
                        if (this.m_AiCnt % 6 == 1)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は縮地を使用した");
                            this.MoveToTarget_Speed(toDistance, 3);
                            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                            if (nDistance == 1)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 116, UnitData.m_AtackFrame, true);
                            }
                            else if (!this.OutRangeAttack(toDistance, nDistance, 132, 10))
                            {
                                GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は弁当を食べている");
                                return;
                            }
                            this.m_AiCnt++;
                            return;
                        }
                        // Phase 2 moves up to three cells and tries to shoot 120. The count
                        // advances whether or not the shot fired.
                        if (this.m_AiCnt % 6 == 2)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は縮地を使用した");
                            this.MoveToTarget_Speed(toDistance, 3);
                            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                            this.OutRangeAttack(toDistance, nDistance, 120, 10);
                            this.m_AiCnt++;
                            return;
                        }
                        if (this.m_AiCnt % 6 == 3)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は縮地を使用した");
                            this.MoveToTarget_Speed(toDistance, 3);
                            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                            // m_AiCnt / 6 is 0 on the first pass (count 3) and 1 on the second
                            // (count 9), so the two passes use skills 142 and 143 in turn.
                            if (this.m_AiCnt / 6 == 0)
                            {
                                this.OutRangeAttack(toDistance, nDistance, 142, 10);
                            }
                            else
                            {
                                this.OutRangeAttack(toDistance, nDistance, 143, 10);
                            }
                            this.m_AiCnt++;
                            return;
                        }
                        // Phase 4 backs off with EscapeFromTarget on the negated offset, then uses
                        // non-target skill 136.
                        if (this.m_AiCnt % 6 == 4)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は縮地を使用した");
                            this.EscapeFromTarget(new Pos(toDistance.pX * -1, toDistance.pY * -1));
                            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 136, UnitData.m_AtackFrame, true);
                            this.m_AiCnt++;
                            return;
                        }
                        // Phase 5 backs off and logs. At count 11 this raises the count to 12 and
                        // resets it to 0. At count 5 it breaks out with the count at 6, which is
                        // phase 0 of the second pass.
                        if (this.m_AiCnt % 6 == 5)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は縮地を使用した");
                            this.EscapeFromTarget(new Pos(toDistance.pX * -1, toDistance.pY * -1));
                            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は大きな弁当を食べている");
                            this.m_AiCnt++;
                            if (this.m_AiCnt >= 12)
                            {
                                this.m_AiCnt = 0;
                                return;
                            }
                            break;
                        }
                    }
                    else
                    {
                        // Any count up to 13 triggers a full heal, setting current HP to its
                        // maximum, and jumps the count to 14. The heal therefore happens once on
                        // entering this branch and again each time the chase below wraps to 13.
                        if (this.m_AiCnt <= 13)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は奇跡の薬を使用し体力を回復した");
                            this.m_EnemeyUnit.m_clsRealStatus.m_nNowHp = this.m_EnemeyUnit.m_clsRealStatus.m_nMaxHp;
                            SkillData.SetEffect(GameMain.m_AdvInf.m_NowMapData.m_MapData[this.m_EnemeyUnit.m_clsPos.pY][this.m_EnemeyUnit.m_clsPos.pX].m_UnitObject, 15, 5, 1, 5);
                            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), 168, UnitData.m_AtackFrame, true);
                            this.m_AiCnt = 14;
                            return;
                        }
                        // The chase moves up to two cells and uses front skill 129 if the enemy is
                        // then adjacent, counting only the turns that end in that skill. Trace:
                        // hits take the count 14, 15, 16, then 17, which passes 16 and goes back
                        // to 13, so the next turn heals and sets 14 again.
                        if (this.m_AiCnt >= 14)
                        {
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は連続行動を使用した");
                            GameMain.SetMessageLog(this.m_EnemeyUnit.m_strName + "は縮地を使用した");
                            this.MoveToTarget_Speed(toDistance, 2);
                            toDistance = this.m_EnemeyUnit.m_clsPos.GetToDistance(clsTarget.m_clsPos);
                            nDistance = Mathf.Abs(toDistance.pX) + Mathf.Abs(toDistance.pY);
                            if (nDistance == 1)
                            {
                                Pos dir = this.DirToPos(this.WherePlayer(toDistance));
                                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_FRONT_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(dir), 129, UnitData.m_AtackFrame, true);
                                this.m_AiCnt++;
                            }
                            if (this.m_AiCnt > 16)
                            {
                                this.m_AiCnt = 13;
                                return;
                            }
                        }
                    }
                    break;
            }
            return;
        }
        // No target is in sight. These AI numbers try one random step, with each axis drawn from
        // GameMain.rnd.Next(-1, 2). AI numbers not listed here, and not in the route group below,
        // stay where they are.
        switch (this.m_AINo)
        {
            case C_AI_WALK:
            case C_AI_FIRE:
            case C_AI_HELFIRE:
            case C_AI_HIFIRE:
            case C_AI_POISON:
            case C_AI_WEPONNOCK:
            case C_AI_WEPONBREAK:
            case C_AI_SUMI:
            case C_AI_LEVELDOWN:
            case C_AI_ASIBARAI:
            case C_AI_PENGUIN:
            case C_AI_STAMINA:
            case C_AI_SPEED_MOVE:
            case C_AI_KYOUGEKI:
            case C_AI_MINOTAUROS:
            case C_AI_DEVIL_LEADER:
            case C_AI_HIGH_STAMINA:
                {
                    Pos pDst = new Pos(GameMain.rnd.Next(-1, 2), GameMain.rnd.Next(-1, 2));
                    if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pDst)))
                    {
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(pDst), -1, UnitData.m_MoveFrame, false);
                        return;
                    }
                    // A refused step is not retried, so the enemy stays put until the next call.
                    break;
                }
            // Route wandering kept in m_AiCnt: 0 means no heading yet, 1 to 4 a fixed straight
            // heading chosen once at random, and 5 the edge-following mode entered the first time
            // that heading is blocked. When a target appears, C_AI_ROOT_MOVE acts like the walkers
            // and C_AI_ROOT_FIRE like the shooters.
            case C_AI_ROOT_MOVE:
            case C_AI_ROOT_FIRE:
                {
                    Pos pDst = new Pos(0, 0);
                    if (this.m_AiCnt == 0)
                    {
                        // Once drawn, the heading code is kept, so the enemy steps the same way
                        // every turn until something blocks it.
                        this.m_AiCnt = GameMain.rnd.Next(1, 5);
                    }
                    if (this.m_AiCnt >= 1 && this.m_AiCnt <= 4)
                    {
                        switch (this.m_AiCnt)
                        {
                            case 1:
                                pDst = new Pos(0, -1);
                                break;

                            case 2:
                                pDst = new Pos(-1, 0);
                                break;

                            case 3:
                                pDst = new Pos(1, 0);
                                break;

                            case 4:
                                pDst = new Pos(0, 1);
                                break;
                        }
                        // When the heading is blocked, m_AiCnt moves to 5 for good and the step
                        // chosen from m_nDirection is tried. If that step is also refused, the
                        // facing is rotated and the turn ends without a move.
                        if (!this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pDst)))
                        {
                            this.m_AiCnt = 5;
                            switch (this.m_EnemeyUnit.m_nDirection)
                            {
                                case 0:
                                    pDst = new Pos(1, 0);
                                    break;

                                case 1:
                                    pDst = new Pos(0, 1);
                                    break;

                                case 2:
                                    pDst = new Pos(0, -1);
                                    break;

                                case 3:
                                    pDst = new Pos(-1, 0);
                                    break;
                            }
                            if (!this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pDst)))
                            {
                                // Facing codes rotate 0 to 2, 2 to 3, 3 to 1 and 1 to 0. Using
                                // DirToPos's offsets, that is (0,1) to (1,0) to (0,-1) to (-1,0)
                                // and back, so four blocked turns in a row return the facing to
                                // where it started.
                                switch (this.m_EnemeyUnit.m_nDirection)
                                {
                                    case 0:
                                        this.m_EnemeyUnit.m_nDirection = 2;
                                        break;

                                    case 1:
                                        this.m_EnemeyUnit.m_nDirection = 0;
                                        break;

                                    case 2:
                                        this.m_EnemeyUnit.m_nDirection = 3;
                                        break;

                                    case 3:
                                        this.m_EnemeyUnit.m_nDirection = 1;
                                        break;
                                }
                                return;
                            }
                        }
                        this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(pDst), -1, UnitData.m_MoveFrame, false);
                        return;
                    }
                    // Mode 5 tries three steps in order, read against DirToPos's facing offsets (0
                    // is (0,1), 1 is (-1,0), 2 is (1,0), 3 is (0,-1)): first a side step, then
                    // straight ahead, then the opposite side. For facing 0 that is (-1,0), then
                    // (0,1), then (1,0). A step backward is never tried.
                    switch (this.m_EnemeyUnit.m_nDirection)
                    {
                        case 0:
                            pDst = new Pos(-1, 0);
                            break;

                        case 1:
                            pDst = new Pos(0, -1);
                            break;

                        case 2:
                            pDst = new Pos(0, 1);
                            break;

                        case 3:
                            pDst = new Pos(1, 0);
                            break;
                    }
                    if (!this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pDst)))
                    {
                        switch (this.m_EnemeyUnit.m_nDirection)
                        {
                            case 0:
                                pDst = new Pos(0, 1);
                                break;

                            case 1:
                                pDst = new Pos(-1, 0);
                                break;

                            case 2:
                                pDst = new Pos(1, 0);
                                break;

                            case 3:
                                pDst = new Pos(0, -1);
                                break;
                        }
                        if (!this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pDst)))
                        {
                            switch (this.m_EnemeyUnit.m_nDirection)
                            {
                                case 0:
                                    pDst = new Pos(1, 0);
                                    break;

                                case 1:
                                    pDst = new Pos(0, 1);
                                    break;

                                case 2:
                                    pDst = new Pos(0, -1);
                                    break;

                                case 3:
                                    pDst = new Pos(-1, 0);
                                    break;
                            }
                            // If all three tries are refused, the facing is rotated as in the
                            // heading mode above, and the turn ends without moving.
                            if (!this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pDst)))
                            {
                                switch (this.m_EnemeyUnit.m_nDirection)
                                {
                                    case 0:
                                        this.m_EnemeyUnit.m_nDirection = 2;
                                        break;

                                    case 1:
                                        this.m_EnemeyUnit.m_nDirection = 0;
                                        break;

                                    case 2:
                                        this.m_EnemeyUnit.m_nDirection = 3;
                                        break;

                                    case 3:
                                        this.m_EnemeyUnit.m_nDirection = 1;
                                        break;
                                }
                                return;
                            }
                        }
                    }
                    // The step taken is whichever of the tries passed MovePermission. m_AiCnt
                    // stays at 5, so later turns keep using this mode.
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(pDst), -1, UnitData.m_MoveFrame, false);
                    return;
                }
        }
    }

    /// <summary>
    /// Fires a non-target skill in a straight line. It acts only when nDistance is below nRange and
    /// WherePlayer gives one of the straight codes 0 to 3; a diagonal code from 4 to 7 returns
    /// false without changing anything. On success it turns the enemy toward the target, queues
    /// skill nSkillId aimed one cell that way, and returns true. Example: offset (0,-4) with range
    /// 10 gives code 3, facing 3, and a destination at offset (0,-1) from the enemy.
    /// </summary>
    public bool OutRangeAttack(Pos clsDistance, int nDistance, int nSkillId, int nRange)
    {
        // nRange is exclusive: with a range of 4, only distances 1 to 3 qualify.
        if (nDistance < nRange)
        {
            int num = this.WherePlayer(clsDistance);
            if (num == 3)
            {
                this.m_EnemeyUnit.m_nDirection = num;
            }
            else if (num == 1)
            {
                this.m_EnemeyUnit.m_nDirection = num;
            }
            else if (num == 2)
            {
                this.m_EnemeyUnit.m_nDirection = num;
            }
            else
            {
                // Codes 4 to 7 are the diagonals, and they end here with false.
                if (num != 0)
                {
                    return false;
                }
                this.m_EnemeyUnit.m_nDirection = num;
            }
            Pos pos = this.DirToPos(num);
            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_NONTARGET_SKILL, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(pos), nSkillId, UnitData.m_AtackFrame, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Classifies an offset by the signs of pX and pY. The straight codes are 0 for pY &gt; 0, 1
    /// for pX &lt; 0, 2 for pX &gt; 0 and 3 for pY &lt; 0, and codes 4 to 7 cover the diagonals.
    /// Callers pass the offset from GetToDistance, so the code describes where the target lies.
    /// </summary>
    public int WherePlayer(Pos clsDistance)
    {
        int result;
        if (clsDistance.pX < 0 && clsDistance.pY < 0)
        {
            result = 6;
        }
        else if (clsDistance.pX == 0 && clsDistance.pY < 0)
        {
            result = 3;
        }
        else if (clsDistance.pX > 0 && clsDistance.pY < 0)
        {
            result = 7;
        }
        else if (clsDistance.pX < 0 && clsDistance.pY == 0)
        {
            result = 1;
        }
        else if (clsDistance.pX > 0 && clsDistance.pY == 0)
        {
            result = 2;
        }
        else if (clsDistance.pX < 0 && clsDistance.pY > 0)
        {
            result = 4;
        }
        else if (clsDistance.pX == 0 && clsDistance.pY > 0)
        {
            result = 0;
        }
        else if (clsDistance.pX > 0 && clsDistance.pY > 0)
        {
            result = 5;
        }
        else
        {
            // A zero offset falls through to 0, the same code as a straight line along positive
            // pY.
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Turns a straight direction code into a one-cell offset and, for codes 0 to 3, also sets the
    /// unit's m_nDirection to that code. Any other code, such as a diagonal from WherePlayer,
    /// returns (0,-1) and leaves the facing unchanged. Adjacent targets always give codes 0 to 3,
    /// so the adjacent front-skill calls aim at the target's own cell.
    /// </summary>
    public Pos DirToPos(int nDirection)
    {
        if (nDirection == 3)
        {
            this.m_EnemeyUnit.m_nDirection = nDirection;
            return new Pos(0, -1);
        }
        if (nDirection == 1)
        {
            this.m_EnemeyUnit.m_nDirection = nDirection;
            return new Pos(-1, 0);
        }
        if (nDirection == 2)
        {
            this.m_EnemeyUnit.m_nDirection = nDirection;
            return new Pos(1, 0);
        }
        if (nDirection == 0)
        {
            this.m_EnemeyUnit.m_nDirection = nDirection;
            return new Pos(0, 1);
        }
        return new Pos(0, -1);
    }

    /// <summary>
    /// Queues one step in the direction given by the signs of the offset. For a diagonal offset it
    /// tries the diagonal step, then the pY part alone, then the pX part alone. For a straight
    /// offset it tries the straight step, then a sidestep of +1 and then -1 on the other axis. If
    /// every try is refused, or the offset is zero, nothing is queued. Example: offset (3,-2) tries
    /// (1,-1), then (0,-1), then (1,0).
    /// </summary>
    public void MoveToTarget(Pos clsDistance)
    {
        if (clsDistance.pX != 0 && clsDistance.pY != 0)
        {
            Pos pos = new Pos(clsDistance.pX / Mathf.Abs(clsDistance.pX), clsDistance.pY / Mathf.Abs(clsDistance.pY));
            if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pos)))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(pos), -1, UnitData.m_MoveFrame, false);
                return;
            }
            if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, pos.pY))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, pos.pY)), -1, UnitData.m_MoveFrame, false);
                pos.pX = 0;
                return;
            }
            if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(pos.pX, 0))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(pos.pX, 0)), -1, UnitData.m_MoveFrame, false);
                pos.pY = 0;
                return;
            }
        }
        else
        {
            if (clsDistance.pX == 0 && clsDistance.pY != 0)
            {
                Pos pos = new Pos(0, clsDistance.pY / Mathf.Abs(clsDistance.pY));
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pos)))
                {
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, pos.pY)), -1, UnitData.m_MoveFrame, false);
                    return;
                }
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(1, 0))))
                {
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(1, 0)), -1, UnitData.m_MoveFrame, false);
                    return;
                }
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(-1, 0))))
                {
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(-1, 0)), -1, UnitData.m_MoveFrame, false);
                    return;
                }
            }
            else if (clsDistance.pX != 0 && clsDistance.pY == 0)
            {
                Pos pos = new Pos(clsDistance.pX / Mathf.Abs(clsDistance.pX), 0);
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pos)))
                {
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(pos.pX, 0)), -1, UnitData.m_MoveFrame, false);
                    return;
                }
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1))))
                {
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), -1, UnitData.m_MoveFrame, false);
                    return;
                }
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, -1))))
                {
                    this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, -1)), -1, UnitData.m_MoveFrame, false);
                }
            }
        }
    }

    /// <summary>
    /// Plans up to nMoveNum single steps with the same preference order as MoveToTarget, adds them
    /// up in clsMoved, and then queues a single move for the total. Each pass looks at what is left
    /// of the original offset and stops once that is 1, so the enemy ends next to the target rather
    /// than on it. A step refused in all three tries adds nothing, and the next pass repeats the
    /// same checks.
    /// </summary>
    public void MoveToTarget_Speed(Pos clsDistance, int nMoveNum)
    {
        Pos clsRest = clsDistance.Clone();
        Pos clsMoved = new Pos(0, 0);
        for (int i = 0; i < nMoveNum; i++)
        {
            // Example: offset (3,0) with nMoveNum 2 gives two (1,0) steps and one move of (2,0).
            // Offset (2,0) stops after the first step, because the remainder is then (1,0).
            clsRest = new Pos(clsDistance.pX - clsMoved.pX, clsDistance.pY - clsMoved.pY);
            if (Mathf.Abs(clsRest.pX) + Mathf.Abs(clsRest.pY) == 1)
            {
                break;
            }
            if (clsRest.pX != 0 && clsRest.pY != 0)
            {
                Pos clsStep = new Pos(clsRest.pX / Mathf.Abs(clsRest.pX), clsRest.pY / Mathf.Abs(clsRest.pY));
                // MovePermission always gets the starting cell as posFrom and the summed offset as
                // posTo, so its side-cell checks are made against the starting cell and the whole
                // offset, not against the cell reached by the previous step.
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(clsStep))))
                {
                    clsMoved = clsMoved.Add(clsStep);
                }
                else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(new Pos(0, clsStep.pY)))))
                {
                    clsMoved = clsMoved.Add(new Pos(0, clsStep.pY));
                }
                else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(new Pos(clsStep.pX, 0)))))
                {
                    clsMoved = clsMoved.Add(new Pos(clsStep.pX, 0));
                }
            }
            else if (clsRest.pX == 0 && clsRest.pY != 0)
            {
                Pos clsStep = new Pos(0, clsRest.pY / Mathf.Abs(clsRest.pY));
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(clsStep))))
                {
                    clsMoved = clsMoved.Add(new Pos(0, clsStep.pY));
                }
                else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(new Pos(1, 0)))))
                {
                    clsMoved = clsMoved.Add(new Pos(1, 0));
                }
                else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(new Pos(-1, 0)))))
                {
                    clsMoved = clsMoved.Add(new Pos(-1, 0));
                }
            }
            else if (clsRest.pX != 0 && clsRest.pY == 0)
            {
                Pos clsStep = new Pos(clsRest.pX / Mathf.Abs(clsRest.pX), 0);
                if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(clsStep))))
                {
                    clsMoved = clsMoved.Add(new Pos(clsStep.pX, 0));
                }
                else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(new Pos(0, 1)))))
                {
                    clsMoved = clsMoved.Add(new Pos(0, 1));
                }
                else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(clsMoved.Add(new Pos(0, -1)))))
                {
                    clsMoved = clsMoved.Add(new Pos(0, -1));
                }
            }
        }
        // Nothing is queued when no step succeeded, so a fully blocked enemy spends the turn in
        // place.
        if (clsMoved.pX != 0 || clsMoved.pY != 0)
        {
            this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(clsMoved), -1, UnitData.m_MoveFrame, false);
        }
    }

    /// <summary>
    /// Uses the same step preferences as MoveToTarget, applied to the offset it is given. Every
    /// caller here passes the negated target offset, so the enemy steps away. If no step is
    /// allowed, it calls MoveToTarget with the sign flipped back, which tries the steps toward the
    /// target instead.
    /// </summary>
    public void EscapeFromTarget(Pos clsDistance)
    {
        Pos pDst = new Pos(clsDistance.pX * -1, clsDistance.pY * -1);
        bool bMoved = false;
        if (clsDistance.pX != 0 && clsDistance.pY != 0)
        {
            Pos pos = new Pos(clsDistance.pX / Mathf.Abs(clsDistance.pX), clsDistance.pY / Mathf.Abs(clsDistance.pY));
            if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pos)))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(pos), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
            else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, pos.pY))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, pos.pY)), -1, UnitData.m_MoveFrame, false);
                pos.pX = 0;
                bMoved = true;
            }
            else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(pos.pX, 0))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(pos.pX, 0)), -1, UnitData.m_MoveFrame, false);
                pos.pY = 0;
                bMoved = true;
            }
        }
        else if (clsDistance.pX == 0 && clsDistance.pY != 0)
        {
            Pos pos = new Pos(0, clsDistance.pY / Mathf.Abs(clsDistance.pY));
            if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pos)))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, pos.pY)), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
            else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(1, 0))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(1, 0)), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
            else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(-1, 0))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(-1, 0)), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
        }
        else if (clsDistance.pX != 0 && clsDistance.pY == 0)
        {
            Pos pos = new Pos(clsDistance.pX / Mathf.Abs(clsDistance.pX), 0);
            if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(pos)))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(pos.pX, 0)), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
            else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, 1)), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
            else if (this.MovePermission(this.m_EnemeyUnit.m_clsPos, this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, -1))))
            {
                this.m_EnemeyUnit.MotionSet(UnitData.C_MTN_MOVE, GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject(this.m_EnemeyUnit.m_clsPos), this.m_EnemeyUnit.m_clsPos.Add(new Pos(0, -1)), -1, UnitData.m_MoveFrame, false);
                bMoved = true;
            }
        }
        if (!bMoved)
        {
            this.MoveToTarget(new Pos(clsDistance.pX * -1, clsDistance.pY * -1));
        }
    }

    /// <summary>
    /// Spawns up to nNum enemies around clsPos. Candidates come from the map's CreatePopRate and
    /// CreateDungeonObject for the current dungeon, and any candidate whose cell already holds a
    /// unit is skipped. Each kept candidate is placed, drawn, written to its cell, levelled with
    /// the current floor's m_LevelUp value, and added to m_EnemyArray. The log message is written
    /// even if nothing spawned.
    /// </summary>
    public void SammonEnemy(int nNum, Pos clsPos)
    {
        MapData nowMapData = GameMain.m_AdvInf.m_NowMapData;
        ArrayList arrPopRate = nowMapData.CreatePopRate(GameMain.m_AdvInf.m_NowDungeonData.m_DungeonObject, 0);
        // The area arguments start one cell before clsPos on both axes, with a span of 3 by 3.
        ArrayList arrObj = nowMapData.CreateDungeonObject(arrPopRate, nNum, clsPos.pX - 1, clsPos.pY - 1, 3, 3);
        for (int i = 0; i < arrObj.Count; i++)
        {
            DungeonObject dungeonObject = (DungeonObject)arrObj[i];
            // The position must be set before CreateObject, which reads m_clsPos for both its
            // occupancy check and the screen placement. Object names use m_EnemyArray.Count + i at
            // that moment, and the array grows inside the loop. With 4 enemies and two spawns, the
            // names end in 04 and then 06.
            if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(dungeonObject.m_Pos) == null)
            {
                ((EnemyData)dungeonObject.m_Value).m_EnemeyUnit.m_clsPos = dungeonObject.m_Pos;
                ((EnemyData)dungeonObject.m_Value).CreateObject("ObjectEnemy_Add" + (GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count + i).ToString("00"), ((EnemyData)dungeonObject.m_Value).m_Color, new Vector2(50f, 65f));
                Pos clsEnemyPos = ((EnemyData)dungeonObject.m_Value).m_EnemeyUnit.m_clsPos;
                GameMain.m_AdvInf.m_NowMapData.m_MapData[clsEnemyPos.pY][clsEnemyPos.pX].m_Enemy = dungeonObject;
                // EnemyLevelUpProc receives the cell's m_UnitData, which CreateObject has just set
                // to the new enemy's unit.
                UnitData.EnemyLevelUpProc(GameMain.m_AdvInf.m_NowMapData.m_MapData[clsEnemyPos.pY][clsEnemyPos.pX].m_UnitData, null, GameMain.m_AdvInf.m_NowDungeonData.GetFloorInf(GameMain.m_AdvInf.m_nNowFloor).m_LevelUp, false);
                nowMapData.m_EnemyArray.Add(arrObj[i]);
            }
        }
        GameMain.SetMessageLog("室内にモンスターが発生した！");
    }

    /// <summary>
    /// Allows a move only when the destination is a C_CELL_ROOM cell with no unit data, and the two
    /// cells beside the start toward the destination are also C_CELL_ROOM. With offset (dx, dy)
    /// from GetToDistance, those are (posFrom.pX + dx, posFrom.pY) and (posFrom.pX, posFrom.pY +
    /// dy), so a diagonal move cannot cut past a corner that is not room. For a straight move, one
    /// of them is the start cell itself. Units standing on the side cells do not block the move.
    /// </summary>
    public bool MovePermission(Pos posFrom, Pos posTo)
    {
        Pos toDistance = posFrom.GetToDistance(posTo);
        return GameMain.m_AdvInf.m_NowMapData.m_MapData[posTo.pY][posTo.pX].m_CellNo == MapData.C_CELL_ROOM &&
            GameMain.m_AdvInf.m_NowMapData.m_MapData[posTo.pY][posTo.pX].m_UnitData == null &&
            GameMain.m_AdvInf.m_NowMapData.m_MapData[posFrom.pY][posFrom.pX + toDistance.pX].m_CellNo == MapData.C_CELL_ROOM &&
            GameMain.m_AdvInf.m_NowMapData.m_MapData[posFrom.pY + toDistance.pY][posFrom.pX].m_CellNo == MapData.C_CELL_ROOM;
    }

    /// <summary>
    /// Loads every sprite under image/Enemy/mons_ plus the three-digit index (7 gives mons_007) and
    /// chooses by m_Size. Sizes 1 and 2 keep only the first sprite, and sizes 4 to 6 keep the whole
    /// set. Any other size reorders the first twelve sprites in groups of three, so the result runs
    /// 6-8, 9-11, 3-5, 0-2. That last path needs at least twelve sprites, or the indexing throws.
    /// </summary>
    public Sprite[] GetEnemyImage(int nIndex)
    {
        string strPath = "image/Enemy/mons_" + nIndex.ToString("000");
        Sprite[] arrLoaded = Resources.LoadAll<Sprite>(strPath);
        Sprite[] arrSprite;
        if (this.m_Size == 1 || this.m_Size == 2)
        {
            arrSprite = new Sprite[1];
            arrSprite[0] = arrLoaded[0];
        }
        else if (this.m_Size == 4 || this.m_Size == 5 || this.m_Size == 6)
        {
            arrSprite = arrLoaded;
        }
        else
        {
            arrSprite = new Sprite[12];
            arrSprite[0] = arrLoaded[6];
            arrSprite[1] = arrLoaded[7];
            arrSprite[2] = arrLoaded[8];
            arrSprite[3] = arrLoaded[9];
            arrSprite[4] = arrLoaded[10];
            arrSprite[5] = arrLoaded[11];
            arrSprite[6] = arrLoaded[3];
            arrSprite[7] = arrLoaded[4];
            arrSprite[8] = arrLoaded[5];
            arrSprite[9] = arrLoaded[0];
            arrSprite[10] = arrLoaded[1];
            arrSprite[11] = arrLoaded[2];
        }
        return arrSprite;
    }

    /// <summary>
    /// Builds the on-screen object for this enemy at m_EnemeyUnit.m_clsPos and registers it in that
    /// map cell. It returns null without creating anything if GetCellUnitData already finds a unit
    /// there. Cells are 50 units apart across and 65 down, so pX 2, pY 3 shifts the prefab's own
    /// position by (100, -195). The chip image is nearly transparent, with alpha 0.01, and the
    /// child UnitImage shows the first sprite tinted by color.
    /// </summary>
    public GameObject CreateObject(string strName, Color color, Vector2 imageSize)
    {
        MapData nowMapData = GameMain.m_AdvInf.m_NowMapData;
        if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(this.m_EnemeyUnit.m_clsPos) != null)
        {
            return null;
        }
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/ObjectChip"));
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x + (50 * this.m_EnemeyUnit.m_clsPos.pX), rectTransform.localPosition.y - (65 * this.m_EnemeyUnit.m_clsPos.pY));
        // SetParent with false keeps the local position just computed, so the offset is taken
        // relative to GameMain.m_GameDispObject.
        gameObject.transform.SetParent(GameMain.m_GameDispObject.transform, false);
        gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.01f);
        GameObject imageObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UnitImage"));
        imageObject.transform.SetParent(gameObject.transform, false);
        imageObject.name = "UnitImage";
        imageObject.GetComponent<Image>().sprite = this.m_EnemeyUnit.m_sprImage[0];
        imageObject.GetComponent<Image>().color = color;
        // Size codes: 0 and 6 keep the imageSize argument and get a UnitChip. Size 1 becomes 120
        // by 180, and 2 or any unlisted code becomes 250 by 200, both without a UnitChip. Sizes 3,
        // 4, 5 and 7 get fixed sizes and a UnitChip.
        if (this.m_Size != 0 && this.m_Size != 6)
        {
            if (this.m_Size == 1)
            {
                imageSize = new Vector2(120f, 180f);
            }
            else if (this.m_Size == 3)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(80f, 110f);
            }
            else if (this.m_Size == 4)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(60f, 80f);
            }
            else if (this.m_Size == 5)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(70f, 120f);
            }
            else if (this.m_Size == 7)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(70f, 120f);
            }
            else
            {
                imageSize = new Vector2(250f, 200f);
            }
        }
        else
        {
            imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
        }
        imageObject.GetComponent<RectTransform>().sizeDelta = imageSize;
        gameObject.name = strName;
        Pos clsPos = this.m_EnemeyUnit.m_clsPos;
        // The cell entries are written before SetRealStatus runs, so the cell already points at
        // this unit and object when the status is set.
        GameMain.m_AdvInf.m_NowMapData.m_MapData[clsPos.pY][clsPos.pX].m_UnitData = this.m_EnemeyUnit;
        GameMain.m_AdvInf.m_NowMapData.m_MapData[clsPos.pY][clsPos.pX].m_UnitObject = gameObject;
        this.m_EnemeyUnit.SetRealStatus();
        return gameObject;
    }

    /// <summary>
    /// Does the same build and registration as CreateObject, but without the occupancy check, for
    /// the form changes that replace the unit's own object on a cell that still holds its unit
    /// data. Any m_UnitObject already in the cell is overwritten, which is why both callers destroy
    /// the old object first.
    /// </summary>
    public GameObject CreateObject_Transform(string strName, Color color, Vector2 imageSize)
    {
        MapData nowMapData = GameMain.m_AdvInf.m_NowMapData;
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/ObjectChip"));
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x + (50 * this.m_EnemeyUnit.m_clsPos.pX), rectTransform.localPosition.y - (65 * this.m_EnemeyUnit.m_clsPos.pY));
        gameObject.transform.SetParent(GameMain.m_GameDispObject.transform, false);
        gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.01f);
        GameObject imageObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UnitImage"));
        imageObject.transform.SetParent(gameObject.transform, false);
        imageObject.name = "UnitImage";
        imageObject.GetComponent<Image>().sprite = this.m_EnemeyUnit.m_sprImage[0];
        imageObject.GetComponent<Image>().color = color;
        // Uses the same size-code rules as CreateObject, so a zero imageSize survives only for
        // sizes 0 and 6.
        if (this.m_Size != 0 && this.m_Size != 6)
        {
            if (this.m_Size == 1)
            {
                imageSize = new Vector2(120f, 180f);
            }
            else if (this.m_Size == 3)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(80f, 110f);
            }
            else if (this.m_Size == 4)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(60f, 80f);
            }
            else if (this.m_Size == 5)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(70f, 120f);
            }
            else if (this.m_Size == 7)
            {
                imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
                imageSize = new Vector2(70f, 120f);
            }
            else
            {
                imageSize = new Vector2(250f, 200f);
            }
        }
        else
        {
            imageObject.AddComponent<UnitChip>().m_UnitData = this.m_EnemeyUnit;
        }
        imageObject.GetComponent<RectTransform>().sizeDelta = imageSize;
        gameObject.name = strName;
        Pos clsPos = this.m_EnemeyUnit.m_clsPos;
        GameMain.m_AdvInf.m_NowMapData.m_MapData[clsPos.pY][clsPos.pX].m_UnitData = this.m_EnemeyUnit;
        GameMain.m_AdvInf.m_NowMapData.m_MapData[clsPos.pY][clsPos.pX].m_UnitObject = gameObject;
        this.m_EnemeyUnit.SetRealStatus();
        return gameObject;
    }
}
