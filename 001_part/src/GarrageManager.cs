using UnityEngine;

/// <summary>
/// The garage on the "menu" object: sells engine, brakes, suspension and body levels for the cash
/// won in league races. AddTorque reads the bought levels for the player's car when a race starts.
/// </summary>
public class GarrageManager : MonoBehaviour {

	public bool inGarrage;

	public GUIStyle myStyle;
	public GUIStyle myTextStyle;

	float GuiScaleX;
	float GuiScaleY;

	// Use this for initialization
	void Start () {
		GuiScaleX = Screen.width / 100f;
		GuiScaleY = Screen.height / 100f;
		GeneralManager generalManager = gameObject.GetComponent<GeneralManager>();
		myStyle = generalManager.myStyle;
		myTextStyle = generalManager.myTextStyle;
	}

	public void enter()
	{
		inGarrage = true;
	}

	public void resetParts()
	{
		PlayerPrefs.SetInt("PlayerSetEngine", 0);
		PlayerPrefs.SetInt("PlayerSetBrakes", 0);
		PlayerPrefs.SetInt("PlayerSetSuspension", 0);
		PlayerPrefs.SetInt("PlayerSetHood", 0);
		PlayerPrefs.Save();
	}

	// While in the garage CareerMenu draws the cash and the Done button; the parts are drawn here.
	void OnGUI () {
		if(!inGarrage){
			return;
		}
		drawPart(0, "Engine", "PlayerSetEngine", 4);
		drawPart(1, "Brakes", "PlayerSetBrakes", 3);
		drawPart(2, "Suspension", "PlayerSetSuspension", 3);
		drawPart(3, "Body", "PlayerSetHood", 3);
	}

	/// <summary>
	/// One row: the part's level and, below its top level, the next level's price (500 $ times that
	/// level) and a button that buys it when the cash covers the price.
	/// </summary>
	void drawPart(int row, string partName, string key, int topLevel)
	{
		int level = PlayerPrefs.GetInt(key);
		float rowY = (35 + row*15)*GuiScaleY;
		GUI.Label(new Rect(15*GuiScaleX, rowY, 25*GuiScaleX, 10*GuiScaleY), partName + " level " + level, myTextStyle);
		if(level >= topLevel){
			return;
		}
		int price = 500*(level+1);
		GUI.Label(new Rect(42*GuiScaleX, rowY, 15*GuiScaleX, 10*GuiScaleY), price + " $", myTextStyle);
		if(GUI.Button(new Rect(60*GuiScaleX, rowY, 25*GuiScaleX, 12*GuiScaleY), "Buy " + partName, myStyle))
		{
			int playerCash = PlayerPrefs.GetInt("PlayerCash");
			if(playerCash >= price){
				PlayerPrefs.SetInt("PlayerCash", playerCash - price);
				PlayerPrefs.SetInt(key, level + 1);
				PlayerPrefs.Save();
			}
		}
	}
}
