using UnityEngine;

public class SlowDownLogic : MonoBehaviour {
	
	private string humanPlayer;
	private GameObject menu;
	private GameObject gasManagerObject;
	
	// Use this for initialization
	void Start () {
		menu = GameObject.Find("menu");
		gasManagerObject = GameObject.Find("OpoCarsManagerHolder");
		LeagueData data = menu.GetComponent<LeagueData>();
		humanPlayer = data.humanPlayerName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//If a opo car enters slow down area it gets slowed down.
	void OnTriggerEnter(Collider other)
	{
		// The human car is skipped by its "inRaceCar" name; other bodies with any name are passed
		// on, and the gas manager ignores names that match no car.
		if(other.gameObject.name.CompareTo("inRaceCar" + humanPlayer)==0) return;
		OpoCarsManager ocm = gasManagerObject.GetComponent<OpoCarsManager>();
		ocm.slowDown(other.gameObject.name);
	}

	//If a opo car exits slow down area it gets sped up.
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name.CompareTo("inRaceCar" + humanPlayer)==0) return;
		OpoCarsManager ocm = gasManagerObject.GetComponent<OpoCarsManager>();
		ocm.speedUp(other.gameObject.name);
	}

}
