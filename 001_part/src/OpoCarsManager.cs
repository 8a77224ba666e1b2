using UnityEngine;

/// <summary>
/// Spawns opponent cars in a row and passes trigger events on to the gas manager.
/// </summary>
public class OpoCarsManager : MonoBehaviour
{
	//These are prefab cars.
	public GameObject prefabCar0;
	public GameObject prefabCar1;
	public GameObject prefabCar2;
	public GameObject prefabCar3;
	
	//This are instantiated cars of types specified in opoCarsTable.
	public GameObject opoCar0;
	public GameObject opoCar1;
	public GameObject opoCar2;
	public GameObject opoCar3;
	
	//Object that pumps opo cars with gas.
	OpoGasManager opoGasManager = new OpoGasManager();
	
	private OpoCarsTable mOpoCarsTable;

	// Use this for initialization
	void Start ()
	{
		mOpoCarsTable = new OpoCarsTable();
		mOpoCarsTable.RandomCars();
		Instantiate();
		opoGasManager.Start();
	}
	
	// Update is called once per frame
	void Update ()
	{		
		opoGasManager.update();
	}
	
	//Instantiate cars
	public void Instantiate()	{
		//Destroy old cars. If any.
		if(opoCar0!=null) Destroy(opoCar0);
		if(opoCar1!=null) Destroy(opoCar1);
		if(opoCar2!=null) Destroy(opoCar2);
		
		//Reset pump
		opoGasManager.reset();
		
		//Instantiate prefabs.
		if(mOpoCarsTable!=null)
		{
			GameObject tempOpoCar = null;
			GameObject carToInstantiate = null;
			// Stays 1 after the human entry is met, so later cars take the next player name.
			int plus = 0;
			for(int i=0;i<OpoCarsTable.numberOfOpponents;i++)
			{
				// Cars stand 10 units apart on x from 104.5; resetCar uses the same grid to put a
				// car back in its lane.
				Vector3 Pos = new Vector3(104.5f+i*10f,3.0f,0);
				if(mOpoCarsTable.opoCars!=null)
				{
					//Get car type from table.
					int carType = mOpoCarsTable.opoCars[i];
					if(carType==0) carToInstantiate = prefabCar0;
					if(carType==1) carToInstantiate = prefabCar1;
					if(carType==2) carToInstantiate = prefabCar2;
					if(carType==3) carToInstantiate = prefabCar3;
					//Instantiate it.
					tempOpoCar = Instantiate(carToInstantiate,Pos,Quaternion.identity) as GameObject;
					
					//Names of opo cars must be unique and of form: "inRaceCar"+opo name.
					//"inRaceCar" is needed for slow down zones.
					//Opo name comes from LeagueData standings.
					//We need to skip opo cars that have opo names.
					//For example if player has given name "Kowalski".
					//We need to rename first opo car as "inRaceCar"+standings[i+1].name, because
					//i=0 would correspond to car named "inRaceCar"+"Kowalski" which it shouldn't be.
					GameObject menu=GameObject.Find("menu");
					LeagueData leagueData = menu.GetComponent<LeagueData>();
					Debug.Log("Melvelin log: Leauge data: " + leagueData);
					Debug.Log("Melvelin log: Leauge data players name: " + leagueData.standings[i].name);
					if(leagueData.standings[i].name.CompareTo(leagueData.humanPlayerName)==0)
					{
						plus = 1;
					}
					// Names are "inRaceCar"+player name; SlowDownLogic and the gas manager find
					// cars by exactly this name.
					tempOpoCar.name = "inRaceCar"+leagueData.standings[i+plus].name;
					Debug.Log("Melvelin log: inRaceCar object name = inRaceCar" + leagueData.standings[i+plus].name);
					//Add instantiated car to pump.
					opoGasManager.addCar(tempOpoCar);					
				}
				//Keep track of instantiated cars.
				if(i==0) opoCar0 = tempOpoCar;				
				if(i==1) opoCar1 = tempOpoCar;
				if(i==2) opoCar2 = tempOpoCar;
			}
		}
	}
	
	//Slow a car with a given name.
	public void slowDown(string name) {
		opoGasManager.slowDown(name);
	}
	
	//Speed up a car with a given name.
	public void speedUp(string name) {
		opoGasManager.speedUp(name);
	}
	
}
