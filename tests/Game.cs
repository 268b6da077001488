using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a new install with the host's real scenes, then drives it with the host's commands.
/// </summary>
public abstract class Game
{
	protected readonly StringWriter log = new StringWriter();

	protected Game()
	{
		ChartboostSDK.CBExternal.onBackPressed();
		AdMobAndroid.displayInterstital();
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Start();
	}

	/// <summary>A new start of the program: statics as they begin, settings as they were saved.</summary>
	protected static void Start()
	{
		PlayerPrefs.Forget();
		GlovalVar.levelstate = GUIManager_Main.MainStates.MENU;
		Motobike.cur_bike = 0;
		Motobike.life = Motobike.lifes = 3;
		Time.timeScale = 1;
		Engine.Touch(null);
		Input.acceleration = Vector3.zero;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Program.Start();
	}

	protected static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (var command in commands) Program.Run(command, output);
		return output.ToString();
	}

	protected static string Shown => Do("screen");

	/// <summary>From the menu through the bike choice and the loading screen into play.</summary>
	protected static Player Ride(int bike)
	{
		Do("click MainMenu_Start", "click SelMotor_Bike" + bike, "frames 62");
		return GameObject.Find("Bike" + bike + "(Clone)").GetComponent<Player>();
	}

	/// <summary>Puts a pooled element on the road, coming towards the bike.</summary>
	protected static GameElement Place(string name, float x, float z)
	{
		var element = GameObject.Find(name + "(Clone)").GetComponent<GameElement>();
		element.Activate(new Vector3(x, 0, z));
		return element;
	}

	protected static LevelManager Level => LevelManager.Instance;

	/// <summary>Runs frames until the condition holds, at most that many.</summary>
	protected static void Until(Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++) Do("frames 1");
		Assert.True(condition());
	}
}
