/*
 * Holds the current league (its id, player and race counts, CurrentRace, the points standings and
 * the results of the race in progress) and persists it in PlayerPrefs. On the first run, Start
 * builds league 0 and saves it; later runs load the saved league. Both paths end with the
 * standings sorted by points. During a race, resetRaceResults empties the results,
 * enterTimeTableSingle appends each finisher, and updateStandings sorts them, awards points and
 * cash, and re-sorts the standings. getPlayerPos then gives the rank that GeneralManager uses to
 * pick the next league for startLeague. League definitions come from the LeagueConstants component
 * on the same GameObject.
 */
using UnityEngine;

public class LeagueData : MonoBehaviour {

	public string leagueName;
	public int NumberOfPlayers;
	/// <summary>
	/// Start replaces these placeholders through load or startLeague.
	/// </summary>
	public PlayerStandings[] standings = {  new PlayerStandings("Szybki co ma 10", 10),new PlayerStandings("Szybszy co ma 100", 100),new PlayerStandings("Wolny co ma 50", 50),new PlayerStandings("Rysio co ma 76",76),new PlayerStandings("Szybki co ma 10", 10),new PlayerStandings("Szybszy co ma 100", 100),new PlayerStandings("Wolny co ma 50", 50),new PlayerStandings("Rysio co ma 76",76),new PlayerStandings("Wolny co ma 50", 50),new PlayerStandings("Rysio co ma 76",76)};
	public string[] RacesTable;
	public int NumberOfRaces;
	public int CurrentRace;
	public int LeagueId;
	/// <summary>
	/// Replaced by initStandings or resetRaceResults. A time of -1 marks a slot with no result.
	/// </summary>
	public RaceResults[] raceResults = { new RaceResults("Szybszy co ma 100", 100f),new RaceResults("Wolny co ma 50", 50f),new RaceResults("Rysio co ma 76", 76f),new RaceResults("Szybki co ma 10", 10f),new RaceResults("Szybszy co ma 100", 100f),new RaceResults("Wolny co ma 50", 50f),new RaceResults("Rysio co ma 76", 76f),new RaceResults("Wolny co ma 50", 50f),new RaceResults("Rysio co ma 76", 76f),new RaceResults("Rysio co ma 76", 76f)};
	public string[] playerNames;
	public string humanPlayerName;
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means no league has been saved yet.
	/// </summary>
	public int wasSaved;
	public string saveTest;
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Melvelin log: LeagueData script start");
		DontDestroyOnLoad (this);
		//If game was not played before, load newly predefined league.
		wasSaved = PlayerPrefs.GetInt("LeagueSaved");
		Debug.Log ("Melvelin log: Are prefs saved = " + wasSaved);
		if(wasSaved==0) {
			loadPredefLeague(0);
			reset();
			//Set player pref "LeagueSaved" to 1
			PlayerPrefs.SetInt("LeagueSaved",1);
			// "LeagueSaved" should now be 1
			wasSaved = PlayerPrefs.GetInt("LeagueSaved",0);
			save();	
		}
		else
		{
			load();
		}
	
		// Sorts by points, highest first. Array.Sort is unstable, so players with equal points end
		// up in no set order.
		System.Array.Sort(standings, new PlayerStandingsComparer());

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Fills both arrays with placeholders: empty names, points -1 and time -1. RaceResultsComparer
	/// sorts -1 times after real times, and load overwrites the standings right after this call.
	/// </summary>
	public void initStandings(int PlayersNo) {
		raceResults = new RaceResults[PlayersNo];
		for( int i = 0 ; i < PlayersNo ; i++) {
				raceResults[i] = new RaceResults("",-1f);
		}
		standings = new PlayerStandings[PlayersNo];
		for( int i = 0 ; i < PlayersNo ; i++) {
				standings[i] = new PlayerStandings("",-1);
		}
	}
	
