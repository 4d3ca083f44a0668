/*
 * Switches the main display mode to this button's id and plays a click sound, handing off to the
 * return button for button 0 in mode 2.
 */
using UnityEngine;

public class UnderButton : MonoBehaviour 
{
    public int nButtonId;
    public void ButtonSelect(bool bSoundFlg = true)
    {
        //帰還の時は、音が重複する
        if (GameMain.m_gameMode == 2 && nButtonId == 0)
        {
            GameMain.m_ReturnButton.GetComponent<ReturnButton>().ButtonSelect();
            return;
        }

        GameMain.m_changeDispMode = nButtonId;
        // The sub mode is reset to -1 with every mode change.
        GameMain.m_changeDispSub = -1;
        if (bSoundFlg)
        {
            GameMain.PlaySe("system23");
        }
    }
}
