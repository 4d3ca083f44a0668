/*
 * Gives short names to item-related values. The main divisions and the blacksmith check are copies
 * of constants in ItemData and Status. The arrow and bullet item ids are read from the skill
 * master on every access, so m_SkillMaster must be loaded first.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
// アイテム関連の識別値
//-----------------------------------------------------------------------------
public static class It
{
	// アイテムの大区分(ItemData.m_nItemDivMain の値)
	public const int E_MAIN_USE = ItemData.C_MAIN_DIV_ITEM;
	public const int E_MAIN_EQUIPE = ItemData.C_MAIN_DIV_EQUIPE;

	// 鍛冶職人判定(冒険中でも強化できる状態)
	public const int E_OTHER_PURSUIT = Status.C_TYP_BLACKSMITH;

	// 矢のアイテムID(矢を撃つスキルが消費するアイテム)
	public static int E_OTHER_YA {
		// Skill.E_ADV_USE_YA is used as a position in m_SkillMaster, and that entry's m_nItemId is
		// the item consumed.
		get { return ((SkillData)GameMain.m_SkillMaster[Skill.E_ADV_USE_YA]).m_nItemId; }
	}

	// 弾のアイテムID(弾を撃つスキルが消費するアイテム)
	public static int E_OTHER_BULLET {
		get { return ((SkillData)GameMain.m_SkillMaster[Skill.E_ADV_USE_DAN]).m_nItemId; }
	}
}
