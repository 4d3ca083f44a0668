/*
 * Holds one job's definition plus a character's progress in it. The string-array constructor
 * builds master entries from a CSV row whose column order is fixed by the C_DATA_COL_* constants.
 * JobCreate copies an entry of GameMain.m_JobMaster into a fresh instance at level 1 with zero
 * experience. JobDataMove does the same but keeps the current instance's level, experience and
 * selection flag. GetJobMasterData finds a master entry by m_nJobId rather than by list position,
 * and GetDollJobIndex maps a DEX+INT total and a division to a C_DOLL_JOB_* value.
 */
using System;
using System.Collections;


[Serializable]
public class Job
{
	/// <summary>
	/// The row passed to the parsing constructor must have at least 26 cells (indices 0 to 25), or
	/// indexing it throws.
	/// </summary>
	public const int C_DATA_COL_ID = 0 ;			//	CSV 読込時は以下の順
	public const int C_DATA_COL_NAME = 1 ;
	public const int C_DATA_COL_GRW_HP = 2 ;
	public const int C_DATA_COL_GRW_STR = 3 ;
	public const int C_DATA_COL_GRW_VIT = 4 ;
	public const int C_DATA_COL_GRW_DEX = 5 ;
	public const int C_DATA_COL_GRW_AGI = 6 ;
	public const int C_DATA_COL_GRW_INT = 7 ;
	public const int C_DATA_COL_GRW_MND = 8 ;
	public const int C_DATA_COL_GRW_LUC = 9 ;
	public const int C_DATA_COL_INI_HP = 10 ;
	public const int C_DATA_COL_INI_STR = 11 ;
	public const int C_DATA_COL_INI_VIT = 12 ;
	public const int C_DATA_COL_INI_DEX = 13 ;
	public const int C_DATA_COL_INI_AGI = 14 ;
	public const int C_DATA_COL_INI_INT = 15 ;
	public const int C_DATA_COL_INI_MND = 16 ;
	public const int C_DATA_COL_INI_LUC = 17 ;
	public const int C_DATA_COL_BEF_JOB = 18 ;
	public const int C_DATA_COL_NXT_JOB = 19 ;
	public const int C_DATA_COL_JOB_NO = 20 ;
	public const int C_DATA_COL_MAX_LVL = 21 ;
	public const int C_DATA_COL_DSP_X = 22 ;
	public const int C_DATA_COL_SKL_ARR = 23 ;
	public const int C_DATA_COL_JOB_DIV = 24 ;
	public const int C_DATA_COL_COMMENT = 25 ;
	/// <summary>
	/// Values for m_nSelectFlg; both constructors start a job at NOSELECT.
	/// </summary>
	public const int C_JOB_STATUS_NOSELECT = 0;
	public const int C_JOB_STATUS_DISPONLY = 1;
	public const int C_JOB_STATUS_OKSELECT = 2;
	/// <summary>
	/// Values for m_nJobDiv; GetDollJobIndex also takes them as nType but has cases only for 0, 1
	/// and 2.
	/// </summary>
	public const int C_JOB_DIV_BIGINER = 0 ;
	public const int C_JOB_DIV_FIGHTER = 1 ;
	public const int C_JOB_DIV_STORE = 2 ;
	public const int C_JOB_DIV_MAGIC = 3 ;
	public const int C_JOB_DIV_ROGUE = 4 ;
	public const int C_JOB_DIV_TAIMER = 5 ;
	public const int C_BTN_JOB_TAMER = 5 ;			// ボタンのジョブIDが指定依存の場合のため
	public const int C_BTN_JOB_SMITH = 10 ;
	public const int C_BTN_JOB_DRUG = 11 ;
	public const int C_BTN_JOB_COOK = 12 ;
	public const int C_BTN_JOB_DRAGON = 20 ;
	public const int C_BTN_JOB_MASTER = 37 ;
	public const int C_BTN_JOB_DUEL = 48 ;

