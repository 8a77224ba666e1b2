/*
 * Plain records for a league standing and a race result, plus the two comparers that Array.Sort
 * uses to order them: standings by points, highest first, and results by time, fastest first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



	
public class PlayerStandings{
	public string name;
	public int points;
	
	public PlayerStandings(string aName, int aPoints){
		name = aName;
		points = aPoints;
	}
}

public class RaceResults{
	public string name;
	public float time;
	
	public RaceResults(string aName, float aTime){
		name = aName;
		time = aTime;
	}
}


// Custom comparer for the PlayerStandings class 
public class PlayerStandingsComparer : IComparer
{
	public PlayerStandingsComparer(){
	}

	// Custom comparer for the PlayerStandings class 
	public int Compare(object x, object y){
		PlayerStandings playerStandingsX = (PlayerStandings) x;
		PlayerStandings playerStandingsY = (PlayerStandings) y;
			
			if(playerStandingsX.points > playerStandingsY.points)
			return -1; 
			if(playerStandingsX.points < playerStandingsY.points)
			return 1; 
			else return 0;
	}
} 





//comparer for raceResults
public class RaceResultsComparer : IComparer
{
	public RaceResultsComparer(){

	}
	
	// Custom comparer for the RaceResults class 
	public int Compare(object x, object y){
		RaceResults raceResultsX = (RaceResults) x;
		RaceResults raceResultsY = (RaceResults) y;

		// A time of -1 means no result and sorts after any real time, so {52.3, -1, 48.1} orders
		// as 48.1, 52.3, -1. Two -1 times compare equal.
		if(raceResultsX.time != -1 && (raceResultsX.time < raceResultsY.time || raceResultsY.time == -1)){
			return -1; 
		}
		if(raceResultsY.time != -1 && (
			raceResultsX.time > raceResultsY.time || raceResultsX.time == -1)){
			return 1; 
		}
		return 0;
	}
}
