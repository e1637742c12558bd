/*
 * Drives the VehicleSelect scene with scripted input strings through Play, then checks carousel
 * positions, the LevelManager selection and which scene is loaded; each scenario reloads the scene
 * first.
 */
using UnityEngine;
using Xunit;

public class VehicleSelectTests : GameTest {

	[Fact]
	public void PicksAVehicleAndLoadsTheLevelMenu () {
		// A click on the right side pages forward, and 90 frames lets the second vehicle settle
		// within half a unit of centre.
		Play("scene VehicleSelect", "frames 1", "click 750 240", "frames 90");
		GameObject second = Find<VehicleSelect>("VehicleSelect").vehicles[1];
		Assert.InRange(second.transform.position.x, -0.5f, 0.5f);
		Play("touch 400 240 began", "frames 1");
		Assert.Equal(1, LevelManager.selectedVehicleIndex);
		Assert.Same(second, LevelManager.selectedVehicle);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		// A freshly loaded scene starts on vehicle 0, so confirming at once selects index 0.
		Play("touch", "frames 1", "scene VehicleSelect", "frames 1", "click 400 400", "frames 1");
		Assert.Equal(0, LevelManager.selectedVehicleIndex);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Play("scene VehicleSelect", "key escape", "frames 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PagingHasACooldownWrapsPastTheLastAndStopsAtTheFirst () {
		// Two right-side clicks one frame apart only advance once, so the confirmed index is 1.
		Play("scene VehicleSelect", "frames 1", "click 750 240", "frames 1", "click 750 240", "frames 1", "click 400 400", "frames 1");
		Assert.Equal(1, LevelManager.selectedVehicleIndex);
		Play("scene VehicleSelect", "frames 1", "click 750 240", "frames 61", "click 750 240", "frames 600");
		GameObject[] vehicles = Find<VehicleSelect>("VehicleSelect").vehicles;
		Assert.InRange(vehicles[1].transform.position.x, -61, -59);
		Assert.InRange(vehicles[0].transform.position.x, -91, -89);
		Assert.InRange(vehicles[3].transform.position.x, 59, 61);
		Play("scene VehicleSelect", "frames 1");
		// Seven clicks, each after the 61-frame cooldown, end back on index 0.
		for (int i = 0; i < 7; i++) {
			Play("click 750 240", "frames 61");
		}
		Play("click 400 400", "frames 1");
		Assert.Equal(0, LevelManager.selectedVehicleIndex);
		// The static value is not the starting vehicle; a left-side click on the first stays at 0.
		LevelManager.selectedVehicleIndex = 3;
		Play("scene VehicleSelect", "frames 1", "click 50 240", "frames 1", "click 400 400", "frames 1");
		Assert.Equal(0, LevelManager.selectedVehicleIndex);
	}

	[Fact]
	public void TheTurntableTurnsAbout30DegreesASecond () {
		Play("scene VehicleSelect", "frames 60");
		// Sixty frames are counted as one second, checked to two decimal places.
		Assert.Equal(30, Find<VehicleSelect>("VehicleSelect").vehicles[0].transform.eulerAngles.y, 2);
	}
}
