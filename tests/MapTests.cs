/*
 * Generates floors from 30 fixed random seeds and checks that the player's start cell and the one
 * stairs trap each lie on a room cell.
 */
using System;
using System.Collections;
using Xunit;

public class MapTests
{
	[Fact]
	public void AGeneratedFloorStartsInARoomAndHasOneStairsOnARoomCell()
	{
		// The trap master holds a single entry with id 0, so the one trap with that id on each map
		// is taken as the stairs.
		GameMain.m_TrapMaster = new ArrayList { new TrapData(new[] { "0", "階段", "0" }) };
		DungeonData.FloorInf floor = new DungeonData.FloorInf();
		floor.m_RoomNum = 4;
		floor.m_MapWidth = 30;
		floor.m_MapHeight = 24;
		for (int seed = 0; seed < 30; seed++)
		{
			GameMain.rnd = new Random(seed);
			MapData map = new MapData();
			map.MapCreate(1, floor, new ArrayList(), 1);
			Assert.Equal(MapData.C_CELL_ROOM, map.m_MapData[map.m_InitPos.pY][map.m_InitPos.pX].m_CellNo);
			DungeonObject stairs = Assert.Single(map.m_TrapArray.ToArray(), o => ((TrapData)((DungeonObject)o).m_Value).m_TrapId == 0) as DungeonObject;
			Assert.Equal(MapData.C_CELL_ROOM, map.m_MapData[stairs.m_Pos.pY][stairs.m_Pos.pX].m_CellNo);
		}
	}
}
