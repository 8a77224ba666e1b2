using UnityEngine;

public class MenuCreator : MonoBehaviour {
	
	public GUIStyle myNewStyle;
	public GUIStyle myTextStyle;
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Runs in every scene that holds this object; the name check keeps only one "menu" object,
	/// which other scripts find by that name.
	/// </summary>
	void Awake (){
		//Make sure we don't already have a menu gameObject
        if(GameObject.Find("menu"))
        {
            return;
        }
        //Create the menu gameObject if non is found.
		GameObject menu = new GameObject();
		menu.name="menu";
		menu.AddComponent<GeneralManager>();
		menu.AddComponent("InGameGUI");
		menu.AddComponent("LeagueTable");
		menu.AddComponent("CareerMenu");
		menu.AddComponent("MainMenu");
		menu.AddComponent<PlayerManager>();
		menu.AddComponent<LeagueConstants>();
		// LeagueConstants is added before LeagueData, whose Start reads it from the same object.
		menu.AddComponent<LeagueData>();
		menu.AddComponent<GarrageManager>();
		
		//Initial menu setup
		GeneralManager gm = menu.GetComponent<GeneralManager>();
		gm.myStyle=myNewStyle;
		gm.myTextStyle=myTextStyle;
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
