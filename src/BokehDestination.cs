/// <summary>
/// Bokeh target layers; BackgroundAndForeground is 3, the bitwise combination of 1 and 2.
/// </summary>
public enum BokehDestination  {
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3
}