	/// <summary>
	/// Read as C_DOLL_JOB_&lt;division&gt;_&lt;tier&gt;, where GetDollJobIndex picks the tier from
	/// DEX+INT thresholds of 10, 30, 50, 90 and 140; tier 0 is 0 in all three divisions.
	/// </summary>
	public const int C_DOLL_JOB_0_0 = 0 ;
	public const int C_DOLL_JOB_0_1 = 1 ;
	public const int C_DOLL_JOB_0_2 = 7 ;
	public const int C_DOLL_JOB_0_3 = 24 ;
	public const int C_DOLL_JOB_0_4 = 39 ;
	public const int C_DOLL_JOB_0_5 = 52 ;
	public const int C_DOLL_JOB_1_0 = 0 ;
	public const int C_DOLL_JOB_1_1 = 3 ;
	public const int C_DOLL_JOB_1_2 = 14 ;
	public const int C_DOLL_JOB_1_3 = 30 ;
	public const int C_DOLL_JOB_1_4 = 45 ;
	public const int C_DOLL_JOB_1_5 = 54 ;
	public const int C_DOLL_JOB_2_0 = 0 ;
	public const int C_DOLL_JOB_2_1 = 1 ;
	public const int C_DOLL_JOB_2_2 = 8 ;
	public const int C_DOLL_JOB_2_3 = 25 ;
	public const int C_DOLL_JOB_2_4 = 43 ;
	public const int C_DOLL_JOB_2_5 = 53 ;

	public int		m_nJobId ;		//	ID
	public string	m_strName ;		//	名称
	public Status   m_clsGrwRate ;	//	レベルアップ時成長素質(割合)
	public Status	m_clsIniStatus ;	//	ジョブ初期状態
	public int		m_nJobLevel ;		// ジョブレベル
	public long		m_lExp ;			// ジョブ現在経験値
	public string	m_strComment ;		// ジョブコメント
	/// <summary>
	/// Five fixed slots; any slot not filled from the CSV skill cell stays null.
	/// </summary>
	public SkillData[]	m_clsSkill ;	//	所持スキル
	/// <summary>
	/// Holds boxed ints parsed from ';'-separated CSV cells.
	/// </summary>
	public ArrayList	m_arrBefJob ;		//	前職ID
	public ArrayList	m_arrNxtJob ;		//	後職ID
	public int		m_nMaxLevel ;		//	最大レベル
	public int		m_nJobNo ;		// ジョブボタン番号
	public int		m_nSelectFlg ;		// 選択可能フラグ
	/// <summary>
	/// X comes from the DSP_X column and Y from m_nJobNo, so the button row equals the job number.
	/// </summary>
	public Pos		m_DispPos ;		// 表示位置(選択用ボタン)
	public int		m_nJobDiv ;		// ジョブ区分

	// コンストラクタ
	public Job() {
		// Leaves m_arrBefJob, m_arrNxtJob and m_DispPos null; JobCreate assigns them right after
		// calling this constructor.
		m_nJobId = 0 ;
		m_strName = string.Empty ;
		m_clsIniStatus = new Status( ) ;
		m_clsGrwRate = new Status( ) ;
		m_strComment = string.Empty ;
		m_clsSkill = new SkillData[5];
		m_nSelectFlg = C_JOB_STATUS_NOSELECT ;
		m_lExp = 0 ;
		m_nJobLevel = 1 ;
		m_nJobDiv = C_JOB_DIV_BIGINER ;
    }

