/*
 * Mirrors ItemData's two main division constants, so the values can be cast to and from
 * m_nItemDivMain.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
// アイテムの大区分(ItemData.m_nItemDivMain の値)
//-----------------------------------------------------------------------------
public enum Item
{
	E_MAIN_USE = ItemData.C_MAIN_DIV_ITEM,			// 使用するアイテム
	E_MAIN_EQUIPE = ItemData.C_MAIN_DIV_EQUIPE,		// 装備品
}
