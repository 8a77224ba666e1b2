/*
 * Draws the career menu through Unity's immediate-mode GUI, choosing one of three screens on every
 * OnGUI pass. It shows a reset confirmation while wantToReset is 1, a name entry while the
 * HumanPlayerNameSet pref is not 1, and otherwise the career menu or, while inGarrage is nonzero,
 * a lone Done button. Screen changes happen by enabling and disabling sibling components on the
 * object named "menu". Awake finds that object and Start reads its styles from it, so Awake must
 * run first.
 */
using UnityEngine;

[System.Serializable]
public class CareerMenu : MonoBehaviour {
		public GameObject menu;
		public string playerName = "Enter name";
		public int playerNameSet;
		public int inGarrage;
		public int wantToReset;
		private float GuiScaleX;
		private float GuiScaleY;
		public GUIStyle myStyle;
		public GUIStyle myTextStyle;
		
		
		public virtual void  Awake (){
			menu = GameObject.Find("menu");
			// One unit is 1% of the screen at Awake time; at 1280x720 the Start race button sits
			// at 512,144 and is 256 by 108.
			GuiScaleX = (Screen.width / 100f);
			GuiScaleY = (Screen.height / 100f);
			playerName = PlayerPrefs.GetString("HumanPlayerName");
			inGarrage = 0;
		}
		
		public virtual void  Start (){
			myStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myStyle;
			myTextStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myTextStyle;
		}
		
		
		public virtual void  OnGUI (){
			
			if(wantToReset == 1){
				if (GUI.Button(new Rect (25*GuiScaleX, 50*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "Reset career", myStyle))
			    {							
					// Clearing the name-set flag brings back the name entry screen on the next
					// pass, while cash, league and garage parts return to their start.
					PlayerPrefs.SetInt("HumanPlayerNameSet", 0);
					PlayerPrefs.SetInt("PlayerCash", 0);
					(menu.GetComponent("LeagueData") as LeagueData).reset();
					(menu.GetComponent("GarrageManager") as GarrageManager).resetParts();
					
					wantToReset = 0;
					
			    }
				if (GUI.Button(new Rect (60*GuiScaleX, 50*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "Back", myStyle))
			    {							
					
					wantToReset = 0;
					
			    }			
			}
			else{
				// Read from PlayerPrefs on each pass, so the pref, not this field, decides which
				// screen shows.
				playerNameSet = PlayerPrefs.GetInt("HumanPlayerNameSet");
				if(playerNameSet != 1){
					GUI.Label (new Rect (60,100,200,20), "Player name", myTextStyle);
					// Writes the name to PlayerPrefs on every pass while typing, so it is stored
					// before OK is pressed. Input is capped at 25 characters, and these controls
					// use fixed pixels, not screen units.
					playerName = GUI.TextField (new Rect (60,130,200,20), playerName, 25);
					PlayerPrefs.SetString("HumanPlayerName",playerName );
					
					if (GUI.Button(new Rect (130, 260, 100, 50), "OK", myStyle))
				    {							
						playerNameSet = 1;
						PlayerPrefs.SetInt("HumanPlayerNameSet", 1);
						PlayerPrefs.SetInt("PlayerCash", 0);
						(menu.GetComponent("LeagueData") as LeagueData).reset();
				    }
				}
				else{
					
					GUI.Label (new Rect (82*GuiScaleX,12*GuiScaleY,20*GuiScaleX,20*GuiScaleY), "Cash  "+PlayerPrefs.GetInt("PlayerCash")+"   $", myTextStyle);
						
					if(inGarrage != 0){
						// Done closes the garage on both sides: this menu's flag and
						// GarrageManager's.
						if (GUI.Button(new Rect (5*GuiScaleX, 5*GuiScaleY, 20*GuiScaleX, 25*GuiScaleY), "Done", myStyle))
					    {							
							inGarrage = 0;
							(menu.GetComponent("GarrageManager") as GarrageManager).inGarrage = false;
					    }
						
					}
					else{
						GUI.Box(new Rect(15*GuiScaleX, 10*GuiScaleY, 70*GuiScaleX, 75*GuiScaleY),""); // box around CAREER MENU
						
						GUI.Label (new Rect (45*GuiScaleX,15*GuiScaleY,70*GuiScaleX,75*GuiScaleY), "Career Menu",myTextStyle);
						
						// Hands control to the in-game GUI and turns this menu off before
						// GeneralManager starts the league race.
						if (GUI.Button(new Rect (40*GuiScaleX, 20*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "Start race", myStyle))
					    {							
							(menu.GetComponent("InGameGUI") as InGameGUI).enabled = true;
							(menu.GetComponent("MainMenu") as MainMenu).enabled = false;
							(menu.GetComponent("CareerMenu") as CareerMenu).enabled = false;
					        (menu.GetComponent("GeneralManager") as GeneralManager).startLeagueRace();
					    }
					
						if (GUI.Button(new Rect (25*GuiScaleX, 40*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "Garage", myStyle))
					    {							
							inGarrage = 1;	
							(menu.GetComponent("GarrageManager") as GarrageManager).enter();							
					    }	
											
						if (GUI.Button(new Rect (25*GuiScaleX, 60*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "League table", myStyle))
					    {							
							(menu.GetComponent("InGameGUI") as InGameGUI).enabled = false;
							(menu.GetComponent("MainMenu") as MainMenu).enabled = false;
							(menu.GetComponent("CareerMenu") as CareerMenu).enabled = false;
							(menu.GetComponent("LeagueTable") as LeagueTable).enabled = true;
						}		
								
						if (GUI.Button(new Rect (55*GuiScaleX, 40*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "Reset Career", myStyle))
					    {							
							
							wantToReset = 1;							
					    }			
						if (GUI.Button(new Rect (55*GuiScaleX, 60*GuiScaleY, 20*GuiScaleX, 15*GuiScaleY), "Main Menu", myStyle))
					    {							
							(menu.GetComponent("InGameGUI") as InGameGUI).enabled = false;
							(menu.GetComponent("MainMenu") as MainMenu).enabled = true;
							(menu.GetComponent("CareerMenu") as CareerMenu).enabled = false;
					    }	
					}
				}
			}
		}
}