	/// <summary>
	/// コンストラクタ(CSVから読み込んだ配列を元に初期化)
	/// </summary>
	public Job( string[] strArray ) {
		// Each numeric cell goes through int.Parse, which throws FormatException on an empty or
		// non-numeric cell, so every numeric column must be filled.
		int		nResult ;
		m_nJobLevel = 1 ;
		m_nJobId = int.Parse( strArray[ C_DATA_COL_ID ] ) ;
		m_strName = strArray[ C_DATA_COL_NAME ] ;
		m_nJobDiv = int.Parse( strArray[ C_DATA_COL_JOB_DIV ] ) ;
		m_clsGrwRate = new Status( ) ;
		m_clsGrwRate.m_nMaxHp = int.Parse( strArray[ C_DATA_COL_GRW_HP ] ) ;
		m_clsGrwRate.m_nStr = int.Parse( strArray[ C_DATA_COL_GRW_STR ] ) ;
		m_clsGrwRate.m_nVit = int.Parse( strArray[ C_DATA_COL_GRW_VIT ] ) ;
		m_clsGrwRate.m_nDex = int.Parse( strArray[ C_DATA_COL_GRW_DEX ] ) ;
		m_clsGrwRate.m_nAgi = int.Parse( strArray[ C_DATA_COL_GRW_AGI ] ) ;
		m_clsGrwRate.m_nInt = int.Parse( strArray[ C_DATA_COL_GRW_INT ] ) ;
		m_clsGrwRate.m_nMnd = int.Parse( strArray[ C_DATA_COL_GRW_MND ] ) ;
		m_clsGrwRate.m_nLuc = int.Parse( strArray[ C_DATA_COL_GRW_LUC ] ) ;
		m_clsIniStatus = new Status( ) ;
		// Stamina has no CSV column, so the initial values are fixed at zero.
		m_clsIniStatus.m_nNowStamina = 0 ;
		m_clsIniStatus.m_nMaxStamina = 0 ;
		m_clsIniStatus.m_nMaxHp = int.Parse( strArray[ C_DATA_COL_INI_HP ] ) ;
		m_clsIniStatus.m_nStr = int.Parse( strArray[ C_DATA_COL_INI_STR ] ) ;
		m_clsIniStatus.m_nVit = int.Parse( strArray[ C_DATA_COL_INI_VIT ] ) ;
		m_clsIniStatus.m_nDex = int.Parse( strArray[ C_DATA_COL_INI_DEX ] ) ;
		m_clsIniStatus.m_nAgi = int.Parse( strArray[ C_DATA_COL_INI_AGI ] ) ;
		m_clsIniStatus.m_nInt = int.Parse( strArray[ C_DATA_COL_INI_INT ] ) ;
		m_clsIniStatus.m_nMnd = int.Parse( strArray[ C_DATA_COL_INI_MND ] ) ;
		m_clsIniStatus.m_nLuc = int.Parse( strArray[ C_DATA_COL_INI_LUC ] ) ;
		m_arrBefJob = new ArrayList() ;
		// For example, "3;7" becomes [3, 7]. An empty cell splits into one empty string, which
		// int.Parse rejects, so each row needs at least one ID here and in the next-job cell.
		string[] strWork = strArray[ C_DATA_COL_BEF_JOB ].Split( ';' ) ;
		for( int i = 0 ; i < ( strWork.Length ) ; i ++ ) {
			m_arrBefJob.Add( int.Parse( strWork[i] ));
		}
		m_arrNxtJob = new ArrayList() ;
		strWork = strArray[ C_DATA_COL_NXT_JOB ].Split( ';' );
		for( int i = 0 ; i < ( strWork.Length ) ; i ++ ) {
			m_arrNxtJob.Add( int.Parse( strWork[i] ));
		}
		m_nMaxLevel = int.Parse( strArray[ C_DATA_COL_MAX_LVL ] ) ;

		m_strComment = strArray[ C_DATA_COL_COMMENT ] ;
		// Turns the two-character sequence backslash-n in the CSV text into the platform newline.
		m_strComment = m_strComment.Replace( "\\n", System.Environment.NewLine) ;
		m_clsSkill = new SkillData[5];
		// Uses TryParse, so non-numeric entries leave their slot null instead of throwing. The
		// numbers index GameMain.m_SkillMaster, and more than five entries would overrun the
		// five-slot array.
		strWork = strArray[ C_DATA_COL_SKL_ARR ].Split( ';' ) ;
		for( int i = 0 ; i < ( strWork.Length ) ; i ++ ) {
			if( int.TryParse( strWork[i], out nResult ) ) {
				m_clsSkill[i] = (SkillData)GameMain.m_SkillMaster[nResult] ;
			}
		}
		m_nJobNo = int.Parse( strArray[ C_DATA_COL_JOB_NO ] ) ;
		// Uses the X column and the job number as the display position.
		m_DispPos = new Pos( int.Parse( strArray[ C_DATA_COL_DSP_X ] ), m_nJobNo ) ;
		m_nSelectFlg = C_JOB_STATUS_NOSELECT ;
	}

	//前ジョブの情報からジョブ情報を作る
	public Job JobDataMove( int nIndex ) {
		// nIndex is a position in GameMain.m_JobMaster. Copying level, experience and selection
		// flag after JobCreate lets progress survive the switch, because JobCreate resets them to
		// 1, 0 and NOSELECT.
		Job clsJob = JobCreate( nIndex ) ;
		clsJob.m_nJobLevel = this.m_nJobLevel ;
		clsJob.m_lExp = this.m_lExp ;
		clsJob.m_nSelectFlg = this.m_nSelectFlg ;
		return clsJob ;
	}

