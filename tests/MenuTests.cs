/*
 * Checks the Screen2 menu scene. Each test starts the scene fresh with the given saved
 * preferences, drives it with scripted commands, and then asserts on active objects, stored
 * preferences and Global.lvl.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A level counts as locked only when its button's Text child is disabled and its Lock object
	/// is active.
	/// </summary>
	static bool Locked(int level) => !Game.Find("Level" + level).transform.FindChild("Text").GetComponent<Text>().enabled && Game.Active("Lock" + level);

	[Fact]
	public void MenuStartShowsAnAdHidesTheLevelListAndLocksLevelsPastLevelEnded()
	{
		Game.Fresh("Screen2", ("LevelEnded", 1));
		Assert.Equal(1, Game.Ads);
		Assert.False(Game.Active("LevelMenu"));
		Assert.False(Locked(2));
		// With LevelEnded at 1, level 2 stays open and level 3 is locked.
		Assert.True(Locked(3));
	}

	[Fact]
	public void ParamLevelOpensTheLevelListOnceAndIsReset()
	{
		Game.Fresh("Screen2", ("param_level", 1));
		Assert.True(Game.Active("LevelMenu"));
		Assert.False(Game.Active("MainMenu"));
		// The stored value reads back as 0 after start, so the list opens from it only once.
		Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
	}

	[Fact]
	public void ChoosingAnOpenLevelSavesItShowsLoadingSetsNightForEvenIdsAndLoadsLevel1()
	{
		Game.Fresh("Screen2", ("LevelEnded", 1), ("Score", 70));
		Game.Run("send Menu LoadLevel 2");
		Assert.True(Game.Get<Text>("Loading").enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelCurrent"));
		Assert.Equal(70, PlayerPrefs.GetInt("Score"));
		// Global.lvl is already 1 before any frame runs; the Timer only exists after the next
		// frame.
		Assert.Equal(1, Global.lvl);
		Game.Run("frames 1");
		Assert.NotNull(Object.FindObjectOfType<Timer>());
	}

	/// <summary>
	/// Id 3 is locked, so nothing loads and lvl keeps 5. Id 15 loads but leaves lvl at 5. Id 1 is
	/// open and loads with lvl 0.
	/// </summary>
	[Theory]
	[InlineData(3, false, 5)]
	[InlineData(15, true, 5)]
	[InlineData(1, true, 0)]
	public void LockedIdsDoNothingId15AlwaysLoadsAndOddIdsAreDay(int id, bool loads, int lvl)
	{
		Game.Fresh("Screen2", ("LevelEnded", 1));
		Global.lvl = 5;
		Game.Run("send Menu LoadLevel " + id, "frames 1");
		Assert.Equal(loads, Object.FindObjectOfType<Control>() != null);
		Assert.Equal(lvl, Global.lvl);
		// LevelCurrent holds the id only when the level loaded, and reads 0 otherwise.
		Assert.Equal(loads ? id : 0, PlayerPrefs.GetInt("LevelCurrent"));
	}
}
