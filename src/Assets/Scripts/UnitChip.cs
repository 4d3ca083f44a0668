/*
 * Animates a unit's UI chip by stepping a three-frame cycle back and forth every ten frames,
 * picking the sprite from the unit's direction and frame index. A change of direction forces an
 * immediate sprite update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitChip : MonoBehaviour 
{
    const int C_ANIM_CHANGE_FRAME = 10;

    public UnitData m_UnitData;
    public int m_AnimeCnt;
    public int m_AddNum;
    public int m_BefDirection;

	// Use this for initialization
	void Start () 
    {
        m_AddNum = 1;
        m_BefDirection = 0;
        m_UnitData.m_AnimIndex = 0; 
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Any exception during the update is caught and ignored, and the chip keeps its last
        // sprite.
        try
        {
            m_AnimeCnt++;

            // Pushing the counter past the threshold makes the sprite for the new direction appear
            // in this same frame.
            if (m_BefDirection != m_UnitData.m_nDirection)
            {
                m_AnimeCnt = C_ANIM_CHANGE_FRAME + 1;
                m_BefDirection = m_UnitData.m_nDirection;
            }

            if (m_AnimeCnt > C_ANIM_CHANGE_FRAME)
            {
                // Frames run 0, 1, 2, 1, 0 and so on, because m_AddNum flips at each end.
                m_UnitData.m_AnimIndex += m_AddNum;

                if (m_UnitData.m_AnimIndex == 0)
                {
                    m_AddNum = 1;
                }
                else if (m_UnitData.m_AnimIndex == 2)
                {
                    m_AddNum = -1;
                }
                m_AnimeCnt = 0;
                // There are three sprites per direction: direction 2 with frame 1 selects
                // m_sprImage[7].
                this.gameObject.GetComponent<Image>().sprite = m_UnitData.m_sprImage[m_UnitData.m_nDirection * 3 + m_UnitData.m_AnimIndex];
            }

        }
        catch (System.Exception)
        {
        }
    }
}
