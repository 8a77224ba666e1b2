/*
 * Applies motor and brake torque to a car's four wheel colliders each frame, driven by two flags
 * that Gas, GasStop, Brake and BrakeStop set, and tunes the car once per race. raceStarted runs
 * setTorque, setBrakes, setSuspension, setWheel and setCenterOfMass. Each of these reads a 0-based
 * level from PlayerPrefs: the player's keys when the car's name equals "inRaceCar" plus the name
 * read in Start, otherwise per-opponent keys suffixed with the car's name. The levels fill
 * engineTorqueVal and brakesVal, which Update reads, so raceStarted has to follow Start for the
 * name match to work. showUI follows raceStarted, raceOver, pause and resume.
 */
using UnityEngine;

[System.Serializable]
public class AddTorque : MonoBehaviour {
	public WheelCollider wheelColliderRightRear;
	public WheelCollider wheelColliderLeftRear;
	public WheelCollider wheelColliderLeft;
	public WheelCollider wheelColliderRight;
	public Transform wheelMesh1;
	public Transform wheelMesh2;
	public Transform wheelMesh3;
	public Transform wheelMesh4;
	public GameObject menu;
	public AudioSource carAudioSource;
	public GameObject car;
	/// <summary>
	/// The three flags hold boxed ints compared with object.Equals, which matches by value. They
	/// stay null until Start, and while null Update matches none of its branches and leaves the
	/// wheels untouched.
	/// </summary>
	private object gas;
	private object breaks;
	private object showUI;
	/// <summary>
	/// Multiplier on the 110 base motor torque; stays 1 until setTorque picks a level.
	/// </summary>
	private float engineTorqueVal = 1;
	/// <summary>
	/// Rear brake torque for the braking branch of Update; 50 until setBrakes maps a level.
	/// </summary>
	private float brakesVal = 50;
	/// <summary>
	/// Set in Awake, so a later screen resize does not change the scale.
	/// </summary>
	private float GuiScaleX;
	private float GuiScaleY;
	private string humanPlayerName;				
	
	/// <summary>
	/// Gas and brake start released, so Update coasts until Gas or Brake is called.
	/// </summary>
	public virtual void  Start (){		
		// The set methods build "inRaceCar" plus this name to recognise the human car, so it must
		// be read before raceStarted runs.
		humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
		showUI = 0;//Very first value, first value via Raceengine sets it to 1
		gas = 0;
		breaks = 0;
	}
	
	public virtual void  Awake (){
		menu = GameObject.Find("menu");
		GuiScaleX = (Screen.width / 100f);
		GuiScaleY = (Screen.height / 100f);
	}
		
	public virtual void  OnGUI (){
		if(Equals(showUI, 0)){// All is in Car so no other Cars have UI
			
		}
	}
	
	/// <summary>
	/// These only set flags; Update turns them into torque on the next frame, and gas wins when
	/// both are set.
	/// </summary>
	public virtual void  Brake (){breaks= 1;}
	public virtual void  BrakeStop (){breaks= 0;}
	public virtual void  Gas (){gas = 1;}//Accelerate
	public virtual void  GasStop (){gas = 0;}//slow and stop accelerating
	
	
	/// <summary>
	/// Three exclusive states are checked in order: gas, neither pedal (coasting with light rear
	/// braking), and brake only. Gas is tested first, so holding gas and brake together runs the
	/// gas branch and clears all brake torque.
	/// </summary>
	public virtual void  Update (){
		
		if(Equals(gas, 1)){
			//If gas pressed while brake on
			wheelColliderLeft.brakeTorque = 0;
			wheelColliderRight.brakeTorque = 0;
			wheelColliderRightRear.brakeTorque = 0;
			wheelColliderLeftRear.brakeTorque = 0;

			//*** tweaking of engine ouput
			float engTor = 110 * engineTorqueVal;
			// Raises each wheel's motor torque to the target but never lowers it; for example,
			// level 2 gives 110 * 1.05 = 115.5.
			if (wheelColliderLeft.motorTorque >= engTor){}else{
			wheelColliderLeft.motorTorque = engTor;}
			if (wheelColliderRight.motorTorque >= engTor){}else{
			wheelColliderRight.motorTorque = engTor;
			}
			if (wheelColliderRightRear.motorTorque >= engTor){}else{
			wheelColliderRightRear.motorTorque = engTor;}
			if (wheelColliderLeftRear.motorTorque >= engTor){}else{
			wheelColliderLeftRear.motorTorque = engTor;}
			//SPEED LIMIT of 30m/s and remove front torque
			if(car.rigidbody.velocity.z >30){
				wheelColliderRight.motorTorque = 0;
				wheelColliderLeft.motorTorque = 0;
			}
			
			

		}
		else if(Equals(breaks, 0) && Equals(gas, 0)){
			//If Brake key released without foot on gas (slow till still)
			if (car.audio.isPlaying) car.audio.Stop();//Stop sound sim here

			// Coasting applies a fixed 80 rear brake torque and no drive on any wheel, so the car
			// slows until still.
			wheelColliderRightRear.brakeTorque = 80;
			wheelColliderLeftRear.brakeTorque = 80;
			wheelColliderRight.motorTorque = 0;
			wheelColliderLeft.motorTorque = 0;
			wheelColliderRightRear.motorTorque = 0;
			wheelColliderLeftRear.motorTorque = 0;
		}
		else if(Equals(breaks, 1)){
			// Braking uses the level-based brakesVal on the rear wheels only and cuts front drive.
			if (car.audio.isPlaying) car.audio.Stop();//Stop sound sim here
			wheelColliderRightRear.brakeTorque = brakesVal;
			wheelColliderLeftRear.brakeTorque = brakesVal;
			wheelColliderRight.motorTorque = 0;
			wheelColliderLeft.motorTorque = 0;//While breaking Kill wheel power		
		}
	}
	