	public void save() {
		Debug.Log ("Melvelin log: LeagueData save.");
		PlayerPrefs.SetInt("LeagueId",LeagueId);
		PlayerPrefs.SetString("IsSaved","Yes");
		PlayerPrefs.SetInt("LeagueSaved",1);
		PlayerPrefs.SetInt("PlayersNumber",NumberOfPlayers);	
		for(int i=0 ; i<NumberOfPlayers ; i++)
		{
			// Keys carry the index, so player 2 is stored as PlayerPoints2 and PlayerName2, in
			// current standings order.
			PlayerPrefs.SetInt("PlayerPoints"+i,standings[i].points);
			PlayerPrefs.SetString("PlayerName"+i,standings[i].name);
		}
		
		PlayerPrefs.SetInt("CurrentRaceNumber",CurrentRace);
		PlayerPrefs.SetInt("RacesNumber",NumberOfRaces);
		LeagueConstants leagueConstants = gameObject.GetComponent<LeagueConstants>();
		// Reads the league name from LeagueConstants on this GameObject. That component must be
		// present and must have run Start, or leagues does not exist yet.
		PlayerPrefs.SetString("League name",leagueConstants.leagues[LeagueId].leagueName);
		PlayerPrefs.Save();
	}
	
	
	public void load() {
		LeagueId = PlayerPrefs.GetInt("LeagueId",0);
		LeagueConstants leagueConstants = gameObject.GetComponent<LeagueConstants>();
		leagueName = PlayerPrefs.GetString("League name");
		// A missing PlayersNumber key reads as 0 and leaves every array empty.
		NumberOfPlayers = PlayerPrefs.GetInt("PlayersNumber");
		// save does not write humanPlayerName. It is read from the HumanPlayerName key, as
		// GeneralManager.Start also does.
		humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
		initStandings(NumberOfPlayers);
		playerNames = new string[NumberOfPlayers];
		for(int i=0 ; i<NumberOfPlayers ; i++)
		{	
			standings[i].points = PlayerPrefs.GetInt("PlayerPoints"+i);
			standings[i].name = PlayerPrefs.GetString("PlayerName"+i);
			playerNames[i] = PlayerPrefs.GetString("PlayerName"+i);
		}
		
		CurrentRace = PlayerPrefs.GetInt("CurrentRaceNumber");
		NumberOfRaces = PlayerPrefs.GetInt("RacesNumber");
		Debug.Log ("Melvelin log: Leauge loaded, leagueName = " + leagueName + " NumberOfPlayers = " + NumberOfPlayers + " CurrentRace = " + CurrentRace);
	}
	
	//Read in predefined league.
	private void loadPredefLeague(int givenLeagueId) {
		// Copies only the counts, id and name. The standings are left for startLeague or load to
		// set.
		LeagueConstants leagueConstants = gameObject.GetComponent<LeagueConstants>();
		PredefinedLeague leagueLoaded = leagueConstants.leagues[givenLeagueId];
		
		NumberOfPlayers = leagueLoaded.playersNumber;
		NumberOfRaces = leagueLoaded.racesNumber;
		LeagueId = givenLeagueId;
		leagueName = leagueLoaded.leagueName;
	}

	public void startLeague(int leagueToStart)
	{
		loadPredefLeague(leagueToStart);
		// Puts the human first in playerNames, so the standings built below list the human at
		// index 0 with 0 points.
		randomizePlayerNames(NumberOfPlayers);
	
		standings = new PlayerStandings[NumberOfPlayers];
		for( int i = 0 ; i < NumberOfPlayers ; i++) {
				standings[i] = new PlayerStandings(playerNames[i],0);
		}
	
		CurrentRace = 0;
		save ();
		RandomizeOpoCars();
	}
	
