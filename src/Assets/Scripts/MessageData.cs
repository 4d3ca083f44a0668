/*
 * Holds one alert message (id, title and text) and shows it through GameMain.AlertDisp. The static
 * DispMessage looks up a stored entry in GameMain.m_MessageMaster by id and shows that one.
 */
using UnityEngine;

//メッセージデータモジュール
public class MessageData
{
    /// <summary>
    /// Message ids for use with the static DispMessage.
    /// </summary>
    public const int C_MSG_SKILL_ALT = 0;
    public const int C_MSG_EQP_RLS_ALT = 1;
    public const int C_MSG_ITM_MOV_ALT = 2;
    public const int C_MSG_UPG_PRC_ALT = 3;
    public const int C_MSG_BUY_LMT_ALT = 4;
    public const int C_MSG_BUY_MNY_ALT = 5;
    public const int C_MSG_CON_FLS_ALT = 6;

    public int nId;
    public string strTitle;
    public string strMessage;

    //コンストラクタ
    public MessageData(int nId, string title, string message)
    {
        this.nId = nId;
        strTitle = title;
        strMessage = message;
    }
    //外部用コンストラクタ
    public MessageData(string[] strData)
    {
        // Needs at least three fields in order: id, title, message. int.Parse throws if the first
        // field is not an integer.
        nId = int.Parse(strData[0]);
        strTitle = strData[1];
        strMessage = strData[2];
    }
    //メッセージ表示
    public void DispMessage()
    {
        GameMain.AlertDisp(nId, strTitle, strMessage);
    }

    //メッセージ表示（外部用）
    public static void DispMessage(int nId)
    {
        ((MessageData)GameMain.m_MessageMaster[nId]).DispMessage();
    }

}
