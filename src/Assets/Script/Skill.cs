/*
 * Gives names to skill values; the arrow and bullet numbers are positions in m_SkillMaster that It
 * reads the ammo item ids from.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
// スキル関連の識別値
//-----------------------------------------------------------------------------
public static class Skill
{
	public const int E_ADV_USE_YA = 214;		// 矢を撃つ(ItemEffect.C_EFT_ARROW と同じスキル)
	public const int E_ADV_USE_DAN = 215;		// 弾を撃つ(ItemEffect.C_EFT_BULLET と同じスキル)
	public const int E_EFFECT_FIELD = SkillData.C_TMG_SKILL_EXECUTE;	// スキル発動時
}
