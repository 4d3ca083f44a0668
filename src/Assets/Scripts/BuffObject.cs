/*
 * Animates a unit's BuffPanel by showing one icon of the unit's buffs per 40 frames while pulsing
 * its scale. It destroys the panel once the unit has no buffs left.
 */
using UnityEngine;
using UnityEngine.UI;

// バフオブジェクトのクラス
public class BuffObject : MonoBehaviour
{
    public UnitData m_Unit; // ユニットデータ

    int m_AnimeCount;    // アニメーション用変数
    int m_BuffIndex;    // バフのインデックス

    Image m_Image; // スプライト

    // Use this for initialization
    void Start()
    {
        m_AnimeCount = 0;
        m_BuffIndex = 0;
        m_Image = gameObject.GetComponent<Image>();	// スプライトの取得
    }

    // Update is called once per frame
    void Update()
    {
        m_Image.color = new Color(1, 1, 1, 1);
        if (m_Unit.m_clsRealStatus.m_arrBuffer.Count == 0)
        {
            Destroy(gameObject);
            return;
        }
        // Scale alternates every 10 frames: counts 0–9 and 20–29 use 0.8, and 10–19 and 30–39 use
        // 1.
        if (m_AnimeCount / 10 % 2 == 0)
        {
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if (m_AnimeCount == 0)
        {
            // Wraps the index, which also covers buffs removed since the last change; the sprite
            // only changes when the count is 0.
            if (m_BuffIndex >= m_Unit.m_clsRealStatus.m_arrBuffer.Count)
            {
                m_BuffIndex = 0;
            }
            m_Image.sprite = SkillData.m_arrIcon[((BuffData)m_Unit.m_clsRealStatus.m_arrBuffer[m_BuffIndex]).m_nImageIndex];
        }
        m_AnimeCount++;
        if (m_AnimeCount >= 40)
        {
            m_AnimeCount = 0;
            m_BuffIndex++;
        }
    }
}
