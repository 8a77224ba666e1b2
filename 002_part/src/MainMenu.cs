/*
 * Draws the top-level menu with Unity's immediate-mode GUI and switches between three views held
 * in two integer flags: the About text, the How to play tips, or the main button list. Awake finds
 * the object named "menu", keeps this component across scene loads, and disables InGameGUI,
 * CareerMenu and LeagueTable on it, so this menu is the only one of those drawing at first.
 * Choosing Career disables this component and InGameGUI and enables CareerMenu, which hands the
 * screen over.
 */
using System;
[Serializable]
public class MainMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject menu;
    private float GuiScaleX;
    private float GuiScaleY;
    /// <summary>
    /// 1 shows the About view and 0 hides it; Start resets both flags to 0, so the menu opens on
    /// its button list.
    /// </summary>
    private int isShowingHelp;
    public UnityEngine.GUIStyle myStyle;
    public UnityEngine.GUIStyle myTextStyle;
    private int isShowingTips;
    public virtual void Start()
    {
        isShowingHelp = 0;
        isShowingTips = 0;
        myStyle = (menu.GetComponent( "GeneralManager")  as GeneralManager).myStyle;
        myTextStyle = (menu.GetComponent( "GeneralManager")  as GeneralManager).myTextStyle;
    }

    public virtual void Awake()
    {
        // Each GUI unit is one percent of the screen size read here, so the rectangles below are
        // given in percent.
        GuiScaleX = UnityEngine.Screen.width / 100f; GuiScaleY = UnityEngine.Screen.height / 100f;
        // Must be found before the disables below, which throw if no object named "menu" exists or
        // it lacks those components.
        menu = UnityEngine.GameObject.Find( "menu" );
        UnityEngine.Object.DontDestroyOnLoad(this  );
        (menu.GetComponent( "InGameGUI")  as InGameGUI).enabled = false;
        (menu.GetComponent( "CareerMenu")  as CareerMenu).enabled = false;
        (menu.GetComponent( "LeagueTable")  as LeagueTable).enabled = false;
    }

    public virtual void OnGUI()
    {
        // Help is checked first, so if both flags were 1 only the About view would draw; each
        // view's Done button clears only its own flag.
        if (isShowingHelp == 1)
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(20 * GuiScaleX, 10 * GuiScaleY, 50 * GuiScaleX, 60 * GuiScaleY), "This is 3D ATV Madness. Version 1.0" + "\n" + " " + "\n" + " " +
			"Have fun!");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 80 * GuiScaleY, 20 * GuiScaleX, 15 * GuiScaleY), "Done", myStyle))
            {
                isShowingHelp = 0;
            }
        }
        else
        {
            if (isShowingTips == 1)
            {
                // The Box is drawn before the Label so the tips text lies on top of it.
                UnityEngine.GUI.Box(new UnityEngine.Rect(15 * GuiScaleX, 5 * GuiScaleY, 60 * GuiScaleX, 87 * GuiScaleY), "Tips");
                UnityEngine.GUI.Label(new UnityEngine.Rect(20 * GuiScaleX, 20 * GuiScaleY, 50 * GuiScaleX, 80 * GuiScaleY), "To start game enter Career mode. There are seven leagues waiting for You, 2 first players advance to the next leage, 2 last drop to the lower league. Your progress is automatically saved. " + "\n" + "At beginig you have basic vechicle with high center of mass and poor components. You can change it in garage, where you can buy parts for money you won in league races." + "\n" + "It is recommended to buy better suspension first, which will make your ATV more stable. Better vehicles (Body) have center of mass lower, which makes them more stable as well." + "\n" + "In race vehicle stering is done automatically to keep it's track, so if you are off your course, slow down to avoid falls on sharp turns. " + "\n" + "\n" + " " + "Have Fun!");
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 80 * GuiScaleY, 20 * GuiScaleX, 15 * GuiScaleY), "Done", myStyle))
                {
                    isShowingTips = 0;
                }
            }
            else
            {
                UnityEngine.GUI.Box(new UnityEngine.Rect(20 * GuiScaleX, 5 * GuiScaleY, 60 * GuiScaleX, 90 * GuiScaleY), "");
                UnityEngine.GUI.Label(new UnityEngine.Rect(45 * GuiScaleX, 15 * GuiScaleY, 60 * GuiScaleX, 70 * GuiScaleY), "Main Menu", myTextStyle);
                // Buttons sit 18 units apart vertically (20, 38, 56, 74) and are 15 units tall
                // each, leaving a 3-unit gap.
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 20 * GuiScaleY, 20 * GuiScaleX, 15 * GuiScaleY), "Career", myStyle))
                {
                    (menu.GetComponent( "InGameGUI")  as InGameGUI).enabled = false;
                    (menu.GetComponent( "MainMenu")  as MainMenu).enabled = false;
                    (menu.GetComponent( "CareerMenu")  as CareerMenu).enabled = true;
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 38 * GuiScaleY, 20 * GuiScaleX, 15 * GuiScaleY), "About", myStyle))
                {
                    isShowingHelp = 1;
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 56 * GuiScaleY, 20 * GuiScaleX, 15 * GuiScaleY), "How to play", myStyle))
                {
                    isShowingTips = 1;
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(40 * GuiScaleX, 74 * GuiScaleY, 20 * GuiScaleX, 15 * GuiScaleY), "Quit", myStyle))
                {
                    // Application.Quit closes a built player and is ignored in the editor.
                    UnityEngine.Application.Quit();
                }
            }
        }
    }
}
