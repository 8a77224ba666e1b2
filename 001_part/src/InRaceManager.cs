/*
 * Runs one race scene. OnGUI draws the quit-confirmation, finish, results and driving screens,
 * chosen by ensureQuit, playerFinished and showResults in that order of priority. Update turns
 * touches into Gas and Brake messages for the car's AddTorque component and advances
 * raceTimeDelta. The finish trigger records each car once through GeneralManager.onCarFinished,
 * which stores the time in LeagueData. When every car has a time, or the player gives up,
 * calculateUnfinishedTimes estimates the missing times and raceOver hands the race to
 * GeneralManager.onRaceOver once, then switches OnGUI to the results.
 */
using UnityEngine;
using System.Collections;

public class InRaceManager : MonoBehaviour {

	/// <summary>
	/// Set once by raceOver. After that the finish trigger is ignored, and Back leaves the scene
	/// instead of asking first.
	/// </summary>
	private bool isRaceOver = false;
	private float raceTime;
	public string raceTimeText;
	/// <summary>
	/// Race clock in scaled seconds. Update advances it only while the game is not paused, and it
	/// is the time stored for each finishing car.
	/// </summary>
	private float raceTimeDelta;
	private bool isPaused = false;
	private float savedTimeScale;
	private bool showResults = false;
	/// <summary>
	/// True while the quit confirmation is shown. OnGUI then draws only that dialog.
	/// </summary>
	private bool ensureQuit = false;
	/// <summary>
	/// Set when the human's car finishes before the others. OnGUI then shows only the Count times
	/// button.
	/// </summary>
	private bool playerFinished = false;
	
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;

	/// <summary>
	/// Set from the screen size in Start. All GUI rectangles are expressed in percent of the screen.
	/// </summary>
	float GuiScaleX;
	float GuiScaleY;
	
	LeagueData leaugeData;
	GeneralManager generalManager;
	bool showGas=true;

	GameObject car;
	Component addTorqueScript;

	float penaltyTime;

	/// <summary>
	/// Holds the full object names (inRaceCar plus the player name) of cars that have a recorded
	/// time. It stops repeat triggers and tells calculateUnfinishedTimes which players still lack a
	/// time.
	/// </summary>
	ArrayList finishedCarsArray = new ArrayList();
	Rect buttonBrakeRec;
	Rect buttonGasRec;
	Rect buttonResetRec;
	Rect buttonBackRec;
	Rect buttonPauseRec;
	Rect buttonPlayerFinishedRec;

	bool gasOnUpdate;
	bool brakeOnUpdate;

	// Use this for initialization
	void Start () {
		GuiScaleX = Screen.width / 100f;
		GuiScaleY = Screen.height / 100f;
		brakeOnUpdate = false;
		gasOnUpdate = false;
		playerFinished = false;
		finishedCarsArray.Clear();
		penaltyTime = 0;


		isPaused = false;
		raceTimeDelta = 0;
		isRaceOver = false;

		showResults = false;

		// If no object named menu exists, the GetComponent call below throws
		// NullReferenceException.
		GameObject menu = GameObject.Find("menu");
		leaugeData = menu.GetComponent<LeagueData>();

		generalManager = menu.GetComponent<GeneralManager>();

		myStyle = generalManager.myStyle;
		myTextStyle = generalManager.myTextStyle;


		MenuCreator menuScript = menu.GetComponent<MenuCreator>();
		
		Debug.Log("Melvelin log: Log menu"+ menu);
		Debug.Log("Melvelin log: Log menuCreator "+ menuScript);

		showGas = true;

		// The scene's car takes the player's "inRaceCar" name, under which OnGUI looks it up.
		GameObject.Find("PlayerCarPrefab").name = "inRaceCar"+leaugeData.humanPlayerName;

		ensureQuit = false;

		// GUI rects measure y from the top. On a 1920x1080 screen GuiScaleX is 19.2 and GuiScaleY
		// is 10.8, so the brake button spans x 57.6–441.6 and y 810–1069.2, the lower-left corner.
		buttonBrakeRec = new Rect(3*GuiScaleX, 75*GuiScaleY, 20*GuiScaleX, 24*GuiScaleY);
		buttonGasRec = new Rect(77*GuiScaleX, 75*GuiScaleY, 20*GuiScaleX, 24*GuiScaleY);
		buttonResetRec = new Rect(3*GuiScaleX, 24*GuiScaleY, 14*GuiScaleX, 14*GuiScaleY);
		buttonBackRec = new Rect(85*GuiScaleX, 5*GuiScaleY, 12*GuiScaleX, 14*GuiScaleY);
		buttonPauseRec = new Rect(3*GuiScaleX, 5*GuiScaleY, 14*GuiScaleX, 14*GuiScaleY);
		buttonPlayerFinishedRec = new Rect(45*GuiScaleX, 45*GuiScaleY, 30*GuiScaleX, 12*GuiScaleY);
	}

