/*
 * Finds the menu object in Awake; raceOver then hides this GUI, MainMenu and LeagueTable and
 * enables CareerMenu, returning to the career screen.
 */
using UnityEngine;

[System.Serializable]
public class InGameGUI : MonoBehaviour {

	public GameObject menu;
	
	public virtual void  Awake (){
		menu = GameObject.Find("menu");
	}
	
	public virtual void  raceOver (){

		(menu.GetComponent("InGameGUI") as InGameGUI).enabled = false;
		(menu.GetComponent("MainMenu") as MainMenu).enabled = false;
		(menu.GetComponent("CareerMenu") as CareerMenu).enabled = true;
		(menu.GetComponent("LeagueTable") as LeagueTable).enabled = false;

	}
	
	
	public virtual void  OnGUI (){
	}

}
