/*
 * Closes the town menu back to dungeon play: only in mode 2, it sets mode 1, hides the menu, its
 * tabs and scrollbar, and shows the controls and map.
 */
using UnityEngine;

// ダンジョン内でメニューを閉じてフロアに戻るボタン（ExtraButton.OpenMenuの逆）
public class ReturnButton : MonoBehaviour
{
    public void ButtonSelect()
    {
        // メニューを開いていなければ何もしない
        if (GameMain.m_gameMode != 2)
        {
            return;
        }

        // ダンジョン探索中の状態に戻す
        GameMain.m_gameMode = 1;

        // メニューパネルを閉じる
        GameMain.m_objMenuBase.SetActive(false);

        // メニュー→下地、欄を閉じる
        GameMain.m_UnderPanel.SetActive(false);

        // メニューカテゴリー選択ボタンを非表示にする
        for (int i = 0; i < GameMain.m_MenuArray.Length; i++)
        {
            // The loop runs over the menu count, so m_UnderButton needs at least as many entries
            // as m_MenuArray.
            GameMain.m_UnderButton[i].SetActive(false);
        }

        // スクロールバーを非表示にする
        GameMain.m_ScrollBar.SetActive(false);

        // 閉じるボタンを表示
        GameMain.m_MenuBack.SetActive(true);

        // 操作パネルとマップを表示する
        GameMain.m_ControlCanvas.SetActive(true);
        GameMain.m_MapCanvas.SetActive(true);

        GameMain.PlaySe("system23");
    }
}
