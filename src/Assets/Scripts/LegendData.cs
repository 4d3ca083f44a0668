/*
 * Holds one legend master record parsed from a string row, and tracks which legends the player has
 * unlocked. SetCollection builds a code, checks that it exists in GameMain.m_LegendMaster, adds it
 * once to the player's record list and flags the collection menu to refresh. GetFromMaster finds a
 * master record by id.
 */
using UnityEngine;
using System;

public class LegendData
{
	//カラム指定用
	public const int C_DATA_COL_ID	= 0;
	public const int C_DATA_COL_NAME = 1;
	public const int C_DATA_COL_BEF = 2;
	public const int C_DATA_COL_AFT = 3;
	
	//開放条件のTYPE
	public const int C_TYPE_DUNGEON	= 0;
	public const int C_TYPE_JOB	= 1;
	public const int C_TYPE_MONSATER = 2;
	public const int C_TYPE_UNMMEI = 3;
	public const int C_TYPE_EXTRA = 9;
	
	public int m_LegendId;
	public string m_strLegendName;
	public string m_strBefString;
	public string m_strAftString;
	
	public LegendData(string[] strData)
	{
		m_LegendId   = int.Parse(strData[C_DATA_COL_ID]);
		m_strLegendName  = strData[C_DATA_COL_NAME];
		m_strBefString  = strData[C_DATA_COL_BEF];
		m_strAftString  = strData[C_DATA_COL_AFT];
	}
	
	
	public static void SetCollection(int legendType, int index)
	{
		// Packs type and index into one id, e.g. type 2, index 15 gives 2015.
		int legendcode = legendType * 1000 + index;
		
		bool checkRecord = false;
		// Returns early when no master id matches; an empty master skips the loop.
		for(int i=0; i < GameMain.m_LegendMaster.Count; i++)
		{
			if(  ((LegendData)GameMain.m_LegendMaster[i]).m_LegendId == legendcode ){
				break;
			}
			//マスターなし
			if(i == GameMain.m_LegendMaster.Count - 1) return;
		}
		
		for(int i=0; i < GameMain.m_PlayerData.m_LegendRecord.Count; i++)
		{
			if(  (int)GameMain.m_PlayerData.m_LegendRecord[i] == legendcode ){
				checkRecord = true;
			}
		}
		
		//登録済み
		if(checkRecord == true) return;
		
		GameMain.m_PlayerData.m_LegendRecord.Add(legendcode);
		
		// Sorting keeps records in ascending code order after each insert.
		GameMain.m_PlayerData.m_LegendRecord.Sort();
		GameMain.m_MenuArray[3].GetComponent<MenuCollection>().m_LegendUpdateFlg = true;
	}
	
	public static LegendData GetFromMaster(int nLegendId)
	{
		for(int i=0; i < GameMain.m_LegendMaster.Count; i++)
		{
			if(((LegendData)GameMain.m_LegendMaster[i]).m_LegendId == nLegendId ){
				return (LegendData)GameMain.m_LegendMaster[i];
			}
		}
		// Null when no id matches, so callers must check.
		return null;
	}
	
	
}
