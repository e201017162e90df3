/*
 * Handles clicks on menu buttons, choosing the action from the GameObject's own name: pause,
 * resume, restart, main menu, next level, and the two rate-us answers. Level progress is kept in
 * the PlayerPrefs keys CurrentLevel and UnlockedLevels, and game state in static Constants flags.
 * Restart, main menu and next level share one sequence: destroy the open overlay menu, unload
 * unused assets, set Constants.levelToLoad, spawn the Loading prefab and try to show an ad.
 * Pausing sets timeScale to 0, and each path that leaves the pause state sets it back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;


public class SubMenuListener : MonoBehaviour
{
    private static Dictionary<string,int> bc;
    // Use this for initialization
    void Start()
    {
        // Runs once for each spawned NextButton. If UnlockedLevels is below CurrentLevel, it is
        // raised by one: for example, Unlocked 3 and Current 4 gives 4.
        if (gameObject.name == "NextButton")
        {
            // Check if player completed the level the level
            if (PlayerPrefs.GetInt("UnlockedLevels", 0) < PlayerPrefs.GetInt("CurrentLevel", 0))
            {//if
                PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 0) + 1);
            }//if
        }//if   
    }
    private void Update()
    {

    }
    void OnClick()
    {
        // A button whose name matches no case does nothing.
        switch (gameObject.name)
        {
            
            case "PauseButton":
                Constants.isGamePause = true;
                Time.timeScale = 0f;
                Instantiate(Resources.Load("Menu/PauseMenu"));
                break;
            case "ResumeButton":
                Constants.isGamePause = false;
                Time.timeScale = 1f;
                // Expects an object tagged PauseMenu to exist. If none does, the lookup returns
                // null and this line throws.
                Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);

                Resources.UnloadUnusedAssets();

                break;
            case "RestartButton":
                RestartGame();
                break;
            case "MenuButton":
                InitializeMainMenu();
                break;
            case "NextButton":
                LoadNextLevel();
                break;
            case "LikeButton":
                Like();
                break;
            case "DisLikeButton":
                DisLike();
                break;
            default:
                break;

        }

    }
    
    void Like(){
		Application.OpenURL("market://details?id=com.example.demolition.carwars");
		// Like and DisLike store the same RateUsStatus value. Like also opens the store page
		// first.
		PlayerPrefs.SetInt("RateUsStatus", 10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}
	void DisLike(){
		PlayerPrefs.SetInt("RateUsStatus", 10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}
    void RestartGame()
    {
        Constants.isGamePause = false;
        Time.timeScale = 1f;

        //Destroy the pause menu
        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);



        Resources.UnloadUnusedAssets();
        //clear all the value, and decide the level to load.
        Constants.isGameOver = false;
        Constants.isParkingComplete = false;
        // Replays the stored level. For example, CurrentLevel 4 selects Timer's limit
        // timePerLevel[4] and the scene LevelsName[4].
        Constants.currentLapIndex = PlayerPrefs.GetInt("CurrentLevel", 0);
        Constants.levelToLoad = Constants.LevelsName[PlayerPrefs.GetInt("CurrentLevel", 0)];
        Instantiate(Resources.Load("Menu/Loading"));
        ShowAds();// show the ads when we restart the game
    }


    void InitializeMainMenu()
    {
        Constants.isGamePause = false;
        Time.timeScale = 1f;
        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);

        Resources.UnloadUnusedAssets();

        Constants.isComingForNextLevel = false;
        // Loads LevelsName[0] with isComingForNextLevel set to false.
        Constants.levelToLoad = Constants.LevelsName[0];
        Instantiate(Resources.Load("Menu/Loading"));
        ShowAds();


    }

    void LoadNextLevel()
    {
        Time.timeScale = 1f;
        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);

        Resources.UnloadUnusedAssets();
        // The level number wraps from 15 to 1, not 0. For example, 15 becomes 16, which resets to
        // 1.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 0) + 1);
        if (PlayerPrefs.GetInt("CurrentLevel", 0) > 15)
        {
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }
        Constants.isComingForNextLevel = true;
        // Loads the same LevelsName[0] as InitializeMainMenu. Only isComingForNextLevel set to
        // true differs.
        Constants.levelToLoad = Constants.LevelsName[0];
        Instantiate(Resources.Load("Menu/Loading"));
        ShowAds();
    }
    private void ShowAds()
    {
        // Tries Unity Ads first. If no ad is ready, Android sends ShowInstertitials to the
        // AdsManager object, and other platforms show nothing.
        if (Advertisement.IsReady())
            Advertisement.Show();
        else if (Application.platform == RuntimePlatform.Android)
        {
            GameObject.FindGameObjectWithTag("AdsManager").SendMessage("ShowInstertitials");
        }
    }
}