	void OnGUI() 
	{
		
		
		if(!ensureQuit)
		{
			// Before the finish, Back freezes time, pauses the car and opens the confirmation
			// dialog. After the finish, Back leaves for the VelnefenTest2 scene.
			if(GUI.Button(buttonBackRec, "Back", myStyle)){
				if(!isRaceOver){
					isPaused = true;
					// The current timeScale is kept so that resuming restores it rather than
					// forcing 1; while Pause has time stopped, the scale Pause kept stays.
					if(Time.timeScale != 0){ savedTimeScale = Time.timeScale; }
					Time.timeScale = 0;
					if(addTorqueScript != null){ addTorqueScript.SendMessage("pause"); }
					ensureQuit = true;
					// Returning here skips the rest of this OnGUI pass, so the dialog is first
					// drawn on the next pass.
					return;
				}
				else{
					Application.LoadLevel("VelnefenTest2");
					GameObject menu = GameObject.Find("menu");
					// InGameGUI is looked up by its type name and told through SendMessage that
					// the race has ended.
					Component inGameGUI = menu.GetComponent("InGameGUI");
					inGameGUI.SendMessage("raceOver");
					raceOver();

					// Disabling the component stops its Update and OnGUI calls.
					this.enabled = false;
					if(generalManager){
						// Cleared so the league-over message does not appear again on a later
						// results screen.
						generalManager.showLeagueOver = false;
					}
				}
			}
		}
		else
		{
			GUI.Box( new Rect( 38*GuiScaleX, 38*GuiScaleY, 35*GuiScaleX, 30*GuiScaleY), string.Empty);
			GUI.Label(new Rect(40*GuiScaleX, 40*GuiScaleY, 40*GuiScaleX, 15*GuiScaleY), "Race not over, are You sure?", myTextStyle);
			if(GUI.Button(new Rect(41*GuiScaleX, 57*GuiScaleY, 10*GuiScaleX, 10*GuiScaleY),"YES", myStyle)){
			
				// Gives every car without a time an estimated one, then ends the race through
				// raceOver.
				calculateUnfinishedTimes();
				Application.LoadLevel("VelnefenTest2");
				GameObject menu = GameObject.Find("menu");
				Component inGameGUI = menu.GetComponent("InGameGUI");
				inGameGUI.SendMessage("raceOver");
				if(!isRaceOver){
					this.raceTimeDelta = 3000;
				}
				raceOver();
				
				ensureQuit = false;
				isPaused = false;
				// Time.timeScale is global, so it would otherwise stay at 0 in the next scene.
				Time.timeScale = savedTimeScale;
				this.enabled = false;
			}
			if(GUI.Button(new Rect(55*GuiScaleX, 57*GuiScaleY, 10*GuiScaleX, 10*GuiScaleY),"NO", myStyle))
			{
				// NO closes the dialog and undoes the pause that Back applied.
				ensureQuit = false;
				isPaused = false;
				Time.timeScale = savedTimeScale;
				if(addTorqueScript != null){ addTorqueScript.SendMessage("resume"); }
			}
			return;
		}

		// The human has finished but some opponents have not. Count times ends the race at once,
		// with estimated times for the remaining cars.
		if(playerFinished){
			if(GUI.Button(buttonPlayerFinishedRec, "Count times", myStyle)){
				calculateUnfinishedTimes();
			}
			return;
		}

		if(showResults){
			// Draws one row per finished car, 5% of the screen height apart starting at 50%, so
			// row 2 sits at 60%. updateStandings has sorted raceResults by time, so the fixed
			// money column lines up with its 500/300/100/0 cash per place.
			for(int i=0; i<finishedCarsArray.Count; i++){
				float rowY = (50+i*5)*GuiScaleY;
				GUI.Label(new Rect(40*GuiScaleX, rowY, 20*GuiScaleX, 20*GuiScaleY), leaugeData.raceResults[i].name, myTextStyle);
				GUI.Label(new Rect(60*GuiScaleX, rowY, 9*GuiScaleX, 20*GuiScaleY), string.Format("{0:0.00}",leaugeData.raceResults[i].time), myTextStyle);
			}
			GUI.Label(new Rect(72*GuiScaleX, 50*GuiScaleY, 10*GuiScaleX, 20*GuiScaleY), " 500 $", myTextStyle);
			GUI.Label(new Rect(72*GuiScaleX, 55*GuiScaleY, 10*GuiScaleX, 20*GuiScaleY), " 300 $", myTextStyle);
			GUI.Label(new Rect(72*GuiScaleX, 60*GuiScaleY, 10*GuiScaleX, 20*GuiScaleY), " 100 $", myTextStyle);
			GUI.Label(new Rect(72*GuiScaleX, 65*GuiScaleY, 10*GuiScaleX, 20*GuiScaleY), " 0 $", myTextStyle);

			if(generalManager && generalManager.showLeagueOver){
				GUI.Label(new Rect(5*GuiScaleX, 46*GuiScaleY, 45*GuiScaleX, 20*GuiScaleY), "You finished league on position: " + generalManager.leaugePos, myTextStyle);

				// Repeats the prize table of GeneralManager.onLeagueOver, so the bonus shown
				// matches what was added: 1000 for first, 500 for second and 0 otherwise.
				int prizeAmount = 0;

				if (generalManager.leaugePos == 1)
				{
					prizeAmount = 1000;
				}
				if (generalManager.leaugePos == 2)
				{
					prizeAmount = 500;
				}
				if (generalManager.leaugePos == 3)
				{
					prizeAmount = 0;
				}
				GUI.Label(new Rect(5*GuiScaleX, 58*GuiScaleY, 30*GuiScaleX, 20*GuiScaleY), "Bonus: "+prizeAmount+" $", myTextStyle);
			}
			return;
		}
		// These buttons are only drawn. Gas and brake come from the touch zones read in
		// checkGasBrake, not from the buttons' return values.
		if(GUI.RepeatButton(buttonBrakeRec, "Brake", myStyle))
		{
		}
		if(GUI.RepeatButton(buttonGasRec, "Gas", myStyle))
		{
			
		}
		
		// && evaluates the button call first, so the button is drawn even before the car has been
		// found.
		if(GUI.Button(buttonResetRec, "Reset Car", myStyle) && car != null)
		{
			// Once the rotation is reset, the local-space Translate calls act along world axes.
			// The car is raised 10 units and moved so that x becomes 94.5 (from x 80 it moves
			// 14.5), and then its motion is stopped.
			car.transform.rotation = Quaternion.identity;
			car.transform.Translate(new Vector3(0,10,0));
			
			car.transform.Translate(94.5f - car.transform.position.x, 0, 0);
			
			car.rigidbody.velocity = new Vector3(0, 0, 0);
			car.rigidbody.angularVelocity = new Vector3(0, 0, 0);
		}
		
		
		// The car is looked up by its renamed name on each pass through this point until it is
		// found. Its AddTorque component, if it has one, is then told raceStarted.
		if(car==null){
			GameObject menu = GameObject.Find("menu");
			LeagueData leagueData = menu.GetComponent<LeagueData>();
			
			car = GameObject.Find("inRaceCar"+leagueData.humanPlayerName);
			if(car!=null){
				addTorqueScript = car.GetComponent("AddTorque");
				
			}
			if(addTorqueScript){
				addTorqueScript.SendMessage("raceStarted");
			}
		}
		
		// Shows the pause-aware clock, not raceTimeText.
		GUILayout.Label("TIME:"+(raceTimeDelta+penaltyTime).ToString(), myTextStyle);

		if(!isPaused)
		{



			if(GUI.Button(buttonPauseRec, "Pause", myStyle))
			{
				isPaused = true;
				// Saving timeScale before setting it to zero lets Resume restore any custom scale.
				savedTimeScale = Time.timeScale;
				Time.timeScale = 0;
				if(addTorqueScript != null){ addTorqueScript.SendMessage("pause"); }
			}
		} else {

			if(GUI.Button(new Rect(3*GuiScaleX, 5*GuiScaleY, 20*GuiScaleX, 30*GuiScaleY), "Resume button", myStyle))
			{
				isPaused = false;
				
				Time.timeScale = savedTimeScale;
				if(addTorqueScript != null){ addTorqueScript.SendMessage("resume"); }
			}
		}
		
	}
	void Update () {
		
		// Returning here freezes raceTimeDelta and sends no control messages while the game is
		// paused.
		if(isPaused){ return; }

		checkGasBrake();
		raceTimeDelta += Time.deltaTime;
		raceTime = Time.timeSinceLevelLoad + penaltyTime;
		raceTimeText = raceTime.ToString();
		
		
		if(gasOnUpdate)
		{
			if(addTorqueScript != null){ addTorqueScript.SendMessage("Gas"); }
			// Engine sound starts on gas if it is not already playing. Nothing here stops it.
			if(car != null && !car.audio.isPlaying)
			{
				car.audio.Play();
			}
		}
		else
		{
			// GasStop and BrakeStop are sent on every frame without that input, not only at the
			// moment it is released.
			if(addTorqueScript != null){ addTorqueScript.SendMessage("GasStop"); }
		}
		
		if(brakeOnUpdate)
		{
			if(addTorqueScript != null){ addTorqueScript.SendMessage("Brake"); }
		}
		else
		{
			if(addTorqueScript != null){ addTorqueScript.SendMessage("BrakeStop"); }
		}
	}

