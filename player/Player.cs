// Stand-in for the Unity player, not the player: it holds the scenes that the editor would hold, "Main"
// and "Fun", built from the game's own classes and wired as the Inspector would, with blank placeholders
// for art and sound, and turns typed lines into input, UI clicks and physics contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	/// <summary>
	/// The object named by the last "press". "drag" and "release" send their mouse messages to it,
	/// and it is cleared on release and by Start, so a drag with no press before it only moves the
	/// mouse.
	/// </summary>
	static GameObject pressed;

	public static void Main()
	{
		// State formats its numbers with the current culture, so this keeps the decimal point a
		// dot, as in "t=1.50", on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.WriteLine(Command(line));
		}
	}

	/// <summary>
	/// Registers the scenes, loads "Main" and runs its first frame, with no input held.
	/// </summary>
	public static void Start()
	{
		SceneManager.scenes["Main"] = BuildMain;
		SceneManager.scenes["Fun"] = BuildFun;
		Input.horizontal = 0;
		pressed = null;
		// LoadScene only marks "Main" as pending. EndOfFrame builds it now, so the first Frame
		// already finds the objects and runs their Awake and Start, instead of building them at
		// its own end.
		SceneManager.LoadScene("Main");
		Loop.EndOfFrame();
		Loop.Frame();
	}

	/// <summary>
	/// Runs one command and at least one frame, then gives the state line, or what is wrong with a
	/// command that changes nothing.
	/// </summary>
	public static string Command(string line)
	{
		// Repeated spaces are dropped. An empty line leaves no words, so words[0] throws
		// IndexOutOfRangeException and the answer is "cannot read".
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "wait":
					// Each second becomes 60 frames, rounded, and never fewer than one: "wait
					// 1.95" runs 117 frames, "wait 0.1" runs 6 and "wait 0" runs 1.
					frames = Math.Max(1, (int)Math.Round(Number(words[1], 0, 3600) * 60));
					break;
				case "key":
					// Only "1" and "2" are taken; any other key throws inside the conditional and
					// is reported as unreadable.
					Input.keyDown = words[1] == "1" || words[1] == "2" ? Enum.Parse<KeyCode>("Alpha" + words[1]) : throw new FormatException();
					break;
				case "axis":
					Input.horizontal = Number(words[1], -1, 1);
					break;
				case "press":
					// The numbers and the named object are all read before anything is set, so a
					// bad number or an unknown name leaves the mouse and the pressed object as
					// they were. A press with no name still holds the button for one frame, for
					// scripts that poll the mouse.
					Vector3 position = new Vector3(Number(words[1], 0, 800), Number(words[2], 0, 600), 0);
					pressed = words.Length > 3 ? Find(words[3]) : null;
					Input.mousePosition = position;
					Input.mouseButtonDown = true;
					pressed?.SendMessage("OnMouseDown");
					break;
				case "drag":
					Input.mousePosition = new Vector3(Number(words[1], 0, 800), Number(words[2], 0, 600), 0);
					pressed?.SendMessage("OnMouseDrag");
					break;
				case "release":
					pressed?.SendMessage("OnMouseUp");
					pressed = null;
					break;
				case "enter":
				case "exit":
					// Both names are looked up before either message goes out.
					Contact(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", Find(words[1]), Find(words[2]));
					break;
				case "move":
					Transform moved = Find(words[1]).transform;
					moved.position = new Vector3(Number(words[2], -1e6f, 1e6f), Number(words[3], -1e6f, 1e6f), moved.position.z);
					break;
				// If words[1] is missing, this guard itself throws IndexOutOfRangeException. A
				// button word that matches no guard falls to default.
				case "button" when words[1] == "sail":
					// Sail is found before GameManager is sent "begin", so a missing Sail stops
					// the command before anything has changed.
					GameObject sail = Find("Sail");
					Find("GameManager").SendMessage("begin");
					sail.SendMessage("SetSail");
					break;
				case "button" when words[1] == "restart":
					Find("GameManager").SendMessage("RestartLevel");
					break;
				case "button" when words[1] == "load":
					Find("Menu").SendMessage("LoadScene", words[2]);
					break;
				default:
					throw new FormatException();
			}
		}
		catch (KeyNotFoundException e)
		{
			return e.Message;
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return "cannot read: " + line;
		}
		for (int i = 0; i < frames; i++)
		{
			Loop.Frame();
		}
		return State();
	}

	/// <summary>
	/// NaN parses but fails both comparisons, so it is refused like a value out of range; both
	/// bounds are inclusive.
	/// </summary>
	static float Number(string text, float min, float max)
	{
		float value = float.Parse(text, CultureInfo.InvariantCulture);
		return value >= min && value <= max ? value : throw new FormatException();
	}

	/// <summary>
	/// The first match in creation order wins. Inactive objects, and objects under an inactive
	/// parent, are skipped; if nothing matches the result is null.
	/// </summary>
	static GameObject Active(string name)
	{
		return Loop.all.OfType<GameObject>().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	static GameObject Find(string name)
	{
		return Active(name) ?? throw new KeyNotFoundException("no active object is named " + name);
	}

	/// <summary>
	/// The physics' report that two colliders start or stop touching; nothing while either is disabled.
	/// </summary>
	static void Contact(string message, GameObject a, GameObject b)
	{
		// GetComponent gives null where there is no collider, and Object's implicit bool treats
		// null and destroyed alike, so a missing collider also sends nothing.
		Collider2D colliderA = a.GetComponent<Collider2D>();
		Collider2D colliderB = b.GetComponent<Collider2D>();
		if (colliderA && colliderB && colliderA.enabled && colliderB.enabled)
		{
			a.SendMessage(message, colliderB);
			b.SendMessage(message, colliderA);
		}
	}

	static string State()
	{
		string state = string.Format("t={0:F2} scene={1} level={2} alive={3} saved={4} began={5} drag={6} win={7}", Loop.time,
			SceneManager.current, GlobalVariables.level, GlobalVariables.peopleAlive, GlobalVariables.peopleSaved,
			GlobalVariables.gameBegan, GlobalVariables.canDrag, GlobalVariables.win);
		GameObject boat = Active("Boat" + GlobalVariables.level);
		if (boat)
		{
			state += " boat=" + boat.transform.position;
		}
		if (Camera.main)
		{
			state += " cam=" + Camera.main.transform.position;
		}
		return state + " objects=" + Loop.all.OfType<GameObject>().Count(o => o.activeInHierarchy);
	}

	/// <summary>
	/// The parent is set before the position because the position setter subtracts the parent's
	/// position, so x and y here are world coordinates.
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject MainCamera()
	{
		GameObject camera = Make("Main Camera", 0, 0, null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>
	/// A person: its first child is the body that is dragged, the second an arm on a spring.
	/// </summary>
	static GameObject Person(string id, float x, float y, Transform parent)
	{
		// The body is made here and the arm only in the array below, which is what makes the body
		// child 0 and the arm child 1. LimbsWithForse lists the body's spring first.
		GameObject person = Make("Person" + id, x, y, parent);
		GameObject body = Make("Body" + id, x, y, person.transform, "Player");
		body.AddComponent<BoxCollider2D>();
		body.AddComponent<Rigidbody2D>();
		SpringJoint2D spring = body.AddComponent<SpringJoint2D>();
		spring.enabled = false;
		NpcStatementManager npc = person.AddComponent<NpcStatementManager>();
		npc.body = body.AddComponent<MouseDrag>();
		npc.LimbsWithForse = new[] { spring, Make("Arm" + id, x + 0.3f, y, person.transform).AddComponent<SpringJoint2D>() };
		return person;
	}

	/// <summary>
	/// The levels lie 20 units apart along x, each with its water, boat, end and end zone; level L's
	/// people wait in charGroups[L - 1] until level L - 1 ends.
	/// </summary>
	static void BuildMain()
	{
		Cam cam = MainCamera().AddComponent<Cam>();
		cam.height = 1;
		cam.followSpeed = 2;
		cam.goal = Make("Goal", 100, 0).transform;
		GameObject sound = Make("SoundManager", 0, 0);
		sound.AddComponent<AudioSource>();
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.sounds = new[] { "wave1", "wave2", "drown" }.Select(n => new AudioClip { name = n }).ToArray();
		soundManager.musics = new[] { "theme", "win" }.Select(n => new AudioClip { name = n }).ToArray();
		GameManager gameManager = Make("GameManager", 0, 0).AddComponent<GameManager>();
		gameManager.cam = cam;
		gameManager.boats = new Boat[3];
		gameManager.waters = new Water[3];
		gameManager.charGroups = new Transform[2];
		// Levels 0, 1 and 2 lie at x = 0, 20 and 40. Each level's ending is 15 units past its
		// start and its end zone 16, so Ending1 is at x = 35.
		for (int level = 0; level < 3; level++)
		{
			float x = level * 20;
			GameObject water = Make("Water" + level, x, -1);
			water.AddComponent<SpriteRenderer>();
			water.AddComponent<RenderQueue>().renderQueue = 3000;
			gameManager.waters[level] = water.AddComponent<Water>();
			GameObject boat = Make("Boat" + level, x, 0, null, "Boat");
			boat.AddComponent<Rigidbody2D>();
			boat.AddComponent<BoxCollider2D>();
			gameManager.boats[level] = boat.AddComponent<Boat>();
			boat.AddComponent<BoatStatementManager>().gameManager = gameManager;
			GameObject counter = Make("Counter" + level, x, 0, boat.transform);
			// The counter's collider starts disabled, so Contact ignores the counter until
			// something enables that collider.
			counter.AddComponent<BoxCollider2D>().enabled = false;
			counter.AddComponent<Counter>();
			GameObject ending = Make("Ending" + level, x + 15, 0, null, "LevelEnd");
			ending.AddComponent<BoxCollider2D>();
			ending.AddComponent<Ending>().gameManager = gameManager;
			GameObject endZone = Make("EndZone" + level, x + 16, 0);
			endZone.AddComponent<BoxCollider2D>();
			endZone.AddComponent<EndZone>();
			water.SetActive(level == 0);
			boat.SetActive(level == 0);
			// Level 0's people have no group and are live from the start. Levels 1 and 2 get
			// People1 and People2, which are made inactive below, so their people are neither
			// updated nor found by name.
			Transform people = level == 0 ? null : Make("People" + level, x, 0).transform;
			// Level L has 2, 4 or 7 people, spaced half a unit apart from x - 3: Person0.0 stands
			// at (-3, 1) and Person0.1 at (-2.5, 1).
			for (int i = 0; i < new[] { 2, 4, 7 }[level]; i++)
			{
				Person(level + "." + i, x - 3 + i * 0.5f, 1, people);
			}
			if (people)
			{
				people.gameObject.SetActive(false);
				gameManager.charGroups[level - 1] = people;
			}
		}
		cam.boat = gameManager.boats[0].transform;
		GameObject sail = Make("Sail", 0, 0);
		sail.AddComponent<Animator>();
		sail.AddComponent<UI>();
		gameManager.sailButton = sail.transform;
		GameObject menu = Make("Menu", 0, 0);
		gameManager.startMenu = menu.AddComponent<Animator>();
		menu.AddComponent<UI>();
		gameManager.tutorial = Make("Tutorial", 0, 0);
		gameManager.setSail = Make("SetSail", 0, 0);
		Make("Cloud", 0, 4).AddComponent<Cloud>();
	}

	static void BuildFun()
	{
		MainCamera();
		GameObject spawner = Make("Spawner", 0, 0);
		spawner.AddComponent<SpawnerforFun>();
		GameObject brick = Make("Brick", 0, 0);
		brick.AddComponent<Rigidbody2D>();
		brick.AddComponent<BoxCollider2D>();
		// This runs after the Brick's components are added, so they leave the scene with it. The
		// Brick is then never updated or found by name, and serves as the template the spawner
		// copies.
		Loop.KeepAsPrefab(brick);
		spawner.AddComponent<Clickspawn>().Brick = brick;
		// An empty id means the template's parts are named Person, Body and Arm.
		GameObject person = Person("", 0, 0, null);
		Loop.KeepAsPrefab(person);
		spawner.AddComponent<NPCSpawner>().Character = person;
		Make("Menu", 0, 0).AddComponent<UI>();
	}
}
