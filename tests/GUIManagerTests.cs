/*
 * Checks GUIManager.resizeGUIItem, which leaves its result in the static width and height, on
 * screens other than 800x480.
 */
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GUIManagerTests {

	[Fact]
	public void ScalesFrom800x480KeepingTheAspect () {
		Screen.SetResolution(1600, 960, false);
		// Twice 800x480 in both directions doubles 90x180 to 180x360.
		GUIManager.resizeGUIItem(90, 180, false);
		Assert.Equal(180, GUIManager.width, 3);
		Assert.Equal(360, GUIManager.height, 3);
	}

	[Fact]
	public void FullScreenFillsTheHeightOrElseTheWidth () {
		Screen.SetResolution(800, 480, false);
		GUIManager.resizeGUIItem(100, 50, true);
		// Full screen: 100x50 scaled to the 480 height is 960 wide, and 100x1000 scaled to the 800
		// width is 8000 tall.
		Assert.Equal(960, GUIManager.width, 3);
		Assert.Equal(480, GUIManager.height, 3);
		GUIManager.resizeGUIItem(100, 1000, true);
		Assert.Equal(800, GUIManager.width, 3);
		Assert.Equal(8000, GUIManager.height, 3);
	}
}
