/*
 * Builds and holds one dungeon floor as a jagged grid of CellData, indexed [row][column], together
 * with the lists of enemies, traps and items placed on it. A floor comes either from text rows
 * parsed by the three-argument constructor or from MapCreate. MapCreate splits the map into
 * DungeonRect areas along Border lines, carves one room per area and digs corridors from each room
 * to a border. It then keeps only the span of each border between its outermost corridor
 * junctions, derives wall codes and scatters objects on floor cells. The stages hand their results
 * on mainly through m_CellNo: 0 is floor, positive values are wall codes, -1 is void, -2 is a
 * border or road cell, and values under -2 mark junctions.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------
//---											マップデータ・クラス
//-----------------------------------------------------------------------------
public class MapData
{
	//-----------------------------------------------------------------------------
	//                                          基本データ
	//-----------------------------------------------------------------------------
	// (1).境界：仮国境の方向
	public const	int		C_BDR_DIR_VER	= 1;
	/// <summary>
	/// C_BDR_DIR_VER and C_BDR_DIR_HOR are negatives of each other, so CreateBorder can flip the
	/// orientation on each recursion by multiplying by -1.
	/// </summary>
	public const	int		C_BDR_DIR_HOR	= -1;
	// (2).壁データ番号
	public const	int		C_WALL_UP	= 1;
	/// <summary>
	/// Wall codes are bit flags (UP 1, LEFT 2, RIGHT 4, DOWN 8) that CreateWall adds up for each
	/// open side; the corner codes are the sums, for example C_WALL_DL = 8 + 2 = 10 and C_WALL_UR =
	/// 1 + 4 = 5.
	/// </summary>
	public const	int		C_WALL_LEFT	= 2;
	public const	int		C_WALL_UL	= 3;
	public const	int		C_WALL_RIGHT	= 4;
	public const	int		C_WALL_UR	= 5;
	public const	int		C_WALL_DOWN	= 8;
	public const	int		C_WALL_DL	= 10;
	public const	int		C_WALL_DR	= 12;
	// (3).ダンジョン関連
	public const	int		C_RECT_MIN	= 9;
	/// <summary>
	/// CreateBorder leaves at least C_RECT_MIN cells on each side of a split, so only areas 2 × 9 +
	/// 1 = 19 cells across are split. CreateRoom keeps C_ROOM_MERGIN cells free inside the area
	/// edge and makes rooms at least C_ROOM_MIN cells wide and high.
	/// </summary>
	public const	int		C_ROOM_MERGIN	= 2;
	public const	int		C_ROOM_MIN	= 5;
	/// <summary>
	/// CreateBorder and the road diggers subtract 1 from a cell that is already a border or road,
	/// so a value below C_CELL_ROAD marks a crossing or a corridor junction.
	/// </summary>
	public const	int		C_CELL_NULL	= -1;
	public const	int		C_CELL_ROOM	= 0;
	public const	int		C_CELL_ROAD	= -2;

	//-----------------------------------------------------------------------------
	//                                          フィールド
	//-----------------------------------------------------------------------------
	public	int				m_nFloorNo;			// 階数(使ってないかも？）
	/// <summary>
	/// Cells are read as m_MapData[pos.pY][pos.pX]; rows built by the file constructor may differ
	/// in length.
	/// </summary>
	public	CellData[][]	m_MapData;			// マップデータ
	public	ArrayList		m_EnemyArray;		// 敵配存在場所リンクリスト
	public	ArrayList		m_FriendArray;		// 旧フレンド配置場所リンクリスト：仲間の配置開始を1フロア開始に
	public	ArrayList		m_TrapArray;		// トラップリンクリスト
	public	ArrayList		m_ItemArray;		// アイテム配置場所リンクリスト

	/// <summary>
	/// These lists are filled only by MapCreate. On maps from the file constructor or from Clone
	/// they stay null, which makes ObjectSetCheck skip its room test and makes RoomCheck do
	/// nothing.
	/// </summary>
	public ArrayList		m_arrRect;			//領域保存
	public ArrayList		m_arrBorder;		//領域境界保存

	/// <summary>
	/// Set only by MapCreate; the file constructor leaves both at 0.
	/// </summary>
	public int				m_mapHeight;		//マップの高さ
	public int				m_mapWidth;			//マップの幅

	public int				m_roomNum;			// 部屋分割数
	/// <summary>
	/// Stays null until a start cell is found. ObjectSetCheck compares against it, so it must be
	/// set before objects are placed.
	/// </summary>
	public Pos				m_InitPos;			// プレーヤー初期位置

	//-----------------------------------------------------------------------------
	//---											コンストラクタ(マップファイルが無い時用）
	//-----------------------------------------------------------------------------
	public MapData() {
		// Leaves m_MapData and m_InitPos null, so the instance must be filled (as Clone does)
		// before any grid method is used.
		m_nFloorNo = 0;
		m_MapData = null;
		// 各リンクリスト初期化
		m_EnemyArray = new ArrayList();
		m_FriendArray = new ArrayList();
		m_TrapArray = new ArrayList();
		m_ItemArray = new ArrayList();
		m_InitPos = null;
	}
	//-----------------------------------------------------------------------------
	//---											コンストラクタ(マップファイルがある時)
	//-----------------------------------------------------------------------------
	public MapData(int nFloorNo, ArrayList arrData, ArrayList arrObject) {
		// Each entry of arrData is one row whose ';'-separated fields become cells: an empty field
		// is void, 0 is floor, and any other number is floor that also carries a marker. Example:
		// the row "0;;-9999" gives floor at x = 0, void at x = 1, and at x = 2 floor holding the
		// player start.
		m_nFloorNo = nFloorNo;

		// 各リンクリスト初期化
		m_EnemyArray = new ArrayList();
		m_FriendArray = new ArrayList();
		m_TrapArray = new ArrayList();
		m_ItemArray = new ArrayList();
		// マップデータ生造
		m_MapData = new CellData[arrData.Count][];
		// マップデータ生成
		for (int i = 0; i < m_MapData.Length; i++) {
			string[] sa = ((string)arrData[i]).Split(';');
			m_MapData[i] = new CellData[sa.Length];
			for (int j = 0; j < m_MapData[i].Length; j++) {
				// マップデータ
				if (sa[j] == string.Empty) {
					m_MapData[i][j] = new CellData(new Pos(j, i), C_CELL_NULL);
				}
				else {
					// 部屋選     
					int        nVal = int.Parse(sa[j]);
					if (nVal == 0) {
						m_MapData[i][j] = new CellData(new Pos(j, i), C_CELL_ROOM);
					}
					else {
						// 部屋        
						m_MapData[i][j] = new CellData(new Pos(j, i), C_CELL_ROOM);
						// 初期位置   
						if (nVal == -9999) {
							// -9999 marks the player start; a later -9999 in the data overwrites
							// an earlier one.
							m_InitPos = new Pos(j, i);
						}
						// トラップ
						else if (nVal == 9999) {
							// 9999 places a trap created from the first TrapMaster entry. Unlike
							// the objects below, this trap is also stored in the cell's m_Trap.
							DungeonObject Pattern = new DungeonObject();
							Pattern.m_Value = ((TrapData)GameMain.m_TrapMaster[0]).Create();
							Pattern.m_ObjectDiv = DungeonObject.C_OBJ_DIV_TRAP;
							Pattern.m_Pos = new Pos(j, i);
							// 配置場所リンクリストへの登録
							m_TrapArray.Add(Pattern);
							m_MapData[i][j].m_Trap = Pattern;
						}
						// 敵、アイテム  
						else {
							// Any other number is matched against m_ObjectId in arrObject. Every
							// matching entry creates one object at this cell, which goes to the
							// list for its division. An object of any other division is created
							// but kept nowhere, and a number with no match leaves a plain floor
							// cell.
							for (int k = 0; k < arrObject.Count; k++) {
								if (((DungeonObject)arrObject[k]).m_ObjectId == nVal) {
									DungeonObject Pattern = ((DungeonObject)arrObject[k]).Create(new Pos(j, i));
									Pattern.m_Pos = new Pos(j, i);
									switch (Pattern.m_ObjectDiv) {
										case DungeonObject.C_OBJ_DIV_ENEMY:		// 敵
											m_EnemyArray.Add(Pattern);
											break;
										case DungeonObject.C_OBJ_DIV_TRAP:		// トラップ
											m_TrapArray.Add(Pattern);
											break;
										case DungeonObject.C_OBJ_DIV_ITEM:		// アイテム
											m_ItemArray.Add(Pattern);
											break;
									}
								}
							}
						}
					}
				}
				// Cells loaded this way start revealed, unlike generated cells, whose m_MapDisp
				// starts false.
				m_MapData[i][j].m_MapDisp = true;
			}
		}
		// 壁の配置
		CreateWall();
	}
	//-----------------------------------------------------------------------------
	//---											マップデータ複製
	//-----------------------------------------------------------------------------
	public MapData Clone() {
		// Cells and the enemy, trap and item lists are deep-copied through the Clone methods of
		// CellData and DungeonObject. m_InitPos refers to the same Pos object in both maps. Sizes,
		// rects and borders keep their default values in the copy.
		MapData Copy = new MapData();

		m_FriendArray = new ArrayList();
		// 各データ複製
		Copy.m_nFloorNo = m_nFloorNo;
		Copy.m_MapData = new CellData[m_MapData.Length][];
		for (int i = 0; i < m_MapData.Length; i++) {
			Copy.m_MapData[i] = new CellData[m_MapData[i].Length];
			for (int j = 0; j < m_MapData[i].Length; j++) {
				Copy.m_MapData[i][j] = m_MapData[i][j].Clone();
			}
		}
		// リンクリスト複製
		Copy.m_EnemyArray = new ArrayList();
		for (int i = 0; i < m_EnemyArray.Count; i++) {
			Copy.m_EnemyArray.Add(((DungeonObject)m_EnemyArray[i]).Clone());
		}
		Copy.m_TrapArray = new ArrayList();
		for (int i = 0; i < m_TrapArray.Count; i++) {
			Copy.m_TrapArray.Add(((DungeonObject)m_TrapArray[i]).Clone());
		}
		Copy.m_ItemArray = new ArrayList();
		for (int i = 0; i < m_ItemArray.Count; i++) {
			Copy.m_ItemArray.Add(((DungeonObject)m_ItemArray[i]).Clone());
		}
		// プレーヤー初期位置複製
		Copy.m_InitPos = m_InitPos;

		return Copy;
	}
	//-----------------------------------------------------------------------------
	//---											マップデータ抽造
	//-----------------------------------------------------------------------------
	public void MapCreate(int nFloorNo, DungeonData.FloorInf flrInf, ArrayList arrDungeonObj, int nDungeonId) {
		// m_nFloorNo must be set before CreatePopRate, which filters objects by it.
		m_nFloorNo = nFloorNo;

		//マップサイズ設定
		m_mapWidth = flrInf.m_MapWidth;
		m_mapHeight = flrInf.m_MapHeight;
		//領域	
		m_arrBorder = new ArrayList();
		m_arrRect = new ArrayList();
		// マップデータ生造
		m_MapData = new CellData[m_mapHeight][];
		for (int i = 0; i < m_mapHeight; i++) {
			m_MapData[i] = new CellData[m_mapWidth];
			for (int j = 0; j < m_mapWidth; j++) {
				// Every cell starts as void, so anything no later stage turns into floor, road or
				// wall stays outside the playable area.
				m_MapData[i][j] = new CellData(new Pos(j, i), C_CELL_NULL);
			}
		}
		// 領域初期化
		m_arrRect.Add(new DungeonRect(0, 0, m_mapWidth, m_mapHeight));
		((DungeonRect)m_arrRect[0]).id = 0;
		// 境界ラインを引く
		int nBorderDir = GameMain.rnd.Next(0, 2);
		// Next(0, 2) returns 0 or 1. 0 is mapped to C_BDR_DIR_HOR and 1 already equals
		// C_BDR_DIR_VER, so each first orientation has half the chance.
		if (nBorderDir == 0) {
			nBorderDir = C_BDR_DIR_HOR;
		}
		// m_RoomNum rooms need m_RoomNum - 1 splits. CreateBorder stops early when areas get too
		// small, so m_arrRect can end up with fewer areas than m_RoomNum.
		CreateBorder((DungeonRect)m_arrRect[0], nBorderDir, flrInf.m_RoomNum - 1);
		// 境界で囲まれた領域に部屋を作成&床を作成
		for (int i = 0; i < m_arrRect.Count; i++) {
			// m_arrRect now holds every area after splitting. CreateRoom picks one room inside
			// each area, and its cells are turned to floor; the loop variable x runs over rows
			// from room.pY and y over columns from room.pX.
			DungeonRect rect = ((DungeonRect)m_arrRect[i]);

			rect.CreateRoom();
			DungeonRect room = rect.room;
			for (int x = room.pY; x < room.pY + room.height; x++) {
				for (int y = room.pX; y < room.pX + room.width; y++) {
					m_MapData[x][y].m_CellNo = C_CELL_ROOM;
				}
			}
		}
		//メインとなる道をつくる
		if (nDungeonId == 19 && (nFloorNo >= 1 && nFloorNo <= 2 || nFloorNo == 6 || nFloorNo >= 10 && nFloorNo <= 12 || nFloorNo == 27 || nFloorNo >= 36 && nFloorNo <= 50)) {
			// Dungeon 19 on floors 1–2, 6, 10–12, 27 and 36–50 uses the two-corridor digger and,
			// further down, CreateWall_after; every other floor uses CreateMainRoad.
			CreateMainRoad_Test();
		} else {
			CreateMainRoad();
		}
		// 境界線沿いにある不要な壁を除く
		for (int i = 0; i < m_arrBorder.Count; i++) {
			((Border)m_arrBorder[i]).ClearBorder(m_MapData, m_mapHeight, m_mapWidth);
		}
		// 境界線からメインの道への道の朿
		CrateRoadArea();
		// 壁をつくると
		CreateWall();
		// 細い通路などを削る
		if (nDungeonId == 19 && (nFloorNo >= 1 && nFloorNo <= 2 || nFloorNo == 6 || nFloorNo >= 10 && nFloorNo <= 12 || nFloorNo == 27 || nFloorNo >= 36 && nFloorNo <= 50)) {
			// Runs after CreateWall because it reads and rewrites the wall codes CreateWall
			// leaves.
			CreateWall_after();
		}
		// 初期位置設定
		while (true) {
			// Random cells are retried until one is floor, so the map must contain at least one
			// C_CELL_ROOM cell. The start is chosen before any object so that ObjectSetCheck can
			// keep objects off it.
			m_InitPos = new Pos(GameMain.rnd.Next(0, m_mapWidth), GameMain.rnd.Next(0, m_mapHeight));
			if (m_MapData[m_InitPos.pY][m_InitPos.pX].m_CellNo == C_CELL_ROOM) {
				break;
			}
		}
		// 各オブジェク配置。
		ArrayList arrTarget = new ArrayList();
		// 敵配置
		arrTarget = CreatePopRate(arrDungeonObj, DungeonObject.C_OBJ_DIV_ENEMY);
		// Each kind is placed by its own CreateDungeonObject call over the whole map. Each call
		// checks only against the list it is building, so an enemy, a trap and an item can share a
		// cell.
		m_EnemyArray = CreateDungeonObject(arrTarget, flrInf.m_EnemeyNum, 0, 0, m_mapWidth, m_mapHeight);
		// トラップ配置
		arrTarget = new ArrayList();
		arrTarget = CreatePopRate(arrDungeonObj, DungeonObject.C_OBJ_DIV_TRAP);
		m_TrapArray = CreateDungeonObject(arrTarget, flrInf.m_TrapNum, 0, 0, m_mapWidth, m_mapHeight);
		// アイテム配置
		arrTarget = new ArrayList();
		arrTarget = CreatePopRate(arrDungeonObj, DungeonObject.C_OBJ_DIV_ITEM);
		m_ItemArray = CreateDungeonObject(arrTarget, flrInf.m_ItemNum, 0, 0, m_mapWidth, m_mapHeight);
		// 階段配置
		Pos StepsPos;
		while (true) {
			// The chosen cell must be floor and pass ObjectSetCheck against m_TrapArray, so it
			// lies in a room interior, away from every trap and from the start. The entry is built
			// like the 9999 trap of the file constructor and is appended to m_TrapArray without
			// being written to the cell's m_Trap.
			StepsPos = new Pos(GameMain.rnd.Next(0, m_mapWidth), GameMain.rnd.Next(0, m_mapHeight));
			if (m_MapData[StepsPos.pY][StepsPos.pX].m_CellNo == C_CELL_ROOM &&
			ObjectSetCheck(StepsPos, DungeonObject.C_OBJ_DIV_TRAP, m_TrapArray)
			) {
				DungeonObject Pattern = new DungeonObject();
				Pattern.m_Value = ((TrapData)GameMain.m_TrapMaster[0]).Create();
				Pattern.m_ObjectDiv = DungeonObject.C_OBJ_DIV_TRAP;
				Pattern.m_Pos = StepsPos;
				m_TrapArray.Add(Pattern);
				break;
			}
		}
	}
	//-----------------------------------------------------------------------------
	//---											境界線抽造
	//-----------------------------------------------------------------------------
	public int CreateBorder(DungeonRect rect, int nBorderDir, int nBorderNum) {
		// Splits rect with one border and recurses into both halves with the other orientation,
		// returning how many borders are still owed. rect itself shrinks to the left or upper
		// half, and the new right or lower half is appended to m_arrRect with its index as id.
		if (nBorderNum <= 0) {
			return nBorderNum;
		}
		DungeonRect[]rect2 = new DungeonRect[2];
		rect2[1] = rect;
		// checkDir picks which half is split first (0 the new right or lower half, 1 the shrunken
		// original), and newDir is the other. The order is random, and with it which half receives
		// the remaining borders.
		int checkDir = GameMain.rnd.Next(0, 2);
		int newDir;

		if (checkDir == 0) {
			newDir = 1;
		} else {
			newDir = 0;
		}

		if (nBorderDir == C_BDR_DIR_VER) {
			// 縦線はrectの幅が19以上の時だけ処理する。
			if (rect.width < C_RECT_MIN * 2 + 1) {
				// An area too narrow for this orientation returns the count unchanged; the other
				// orientation is not tried.
				return nBorderNum;
			}
			// y軸に分けるX軸
			int nBorderX = GameMain.rnd.Next(rect.pX + C_RECT_MIN, rect.pX + rect.width - C_RECT_MIN);

			// nBorderX is drawn from [pX + 9, pX + width - 9), so both halves keep at least 9
			// columns. Example: pX = 0 and width = 40 allow columns 9 to 30; with 20, the left
			// area keeps width 20 and the right area starts at 21 with width 40 - 21 = 19.
			Border border = new Border(nBorderX, rect.pY, nBorderX, rect.pY + rect.height - 1, nBorderDir);
			// rect2Id is the index the new half is about to get in m_arrRect; rect1Id is the id of
			// the area being split.
			border.rect2Id = m_arrRect.Count;
			border.rect1Id = rect2[1].id;
			m_arrBorder.Add(border);
			// ボーダーの上下に道のデータ作り
			for (int i = rect.pY - 1; i < rect.pY + rect.height + 1; i++) {
				// The column is marked from one cell before the area to one cell after it, clipped
				// to the map. A void cell becomes C_CELL_ROAD, and a cell already marked, such as
				// one on an earlier horizontal border, drops one lower and becomes a crossing
				// below -2.
				if (i >= 0 && i < m_mapHeight) {
					if (m_MapData[i][nBorderX].m_CellNo == C_CELL_NULL) {
						m_MapData[i][nBorderX].m_CellNo = C_CELL_ROAD;
					} else {
						m_MapData[i][nBorderX].m_CellNo -= 1;
					}
				}
			}
			// 右側分割rectを保存
			rect2[0] = new DungeonRect(nBorderX + 1, rect.pY, rect.width - (nBorderX - rect.pX + 1), rect.height);
			rect2[0].id = m_arrRect.Count;
			m_arrRect.Add(rect2[0]);
			// 左側も、X軸の長さを変更して保存する。
			rect2[1].width = nBorderX - rect.pX;
		} else {
			// 横線はrectの高さが19以上の時だけ処理する。
			if (rect.height < C_RECT_MIN * 2 + 1) {
				return nBorderNum;
			}
			// X軸に分けるy軸
			int nBorderY = GameMain.rnd.Next(rect.pY + C_RECT_MIN, rect.pY + rect.height - C_RECT_MIN);
			// Same rule along rows. Example: pY = 0 with height 19 gives Next(9, 10) = 9, leaving
			// an upper area of height 9 and a lower one from row 10 with height 19 - 10 = 9.
			Border border = new Border(rect.pX, nBorderY, rect.pX + rect.width - 1, nBorderY, nBorderDir);
			border.rect2Id = m_arrRect.Count;
			border.rect1Id = rect2[1].id;
			m_arrBorder.Add(border);
			// ボーダーの左道右に道のデータ作り
			for (int j = rect.pX - 1; j < rect.pX + rect.width + 1; j++) {
				if (j >= 0 && j < m_mapWidth) {
					// Every cell on the row within the map is simply lowered by one: void (-1)
					// becomes road (-2), and a cell of an earlier vertical border goes from -2 to
					// -3. Rooms are carved only after all borders exist, so no floor cell is
					// touched here.
					m_MapData[nBorderY][j].m_CellNo -= 1;
				}
			}
			// 下側分割rectを保存
			rect2[0] = new DungeonRect(rect.pX, nBorderY + 1, rect.width, rect.height - (nBorderY - rect.pY + 1));
			rect2[0].id = m_arrRect.Count;
			m_arrRect.Add(rect2[0]);
			// 上側もY軸の長さを変更して保存する。
			rect2[1].height = nBorderY - rect.pY;
		}
		// Both halves point at the border just made. A half that is split again later has its
		// border replaced, so each area ends with the last border drawn through it.
		rect2[0].border = m_arrBorder[m_arrBorder.Count - 1] as Border;
		rect2[1].border = m_arrBorder[m_arrBorder.Count - 1] as Border;
		nBorderNum--;
		// 境界線数が終了になるまで、再帰呼出
		if (nBorderNum > 0) {
			// Each call returns what is left, so the second half gets only the borders the first
			// did not use up.
			nBorderNum = CreateBorder(rect2[checkDir], nBorderDir * -1, nBorderNum);
			if (nBorderNum > 0) {
				nBorderNum = CreateBorder(rect2[newDir], nBorderDir * -1, nBorderNum);
			}
		}
		return nBorderNum;
	}

	//-----------------------------------------------------------------------------
	//---											壁書朿
	//-----------------------------------------------------------------------------
	public void CreateWall() {
		// First pass: each floor cell adds the flag of every side that faces void or the map edge,
		// so a room's outer ring turns positive while its interior stays 0. A neighbour changed
		// earlier in the pass is positive, never void, so the scan order does not change the
		// result. Example: a room's top-left cell gets UP + LEFT = 3 = C_WALL_UL, and a cell in
		// the middle of the top row gets 1.
		bool[] bWall = new bool[4];
		// 範囲外の部分を壁にする
		for (int i = 0; i < m_MapData.Length; i++) {
			for (int j = 0; j < m_MapData[i].Length; j++) {
				if (m_MapData[i][j].m_CellNo == C_CELL_ROOM) {
					if (i - 1 < 0 || m_MapData[i - 1][j].m_CellNo == C_CELL_NULL) {
						m_MapData[i][j].m_CellNo += C_WALL_UP;
					}
					if (i + 1 >= m_MapData.Length || m_MapData[i + 1][j].m_CellNo == C_CELL_NULL) {
						m_MapData[i][j].m_CellNo += C_WALL_DOWN;
					}
					if (j - 1 < 0 || m_MapData[i][j - 1].m_CellNo == C_CELL_NULL) {
						m_MapData[i][j].m_CellNo += C_WALL_LEFT;
					}
					if (j + 1 >= m_MapData[i].Length || m_MapData[i][j + 1].m_CellNo == C_CELL_NULL) {
						m_MapData[i][j].m_CellNo += C_WALL_RIGHT;
					}
				}
			}
		}
		for (int i = 0; i < m_MapData.Length; i++) {
			for (int j = 0; j < m_MapData[i].Length; j++) {
				// Second pass: the four outer corner sums are turned back into void, which cuts
				// each room's corners. Every other wall cell goes through SetCarbNo, which may
				// replace it with a corner piece when floor lies on two adjacent sides.
				if (m_MapData[i][j].m_CellNo > 0) {
					if (m_MapData[i][j].m_CellNo == C_WALL_UL ||
						m_MapData[i][j].m_CellNo == C_WALL_UR ||
						m_MapData[i][j].m_CellNo == C_WALL_DL ||
						m_MapData[i][j].m_CellNo == C_WALL_DR
					   ) {
						m_MapData[i][j].m_CellNo = C_CELL_NULL;
					} else {
						SetCarbNo(i, j);
					}
				}
			}
		}

	}
	//-----------------------------------------------------------------------------
	//---											配線後壁書朿
	//-----------------------------------------------------------------------------
	public void CreateWall_after() {
		// A void neighbour of a floor cell is given the wall code of that side and refined by
		// SetCarbNo. A LEFT wall whose right neighbour is an UP or DOWN wall is voided together
		// with the cell two columns right. An UP wall whose lower neighbour is a LEFT or RIGHT
		// wall is voided together with the cell two rows down. Cells ahead in row order are
		// changed during the scan, so later checks see the new codes.
		bool[] bWall = new bool[4];
		// 範囲外の部分を壁にする
		for (int i = 0; i < m_MapData.Length; i++) {
			for (int j = 0; j < m_MapData[i].Length; j++) {
				if (m_MapData[i][j].m_CellNo == C_CELL_ROOM) {
					if (i - 1 < 0 || m_MapData[i - 1][j].m_CellNo == C_CELL_NULL) {
						m_MapData[i - 1][j].m_CellNo = C_WALL_UP;
						SetCarbNo(i - 1, j);
					}
					if (i + 1 >= m_MapData.Length || m_MapData[i + 1][j].m_CellNo == C_CELL_NULL) {
						m_MapData[i + 1][j].m_CellNo = C_WALL_DOWN;
						SetCarbNo(i + 1, j);
					}
					if (j - 1 < 0 || m_MapData[i][j - 1].m_CellNo == C_CELL_NULL) {
						m_MapData[i][j - 1].m_CellNo = C_WALL_LEFT;
						SetCarbNo(i, j - 1);
					}
					if (j + 1 >= m_MapData[i].Length || m_MapData[i][j + 1].m_CellNo == C_CELL_NULL) {
						m_MapData[i][j + 1].m_CellNo = C_WALL_RIGHT;
						SetCarbNo(i, j + 1);
					}
				}
				else if ( m_MapData[i][j].m_CellNo == C_WALL_LEFT ) {
					if ( m_MapData[i][j + 1].m_CellNo == C_WALL_UP ||
						m_MapData[i][j + 1].m_CellNo == C_WALL_DOWN ) {
						m_MapData[i][j].m_CellNo = C_CELL_NULL;
						m_MapData[i][j + 2].m_CellNo = C_CELL_NULL;
					}
				}
				else if ( m_MapData[i][j].m_CellNo == C_WALL_UP ) {
					if ( m_MapData[i + 1][j].m_CellNo == C_WALL_LEFT ||
						m_MapData[i + 1][j].m_CellNo == C_WALL_RIGHT ) {
						m_MapData[i][j].m_CellNo = C_CELL_NULL;
						m_MapData[i + 2][j].m_CellNo = C_CELL_NULL;
					}
				}
			}
		}
	}

	//-----------------------------------------------------------------------------
	//---											状態確認
	//-----------------------------------------------------------------------------
	public void SetCarbNo(int row, int col) {
		// Only neighbours that are floor count, and neighbours outside the grid count as floor:
		// bWall[3] is up, [0] down, [1] left and [2] right. Each matching pair overwrites the code
		// in the order UL, UR, DL, DR, so the last pair that holds wins, and with no pair the code
		// is kept. Example: a wall cell with floor below and to its left becomes C_WALL_DL (10).
		bool[] bWall = new bool[4];
		for (int i = 0; i < 4; i++) {
			bWall[i] = false;
		}
		// 範囲外の部分を壁にする
		if (row - 1 < 0 || m_MapData[row - 1][col].m_CellNo == C_CELL_ROOM) {
			bWall[3] = true;
		}
		if (row + 1 >= m_MapData.Length || m_MapData[row + 1][col].m_CellNo == C_CELL_ROOM) {
			bWall[0] = true;
		}
		if (col - 1 < 0 || m_MapData[row][col - 1].m_CellNo == C_CELL_ROOM) {
			bWall[1] = true;
		}
		if (col + 1 >= m_MapData[row].Length || m_MapData[row][col + 1].m_CellNo == C_CELL_ROOM) {
			bWall[2] = true;
		}

		// 壁判定
		if (bWall[3] && bWall[1]) {
			m_MapData[row][col].m_CellNo = C_WALL_UL;
		}
		if (bWall[3] && bWall[2]) {
			m_MapData[row][col].m_CellNo = C_WALL_UR;
		}
		if (bWall[0] && bWall[1]) {
			m_MapData[row][col].m_CellNo = C_WALL_DL;
		}
		if (bWall[0] && bWall[2]) {
			m_MapData[row][col].m_CellNo = C_WALL_DR;
		}
	}
	//-----------------------------------------------------------------------------
	//---											メインの道抿
	//-----------------------------------------------------------------------------
	public void CreateMainRoad() {
		// For each area, a corridor starts on the room edge facing the area's border and runs
		// straight toward it. The start row is drawn from [pY + 1, pY + height - 2), and the start
		// column likewise, so the room's corner cells are never used. Example: a room at pY = 10
		// with height 6 starts on row 11, 12 or 13.
		for (int nbc = 0; nbc < m_arrRect.Count; nbc++) {
			DungeonRect rect = ((DungeonRect)m_arrRect[nbc]).room;
			Border border = ((DungeonRect)m_arrRect[nbc]).border;
			int nDir;
			Pos cliffPos;
			// Which side of the border the room lies on is judged from pFrom alone; nDir is +1 to
			// walk right or down and -1 to walk left or up.
			if (border.Dir == C_BDR_DIR_VER) {
				if (rect.pX < border.pFrom.pX) {
					nDir = 1;
					cliffPos = new Pos(rect.pX + rect.width - 1, GameMain.rnd.Next(rect.pY + 1, rect.pY + rect.height - 2));
				} else {
					nDir = -1;
					cliffPos = new Pos(rect.pX, GameMain.rnd.Next(rect.pY + 1, rect.pY + rect.height - 2));
				}
			} else {
				if (rect.pY < border.pFrom.pY) {
					nDir = 1;
					cliffPos = new Pos(GameMain.rnd.Next(rect.pX + 1, rect.pX + rect.width - 2), rect.pY + rect.height - 1);
				} else {
					nDir = -1;
					cliffPos = new Pos(GameMain.rnd.Next(rect.pX + 1, rect.pX + rect.width - 2), rect.pY);
				}
			}
			Pos nowPos = new Pos(cliffPos.pX, cliffPos.pY);
			// The walk stops at the map edge, where coordinate 0 also stops it, or at the first
			// cell of -2 or below, meaning a border or an earlier road. That cell is lowered by
			// one more so ClearBorder sees it as a junction. Each floor cell laid also overwrites
			// the two cells beside it with wall codes, whatever they held.
			while (nowPos.pX > 0 && nowPos.pX < m_mapWidth && nowPos.pY > 0 && nowPos.pY < m_mapHeight) {
				//縦線場合
				if (border.Dir == C_BDR_DIR_VER) {
					if (m_MapData[nowPos.pY][nowPos.pX].m_CellNo <= C_CELL_ROAD) {
						m_MapData[nowPos.pY][nowPos.pX].m_CellNo -= 1;
						break;
					} else {
						m_MapData[nowPos.pY][nowPos.pX].m_CellNo = C_CELL_ROOM;
						m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo = C_WALL_UP;
						m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo = C_WALL_DOWN;
						nowPos.pX += nDir;
					}
				}
				//横線場合
				else {
					if (m_MapData[nowPos.pY][nowPos.pX].m_CellNo <= C_CELL_ROAD) {
						m_MapData[nowPos.pY][nowPos.pX].m_CellNo -= 1;
						break;
					} else {
						m_MapData[nowPos.pY][nowPos.pX].m_CellNo = C_CELL_ROOM;
						m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo = C_WALL_LEFT;
						m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo = C_WALL_RIGHT;
						nowPos.pY += nDir;
					}
				}
			}
		}
	}
	//-----------------------------------------------------------------------------
	//---											メインの道2(at 追いかけと不思議の洞穴)
	//-----------------------------------------------------------------------------
	public void CreateMainRoad_Test() {
		// Same walk as CreateMainRoad, but twice per area: first toward the area's own border,
		// then toward the border of the next area in m_arrRect, with the last area using area 0's
		// border. A side cell becomes a wall only if it is void; any other side cell is made
		// floor.
		for (int nbc = 0; nbc < m_arrRect.Count; nbc++) {
			DungeonRect rect = ((DungeonRect)m_arrRect[nbc]).room;
			for ( int num = 0; num < 2; num++ ) {
				Border border;
				if ( nbc + num < m_arrRect.Count ) {
					border = ((DungeonRect)m_arrRect[nbc + num ]).border;
				} else {
					border = ((DungeonRect)m_arrRect[0]).border;
				}
				int nDir;
				Pos cliffPos;
				if ( border.Dir == C_BDR_DIR_VER ) {
					if ( rect.pX < border.pFrom.pX ) {
						nDir = 1;
						cliffPos = new Pos( rect.pX + rect.width - 1, GameMain.rnd.Next( rect.pY + 1, rect.pY + rect.height - 2 ) );
					} else {
						nDir = -1;
						cliffPos = new Pos( rect.pX, GameMain.rnd.Next( rect.pY + 1, rect.pY + rect.height - 2 ) );
					}
				} else {
					if ( rect.pY < border.pFrom.pY ) {
						nDir = 1;
						cliffPos = new Pos( GameMain.rnd.Next( rect.pX + 1, rect.pX + rect.width - 2 ), rect.pY + rect.height - 1 );
					} else {
						nDir = -1;
						cliffPos = new Pos( GameMain.rnd.Next( rect.pX + 1, rect.pX + rect.width - 2 ), rect.pY );
					}
				}
				Pos nowPos = new Pos( cliffPos.pX, cliffPos.pY );
				while ( nowPos.pX > 0 && nowPos.pX < m_mapWidth && nowPos.pY > 0 && nowPos.pY < m_mapHeight ) {
					//縦線場合
					if ( border.Dir == C_BDR_DIR_VER ) {
						//領域内部突入時は終了
						if ( m_MapData[nowPos.pY][nowPos.pX].m_CellNo <= C_CELL_ROAD ) {
							m_MapData[nowPos.pY][nowPos.pX].m_CellNo -= 1;
							break;
						} else {
							m_MapData[nowPos.pY][nowPos.pX].m_CellNo = C_CELL_ROOM;
							//壁があるのか壁以外でなっている場合は道を作る
							if ( m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo == C_CELL_NULL ) {
								m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo = C_WALL_UP;
							} else {
								m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo = C_CELL_ROOM;
							}
							//壁があるのか壁以外でなっている場合は道を作る
							if ( m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo == C_CELL_NULL ) {
								m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo = C_WALL_DOWN;
							} else {
								m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo = C_CELL_ROOM;
							}
							nowPos.pX += nDir;
						}
					}
					//横線場合
					else {
						//領域内部突入時は終了
						if ( m_MapData[nowPos.pY][nowPos.pX].m_CellNo <= C_CELL_ROAD ) {
							m_MapData[nowPos.pY][nowPos.pX].m_CellNo -= 1;
							break;
						} else {
							m_MapData[nowPos.pY][nowPos.pX].m_CellNo = C_CELL_ROOM;
							//壁があるのか壁以外でなっている場合は道を作る
							if ( m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo == C_CELL_NULL ) {
								m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo = C_WALL_LEFT;
							} else {
								m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo = C_CELL_ROOM;
							}
							//壁があるのか壁以外でなっている場合は道を作る
							if ( m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo == C_CELL_NULL ) {
								m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo = C_WALL_RIGHT;
							} else {
								m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo = C_CELL_ROOM;
							}
							nowPos.pY += nDir;
						}
					}
				}
			}
		}
	}
	//-----------------------------------------------------------------------------
	//---											境界線から道抿
	//-----------------------------------------------------------------------------
	public void CrateRoadArea() {
		// Runs after ClearBorder, so only the part of each border between its outermost junctions
		// is still at -2 or below. Each such cell becomes floor, and any void cell beside it gets
		// the wall code of that side, joining the corridors that end on the border. The walk
		// covers pFrom to pTo, not the extra end cells CreateBorder marked.
		for (int i = 0; i < m_arrBorder.Count; i++) {
			Border border = (Border)m_arrBorder[i];
			Pos nowPos = new Pos(border.pFrom.pX, border.pFrom.pY);
			//縦線場合
			if (border.Dir == C_BDR_DIR_VER) {
				for (int j = border.pFrom.pY; j < border.pTo.pY + 1; j++) {
					//道の時は
					if (m_MapData[nowPos.pY][nowPos.pX].m_CellNo <= C_CELL_ROAD) {
						m_MapData[nowPos.pY][nowPos.pX].m_CellNo = C_CELL_ROOM;
						if (m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo = C_WALL_UP;
						}
						if (m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo = C_WALL_DOWN;
						}
						if (m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo = C_WALL_LEFT;
						}
						if (m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo = C_WALL_RIGHT;
						}
					}
					nowPos.pY++;
				}
			}
			//横線場合
			else {
				for (int j = border.pFrom.pX; j < border.pTo.pX + 1; j++) {
					if (m_MapData[nowPos.pY][nowPos.pX].m_CellNo <= C_CELL_ROAD) {
						m_MapData[nowPos.pY][nowPos.pX].m_CellNo = C_CELL_ROOM;
						if (m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY - 1][nowPos.pX].m_CellNo = C_WALL_UP;
						}
						if (m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY + 1][nowPos.pX].m_CellNo = C_WALL_DOWN;
						}
						if (m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY][nowPos.pX - 1].m_CellNo = C_WALL_LEFT;
						}
						if (m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo == C_CELL_NULL) {
							m_MapData[nowPos.pY][nowPos.pX + 1].m_CellNo = C_WALL_RIGHT;
						}

					}
					nowPos.pX++;
				}

			}
		}
	}

	//-----------------------------------------------------------------------------
	//---											出現比率作成
	//-----------------------------------------------------------------------------
	public ArrayList CreatePopRate(ArrayList arrTarget, int nObjDiv) {
		// Keeps the objects of the given division whose floor range includes m_nFloorNo, with both
		// ends inclusive. Example: an entry with m_StartFloor 3 and m_EndFloor 5 is kept on floors
		// 3, 4 and 5.
		ArrayList	arrRtn = new ArrayList();
		// 指定区分のｎダンジョンオブシェット情朿リンクリストに抿 
		for ( int i = 0; i < arrTarget.Count; i++ ) {
			DungeonObject dungeonObj = ((DungeonObject)arrTarget[i]);
			if ( dungeonObj.m_ObjectDiv == nObjDiv &&
				dungeonObj.m_StartFloor <= m_nFloorNo &&
				m_nFloorNo <= dungeonObj.m_EndFloor ) {
				arrRtn.Add(dungeonObj);
			}
		}
		return arrRtn;
	}

	//-----------------------------------------------------------------------------
	//---											ダンジョンオブジェクト作成
	//-----------------------------------------------------------------------------
	public ArrayList CreateDungeonObject(ArrayList arrTarget, int nObjectNum, int startX, int startY, int width, int height) {
		// popRateList holds running totals of m_PopRate starting from 1, and each draw picks the
		// first entry whose total exceeds the random value. Example: rates 3 and 5 give totals 4
		// and 9 and draws from 0 to 8; 0–3 picks the first entry and 4–8 the second.
		ArrayList	objLinkList = new ArrayList();
		ArrayList	popRateList = new ArrayList();
		int		    popRateMaxNum = 1;       // 出現率用最大値(範囲抽出)
		int		    random;
		Pos		    popPos = null;
		DungeonObject	objInfo = null;
		// リンクリストから各配置ぞれの出現率比率抿
		for ( int i = 0; i < arrTarget.Count; i++ ) {
			popRateMaxNum += ((DungeonObject)arrTarget[i]).m_PopRate;
			popRateList.Add(popRateMaxNum);
		}
		// 配置数分、配置場所リンクリストに各ダンジョンオブジェクト配置
		for ( int i = 0; i < nObjectNum; i++ ) {
			// With an empty arrTarget the total stays 1 and no entry matches, so nothing is placed
			// and the returned list can be shorter than nObjectNum.
			random = GameMain.rnd.Next(0, popRateMaxNum);
			for ( int j = 0; j < popRateList.Count; j++ ) {
				if ( random < (int)popRateList[j] ) {
					// 部屋の一部の領域でだけ生抿
					while ( true ) {
						popPos = new Pos(GameMain.rnd.Next(startX, startX + width), GameMain.rnd.Next(startY, startY + height));
						if ( m_MapData[popPos.pY][popPos.pX].m_CellNo == C_CELL_ROOM ) {
							//配置できない場合は位置を選び直す
							if ( !ObjectSetCheck(popPos, ((DungeonObject)arrTarget[j]).m_ObjectDiv, objLinkList) ) {
								continue;
							}
							break;
						}
					}
					// オブジェク実体生造
					objInfo = ((DungeonObject)arrTarget[j]).Create(popPos);
					// The object is created at the chosen cell and stored only in the returned
					// list; the cell's own fields are not updated here.
					objInfo.m_Pos = new Pos(popPos.pX, popPos.pY);
					objLinkList.Add(objInfo);
					break;
				}
			}
		}
		return objLinkList;
	}

	//-----------------------------------------------------------------------------
	//---										ユニットデータ取褿
	//-----------------------------------------------------------------------------
	public UnitData GetCellUnitData(Pos clsPos) {
		// No bounds check is made, so the position must lie inside the grid; the same holds for
		// GetCellUnitObject below.
		return m_MapData[clsPos.pY][clsPos.pX].m_UnitData;
	}
	//-----------------------------------------------------------------------------
	//---										ユニットオブジェク取褿
	//-----------------------------------------------------------------------------
	public GameObject GetCellUnitObject(Pos clsPos) {
		return m_MapData[clsPos.pY][clsPos.pX].m_UnitObject;
	}
	//-----------------------------------------------------------------------------
	//---										配置位置のマップ情報チェップ
	//-----------------------------------------------------------------------------
	public CellData GetCellData ( Pos clsPos ) {
		// Returns null for any position outside the grid, taking each row's own length into
		// account.
		if ( clsPos.pY > m_MapData.Length - 1 || clsPos.pY < 0 ) {
			return null;
		}
		if ( clsPos.pX > m_MapData[clsPos.pY].Length - 1 || clsPos.pX < 0 ) {
			return null;
		}
		return m_MapData[clsPos.pY][clsPos.pX];
	}
	//-----------------------------------------------------------------------------
	//---										ダンジョンオブジェク体関連
	//-----------------------------------------------------------------------------
	//--- ○ダンジョンオブジェク配置チェッ-----------------------------------------
	public bool ObjectSetCheck(Pos targetPos, int nObjDiv, ArrayList addArray) {
		// Accepts a cell only if it is floor, holds no object from addArray, is not the start
		// position and, when areas exist, lies in some room's interior as judged by UnitInCheck.
		// targetPos must be inside the grid and m_InitPos must be set.
		if ( GetCellData(targetPos).m_CellNo != C_CELL_ROOM ) {
			return false;
		}
		for ( int i = 0; i < addArray.Count; i++ ) {
			DungeonObject objInfo = (DungeonObject)addArray[i];
			if ( objInfo.m_Pos.Compare(targetPos) ) {
				return false;
			}
		}
		//プレイヤー初期位置と同じところだったらfalse
		if ( m_InitPos.Compare(targetPos) ) {
			return false;
		}
		//矩形と壁のところだったらfalse
		if ( m_arrRect != null ) {
			// The loop stops at the first room that contains the cell and fails only once the last
			// room has been tested without a match; an empty m_arrRect skips the test.
			for ( int i = 0; i < m_arrRect.Count; i++ ) {
				if ( ((DungeonRect)m_arrRect[i]).room.UnitInCheck(targetPos) ) {
					break;
				}
				if ( i == m_arrRect.Count - 1 ) {
					return false;
				}
			}
		}
		return true;
	}
	//-----------------------------------------------------------------------------
	//---										強制的に部屋の部分をマッピングさせる
	//-----------------------------------------------------------------------------
	public void RoomCheck ( Pos clsPos ) {
		// Reveals the room whose interior holds clsPos, including its wall ring, or, when no room
		// holds it, just the cell and its four neighbours. Only the first matching room is
		// revealed, and with m_arrRect null nothing changes.
		CellData CellData = m_MapData[clsPos.pY][clsPos.pX];
		DungeonRect rect = null;

		if ( m_arrRect != null ) {
			for ( int i = 0; i < m_arrRect.Count; i++ ) {
				if ( ((DungeonRect)m_arrRect[i]).room.UnitInCheck(clsPos) ) {
					rect = ((DungeonRect)m_arrRect[i]).room;
					break;
				}
			}
			if ( rect != null ) {
				for ( int y = rect.pY; y < rect.pY + rect.height; y++ ) {
					for ( int x = rect.pX; x < rect.pX + rect.width; x++ ) {
						CellData = m_MapData[y][x];
						CellData.m_MapDisp = true;
					}
				}
			} else {
				CellData.m_MapDisp = true;
				m_MapData[clsPos.pY - 1][clsPos.pX].m_MapDisp = true;
				m_MapData[clsPos.pY + 1][clsPos.pX].m_MapDisp = true;
				m_MapData[clsPos.pY][clsPos.pX - 1].m_MapDisp = true;
				m_MapData[clsPos.pY][clsPos.pX + 1].m_MapDisp = true;
			}
		}
	}
	//-----------------------------------------------------------------------------
	//---										強制的に全部の部分をマッピングさせる
	//-----------------------------------------------------------------------------
	public void RoomAllCheck () {
		// Cells that are null are skipped.
		for ( int i = 0; i < m_MapData.Length; i++ ) {
			for ( int j = 0; j < m_MapData[i].Length; j++ ) {
				if ( m_MapData[i][j] != null ) {
					m_MapData[i][j].m_MapDisp = true;
				}
			}
		}
	}
	//-----------------------------------------------------------------------------
	//---											マップ保存馿
	//-----------------------------------------------------------------------------
	public class CellData
	{
		public	Pos					m_Pos;					// 座檿
		public	int					m_CellNo;				// 状慿
		public	UnitData			m_UnitData;				// 配置物クラス側のデータ
		public	DungeonObject		m_Enemy;				// ダンジョンオブジェク全要素デ朿
		public	DungeonObject		m_Trap;					// ダンジョンオブジェク全要素デ朿
		public	DungeonObject		m_Item;					// ダンジョンオブジェク全要素デ朿
		public	DungeonObject		m_FlyingData;			// 飛んで行くデータ
		public 	GameObject 			m_UnitObject;			// 配置物ゲームオブシェク
		public 	GameObject 			m_ItemObject;			// アイテムゲームオブシェク
		public 	GameObject 			m_TrapObject;			// 罠ゲームオブシェク
		public 	GameObject 			m_MapChipObject;		// マップチップゲームオブシェク
		public 	GameObject 			m_FlyingObject;			// 飛んで行くゲームオブシェク
		public	bool				m_MapDisp;				// マップ顕示
		//--- ☆メンバ変巿-----------------------------------------------------------
		public CellData() {
			// A cell from this constructor starts as floor (m_CellNo 0) with no position; Clone
			// fills in both.
			m_Pos = null;
			m_CellNo = 0;
			m_Enemy = null;
			m_Item = null;
			m_Trap = null;
			m_UnitObject = null;
			m_MapDisp = false;
		}
		//--- ☆メンバ変巿-----------------------------------------------------------
		public CellData(Pos pos, int nNo) {
			m_Pos = pos;
			m_CellNo = nNo;
			m_Enemy = null;
			m_Item = null;
			m_Trap = null;
			m_UnitObject = null;
			m_MapDisp = false;
		}
		//--- ☆セルデ朿複製当------------------------------------------------
		public CellData Clone() {
			// Copies position, code, visibility and deep copies of the enemy, item and trap
			// objects. Unit data, flying data and the GameObject references are not copied.
			CellData Copy = new CellData();
			Copy.m_Pos = new Pos(m_Pos.pX, m_Pos.pY);
			Copy.m_CellNo = m_CellNo;
			if (m_Enemy != null) {
				Copy.m_Enemy = m_Enemy.Clone();
			} else {
				Copy.m_Enemy = null;
			}
			if (m_Item != null) {
				Copy.m_Item = m_Item.Clone();
			} else {
				Copy.m_Item = null;
			}
			if (m_Trap != null) {
				Copy.m_Trap = m_Trap.Clone();
			} else {
				Copy.m_Trap = null;
			}
			Copy.m_MapDisp = m_MapDisp;
			return Copy;
		}
	}
	//-----------------------------------------------------------------------------
	//---											領域
	//-----------------------------------------------------------------------------
	public class DungeonRect
	{
		/// <summary>
		/// Index of this area in MapData.m_arrRect, set when the area is added.
		/// </summary>
		public int id;
		public  int         pX;         // 左上X座檿
		public  int         pY;         // 左上Y座檿
		public  int         width;      // 幅
		public  int         height;     // 高巿
		/// <summary>
		/// room is the room CreateRoom carves inside this area; border is the last border that
		/// split it.
		/// </summary>
		public DungeonRect room;
		public Border border;

		public DungeonRect() {
			pX = 0;
			pY = 0;
			width = 0;
			height = 0;
		}
		public DungeonRect(int x, int y, int w, int h) {
			pX = x;
			pY = y;
			width = w;
			height = h;
		}
		public void CreateRoom() {
			// rPx is drawn from pX + 2 to pX + width - 7, since the upper bound of Next is
			// exclusive, leaving space for a margin of 2 and a width of 5. The width then runs
			// from 5 up to the space left before the right margin. Example: an area at pX = 0 with
			// width 9 gives rPx = 2 and width 5, so the room covers columns 2–6 and columns 7–8
			// stay free.
			int rPx = GameMain.rnd.Next(pX + C_ROOM_MERGIN, pX + width - 7 + 1);
			int rPy = GameMain.rnd.Next(pY + C_ROOM_MERGIN, pY + height - 7 + 1);
			int rWiidth = GameMain.rnd.Next(C_ROOM_MIN, (pX + width) - C_ROOM_MERGIN - rPx + 1);
			int rHeight = GameMain.rnd.Next(C_ROOM_MIN, (pY + height) - C_ROOM_MERGIN - rPy + 1);
			room = new DungeonRect(rPx, rPy, rWiidth, rHeight);
		}
		//--- ☆ユニット存在判宿------------------------------------------------
		public bool UnitInCheck(Pos clsPos) {
			// True only for the room's interior, not its outer ring of cells, which CreateWall
			// turns into walls. Example: a room at (2, 2) sized 5 × 5 accepts X and Y from 3 to 5.
			bool bRtn;
			//縦横幅で判定しているので、境界線上は、判定にはならない。
			if (pX + 1 <= clsPos.pX && clsPos.pX < pX + width - 1 && pY + 1 <= clsPos.pY && clsPos.pY < pY + height - 1)
				bRtn = true;
			else
				bRtn = false;
			return bRtn;
		}
		//--- ☆メンバ変巿-----------------------------------------------------------
		public override string ToString() {
			// Each number is formatted with at least two digits, for example "(02,03,10,07)".
			return "(" + pX.ToString("00") + "," + pY.ToString("00") + "," + width.ToString("00") + "," + height.ToString("00") + ")";
		}
		public DungeonRect Clone() {
			// The copy gets its own copy of room; border is left null and id is not copied, so it
			// reads 0.
			DungeonRect copy = new DungeonRect();
			copy.pX = pX;
			copy.pY = pY;
			copy.width = width;
			copy.height = height;
			if ( room != null ) {
				copy.room = room.Clone();
			} else {
				copy.room = null;
			}
			copy.border = null;
			return copy;
			
		}
	}
	//-----------------------------------------------------------------------------
	//---											領域の境堿
	//-----------------------------------------------------------------------------
	public class Border
	{
		/// <summary>
		/// pFrom and pTo are the first and last cells of the line across the area it split,
		/// inclusive. Dir is C_BDR_DIR_VER or C_BDR_DIR_HOR, and rect1Id and rect2Id are the ids of
		/// the two areas it separates.
		/// </summary>
		public Pos pFrom;           // 保存開姿
		public Pos pTo;             // 保存終姿
		public int Dir;             // 引く方衿
		public int rect1Id;
		public int rect2Id;
		//--- ☆メンバ変巿-----------------------------------------------------------
		public Border(int fx, int fy, int tx, int ty, int dir) {
			pFrom = new Pos(fx, fy);
			pTo = new Pos(tx, ty);
			Dir = dir;
		}
		//--- ☆メンバ変巿-----------------------------------------------------------
		public override string ToString() {
			// Joins both end points and then the two area ids with no separator between the ids.
			return pFrom.ToString() + pTo.ToString() + ", " + rect1Id.ToString() + rect2Id.ToString();
		}
		//--- ☆配線後の境界線から引かれた道の-------------------------------------
		public void ClearBorder(CellData[][] mapData,int mapHeight,int mapWidth) {
			// Finds the lowest and highest index along the line, one cell past each end included,
			// whose code is below C_CELL_ROAD, marking a junction with a corridor or another
			// border; nTo ends as the lowest and nFrom as the highest. Every cell outside that
			// span is set back to void. Example: junctions at y = 5 and y = 17 keep rows 5–17.
			// With no junction, nTo stays 9999 and the whole line is voided.
			int nFrom = -9999;
			int nTo = 9999;
			if (Dir == C_BDR_DIR_VER) {
				for (int y = pFrom.pY - 1; y < pTo.pY + 2; y++) {
					if (y < 0 || y >= mapHeight) {
						continue;
					}
					if (mapData[y][pFrom.pX].m_CellNo < C_CELL_ROAD) {
						if (y > nFrom) {
							nFrom = y;
						}
						if (y < nTo) {
							nTo = y;
						}
					}
				}
				for (int y = pFrom.pY - 1; y < pTo.pY + 2; y++) {
					if (y < 0 || y >= mapHeight) {
						continue;
					}
					if (y < nTo || y > nFrom) {
						mapData[y][pFrom.pX].m_CellNo = C_CELL_NULL;
					}
				}
			} else {
				// The horizontal case does the same along X on row pFrom.pY.
				for (int x = pFrom.pX - 1; x < pTo.pX + 2; x++) {
					if (x < 0 || x >= mapWidth) {
						continue;
					}
					if (mapData[pFrom.pY][x].m_CellNo < C_CELL_ROAD) {
						if (x > nFrom) {
							nFrom = x;
						}
						if (x < nTo) {
							nTo = x;
						}
					}
				}
				for (int x = pFrom.pX - 1; x < pTo.pX + 2; x++) {
					if (x < 0 || x >= mapWidth) {
						continue;
					}
					if (x < nTo || x > nFrom) {
						mapData[pFrom.pY][x].m_CellNo = C_CELL_NULL;
					}
				}
			}
		}
	}
}
