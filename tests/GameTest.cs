using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, on a PlayerPrefs file of the test's own.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	protected Game game;

	protected GameTest() { game = new Game(prefsFile); }

	public void Dispose() => File.Delete(prefsFile);

	/// <summary>Runs the commands; each must be taken without a word from the host or an error from the game.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.Null(game.Do(command));
			Assert.Equal(0, Engine.errors);
		}
	}

	protected static GameObject Menu => GameObject.Find("menu");
	protected static LeagueData League => Menu.GetComponent<LeagueData>();
	protected static string[] Rivals => League.standings.Select(s => s.name).Where(n => n != League.humanPlayerName).ToArray();
	protected static GameObject Car(string player) => GameObject.Find("inRaceCar" + player);

	protected void NewCareer(string name) => Do("Career", "type " + name, "OK");

	/// <summary>The player crosses the line first and the rest is estimated.</summary>
	protected void WinRace(string name) => Do("Start race", "enter FinishLine inRaceCar" + name, "Count times");
}
