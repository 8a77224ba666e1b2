using UnityEngine;
using System.Collections;

/// <summary>
/// Drives up to three opponents, updating one car per frame in turn against a randomized speed
/// limit.
/// </summary>
public class OpoGasManager
{
	private int interval;
	private ArrayList opoCarsArray = new ArrayList();	//Array containing opo cars.
	private float[] opoCarsSpeedArray = new float[4];	//Array containing speed times for opo cars.
	//Array containing gas levels 0-off -1(brakeOn), speedUp
	private int[] opoCarsGasArray = new int[4];		
	//Arrays containing arbitrary speed limits that will be randomized in reset() method.
	private float[] opoSlowDownRandomizedArray = new float [4];	
	//Opo speed values populated in Start().
	//These values corresponds to league id (0-6).
	private float leagueIdFastSpeed = 1f;
	private float leagueIdSlowSpeed = 1f;
	
	//Method updating gas for a given cars.
	//Every few frames one car gets gas realted commands.
	//Method gets the gas value and team with gas to get opponent object.

	private void updateOpoCarGas(GameObject opoCarObject, int gas, int carId)
	{	
			Component addTorqueObject = opoCarObject.GetComponent("AddTorque");
			float speed;
			float randomSpeedLimit;
			// The limit comes from slowDown/speedUp or the start draw; above it the car brakes,
			// below it the car accelerates.
			Vector3 velocityVector3 = ((GameObject)opoCarsArray[carId]).transform.rigidbody.velocity;
			speed = Mathf.Abs(velocityVector3.magnitude);
			randomSpeedLimit = opoSlowDownRandomizedArray[carId]; 

			if(speed>randomSpeedLimit)
			{
				addTorqueObject.SendMessage("GasStop");
				addTorqueObject.SendMessage("Brake");
			}
			else if(speed<randomSpeedLimit)
			{
				// Upright means yaw and roll within 3 degrees of 0; x between 20 and 320 means
				// strongly pitched, so the limit drops to 1/1.3, and any other tilt to a third.
				if((opoCarObject.transform.rotation.eulerAngles.y>357f || 
					opoCarObject.transform.rotation.eulerAngles.y<3f) &&
					(opoCarObject.transform.rotation.eulerAngles.z>357f || 
					opoCarObject.transform.rotation.eulerAngles.z<3f))
				{
					if(opoCarObject.transform.rotation.eulerAngles.x<=320f && opoCarObject.transform.rotation.eulerAngles.x>=20f)
					{
						if(speed>randomSpeedLimit/1.3f)
						{
							addTorqueObject.SendMessage("GasStop");
							addTorqueObject.SendMessage("Brake");
						}
						else
						{
							addTorqueObject.SendMessage("BrakeStop");
							addTorqueObject.SendMessage("Gas");
						}					
					}
					else
					{
						addTorqueObject.SendMessage("BrakeStop");
						addTorqueObject.SendMessage("Gas");
					}
				}
				else
				{
					if(speed>randomSpeedLimit/3f)
					{
						addTorqueObject.SendMessage("GasStop");
						addTorqueObject.SendMessage("Brake");
					}
					else
					{
						addTorqueObject.SendMessage("BrakeStop");
						addTorqueObject.SendMessage("Gas");
					}					
				}
			}
	}
	
	//Method slowing down a car with a given name.
	public void slowDown(string name) {
		for(int i=0 ; i<OpoCarsTable.numberOfOpponents ; i++) {
			if(((GameObject)opoCarsArray[i]).name.CompareTo(name)==0) {
				opoCarsGasArray[i] = -1;
				// Slow limit, e.g. 95/2.7*0.9 is about 31.7 in league 2; speedUp divides by 2.3
				// for a higher limit.
				opoSlowDownRandomizedArray[i] = (Random.Range(90,100)/2.7f)*leagueIdSlowSpeed;
				return;
			}
		}
	}
	
	//Method speeding up a car with a given name.
	public void speedUp(string name)
	{
		for(int i=0 ; i<OpoCarsTable.numberOfOpponents ; i++) {
			if(((GameObject)opoCarsArray[i]).name.CompareTo(name)==0) {
				opoCarsGasArray[i] = -1;
				opoSlowDownRandomizedArray[i] = (Random.Range(90,100)/2.3f)*leagueIdFastSpeed;
				return;
			}
		}
	}
	
