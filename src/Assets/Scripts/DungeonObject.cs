/*
 * Models dungeon entities (enemies, traps and items) built from master-data rows, and moves thrown
 * items and skill projectiles across the map grid. The string[] constructor turns a row into a
 * template, and Clone and Create stamp out placed copies whose m_Value is rebuilt from the
 * template's data. CreateFlyingObject spawns a projectile image in a cell, starts its first leg
 * with MotionSet and publishes it through GameDisp.m_FlyingObject. Each call to Motion then
 * advances it one frame through MoveItem or MoveSkill, which chain further legs until it hits a
 * unit, is blocked or runs out of range. All of this reads and writes the shared
 * GameMain.m_AdvInf.m_NowMapData, whose cells hold the projectile's data and image; EffectObject
 * separately plays a one-shot sprite animation and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonObject
{

	//-------------------------------------
	//定義宣言
	//-------------------------------------
	//マスタデータ解釈用
	public const int C_DATA_COL_DTL_DIV = 0;
	/// <summary>
	/// Column indices into the row passed to DungeonObject(string[]). Column 0 holds the kind code
	/// and is read as a string; every other non-empty column is parsed as an integer.
	/// </summary>
	public const int C_DATA_COL_DTL_OBJ_ID = 1;
	public const int C_DATA_COL_DTL_TGT_ID = 2;
	public const int C_DATA_COL_DTL_START = 3;
	public const int C_DATA_COL_DTL_END = 4;
	public const int C_DATA_COL_DTL_POP_RATE = 5;
	public const int C_DATA_COL_DTL_LAVEL = 6;
	public const int C_DATA_COL_DTL_AI = 7;

	public const int C_OBJ_DIV_ENEMY = 0;
	public const int C_OBJ_DIV_TRAP = 1;
	public const int C_OBJ_DIV_ITEM = 2;
	public const int C_OBJ_DIV_SKILL = 3;

	public const string C_DIV_STR_ENEMY = "EN";
	public const string C_DIV_STR_TRAP  = "TR";
	public const string C_DIV_STR_ITEM  = "IT";

//モーションタイプ
	public const int C_MTN_NON        = 0;	//モーション無し
	public const int C_MTN_ITEM_MOVE  = 1;	//アイテム移動
	public const int C_MTN_SKILL_MOVE = 2;	//技移動

	//---user define variable

	public int m_ObjectId;		// オブジェクトID
	public int m_ObjectDiv;		// オブジェクト種別
	public int m_TargetId;		// ターゲットID
								// ObjectDiv に依存した ID
	public int m_StartFloor;	// 開始階層
	public int m_EndFloor;		// 終了階層
	public int m_PopRate;		// 出現率
	public int m_Level;			// レベル補正

	/// <summary>
	/// Grid cell of the object. For a projectile, MotionSet moves it to the leg's destination as
	/// soon as the leg starts.
	/// </summary>
	public Pos m_Pos;           // 位置情報
	/// <summary>
	/// For master rows, holds the EnemyData, TrapData or ItemData made from the target id. For
	/// projectiles, holds whatever CreateFlyingObject received; MoveItem casts it to ItemData and
	/// MoveSkill casts it to SkillData.
	/// </summary>
	public object m_Value;		// Obj実データ

	//モーションデータ
	public int m_MotionDiv;		// モーション種別
	public int m_MotionFrame;	// モーションフレーム
	public Pos m_MotionDep;	// モーション始点座標
	public Pos m_MotionDst;	// モーション終点座標
	public int m_MotionNum;		// モーション総フレーム
	public int m_Range;			// アイテム有効射程
	public float m_InitPosX;	// 移動アイテム初期X座標
	public float m_InitPosY;	// 移動アイテム初期Y座標
	public bool m_HitExtFlg;	// 攻撃命中フラグ

	/// <summary>
	/// Unit that launched the projectile, set by CreateFlyingObject. MoveSkill uses it as the
	/// skill's caster and to check its buffs.
	/// </summary>
	public UnitData m_clsUnit;

	//Sprite
	public static Sprite[] m_FlyingImage;

	public DungeonObject()
	{
		m_ObjectId = 0;
		m_ObjectDiv = 0;
		m_TargetId = 0;
		m_StartFloor = 0;
		m_EndFloor = 0;
		m_PopRate = 0;
		m_Level = 0;
	}
	/// <summary>
	/// Builds a template from a master row. The kind code in column 0 chooses which master table
	/// m_TargetId indexes, so the target id must be read before the kind switch runs.
	/// </summary>
	public DungeonObject(string[] strData)
	{
		m_ObjectId = 0;
		m_ObjectDiv = 0;
		m_TargetId = 0;
		m_StartFloor = 0;
		m_EndFloor = 0;
		m_PopRate = 0;
		m_Level = 0;

		// Starts at 1 because column 0 is the kind string. Empty cells are skipped and leave the
		// field at 0.
		for (int i = 1; i < strData.Length; i++)
		{
			if (strData[i] == string.Empty)
			{
				continue;
			}
			// int.Parse throws on a non-numeric cell. Column 7 is parsed here too, but no case
			// stores it; the enemy branch reads it again below.
			int nData = int.Parse( strData[i] );
			switch( i )
			{
			case C_DATA_COL_DTL_OBJ_ID:
				m_ObjectId       = nData;
				break;
			case C_DATA_COL_DTL_TGT_ID:
				m_TargetId       = nData;
				break;
			case C_DATA_COL_DTL_START:
				m_StartFloor     = nData;
				break;
			case C_DATA_COL_DTL_END:
				m_EndFloor       = nData;
				break;
			case C_DATA_COL_DTL_POP_RATE:
				m_PopRate        = nData;
				break;
			case C_DATA_COL_DTL_LAVEL:
				m_Level          = nData;
				break;
			}
		}

		switch( strData[0] )
		{
		case C_DIV_STR_ENEMY:
			m_ObjectDiv = C_OBJ_DIV_ENEMY;
			// Enemy rows must have at least eight columns, because the AI number is taken straight
			// from column 7.
			m_Value  = ( (EnemyData)GameMain.m_EnemyMaster[m_TargetId]).Create( int.Parse( strData[C_DATA_COL_DTL_AI] ) );
			break;
		case C_DIV_STR_TRAP:
			m_ObjectDiv = C_OBJ_DIV_TRAP;
			m_Value  = ( (TrapData)GameMain.m_TrapMaster[m_TargetId]).Create();
			break;
		case C_DIV_STR_ITEM:
			m_ObjectDiv = C_OBJ_DIV_ITEM;		
			m_Value  = ItemData.Create(m_TargetId, false);
			break;
		// An unrecognised kind code leaves m_Value null.
		default:
			break;
		}
	}

	/// <summary>
	/// Copies the master fields and gives the copy its own Pos instance, so moving one object never
	/// moves the other. Motion fields are not copied.
	/// </summary>
	public DungeonObject Clone()
	{
		DungeonObject obj = new DungeonObject();
		obj.m_ObjectId = m_ObjectId;
		obj.m_ObjectDiv = m_ObjectDiv;
		obj.m_TargetId = m_TargetId;
		obj.m_StartFloor = m_StartFloor;
		obj.m_EndFloor = m_EndFloor;
		obj.m_PopRate = m_PopRate;
		obj.m_Level = m_Level;

		if (m_Pos != null)
		{
			obj.m_Pos = new Pos(m_Pos.pX, m_Pos.pY);
		}
		// m_Value is rebuilt through the data's Create. Enemies pass on the source's m_AINo; items
		// pass true, where the constructor passes false.
		switch(m_ObjectDiv)
		{
			case C_OBJ_DIV_ENEMY:
				obj.m_Value =  ( (EnemyData)m_Value ).Create( ((EnemyData)m_Value).m_AINo );
				break;
			case C_OBJ_DIV_TRAP:
				obj.m_Value =  ( (TrapData)m_Value ).Create();
				break;
			case C_OBJ_DIV_ITEM:
				obj.m_Value =  ( (ItemData)m_Value ).Create(true);
				break;
			default:
				break;
		}
		return obj;
	}
/// <summary>
/// Same as Clone, but it places the copy at the given pos. That Pos instance is stored as-is, not
/// copied.
/// </summary>
public DungeonObject Create( Pos pos ){
        DungeonObject obj = new DungeonObject();
        obj.m_ObjectId = m_ObjectId;
        obj.m_ObjectDiv = m_ObjectDiv;
        obj.m_TargetId = m_TargetId;
        obj.m_StartFloor = m_StartFloor;
        obj.m_EndFloor = m_EndFloor;
        obj.m_PopRate = m_PopRate;
        obj.m_Level = m_Level;
        obj.m_Pos = pos;

        switch(m_ObjectDiv)
        {
            case C_OBJ_DIV_ENEMY:
                obj.m_Value =  ( (EnemyData)m_Value ).Create( ((EnemyData)m_Value).m_AINo );
                break;
            case C_OBJ_DIV_TRAP:
                obj.m_Value =  ( (TrapData)m_Value ).Create();
                break;
            case C_OBJ_DIV_ITEM:
                obj.m_Value =  ( (ItemData)m_Value ).Create(true);
                break;
            default:
                break;
        }
        return obj;
    }
	/// <summary>
	/// Advances the current motion by one frame. It returns true while frames remain or a new leg
	/// was chained, and false on the frame that ends the motion or when no motion is set.
	/// </summary>
	public bool Motion(  )
	{
		bool bAnime = false;
		switch( m_MotionDiv )
		{
		case C_MTN_ITEM_MOVE:
			bAnime = MoveItem();
			break;
		case C_MTN_SKILL_MOVE:
			bAnime = MoveSkill();
			break;
		default:
			break;
		}

		return bAnime;
	}
	/// <summary>
	/// Starts one leg of flight from m_Pos to destination. m_Pos must already be the start cell,
	/// and that cell must hold the projectile's flying data and image, because both are moved to
	/// the destination cell here.
	/// </summary>
	public void MotionSet(int nMotionDiv, GameObject obj, Pos destination, int frame, int range, bool nReserveFlg = false )
	{
    m_MotionDiv = nMotionDiv;       // モーション種別
    m_MotionDep = m_Pos;          // モーション始点座標
    m_MotionDst = destination;    // モーション終点座標
    m_MotionFrame = frame;          // モーションフレーム
    m_MotionNum = frame;            // モーション総フレーム
    m_Range = range;                // アイテム有効射程
    // m_InitPos is the display position of grid cell (0,0), with cells 50 px wide and 65 px tall
    // and rows going down the screen. Example: an image at local (150, -130) on cell (3,2) gives
    // m_InitPosX = 150 - 150 = 0 and m_InitPosY = -130 + 130 = 0.
    m_InitPosX = obj.transform.localPosition.x - (50 * m_MotionDep.pX);//移動アイテム初期X座標
    m_InitPosY = obj.transform.localPosition.y - (65 * m_MotionDep.pY)* -1;//移動アイテム初期Y座標
    // The logical position jumps to the destination at once, while the image catches up over the
    // following frames.
    m_Pos = m_MotionDst;
    // The copies must come before the clears. The map already treats the projectile as being in
    // the destination cell for the whole animation.
    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingData = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_FlyingData;
    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingObject = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_FlyingObject;
    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_FlyingData = null;
    GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDep).m_FlyingObject = null;

		//攻撃命中フラグの初期化
    m_HitExtFlg = false;
		//指定座標に敵がいたら命中アニメにする為のフラグを立てる
    if (GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(m_MotionDst) != null)
    {
		// A unit standing on the destination when the leg starts makes the leg end as a hit
		// instead of continuing.
		m_HitExtFlg = true;
	}
	}

	public bool MoveItem()
	{
        float offsetX, offsetY;         // アイテム位置補間オフセット
		float dx = 0.0f;
		float dy = 0.0f;
        bool bAnime = false;                         // アイテムアニメーションフラグ
        GameObject flyingObj;
		MapData.CellData dstCell;
		Pos dropPos;
		bool bDrop = false;

		// While more than one frame is left, the image moves by a fixed step. Example: a leg from
		// (2,3) to (3,3) with m_MotionNum 5 moves dx = 1 * 50 / 5 = 10 px per frame, for 4 steps,
		// which is 40 px. The snap at the leg's end covers the rest.
		if (m_MotionFrame > 1)
		{
            // 投げアイテムを軌道に乗せて移動
            offsetX = m_MotionDst.pX - m_MotionDep.pX;
            offsetY = m_MotionDst.pY - m_MotionDep.pY;
            if (offsetX != 0) dx = offsetX * 50.0f / m_MotionNum;					// 横移動
            // Screen y grows upward while grid y grows downward, so the step is negated.
            if (offsetY != 0) dy = offsetY * 65.0f / m_MotionNum * (-1.0f);	// 縦移動(上下逆)
            flyingObj = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingObject;
            flyingObj.transform.localPosition = new Vector3( flyingObj.transform.localPosition.x + dx, flyingObj.transform.localPosition.y + dy);

            m_MotionFrame--;
			bAnime = true;
		}
		else if (m_MotionDep != null)
		{
			//  移動アイテムのモーション終了
			m_Range--;

            // The map array is indexed row first, [y][x]. m_Range was just decremented for this
            // arrival, so a throw starting with range 10 reaches at most 10 cells.
            dstCell = GameMain.m_AdvInf.m_NowMapData.m_MapData[ m_MotionDst.pY ][ m_MotionDst.pX ];     // アイテムが移動した先のマップ情報を取得
   
			// A hit uses up the projectile: bDrop is set whether or not the unit is still on the
			// cell.
			if(m_HitExtFlg)
			{
		  		//命中アニメーション終了時
          		ItemData tmp;
          		tmp = (ItemData)m_Value;
				if(dstCell.m_UnitData != null)
				{
          			// Consumables with a sub-division other than 1 apply their effect to the unit
          			// hit. Equipment marked 0 deals damage based on its real strength, and
          			// everything else deals damage with a fixed 1. In each damage case the player
          			// unit is the attacker, and the target is put into its damage motion.
          			if(tmp.m_nItemDivMain == ItemData.C_MAIN_DIV_ITEM){//ポーション
              			if(tmp.m_nItemDivSub != 1){//投げ以外
                  			ItemEffect.EffectExecute((ItemData)m_Value, dstCell.m_UnitData, 1);
              			}
          			}else if(tmp.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE){//武器
              			if(tmp.m_nItemDivEquipe == 0){//装備して使う
                  			//ダメージ計算
                  			UnitData.AtackCalc(GameMain.m_PlayerData.m_PlayerUnit,dstCell.m_UnitData,tmp.m_clsRealStatus.m_nStr);
                  			dstCell.m_UnitData.MotionSet(
                      			UnitData.C_MTN_DAMAGE,GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject( dstCell.m_UnitData.m_clsPos ),
                      			null, -1, UnitData.m_DamageFrame, false
                  			);
              			}else{//装備しない時
									UnitData.AtackCalc(GameMain.m_PlayerData.m_PlayerUnit,dstCell.m_UnitData,1);
									dstCell.m_UnitData.MotionSet(
										UnitData.C_MTN_DAMAGE,GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject( dstCell.m_UnitData.m_clsPos ),
										null, -1, UnitData.m_DamageFrame, false
									);
							}
						}else{//その他
							UnitData.AtackCalc(GameMain.m_PlayerData.m_PlayerUnit,dstCell.m_UnitData,1);
							dstCell.m_UnitData.MotionSet(
								UnitData.C_MTN_DAMAGE,GameMain.m_AdvInf.m_NowMapData.GetCellUnitObject( dstCell.m_UnitData.m_clsPos ),
									null, -1, UnitData.m_DamageFrame, false
							);
						}
					}
            		m_HitExtFlg = false;
					bDrop = true;
			}
			else
			{
				// The next cell continues in the same direction. Example: from (2,3) to (3,3), the
				// next cell is (3,3) + (1,0) = (4,3).
				dropPos = m_MotionDst.Add( new Pos( m_MotionDst.pX - m_MotionDep.pX, m_MotionDst.pY - m_MotionDep.pY) );// 現在地点から次の地点
				MapData.CellData NextCell = GameMain.m_AdvInf.m_NowMapData.GetCellData( dropPos );
				bool bMove=false;
				// Flight continues only into a cell that exists and has cell number 0. A missing
				// cell or any other cell number stops it here.
				if( NextCell == null  ){//次>>マップ外
					bMove = false;
				}else if( NextCell.m_CellNo == 0 ){// 次>>床
					bMove = true;
				}else{
					bMove = false;
				}
            
				// 射程の更新
				if( bMove && m_Range > 0 ){
                	//次の地点が床なら、現在の地点で次に飛んでくるものをセットアップ
               		dx = ( 50 * m_MotionDst.pX );
                	dy = ( 65 * m_MotionDst.pY *-1 );
					flyingObj = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingObject;		// 指定座標に存在する飛来オブジェクト情報を取得
					// Snaps the image exactly onto the destination cell. This absorbs the part of
					// the step the per-frame movement did not cover, and keeps the next leg's
					// m_InitPos calculation exact.
					flyingObj.transform.localPosition = new Vector3( m_InitPosX + dx, m_InitPosY + dy );			//指定された座標イメージの位置を調整する

					// 移動アイテム設定
					MotionSet(m_MotionDiv, dstCell.m_FlyingObject, dropPos, UnitData.m_FlyingFrame, m_Range);	//次の座標に老けて発射

					// Returns before the reset below, so the newly set leg stays active.
					return true;	 //アニメチェンジ
				}

				//届かなかった場合は落下
				dstCell.m_FlyingObject.transform.SetSiblingIndex( GameMain.m_GameDispObject.GetComponent<GameDisp>().GetItemMaxNum());	//アイテム画像をよこす

				//空きマスを探す
				dropPos = CheckItemSet(m_MotionDst);

				// CheckItemSet searches the landing cell and its eight neighbours for floor that
				// holds no item.
				if(dropPos != null )
				{
					// The flying data becomes the cell's item and the image becomes its item
					// image; the flying slots are then cleared.
					GameMain.m_AdvInf.m_NowMapData.GetCellData(dropPos).m_Item = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingData;
					GameMain.m_AdvInf.m_NowMapData.GetCellData(dropPos).m_ItemObject = GameMain.m_AdvInf.m_NowMapData.GetCellData( m_MotionDst ).m_FlyingObject;
					GameMain.m_AdvInf.m_NowMapData.GetCellData(dropPos).m_Item.m_Pos = dropPos;
						
					//移動終了後のアイテムを所定の位置へ移動させる
					GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingData = null;
					GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingObject = null;

            		dx = ( 50 * dropPos.pX );
            		dy = ( 65 * dropPos.pY *-1 );
					flyingObj = GameMain.m_AdvInf.m_NowMapData.GetCellData(dropPos).m_ItemObject;		// 指定座標に存在する飛来オブジェクト情報を取得;
					flyingObj.transform.localPosition = new Vector3( m_InitPosX + dx, m_InitPosY + dy );			//指定された座標イメージの位置を調整する
				}else{
					// When no free cell is found the item is discarded: bDrop removes it from the
					// item list and destroys its image below.
					bDrop = true;
                    GameMain.SetMessageLog( ((ItemData)dstCell.m_FlyingData.m_Value).GetName() + "は床に落ちて消滅した" );
				}

            	// 移動アイテム初期化
            	m_MotionDep = null;
            	m_MotionDst = null;
            	m_MotionNum = 0;
            	m_MotionFrame = 0;
            	m_MotionDiv = 0;
            }
            // The item is found by reference in m_ItemArray. This only succeeds for items that
            // CreateFlyingObject added there.
            if(bDrop)
            {
            for(int i=0;i<GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count;i++)
                {
                    if(dstCell.m_FlyingData == GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i])
                    {
                        GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt(i);
                        dstCell.m_FlyingData = null;
                        Object.Destroy(dstCell.m_FlyingObject);
                        dstCell.m_FlyingObject = null;
						break;
                    }
                }
            }
		    // 移動アイテム初期化
		    m_MotionDep = null;
		    m_MotionDst = null;
		    m_MotionNum = 0;
		    m_MotionFrame = 0;
		    m_MotionDiv = 0;
		    // Clearing the shared trigger marks the end of the flight for GameDisp.
		    GameDisp.m_FlyingObject = null;

		}
		// False on the final frame, even though that frame did the landing work.
		return bAnime;
	}
	/// <summary>
	/// Mirrors MoveItem for skill projectiles. Nothing is added to the item list or dropped; the
	/// image is destroyed when the flight ends.
	/// </summary>
	public bool MoveSkill()
	{
        float offsetX, offsetY;         // アイテム位置補間オフセット
		float dx = 0.0f;
		float dy = 0.0f;
        bool bAnime = false;                         // アイテムアニメーションフラグ
        GameObject flyingObj;
		MapData.CellData dstCell;
		Pos dropPos;

		if (m_MotionFrame > 1)
		{
            // 投げアイテムを軌道に乗せて移動
            offsetX = m_MotionDst.pX - m_MotionDep.pX;
            offsetY = m_MotionDst.pY - m_MotionDep.pY;
            if (offsetX != 0) dx = offsetX * 50.0f / m_MotionNum;					// 横移動
            if (offsetY != 0) dy = offsetY * 65.0f / m_MotionNum * (-1.0f);	// 縦移動(上下逆)
            flyingObj = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingObject;
            flyingObj.transform.localPosition = new Vector3( flyingObj.transform.localPosition.x + dx, flyingObj.transform.localPosition.y + dy);

            m_MotionFrame--;
			bAnime = true;
		}
		else if (m_MotionDep != null)
		{
			//  移動アイテムのモーション終了
			m_Range--;

            dstCell = GameMain.m_AdvInf.m_NowMapData.m_MapData[ m_MotionDst.pY ][ m_MotionDst.pX ];     // アイテムが移動した先のマップ情報を取得
   
			// On a hit the skill's hit-timing effect runs, with the launching unit as caster and
			// the unit on the cell as target.
			if(m_HitExtFlg)
			{
		  		//命中アニメーション終了時
				if(dstCell.m_UnitData != null)
				{
					((SkillData)m_Value).ExecuteSkill(SkillData.C_TMG_FLYNG_HIT, m_clsUnit, dstCell.m_UnitData);//スキル効果演算
				}
            	m_HitExtFlg = false;
			}
			else
			{
			// 魔法着弾判定
		  dropPos = m_MotionDst.Add( new Pos( m_MotionDst.pX - m_MotionDep.pX, m_MotionDst.pY - m_MotionDep.pY) );// 現在地点から次の地点
		  MapData.CellData NextCell = GameMain.m_AdvInf.m_NowMapData.GetCellData( dropPos );
		  bool bMove=false;
		  if( NextCell == null  ){//次>>マップ外
			bMove = false;
		  }else if( NextCell.m_CellNo == 0 ){// 次>>床
			bMove = true;
		  }else{
			bMove = false;
		  }
            
		  // 射程の更新
		  if( bMove && m_Range > 0 ){
				//次の地点が床なら、現在の地点で次に飛んでくるものをセットアップ
				dx = ( 50 * m_MotionDst.pX );
				dy = ( 65 * m_MotionDst.pY *-1 );
				flyingObj = GameMain.m_AdvInf.m_NowMapData.GetCellData(m_MotionDst).m_FlyingObject;		// 指定座標に存在する飛来オブジェクト情報を取得;
				flyingObj.transform.localPosition = new Vector3( m_InitPosX + dx, m_InitPosY + dy );			//指定された座標イメージの位置を調整する
				// 移動アイテム設定
				MotionSet(m_MotionDiv, dstCell.m_FlyingObject, dropPos, UnitData.m_FlyingFrame, m_Range);	//次の座標に老けて発射
				return true;	 //アニメチェンジ
			}

			// When the flight ends without a hit, a caster holding the double-damage buff has that
			// buff's timing executed.
			if(m_clsUnit.CheckBuff(BuffData.C_DIV_DOUBLE_DAMAGE))
			{
				//反撃チャージ処理
				m_clsUnit.ExecuteBuff(BuffData.C_TMG_DOUBLE_DAMAGE);
			}
			}
			//マップから消す
	   	    Object.Destroy( dstCell.m_FlyingObject );

		    // 移動アイテム初期化
		    m_MotionDep = null;
		    // Resets the motion so the later Motion calls return false.
		    m_MotionDst = null;
		    m_MotionNum = 0;
		    m_MotionFrame = 0;
		    m_MotionDiv = 0;
		    GameDisp.m_FlyingObject = null;
		}
		return bAnime;
	}

	//投げアイテムを使用する時、どこに設置するかを決める(落下)
	public static Pos CheckItemSet(Pos pDst)
	{
		// The centre cell is not null-checked, so pDst must lie on the map. The centre returns a
		// fresh Pos, while the neighbours return the Pos made by Add.
		MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pDst);	//中央
		if(cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return new Pos(pDst.pX,pDst.pY);
		}
		// Search order is centre, up, left, right, down, then the diagonals up-left, up-right,
		// down-left, down-right. Example: if the centre holds an item and the cell above is not
		// floor, a free left cell wins.
		Pos pTemp = pDst.Add(0,-1);		//上
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(-1,0);		//左
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(1,0);		//右
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(0,1);		//下
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(-1,-1);		//左上	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(1,-1);		//右上	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(-1,1);		//左下	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(1,1);		//右下	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_Item == null)
		{
			return pTemp;
		}
		// Null means none of the nine cells is free floor.
		return null;
 
	}
//投げアイテムを使用する時、どこに設置するかを決める(敵)
	public static Pos CheckUnitSet(Pos pDst)
	{
		// Same search order as CheckItemSet, but a cell counts as free when no unit stands on it,
		// whatever items it holds.
		MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pDst);	//中央
		if(cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return new Pos(pDst.pX,pDst.pY);
		}
		Pos pTemp = pDst.Add(0,-1);		//上
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(-1,0);		//左
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(1,0);		//右
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(0,1);		//下
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(-1,-1);		//左上	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(1,-1);		//右上	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(-1,1);		//左下	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		pTemp = pDst.Add(1,1);		//右下	
		cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pTemp);
		if(cell != null && cell.m_CellNo == 0 && cell.m_UnitData == null)
		{
			return pTemp;
		}
		return null;
	}
	/// <summary>
	/// Spawns a projectile on the launcher's cell and starts its first leg toward the cell the unit
	/// faces, with range 10. The projectile becomes the shared motion trigger.
	/// </summary>
	public static void CreateFlyingObject( int nDiv, Pos clsPos, object obj, UnitData clsUnit, Sprite spr, Color color, int nAddNum = 0 )
	{
		MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(clsPos);
    	DungeonObject tmp = new DungeonObject();
		tmp.m_Value = obj;

		//投げアイテムの基本設定
		tmp.m_Pos = clsPos.Clone();
        // The image is loaded from the Resources prefab Prefab/FlyingChip.
        cell.m_FlyingObject = (GameObject)Object.Instantiate(Resources.Load("Prefab/FlyingChip"));	//アイテム画像を作る
        cell.m_FlyingObject.GetComponent<Image>().sprite = spr;														//アイテム写真を読み込む
        RectTransform rectTransform = cell.m_FlyingObject.GetComponent<RectTransform>();
        // Offsets the prefab's own local position by 50 px per column and down 65 px per row.
        // Because SetParent below passes false, this local position is kept under the dungeon
        // display.
        rectTransform.localPosition = new Vector3( rectTransform.localPosition.x + (50 * clsPos.pX), rectTransform.localPosition.y - (65 * clsPos.pY));//指定された座標イメージの位置を調整する
        // Parented to the dungeon display object.
        cell.m_FlyingObject.transform.SetParent( GameMain.m_GameDispObject.transform, false );						//ダンジョンに配置する
        cell.m_FlyingData = tmp;
        cell.m_FlyingData.m_ObjectDiv = nDiv;
		cell.m_FlyingData.m_clsUnit = clsUnit;
        // Placed at the sibling index given by GetObjectMaxNum. If the item lands, MoveItem
        // changes it to GetItemMaxNum.
        cell.m_FlyingObject.transform.SetSiblingIndex( GameMain.m_GameDispObject.GetComponent<GameDisp>().GetObjectMaxNum());
		cell.m_FlyingObject.GetComponent<Image>().color = color;	//色設定
   		// Only items are put in the map's item list. MoveItem's drop cleanup searches that list.
   		if(nDiv == C_OBJ_DIV_ITEM)GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Add( tmp );//アイテムリスト更新

		//いっぱい投げる
		if(nAddNum > 0)
		{
			// Each extra copy becomes a child of the main image, so it follows the flight, and is
			// jittered up to about 25 px in each direction.
			for(int i=0;i<nAddNum;i++)
			{
				GameObject tmpobj = Object.Instantiate( cell.m_FlyingObject );
				tmpobj.transform.SetParent( cell.m_FlyingObject.transform, false );
				rectTransform = tmpobj.GetComponent<RectTransform>();
				rectTransform.localPosition = new Vector2( GameMain.rnd.Next( -25, 25 ), GameMain.rnd.Next( -25, 25 ) );
			}
		}

		//飛ばす
		Pos pForward =  clsUnit.GetForwordPos().GetToDistance(clsUnit.m_clsPos);//現在地点から向いた方向の位置を取得
		// Items fly without rotation. Other kinds are rotated so the image points along the
		// launcher's facing; only the signs of pForward matter.
		if(nDiv == C_OBJ_DIV_ITEM)//アイテムは真っ直ぐ飛ぶ
		{
			tmp.MotionSet(C_MTN_ITEM_MOVE, cell.m_FlyingObject, clsUnit.GetForwordPos(), UnitData.m_FlyingFrame, 10 );
		}else{
			//敵は魔法を飛ばす
			if(pForward.pX < 0){
				// Facing left rotates -90 degrees, right +90, up 180; facing down keeps the
				// prefab's orientation.
				cell.m_FlyingObject.transform.Rotate(new Vector3(0, 0, -90));
			}
			else if(pForward.pX > 0){
				cell.m_FlyingObject.transform.Rotate(new Vector3(0, 0, 90));
			}
			else if(pForward.pY < 0){
				cell.m_FlyingObject.transform.Rotate(new Vector3(0, 0, 180));
			}
			// Non-item projectiles use the skill motion, so MoveSkill handles their arrival.
			tmp.MotionSet(C_MTN_SKILL_MOVE, cell.m_FlyingObject, clsUnit.GetForwordPos(), UnitData.m_FlyingFrame, 10 );
		}
		
		// Set last, after the first leg is ready.
		GameDisp.m_FlyingObject = tmp;//アイテムモーショントライガー立てる
	}
	//床に直にアイテムを出す
    public static bool CreateItemObject(Pos clsPos,ItemData clsItem)
    {
        //アイテムデータ作成
        DungeonObject tmp = new DungeonObject();
        // Places an item directly on the floor at clsPos or the nearest free cell. It returns
        // false and creates nothing when CheckItemSet finds no room.
        tmp.m_Value = clsItem;
        //敵の周りにアイテムを置けるかチェック
        Pos pDst = CheckItemSet(clsPos);
        if(pDst != null)
        {
			//アイテムチェックポインタを入れる
			tmp.m_Pos = pDst;

            //オブジェクトを作って配置するぞ
            MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(pDst);		//アイテム生成地点の地形情報を取得
            // The cell's item data and image are stored together, and the item is added to the
            // item list so other code can find it.
            cell.m_Item = tmp;																//地形情報にアイテム情報を格納
            cell.m_ItemObject
                = GameMain.m_GameDispObject.GetComponent<GameDisp>().CreateObjectChip(tmp.m_Pos, ItemData.m_arrIcon[((ItemData)tmp.m_Value).m_nImageIndex]);	//イメージ作成
            cell.m_Item.m_Pos = pDst;																	//ドロップしたアイテムの座標をアイテムに登録

            GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Add( tmp );//アイテムリスト更新

            // Raised to the item layer's sibling index, the same layer MoveItem uses for landed
            // items.
            cell.m_ItemObject.transform.SetSiblingIndex( GameMain.m_GameDispObject.GetComponent<GameDisp>().GetItemMaxNum() );
        }
        else
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Plays frames from a sprite sheet, then destroys its GameObject. m_AnimeAdd may be negative to
/// play backward; m_AnimeNum bounds the number of frames.
/// </summary>
public class EffectObject : MonoBehaviour
{
	private int m_AnimeCount;
	public int m_AnimeNum;
	public int m_AnimeAdd;
	public int m_ImageIndex;
	public int m_ImageStart;
	private int m_FrameCount;

	private Sprite[] arrSprite;

	/// <summary>
	/// The counters reset on Start, so values set before Start only come from the public fields.
	/// </summary>
	void Start () {
		m_AnimeCount = 0;
		m_FrameCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The check runs before drawing, so m_AnimeNum 0 shows nothing. Example: start 4, add -1,
		// num 3 shows sprites 4, 3 and 2, and the fourth Update destroys the object.
		if(m_FrameCount >= m_AnimeNum)
		{
			Destroy( this.gameObject );
			return;
		}

		if( null == arrSprite )
		{
			// The sheet is loaded lazily on the first drawn frame. The index is padded to two
			// digits, so 7 loads Effect_07.
			arrSprite = Resources.LoadAll<Sprite>( "image/Effect/Effect_" + m_ImageIndex.ToString("00") );
		}

		gameObject.GetComponent<Image>().sprite = arrSprite[ m_ImageStart + m_AnimeCount ];	//エフェクト画像を設定する

		// The frame count grows by the absolute step, so reverse playback also ends. With a step
		// of 0 the count never grows and the object is never destroyed.
		m_AnimeCount += m_AnimeAdd;
		m_FrameCount += Mathf.Abs(m_AnimeAdd);
	}
}
