/*
 * Checks the moving scenery of Level1 and the small scripts around the vehicle and camera: the
 * barrier and bollard cycles counted in frames, touch zoom of the follow camera, the rear mirror,
 * the frame counter and the rear wheel. With deltaTime fixed at 1/60 s, each 60 frames is one
 * second of game time.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest {

	[Fact]
	public void TheBarrierSwingsUpWaitsAndSwingsBack () {
		Play("scene Level1", "frames 245");
		Transform barrier = GameObject.Find("Barrier").transform;
		Assert.Equal(90, barrier.eulerAngles.z);
		Play("frames 150");
		Assert.Equal(90, barrier.eulerAngles.z);
		Play("frames 250");
		Assert.Equal(0, barrier.eulerAngles.z);
	}

	[Fact]
	public void TheBarrierStopsAtZeroPastTheWrapAndWaitsLongerWithTheDelay () {
		LevelManager.selectedVehicleIndex = 5;
		Play("scene Level1");
		// Set after the scene is built but before its first frame runs.
		Find<AutoBarrier>("Barrier").animSpeed = 0.7f;
		Play("frames 400");
		Transform barrier = GameObject.Find("Barrier").transform;
		Assert.Equal(90, barrier.eulerAngles.z);
		Play("frames 300");
		// With vehicle 5, barrierDelay is 1.5, and at 0.7 speed the barrier still reads exactly 0
		// after 300 more frames.
		Assert.Equal(0, barrier.eulerAngles.z);
	}

	[Fact]
	public void TheBollardRisesTo04WaitsAndSinksBack () {
		Play("scene Level1", "frames 100");
		Transform bollard = GameObject.Find("Bollard").transform;
		Assert.Equal(0.4f, bollard.position.y);
		Play("frames 120");
		Assert.Equal(0.4f, bollard.position.y);
		Play("frames 150");
		Assert.Equal(0, bollard.position.y);
	}

	[Fact]
	public void TouchesOnTheRightZoomTheFollowCamera () {
		Play("scene Level1");
		SmoothFollow follow = Find<SmoothFollow>("FollowCamera");
		Play("frames 1", "touch 600 400 began", "frames 10");
		Assert.Equal(5, follow.height, 3);
		Assert.Equal(3, follow.distance, 3);
		// The SmoothFollow stub offsets the camera by -distance along the target's yaw, so x being
		// the target's x - 3 means a yaw of 90.
		Assert.Equal(follow.target.position.y + 5, follow.transform.position.y, 3);
		Assert.Equal(follow.target.position.x - 3, follow.transform.position.x, 3);
		Play("frames 100");
		Assert.InRange(follow.height, 8, 8.1f);
		Assert.InRange(follow.distance, 0.9f, 1);
		// A touch lower on the right side reverses the zoom: height drops toward 1 and distance
		// grows past 6.
		Play("touch 600 260 began", "frames 100");
		Assert.InRange(follow.height, 0.9f, 1);
		Assert.InRange(follow.distance, 6, 6.1f);
	}

	[Fact]
	public void TheMirrorSitsAboveFrontCamPosAndWaitsForAGameManager () {
		Play("scene Level1", "frames 1");
		Transform body = GameObject.Find("body_main").transform;
		Assert.Equal(body.FindChild("FrontCamPos").position.y + 0.3f, body.FindChild("RearMirror").position.y, 4);
		Play("scene LevelMenu");
		GameObject mirror = new GameObject("RearMirror");
		mirror.AddComponent<RearMirror>();
		// With no GameManager in LevelMenu, two frames leave the mirror at y 0.
		Play("frames 2");
		Assert.Equal(0, mirror.transform.position.y);
	}

	[Fact]
	public void TheCounterShowsTheMeanFpsOrDisablesItselfWithoutAGUIText () {
		Play("scene Level1", "frames 31");
		// Every frame lasts exactly 1/60 s, so the mean rate shows as 60.00.
		Assert.Equal("60.00", GameObject.Find("FPS").transform.guiText.text);
		FramesPerSecond bare = new GameObject("Bare").AddComponent<FramesPerSecond>();
		Play("frames 1");
		// Without a GUIText the counter turns itself off in its first frame.
		Assert.False(bare.enabled);
	}

	[Fact]
	public void TheRearWheelSpinsWithThePedalsRpm () {
		Play("scene Level1", "frames 1", "send Controls setRpm 60", "frames 1");
		Assert.Equal(5, GameObject.Find("RearWheel").transform.eulerAngles.x, 3);
	}
}
