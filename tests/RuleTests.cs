/*
 * Checks the branches behind the jobs: parking conditions, pedal and steering rules per
 * controller, mute, level-up limits, record keeping and traffic recovery. Most tests start with
 * Session.Play and then use Then or set game fields directly to reach a case. Some set fields such
 * as car.brake or ai.curentObj, or call levelUpValueSet, to reach a state that no command
 * produces.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void ParkingNeedsAllFourWheelsOnTheBayAndStillness()
	{
		// Car0 faces -x: its front wheels at x - 0.5 on the bay, its rear ones at x + 0.5 off it.
		Play(Stage1, Collect, Do("move Car0 -35.5 -2.4 -25", "run 5"));
		// At x -35.5 the rear wheels sit at -35, off the bay, so five seconds leave health at 0.
		// At -36 all four wheels, at -36.5 and -35.5, are over it. Each wheel finds the ground
		// with a downward ray of radius plus suspensionDistance.
		CarParking parking = On<CarParking>("MainCamera");
		Assert.Equal(0, parking.health);
		Assert.False(parking.parkingbarshow.activeInHierarchy);
		Then(Do("move Car0 -36 -2.4 -25", "run 2"));
		Assert.True(parking.health > 0);
		Assert.True(parking.parkingbarshow.activeInHierarchy);
		// Any velocity, even 1 along z, empties the bar at once.
		Then(Do("velocity Car0 0 0 1", "run 0.1"));
		Assert.Equal(0, parking.health);
		Assert.False(parking.parkingbarshow.activeInHierarchy);
	}

	[Fact]
	public void NoParkingAfterTheFifthCrash()
	{
		Play(Stage1, Collect);
		// Five crashes into traffic; after these, parking on the bay must not start.
		for (int n = 0; n < 5; n++)
			Then(Do("hit Car0 AICar", "run 0.1"));
		Then(OnBay1);
		Assert.Equal(0, On<CarParking>("MainCamera").health);
		Assert.False(On<CarDriver>("Car0").FireWorks.activeInHierarchy);
	}

	[Fact]
	public void PedalsBrakeFirstWhileRollingTheOtherWayAndCoastPastTopSpeed()
	{
		// Car0 faces -x, so +x is backwards. Each brake follows a frame of drive the other way.
		Play(Stage1, Do("key down", "run 0.1", "unkey down", "velocity Car0 2 0 0", "key up", "run 0.1"));
		// WheelCollider.rpm is the body's velocity along the wheel's forward axis divided by 2πr,
		// times 60. With radius 0.5 and the wheel facing -x, a velocity of (2, 0, 0) gives about
		// -38.2, which counts as rolling backwards.
		CarDriver car = On<CarDriver>("Car0");
		Assert.Equal(50, car.FrontLeftWheel.brakeTorque);
		Assert.Equal(0, car.RearLeftWheel.motorTorque);
		Then(Do("velocity Car0 0 0 0", "run 0.1", "unkey up", "velocity Car0 -2 0 0", "key down", "run 0.1"));
		Assert.Equal(50, car.RearRightWheel.brakeTorque);
		Assert.Equal(0, car.FrontLeftWheel.motorTorque);
		// A speed of 100 is past top speed, so the car coasts on a brake of 30 with no torque.
		Then(Do("velocity Car0 100 0 0", "run 0.1"));
		Assert.Equal(30, car.RearRightWheel.brakeTorque);
		Assert.Equal(0, car.FrontRightWheel.motorTorque);
		// The brake field is set directly, since no key reaches that branch.
		car.brake = true;
		Then(Do("unkey down", "run 0.1"));
		Assert.Equal(50, car.RearLeftWheel.brakeTorque);
		Assert.Equal(30, car.FrontLeftWheel.brakeTorque);
		Then(Do("click CarDriver.breakCar"));
		Assert.Equal(25000, car.FrontLeftWheel.brakeTorque);
	}

	[Fact]
	public void ArrowSteeringLockFallsWithSpeed()
	{
		Play(Do("pref Controller 1"), Stage1, Do("key left", "run 0.1"));
		CarDriver car = On<CarDriver>("Car0");
		// At rest the arrow keys give the full -30 degree lock.
		Assert.Equal(-30, car.FrontLeftWheel.steerAngle, 3);
		Then(Do("velocity Car0 -20 0 0", "run 0.1"));
		// At a speed of 20 the lock eases by 25 × 20 / 300 × 2.8 ≈ 4.67, to about -25.33.
		Assert.Equal(-30 + 25 * 20 / 300f * 2.8f, car.FrontLeftWheel.steerAngle, 3);
		Then(Do("unkey left", "click CarDriver.touchDownRight", "velocity Car0 -150 0 0", "run 0.1"));
		// At 150 the right-hand lock has fallen to 5.
		Assert.Equal(5, car.FrontRightWheel.steerAngle, 3);
	}

	[Fact]
	public void EachControllerSteersItsOwnWay()
	{
		Play(Do("pref Controller 2"), Stage1, Do("tilt 0.4", "run 0.1"));
		// A tilt of 0.4 steers 20 degrees.
		Assert.Equal(20, On<CarDriver>("Car0").FrontLeftWheel.steerAngle, 3);

		// The wheel: released, both checks clear and the car straightens.
		Play(Stage1, Do("key left", "click SteeringWheel.touchDownWheel", "pointer 400", "run 0.1"));
		CarDriver car = On<CarDriver>("Car0");
		// The wheel dragged to 400 wins over the held left key: only rightCheck is set.
		Assert.True(car.rightCheck && !car.leftCheck);
		Assert.Equal(30, car.FrontLeftWheel.steerAngle, 3);
		Then(Do("click SteeringWheel.touchUpWheel", "run 0.1"));
		Assert.False(car.rightCheck);
		Assert.Equal(0, car.FrontLeftWheel.steerAngle);

		// Out of range: the scene's controls stay and nothing steers.
		Play(Do("pref Controller 5"), Stage1, Do("key left", "run 0.1"));
		// An unknown controller hides none of the scene's controls.
		Assert.True(On<RawImage>("Wheel").enabled && On<RawImage>("Left").enabled);
		Assert.Equal(0, On<CarDriver>("Car0").FrontLeftWheel.steerAngle);
	}

	[Fact]
	public void MutedGamePlaysNoClickSound()
	{
		Play(Do("pref sound1 1"), Stage1, Do("click PlayArea.PauseClick"));
		Assert.False(On<AudioSource>("BTSound").isPlaying);
	}

	[Fact]
	public void LevelUpStopsAtTwentyFiveAndNeverLowersTheUnlock()
	{
		// Run 0.2 seconds so the stage's scripts have started before levelUpValueSet is called
		// directly.
		Play(Do("pref unlockLevel 10", "pref ParkingPlace 3", "load Loading", "run 0.2"));
		PlayArea area = On<PlayArea>("MainCamera");
		area.levelUpValueSet();
		Assert.Equal(4, PlayerPrefs.GetInt("ParkingPlace"));
		Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
		Then(Do("pref ParkingPlace 25"));
		area.levelUpValueSet();
		Assert.Equal(25, PlayerPrefs.GetInt("ParkingPlace"));
	}

	[Fact]
	public void SlowerWinKeepsTheRecordAndRetryReplaysTheStage()
	{
		// The stored records, 64 points and 1 second, beat this win's 61 and 4, so they must
		// survive.
		Play(Do("pref HighScore1 64", "pref BestTime1 1"), Stage1, Collect, OnBay1, Do("run 5"));
		Assert.Equal(64, PlayerPrefs.GetInt("HighScore1"));
		Assert.Equal("00:01", On<Text>("BestTime").text);
		Then(Do("click PlayArea.RetryClick", "run 0.2"));
		Assert.Equal(1, PlayerPrefs.GetInt("ParkingPlace"));
		// Retry reloads stage 1 with the clock back at 65.
		Assert.Equal(65, On<Timer>("MainCamera").i);
	}

	[Fact]
	public void TrafficLoopsSlowsAndGoesBackOnlyWhenStuckAndFree()
	{
		Play(Stage1);
		AICar ai = On<AICar>("AICar");
		// Starting at index 2 and placed near its waypoint, the car wraps back to index 0.
		ai.curentObj = 2;
		Then(Do("move AICar -5 -2.4 4.5", "run 0.1"));
		Assert.Equal(0, ai.curentObj);
		Then(Do("move AICar 5 -2.4 -10", "velocity AICar 0 0 2", "run 0.1"));
		// Rolling at 2 along +z near this waypoint, the car brakes at 30.
		Assert.Equal(30, ai.RearLeftWheel.brakeTorque);
		Then(Do("velocity AICar 0 0 0", "move AICar 3 -2.4 0", "enter AICar Car0", "run 31"));
		// While blocked by the player's car it stays put, even after 31 seconds.
		Assert.Equal(new Vector3(3, -2.4f, 0), GameObject.Find("AICar").transform.position);
		Then(Do("exit AICar Car0", "run 15"));
		// Once free and stuck long enough, the car is set back to this point.
		Assert.Equal(new Vector3(-5, -2.4f, -12), GameObject.Find("AICar").transform.position);
	}
}