	public void RandomizeOpoCars()
	{
		for(int i=0;i<NumberOfPlayers;i++)
		{
			int rand = 0;
			// Random.Range with floats can return its maximum, and the int cast truncates, so (0f,
			// 1.99f) gives 0 or 1 and (3f, 4.99f) gives 3 or 4. Higher leagues shift the car,
			// torque, brake and suspension values upward.
			if(LeagueId == 0) rand = (int)Random.Range (0f, 1.99f);
			else if(LeagueId == 1) rand = (int)Random.Range (0f, 2.99f);
			else if(LeagueId == 2) rand = (int)Random.Range (1f, 2.99f);
			else if(LeagueId == 3) rand = (int)Random.Range (1f, 3.99f);
			else if(LeagueId == 4) rand = (int)Random.Range (2f, 4.99f);
			else if(LeagueId == 5) rand = (int)Random.Range (3f, 4.99f);
			else if(LeagueId == 6) rand = (int)Random.Range (3f, 4.99f);			
			// Each key joins a setting name with inRaceCar and the player name. These prefs are
			// written for every entry in standings, the human included.
			string keyName = "OpoCarinRaceCar"+standings[i].name;
			PlayerPrefs.SetInt(keyName,rand);
			// The suit value is chosen from 1–5 regardless of league.
			rand = (int)Random.Range(1f,5.99f);
			keyName = "OpoSuitinRaceCar"+standings[i].name;
			PlayerPrefs.SetInt(keyName,rand);
			
			if(LeagueId == 0) rand = (int)Random.Range (0f, 1.99f);
			else if(LeagueId == 1) rand = (int)Random.Range (0f, 2.99f);
			else if(LeagueId == 2) rand = (int)Random.Range (1f, 2.99f);
			else if(LeagueId == 3) rand = (int)Random.Range (1f, 3.99f);
			else if(LeagueId == 4) rand = (int)Random.Range (2f, 4.99f);
			else if(LeagueId == 5) rand = (int)Random.Range (3f, 4.99f);
			else if(LeagueId == 6) rand = (int)Random.Range (3f, 4.99f);	
			keyName = "OpoTorqueinRaceCar"+standings[i].name;
			PlayerPrefs.SetInt(keyName,rand);
			
			if(LeagueId == 0) rand = (int)Random.Range (0f, 1.99f);
			else if(LeagueId == 1) rand = (int)Random.Range (0f, 2.99f);
			else if(LeagueId == 2) rand = (int)Random.Range (1f, 2.99f);
			else if(LeagueId == 3) rand = (int)Random.Range (1f, 3.99f);
			else if(LeagueId == 4) rand = (int)Random.Range (1f, 3.99f);
			else if(LeagueId == 5) rand = (int)Random.Range (2f, 3.99f);
			else if(LeagueId == 6) rand = (int)Random.Range (2f, 3.99f);	
			keyName = "OpoBrakeinRaceCar"+standings[i].name;
			PlayerPrefs.SetInt(keyName,rand);
			
			if(LeagueId == 0) rand = (int)Random.Range (0f, 1.99f);
			else if(LeagueId == 1) rand = (int)Random.Range (0f, 2.99f);
			else if(LeagueId == 2) rand = (int)Random.Range (1f, 2.99f);
			else if(LeagueId == 3) rand = (int)Random.Range (2f, 3.99f);
			else if(LeagueId == 4) rand = (int)Random.Range (2f, 4.99f);
			else if(LeagueId == 5) rand = (int)Random.Range (3f, 4.99f);
			else if(LeagueId == 6) rand = (int)Random.Range (4f, 4.99f);	
			keyName = "OpoSuspinRaceCar"+standings[i].name;
			PlayerPrefs.SetInt(keyName,rand);
			
		}
		
	}
	
	private void zeroRaceResults() {
		for(int i = 0; i<10 ; i++) {
			raceResults[i].time = 100000;
		}
	}
	
	private void zeroPoints() {
		for(int i = 0; i<10 ; i++) {
			standings[i].points = -1;
		}
	}

	
	public string getNextRaceName() {
		// With 3 races, CurrentRace 0, 1 and 2 return race names, and 3 returns null.
		if(CurrentRace+1>NumberOfRaces) return null;	//No more races
		LeagueConstants leagueConstants = gameObject.GetComponent<LeagueConstants>();
		// Race names come from LeagueConstants, not from RacesTable.
		return leagueConstants.leagues[LeagueId].races[CurrentRace];
	}
	
	private void randomizePlayerNames(int playersNo) {
		LeagueConstants leagueConstants = gameObject.GetComponent<LeagueConstants>();
		// Holds the chosen indexes into the first 10 names. A playersNo above 10 could never find
		// enough distinct indexes and would loop forever.
		int[] numberCheckTable = new int[10];
		int scopeLimit = 10;
		int rand = 0;
		humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
		for(int i=0 ; i < playersNo; i++) {
			rand = Random.Range(0,scopeLimit);
			bool wasGeneratedBefore = false;
			for(int j=0 ; j < i ; j++)
				{
					if(numberCheckTable[j] == rand || leagueConstants.playerNames[rand].CompareTo(humanPlayerName)==0) 
					{
						wasGeneratedBefore = true;
						break;
					}
				}
			// A rejected draw undoes this iteration, so the loop retries the same slot.
			if(wasGeneratedBefore) i--;
			else {
				numberCheckTable[i] = rand;
			}

		}
		playerNames = new string[playersNo];
		for(int i=0 ; i<playersNo ; i++)
		{
			playerNames[i] = (leagueConstants.playerNames[numberCheckTable[i]]);
		}
		// Slot 0 is then overwritten with the human's name, so only playersNo - 1 of the drawn
		// names are used.
		playerNames[0] = humanPlayerName;
	}

	
	public void reset() {
		startLeague(0);
	}
	
	public void resetRaceResults() {
		// Creates an array of nulls, which enterTimeTableSingle fills from slot 0 as cars finish.
		raceResults = new RaceResults[NumberOfPlayers];
	}
	
