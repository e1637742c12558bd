/*
 * Plays Level1 through scripted touches and frames and checks the steering wheel, pedals and gear
 * lever, and what reaches the vehicle's body_main, where Level puts a Recorder before the first
 * frame. The Input stub keeps a held finger from frame to frame as Stationary, so "frames n" holds
 * a drag or pedal that long, and a touch is Began only in its first frame. A few tests call
 * SteeringWheel and BusBackController methods directly, with no frame between.
 */
using UnityEngine;
using Xunit;

public class ControlsTests : GameTest {

	/// <summary>
	/// Looked up on each use, so after a test builds the level again it reaches the new scene's
	/// wheel.
	/// </summary>
	private static SteeringWheel Wheel { get { return Find<SteeringWheel>("Controls"); } }

	/// <summary>
	/// A drag on an 800x480 screen from the wheel's top left to its top right, whose centre is at
	/// (163, 173).
	/// </summary>
	private static void DragClockwise () {
		// The first frame runs Start on every behaviour before the finger lands. The finger then
		// begins, and in the next frame it moves 120 pixels right at y 250.
		Play("frames 1", "touch 100 250 began", "frames 1", "touch 220 250 moved", "frames 1");
	}

	[Fact]
	public void ADragClockwiseTurnsTheWheelRightAndItSpringsBack () {
		Recorder vehicle = Level("Level1");
		DragClockwise();
		// Compared to 4 decimals. steer is expected to be the wheel's angle times 0.004, so the
		// vehicle gets a scaled angle, not the raw drag.
		Assert.Equal(0.7f + 40 / 60f, Wheel.angle, 4);
		Assert.Equal((0.7f + 40 / 60f) * 0.004f, vehicle.steer, 6);
		Play("touch", "frames 1");
		Assert.Equal(0, Wheel.angle);
	}

	[Fact]
	public void CounterClockwiseAcrossRegionsOrWithinOneTurnsLeft () {
		Level("Level1");
		// Right to left mirrors DragClockwise: -1.3667 is -(0.7 + 40/60). Moving further doubles
		// it, and coming back to (100, 250) returns it to -1.3667, so the angle follows where the
		// finger is rather than adding up.
		Play("frames 1", "touch 220 250 began", "frames 1", "touch 100 250 moved", "frames 1");
		Assert.Equal(-1.3667f, Wheel.angle, 4);
		Play("touch 90 240 moved", "frames 1");
		Assert.Equal(-2.7333f, Wheel.angle, 4);
		Play("touch 100 250 moved", "frames 1");
		Assert.Equal(-1.3667f, Wheel.angle, 4);
	}

	[Fact]
	public void TheWheelStopsAt540AndSnapsToCentreOnRelease () {
		Level("Level1");
		Play("frames 1", "touch 100 250 began", "frames 1");
		// With the finger still down, 600 comes back as the 540 stop after one frame. The -537
		// that is asserted after one held and one released frame is 3 short of the -540 stop, and
		// a small angle such as 4 reaches 0 in one released frame.
		Wheel.angle = 600;
		Play("frames 1");
		Assert.Equal(540, Wheel.angle);
		Wheel.angle = -600;
		Play("frames 1", "touch", "frames 1");
		Assert.Equal(-537, Wheel.angle);
		Wheel.angle = 4;
		Play("frames 1");
		Assert.Equal(0, Wheel.angle);
	}

	[Fact]
	public void TheWheelSizeFollowsTheScreenBracketAndTheSizeSetting () {
		Level("Level1");
		Play("frames 1");
		// Each pair is a width and its expected divisor, and size.x is width * 10 / divisor: 125,
		// about 171.4, 285.7 and 342.9 pixels. updateTextureSize is called directly after each
		// SetResolution, with no frame between.
		foreach (int[] widthAndDivisor in new[] { new[] { 500, 40 }, new[] { 600, 35 }, new[] { 800, 28 }, new[] { 1200, 35 } }) {
			Screen.SetResolution(widthAndDivisor[0], 480, false);
			Wheel.updateTextureSize();
			Assert.Equal(widthAndDivisor[0] * 10f / widthAndDivisor[1], Wheel.size.x, 3);
		}
		PlayerPrefs.SetInt("steeringWheelSize", 3);
		Wheel.updateTextureSize();
		// At 1200 wide the default is 1200 / 3.5, about 342.9, and the saved size 3 scales it by
		// 0.8 to about 274.3.
		Assert.Equal(1200 / 3.5f * 0.8f, Wheel.size.x, 3);
	}

	[Fact]
	public void ALowSensitivityTurnsTheWheelLessAndAHighOneIsCapped () {
		PlayerPrefs.SetInt("steeringSensitivity", 90);
		Level("Level1");
		DragClockwise();
		// The drag is the same as at the default. Only the first term changes, 0.7 by default,
		// 0.14 at 90 and 1.27 at 150, while 40/60 stays. Each setting is saved before the level is
		// built again.
		Assert.Equal(0.14f + 40 / 60f, Wheel.angle, 4);
		PlayerPrefs.SetInt("steeringSensitivity", 150);
		Level("Level1");
		DragClockwise();
		Assert.Equal(1.27f + 40 / 60f, Wheel.angle, 4);
	}

