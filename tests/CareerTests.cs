/*
 * Drives the game as a player would, through typed commands and button clicks, and checks the
 * printed screen text, the League statics and the saved PlayerPrefs after each step. Most tests
 * start a career with NewCareer and then set PlayerPrefs or League directly to reach a state, such
 * as cash, a part level or a league, without playing races. Screens are compared as whole strings,
 * so any change to a label's wording, spacing or order breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CareerTests : GameTest
{
	const string MainMenu = "Main Menu\n[Career]\n[About]\n[How to play]\n[Quit]";
	/// <summary>
	/// The spaces around the number and before the dollar sign belong to the drawn cash label, and
	/// string.Format puts the cash in at {0}.
	/// </summary>
	const string CareerMenu = "Cash  {0}   $\nCareer Menu\n[Start race]\n[Garage]\n[League table]\n[Reset Career]\n[Main Menu]";

	[Fact]
	public void StartShowsTheMainMenuOnOneMenuObject()
	{
		Assert.Equal(MainMenu, game.Screen);
		// A second MenuCreator added to a live scene must still leave only one object named menu
		// after a frame.
		new GameObject().AddComponent<MenuCreator>();
		Do("wait 1");
		Assert.Single(Engine.Objects, o => o.name == "menu");
	}

	[Fact]
	public void MainMenuShowsAboutAndTipsAndQuits()
	{
		Do("About");
		Assert.EndsWith("Have fun!\n[Done]", game.Screen);
		Do("Done", "How to play");
		Assert.StartsWith("# Tips\nTo start game enter Career mode. There are seven leagues", game.Screen);
		Assert.EndsWith("Have Fun!\n[Done]", game.Screen);
		Do("Done");
		Assert.Equal(MainMenu, game.Screen);
		Do("Quit");
		Assert.True(game.Over);
	}

	[Fact]
	public void NewCareerStartsTheFirstLeagueWithThePlayer()
	{
		Do("Career");
		Assert.Equal("Player name\n<>\n[OK]", game.Screen);
		Do("type Alexander the Great of Macedonia");
		// The text field keeps 25 characters, so the name is cut after "Ma". The league standings
		// and the prefs file both store this shortened name.
		Assert.Contains("<Alexander the Great of Ma>", game.Screen);
		Do("OK");
		Assert.Equal(string.Format(CareerMenu, 0), game.Screen);
		Assert.Equal((0, "Beginner entry leauge", 4), (League.LeagueId, League.leagueName, League.standings.Length));
		Assert.Single(League.standings, s => s.name == "Alexander the Great of Ma");
		Assert.Contains("\"HumanPlayerName\":\"Alexander the Great of Ma\"", File.ReadAllText(prefsFile));
	}

	[Fact]
	public async Task NewCareerNeverDrawsThePlayersNameForARival()
	{
		// Before the draw checked the drawn name, the name Tomy hung the game.
		await Task.Run(() => NewCareer("Tomy")).WaitAsync(TimeSpan.FromSeconds(20));
		Assert.Single(League.standings, s => s.name == "Tomy");
		// The rivals' names are drawn at random, so the test repeats the reset many times to give
		// a clash with the player's name a chance to occur.
		for (int i = 0; i < 30; i++)
		{
			Do("Reset Career", "Reset career", "type Helen", "OK");
			Assert.Single(League.standings, s => s.name == "Helen");
		}
	}

	[Fact]
	public void CareerMenuGoesBackAndResetsOnlyWhenConfirmed()
	{
		NewCareer("Nina");
		// These values are set directly so the test can check that Back keeps them and that a
		// confirmed reset clears them.
		PlayerPrefs.SetInt("PlayerCash", 1500);
		PlayerPrefs.SetInt("PlayerSetEngine", 2);
		League.startLeague(3);
		Do("Main Menu");
		Assert.Equal(MainMenu, game.Screen);
		Do("Career", "Reset Career");
		Assert.Equal("[Reset career]\n[Back]", game.Screen);
		Do("Back");
		Assert.Equal(string.Format(CareerMenu, 1500), game.Screen);
		Assert.Equal(3, League.LeagueId);
		Do("Reset Career", "Reset career");
		// After the reset, cash, league and engine level are all 0, but the name field still shows
		// the old name.
		Assert.Equal("Player name\n<Nina>\n[OK]", game.Screen);
		Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("PlayerCash"), League.LeagueId, PlayerPrefs.GetInt("PlayerSetEngine")));
	}

	[Fact]
	public void LeagueTableListsTheDrivers()
	{
		NewCareer("Nina");
		League.standings[2].points = 7;
		Do("League table");
		// The table lists the standings in array order, each name followed by its points on the
		// next line.
		string table = "[Back]\nBeginner entry leauge\nRaces left : 3\n" + string.Join("\n", League.standings.Select(s => s.name + "\n" + s.points));
		Assert.Equal(table, game.Screen);
		Assert.Contains("\n7", table);
		Do("Back");
		Assert.Equal(string.Format(CareerMenu, 0), game.Screen);
	}

	[Fact]
	public void GarageSellsPartsTheCashCoversAndTheRaceCarUsesThem()
	{
		NewCareer("Nina");
		PlayerPrefs.SetInt("PlayerCash", 700);
		Do("Garage");
		Assert.Equal("Cash  700   $\n[Done]\nEngine level 0\n500 $\n[Buy Engine]\nBrakes level 0\n500 $\n[Buy Brakes]\n"
			+ "Suspension level 0\n500 $\n[Buy Suspension]\nBody level 0\n500 $\n[Buy Body]", game.Screen);
		// With 700 cash, Suspension level 1 costs 500 * 1 = 500, which leaves 200 cash. The next
		// level then costs 500 * 2 = 1000.
		Do("Buy Suspension");
		Assert.Contains("Cash  200   $", game.Screen);
		Assert.Contains("Suspension level 1\n1000 $", game.Screen);
		// Both buys are refused because 200 covers neither the 1000 for Suspension nor the 500 for
		// Engine, so cash and levels stay as they were.
		Do("Buy Suspension", "Buy Engine");
		Assert.Equal((200, 1, 0), (PlayerPrefs.GetInt("PlayerCash"), PlayerPrefs.GetInt("PlayerSetSuspension"), PlayerPrefs.GetInt("PlayerSetEngine")));
		Do("Done");
		Assert.Equal(string.Format(CareerMenu, 200), game.Screen);
		// Level 3 is set directly because the cash could never buy it.
		PlayerPrefs.SetInt("PlayerSetEngine", 3);
		Do("Start race", "touch 1200 100");
		Assert.Equal(0.43f, Car("Nina").GetComponent<AddTorque>().wheelColliderLeftRear.suspensionDistance);
		// Engine level 3 lies between levels 2 (1.05) and 4 (1.12).
		Assert.InRange(Car("Nina").GetComponent<AddTorque>().wheelColliderLeft.motorTorque, 110 * 1.05f, 110 * 1.12f);
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart()
	{
		NewCareer("Nina");
		WinRace("Nina");
		Do("Back");
		PlayerPrefs.SetInt("PlayerCash", 1200);
		// Buying Suspension for 500 leaves 1200 - 500 = 700, and that is the cash the restarted
		// game must show.
		Do("Garage", "Buy Suspension", "Done");
		string standings = string.Join(",", League.standings.Select(s => s.name + s.points));
		// The new Game reopens the same prefs file, so everything it shows comes from what was
		// saved there.
		game = new Game(prefsFile);
		Do("Career");
		Assert.Equal(string.Format(CareerMenu, 700), game.Screen);
		Assert.Equal(("Nina", 0, 1, 3), (League.humanPlayerName, League.LeagueId, League.CurrentRace, League.NumberOfRaces));
		Assert.Equal(standings, string.Join(",", League.standings.Select(s => s.name + s.points)));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSetSuspension"));
	}

	[Fact]
	public void PlayerProfileIsSavedAndLoaded()
	{
		PlayerManager profile = Menu.GetComponent<PlayerManager>();
		profile.setName("Kate");
		profile.cash = 300;
		profile.totalEarnings = 900;
		profile.save();
		// zeroData restores the defaults: name "Player" and both amounts 0. load then has to bring
		// back the saved values.
		profile.zeroData();
		Assert.Equal(("Player", 0, 0), (profile.playerName, profile.cash, profile.totalEarnings));
		profile.load();
		Assert.Equal(("Kate", 300, 900), (profile.playerName, profile.cash, profile.totalEarnings));
	}
}