	//Add single player result into race results table.
	public void enterTimeTableSingle(string playerName, float raceTime) {
		if(raceResults == null) raceResults = new RaceResults[NumberOfPlayers];
		// A result goes into the first empty slot. Once all NumberOfPlayers slots are full,
		// further calls store nothing.
		for(int i=0 ; i<NumberOfPlayers ; i++)
		{
			if(raceResults[i] == null) {
				raceResults[i] = new RaceResults(playerName,raceTime);
				break;
			}
		}
	}
	
	
	//Randomize player time results.
	public void randomizeResults(int playersNo, float humanPlayerTime) {
		raceResults = new RaceResults[playersNo];
		for(int i=0 ; i<playersNo ; i++) {
			if(standings[i].name.CompareTo(humanPlayerName)==0) {
				raceResults[i] = new RaceResults(standings[i].name,humanPlayerTime);
			}
			else {
				LeagueConstants leagueConstants = gameObject.GetComponent<LeagueConstants>();
				string raceName = leagueConstants.leagues[LeagueId].races[CurrentRace];
				float randTime = 0f;
				//Randomize time.
				if(raceName.CompareTo("RaceGrass1")==0) 
				{
					// For RaceGrass1 in league 2: 68 − 8, plus an int from 0 to 19 (the maximum is
					// exclusive), plus 0–0.99, gives 60 to 79.99 seconds. A track not listed here
					// gives 0.
					randTime = 68 - LeagueId*4 + Random.Range (0, 20) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceGrass2")==0)
				{
					randTime = 66 - LeagueId*4 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceGrass3")==0)
				{
					randTime = 90 - LeagueId*4 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceGrass4")==0)
				{
					randTime = 128 - LeagueId*4 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceDust1")==0)
				{
					randTime = 75 - LeagueId*4 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceDust2")==0)
				{
					randTime = 66 - LeagueId*4 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceDust3")==0)
				{
					randTime = 60 - LeagueId*3  + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceSnow1")==0)
				{
					randTime = 58 - LeagueId*3 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				else if(raceName.CompareTo("RaceSnow2")==0)
				{
					randTime = 65 - LeagueId*3 + Random.Range (0, 30) + Random.Range (0f, 0.99f);
				}
				
				raceResults[i] = new RaceResults(standings[i].name,randTime);
			}
		}
	}
	
	//Update standings after race.
	public void updateStandings() {
		//Sorting results.
		System.Array.Sort(raceResults, new RaceResultsComparer());
		//Updating points.
		string playerName = raceResults[0].name;	//First place
		int i;
		for( i = 0 ; i<NumberOfPlayers ; i++ ) {
			if(standings[i].name == playerName) {
				// Points go to every standings entry whose name matches: 5 for first, 3 for second
				// and 2 for third. Fourth place gets none.
				standings[i].points+=5;
			}
		}
		playerName = raceResults[1].name;	//Second place
		int j;
		for( j = 0 ; j<NumberOfPlayers ; j++ ) {
			if(standings[j].name == playerName ) {
				standings[j].points+=3;
			}
		}
		playerName = raceResults[2].name;	//Third place
		int k;
		for( k = 0 ; k<NumberOfPlayers ; k++ ) {
			if(standings[k].name == playerName) {
				standings[k].points+=2;
			}
		}
		//Add Cash to Player
		int playerCash = 0;
		// Cash follows the human's place: 500, 300 or 100. raceResults[3] is read when the human
		// is not in the top three, so at least 4 results are needed in that case.
		if(humanPlayerName.CompareTo(raceResults[0].name)==0) 
			playerCash=500;
		else if(humanPlayerName.CompareTo(raceResults[1].name)==0)
			playerCash=300;
		else if(humanPlayerName.CompareTo(raceResults[2].name)==0)
			playerCash=100;
		else if(humanPlayerName.CompareTo(raceResults[3].name)==0)
			playerCash=0;
		int tmp = PlayerPrefs.GetInt("PlayerCash");
		PlayerPrefs.SetInt("PlayerCash",tmp+playerCash);
		//Sort  player standings
		System.Array.Sort(standings, new PlayerStandingsComparer());
	}
	
	//Get position of a given playerName.
	public int getPlayerPos(string playerName)
	{
		// Ranks are 1-based, in the current standings order that updateStandings has sorted by
		// points. A return of 0 means the name was not found.
		for(int i = 0 ; i<NumberOfPlayers ; i++) 
			if(standings[i].name.CompareTo(playerName)==0) return i+1;
		return 0;
	}
}
