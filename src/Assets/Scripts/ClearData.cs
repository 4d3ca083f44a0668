/*
 * Keeps each dungeon's best result in the static m_ClearArray. The list is loaded from the save
 * file the first time GetFromMaster is called, and SaveClass.ClearSave writes it back.
 * GetFromMaster creates and adds a blank record for a dungeon it has not seen. The rank constants
 * map to letters, descriptions and colors, and C_LANK_NONE or any unknown value gets a fallback.
 */
using UnityEngine;
using System;
using System.Collections;

//-----------------------------------------------------------------------------
//---											ダンジョン踏破記録クラス
//-----------------------------------------------------------------------------
[Serializable]	// SaveClass.ClearSave で保存する
public class ClearData
{
	// ランク(ResultDisp の判定)
	public const int C_LANK_NONE = -1;		// 記録なし
	public const int C_LANK_FAILED = 0;		// 最下層まで行けなかった
	public const int C_LANK_LOSS = 1;		// 踏破したが持ち込みより損をした
	public const int C_LANK_PROFIT = 2;		// 踏破して得をした
	public const int C_LANK_S = 3;			// 持ち帰った品の価値がＳランクスコア以上

	public int nDungeonId;			// ダンジョンID
	public int nClearLank;			// 最高ランク
	public int nClearLevel;			// 最高収支の時のレベル
	public long nClearGold;			// 最高収支
	public long nClearTurn;			// 最高収支の時のターン数

	public static ArrayList m_ClearArray;		// 全ダンジョンの記録(保存対象)

	public ClearData(int nId) {
		nDungeonId = nId;
		// A new record starts at C_LANK_NONE, which the display methods show with their fallback
		// values.
		nClearLank = C_LANK_NONE;
		nClearLevel = 0;
		nClearGold = 0;
		nClearTurn = 0;
	}

	// 指定ダンジョンの記録(無ければ作って登録する)
	public static ClearData GetFromMaster(int nId) {
		ClearData clsClear;

		// The file is read only once, and an empty list is used when there is no file yet.
		if (m_ClearArray == null) {
			m_ClearArray = SaveClass.ClearLoad();
			if (m_ClearArray == null) {
				m_ClearArray = new ArrayList();
			}
		}

		for (int i = 0; i < m_ClearArray.Count; i++) {
			clsClear = (ClearData)m_ClearArray[i];
			if (clsClear.nDungeonId == nId) {
				return clsClear;
			}
		}

		clsClear = new ClearData(nId);
		// The new record is added to the shared list, so the next ClearSave includes it.
		m_ClearArray.Add(clsClear);
		return clsClear;
	}

	// ランク表示(ダンジョン一覧用)
	public static string GetClearString_Mini(int nLank) {
		switch (nLank) {
			case C_LANK_FAILED:	return "C";
			case C_LANK_LOSS:	return "B";
			case C_LANK_PROFIT:	return "A";
			case C_LANK_S:		return "S";
		}
		// C_LANK_NONE and any unknown value show "-".
		return "-";
	}

	// ランク表示(リザルト画面用)
	public static string GetClearString_Big(int nLank) {
		switch (nLank) {
			case C_LANK_FAILED:	return "Ｃ";
			case C_LANK_LOSS:	return "Ｂ";
			case C_LANK_PROFIT:	return "Ａ";
			case C_LANK_S:		return "Ｓ";
		}
		return "－";
	}

	// ランクの説明(リザルト画面用)
	public static string GetClearComment(int nLank) {
		switch (nLank) {
			case C_LANK_FAILED:	return "最下層まで辿り着けませんでした";
			case C_LANK_LOSS:	return "踏破しましたが、持ち込んだ分より損をしました";
			case C_LANK_PROFIT:	return "踏破して、利益を持ち帰りました";
			case C_LANK_S:		return "持ち帰った品が素晴らしい価値です！";
		}
		return string.Empty;
	}

	// ランクの色
	public static Color GetClearColor(int nLank) {
		switch (nLank) {
			case C_LANK_FAILED:	return new Color(0.5f, 0.5f, 0.5f, 1.0f);
			case C_LANK_LOSS:	return new Color(0.2f, 0.4f, 1.0f, 1.0f);
			case C_LANK_PROFIT:	return new Color(1.0f, 0.3f, 0.3f, 1.0f);
			case C_LANK_S:		return new Color(1.0f, 0.8f, 0.0f, 1.0f);
		}
		// C_LANK_NONE and unknown ranks are shown in opaque black.
		return new Color(0.0f, 0.0f, 0.0f, 1.0f);
	}
}
