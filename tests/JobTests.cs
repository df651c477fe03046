/*
 * Each test plays the game end to end through typed host commands. Session.Play resets the static
 * world, loads Splash and runs the given command groups; Then runs more groups in the same world
 * and returns only the text printed during that call. Do groups command lines, and Stage1, Collect
 * and OnBay1 are shared runs. On finds an active object by name and returns its first component of
 * the type, so naming a hidden or destroyed object makes On throw rather than return null.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>One test for each job in JOBS.md.</summary>
public class JobTests
{
	[Fact]
	public void StageStartHidesTheBannerAndLoadsTheLevel()
	{
		// The returned text is only what this Play printed, so the ad line must come from this
		// load.
		string output = Play(Do("pref ParkingPlace 1", "load Loading", "run 0.1"));
		Assert.Contains("Ad: banner hidden", output);
		Assert.Equal("Level1", Engine.scene);
	}

	[Fact]
	public void StageSetUpPlacesTheChosenCarAndShowsThisStageOnly()
	{
		Play(Do("pref ParkingPlace 3", "pref MyCar 1", "load Loading", "run 0.1"));
		// GameObject.Find skips inactive and destroyed objects, so null means Car0 is hidden or
		// gone, not that it was never built.
		Assert.Null(GameObject.Find("Car0"));
		Transform car = GameObject.Find("Car1").transform;
		Assert.Equal(new Vector3(-25.341f, -2.11f, -8.49f), car.position);
		Assert.NotNull(GameObject.Find("Decoration2"));
		Assert.Null(GameObject.Find("Decoration1"));
		Assert.Equal(2, PlayerPrefs.GetInt("Boy"));
		Assert.Equal(1, PlayerPrefs.GetInt("Girl"));
		GameObject cam = GameObject.Find("MainCamera");
		Assert.Equal(69, cam.GetComponent<Timer>().i);
		Assert.Equal(69, cam.GetComponent<GameOver>().tTime);
		Assert.Equal(69, cam.GetComponent<GameOver>().starscore);
		Assert.Equal(69, cam.GetComponent<PlayArea>().time);
		// The third argument rounds both values to three decimals before comparing, which absorbs
		// float error in the camera's follow position.
		Assert.Equal(car.position.y + 3, cam.transform.position.y, 3);
		Assert.Null(GameObject.Find("Points1"));
		// GetComponentsInChildren counts the object itself and only its active descendants, so
		// inactive point colliders are not counted here.
		Assert.Single(GameObject.Find("Points3").transform.GetComponentsInChildren<Collider>());
		Assert.Equal("03", On<Text>("CheckPoints").text);
		Assert.Null(GameObject.Find("Park3"));
	}

	[Fact]
	public void HudShowsTargetTimeRecordsControlsAndMusic()
	{
		// BestTime1 of 125 seconds is 2 minutes 5 seconds, which the HUD shows as "02:05".
		string output = Play(Do("pref HighScore1 50", "pref BestTime1 125", "pref Controller 1", "pref soundImage 1"), Stage1);
		Assert.Equal("01:05", On<Text>("TargetTime").text);
		Assert.Equal("50", On<Text>("HighScore").text);
		Assert.Equal("02:05", On<Text>("BestTime").text);
		Assert.Equal("Level1", On<RawImage>("LevelNoFailed").texture.name);
		Assert.False(On<RawImage>("Wheel").enabled);
		Assert.True(On<RawImage>("Left").enabled && On<RawImage>("Right").enabled);
		Assert.Equal("MusicOff", On<RawImage>("MusicOnOff").texture.name);
		// With soundImage 1 stored, both music tracks stay silent; the button texture and the
		// tracks agree.
		Assert.False(On<AudioSource>("playarea1").isPlaying || On<AudioSource>("playarea2").isPlaying);
		Assert.Contains("Ad: banner shown", output);
	}

	[Fact]
	public void DrivingSetsTorqueSteeringAndTheDriversAnimation()
	{
		Play(Stage1, Do("key up", "run 0.1"));
		CarDriver car = On<CarDriver>("Car0");
		Assert.Equal(300, car.RearLeftWheel.motorTorque);
		Assert.Equal(0, car.FrontLeftWheel.brakeTorque);
		// Then keeps the world from Play, so this and later steps act on the same car and wheels.
		Then(Do("unkey up", "click CarDriver.touchDownBack", "run 0.1"));
		Assert.Equal(-150, car.FrontRightWheel.motorTorque);
		Assert.Equal(1, On<Animator>("Driver").GetInteger("back"));
		// Pointer -100 drags the held steering wheel to the left, giving the -15 degree lock
		// checked below.
		Then(Do("click CarDriver.touchUpBack", "click SteeringWheel.touchDownWheel", "pointer -100", "run 0.1"));
		Assert.Equal(-15, car.FrontLeftWheel.steerAngle, 3);
		Assert.Equal(30, car.RearRightWheel.brakeTorque);
		Assert.Equal(car.FrontLeftWheel.transform.position.y - 0.2f, car.FL.position.y, 3);
	}

	[Fact]
	public void CheckpointsCountUpAndTheLastShowsTheBay()
	{
		// The name after Car0 is the touched object, and it may contain spaces.
		Play(Stage1, Do("enter Car0 Particle System 1", "run 0.1"));
		Assert.Equal("01", On<Text>("CollectedPoints").text);
		Assert.True(On<Animation>("CheckPointCollected").IsPlaying("CollectedPoints"));
		Assert.True(On<AudioSource>("PointCollectSound").isPlaying);
		// One checkpoint is taken, and exactly one active collider is left under Points1.
		Assert.Single(GameObject.Find("Points1").transform.GetComponentsInChildren<Collider>());
		Assert.Null(GameObject.Find("Park1"));
		// The bay stays hidden until Collect's further entries have been made.
		Then(Collect);
		Assert.NotNull(GameObject.Find("Park1"));
	}

	[Fact]
	public void ParkingFillsTheBarWinsAndStoresTheRecord()
	{
		// OnBay1 puts Car0 on the first bay and waits 4.5 seconds with no velocity, long enough to
		// fill the parking bar.
		Play(Stage1, Collect, OnBay1);
		CarDriver car = On<CarDriver>("Car0");
		Assert.True(car.FireWorks.activeInHierarchy);
		Assert.True(On<AudioSource>("GameWin").isPlaying);
		Assert.False(car.enabled);
		Assert.False(On<Timer>("MainCamera").timemilli);
		// The dialog and the saved records appear only after these five further seconds.
		Then(Do("run 5"));
		Assert.True(On<PlayArea>("MainCamera").LevelCompletedAlert.enabled);
		Assert.Equal(61, PlayerPrefs.GetInt("HighScore1"));
		Assert.Equal(4, PlayerPrefs.GetInt("BestTime1"));
		Assert.Equal("00:04", On<Text>("BestTime").text);
		Assert.Equal(2, PlayerPrefs.GetInt("ParkingPlace"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
	}

	[Fact]
	public void FifthCrashFailsTheLevel()
	{
		Play(Stage1);
		for (int n = 0; n < 4; n++)
			Then(Do("hit Car0 Lamp", "run 0.1"));
		// Four crashes leave 0.2 of the life bar. The stub's Scrollbar clamps size to 0..1, so the
		// value checked is the game's own. The fifth crash below fails the level.
		Assert.Equal(0.2f, On<Scrollbar>("LifeBar").size, 3);
		Then(Do("hit Car0 Building", "run 0.1"));
		Assert.True(On<RawImage>("Crashed").enabled);
		Assert.False(On<Timer>("MainCamera").timemilli);
		// A fresh capture, so the interstitial line must be printed within this one second.
		string output = Then(Do("run 1"));
		Assert.True(On<PlayArea>("MainCamera").LevelFailedAlert.enabled);
		Assert.Contains("Ad: interstitial shown", output);
		Assert.True(On<AudioSource>("GameOver").isPlaying);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TimeRunsOutAndFailsTheLevel()
	{
		// After 60 seconds the clock reads 00:05, so stage 1 starts it at 65 seconds, matching the
		// 01:05 target.
		Play(Stage1, Do("run 60"));
		Assert.Equal("00:05", On<Text>("Time").text);
		Then(Do("run 5"));
		Assert.True(On<RawImage>("TimesUp").enabled);
		// TimesUp shows first; the failed dialog waits for the next second.
		Assert.False(On<PlayArea>("MainCamera").LevelFailedAlert.enabled);
		Then(Do("run 1"));
		Assert.True(On<PlayArea>("MainCamera").LevelFailedAlert.enabled);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseHoldsTheClockAndDialogsNavigate()
	{
		// Pausing sets Time.timeScale to 0, so the three seconds run here leave the timer at 65.
		Play(Stage1, Do("click PlayArea.PauseClick", "run 3"));
		PlayArea area = On<PlayArea>("MainCamera");
		Assert.True(area.Pause.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(65, On<Timer>("MainCamera").i);
		Assert.True(On<AudioSource>("BTSound").isPlaying);
		Then(Do("click PlayArea.ResumeClick", "run 1.1", "click PlayArea.rateclick"));
		// After resuming, 1.1 seconds take exactly one second off the count, from 65 to 64.
		Assert.Equal(64, On<Timer>("MainCamera").i);
		Assert.True(area.RateAlert.enabled);
		Then(Do("click PlayArea.ratemaybeclick"));
		Assert.True(area.LevelFailedAlert.enabled && !area.RateAlert.enabled);
		Assert.Contains("Ad: rate page opened", Then(Do("click PlayArea.rateusclick")));
		Then(Do("click PlayArea.selectlevelclick", "run 0.1"));
		Assert.Equal("ChooseLevel", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectLevel"));
	}

	[Fact]
	public void MusicButtonMutesAndStoresTheChoice()
	{
		Play(Stage1, Do("click PlayArea.musicOnOff"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound1"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundImage"));
		Assert.Equal("MusicOff", On<RawImage>("MusicOnOff").texture.name);
		Assert.False(On<AudioSource>("playarea1").isPlaying || On<AudioSource>("playarea2").isPlaying);
		Then(Do("click PlayArea.musicOnOff"));
		Assert.Equal("MusicOn", On<RawImage>("MusicOnOff").texture.name);
		Assert.True(On<AudioSource>("playarea1").isPlaying || On<AudioSource>("playarea2").isPlaying);
	}

	[Fact]
	public void ResetCarPutsTheCarOnTheNearestRoadPoint()
	{
		// From (19, 4, 1) the nearest road point is (20, -2.4, 0). Resetting moves the car there
		// and clears the velocity the host gave it.
		Play(Stage1, Do("move Car0 19 4 1", "velocity Car0 3 0 0", "click PlayArea.ResetCar"));
		Assert.Equal(new Vector3(20, -2.4f, 0), GameObject.Find("Car0").transform.position);
		Assert.Equal(Vector3.zero, On<Rigidbody>("Car0").velocity);
		// The road points' parent is no road point.
		Then(Do("move Car0 -12 4 10", "click PlayArea.ResetCar"));
		Assert.Equal(new Vector3(-20, -2.4f, 0), GameObject.Find("Car0").transform.position);
	}

	[Fact]
	public void CameraButtonAlternatesTheFollowDistance()
	{
		Play(Stage1, Do("click PlayArea.CameraClick", "run 0.1"));
		Transform car = GameObject.Find("Car0").transform;
		// Car0 faces -x, so a camera 1.1 further along +x sits behind it.
		Assert.Equal(car.position.x + 1.1f, GameObject.Find("MainCamera").transform.position.x, 3);
		Then(Do("click PlayArea.CameraClick"));
		Assert.Equal(1.5f, On<CarCamera>("MainCamera").distance);
	}

	[Fact]
	public void MiniMapStaysSquareInPixels()
	{
		Play(Stage1, Do("screen 1920 1080", "run 0.1"));
		Rect r = On<Camera>("MapCamera").rect;
		// Camera.rect is a fraction of the screen, so equal pixel sides need width × 1920 = height
		// × 1080. For example, a height of 0.3 is 324 pixels, so the width must be 0.16875.
		Assert.Equal(r.width * 1920, r.height * 1080, 2);
	}

	[Fact]
	public void BackgroundFillsAndButtonsFitBothWays()
	{
		// A root canvas's RectTransform.rect is the whole screen, so the background must match
		// 2064 × 900 in both directions.
		Play(Stage1, Do("screen 2064 900", "run 0.1"));
		Assert.Equal(2064, On<RectTransform>("Background").sizeDelta.x);
		Assert.Equal(900, On<RectTransform>("Background").sizeDelta.y);
		Assert.Equal(300, On<RectTransform>("Wheel").sizeDelta.x);
	}

	[Fact]
	public void TrafficSteersToItsWaypointsAndHoldsForThePlayer()
	{
		// From its start the car heads for the first waypoint, not for the group's origin ahead.
		Play(Stage1);
		AICar ai = On<AICar>("AICar");
		Assert.True(ai.FrontLeftWheel.steerAngle > 0);
		// Near the first waypoint the car moves on to index 1 and drives with a torque of 20.
		Then(Do("move AICar 5 -2.4 -8.5", "run 0.1"));
		Assert.Equal(1, ai.curentObj);
		Assert.Equal(20, ai.RearLeftWheel.motorTorque);
		// Touching the player's car makes the traffic car brake at 200.
		Then(Do("enter AICar Car0", "run 0.1"));
		Assert.Equal(200, ai.RearLeftWheel.brakeTorque);
	}

	[Fact]
	public void BoyCheersWhileTheCarIsNear()
	{
		Play(Stage1);
		Assert.True(On<Animation>("Boy").IsPlaying("BoyClapping"));
		// At the origin the car is out of the boy's range. Animation.Stop clears the clip only
		// when it is the one playing, so IsPlaying then turns false.
		Then(Do("move Car0 0 -2.4 0", "run 0.1"));
		Assert.False(On<Animation>("Boy").IsPlaying("BoyClapping"));
	}

	[Fact]
	public void OneSoundManagerLivesAcrossLoads()
	{
		Play(Stage1);
		BGSound first = On<BGSound>("forSound");
		Assert.True(On<AudioSource>("StartPlaySound").isPlaying);
		// The exclusive or requires exactly one of the two tracks to be playing.
		Assert.True(On<AudioSource>("playarea1").isPlaying ^ On<AudioSource>("playarea2").isPlaying);
		Then(Do("load Splash", "run 0.1"));
		Assert.Same(first, On<BGSound>("forSound"));
		Assert.Same(first, BGSound.Instance);
		// A second sound manager created by the reload would show up in this name count, even
		// though it would be a different object from first.
		Assert.Single(Engine.Objects, g => g.name == "forSound");
	}
}