	//Method resetting opo gas arrays.
	public void reset()
	{
		// Only the car list is cleared; limits and timers keep old values until Start or the next
		// speed change.
		opoCarsArray.Clear();
	}
	
	//Speed randomization at the beggining of the race
	public void randomizeStartSpeed()
	{
		for(int i = 0 ; i < 4 ; i++) {
			// Start limit is 30..39.5 times the league factor, e.g. 35*0.45 = 15.75 in league 0.
			opoSlowDownRandomizedArray[i] = (Random.Range(60,80)/2f)*leagueIdFastSpeed;
		}
	}

	//Method checking if i-th car is reseting(on its roof).
	//If it is for a certain amount of time car needs to be moved up in position.
	private bool checkReset(int i)
	{
		// A car moving under 3 forward for more than 4 accumulated seconds is put back on track;
		// it counts only frames on which this car is updated.
		if(((GameObject)opoCarsArray[i]).rigidbody.velocity.z<3f)
		{
			opoCarsSpeedArray[i]=opoCarsSpeedArray[i]+Time.deltaTime;
			if(opoCarsSpeedArray[i]>4)
			{
				resetCar((GameObject)opoCarsArray[i],i);
				opoCarsSpeedArray[i]=0f;
			}
		}
		else
		{
			opoCarsSpeedArray[i]=0f;
		}
		return false;		
	}
	
	//Car reseting method. Needs to be refitted with better car track detection.
	private void resetCar(GameObject car,int trackId) {
		car.transform.rotation = Quaternion.identity;
		Vector3 newTrackVector = new Vector3(0f,10f,0f);
		car.transform.Translate(newTrackVector);
		// Lifted 10, moved back to its lane x and 10 back in z, with motion zeroed so it restarts
		// from rest.
		car.transform.Translate((104.5f+trackId*10f)-car.transform.position.x,0f,-10f);
		car.rigidbody.velocity = new Vector3(0f,0f,0f);
		car.rigidbody.angularVelocity = new Vector3(0f,0f,0f);
	}
	
	//Method adding car to gas manager on race start. New opo car is catched and behaviour refitted.
	public void addCar(GameObject carGameObject) {
		opoCarsArray.Add(carGameObject);
		Component addTorqueComponent = carGameObject.GetComponent("AddTorque");
		addTorqueComponent.SendMessage ("raceStarted");
		// A new car starts with the faster limit straight away.
		speedUp(carGameObject.name);
	}

	/// <summary>
	/// Leagues 0..6 map to speed factors; any other id leaves both at 1.
	/// </summary>
	private void setSpeeds(){
		GameObject menu = GameObject.Find("menu");
		LeagueData data = menu.GetComponent<LeagueData>();
		int leagueID = data.LeagueId;
		Debug.Log("Melvelin log: leagueID = " + leagueID);
		if(leagueID == 0){
			leagueIdFastSpeed = 0.45f;
			leagueIdSlowSpeed = 0.55f;
		}
		if(leagueID == 1){
			leagueIdFastSpeed = 0.75f;
			leagueIdSlowSpeed = 0.75f;
		}
		if(leagueID == 2){
			leagueIdFastSpeed = 0.9f;
			leagueIdSlowSpeed = 0.9f;
		}
		if(leagueID == 3){
			leagueIdFastSpeed = 1f;
			leagueIdSlowSpeed = 1f;
		}
		if(leagueID == 4){
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.1f;
		}
		if(leagueID == 5){
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.2f;
		}
		if(leagueID == 6){
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.5f;
		}
	}

	public void Start ()
	{
		Debug.Log("SET SPEEDS ########################################");
		setSpeeds();
		//Zero out all non track related arrays.
		for(int i=0 ; i<OpoCarsTable.numberOfOpponents;i++) {
			opoCarsSpeedArray[i]=0f;
			opoCarsGasArray[i]=0;
			opoSlowDownRandomizedArray[i]=0;
		}
		//Randomize start speed of cars.
		randomizeStartSpeed();
	}
	
	//Method executed every frame.
	public void update()
	{		
		interval++;
		// Cycles 0,1,2, so each car is served every third frame.
		if(interval > 2) interval = 0;
		
		int carId = interval;
		if(carId<opoCarsArray.Count) {
			updateOpoCarGas( (GameObject)opoCarsArray[carId] , opoCarsGasArray[carId], carId);
			checkReset(interval);
		}
	}
}