	[Fact]
	public void TheAngleVariantTurnsByTheChangeOfAngle () {
		Level("Level1");
		Play("frames 1");
		Input.SetTouches(new Touch(new Vector2(100, 250), TouchPhase.Began));
		// The touches are set and the method is called directly, so no frame's Input.NextFrame
		// turns the Moved touch into Stationary in between.
		Wheel.detectSteeringGesture2();
		Input.SetTouches(new Touch(new Vector2(200, 150), TouchPhase.Moved));
		Wheel.detectSteeringGesture2();
		// The expected value is the start's getAngle less the end's, cast to int, so this variant
		// keeps whole degrees.
		Assert.Equal((int)(Wheel.getAngle(100, 250) - Wheel.getAngle(200, 150)), Wheel.angle);
		Assert.NotEqual(0, Wheel.angle);
	}

	[Fact]
	public void GetAngleCountsCounterClockwiseThroughTheFourQuadrants () {
		SteeringWheel wheel = new GameObject("Wheel").AddComponent<SteeringWheel>();
		wheel.pivot = new Vector2(100, 100);
		// The points form 3-4-5 triangles around the pivot. 3 right and 4 lower in y gives
		// atan(4/3) = 53.13, and mirroring over the axes gives 180 - 53.13, 180 + 53.13 and 360 -
		// 53.13.
		Assert.Equal(53.13f, wheel.getAngle(103, 96), 2);
		Assert.Equal(126.87f, wheel.getAngle(97, 96), 2);
		Assert.Equal(233.13f, wheel.getAngle(97, 104), 2);
		Assert.Equal(306.87f, wheel.getAngle(103, 104), 2);
	}

	[Fact]
	public void GasRampsForwardTheBrakeStopsAndReleasedGasDecays () {
		Recorder vehicle = Level("Level1");
		Pedals pedals = Find<Pedals>("Controls");
		// The gas touch gives accel 0.8 at once and a pedal inset y of 25. The finger stays held
		// as Stationary, and after 200 more frames accel is 1.44.
		Play("frames 1", "touch 720 100 began", "frames 1");
		Assert.Equal(0.8f, vehicle.accel);
		Assert.Equal(25, pedals.gasPedal.pixelInset.y);
		Play("frames 200");
		Assert.Equal(1.44f, vehicle.accel, 4);
		// After release, 3 frames leave 1.44 * 0.95, and the gas inset is back at 30, 5 pixels
		// above its pressed place.
		Play("touch", "frames 3");
		Assert.Equal(1.44f * 0.95f, vehicle.accel, 4);
		Assert.Equal(30, pedals.gasPedal.pixelInset.y);
		Play("touch 600 100 began", "frames 1");
		Assert.Equal(0, vehicle.accel);
		Assert.True(vehicle.brake);
		Assert.Equal(45, pedals.brakePedal.pixelInset.y);
	}

	[Fact]
	public void ReverseRampsBackwardToItsLimitAndGasAfterBrakeWins () {
		Recorder vehicle = Level("Level1");
		// The lever at (460, 60) goes first, so the gas then starts at -0.8 and after 100 held
		// frames reaches -1.8.
		Play("frames 1", "touch 460 60 began", "frames 1", "touch 720 100 began", "frames 1");
		Assert.Equal(-0.8f, vehicle.accel);
		Play("frames 100");
		Assert.Equal(-1.8f, vehicle.accel, 4);
		// Brake and gas begin in the same frame, brake listed first. accel comes back to the
		// starting -0.8 while brake is also set.
		Play("touch 600 100 began 720 100 began", "frames 1");
		Assert.Equal(-0.8f, vehicle.accel);
		Assert.True(vehicle.brake);
	}

	[Fact]
	public void LargeScreensCapThePedals () {
		Play("screen 1280 720");
		Level("Level1");
		Play("frames 1");
		Pedals pedals = Find<Pedals>("Controls");
		// pixelInset is in pixels, added to the transform's screen-fraction position, so the
		// negative x values place the pedals left of that point.
		Assert.Equal(new Rect(-360, 50, 180, 180), pedals.brakePedal.pixelInset);
		Assert.Equal(new Rect(-168, 30, 120, 240), pedals.gasPedal.pixelInset);
	}

	[Fact]
	public void TheGearLeverSwitchesReverseAndForward () {
		Recorder vehicle = Level("Level1");
		Gear gear = Find<Gear>("Controls");
		Play("frames 1");
		Assert.Equal(1, gear.getGear());
		// Gear toggles only on a Began touch, and Input.NextFrame makes the finger Stationary, so
		// two frames still switch the lever once.
		Play("touch 460 60 began", "frames 2");
		Assert.Equal(0, gear.getGear());
		Assert.Contains("setGearBackward", vehicle.got);
		Play("touch 460 60 began", "frames 1");
		Assert.Equal(1, gear.getGear());
		Assert.Contains("setGearForward", vehicle.got);
	}

	[Fact]
	public void TheRearSectionTurnsTowardItsYawLimit () {
		Play("scene Level1", "frames 1");
		BusBackController rear = Find<BusBackController>("body_main");
		for (int i = 0; i < 1000; i++) {
			rear.setSteer(-1);
		}
		// The bounds 110 and 70 lie 20 either side of 90. With both parts set to 0, the same steer
		// ends near 340, which the 0..360 wrap gives for -20.
		Assert.InRange(rear.transform.eulerAngles.y, 110, 110.03f);
		for (int i = 0; i < 2000; i++) {
			rear.setSteer(1);
		}
		Assert.InRange(rear.transform.eulerAngles.y, 69.97f, 70);
		rear.front.eulerAngles = rear.transform.eulerAngles = new Vector3(0, 0, 0);
		for (int i = 0; i < 1000; i++) {
			rear.setSteer(1);
		}
		Assert.InRange(rear.transform.eulerAngles.y, 339.97f, 340);
	}
}
