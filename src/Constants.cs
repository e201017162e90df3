/// <summary>
/// Game state shared by the scripts across scenes. LevelsName, LapPerLevel and timePerLevel are
/// indexed alike: entry 0 is the first scene, 1 to 15 the levels.
/// </summary>
public class Constants {

	public static int selectedLevel;
	public static string levelToLoad;
	public static string[] LevelsName = {"StartScene", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7",
		"Level8", "Level9", "Level10", "Level11", "Level12", "Level13", "Level14", "Level15"};
	public static bool soundStatus = true;
	public static bool isParkingComplete;
	public static bool isGameOver;
	public static bool isGamePause;
	public static bool isComingForNextLevel;
	public static int currentLapIndex;
	public static int[] LapPerLevel = {0, 2, 3, 3, 3, 3, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5};
	public static float[] timePerLevel = {0, 60, 65, 70, 75, 80, 85, 90, 95, 100, 105, 110, 115, 120, 125, 130};
}
