/*
 * Holds one cooking recipe row: the base item id is in column 0 and the two result ids are in
 * columns 1 and 2. The results are stored as a two-element array, indexed by the 0 or 1 choice in
 * CreateFood and in m_CookingCollection.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
//---											料理レシピ(CreateFood.txt の1行)
//-----------------------------------------------------------------------------
public class CreateFoodData
{
	// カラム指定用
	public const int C_DATA_COL_BASE = 0;		// 材料アイテムID
	public const int C_DATA_COL_RESULT_A = 1;	// 出来上がるアイテムID(その1)
	public const int C_DATA_COL_RESULT_B = 2;	// 出来上がるアイテムID(その2)

	public int m_BaseItemNo;		// 材料アイテムID
	public int[] m_ResultItemNo;	// 出来上がるアイテムID(2種類)

	public CreateFoodData(string[] strData) {
		m_BaseItemNo = int.Parse(strData[C_DATA_COL_BASE]);
		// The array always has exactly two entries, matching the two result columns.
		m_ResultItemNo = new int[2];
		m_ResultItemNo[0] = int.Parse(strData[C_DATA_COL_RESULT_A]);
		m_ResultItemNo[1] = int.Parse(strData[C_DATA_COL_RESULT_B]);
	}

	// マスタの並び順で取得
	public static CreateFoodData GetFoodFromMaster_Index(int nIndex) {
		// nIndex must be a valid position in m_FoodMaster, and the same position indexes
		// m_CookingCollection.
		return (CreateFoodData)GameMain.m_FoodMaster[nIndex];
	}
}
