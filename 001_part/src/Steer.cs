using UnityEngine;

public class Steer : MonoBehaviour {
	
	public WheelCollider wheelColliderLeft;
	public WheelCollider wheelColliderRight;
	public GameObject carHood;
	float trackXValue;
	
	// Use this for initialization
	void Start ()
	{
		// The lane x is taken at start, and the car steers back to it.
		trackXValue = carHood.transform.position.x;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Target vector.
		Vector2 target = new Vector2(carHood.transform.position.z+6f ,trackXValue);
		
		//Position vector.
		Vector2 position = new Vector2(carHood.transform.position.z , carHood.transform.position.x);

		//Direction vector.
		Vector2 directionVector = target-position;
		
		//Forward vector.
		Vector2 forwardVector = new Vector2(carHood.transform.forward.x , carHood.transform.forward.z);
		
		//Mirror path.
		directionVector.x = directionVector.x * -1;	//Mirroring direction vector.
		
		//Steer angle.
		float angle = Vector2.Dot( forwardVector.normalized , directionVector.normalized );
		// Dot of unit vectors is -1..1, so the steer angle stays within plus or minus 30 degrees.
		wheelColliderLeft.steerAngle = angle * 30;
		wheelColliderRight.steerAngle = angle * 30;
	}
}
