/*
 * Drives the game through Player.Command, the same path typed lines take, and reads the results
 * from GlobalVariables, the objects in Loop.all and the captured console. The constructor sets
 * every public static field of GlobalVariables back to the value it held when this class's static
 * fields were first set up. It then sends standard output to a buffer, so sound and music lines
 * can be counted, discards the log, and reloads Main through Player.Start. Tests run one at a time
 * because all of this state is static and shared. Run fails a test as soon as a command answers
 * with an error instead of a state line.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the player's scenes with the player's own commands.
/// </summary>
public class GameTests
{
	static readonly FieldInfo[] globals = typeof(GlobalVariables).GetFields();
	static readonly object[] firstValues = globals.Select(f => f.GetValue(null)).ToArray();
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		for (int i = 0; i < globals.Length; i++)
		{
			globals[i].SetValue(null, firstValues[i]);
		}
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		Player.Start();
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Assert.StartsWith("t=", Player.Command(line));
		}
	}

	/// <summary>
	/// Unlike Player's lookup, this also finds inactive objects, which the Sail and Boat0 checks
	/// need. It gives null for a name that is gone.
	/// </summary>
	static GameObject Find(string name)
	{
		return Loop.all.OfType<GameObject>().FirstOrDefault(o => o.name == name);
	}

	static T Get<T>(string name)
	{
		return Find(name).GetComponent<T>();
	}

	[Fact]
	public void MainStartsLevelZeroWithWavesAndDropsTheTutorialOnASecondPlay()
	{
		Assert.Equal((2, 0), (GlobalVariables.peopleAlive, GlobalVariables.peopleSaved));
		// The output buffer fills from the constructor on, so this counts the wave sounds of the
		// first three seconds.
		Run("wait 3");
		Assert.Equal(2, Regex.Matches(output.ToString(), "sound: wave").Count);
		Assert.NotNull(Find("Tutorial"));
		GlobalVariables.firstTimePlay = false;
		// A scene asked for during a frame is built at that frame's end, so wait 0 adds the frame
		// in which the rebuilt objects run Awake and Start.
		Run("button restart", "wait 0");
		Assert.Null(Find("Tutorial"));
	}

	[Fact]
	public void DraggingPullsAPersonOnlyWhileDraggingIsOn()
	{
		SpringJoint2D spring = Get<SpringJoint2D>("Body0.0");
		Run("press 400 300 Body0.0");
		Assert.True(spring.enabled);
		// The anchor starts at the body's own place, (-3, 1). drag 460 360 then maps to ((460 -
		// 400) / 60, (360 - 300) / 60) = (1, 1) with the camera at x 0, y 0.
		Assert.Equal((-3f, 1f), (spring.connectedAnchor.x, spring.connectedAnchor.y));
		Run("drag 460 360");
		Assert.Equal((1f, 1f), (spring.connectedAnchor.x, spring.connectedAnchor.y));
		Run("release");
		Assert.False(spring.enabled);
		Run("button sail", "press 400 300 Body0.0");
		Assert.False(spring.enabled);
	}

	[Fact]
	public void SailStartsTheBoatClosesTheMenusAndHidesSailTwoSecondsLater()
	{
		Run("button sail");
		Assert.True(GlobalVariables.gameBegan && !GlobalVariables.canDrag);
		Assert.True(Get<Animator>("Menu").GetBool("CloseMenu") && Get<Animator>("Sail").GetBool("CloseMenu"));
		Assert.Null(Find("Tutorial"));
		// 1.95 s is 117 frames and 0.1 s is 6 more, so the Sail goes inactive between frames 117
		// and 123 after sailing.
		Run("wait 1.95");
		Assert.True(Find("Sail").activeSelf);
		Run("wait 0.1");
		Assert.False(Find("Sail").activeSelf);
		Assert.InRange(Get<Transform>("Boat0").position.x, 4, 4.2);
	}

	[Fact]
	public void SteeringTurnsTheBoatAFrozenBoatKeepsItsXAndTheEndIsReported()
	{
		Rigidbody2D boat = Get<Rigidbody2D>("Boat0");
		boat.velocity = new Vector2(3, -1);
		Run("wait 1");
		// The frame loop moves the boat 60 × (-1 / 60) = -1 in y over these 60 frames, while x
		// stays 0 despite the x velocity of 3.
		Assert.Equal(0, boat.transform.position.x);
		Assert.Equal(-1, boat.transform.position.y, 0.01);
		Run("button sail", "axis 0.5", "wait 0.1");
		// The expected value is -0.75: the axis value 0.5 times -90 / 60.
		Assert.Equal(-90 * 0.5 / 60, boat.angularVelocity, 0.0001);
		Run("enter Boat0 Ending0");
		Assert.Equal(2, GlobalVariables.currentLevelState);
	}

	[Fact]
	public void TheCounterCountsPeopleAboardOnlyAfterSailing()
	{
		// Contact sends nothing while the counter's collider is disabled, and BuildMain makes it
		// disabled.
		Run("enter Body0.0 Counter0");
		Assert.Equal(2, GlobalVariables.peopleAlive);
		Run("button sail", "enter Body0.0 Counter0");
		Assert.Equal(1, GlobalVariables.peopleAlive);
		Run("enter Body0.1 Counter0");
		Assert.Equal(2, GlobalVariables.peopleAlive);
		Run("exit Body0.1 Counter0");
		Assert.Null(Find("Counter0"));
	}

	[Fact]
	public void TheEndZoneCountsPeopleInAndOut()
	{
		Run("enter Body0.0 EndZone0", "enter Boat0 EndZone0");
		Assert.Equal(1, GlobalVariables.peopleSaved);
		Run("exit Body0.0 EndZone0");
		Assert.Equal(0, GlobalVariables.peopleSaved);
	}

	[Fact]
	public void TheEndStopsAndFreezesTheBoatAndTheLastEndWinsOnce()
	{
		Run("button sail", "wait 1", "enter Boat0 Ending0");
		Assert.True(!GlobalVariables.gameBegan && GlobalVariables.canDrag && !GlobalVariables.win);
		Run("wait 1");
		Assert.InRange(Get<Transform>("Boat0").position.x, 1.9, 2.1);
		Run("key 2", "wait 5", "enter Boat2 Ending2", "enter Boat2 Ending2");
		Assert.True(GlobalVariables.win);
		Assert.Single(Regex.Matches(output.ToString(), "music: win"));
	}

	[Fact]
	public void SavingEveryoneLeadsToTheNextLevelUnlessEveryoneIsLost()
	{
		GlobalVariables.peopleAlive = 0;
		GlobalVariables.canDrag = false;
		Run("wait 5");
		Assert.True(GlobalVariables.canDrag && GlobalVariables.level == 0);
		GlobalVariables.peopleAlive = 2;
		Run("button sail", "enter Boat0 Ending0", "enter Body0.0 EndZone0", "enter Body0.1 EndZone0", "wait 10");
		// Level 1 has four people, the middle count of BuildMain's 2, 4 and 7; Person1.3 is the
		// last of them.
		Assert.Equal((1, 4), (GlobalVariables.level, GlobalVariables.peopleAlive));
		Assert.True(!Find("Boat0").activeSelf && Find("Sail").activeSelf && Find("Person1.3").activeInHierarchy);
		Run("key 2", "wait 10");
		Assert.Equal((2, 7), (GlobalVariables.level, GlobalVariables.peopleAlive));
	}

	[Fact]
	public void APersonBelowTheWaterGoesLimpAndCountsAsLostOnlyWhileSailing()
	{
		// y -2 lies below Water0, which BuildMain places at y -1.
		Run("move Body0.0 -3 -2");
		Assert.False(Get<SpringJoint2D>("Arm0.0").enabled);
		Assert.Equal(2, GlobalVariables.peopleAlive);
		Run("button sail", "move Body0.1 -2 -2", "wait 1");
		Assert.Equal(1, GlobalVariables.peopleAlive);
		Assert.Contains("sound: drown", output.ToString());
	}

	[Fact]
	public void RestartRebuildsMainWithTheCameraWhereItWasAndOneSoundManager()
	{
		Run("button sail", "wait 2");
		Vector3 camera = Camera.main.transform.position;
		Run("button restart", "wait 0");
		Assert.Equal(camera.y, Camera.main.transform.position.y);
		Assert.InRange(Camera.main.transform.position.x, camera.x - 0.2, camera.x);
		Assert.Single(Loop.all.OfType<SoundManager>());
	}

	[Fact]
	public void FunSpawnsBricksOnClicksAndPeopleOnKeyOne()
	{
		// With the camera at the origin, x 460 maps to (460 - 400) / 60 = 1, where the brick is
		// asserted to appear.
		Run("button load Fun", "press 460 300");
		Assert.Equal("Fun", SceneManager.current);
		GameObject brick = Find("Brick");
		Vector3 scale = brick.transform.localScale;
		Assert.Equal(5 * scale.x * scale.y, brick.GetComponent<Rigidbody2D>().mass, 0.0001);
		Assert.Equal(new Vector3(1, 0, 0), brick.transform.position);
		// The brick must still be there 3.3 s after the click and gone by 3.5 s.
		Run("wait 3.3");
		Assert.True(brick);
		Run("wait 0.2", "key 1");
		Assert.False(brick);
		NpcStatementManager person = Loop.all.OfType<NpcStatementManager>().Single();
		Assert.Equal(2, person.transform.position.y);
		Assert.InRange(person.transform.position.x, -4, 3);
		// Instantiate points copied fields at the copies, so body is the new person's own first
		// child, not the template's.
		Assert.Same(person.transform.GetChild(0).GetComponent<MouseDrag>(), person.body);
	}

	[Fact]
	public void TheCameraShakesBackAndHeadsForTheGoalAfterAWinAndCloudsDriftWhileSailing()
	{
		// 3000 is the value BuildMain gives the water's RenderQueue component.
		Assert.Equal(3000, Get<SpriteRenderer>("Water0").material.renderQueue);
		Vector3 start = Camera.main.transform.position;
		float cloud = Get<Transform>("Cloud").position.x;
		Get<Cam>("Main Camera").ShakeCam(0.5f, 20, 1);
		Run("wait 0.1");
		Assert.NotEqual(start, Camera.main.transform.position);
		Run("wait 1");
		Assert.Equal(start, Camera.main.transform.position);
		Assert.Equal(cloud, Get<Transform>("Cloud").position.x);
		Run("button sail", "wait 1");
		Assert.Equal(cloud + 0.5, Get<Transform>("Cloud").position.x, 0.02);
		GlobalVariables.win = true;
		Run("wait 1");
		// The goal BuildMain makes sits at x 100.
		Assert.True(Camera.main.transform.position.x > 50);
	}
}
