/*
 * Shows the current league's name, how many races remain and the names and points of the first
 * four standings entries, all read from the LeagueData component on the object named "menu". It
 * also draws a Back button that returns to the career menu. Awake finds that object and sizes the
 * GUI grid. Start, which Unity runs after Awake, copies the shared GUI styles from GeneralManager
 * and caches LeagueData. OnGUI redraws everything on each GUI event and recomputes the race count
 * from live data.
 */
using System;
[Serializable]
public class LeagueTable : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject menu;
    private float GuiScaleX;
    private float GuiScaleY;
    public UnityEngine.GUIStyle myStyle;
    public UnityEngine.GUIStyle myTextStyle;
    public LeagueData leagueData;
    /// <summary>
    /// NumberOfRaces minus CurrentRace, e.g. 8 races with CurrentRace 3 gives 5; checked arithmetic
    /// throws OverflowException instead of wrapping.
    /// </summary>
    public int racesLeft;
    public virtual void Start()
    {
        // Keeps this component's game object alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this  );
        // Relies on menu having been found in Awake; if GeneralManager is missing, the cast yields
        // null and this line throws.
        myStyle = (menu.GetComponent( "GeneralManager")  as GeneralManager).myStyle;
        myTextStyle = (menu.GetComponent( "GeneralManager")  as GeneralManager).myTextStyle;
        leagueData = menu.GetComponent( "LeagueData")  as LeagueData;
        racesLeft = checked(leagueData.NumberOfRaces - leagueData.CurrentRace);
    }

    public virtual void Awake()
    {
        menu = UnityEngine.GameObject.Find( "menu" );
        // GUI units are percentages of the screen: on a 1920x1080 screen one X unit is 19.2 px and
        // one Y unit 10.8 px. Screen size is read once here, so a later resize is not picked up.
        GuiScaleX = UnityEngine.Screen.width / 100f; GuiScaleY = UnityEngine.Screen.height / 100f;
    }

    public virtual void OnGUI()
    {
        // Back hands control to CareerMenu by turning off the other menu components on menu,
        // including the LeagueTable there, so this table stops drawing.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 70 * GuiScaleY, 20 * GuiScaleX, 20 * GuiScaleY), "Back", myStyle))
        {
            (menu.GetComponent( "InGameGUI")  as InGameGUI).enabled = false;
            (menu.GetComponent( "MainMenu")  as MainMenu).enabled = false;
            (menu.GetComponent( "CareerMenu")  as CareerMenu).enabled = true;
            (menu.GetComponent( "LeagueTable")  as LeagueTable).enabled = false;
        }
        racesLeft = checked(leagueData.NumberOfRaces - leagueData.CurrentRace);
        UnityEngine.GUI.Label(new UnityEngine.Rect(40 * GuiScaleX, 16 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).leagueName, myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(40 * GuiScaleX, 20 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), "Races left : " + racesLeft, myTextStyle);
        // Assumes standings holds at least four entries, or IndexOutOfRangeException is thrown;
        // rows sit 5 units apart, with names at X 30 and points at X 50.
        UnityEngine.GUI.Label(new UnityEngine.Rect(30 * GuiScaleX, 35 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[0].name, myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(50 * GuiScaleX, 35 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[0].points + "", myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(30 * GuiScaleX, 40 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[1].name, myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(50 * GuiScaleX, 40 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[1].points + "", myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(30 * GuiScaleX, 45 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[2].name, myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(50 * GuiScaleX, 45 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[2].points + "", myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(30 * GuiScaleX, 50 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[3].name, myTextStyle);
        UnityEngine.GUI.Label(new UnityEngine.Rect(50 * GuiScaleX, 50 * GuiScaleY, 30 * GuiScaleX, 20 * GuiScaleY), (menu.GetComponent( "LeagueData")  as LeagueData).standings[3].points + "", myTextStyle);
    }

    public virtual void Update()
    {
    }
}
