using UnityEngine;

/// <summary>
/// Picks a prefab type per opponent from the car stats LeagueData stored in PlayerPrefs.
/// </summary>
public class OpoCarsTable
{
	//Number of opo cars.
	//Must be same as number of opo car objects in OpoCarsManager class.
	public const int numberOfOpponents = 3;
	public int[] opoCars;
	
	public OpoCarsTable()
	{
		opoCars = new int[numberOfOpponents];
	}
	
	//Choose random cars for race.
	//Static car for each level.
	public void RandomCars()
	{
		GameObject menu=GameObject.Find("menu");
		LeagueData leagueData = menu.GetComponent<LeagueData>();
		int isPlayerInLeague = 0;
		// Walks players minus the human; once the human is passed, the index shifts by one so the
		// human's entry is skipped.
		for(int i=0;i<leagueData.NumberOfPlayers-1;i++)
		{
			if(leagueData.standings[i].name.CompareTo(leagueData.humanPlayerName)==0)
			{
				isPlayerInLeague = 1;
			}
			string playerCarName = "OpoCarinRaceCar"+leagueData.standings[i+isPlayerInLeague].name;
			int rand = PlayerPrefs.GetInt(playerCarName);
			opoCars[i] = rand;
			// Clamped to 3 because only four car prefabs, types 0..3, exist.
			if(opoCars[i]>3) opoCars[i] = 3;
		}
	
	}
	
}
