/// <summary>
/// Values that carry across scenes: the chosen character and level (both 1-based), the audio
/// slider values and the coins earned in the level being played.
/// </summary>
public static class StaticClass {
	public static int characterIndex = 1;
	public static int levelIndex = 1;
	public static float music = 1f;
	public static float volume = 1f;
	public static int coinsearned;
}
