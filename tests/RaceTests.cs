/*
 * Each test here starts a fresh career for a player named Nina, drives a race through text
 * commands sent to the game, and checks what the Engine class recorded: loaded scenes, scene
 * objects, screen text, and PlayerPrefs. Commands such as "enter FinishLine inRaceCarNina" fire
 * trigger events from one named object into another, while "wait" advances time. The GameTest base
 * class gives every test its own prefs file and fails a test as soon as any command is refused or
 * logs an error.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// The race screen as text, with {0} replaced by the clock reading.
	/// </summary>
	const string Controls = "[Back]\n[Brake]\n[Gas]\n[Reset Car]\nTIME:{0}\n[Pause]";

	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins in the career menu with Nina
	/// and no earlier state.
	/// </summary>
	public RaceTests() { NewCareer("Nina"); }

	/// <summary>
	/// Throws if no element whose text starts with "TIME:" is on screen, since First finds no
	/// match.
	/// </summary>
	static string Clock => Engine.screen.First(e => e.text.StartsWith("TIME:")).text;
	/// <summary>
	/// All four wheel colliders, so that Assert.All checks each wheel.
	/// </summary>
	static WheelCollider[] Wheels(AddTorque t) => new[] { t.wheelColliderLeft, t.wheelColliderRight, t.wheelColliderLeftRear, t.wheelColliderRightRear };

	[Fact]
	public void StartRaceLoadsTheNextRaceWithThreeNamedRivals()
	{
		Do("Start race");
		Assert.Equal(new[] { "VelnefenTest2", "RaceGrass2" }, Engine.Loaded);
		Assert.Equal(string.Format(Controls, "0.02"), game.Screen);
		// The in-race cars must be exactly the rivals plus Nina. Both sides are sorted, so spawn
		// order does not matter.
		Assert.Equal(Rivals.Select(n => "inRaceCar" + n).Append("inRaceCarNina").OrderBy(n => n),
			Engine.Objects.Select(o => o.name).Where(n => n.StartsWith("inRaceCar")).OrderBy(n => n));
		OpoCarsTable table = new OpoCarsTable();
		table.RandomCars();
		// RandomCars on a new table must produce, in Rivals order, the values stored under
		// "OpoCarinRaceCar" plus each rival's name.
		Assert.Equal(Rivals.Select(n => PlayerPrefs.GetInt("OpoCarinRaceCar" + n)), table.opoCars);
	}

	[Fact]
	public void TouchesDriveThePlayersCarAndSteerKeepsItsLane()
	{
		// A touch at x 1200 gives gas and one at x 100 brakes. After a release, the rear wheel
		// keeps a brake torque of 80.
		Do("Start race", "touch 1200 100");
		AddTorque car = Car("Nina").GetComponent<AddTorque>();
		Assert.All(Wheels(car), w => Assert.Equal(104.5f, w.motorTorque));
		Assert.True(car.audio.isPlaying);
		Do("release");
		Assert.All(Wheels(car), w => Assert.Equal(0, w.motorTorque));
		Assert.Equal(80, car.wheelColliderRightRear.brakeTorque);
		Do("touch 100 100");
		Assert.Equal(350, car.wheelColliderLeftRear.brakeTorque);
		Do("release");
		Assert.Equal(0, car.wheelColliderLeft.steerAngle);
		// Once the car is placed and tilted, a one-step wait must set a front steer angle of 18.
		car.transform.position = new Vector3(90, 3, 40);
		car.transform.rotation = new Quaternion(0.3f, 0, 0, 0.95f);
		Do("wait 1");
		Assert.Equal(18f, car.wheelColliderRight.steerAngle, 3);
		Do("Reset Car");
		// Reset moves the car from (90, 3, 40) to (94.5, 13, 40), which is x plus 4.5 and y plus
		// 10, and clears its rotation.
		Assert.Equal((94.5f, 13f, 40f), (car.transform.position.x, car.transform.position.y, car.transform.position.z));
		Assert.Equal(Quaternion.identity, car.transform.rotation);
	}

	[Fact]
	public void RivalsFollowTheirSpeedLimitsAndSlowDownZones()
	{
		League.startLeague(1);
		Do("Start race", "wait 6");
		OpoCarsManager manager = GameObject.Find("OpoCarsManagerHolder").GetComponent<OpoCarsManager>();
		AddTorque rival = manager.opoCar1.GetComponent<AddTorque>();
		// Sets the rival's forward speed, runs the command and six waits, then checks whether the
		// rear brake is on.
		void Drive(float speed, string command, bool brakes)
		{
			rival.rigidbody.velocity = new Vector3(0, 0, speed);
			Do(command, "wait 6");
			Assert.Equal(brakes, rival.wheelColliderLeftRear.brakeTorque > 0);
		}
		Assert.True(rival.wheelColliderLeft.motorTorque > 100);
		// At 40 the rival brakes outside any zone, and at 28 it only brakes inside a SlowDownZone.
		// The zone touching Nina's car or the FinishLine leaves the rival's braking unchanged.
		Drive(40, "wait 1", true);
		Drive(28, "exit SlowDownZone " + rival.name, false);
		Drive(28, "enter SlowDownZone " + rival.name, true);
		Drive(28, "exit SlowDownZone " + rival.name, false);
		Drive(28, "enter SlowDownZone inRaceCarNina", false);
		Drive(28, "enter SlowDownZone FinishLine", false);
		rival.rigidbody.velocity = new Vector3();
		rival.transform.position = new Vector3(150, 3, 0);
		Do("wait 620");
		// Parked at x 150, the rival ends at x 114.5 after 620 waits.
		Assert.Equal(114.5f, rival.transform.position.x);
	}

	[Fact]
	public void PauseStopsTimeAndTheClockUntilResumed()
	{
		Do("Start race", "Pause");
		string clock = Clock;
		Do("wait 10");
		Assert.Equal((0f, clock), (Time.timeScale, Clock));
		Assert.Contains("[Resume button]", game.Screen);
		Do("Resume button");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(clock, Clock);
	}

	[Fact]
	public void FinishCountsEachCarOnceAndPaysThePrize()
	{
		// Nina is entered twice and a SlowDownZone once, yet only Nina and two rivals count. The
		// screen then waits for "Count times" to estimate the last car.
		Do("Start race", "enter FinishLine inRaceCarNina", "enter FinishLine inRaceCarNina", "enter FinishLine SlowDownZone",
			"enter FinishLine inRaceCar" + Rivals[0], "enter FinishLine inRaceCar" + Rivals[1]);
		Assert.Equal("[Back]\n[Count times]", game.Screen);
		Do("Count times");
		Assert.StartsWith("[Back]\n" + string.Join("\n", League.raceResults.Select(r => r.name + "\n" + r.time.ToString("0.00"))), game.Screen);
		Assert.EndsWith("\n 500 $\n 300 $\n 100 $\n 0 $", game.Screen);
		Assert.Equal("Nina", League.raceResults[0].name);
		// Prizes of 500, 300, 100 and 0 go with 5, 3, 2 and 0 points, in finishing order.
		Assert.Equal(new[] { 5, 3, 2, 0 }, League.standings.Select(s => s.points));
		Assert.Equal("Nina", League.standings[0].name);
		Do("Back");
		Assert.Contains("Cash  500   $", game.Screen);
		Do("League table");
		Assert.Contains("Races left : 2", game.Screen);
	}

	[Fact]
	public void LeavingARaceAsksAndCountsThePlayerLast()
	{
		// Whether or not the race is paused, answering NO returns to the race with the time scale
		// at 1.
		Do("Start race", "Back");
		Assert.Equal("Race not over, are You sure?\n[YES]\n[NO]", game.Screen);
		Do("NO");
		Assert.Equal(1f, Time.timeScale);
		Assert.StartsWith("[Back]\n[Brake]", game.Screen);
		Do("Pause", "Back", "NO");
		Assert.Equal(1f, Time.timeScale);
		Do("Pause", "Back", "YES");
		Assert.Equal(1f, Time.timeScale);
		// YES loads VelnefenTest2 again after the race scenes.
		Assert.Equal("RaceGrass2,VelnefenTest2", string.Join(",", Engine.Loaded.Skip(1)));
		Assert.StartsWith("Cash  0   $\nCareer Menu", game.Screen);
		// A quitter is placed last with a time of 100000. The race still counts, so CurrentRace
		// becomes 1.
		Assert.Equal(("Nina", 100000f), (League.raceResults[3].name, League.raceResults[3].time));
		Assert.Equal((1, 0), (League.CurrentRace, League.standings.Single(s => s.name == "Nina").points));
	}

	[Fact]
	public void LeagueEndPromotesTheWinnerAndRelegatesTheLast()
	{
		for (int race = 0; race < 3; race++)
		{
			if (race > 0) Do("Back");
			WinRace("Nina");
		}
		Assert.Contains("You finished league on position: 1", game.Screen);
		Assert.Contains("Bonus: 1000 $", game.Screen);
		Do("Back");
		// Cash of 2500 is three wins at 500 plus the bonus of 1000. The next league then starts
		// with 3 races and every player on zero points.
		Assert.Contains("Cash  2500   $", game.Screen);
		Do("League table");
		Assert.StartsWith("[Back]\nBeginners competion leauge\nRaces left : 3\n", game.Screen);
		Assert.All(League.standings, s => Assert.Equal(0, s.points));
		Do("Back");
		for (int race = 0; race < 3; race++)
		{
			if (race > 0) Do("Back");
			Do("Start race");
			foreach (string rival in Rivals) Do("enter FinishLine inRaceCar" + rival);
			Do("enter FinishLine inRaceCarNina");
		}
		// Losing every race of the new league places Nina fourth with no bonus. This moves her to
		// "Beginner entry leauge" and leaves her cash at 2500.
		Assert.Contains("You finished league on position: 4", game.Screen);
		Assert.Contains("Bonus: 0 $", game.Screen);
		Assert.Equal(("Beginner entry leauge", 2500), (League.leagueName, PlayerPrefs.GetInt("PlayerCash")));
	}

	[Fact]
	public void CamerasFollowThePlayerAndCube1()
	{
		Do("Start race");
		Transform camera = GameObject.Find("Main Camera").transform, car = Car("Nina").transform, cube = GameObject.Find("Cube1").transform;
		Vector3 look = (car.position - camera.position).normalized;
		Assert.Equal((look.x, look.y, look.z), (camera.forward.x, camera.forward.y, camera.forward.z));
		Assert.Equal(car.position, camera.GetComponent<Follow>().exposed);
		// Pressing and releasing Jump switches the camera's Follow target to Cube1. With
		// Horizontal held at 1, the cube gains 5 times FrameTime in x per step.
		Do("axis Jump 1", "axis Jump 0");
		Assert.Same(cube, camera.GetComponent<Follow>().target);
		Do("axis Horizontal 1");
		float x = cube.position.x;
		Do("wait 10");
		Assert.Equal(x + 10 * 5 * Engine.FrameTime, cube.position.x, 4);
	}

	[Fact]
	public void SimulatedResultsKeepThePlayersTimeAndDrawTheTracksRange()
	{
		// Nina's given time of 55 is kept, and every other result is drawn between 66 and 96.
		League.randomizeResults(4, 55f);
		Assert.Equal(55f, League.raceResults.Single(r => r.name == "Nina").time);
		Assert.All(League.raceResults.Where(r => r.name != "Nina"), r => Assert.InRange(r.time, 66f, 96f));
	}
}
