/*
 * Runs the boot loading screen: it makes first-run save files, opens the master data text files,
 * turns their tab-separated rows into shared master lists and sprite tables on static classes,
 * then opens the gamemain scene. Start seeds the random source, picks a logo, creates missing
 * player and option saves, and attaches one TextFile component per master file. Update moves
 * through a small state machine each frame: while m_InitFlg is true it waits until every TextFile
 * reader exists and the player name is set. After that it fills each null master in GameMain from
 * its reader and sets the gauge to 100. The state lives in static fields here and on GameMain, so
 * it outlasts this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System;
using System.Text;

public class LodingDisp : MonoBehaviour
{
    /// <summary>
    /// Fade direction for the guide text, always +1 or -1. Update multiplies it by 0.02 to get the
    /// alpha change per frame, so the alpha moves 0.02 per frame in one direction until it passes a
    /// bound.
    /// </summary>
    public int m_nAlphaDir;

    /// <summary>
    /// While true, Update stays in the waiting phase and checks the readers. Update clears it once
    /// every flag below is true, and after that the waiting block is skipped on later frames.
    /// </summary>
    public static bool m_InitFlg;              //データの初期化フラグ　true : 初期化    fales : 読み込み
    /// <summary>
    /// These per-master flags are false from the moment Start opens the file until Update sees that
    /// file's m_srRead is non-null; then they go true and stay true.
    /// </summary>
    public static bool m_MenuCreateFlg;        //データの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_JobMasterFlg;         //データの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_SkillMasterFlg;       //スキルマスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_DungeonMasterFlg;     //ダンジョンマスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_ItemMasterFlg;        //アイテムマスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_MessageMasterFlg;    //メッセージマスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_ShopMasterFlg;        //店マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_EnemyMasterFlg;       //敵マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_TrapMasterFlg;        //罠マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_LegendMasterFlg;      //実績マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_DrugMasterFlg;        //調合マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_FoodMasterFlg;        //料理マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_EquipeTypeMasterFlg;  //装備特性マスタの初期化フラグ　true : 初期化    fales : 読み込み
    public static bool m_CardMasterFlg;        //カードマスタの初期化フラグ　true : 初期化    fales : 読み込み

    /// <summary>
    /// Each TextFile is added as a component on this GameObject, and its m_srRead reader is used
    /// later by ReadMasterFile, which closes it. Each reader can therefore be read through only
    /// once.
    /// </summary>
    public static TextFile m_ButtonFile;        //ボタンマスタファイル
    public static TextFile m_JobFile;           //職業マスタファイル
    public static TextFile m_SkillFile;         //スキルマスタファイル
    public static TextFile m_DungeonFile;       //ダンジョンマスタファイル
    public static TextFile m_ItemFile;          //アイテムマスタファイル
    public static TextFile m_MessageFile;       //メッセージマスタファイル
    public static TextFile m_ShopFile;          //店マスタファイル
    public static TextFile m_EnemyFile;         //敵マスタファイル
    public static TextFile m_TrapFile;          //罠マスタファイル
    public static TextFile m_LegendFile;        //実績マスタファイル
    public static TextFile m_DrugFile;          //調合マスタファイル
    public static TextFile m_FoodFile;          //料理マスタファイル
    public static TextFile m_EquipeTypeFile;    //装備特性マスタファイル
    public static TextFile m_CardFile;          //カードマスタファイル
    /// <summary>
    /// Load progress in percent, drawn as the gauge's x scale (rate / 100, so 50 gives 0.5). In
    /// this file it only takes the values 25, 50, 75 and 100, and 100 is the signal to leave the
    /// scene.
    /// </summary>
    public static float m_fIntLoadRate;         //現在のロード率

    /// <summary>
    /// Static, so its value carries across scene loads. Start sets it false only when the player
    /// save file is missing, and both Update phases wait while it is false.
    /// </summary>
    public static bool m_NameSetFlg = true;         //プレイヤーネーム設定済みフラグ

    /// <summary>
    /// Wall-clock time at which Start ran on this component.
    /// </summary>
    public System.DateTime StartDate;           //開始時刻

    // Use this for initialization
    void Start()
    {
        // Starts the guide-text fade with alpha rising.
        m_nAlphaDir = 1;

        //開始日時記録
        StartDate = System.DateTime.Now;

        //乱数発生オブジェクト初期化
        GameMain.rnd = new System.Random((int)System.DateTime.Now.Ticks);

        //ブートメッセージ用の変数初期化
        GameMain.m_arrDispMessage = new ArrayList();

        //ロゴ選択
        int nLogoNo = GameMain.rnd.Next(0, 100);
        // Next(0, 100) returns 0–99. A 0 (1 in 100) and a 1 (1 in 100) each leave a different
        // single special image active. Values 2–9 (8 in 100) leave Image_00 active, and 10–99 (90
        // in 100) hide all three images. GameObject.Find only finds active objects, so each branch
        // finds only images that no earlier code has hidden.
        if (nLogoNo == 0)
        { //レア
            GameObject.Find("Image_00").SetActive(false);
            GameObject.Find("Image_02").SetActive(false);
        }
        else if (nLogoNo == 1)
        { //こいつ滅多に出ない
            GameObject.Find("Image_00").SetActive(false);
            GameObject.Find("Image_01").SetActive(false);
        }
        else if (nLogoNo < 10)
        { //よく出る
            GameObject.Find("Image_01").SetActive(false);
            GameObject.Find("Image_02").SetActive(false);
        }
        else
        { //後はメインロゴ
            GameObject.Find("Image_00").SetActive(false);
            GameObject.Find("Image_01").SetActive(false);
            GameObject.Find("Image_02").SetActive(false);
        }

        //プレイヤー情報ファイルの存在チェック
        FileInfo fInfo = new FileInfo(Path.Combine(Application.persistentDataPath, SaveClass.C_FILE_PLAYER));
        // A missing player file means a first run. A fresh PlayerData with default unit values is
        // built, the name dialog is opened, and the data is saved at once, so the file exists on
        // the next boot.
        if (!fInfo.Exists)
        {   //存在しない
            GameMain.m_PlayerData = new PlayerData();   //初期化処理はここで行わないと、
            //ファイル保存時にnullのポインタになる

            //プレイヤーユニット情報の初期化
            GameMain.m_PlayerData.m_PlayerUnit = new UnitData();
            GameMain.m_PlayerData.m_PlayerUnit.m_strName = "未設定";
            GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_strName = "冒険者";
            GameMain.m_PlayerData.m_PlayerUnit.m_nImageIndex = 21;

            //プレイヤーネームを設定がされていなかったら
            m_NameSetFlg = false;

            //1回目プレイは主人公の名前を決める
            InitNameSet();

            //プレイヤー情報保存
            SaveClass.DataSave();
        }

        //オプション情報ファイルの存在チェック
        fInfo = new FileInfo(Path.Combine(Application.persistentDataPath, SaveClass.C_FILE_OPTION));
        // When the option file is missing, default options are created and saved straight away, in
        // the same way as the player file.
        if (!fInfo.Exists)
        {   //存在しない
            GameMain.m_OptionData = new OptionData();    //初期化

            //オプション情報保存
            SaveClass.OptionSave();
        }

        // The flag is set true right before the test, so the file-opening block below runs on
        // every Start.
        m_InitFlg = true;
        //データ読み込み処理開始
        if (m_InitFlg == true)
        {   //乙女の万全に働かせて貰います

            //ボタンデータ読み込み
            m_ButtonFile = this.gameObject.AddComponent<TextFile>();
            // Each master follows the same pattern: add a TextFile, open the named file, and clear
            // its flag. Update later sets the flag again when the reader is available.
            m_ButtonFile.OpenTextFile("Button.txt");
            m_MenuCreateFlg = false;

            //職業データ読み込み
            m_JobFile = this.gameObject.AddComponent<TextFile>();
            m_JobFile.OpenTextFile("Job.txt");
            m_JobMasterFlg = false;

            //スキルデータ読み込み
            m_SkillFile = this.gameObject.AddComponent<TextFile>();
            m_SkillFile.OpenTextFile("Skill.txt");
            m_SkillMasterFlg = false;

            //ダンジョンデータ読み込み
            m_DungeonFile = this.gameObject.AddComponent<TextFile>();
            m_DungeonFile.OpenTextFile("Dungeon.txt");
            m_DungeonMasterFlg = false;

            //アイテムデータ読み込み
            m_ItemFile = this.gameObject.AddComponent<TextFile>();
            m_ItemFile.OpenTextFile("Item.txt");
            m_ItemMasterFlg = false;

            //メッセージデータ読み込み
            m_MessageFile = this.gameObject.AddComponent<TextFile>();
            m_MessageFile.OpenTextFile("Message.txt");
            m_MessageMasterFlg = false;

            //店舗データ読み込み
            m_ShopFile = this.gameObject.AddComponent<TextFile>();
            m_ShopFile.OpenTextFile("Shop.txt");
            m_ShopMasterFlg = false;

            //敵データ読み込み
            m_EnemyFile = this.gameObject.AddComponent<TextFile>();
            m_EnemyFile.OpenTextFile("Enemy.txt");
            m_EnemyMasterFlg = false;

            //罠データ読み込み
            m_TrapFile = this.gameObject.AddComponent<TextFile>();
            m_TrapFile.OpenTextFile("Trap.txt");
            m_TrapMasterFlg = false;

            //実績データ読み込み
            m_LegendFile = this.gameObject.AddComponent<TextFile>();
            m_LegendFile.OpenTextFile("Legend.txt");
            m_LegendMasterFlg = false;

            //調合データ読込
            m_DrugFile = this.gameObject.AddComponent<TextFile>();
            m_DrugFile.OpenTextFile("CreateDrug.txt");
            m_DrugMasterFlg = false;

            //料理データ読込
            m_FoodFile = this.gameObject.AddComponent<TextFile>();
            m_FoodFile.OpenTextFile("CreateFood.txt");
            m_FoodMasterFlg = false;

            //装備特性データ読込
            m_EquipeTypeFile = this.gameObject.AddComponent<TextFile>();
            m_EquipeTypeFile.OpenTextFile("EquipeType.txt");
            m_EquipeTypeMasterFlg = false;

            //カードデータ読込
            m_CardFile = this.gameObject.AddComponent<TextFile>();
            m_CardFile.OpenTextFile("Card.txt");
            m_CardMasterFlg = false;

            //現在のロード率
            m_fIntLoadRate = 25f;
        }
        else
        {   //今日はやめとく
            m_NameSetFlg = true;
            m_MenuCreateFlg = true;
            m_JobMasterFlg = true;
            m_SkillMasterFlg = true;
            m_DungeonMasterFlg = true;
            m_ItemMasterFlg = true;
            m_MessageMasterFlg = true;
            m_ShopMasterFlg = true;
            m_EnemyMasterFlg = true;
            m_TrapMasterFlg = true;
            m_LegendMasterFlg = true;
            m_DrugMasterFlg = true;
            m_FoodMasterFlg = true;
            m_EquipeTypeMasterFlg = true;
            m_CardMasterFlg = true;
        }

        //アイテム小区分名、草から
        GameMain.m_ItemSubDivText = new string[] { "草", "本", "薬", "弁当", "矢", "弾", "石" };

        //アイテム区分名
        GameMain.m_ItemDivText = new string[] { "消耗品",
                                                "片手剣",
                                                "両手剣",
                                                "片手短剣",
                                                "両手短剣",
                                                "片手槍",
                                                "両手槍",
                                                "片手斧",
                                                "両手斧",
                                                "片手杖",
                                                "両手杖",
                                                "拳",
                                                "両手拳",
                                                "盾",
                                                "両手盾",
                                                "片手弓",
                                                "弓",
                                                "拳銃",
                                                "ライフル",
                                                "頭",
                                                "体",
                                                "足",
                                                "ｱｸｾｻﾘｰ",
                                                "売却専用"};


        //未識別名一覧の構築
        GameMain.m_UnreadyString = new ArrayList();
        // Adjectives for the unidentified-item names, kept in order in an ArrayList on GameMain so
        // they can be picked by index.
        GameMain.m_UnreadyString.Add("変な");
        GameMain.m_UnreadyString.Add("よくわからない");
        GameMain.m_UnreadyString.Add("ぼろぼろの");
        GameMain.m_UnreadyString.Add("べたべたした");
        GameMain.m_UnreadyString.Add("穴の開いた");
        GameMain.m_UnreadyString.Add("美しい");
        GameMain.m_UnreadyString.Add("べたべたした");
        GameMain.m_UnreadyString.Add("綺麗な");
        GameMain.m_UnreadyString.Add("すべすべした");
        GameMain.m_UnreadyString.Add("特徴のない");
        GameMain.m_UnreadyString.Add("形のよい");
        GameMain.m_UnreadyString.Add("かっこいい");
        GameMain.m_UnreadyString.Add("安そうな");
        GameMain.m_UnreadyString.Add("新しい");
        GameMain.m_UnreadyString.Add("古い");
        GameMain.m_UnreadyString.Add("輝く");
        GameMain.m_UnreadyString.Add("冷めた");
        GameMain.m_UnreadyString.Add("温かい");
        GameMain.m_UnreadyString.Add("臭い");
        GameMain.m_UnreadyString.Add("手触りのよい");
        GameMain.m_UnreadyString.Add("高そうな");
        GameMain.m_UnreadyString.Add("安そうな");
        GameMain.m_UnreadyString.Add("冒涜的な");
        GameMain.m_UnreadyString.Add("名状しがたい");
        GameMain.m_UnreadyString.Add("活きのいい");
        GameMain.m_UnreadyString.Add("赤い");
        GameMain.m_UnreadyString.Add("青い");
        GameMain.m_UnreadyString.Add("美味しそうな");
        GameMain.m_UnreadyString.Add("不味そうな");
        GameMain.m_UnreadyString.Add("黒い");
        GameMain.m_UnreadyString.Add("黒光りする");
        GameMain.m_UnreadyString.Add("イケメンな");
        GameMain.m_UnreadyString.Add("意識が高そうな");
        GameMain.m_UnreadyString.Add("自分に似ている");
        GameMain.m_UnreadyString.Add("誰かに似ている");
        GameMain.m_UnreadyString.Add("ボロボロの");
        GameMain.m_UnreadyString.Add("ブサイクな");
        GameMain.m_UnreadyString.Add("土の付いた");
        GameMain.m_UnreadyString.Add("世界を狙えそうな");
        GameMain.m_UnreadyString.Add("革新的な");
        GameMain.m_UnreadyString.Add("禍々しい");
        GameMain.m_UnreadyString.Add("神々しい");
        GameMain.m_UnreadyString.Add("心を揺さぶられる");

        // Builds the ranking client in one fluent chain (media key, Rank API, start) and keeps it
        // in a static field on GameMain.
        GameMain.appCCloud = new AppCCloud()
            .SetMK_iOS("mediaKey")  // YOUR MEDIA KEY
            .On(AppCCloud.API.Rank)
            .Start();
    }

    // Update is called once per frame
    void Update()
    {
        //画面テキスト編集クラスインスタンス化
        TextEdit clsTextEdit = new TextEdit();

        //ガイダンス文字の表示
        Color colGuide = clsTextEdit.AddGuiColor("Before", null, null, null, 0.02f * m_nAlphaDir);
        // The alpha returned after this frame's change decides the turn. Going below 0.3 or above
        // 1.0 flips the direction, so the text pulses between about 0.3 and 1.0, overshooting by
        // at most one 0.02 step before it turns.
        if (colGuide.a < 0.3 || colGuide.a > 1.0f)
        {
            m_nAlphaDir = m_nAlphaDir * -1;
        }

        //読み込みバーの更新
        GameObject.Find("Gauge").transform.localScale = new Vector3(m_fIntLoadRate / 100f, 1);

        //ゲーム画面へ
        if (m_fIntLoadRate == 100f)
        {
            // The scene changes only when the name is set. Otherwise the screen sits at 100% and
            // checks this again every frame.
            if (m_NameSetFlg)
            {
                // gamemainシーンを呼び出す
                Application.LoadLevel("gamemain");
            }
            // Returning here on every frame after loading finishes keeps the master-building code
            // below from running a second time.
            return;
        }

        //ファイルデータ初期化フラグが立っていたら
        if (m_InitFlg == true)
        {
            //画面テキスト表示
            clsTextEdit.SetGuiText("InfText", "データファイル作成中");

            //ボタンデータ読込判定
            if (m_MenuCreateFlg == false && m_ButtonFile.m_srRead != null)
            {
                // A non-null reader is the only readiness test. The flag never goes back to false,
                // so a later null reader does not undo it.
                m_MenuCreateFlg = true;
            }
            //職業データ読込判定
            if (m_JobMasterFlg == false && m_JobFile.m_srRead != null)
            {
                m_JobMasterFlg = true;
            }
            //スキルデータ読込判定
            if (m_SkillMasterFlg == false && m_SkillFile.m_srRead != null)
            {
                m_SkillMasterFlg = true;
            }
            //ゲージ
            m_fIntLoadRate = 50f;
            //ダンジョンデータ読込判定
            if (m_DungeonMasterFlg == false && m_DungeonFile.m_srRead != null)
            {
                m_DungeonMasterFlg = true;
            }
            //アイテムデータ読込判定
            if (m_ItemMasterFlg == false && m_ItemFile.m_srRead != null)
            {
                m_ItemMasterFlg = true;
            }
            //メッセージデータ読込判定
            if (m_MessageMasterFlg == false && m_MessageFile.m_srRead != null)
            {
                m_MessageMasterFlg = true;
            }
            //店舗データ読込判定
            if (m_ShopMasterFlg == false && m_ShopFile.m_srRead != null)
            {
                m_ShopMasterFlg = true;
            }
            //敵データ読込判定
            if (m_EnemyMasterFlg == false && m_EnemyFile.m_srRead != null)
            {
                m_EnemyMasterFlg = true;
            }
            //罠データ読込判定
            if (m_TrapMasterFlg == false && m_TrapFile.m_srRead != null)
            {
                m_TrapMasterFlg = true;
            }
            //実績データ読込判定
            if (m_LegendMasterFlg == false && m_LegendFile.m_srRead != null)
            {
                m_LegendMasterFlg = true;
            }
            //調合データ読込判定
            if (m_DrugMasterFlg == false && m_DrugFile.m_srRead != null)
            {
                m_DrugMasterFlg = true;
            }
            //料理データ読込判定
            if (m_FoodMasterFlg == false && m_FoodFile.m_srRead != null)
            {
                m_FoodMasterFlg = true;
            }
            //装備特性データ読込判定
            if (m_EquipeTypeMasterFlg == false && m_EquipeTypeFile.m_srRead != null)
            {
                m_EquipeTypeMasterFlg = true;
            }
            //カードデータ読込判定
            if (m_CardMasterFlg == false && m_CardFile.m_srRead != null)
            {
                m_CardMasterFlg = true;
            }

            //どの処理も終わっていなければ待機
            if (m_NameSetFlg == false || m_MenuCreateFlg == false || m_JobMasterFlg == false || m_SkillMasterFlg == false || m_DungeonMasterFlg == false || m_ItemMasterFlg == false || m_MessageMasterFlg == false || m_ShopMasterFlg == false || m_EnemyMasterFlg == false || m_TrapMasterFlg == false || m_LegendMasterFlg == false || m_DrugMasterFlg == false || m_FoodMasterFlg == false || m_EquipeTypeMasterFlg == false || m_CardMasterFlg == false)
            {
                // When the name is not set yet or any reader is missing, this frame ends here with
                // the gauge at 50. The next frame checks the same flags again.
                return;
            }

            // All readers are present, so the waiting phase is over. This frame goes on into
            // building the masters.
            m_InitFlg = false;
        }

        //現在のロード率
        m_fIntLoadRate = 75f;    //ゲージ

        //画面テキスト表示
        clsTextEdit.SetGuiText("InfText", "データファイル読込中");

        //メニューボタンデータ読込
        if (GameMain.m_MenuButtonDataArray == null)
        {
            // Every master block runs only while its GameMain list is null. A master that already
            // exists from an earlier pass is never rebuilt, and this also keeps a reader from
            // being read again after it was closed.
            clsTextEdit.SetGuiText("InfText", "ﾒﾆｭｰﾎﾞﾀﾝﾃﾞｰﾀ読込中");
            //メニューボタンデータ読込
            ArrayList arrMaster = ReadMasterFile(m_ButtonFile.m_srRead);
            //マスタ情報を基にメニューボタンオブジェクトを作成
            clsTextEdit.SetGuiText("InfText", "ﾏｽﾀ読み取り中");
            // Only the first five rows of the button file are used, one menu group per row, so the
            // file needs at least five non-empty lines before its first blank line. Extra rows are
            // ignored.
            GameMain.m_MenuButtonDataArray = new ArrayList[5];
            clsTextEdit.SetGuiText("InfText", "ｵﾌﾞｼﾞｪｸﾄ作成");
            for (int i = 0; i < 5; i++)
            {
                GameMain.m_MenuButtonDataArray[i] = new ArrayList();
                // A row is every tab-separated field of one line. Each field becomes one button,
                // whose position in the row (j) is passed to MenuButtonData.
                string[] strButtonDatas = (string[])arrMaster[i];

                for (int j = 0; j < strButtonDatas.Length; j++)
                {
                    //メニューボタンデータオブジェクトを作成 
                    GameMain.m_MenuButtonDataArray[i].Add(new MenuButtonData(j, strButtonDatas[j]));
                }
            }
        }
        
        //スキルマスタ
        if (GameMain.m_SkillMaster == null)
        {
            // Every row read becomes one SkillData, in file order, so a skill's list index is its
            // line number in the file, counting from 0.
            clsTextEdit.SetGuiText("InfText", "ｽｷﾙﾃﾞｰﾀ読込中");
            //スキルマスタ読込
            ArrayList arrMaster = ReadMasterFile(m_SkillFile.m_srRead);
            //マスタ情報を基にスキルオブジェクトを作成
            GameMain.m_SkillMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //スキルデータオブジェクト作成
                GameMain.m_SkillMaster.Add(new SkillData((string[])arrMaster[i]));
            }
        }

        //職業マスタ
        if (GameMain.m_JobMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "職業ﾃﾞｰﾀ読込中");
            //職業マスタ読込
            ArrayList arrMaster = ReadMasterFile(m_JobFile.m_srRead);
            //マスタ情報を基に職業オブジェクトを作成
            GameMain.m_JobMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                // Job rows are turned into Job objects one per line, in file order.
                GameMain.m_JobMaster.Add(new Job((string[])arrMaster[i]));
            }
        }

        //アイテムマスタ
        if (GameMain.m_ItemMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "ｱｲﾃﾑﾃﾞｰﾀ読込中");
            //アイテムマスタ読込
            ArrayList arrMaster = ReadMasterFile(m_ItemFile.m_srRead);
            //マスタ情報を基にアイテムオブジェクトを作成
            GameMain.m_ItemMaster = new ArrayList();
            // ItemData also gets its row index i. This block comes before the shop block, which
            // builds its entries through ItemData.
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //テキストファイルならこっち
                GameMain.m_ItemMaster.Add(new ItemData((string[])arrMaster[i], i));
            }
        }

        //メッセージマスタ
        if (GameMain.m_MessageMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "ﾒｯｾｰｼﾞﾃﾞｰﾀ読込中");
            //メッセージマスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_MessageFile.m_srRead);
            //マスター情報を基にメッセージクラスオブジェクトを作成
            GameMain.m_MessageMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //テキストファイルならこっち
                GameMain.m_MessageMaster.Add(new MessageData((string[])arrMaster[i]));
            }
        }

        //店マスタ
        if (GameMain.m_ShopMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "店舗ﾃﾞｰﾀ読込中");
            //店マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_ShopFile.m_srRead);
            //マスター情報を基に店クラスオブジェクトを作成
            GameMain.m_ShopMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                // A shop row's first column is parsed as an integer id, so a non-numeric first
                // field throws FormatException. The item from ItemData.Create(id, false) is then
                // passed through its own Create(false) before it is stored.
                ItemData clsItem = ItemData.Create(int.Parse(((string[])arrMaster[i])[0]), false);
                //店マスター情報オブジェクト作成 
                GameMain.m_ShopMaster.Add(clsItem.Create(false));
            }
        }

        //敵マスタ
        if (GameMain.m_EnemyMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "敵ﾃﾞｰﾀ読込中");
            //敵マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_EnemyFile.m_srRead);
            //マスター情報を基に敵クラスオブジェクトを作成
            GameMain.m_EnemyMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //テキストファイルならこっち
                GameMain.m_EnemyMaster.Add(new EnemyData((string[])arrMaster[i]));
            }
        }

        //罠マスタ
        if (GameMain.m_TrapMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "罠ﾃﾞｰﾀ読込中");
            //罠マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_TrapFile.m_srRead);
            //マスター情報を基に罠クラスオブジェクトを作成
            GameMain.m_TrapMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //テキストファイルならこっち
                GameMain.m_TrapMaster.Add(new TrapData((string[])arrMaster[i]));
            }
        }

        //実績マスタ
        if (GameMain.m_LegendMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "成就ﾃﾞｰﾀ読込中");

            //実績マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_LegendFile.m_srRead);

            //マスター情報を基に実績クラスオブジェクトを作成
            GameMain.m_LegendMaster = new ArrayList();
            // Each achievement row becomes one LegendData, kept in file order.
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //実績データオブジェクト作成 
                GameMain.m_LegendMaster.Add(new LegendData((string[])arrMaster[i]));
            }


        }

        //調合マスタ
        if (GameMain.m_DrugMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "調薬ﾃﾞｰﾀ読込中");

            //調合マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_DrugFile.m_srRead);

            //マスター情報を基に調合クラスオブジェクトを作成
            GameMain.m_DrugMaster = new ArrayList();
            // Each drug-mixing row becomes one CreateDrugData, kept in file order.
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //調合データオブジェクト作成 
                GameMain.m_DrugMaster.Add(new CreateDrugData((string[])arrMaster[i]));
            }


        }

        //料理マスタ
        if (GameMain.m_FoodMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "料理ﾃﾞｰﾀ読込中");

            //料理マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_FoodFile.m_srRead);

            //マスター情報を基に料理クラスオブジェクトを作成
            GameMain.m_FoodMaster = new ArrayList();
            // Each cooking row becomes one CreateFoodData, kept in file order.
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //料理データオブジェクト作成 
                GameMain.m_FoodMaster.Add(new CreateFoodData((string[])arrMaster[i]));
            }


        }

        //装備特性マスタ
        if (GameMain.m_EquipeTypeMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "装備特性ﾃﾞｰﾀ読込中");

            //装備特性マスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_EquipeTypeFile.m_srRead);

            //マスター情報を基に装備特性クラスオブジェクトを作成
            GameMain.m_EquipeTypeMaster = new ArrayList();
            // Running total used to build a cumulative pop table next to the equipment-trait
            // master.
            int nPopRate = 0;
            EquipeTypeData.m_arrPopTable = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //装備特性データオブジェクト作成
                EquipeTypeData clsEquipeType = new EquipeTypeData((string[])arrMaster[i]);
                GameMain.m_EquipeTypeMaster.Add(clsEquipeType);
                // Each table entry is the sum of all pop rates up to and including this row. For
                // example, rates 5, 3 and 2 give the entries 5, 8 and 10. The last entry is the
                // total weight, and entry i lines up with master row i.
                EquipeTypeData.m_arrPopTable.Add(nPopRate + clsEquipeType.m_nPopRate);
                nPopRate = (int)EquipeTypeData.m_arrPopTable[i];
            }
        }

        //カードマスタ
        if (GameMain.m_CardMaster == null)
        {
            clsTextEdit.SetGuiText("InfText", "ｶｰﾄﾞﾃﾞｰﾀ読込中");

            //カードマスター情報を読込
            ArrayList arrMaster = ReadMasterFile(m_CardFile.m_srRead);

            //マスター情報を基にカードクラスオブジェクトを作成
            GameMain.m_CardMaster = new ArrayList();
            for (int i = 0; i < arrMaster.Count; i++)
            {
                //カードデータオブジェクト作成
                GameMain.m_CardMaster.Add(new CardData((string[])arrMaster[i]));
            }
        }

        //ダンジョンマスタ
        if (GameMain.m_DungeonMaster == null)
        {
            // The dungeon master is grouped by floor headers in ReadDungeonMasterFile. Its rows
            // come from m_DungeonFile's reader.
            clsTextEdit.SetGuiText("InfText", "ﾀﾞﾝｼﾞｮﾝﾃﾞｰﾀ読込中");

            //ダンジョンマスター情報を読込
            GameMain.m_DungeonMaster = ReadDungeonMasterFile("Dungeon.dat");
        }

        //アイテムアイコン画像を配列に設定
        string strResPath = "image/System/itemicon";
        // The whole icon sprite sheets are loaded as arrays. A sprite's position in the array is
        // the index the icons are looked up by.
        ItemData.m_arrIcon = Resources.LoadAll<Sprite>(strResPath);

        //スキルアイコン画像を配列に設定
        strResPath = "image/System/EffectIcon";
        SkillData.m_arrIcon = Resources.LoadAll<Sprite>(strResPath);

        //バフデフォルト値
        BuffData.m_nDefault = new int[17];
        // Seventeen fixed defaults set in code, with index 0 set to 0. The array length is fixed
        // at 17.
        BuffData.m_nDefault[0] = 0;
        BuffData.m_nDefault[1] = 147;
        BuffData.m_nDefault[2] = 141;
        BuffData.m_nDefault[3] = 143;
        BuffData.m_nDefault[4] = 193;
        BuffData.m_nDefault[5] = 160;
        BuffData.m_nDefault[6] = 156;
        BuffData.m_nDefault[7] = 160;
        BuffData.m_nDefault[8] = 156;
        BuffData.m_nDefault[9] = 160;
        BuffData.m_nDefault[10] = 149;
        BuffData.m_nDefault[11] = 160;
        BuffData.m_nDefault[12] = 156;
        BuffData.m_nDefault[13] = 156;
        BuffData.m_nDefault[14] = 156;
        BuffData.m_nDefault[15] = 156;
        BuffData.m_nDefault[16] = 154;

        //マップチップ
        GameMain.m_MapChipArray = new ArrayList();
        //ダンジョンマップ
        strResPath = "image/MapChip/dangeon";
        // Picks chosen tiles out of the dungeon sheet in a fixed slot order and adds the list as
        // the first entry of m_MapChipArray. Null slots mean that tile index has no sprite.
        ArrayList arrDungeonChip = new ArrayList();
        Sprite[] spMapChip = Resources.LoadAll<Sprite>(strResPath);
        arrDungeonChip.Add(spMapChip[1]);
        arrDungeonChip.Add(spMapChip[55]);
        arrDungeonChip.Add(spMapChip[38]);
        arrDungeonChip.Add(spMapChip[18]);
        arrDungeonChip.Add(spMapChip[36]);
        arrDungeonChip.Add(spMapChip[20]);
        // Placeholders keep the later slots at their positions. Removing one would shift every
        // following tile index.
        arrDungeonChip.Add(null);
        arrDungeonChip.Add(null);
        arrDungeonChip.Add(spMapChip[19]);
        arrDungeonChip.Add(null);
        arrDungeonChip.Add(spMapChip[54]);
        arrDungeonChip.Add(null);
        arrDungeonChip.Add(spMapChip[56]);
        arrDungeonChip.Add(spMapChip[37]);
        GameMain.m_MapChipArray.Add(arrDungeonChip);

        //罠イメージ
        TrapData.m_TrapImage = new Sprite[15];
        // Trap sprites come from the same dungeon sheet, so that sheet must hold at least 270
        // sprites (index 269) or this throws IndexOutOfRangeException. Several trap slots share
        // the same sprite.
        TrapData.m_TrapImage[0] = spMapChip[266];   //ぴょん
        // The one trap sprite loaded from its own resource path. If the resource is not found, the
        // slot is null.
        TrapData.m_TrapImage[1] = Resources.Load<Sprite>("image/System/tora");   //虎挟み
        TrapData.m_TrapImage[2] = spMapChip[267];   //スイッチ
        TrapData.m_TrapImage[3] = spMapChip[268];   //炎
        TrapData.m_TrapImage[4] = spMapChip[268];   //炎
        TrapData.m_TrapImage[5] = spMapChip[268];   //炎
        TrapData.m_TrapImage[6] = spMapChip[0];     //痺
        TrapData.m_TrapImage[7] = spMapChip[268];   //炎
        TrapData.m_TrapImage[8] = spMapChip[268];   //炎
        TrapData.m_TrapImage[9] = spMapChip[269];   //かまいたち
        TrapData.m_TrapImage[10] = spMapChip[268];   //炎
        TrapData.m_TrapImage[11] = spMapChip[268];   //炎
        TrapData.m_TrapImage[12] = spMapChip[268];   //炎
        TrapData.m_TrapImage[13] = spMapChip[268];   //炎
        TrapData.m_TrapImage[14] = spMapChip[266];   //ぴょん


        //飛翔エフェクト画像
        strResPath = "image/Effect/FlyingEffect";
        // spMapChip is reused for the effect sheet, which must hold at least 7 sprites.
        spMapChip = Resources.LoadAll<Sprite>(strResPath);
        DungeonObject.m_FlyingImage = new Sprite[8];
        DungeonObject.m_FlyingImage[0] = spMapChip[0];
        DungeonObject.m_FlyingImage[1] = spMapChip[1];
        DungeonObject.m_FlyingImage[2] = spMapChip[2];
        DungeonObject.m_FlyingImage[3] = spMapChip[3];
        DungeonObject.m_FlyingImage[4] = spMapChip[4];
        // Slot 5 is left null, so the sheet sprites map with a shift: sprite 5 goes to slot 6 and
        // sprite 6 goes to slot 7.
        DungeonObject.m_FlyingImage[5] = null;
        DungeonObject.m_FlyingImage[6] = spMapChip[5];
        DungeonObject.m_FlyingImage[7] = spMapChip[6];

        //カード画像
        strResPath = "image/System/card_";
        // Card images are loaded by name from card_0 to card_3. The slot index matches the suffix.
        CardData.m_CardImage = new Sprite[4];
        CardData.m_CardImage[0] = Resources.Load<Sprite>(strResPath + "0");
        CardData.m_CardImage[1] = Resources.Load<Sprite>(strResPath + "1");
        CardData.m_CardImage[2] = Resources.Load<Sprite>(strResPath + "2");
        CardData.m_CardImage[3] = Resources.Load<Sprite>(strResPath + "3");

        //画面テキスト表示
        clsTextEdit.SetGuiText("InfText", "データ展開中");

        //現在のロード率
        m_fIntLoadRate = 100f;    //ゲージ

    }

    /// <summary>
    /// マスタファイル読込
    /// </summary>
    /// <param name="strFileName">マスタファイル名</param>
    /// <returns>マスタデータ</returns>
    public ArrayList ReadMasterFile(string strFileName)
    {
        // Reads a file under persistentDataPath instead of a TextFile reader. Reading stops at the
        // first empty line or at end of file, and each line is split on tabs.
        string strRead;
        ArrayList arrRet = new ArrayList();
        StreamReader srRead = new StreamReader(Path.Combine(Application.persistentDataPath, strFileName));
        strRead = srRead.ReadLine();
        // The empty-line check makes a blank line work as an end marker. Rows after a blank line
        // are never read, and a file whose first line is empty gives an empty list.
        while (strRead != string.Empty && strRead != null)
        {
            arrRet.Add(strRead.Split('\t'));
            strRead = srRead.ReadLine();
        }
        srRead.Close();
        return arrRet;
    }

    /// <summary>
    /// マスタファイル読込
    /// </summary>
    /// <param name="srRead">マスタファイルストリーム</param>
    /// <returns>マスタデータ</returns>
    public ArrayList ReadMasterFile(TextReader srRead)
    {
        string strRead;
        ArrayList arrRet = new ArrayList();
        // Same rule as the path overload: each line becomes a string[] of its tab fields, and an
        // empty line or end of stream stops the loop. A line with no tab gives a one-element
        // array.
        while ((strRead = srRead.ReadLine()) != string.Empty && strRead != null)
        {
            arrRet.Add(strRead.Split('\t'));
        }
        // Closes the caller's reader. Reading the same TextFile again afterwards is not possible.
        srRead.Close();
        return arrRet;
    }

    /// <summary>
    /// ダンジョンマスタファイル読込
    /// </summary>
    /// <param name="strFileName">ファイル名</param>
    /// <returns>ダンジョンマスタ</returns>
    public ArrayList ReadDungeonMasterFile(string strFileName)
    {
        //読込データを一時的に格納する変数
        string strRead;
        // Rows are collected into arrMaster until the next line is empty, missing, or starts with
        // the field "HD". At that point the collected rows become one DungeonData.
        string[] strMasterData;
        string strHeaderData;

        ArrayList arrRet = new ArrayList();
        ArrayList arrMaster = new ArrayList();

        // The first line is split without a null check, so the reader has to return at least one
        // line. An empty first line gives [""] and an empty result.
        strRead = m_DungeonFile.m_srRead.ReadLine();
        strMasterData = strRead.Split('\t');
        strHeaderData = strMasterData[0];
        arrMaster.Clear();
        // Worked case for the lines HD, a, b, HD, c followed by end of file. The rows HD, a and b
        // are collected; reading the second HD closes the first group. Then HD and c are
        // collected, and the null at the end closes the second group. The result holds two
        // DungeonData objects.
        while (strRead != string.Empty && strRead != null)
        {
            arrMaster.Add(strMasterData);
            strRead = m_DungeonFile.m_srRead.ReadLine();
            if (strRead != null)
            {
                strMasterData = strRead.Split('\t');
                strHeaderData = strMasterData[0];
            }

            // Both the end of input and the start of the next header close the current group. So
            // an "HD" row always opens a new group, and the header row belongs to the group that
            // follows it.
            if (strRead == string.Empty || strRead == null || strHeaderData == "HD")
            {   //末尾か、階層ヘッダデータ
                //階層データへ変換
                arrRet.Add(new DungeonData(arrMaster));
                arrMaster.Clear();

            }
        }
        m_DungeonFile.m_srRead.Close();
        return arrRet;
    }

    /// <summary>
    /// マスタファイル作成
    /// </summary>
    /// <param name="txtRead">テキストデータ</param>
    /// <param name="strFilePath">作成するファイルのパス</param>
    /// <returns>マスタデータ</returns>
    public ArrayList CrateMasterFile(TextReader txtRead, string strFilePath)
    {
        string strRead;
        ArrayList arrRet = new ArrayList();

        // FileMode.Create makes a new file or overwrites an existing one at that path under
        // persistentDataPath. The text is written with the UTF-8 encoding.
        StreamWriter swWrite = new StreamWriter(new FileStream(Path.Combine(Application.persistentDataPath, strFilePath), FileMode.Create), Encoding.GetEncoding("UTF-8"));

        var strBuilder = new StringBuilder();

         // Copies lines up to the first empty line or end of input. AppendLine adds a line break
         // after every copied line, the last one included.
         while ((strRead = txtRead.ReadLine()) != string.Empty && strRead != null)
        {
            strBuilder.AppendLine(strRead);
        }

        swWrite.Write(strBuilder.ToString());

        swWrite.Close();
        txtRead.Close();
        // Nothing is ever added to arrRet, so the caller always gets a new empty list. The result
        // of this method is the written file.
        return arrRet;
    }

    /// <summary>
    /// プレイヤーネーム設定
    /// </summary>
    public void InitNameSet()
    {
        //名前固定取得
        string strName = "NameChangeMessage";
        // Creates the name-entry prefab, gives it a fixed object name and puts it under the active
        // object named Canvas. Passing false to SetParent keeps the prefab's local layout instead
        // of its world position.
        var objMsgLoad = (GameObject)Instantiate(Resources.Load("Prefab/NameChangeMessage_Load"));

        //名前固定
        objMsgLoad.name = strName;
        //キャンパスを検索
        GameObject objCanvas = GameObject.Find("Canvas");

        //親を設定
        objMsgLoad.transform.SetParent(objCanvas.transform, false);
    }
}