	private void checkGasBrake(){
			// Both flags start false each frame, so lifting a finger releases the control on the
			// next Update.
			gasOnUpdate = false;
			brakeOnUpdate = false;
			// Touch y runs from the bottom of the screen, so the bottom 30% matches the drawn
			// buttons: brake on the left 30%, gas on the right 30%. A flag set by one touch stays
			// set, so gas and brake can be held together.
			foreach (Touch t in Input.touches) {
				Debug.Log("I'm here0");
			// Began, Moved and Stationary touches count. On a screen 1080 pixels high, the zones
			// reach up to y 324.
			if(t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended){
						if(t.position.y >0 && t.position.y<30*GuiScaleY  && t.position.x>70*GuiScaleX && t.position.x <100*GuiScaleX) {
								gasOnUpdate = true;
						}
						if(t.position.y >0  && t.position.y<30*GuiScaleY  && t.position.x>0 && t.position.x <30*GuiScaleX) {
								brakeOnUpdate = true;
						}
				}
			}
	}

	void raceOver()
	{

		// The car is told on every call, even when the race was already over.
		if(addTorqueScript != null){ addTorqueScript.SendMessage("raceOver"); }

		// This guard makes GeneralManager.onRaceOver, which advances CurrentRace, run only once
		// per race.
		if(isRaceOver){ return; }

		isRaceOver = true;

		GameObject menu = GameObject.Find("menu");
		GeneralManager generalManager = menu.GetComponent<GeneralManager>();

		generalManager.onRaceOver(raceTimeDelta+penaltyTime);

		showResults = true;
		
		ensureQuit = false;
	}
	
