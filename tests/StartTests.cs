using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TapOnTitleLoadsTheLoadingScene()
	{
		Play.Fresh();
		Assert.Equal("title", Engine.LoadedScene);
		Play.Do("tap Title");
		Assert.Equal("loading", Engine.LoadedScene);
	}

	[Fact]
	public void FirstStartAsksTheNameAndTheTownKeepsItAfterARestart()
	{
		Play.ToTown("勇者");
		Assert.Equal("gamemain", Engine.LoadedScene);
		Assert.Equal("勇者", GameMain.m_PlayerData.m_PlayerUnit.m_strName);
		Assert.True(File.Exists(Path.Combine(Play.SaveDir, "player.dat")));

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal("gamemain", Engine.LoadedScene);
		Assert.Equal("勇者", GameMain.m_PlayerData.m_PlayerUnit.m_strName);
	}
}
