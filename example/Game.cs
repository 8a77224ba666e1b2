// The engine's part of the game, on the UnityEngine stand-in: the scenes' objects (the engine's
// scene files are not written), the frames, and the typed commands that stand for the player's input.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Game
{
	public const string CareerScene = "VelnefenTest2";
	public static readonly string[] RaceScenes = { "RaceGrass1", "RaceGrass2", "RaceGrass3", "RaceGrass4", "RaceDust1", "RaceDust2", "RaceDust3", "RaceSnow1", "RaceSnow2" };

	/// <summary>Starts the game in the career scene, with PlayerPrefs kept in prefsFile.</summary>
	public Game(string prefsFile)
	{
		Engine.Start(prefsFile);
		Engine.Scenes[CareerScene] = () => Make("Scene").AddComponent<MenuCreator>();
		foreach (string race in RaceScenes) Engine.Scenes[race] = BuildRace;
		Engine.Load(CareerScene);
		Engine.Frame();
	}

	public bool Over => Engine.quitting;

	static GameObject Make(string name)
	{
		GameObject o = new GameObject();
		o.name = name;
		return o;
	}

	static void BuildRace()
	{
		Make("Scene").AddComponent<MenuCreator>();
		GameObject player = Car(Make("PlayerCarPrefab"), 94.5f);
		GameObject[] prefabs = Enumerable.Range(0, 4).Select(i => Car(Engine.Prefab("OpoCarPrefab" + i), 0)).ToArray();
		OpoCarsManager opoCarsManager = Make("OpoCarsManagerHolder").AddComponent<OpoCarsManager>();
		opoCarsManager.prefabCar0 = prefabs[0];
		opoCarsManager.prefabCar1 = prefabs[1];
		opoCarsManager.prefabCar2 = prefabs[2];
		opoCarsManager.prefabCar3 = prefabs[3];
		GameObject finishLine = Make("FinishLine");
		finishLine.AddComponent<Collider>();
		finishLine.AddComponent<InRaceManager>();
		GameObject slowDownZone = Make("SlowDownZone");
		slowDownZone.AddComponent<Collider>();
		slowDownZone.AddComponent<SlowDownLogic>();
		GameObject camera = Make("Main Camera");
		camera.transform.position = new Vector3(94.5f, 5, -10);
		camera.AddComponent<Follow>().target = player.transform;
		camera.AddComponent<Switch>();
		camera.AddComponent<CameraFollow>();
		Make("Cube1").AddComponent<Move1>();
	}

	/// <summary>A blank car: four wheels, body, sound, collider, the engine script and the steering.</summary>
	static GameObject Car(GameObject car, float x)
	{
		car.transform.position = new Vector3(x, 3, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Collider>();
		AddTorque addTorque = car.AddComponent<AddTorque>();
		addTorque.wheelColliderLeft = car.AddComponent<WheelCollider>();
		addTorque.wheelColliderRight = car.AddComponent<WheelCollider>();
		addTorque.wheelColliderLeftRear = car.AddComponent<WheelCollider>();
		addTorque.wheelColliderRightRear = car.AddComponent<WheelCollider>();
		addTorque.car = car;
		Steer steer = car.AddComponent<Steer>();
		steer.wheelColliderLeft = addTorque.wheelColliderLeft;
		steer.wheelColliderRight = addTorque.wheelColliderRight;
		steer.carHood = car;
		return car;
	}

	/// <summary>Runs one command; returns what the host has to say about it (nothing when all went as asked).</summary>
	public string Do(string command)
	{
		string[] words = command.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		string said = null;
		switch (words[0])
		{
			case "type": Engine.typed = rest; break;
			case "touch":
				Engine.touches.Clear();
				Engine.touches.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Stationary });
				break;
			case "release": Engine.touches.Clear(); break;
			case "enter":
			case "exit":
				said = Engine.Trigger(words[1], string.Join(" ", words.Skip(2)), words[0] == "enter");
				break;
			case "axis": Engine.axes[string.Join(" ", words.Skip(1).SkipLast(1))] = Number(words.Last()); break;
			case "wait":
				for (int i = int.Parse(rest); i > 0 && !Over; i--) Engine.Frame();
				return null;
			default:
				if (!Buttons.Contains(command)) return "There is no button \"" + command + "\" on the screen.";
				Engine.click = command;
				break;
		}
		// The frame that takes the input, then one that shows its effect.
		for (int i = 0; i < 2 && !Over; i++) Engine.Frame();
		return said;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	public IEnumerable<string> Buttons => Engine.screen.Where(e => e.kind == "button").Select(e => e.text);

	/// <summary>The last frame's screen: [buttons], plain labels, "# box titles" and a &lt;text field&gt;.</summary>
	public string Screen => string.Join("\n", Engine.screen.Where(e => e.kind != "box" || e.text != "").Select(e =>
		e.kind == "button" ? "[" + e.text + "]" : e.kind == "box" ? "# " + e.text : e.kind == "field" ? "<" + e.text + ">" : e.text));
}