	/// <summary>
	/// Applies all tuning in one pass, so pref changes made during a race take effect only at the
	/// next raceStarted.
	/// </summary>
	public virtual void  raceStarted (){		
		showUI = 1;
		setTorque();
		setBrakes();
		setSuspension();
		setWheel();
		setCenterOfMass();
	}
		
	/// <summary>
	/// raceOver, pause and resume only change showUI; pedal flags and wheel torques are left as
	/// they are.
	/// </summary>
	public virtual void  raceOver (){		
		showUI = 0;
	}
	public virtual void  pause (){		
		showUI = 0;
	}
	public virtual void  resume (){		
		showUI = 1;
	}
	
	public virtual void  setTorque (){
		int setVal;
		
		// A zero compare result marks the human player's car; every other car reads a key ending
		// in its own name.
		if(car.name.CompareTo("inRaceCar"+humanPlayerName)==0)    //Set Engine
			setVal= PlayerPrefs.GetInt("PlayerSetEngine");
		else
			setVal= PlayerPrefs.GetInt("OpoTorque"+car.name);


		// Levels 0 to 4 map to 0.95 through 1.12. A missing key reads as 0, and any other value
		// keeps the previous multiplier.
		if(setVal == 0) engineTorqueVal = 0.95f;
		if(setVal == 1) engineTorqueVal = 1.0f;
		if(setVal == 2) engineTorqueVal = 1.05f;
		if(setVal == 3) engineTorqueVal = 1.08f;
		if(setVal == 4) engineTorqueVal = 1.12f;
	}
	public virtual void  setBrakes (){
		int setVal;
		
		if(car.name.CompareTo("inRaceCar"+humanPlayerName)==0)    //Set Brakes
			setVal= PlayerPrefs.GetInt("PlayerSetBrakes");
		else{
			setVal= PlayerPrefs.GetInt("OpoBrake"+car.name);
			Debug.Log("Jonas Log Car name:" + car.name + " Brakes :"+setVal);
		}
			
		// Levels 0 to 3 give 350 to 700 rear brake torque; out-of-range values keep the previous
		// value, which at first is the default 50.
		if(setVal == 0) brakesVal = 350;
		if(setVal == 1) brakesVal = 450;
		if(setVal == 2) brakesVal = 550;
		if(setVal == 3) brakesVal = 700;
	}
	public virtual void  setSuspension (){
		int setVal;
		
		if(car.name.CompareTo("inRaceCar"+humanPlayerName)==0)    //Set Susp
			setVal= PlayerPrefs.GetInt("PlayerSetSuspension");
		else{
			setVal= PlayerPrefs.GetInt("OpoSusp"+car.name);
			Debug.Log("Jonas Log Car name:" + car.name + " Susp :"+setVal);
		}
		float suspDist;
		int dampingRate;
		int suspSpring;
		int targetPos;
		JointSpring spring;
		// Each level from 0 to 3 shortens travel and stiffens the spring, from 0.45 with 4400 up
		// to 0.37 with 6000. Other values leave the wheels as they are.
		if(setVal == 0) {
			suspDist = 0.45f;//Distance
			dampingRate = 580;//Damper
			suspSpring = 4400;//Spring
			targetPos = 0;//target
			
			//ALL_WHEELS_APPLY_SET
			wheelColliderLeft.suspensionDistance = suspDist;
			// suspensionSpring is a struct, so it is copied, edited and assigned back; editing the
			// copy alone would not reach the collider.
			spring = wheelColliderLeft.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeft.suspensionSpring = spring;
			
			wheelColliderLeftRear.suspensionDistance = suspDist;
			spring = wheelColliderLeftRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeftRear.suspensionSpring = spring;
			
			wheelColliderRight.suspensionDistance = suspDist;
			spring = wheelColliderRight.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRight.suspensionSpring = spring;
			
			wheelColliderRightRear.suspensionDistance = suspDist;
			spring = wheelColliderRightRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRightRear.suspensionSpring = spring;
		}
		if(setVal == 1) {
			suspDist = 0.43f;//Distance
			dampingRate = 660;//Damper
			suspSpring = 4700;//Spring
			targetPos = 0;//target
			
			//	LEFT_FRONT_WHEEL_APPLY_SET
			wheelColliderLeft.suspensionDistance = suspDist;
			spring = wheelColliderLeft.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeft.suspensionSpring = spring;
			// Only level 1 changes grip, and only the front-left wheel's forward friction
			// stiffness, using the same copy-and-assign pattern.
			WheelFrictionCurve friction = wheelColliderLeft.forwardFriction;
			friction.stiffness= 2;//GripStiffness
			wheelColliderLeft.forwardFriction = friction;
			
			//ALL_WHEELS_APPLY_SET
			wheelColliderLeftRear.suspensionDistance = suspDist;
			spring = wheelColliderLeftRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeftRear.suspensionSpring = spring;
			
			wheelColliderRight.suspensionDistance = suspDist;
			spring = wheelColliderRight.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRight.suspensionSpring = spring;
			
			wheelColliderRightRear.suspensionDistance = suspDist;
			spring = wheelColliderRightRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRightRear.suspensionSpring = spring;
		}
		if(setVal == 2) {
			suspDist = 0.40f;//Distance
			dampingRate = 750;//Damper
			suspSpring = 5400;//Spring
			targetPos = 0;//target

			//ALL_WHEELS_APPLY_SET
			wheelColliderLeft.suspensionDistance = suspDist;
			spring = wheelColliderLeft.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeft.suspensionSpring = spring;
			
			wheelColliderLeftRear.suspensionDistance = suspDist;
			spring = wheelColliderLeftRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeftRear.suspensionSpring = spring;
			
			wheelColliderRight.suspensionDistance = suspDist;
			spring = wheelColliderRight.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRight.suspensionSpring = spring;
			
			wheelColliderRightRear.suspensionDistance = suspDist;
			spring = wheelColliderRightRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRightRear.suspensionSpring = spring;
			
		}
		
		
		if(setVal == 3) {
			suspDist = 0.37f;//Distance
			dampingRate = 800;//Damper
			suspSpring = 6000;//Spring
			targetPos = 0;//target
			
			//ALL_WHEELS_APPLY_SET
			wheelColliderLeft.suspensionDistance = suspDist;
			spring = wheelColliderLeft.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeft.suspensionSpring = spring;
			
			wheelColliderLeftRear.suspensionDistance = suspDist;
			spring = wheelColliderLeftRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderLeftRear.suspensionSpring = spring;
			
			wheelColliderRight.suspensionDistance = suspDist;
			spring = wheelColliderRight.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRight.suspensionSpring = spring;
			
			wheelColliderRightRear.suspensionDistance = suspDist;
			spring = wheelColliderRightRear.suspensionSpring;
			spring.damper = dampingRate;
			spring.spring = suspSpring;
			spring.targetPosition= targetPos;
			wheelColliderRightRear.suspensionSpring = spring;
		}
	}
	public virtual void  setCenterOfMass (){
		int setVal;
		
		if(car.name.CompareTo("inRaceCar"+humanPlayerName)==0)    //Set Car Mod
			setVal= PlayerPrefs.GetInt("PlayerSetHood");
		else{
			setVal= PlayerPrefs.GetInt("OpoCar"+car.name);
			Debug.Log("Jonas Log Car name:" + car.name + " Car :"+setVal);
		}
		
		// Each level lowers the rigidbody's center of mass further, from -1.04 to -1.25 on the
		// local y axis; other values leave it unchanged.
		if(setVal == 0)	car.rigidbody.centerOfMass = new Vector3(0f, -1.04f, 0f);  
		if(setVal == 1)	car.rigidbody.centerOfMass = new Vector3(0f, -1.10f, 0f);
		if(setVal == 2)	car.rigidbody.centerOfMass = new Vector3(0f, -1.15f, 0f);  
		if(setVal == 3)	car.rigidbody.centerOfMass = new Vector3(0f, -1.25f, 0f);  


	}
	public virtual void  setWheel (){

	}

}
