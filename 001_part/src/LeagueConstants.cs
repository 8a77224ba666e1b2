/*
 * Builds the fixed league table and the opponent name pool at Start, and keeps this component
 * across scene loads. LeagueData reads both by LeagueId. leagues has 10 slots, but only slots 0–6
 * are filled and the rest stay null. LeagueData's first-run path in its own Start reads leagues,
 * so this Start must already have run by then.
 */
using UnityEngine;

/// <summary>
/// Describes one league. Each setLeague method sets racesNumber equal to the length of races, and
/// getNextRaceName indexes races by CurrentRace.
/// </summary>
public class PredefinedLeague{
	public int playersNumber;
	public int racesNumber;
	public string[] races;
	public string leagueName;
	public int leagueId;

	private void PredefinedLeagues(){
		races = new string[10];
	}
	
}

public class LeagueConstants : MonoBehaviour {
	
	public PredefinedLeague[] leagues;
	public string[] playerNames;
	
	// Use this for initialization
	void Start () {

		DontDestroyOnLoad(this);

		setPlayerNames();
		// GeneralManager caps promotion at 6 and relegation at 0, so startLeague reaches only the
		// filled slots.
		leagues = new PredefinedLeague[10];
		setLeague0();
		setLeague1();
		setLeague2();
		setLeague3();
		setLeague4();
		setLeague5();
		setLeague6();

	}
	
	// Update is called once per frame
	void Update () {

	}

	private void setLeague0(){
		leagues[0] = new PredefinedLeague();
		leagues[0].leagueName = "Beginner entry leauge";
		leagues[0].playersNumber = 4;
		leagues[0].racesNumber = 3;
		// Each races array lists scene names that are passed to Application.LoadLevel, in the
		// order they are raced.
		leagues[0].races = new string[] {"RaceGrass2", "RaceDust2", "RaceGrass4"};
		
	}

	private void setLeague1(){
		leagues[1] = new PredefinedLeague();
		leagues[1].leagueName = "Beginners competion leauge";
		leagues[1].playersNumber = 4;
		leagues[1].racesNumber = 3;
		leagues[1].races = new string[] {"RaceDust2", "RaceSnow1", "RaceGrass2"};
		
	}
	
	private void setLeague2(){
		leagues[2] = new PredefinedLeague();
		leagues[2].leagueName = "Intermediate leauge";
		leagues[2].playersNumber = 4;
		leagues[2].racesNumber = 4;
		leagues[2].races = new string[] {"RaceGrass3", "RaceDust1", "RaceGrass2", "RaceSnow1"};
		
	}
	
	private void setLeague3(){
		leagues[3] = new PredefinedLeague();
		leagues[3].leagueName = "ATV leauge";
		leagues[3].playersNumber = 4;
		leagues[3].racesNumber = 4;
		leagues[3].races = new string[] {"RaceGrass3", "RaceSnow2", "RaceDust1", "RaceGrass1"};
		
	}
	
	private void setLeague4(){
		leagues[4] = new PredefinedLeague();
		leagues[4].leagueName = "ATV racer leauge";
		leagues[4].playersNumber = 4;
		leagues[4].racesNumber = 4;
		leagues[4].races = new string[] {"RaceGrass2", "RaceSnow1", "RaceDust3", "RaceGrass3"};
		
	}
	
	private void setLeague5(){
		leagues[5] = new PredefinedLeague();
		leagues[5].leagueName = "Pro league";
		leagues[5].playersNumber = 4;
		leagues[5].racesNumber = 5;
		leagues[5].races = new string[] {"RaceSnow2", "RaceGrass4", "RaceDust2", "RaceSnow1", "RaceGrass1"};
		
	}
	
	private void setLeague6(){
		leagues[6] = new PredefinedLeague();
		leagues[6].leagueName = "The Great ATV Champions leauge";
		leagues[6].playersNumber = 4;
		leagues[6].racesNumber = 6;
		// League 6 runs RaceGrass3 twice, at positions 0 and 3.
		leagues[6].races = new string[] {"RaceGrass3", "RaceSnow2", "RaceDust3", "RaceGrass3", "RaceSnow1", "RaceDust1"};
		
	}

	/// <summary>
	/// LeagueData.randomizePlayerNames draws opponents only from indexes 0–9 of this list.
	/// </summary>
	private void setPlayerNames(){
		playerNames = new string[] 	{	"Tomy", //0
			"Helen", //1
			"Frank", //2
			"Speedy", //3
			"Clark", //4
			"Oskar", //5
			"Miley", //6
			"Bob", //7
			"Gorgeous Sam", //8
			"Henig", //9
			"Karl", //10
			"Oyvind", //11
			"Lucas", //12
			"Jakub", //13
			"Mark", //14
			"Hard Tim", //15
			"Nina", //16
			"Crazy Nel", //17
			"Madman", //18
			"Cruel lady", //19
			"Odrey", //20
			"G-boy", //21
			"Ann", //22
			"Kate",//23
			"Garry",//24
			"Major Major",//25
			"Alie in the wheat",//26
			"Ice",//27
			"Garry",//28
			"Sweety Kitty"};//29
	}
}
