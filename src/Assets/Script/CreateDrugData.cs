/*
 * Holds one brewing recipe row, with the base item id in column 0 and the result id in column 1.
 * Recipes are looked up by their position in GameMain.m_DrugMaster, and that same position indexes
 * m_DrugCollection.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
//---											調薬レシピ(CreateDrug.txt の1行)
//-----------------------------------------------------------------------------
public class CreateDrugData
{
	// カラム指定用
	public const int C_DATA_COL_BASE = 0;		// 材料アイテムID
	public const int C_DATA_COL_RESULT = 1;		// 出来上がるアイテムID

	public int m_BaseItemNo;		// 材料アイテムID
	public int m_ResultItemNo;		// 出来上がるアイテムID

	public CreateDrugData(string[] strData) {
		m_BaseItemNo = int.Parse(strData[C_DATA_COL_BASE]);
		m_ResultItemNo = int.Parse(strData[C_DATA_COL_RESULT]);
	}

	// マスタの並び順で取得
	public static CreateDrugData GetDrugFromMaster_Index(int nIndex) {
		// nIndex must be a valid position in m_DrugMaster, and the cast expects every entry to be
		// a CreateDrugData.
		return (CreateDrugData)GameMain.m_DrugMaster[nIndex];
	}
}