	/// <summary>
	/// Only objects whose names start with inRaceCar count, and each one counts only once.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(isRaceOver){
			return;
		}
		
		
		if(other.name.StartsWith("inRaceCar")){
			if(finishedCarsArray.Contains(other.gameObject.name)) {
				return;
			}
		} else {
			return;
		}
		GameObject menu = GameObject.Find("menu");
		GeneralManager generalManager = menu.GetComponent<GeneralManager>();

		// Substring(9) strips the 9-character inRaceCar prefix, so inRaceCarHelen is stored as
		// Helen with the current raceTimeDelta.
		generalManager.onCarFinished(other.gameObject.name.Substring(9), raceTimeDelta);
		finishedCarsArray.Add(other.gameObject.name);

		LeagueData leagueData = menu.GetComponent<LeagueData>();
		if(other.gameObject.name.CompareTo("inRaceCar"+leaugeData.humanPlayerName) == 0){
			playerFinished = true;
		}



		// Once every player has a time, playerFinished is cleared. OnGUI checks playerFinished
		// before showResults and would otherwise hide the results.
		if(finishedCarsArray.Count >= leagueData.NumberOfPlayers){
			playerFinished = false;
			raceOver();
		}
	}




	public string getRaceTime(){
		return raceTimeText;
	}

	public void calculateUnfinishedTimes(){
		// Clearing this first lets OnGUI reach the results once raceOver sets showResults.
		playerFinished = false;
		GameObject menu = GameObject.Find("menu");
		LeagueData leagueData = menu.GetComponent<LeagueData>();
		GeneralManager generalManager = menu.GetComponent<GeneralManager>();
		
		for(int i=0; i<leagueData.NumberOfPlayers; i++){
			if(!finishedCarsArray.Contains("inRaceCar"+leagueData.standings[i].name)){
				// An unfinished human gets 100000 seconds, which sorts behind any real time.
				if(leagueData.standings[i].name.CompareTo(leagueData.humanPlayerName) == 0){
					generalManager.onCarFinished(leagueData.standings[i].name, 100000);
					finishedCarsArray.Add("inRaceCar"+leagueData.standings[i].name);
				} else{
					GameObject carObject = GameObject.Find("inRaceCar"+leagueData.standings[i].name);
					
					Debug.Log("Melvelin log: Log carObject name = inRaceCar" + leagueData.standings[i].name);
					Debug.Log("Melvelin log: Log carObject "+ carObject);

					// An opponent's time is raceTimeDelta plus a tenth of its z position: at 50 s
					// with z 200, the time is 70. If GameObject.Find returns null, reading the
					// position throws.
					generalManager.onCarFinished(leagueData.standings[i].name, raceTimeDelta + carObject.transform.position.z/10);
					finishedCarsArray.Add("inRaceCar"+leagueData.standings[i].name);

				}
				
			}
		}
		
		raceOver();
		
	}


}
