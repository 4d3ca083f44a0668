/*
 * Holds the state of one dungeon run. The constructor resets the counters and copies the dungeon
 * data from the master. It records the bag's value and shuffles the deck into the draw pile. It
 * then takes a random seed from the current ticks, writes the suspend data and builds floor 1.
 * CreateFloor moves to the next floor and uses either a clone of a fixed map or a generated one.
 * The dungeon data and the map are not serialized.
 */
using UnityEngine;
using System;
using System.Collections;

//-----------------------------------------------------------------------------
//---											冒険情報クラス（ダンジョン1回分）
//-----------------------------------------------------------------------------
[Serializable]	// 中断データ(SaveClass.TempSave)として保存する(ダンジョン情報とマップは再開時に作り直す)
public class AdventureData
{
	public	int				m_nDungeonId;			// ダンジョンID
	[NonSerialized]
	public	DungeonData		m_NowDungeonData;		// ダンジョン情報(マスタの複製)
	[NonSerialized]
	public	MapData			m_NowMapData;			// 現在のフロアのマップ
	public	int				m_nNowFloor;			// 現在の階層(1階から)
	public	int				m_DungeonLoopCnt;		// ダンジョンの周回数
	public	long			m_lNowTurn;				// 経過ターン数
	public	long			m_lInItemGold;			// 持ち込んだアイテムの価値
	public	long			m_GetGold;				// 探索中に得たお金
	public	long			m_Ticks;				// フロア生成時の乱数の種
	public	ArrayList		m_FriendArray;			// 次のフロアに連れて行く仲間(FriendData)
	public	ArrayList		m_ItemCheckArray;		// 探索中に鑑定したアイテムID
	[NonSerialized]
	public	bool			m_UIDispSettingFlg;		// ゲーム画面のUI設定済みフラグ

	//-----------------------------------------------------------------------------
	//---											コンストラクタ(ダンジョンに入る)
	//-----------------------------------------------------------------------------
	public AdventureData(int nDungeonId) {
		m_nDungeonId = nDungeonId;
		// Starts at 0 because CreateFloor increments first, so the first floor built is 1.
		m_nNowFloor = 0;
		m_DungeonLoopCnt = 0;
		m_lNowTurn = 0;
		m_GetGold = 0;
		m_FriendArray = new ArrayList();
		m_ItemCheckArray = new ArrayList();
		m_UIDispSettingFlg = false;

		// ダンジョン情報(マスタから複製)
		for (int i = 0; i < GameMain.m_DungeonMaster.Count; i++) {
			if (((DungeonData)GameMain.m_DungeonMaster[i]).m_nDungeonId == nDungeonId) {
				m_NowDungeonData = ((DungeonData)GameMain.m_DungeonMaster[i]).Create();
				break;
			}
		}

		// 持ち込んだアイテムの価値
		m_lInItemGold = CalcBagGold();

		// 町で組んだデッキを切り混ぜて山札に(手札と捨て札は空に)
		GameMain.m_PlayerData.m_NowDeckArray = GameMain.m_PlayerData.DeckShuffle(GameMain.m_PlayerData.m_BaseDeckArray);
		GameMain.m_PlayerData.m_HandArray = new ArrayList();
		GameMain.m_PlayerData.m_GraveyardArray = new ArrayList();

		// 1階を生成(TrapData.MoveFloor と同じ手順)
		m_Ticks = System.DateTime.Now.Ticks;
		// The save comes before seeding and floor generation, so the suspend file holds the seed
		// and the player state from before the floor.
		SaveClass.TempSave(this);
		// The long tick count is cast to int, which keeps its low 32 bits as the seed.
		GameMain.rnd = new System.Random((int)m_Ticks);
		CreateFloor();
	}

	//-----------------------------------------------------------------------------
	//---											次のフロアを生成
	//-----------------------------------------------------------------------------
	public void CreateFloor() {
		MapData clsMap = null;

		m_nNowFloor++;

		// 固定マップのある階層はその複製
		for (int i = 0; i < m_NowDungeonData.m_ExtraMapArray.Count; i++) {
			// Uses the first fixed map whose floor number matches; Clone keeps the master map
			// itself unchanged during play.
			if (((MapData)m_NowDungeonData.m_ExtraMapArray[i]).m_nFloorNo == m_nNowFloor) {
				clsMap = ((MapData)m_NowDungeonData.m_ExtraMapArray[i]).Clone();
				break;
			}
		}

		// それ以外は自動生成
		if (clsMap == null) {
			clsMap = new MapData();
			clsMap.MapCreate(m_nNowFloor, m_NowDungeonData.GetFloorInf(m_nNowFloor), m_NowDungeonData.m_DungeonObject, m_nDungeonId);
		}
		m_NowMapData = clsMap;
	}

	//-----------------------------------------------------------------------------
	//---											持ち物(バッグ)の価値(売値の合計)
	//-----------------------------------------------------------------------------
	public static long CalcBagGold() {
		long lGold = 0;
		long lPrice;

		for (int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; i++) {
			// 未鑑定品("???")は価値なし
			if (long.TryParse(((ItemData)GameMain.m_PlayerData.m_BagItemArray[i]).GetPrice(), out lPrice)) {
				lGold += lPrice;
			}
		}
		return lGold;
	}
}
