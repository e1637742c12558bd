/*
 * Builds Level1 or FreeDriving and checks GameManager: which vehicle it keeps and where it places
 * it, the level clock, parking, crashes, falling off, the two camera views and how controls pass
 * to the vehicle's body_main. The test sends messages with the send command or calls GameManager's
 * methods directly, and the Recorder added by Level catches what the vehicle gets. Time.deltaTime
 * stays at 1/60 s, so 60 frames are one second.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameManagerTests : GameTest {

	[Fact]
	public void StartsTheLevelWithTheChosenVehicle () {
		LevelManager.selectedVehicleIndex = 5;
		Play("scene Level1", "frames 1");
		Transform body = GameObject.Find("Vehicle5").transform.FindChild("body_main");
		Assert.Equal(GameObject.Find("StartPoint").transform.position, body.position);
		Assert.Same(body.FindChild("CameraTarget"), Find<MouseOrbit>("Main Camera").target);
		Assert.False(body.FindChild("RearMirror").renderer.enabled);
		// GameObject.Find skips destroyed objects, so null means that no live Vehicle0 is left
		// beside the chosen Vehicle5.
		Assert.Null(GameObject.Find("Vehicle0"));
		// barrierDelay is static and outlives the scene. Loading again with vehicle 2 gives 0, so
		// it is set on each start, not left at 1.5.
		Assert.Equal(1.5f, LevelManager.barrierDelay);
		LevelManager.selectedVehicleIndex = 2;
		Play("scene Level1", "frames 1");
		Assert.Equal(0, LevelManager.barrierDelay);
	}

	[Fact]
	public void TheBestTimeKeyIsOffsetByTwoFromTheBuildIndex () {
		PlayerPrefs.SetInt("levelbesttime0", 42);
		Play("scene Level1", "frames 1");
		// levelBestTime is private, so it is read by reflection. The saved 42 is already in it
		// after the first frame.
		Assert.Equal(42, typeof(GameManager).GetField("levelBestTime", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Manager));
	}

	[Fact]
	public void TheClockCountsDownToTimeUpButNotInFreeDriving () {
		Level("Level1");
		Manager.levelTime = 1;
		// 31 frames are about 0.52 s, 131 about 2.18 s, and the 4000 frames of FreeDriving about
		// 66.7 s, none of which ends that level.
		Play("frames 31");
		Assert.Equal(1, Manager.getTimeLeft());
		Assert.False(Manager.isTimeisUp());
		Play("frames 100");
		Assert.Equal(0, Manager.getTimeLeft());
		Assert.True(Manager.isTimeisUp());
		Play("scene FreeDriving", "frames 4000");
		Assert.False(Manager.isTimeisUp());
	}

	[Fact]
	public void TheClockTruncatesAndStandsStillWhileSettingsAreOpen () {
		Level("Level1");
		Play("frames 25");
		Assert.Equal(60, Manager.getTimeLeft());
		// While the settings are open for 120 frames (2 s) the time left stays at 60.
		Manager.setSettingsActive(true);
		Play("frames 120");
		Manager.setSettingsActive(false);
		Play("frames 1");
		Assert.Equal(60, Manager.getTimeLeft());
	}

	[Fact]
	public void ParkingInTwoSpotsCompletesTheLevelAndBrakes () {
		Recorder vehicle = Level("Level1");
		Play("frames 1", "send GameManager parkingSpotEnter", "send GameManager parkingSpotEnter", "frames 1");
		Assert.True(Manager.isLevelCompleted());
		Assert.True(vehicle.brake);
	}

	[Fact]
	public void OneSpotOrATurningVehicleDoesNotComplete () {
		Level("Level1");
		Play("frames 1", "send GameManager parkingSpotEnter", "frames 1");
		Assert.False(Manager.isLevelCompleted());
		// The coming entry makes two, as in the test before. Only the turning rate, 0.01 on y,
		// keeps the level from completing.
		GameObject.Find("body_main").transform.rigidbody.angularVelocity = new Vector3(0, 0.01f, 0);
		Play("send GameManager parkingSpotEnter", "frames 1");
		Assert.False(Manager.isLevelCompleted());
	}

	[Fact]
	public void ACrashFreezesTheVehicleAndStopsTheBarriersButNotInFreeDriving () {
		Level("Level1");
		Play("frames 90", "send GameManager crash");
		Transform barrier = GameObject.Find("Barrier").transform, bollard = GameObject.Find("Bollard").transform;
		// Read after the crash, so any movement in the next 30 frames would change them.
		float angle = barrier.eulerAngles.z, height = bollard.position.y;
		Play("frames 30");
		Assert.True(Manager.isCrashed());
		Assert.True(GameObject.Find("body_main").transform.rigidbody.freezeRotation);
		Assert.Equal(angle, barrier.eulerAngles.z);
		Assert.Equal(height, bollard.position.y);
		Play("scene FreeDriving", "frames 1", "send GameManager crash");
		Assert.False(Manager.isCrashed());
	}

	[Fact]
	public void FallingOffReloadsTheLevel () {
		Play("scene Level1", "frames 1");
		GameManager before = Manager;
		// After Vehicle0 is moved down to y -1, one frame loads Level1 again. Engine.Load destroys
		// the old scene, so the GameManager found afterwards is another object.
		Play("move Vehicle0 0 -1 0", "frames 1");
		Assert.NotSame(before, Manager);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void TheDriverViewShowsTheMirrorsAndTheChaseViewHidesThem () {
		Level("Level1");
		Play("frames 1", "send GameManager setCamType 1");
		Transform body = GameObject.Find("body_main").transform;
		Assert.Equal(1, Manager.getCamType());
		// Camera.main is the first enabled camera, so its fov shows whichever camera the view
		// leaves enabled: 75 in the driver view and 65 in the chase view.
		Assert.Equal(75, Camera.main.fov);
		Assert.True(body.FindChild("RearMirrorLeft").renderer.enabled);
		// The main camera's Recorder catches setFrontCamHeight, which carries FrontCamPos's world
		// height.
		Assert.Equal(body.FindChild("FrontCamPos").position.y, Find<Recorder>("Main Camera").frontCamHeight);
		Play("send GameManager setCamType 0");
		Assert.Equal(65, Camera.main.fov);
		Assert.False(body.FindChild("RearMirrorLeft").renderer.enabled);
	}

	[Fact]
	public void ControlsReachTheVehicle () {
		Recorder vehicle = Level("Level1");
		Play("frames 1");
		vehicle.got.Clear();
		SendAllControls();
		Assert.Equal(new[] { "setSteer", "setBrake", "setAccel", "gearUp", "gearDown", "setGearForward", "setGearBackward" }, vehicle.got);
		Assert.Equal(0.5f, vehicle.steer);
		Assert.Equal(0.3f, vehicle.accel);
	}

	[Fact]
	public void ABlockDropsTheControlsButSetAccelBrakesAndSettingsLeaveTheGearDirection () {
		Recorder vehicle = Level("Level1");
		Play("frames 1");
		Manager.setSettingsActive(true);
		vehicle.got.Clear();
		SendAllControls();
		Assert.Equal(new[] { "setBrake", "setGearForward", "setGearBackward" }, vehicle.got);
		// brake ends true although setBrake(false) was the brake message sent.
		Assert.True(vehicle.brake);
		Manager.setSettingsActive(false);
		Manager.crash();
		vehicle.got.Clear();
		SendAllControls();
		Assert.Equal(new[] { "setBrake" }, vehicle.got);
	}

	/// <summary>
	/// Sends every control once in a fixed order, so the recorded names can be compared in order.
	/// </summary>
	private static void SendAllControls () {
		GameManager m = Manager;
		m.setSteer(0.5f);
		m.setBrake(false);
		m.setAccel(0.3f);
		m.gearUp();
		m.gearDown();
		m.gearForward();
		m.gearBackward();
	}
}
