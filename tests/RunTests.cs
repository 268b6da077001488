/*
 * Tests a run from choosing a bike to game over and the score list. Most tests ride with Ride,
 * place a pooled car or pickup at z = 20 so that it reaches the bike in a known number of frames,
 * and then check LevelManager, Motobike, Preferences and the rendered screen. A frame is 1/60 s,
 * as the road test's speed / 60 step shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Game
{
	/// <summary>
	/// The speedometer's sprite name, speed0 in normal riding and counting up with turbo.
	/// </summary>
	static string Meter => GameObject.Find("Meter").GetComponent<SpriteRenderer>().sprite.name;

	static RoadElement[] Road => GameObject.Find("Road").GetComponent<RoadController>().roads;

	[Fact]
	public void ABikeChosenOnSelMotorRidesAfterOneSecondOfLoading()
	{
		Do("click MainMenu_Start", "click SelMotor_Bike2");
		Assert.Contains("sprite LoadingScreen loading", Shown);
		// 55 frames is still short of one second, so Loading stays; after 7 more frames (62 in
		// all) the bike rides.
		Do("frames 55");
		Assert.Equal("Loading", Engine.loadedLevel);
		Do("frames 7");
		Assert.NotNull(GameObject.Find("Bike2(Clone)"));
		Assert.Equal(LevelManager.LevelStates.GAME, Level.levelstate);
		Assert.Equal(3, Motobike.life);
		Assert.Contains("sound LevelMusic", Shown);
	}

	[Fact]
	public void KeysSteerTheRightWayAndStopAtTheOuterLanes()
	{
		var bike = Ride(0);
		// 60 frames of holding right reaches the outer lane at x = 4 and goes no further; 120
		// frames of A crosses both other lanes to -4.
		Do("press RightArrow", "frames 60", "release RightArrow");
		Assert.Equal(4, bike.transform.position.x);
		Do("press A", "frames 120", "release A");
		Assert.Equal(-4, bike.transform.position.x);
		Do("key D");
		Assert.True(bike.transform.position.x > -4);
	}

	[Fact]
	public void TiltSteersOnAndroid()
	{
		var bike = Ride(0);
		Application.platform = RuntimePlatform.Android;
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Do("frames 30");
		Assert.Equal(-2.5f, bike.transform.position.x, 2);
	}

	[Fact]
	public void TrafficComesFromAheadInItsLaneAndIsParkedAndReusedOnceItHasPassed()
	{
		Ride(0).Deactivate();
		var cars = Level.enemys.Select(e => GameObject.Find(e.name + "(Clone)").GetComponent<GameElement>()).ToArray();
		// The first car shows once checktime passes 3 s, within about a frame.
		Until(() => cars.Any(c => c.isActive), 400);
		Assert.InRange(Level.checktime, 3, 3.1f);
		var car = cars.First(c => c.isActive);
		Assert.Contains(car.transform.position.x, new[] { -4f, 0f, 4f });
		// Spawned cars start at about z = 350, and a passed car is parked at (50, 0, 0) until it
		// is reused.
		Assert.InRange(car.transform.position.z, 348, 350);
		Until(() => !car.isActive, 600);
		Assert.Equal(new Vector3(50, 0, 0), car.transform.position);
		Until(() => car.isActive, 1200);
		Assert.InRange(car.transform.position.z, 348, 350);
	}

	[Fact]
	public void PickupsAddCoinsOrALifeAndShowAPopupThatGoes()
	{
		Ride(0);
		// Lane 0 is where the bike starts, so a pickup at z = 20 there is collected within 30
		// frames.
		Place("Coin", 0, 20);
		Do("frames 30");
		Assert.Equal(1, Level.coin_count);
		Assert.Contains("text +1", Shown);
		// The +1 popup is gone 50 frames after the coin was placed.
		Do("frames 20");
		Assert.DoesNotContain("text +1", Shown);
		Place("Sack", 0, 20);
		Do("frames 30");
		// A sack adds 10, so 1 + 10 = 11.
		Assert.Equal(11, Level.coin_count);
		Assert.Contains("text +10", Shown);
		Motobike.life = 2;
		Place("HeartPickup", 0, 20);
		Do("frames 30");
		Assert.Equal(3, Motobike.life);
	}

	[Fact]
	public void HeartsComeOnlyWhileALifeIsMissing()
	{
		Ride(0);
		Random.InitState(1);
		var heart = GameObject.Find("HeartPickup(Clone)").GetComponent<GameElement>();
		// Every third call spawns; after 13 coins comes a sack or a heart.
		for (int i = 0; i < 42 * 6; i++) Level.CallAddOn(new Vector3(0, 0, 350));
		// 252 calls make 84 spawns, six rounds of 13 coins and one sack or heart, and with all
		// three lives none of the six was a heart.
		Assert.False(heart.isActive);
		Motobike.life = 2;
		for (int i = 0; i < 42 * 6; i++) Level.CallAddOn(new Vector3(0, 0, 350));
		Assert.True(heart.isActive);
	}

	[Fact]
	public void ACarInTheBikesLaneTakesALifeThenTheBikeSkidsHidesAndComesBack()
	{
		var bike = Ride(0);
		// x = 4 is a lane other than the bike's, so this car passes harmlessly; the truck in lane
		// 0 costs a life.
		Place("Car", 4, 20);
		Do("frames 40");
		Assert.Equal(3, Motobike.life);
		Place("Truck", 0, 20);
		Do("frames 30");
		Assert.Equal(2, Motobike.life);
		Assert.Contains("sprite Heart heart2", Shown);
		Assert.Equal(LevelManager.LevelMode.SKID, Level.levelmode);
		// The skidding bike is hidden by 120 frames and shown again 60 frames later, back in
		// normal mode.
		Do("frames 120");
		Assert.False(bike.mesh.enabled);
		Do("frames 60");
		Assert.True(bike.mesh.enabled);
		Assert.Equal(LevelManager.LevelMode.NORMAL, Level.levelmode);
		Assert.Equal(LevelManager.LevelStates.GAME, Level.levelstate);
	}

	[Fact]
	public void TheLastLifeEndsTheRunAndTheScoreIsKeptAmongTheThreeBest()
	{
		Ride(0);
		Motobike.life = 1;
		Level.coin_count = 7;
		Place("Car", 0, 20);
		// With one life left, 160 frames cover the crash, the skid and the game over screen.
		Do("frames 160");
		Assert.Contains("label Your Score was 7", Shown);
		Assert.Contains("label Your Distance was", Shown);
		Do("click GameOver_toScore");
		Assert.Contains("label         ... 7", Shown);
		Do("click Score_toMenu");
		Assert.Contains("texture MainMenu_Start", Shown);
		// The restart reloads the prefs file, so the score was saved, with the two empty places
		// read as 0.
		Start();
		Assert.Equal(new[] { 7, 0, 0 }, Preferences.Instance.score);
	}

	[Fact]
	public void ScoresAreKeptBestFirst()
	{
		// 3 falls off the three best but is still kept as the last score.
		foreach (int score in new[] { 5, 9, 7, 3 }) Preferences.Instance.InsertScore(score);
		Assert.Equal(new[] { 9, 7, 5 }, Preferences.Instance.score);
		Assert.Equal(3, Preferences.Instance.lastScore);
	}

	[Fact]
	public void ThePauseButtonFreezesTheRunUntilPlayAndItsMenuLeaves()
	{
		Ride(0);
		Do("click Game_PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("texture Pause_Play", Shown);
		Assert.DoesNotContain("sound Bike0(Clone)", Shown);
		float time = Level.checktime;
		// With timeScale 0, checktime does not move during these 60 frames.
		Do("frames 60");
		Assert.Equal(time, Level.checktime);
		Do("click Pause_Play");
		Assert.Equal(LevelManager.LevelStates.GAME, Level.levelstate);
		Assert.Contains("sound Bike0(Clone)", Shown);
		Do("click Game_PauseButton", "click Pause_More");
		Assert.Contains("Chartboost shows more apps", log.ToString());
		Do("click Pause_Menu");
		Assert.Contains("texture MainMenu_Start", Shown);
		// Leaving through the pause menu puts timeScale back to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeAndGoingToTheBackgroundPauseTooButNotDuringASkid()
	{
		Ride(0);
		Do("key Escape");
		Assert.Equal(LevelManager.LevelStates.PAUSE, Level.levelstate);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("sound Bike0(Clone)", Shown);
		// Going to the background while riding pauses again after the next frame.
		Do("click Pause_Play", "background", "frames 1");
		Assert.Equal(LevelManager.LevelStates.PAUSE, Level.levelstate);
		Assert.Equal(0, Time.timeScale);
		Do("click Pause_Play");
		Place("Car", 0, 20);
		// 30 frames after the car at z = 20 the bike is skidding, and Escape then leaves the run
		// going.
		Do("frames 30", "key Escape");
		Assert.Equal(LevelManager.LevelStates.GAME, Level.levelstate);
	}

	[Fact]
	public void AFingerHeldStillTurnsTurboOnUntilItIsLifted()
	{
		Ride(0);
		Do("frames 60");
		float speed = RoadController.roadspeed;
		// A finger held still for 30 frames, half a second, turns turbo on.
		Do("touch Stationary", "frames 30");
		Assert.Equal(LevelManager.LevelMode.TURBO, Level.levelmode);
		// One step up every 0.1 s: four or five in 0.5 s, as the meter's tenth falls.
		Assert.Contains(Meter, new[] { "speed4", "speed5" });
		Assert.Contains("sound MoreSpeed", Shown);
		Assert.True(RoadController.roadspeed > speed);
		Do("touch Ended");
		// Back down one step at a time, speed1 included.
		var steps = Enumerable.Range(0, 40).Select(_ => { Do("frames 1"); return Meter; }).ToArray();
		Assert.Equal(LevelManager.LevelMode.NORMAL, Level.levelmode);
		Assert.Contains("speed1", steps);
		Assert.Equal("speed0", Meter);
		Assert.DoesNotContain("sound MoreSpeed", Shown);
	}

	[Fact]
	public void TheHudCountsCoinsTimeAndDistanceAndTheNeedleTurnsWithSpeed()
	{
		Ride(0).Deactivate();
		float angle = GameObject.Find("needle").transform.localEulerAngles.z;
		Level.coin_count = 4;
		// 360 frames are six seconds, so the time label starts with 6. and the distance has
		// reached 1 KM.
		Do("frames 360");
		Assert.Contains("label 4", Shown);
		Assert.Contains("label 6.", Shown);
		Assert.Contains("label 1KM", Shown);
		Assert.True(GameObject.Find("needle").transform.localEulerAngles.z < angle);
	}

	[Fact]
	public void TheRoadScrollsAtItsSpeedAndStaysWholeOnALongRun()
	{
		Ride(0).Deactivate();
		Do("frames 10");
		var head = Road.OrderBy(r => r.transform.position.z).Last();
		float z = head.transform.position.z, speed = RoadController.roadspeed;
		Do("frames 1");
		// Each frame moves the road by speed / 60, to two decimal places.
		Assert.Equal(z - speed / 60, head.transform.position.z, 2);
		Do("frames 3600");
		var pieces = Road.Select(r => r.transform.position.z).OrderBy(p => p).ToArray();
		Assert.All(Road, r => Assert.True(r.isActive && r.mesh.enabled));
		// After 3600 more frames, a minute, the pieces are still 60 apart with none missing and
		// reach from behind the bike past z = 350.
		for (int i = 1; i < pieces.Length; i++) Assert.Equal(60, pieces[i] - pieces[i - 1], 2);
		Assert.True(pieces[0] < -6 && pieces[^1] > 350);
	}

	[Fact]
	public void EveryThirdLoadOfMainShowsTheAdMobInterstitialAtGameOver()
	{
		// With one life each run ends at the first crash.
		Motobike.lifes = 1;
		var shown = new bool[5];
		// Main loads at the start and after each run, so loads 3 and 6 come after the second and
		// fifth runs.
		for (int play = 0; play < 5; play++)
		{
			Ride(0);
			Place("Car", 0, 20);
			int before = log.ToString().Length;
			Do("frames 160", "click GameOver_toScore", "click Score_toMenu");
			shown[play] = log.ToString().Substring(before).Contains("AdMob shows an interstitial");
		}
		// The menu's own load at the start counts as the first.
		Assert.Equal(new[] { false, true, false, false, true }, shown);
	}
}
