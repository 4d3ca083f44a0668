/*
 * Confirmation dialog for entering a dungeon. Start locks the dungeon buttons through the shared
 * DungeonButton.m_DungeonKeyStopFlg, and both handlers clear that flag on the paths that close the
 * dialog. Yes first enforces the dungeon's carry-in limit. It then starts an adventure by setting
 * GameMain.m_AdvInf and m_gameMode, destroys this object and hides GameMain.m_MessageObject.
 */
using UnityEngine;

public class DungeonMessage : MonoBehaviour
{
    public int m_DungeonId;

    // Use this for initialization
    void Start()
    {
        DungeonButton.m_DungeonKeyStopFlg = true;       // ダンジョンボタンを押下禁止に

    }

    // Update is called once per frame
    void Update()
    {
    }

    //**********************************************************************************
    //ダンジョンに移動
    //**********************************************************************************
    public void ButtonSelect_Yes()
    {
        DungeonData dun_param;

        dun_param = (DungeonData)GameMain.m_DungeonMaster[m_DungeonId];

        // Bit 2 of m_nLimit marks a no-carry-in dungeon. For example, m_nLimit 3 gives 3 & 2 = 2
        // and runs the checks, while m_nLimit 1 gives 0 and skips all of them.
        if ((dun_param.m_nLimit & 2) == 2)
        {
            MessageData message;

            if (GameMain.m_PlayerData.m_BagItemArray.Count != 0)
            {
                if (GameMain.m_PlayerData.m_BagItemArray.Count == 1 && ((ItemData)GameMain.m_PlayerData.m_BagItemArray[0]).m_nFriendArrayIndex != 0)
                {
                    //足枷だけならOK
                }
                else
                {
                    message = new MessageData(0, "持ち込み不可", dun_param.m_strDungeonName + "はアイテム持込不可です" + "持ち物を空にしてください");
                    message.DispMessage();
                    // Returning here skips the unlock and teardown below, so the stop flag stays
                    // set and this dialog object remains.
                    return;
                }
            }
            for (int ii = 0; ii < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length; ii++)
            {
                if (GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[ii] != null)
                {
                    message = new MessageData(0, "持ち込み不可", dun_param.m_strDungeonName + "はアイテム持込不可です" + "、装備品を倉庫に保管してください");
                    message.DispMessage();
                    return;
                }
            }

            // Gold does not block entry: it is moved into m_GoldBank, and the notice is queued in
            // m_arrDispMessage instead of being shown at once.
            if (GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold != 0)
            {
                GameMain.m_PlayerData.m_GoldBank = GameMain.m_PlayerData.m_GoldBank + GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold;
                GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold = 0;
                message = new MessageData(0, "持ち込み不可", dun_param.m_strDungeonName + "はお金の持込不可です" + "、所持金を銀行に預けます");
                GameMain.m_arrDispMessage.Add(message);
            }
        }

        DungeonButton.m_DungeonKeyStopFlg = false;      // ダンジョンボタンの押下禁止解除
        // Adventure state is set up before this object is destroyed. Unity's Destroy takes effect
        // later in the frame, so the line after it still runs.
        GameMain.m_AdvInf = new AdventureData(m_DungeonId);
        GameMain.m_gameMode = 1;
        Destroy(this.gameObject);
        GameMain.m_MessageObject.SetActive(false);
    }
    //**********************************************************************************
    //ダンジョンに行くのを止める
    //**********************************************************************************
    public void ButtonSelect_No()
    {
        DungeonButton.m_DungeonKeyStopFlg = false;      // ダンジョンボタンの押下禁止解除
        Destroy(this.gameObject);
        GameMain.m_MessageObject.SetActive(false);

    }
}
