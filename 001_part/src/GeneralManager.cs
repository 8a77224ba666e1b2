/*
 * Keeps the league running across scenes. Start copies the saved human name into PlayerManager and
 * LeagueData and marks all three components to survive scene loads. startLeagueRace loads the
 * scene for LeagueData's next race, or ends the league and saves once the races run out.
 * InRaceManager reports each finishing car to onCarFinished and the end of the race to onRaceOver,
 * which scores the race, advances CurrentRace and ends the league after its last race. Ending a
 * league reads the human's rank, starts a league one level up, one level down or at the same
 * level, and adds a prize to PlayerCash.
 */
using UnityEngine;
using System;

public class GeneralManager : MonoBehaviour {

	LeagueData leagueData;
	PlayerManager playerManager;
	InRaceManager inRaceManager;

	public bool showLeagueOver;
	public int leaugePos;

	public GUIStyle myStyle;
	public GUIStyle myTextStyle;

	// Use this for initialization
	void Start () {
		Debug.Log("Melvelin log: General manager start.");
		leagueData = gameObject.GetComponent<LeagueData>();
		playerManager = gameObject.GetComponent<PlayerManager>();

		playerManager.playerName = PlayerPrefs.GetString("HumanPlayerName");
		leagueData.humanPlayerName = playerManager.playerName;

		// DontDestroyOnLoad on a component keeps its GameObject, so these components are still
		// present after Application.LoadLevel switches scenes.
		DontDestroyOnLoad(leagueData);
		DontDestroyOnLoad(playerManager);
		DontDestroyOnLoad(this);
		showLeagueOver = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void startLeagueRace()
	{
		showLeagueOver = false;
		// An empty array lets enterTimeTableSingle fill slots from 0 in the order that cars
		// finish.
		leagueData.resetRaceResults();
		String raceName = leagueData.getNextRaceName();
		if (raceName != null)
		{
		Application.LoadLevel(raceName);
		} else
		{
			//league is finished:)
			onLeagueOver();

			leagueData.save();
		}
	}

	public void onRaceOver(float raceTime)
	{
		int testLoad = PlayerPrefs.GetInt("saveInManger",0);
		Debug.Log("Melvelin log: General manager test load: "+ testLoad);
		PlayerPrefs.SetInt("saveInManger",22);
		testLoad = PlayerPrefs.GetInt("saveInManger",0);
		Debug.Log("Melvelin log: General manager test load: "+ testLoad);
		PlayerPrefs.Save();
		leagueData.updateStandings();
		leagueData.CurrentRace++; //incrementing league to next race
		
		// With NumberOfRaces 3, finishing the third race moves CurrentRace from 2 to 3, and 3 + 1
		// > 3 ends the league. getNextRaceName uses the same test and returns null there.
		if (leagueData.CurrentRace + 1 > leagueData.NumberOfRaces)
		{
			onLeagueOver();
		}
		
		leagueData.save();
	}
	
	public void switchToCareercene()
	{
		Application.LoadLevel("VelnefenTest2");
	}
	
	public void onLeagueOver(){
		// This call must come before the prize is chosen, because it sets leaugePos from the
		// standings before startLeague replaces them.
		promoteDegradate(playerManager.playerName);

		int prizeAmount = 0;

		if (leaugePos == 1)
		{
			prizeAmount = 1000;
		}
		if (leaugePos == 2)
		{
			prizeAmount = 500;
		}
		if (leaugePos == 3)
		{
			prizeAmount = 0;
		}

		var playerCash=PlayerPrefs.GetInt("PlayerCash");
		
		PlayerPrefs.SetInt("PlayerCash", playerCash+ prizeAmount);
	}

	public void promoteDegradate(string playerName){
		playerManager.playerName = PlayerPrefs.GetString("HumanPlayerName");

		int playerPos = leagueData.getPlayerPos(playerManager.playerName);
		showLeagueOver = true;
		leaugePos = playerPos;

		// With 4 players, positions 1 and 2 move up a league (capped at 6) and positions 3 and 4
		// move down (floored at 0). A name that is not found gives position 0 and keeps the same
		// league.
		if (playerPos <= 2 && playerPos >0){
			int maxVal = 6;
			if(leagueData.LeagueId < maxVal){
				leagueData.startLeague(leagueData.LeagueId+1);
			} else {
				leagueData.startLeague(leagueData.LeagueId);
			}
		} else if(playerPos > (leagueData.NumberOfPlayers - 2)) {
				if(leagueData.LeagueId > 0){
			leagueData.startLeague(leagueData.LeagueId -1);
		} else {
			leagueData.startLeague(leagueData.LeagueId);
		}
		} else {
			leagueData.startLeague(leagueData.LeagueId);
		}
	}

	public void onCarFinished(string playerName, float time){

		leagueData.enterTimeTableSingle(playerName, time);
	}

}
