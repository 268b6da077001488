// Plays the Unity engine's part: builds the scenes "Main", "SelMotor", "Loading" and "Quit" in code, with the
// objects, prefabs and field values their scene files would hold. Textures and sprites are blank placeholders
// named after what they stand for.
using System;
using System.Linq;
using UnityEngine;
using Spawn = LevelManager.LevelSpawnPointer;

public static class Scenes
{
	// Authored rects on the 640x960 layout: name, x, y, width, height. A GUIDefiner not listed covers the screen.
	const string Layout = @"
MainMenu_Title 70 80 500 200
MainMenu_Start 170 380 300 100
MainMenu_Settings 170 500 300 100
MainMenu_More 170 620 300 100
MainMenu_GameCenter 170 740 300 100
Settings_MusicON 170 250 300 100
Settings_MusicOFF 170 250 300 100
Settings_Tutorial 170 400 300 100
Settings_Rate 170 550 300 100
Settings_Back 170 700 300 100
Tutorial_Back 170 800 300 100
Pause_Play 170 300 300 100
Pause_More 170 450 300 100
Pause_Menu 170 600 300 100
Game_Score 20 20 60 60
Game_TXScore 90 20 150 60
Game_Time 20 90 60 60
Game_TXTime 90 90 150 60
Game_PauseButton 540 20 80 80
Game_Speed 440 40 80 40
Game_Distance 440 110 180 60
GameOver_YouScoreTX 100 300 440 80
GameOver_DistanceTX 100 400 440 80
GameOver_toScore 170 600 300 100
Score_Score1 100 250 440 80
Score_Score2 100 350 440 80
Score_Score3 100 450 440 80
Score_toMenu 170 700 300 100
SelMotor_Bike0 170 120 300 120
SelMotor_Bike1 170 270 300 120
SelMotor_Bike2 170 420 300 120
SelMotor_Bike3 170 570 300 120
SelMotor_Bike4 170 720 300 120";

	public static void Register()
	{
		Engine.AddScene("Main", MainScene);
		Engine.AddScene("SelMotor", SelMotorScene);
		Engine.AddScene("Loading", LoadingScene);
		// Quit builds no objects; only its name tells that it was reached.
		Engine.AddScene("Quit", () => { });
	}

	static void MainScene()
	{
		Add<GlovalVar>("GlovalVar");
		Add<InputManager>("InputManager");
		Add<Preferences>("Preferences");
		var sound = Add<SoundManager>("SoundManager");
		sound.MenuMusic = Add<AudioSource>("MenuMusic");
		sound.LevelMusic = Add<AudioSource>("LevelMusic");
		sound.MoreSpeed = Add<AudioSource>("MoreSpeed");
		var camera = Add<Camera>("Main Camera");
		camera.transform.position = new Vector3(0, 30, 30);
		camera.orthographicSize = 45;
		Lay(Add<GUIManager_Main>("GUIManager"));
		Add<SpriteRenderer>("Heart").sprite = Sprite("heart3");
		var meter = Add<Meter>("Meter");
		Sprites(meter);
		// Sprites(meter) must run first: it fills speed0, which becomes this renderer's first
		// sprite. The tests read this renderer's sprite name.
		meter.gameObject.AddComponent<SpriteRenderer>().sprite = meter.speed0;
		Add<SpriteRenderer>("needle").sprite = Sprite("needle");

		var road = Add<RoadController>("Road");
		road.roads = new RoadElement[8];
		for (int i = 0; i < road.roads.Length; i++)
		{
			road.roads[i] = Add<RoadElement>("Road" + i);
			road.roads[i].mesh = road.roads[i].gameObject.AddComponent<MeshRenderer>();
			road.roads[i].road_space_constant = 60;
			// Pieces sit 60 apart, matching road_space_constant: z = 360, 300, and so on down to
			// -60 for Road7.
			road.roads[i].transform.position = new Vector3(0, 0, 360 - 60 * i);
		}

		// Lanes 4 apart: a car overlaps the bike in its own lane, never in the next one.
		var level = Add<LevelManager>("LevelManager");
		level.pointer_left = -4;
		level.pointer_mid = 0;
		level.pointer_right = 4;
		level.spawntimer = 3;
		var popup = Engine.Prefab(new GameObject("Popup"));
		var warner = popup.AddComponent<Warner>();
		warner.warner = popup.AddComponent<GUIText>();
		warner.fontSize = 40;
		// All five bikes share the one popup prefab. Their speeds run from 10 to 14.
		var bikes = Enumerable.Range(0, 5).Select(i => Bike(i, popup)).ToArray();
		level.player = bikes[0];
		level.player1 = bikes[1];
		level.player2 = bikes[2];
		level.player3 = bikes[3];
		level.player4 = bikes[4];
		// The tags must match the ones Player.OnTriggerEnter compares: Enemy, Coin, Sack and
		// Heart. Width and length set the trigger box, so a car is 2 by 4 and a truck 2.5 by 6.
		level.enemys = new[] { Element("Car", "Enemy", 2, 4), Element("Truck", "Enemy", 2.5f, 6) };
		level.add_coin = Element("Coin", "Coin", 1, 1);
		level.add_sack = Element("Sack", "Sack", 1.5f, 1.5f);
		level.add_heart = Element("HeartPickup", "Heart", 1, 1);
		Sprites(level);
		// Each pattern gives the lanes for traffic, then the lanes for pickups.
		level.callArray = new[]
		{
			Pattern(new[] { Spawn.LEFT, Spawn.RIGHT }, Spawn.MID, Spawn.MID, Spawn.MID),
			Pattern(new[] { Spawn.MID }, Spawn.LEFT, Spawn.RIGHT),
			Pattern(new[] { Spawn.RIGHT }, Spawn.LEFT, Spawn.MID),
			Pattern(new[] { Spawn.LEFT, Spawn.MID }, Spawn.RIGHT),
		};
	}

