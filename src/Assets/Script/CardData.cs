/*
 * Holds one card parsed from a text row. Fixed columns give the job, id, type, name, comment and
 * extra value, followed by status entries up to the first blank column. GetFromMaster searches
 * GameMain.m_CardMaster in order. CardExecute first checks for the card-seal buff and then
 * resolves the skill whose id is m_nExtraValue. It then logs the use, advances the turn and starts
 * the player's skill motion toward the facing cell. m_CardImage is shared by all cards and is
 * indexed by card type.
 */
using UnityEngine;
using System;
using System.Collections;

//-----------------------------------------------------------------------------
//---											カードデータ(Card.txt の1行)
//-----------------------------------------------------------------------------
public class CardData
{
	// カラム指定用
	public const int C_DATA_COL_ID_JOB = 0;		// 職業ID(この職業を極めると使える)
	public const int C_DATA_COL_ID_CARD = 1;	// カードID
	public const int C_DATA_COL_TYPE = 2;		// カード種別
	public const int C_DATA_COL_NAME = 3;		// カード名称
	public const int C_DATA_COL_COMMENT = 4;	// カードコメント
	public const int C_DATA_COL_EXTRA = 5;		// 付加価値
	public const int C_DATA_COL_STATUS = 6;		// ステータス("番号;値" を空欄まで)

	// カード種別(m_CardImage の番号)
	public const int C_TYPE_ATTACK = 0;		// 攻撃：スキル(m_nExtraValue)を発動
	public const int C_TYPE_MAGIC = 1;		// 魔法：スキル(m_nExtraValue)を発動
	public const int C_TYPE_SUPPORT = 2;	// 補助：スキル(m_nExtraValue)を発動
	public const int C_TYPE_PASSIVE = 3;	// パッシブ：手札にある間だけ効く
											//   m_nExtraValue 0:m_clsStatus加算 1:撃ち落し 2:連続剣
											//   3:残像 4:回避+5 5:被ダメ-5% 6:移動スタミナ軽減

	public int m_nCardIdJob;		// 職業ID
	public int m_nCardIdCard;		// カードID
	public int m_nCardType;			// カード種別
	public string m_strName;		// カード名称
	public string m_strComment;		// カードコメント
	public int m_nExtraValue;		// 付加価値(発動スキルID、パッシブの効果番号)
	public Status m_clsStatus;		// ステータス

	public static Sprite[] m_CardImage;		// カード画像(種別ごと)

	public CardData(string[] strData) {
		m_nCardIdJob = int.Parse(strData[C_DATA_COL_ID_JOB]);
		m_nCardIdCard = int.Parse(strData[C_DATA_COL_ID_CARD]);
		m_nCardType = int.Parse(strData[C_DATA_COL_TYPE]);
		m_strName = strData[C_DATA_COL_NAME];
		// Literal backslash-n sequences in the data become real line breaks when the comment is
		// displayed.
		m_strComment = strData[C_DATA_COL_COMMENT].Replace("\\n", Environment.NewLine);
		m_nExtraValue = int.Parse(strData[C_DATA_COL_EXTRA]);
		m_clsStatus = new Status();
		// Status columns are read until the first empty cell, and anything after it is ignored.
		// For example, if columns 6 and 7 are filled and column 8 is empty, exactly two entries
		// are read.
		for (int i = C_DATA_COL_STATUS; i < strData.Length; i++) {
			if (strData[i] == string.Empty) {
				break;
			}
			m_clsStatus.SetData(strData[i]);
		}
	}

	// カードIDで取得(無ければnull)
	public static CardData GetFromMaster(int nCardId) {
		// The search is linear and returns the first card with a matching id, so any later
		// duplicates are never returned.
		for (int i = 0; i < GameMain.m_CardMaster.Count; i++) {
			if (((CardData)GameMain.m_CardMaster[i]).m_nCardIdCard == nCardId) {
				return (CardData)GameMain.m_CardMaster[i];
			}
		}
		return null;
	}

	// 種別名
	public string GetTypeName() {
		switch (m_nCardType) {
			case C_TYPE_ATTACK:		return "攻撃";
			case C_TYPE_MAGIC:		return "魔法";
			case C_TYPE_SUPPORT:	return "補助";
			case C_TYPE_PASSIVE:	return "パッシブ";
		}
		return string.Empty;
	}

	// 種別の画像
	public Sprite GetSprite() {
		// Returns null when the images are not loaded yet or the type has no matching sprite,
		// instead of throwing.
		if (m_CardImage == null || m_nCardType < 0 || m_nCardType >= m_CardImage.Length) {
			return null;
		}
		return m_CardImage[m_nCardType];
	}

	// カードを使う：付加価値のスキルを、スキルボタンと同じ手順で発動する(スタミナは使わない)
	public void CardExecute() {
		UnitData clsPlayer = GameMain.m_PlayerData.m_PlayerUnit;

		// カード封じ中
		if (clsPlayer.CheckBuff(BuffData.C_DIV_CARDUSE)) {
			GameMain.SetMessageLog(clsPlayer.m_strName + "はカードを封じられていて" + m_strName + "を使えない");
			return;
		}

		// If m_nExtraValue names no skill, the method returns without a log message and without
		// spending a turn.
		SkillData clsSkill = SkillData.GetSkillFromMaster(m_nExtraValue);
		if (clsSkill == null) {
			return;
		}

		GameMain.SetMessageLog(clsPlayer.m_strName + "は" + m_strName + "を使った");

		//ターンを進める
		GameDisp.ChangeTurn();

		//向いている方向にモーションセット
		GameButton.PlayerSkillMotionSet(clsPlayer, clsSkill, clsPlayer.m_clsPos.GetToDistance(clsPlayer.GetForwordPos()));

		//音を再生
		GameMain.PlaySe("Flash01");
	}
}