	//絶対IDからジョブ情報を作る
	public static Job JobCreate( int nIndex ) {
		// nIndex is a list position, not a job ID. Status and Pos values are copies made via
		// Clone, so edits to the new job's stats leave the master alone. The skill array and
		// ArrayLists are new containers whose elements are the master's same skill references and
		// int values.
		Job clsJob = new Job() ;
		Job clsMaster = (Job)GameMain.m_JobMaster[nIndex] ;
		clsJob.m_nJobId = clsMaster.m_nJobId ;
		clsJob.m_strName = clsMaster.m_strName ;
		clsJob.m_clsGrwRate = clsMaster.m_clsGrwRate.Clone( ) ;
		clsJob.m_clsIniStatus = clsMaster.m_clsIniStatus.Clone( ) ;
		clsJob.m_strComment = clsMaster.m_strComment ;
		clsJob.m_clsSkill = (SkillData[])clsMaster.m_clsSkill.Clone( ) ;
		clsJob.m_arrBefJob = (ArrayList)clsMaster.m_arrBefJob.Clone() ;
		clsJob.m_arrNxtJob = (ArrayList)clsMaster.m_arrNxtJob.Clone() ;
		clsJob.m_nMaxLevel = clsMaster.m_nMaxLevel ;
		clsJob.m_nJobLevel = 1 ;
		clsJob.m_lExp = 0 ;
		clsJob.m_nJobNo = clsMaster.m_nJobNo ;
		clsJob.m_nJobDiv = clsMaster.m_nJobDiv ;
		clsJob.m_DispPos = clsMaster.m_DispPos.Clone( ) ;
		return clsJob ;
	}

	// ID指定でマスターデータを取得する(全職業情報)
	public static Job GetJobMasterData( int nJobId )
	{
		Job retData = null;
		// Linear search. Resetting retData to null on each miss is what makes the method return
		// null when no entry has nJobId; after a break it holds the match.
		for (int i = 0; i < GameMain.m_JobMaster.Count; i++) {
			retData = (Job)GameMain.m_JobMaster [i];
			if (retData.m_nJobId == nJobId) {
				break;
			} else {
				retData = null;
			}
		}
		return retData;
	}

	// 人形職業取得
	public static int GetDollJobIndex( int nDex, int nInt, int nType ) {
		// Example: nDex 20 and nInt 15 give 35. With nType 1, 35 falls in 30..49, so the result is
		// C_DOLL_JOB_1_2 = 14. Any nType other than 0, 1 or 2 skips the switch and returns 0, and
		// sums below 10, including negative ones, take tier 0.
		int	nRet = C_DOLL_JOB_0_0;
		int	nSum = nDex + nInt ;
		switch( nType ) {
			case C_JOB_DIV_BIGINER:
				if( nSum < 10 ) {
					nRet = C_DOLL_JOB_0_0 ;
				} else if( nSum < 30 ) {
					nRet = C_DOLL_JOB_0_1 ;
				} else if( nSum < 50 ) {
					nRet = C_DOLL_JOB_0_2 ;
				} else if( nSum < 90 ) {
					nRet = C_DOLL_JOB_0_3 ;
				} else if( nSum < 140 ) {
					nRet = C_DOLL_JOB_0_4 ;
				} else {
					nRet = C_DOLL_JOB_0_5 ;
				}
				break;
			case C_JOB_DIV_FIGHTER:
				if( nSum < 10 ) {
					nRet = C_DOLL_JOB_1_0 ;
				} else if( nSum < 30 ) {
					nRet = C_DOLL_JOB_1_1 ;
				} else if( nSum < 50 ) {
					nRet = C_DOLL_JOB_1_2 ;
				} else if( nSum < 90 ) {
					nRet = C_DOLL_JOB_1_3 ;
				} else if( nSum < 140 ) {
					nRet = C_DOLL_JOB_1_4 ;
				} else {
					nRet = C_DOLL_JOB_1_5 ;
				}
				break;	
			case C_JOB_DIV_STORE:
				if( nSum < 10 ) {
					nRet = C_DOLL_JOB_2_0 ;
				} else if( nSum < 30 ) {
					nRet = C_DOLL_JOB_2_1 ;
				} else if( nSum < 50 ) {
					nRet = C_DOLL_JOB_2_2 ;
				} else if( nSum < 90 ) {
					nRet = C_DOLL_JOB_2_3 ;
				} else if( nSum < 140 ) {
					nRet = C_DOLL_JOB_2_4 ;
				} else {
					nRet = C_DOLL_JOB_2_5 ;
				}
				break;	
		}
		return( nRet ) ;
	}

}
