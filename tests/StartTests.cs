/*
 * Starts the game through Play in a fresh temp save folder and checks what a player sees: the
 * scene after tapping the title, the typed name surviving a restart, and the bottom tabs switching
 * menus.
 */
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

		// Restart keeps SaveDir but resets every script static, so the name below can only come
		// back from the saved player.dat.
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal("gamemain", Engine.LoadedScene);
		Assert.Equal("勇者", GameMain.m_PlayerData.m_PlayerUnit.m_strName);
	}

	[Fact]
	public void AnUnderTabShowsItsMenuAndHidesTheOthers()
	{
		Play.ToTown();
		for (int tab = 4; tab >= 0; tab--)
		{
			Play.Do("click UnderPanel/UnderButton_" + tab + " UnderButton.ButtonSelect", "frames 2");
			Assert.Equal(tab, GameMain.m_dispMode);
			// Exactly one of the five menus, the clicked tab's, is active.
			for (int i = 0; i < 5; i++) Assert.Equal(i == tab, GameMain.m_MenuArray[i].activeInHierarchy);
		}
		Assert.Contains("CharacterMenuButton_001/ButtonName_before: 職業",
			Play.Do("click UnderPanel/UnderButton_1 UnderButton.ButtonSelect", "show MenuBase"));
	}
}