	static void SelMotorScene()
	{
		Add<InputManager>("InputManager");
		Lay(Add<Motobike>("Motobike"));
	}

	static void LoadingScene()
	{
		Add<Loading>("Loading");
		Add<SpriteRenderer>("LoadingScreen").sprite = Sprite("loading");
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	static Sprite Sprite(string name) => new Sprite { name = name };

	/// <summary>Every Sprite field gets a blank sprite named after it.</summary>
	static void Sprites(object owner)
	{
		foreach (var field in owner.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite)))
			field.SetValue(owner, Sprite(field.Name));
	}

	/// <summary>Every GUIDefiner field gets a texture named after it and its rect from Layout.</summary>
	static void Lay(GUIManager gui)
	{
		foreach (var field in gui.GetType().GetFields().Where(f => f.FieldType == typeof(GUIDefiner)))
		{
			// The trailing space keeps a name from matching a longer one that starts with it. The
			// first split line is empty, since Layout begins with a line break.
			var line = Layout.Split('\n').FirstOrDefault(l => l.StartsWith(field.Name + " "));
			// An unlisted field covers 0, 0, 640, 960. A listed line must carry four numbers, or
			// n[3] throws.
			var n = line == null ? new float[] { 0, 0, 640, 960 } : line.Split(' ').Skip(1).Select(float.Parse).ToArray();
			field.SetValue(gui, new GUIDefiner { texture = new Texture2D(1, 1) { name = field.Name }, rect = new Rect(n[0], n[1], n[2], n[3]) });
		}
	}

	static GameObject Bike(int number, GameObject popup)
	{
		var bike = Engine.Prefab(new GameObject("Bike" + number));
		var player = bike.AddComponent<Player>();
		player.controller = bike.AddComponent<CharacterController>();
		player.controller.size = new Vector3(1, 2, 2);
		player.mesh = bike.AddComponent<MeshRenderer>();
		bike.AddComponent<AudioSource>();
		player.popup = popup;
		// At full input, Bike0 steers at 10 units per second and Bike4 at 14.
		player.speed = 10 + number;
		return bike;
	}

	static GameObject Element(string name, string tag, float width, float length)
	{
		var element = Engine.Prefab(new GameObject(name) { tag = tag });
		var powerUp = element.AddComponent<PowerUp>();
		powerUp.controller = element.AddComponent<CharacterController>();
		powerUp.controller.size = new Vector3(width, 2, length);
		element.AddComponent<MeshRenderer>();
		return element;
	}

	static CallArray Pattern(Spawn[] enemies, params Spawn[] pickups) => new CallArray { enemy_position = enemies, addcall_position = pickups };
}
