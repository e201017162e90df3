/*
 * Handles the level selection menu, where each button's object name decides what a click does. A
 * numbered button that is unlocked saves its level to PlayerPrefs and Constants. It then calls
 * InitializeMission, which removes the menu and creates the loading screen. BackButton swaps back
 * to the main menu. Each frame, the button whose name matches Constants.selectedLevel pulses its
 * scale through AnimateButton, which keeps its state in x_size, y_size and zoomIn.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectionListener : MonoBehaviour {
	
	#region Um member
	#endregion
	
	static Dictionary<string , int> levelsName = null;
	float x_size = 1, y_size = 1; // The scale of the gui texture
	
	bool zoomIn = true;
	#region Um Methods
	void Start () 
	{
	}
	
	
	// Update is called once per frame
	void Update () {
		// The length check short-circuits before int.Parse, so names such as BackButton or
		// StartButton are never parsed. Only one- or two-character names, the level buttons, are
		// compared with the selected level.
		if(name.Length < 3 && int.Parse(name) == Constants.selectedLevel)
		{
			AnimateButton();
		}
	}
	void OnClick()
	{
		switch(name)
		{
		case "1":
			// Level n opens once UnlockedLevels + 2 > n, so with nothing saved (0) only level 1
			// is open; after 3 unlocks levels up to 4 are.
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 1)
			{
				// CurrentLevel must be saved before InitializeMission, which reads it back to
				// choose the lap index and the scene to load.
				PlayerPrefs.SetInt("CurrentLevel", 1);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "2":
			// Example: with nothing saved, 0 + 2 > 2 is false, so clicking level 2 does nothing.
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) +2 > 2)
			{
				PlayerPrefs.SetInt("CurrentLevel", 2);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "3":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 3)
			{
				PlayerPrefs.SetInt("CurrentLevel", 3);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "4":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 4)
			{
				PlayerPrefs.SetInt("CurrentLevel", 4);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
		case "5":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 5)
			{
				PlayerPrefs.SetInt("CurrentLevel", 5);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "6":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 6)
			{
				PlayerPrefs.SetInt("CurrentLevel", 6);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
		case "7":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 7)
			{
				PlayerPrefs.SetInt("CurrentLevel", 7);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "8":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 8)
			{
				PlayerPrefs.SetInt("CurrentLevel", 8);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "9":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 9)
			{
				PlayerPrefs.SetInt("CurrentLevel", 9);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "10":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 10)
			{
				PlayerPrefs.SetInt("CurrentLevel", 10);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "11":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 11)
			{
				PlayerPrefs.SetInt("CurrentLevel", 11);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "12":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 12)
			{
				PlayerPrefs.SetInt("CurrentLevel", 12);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "13":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 13)
			{
				PlayerPrefs.SetInt("CurrentLevel", 13);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "14":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 14)
			{
				PlayerPrefs.SetInt("CurrentLevel", 14);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "15":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 15)
			{
				PlayerPrefs.SetInt("CurrentLevel", 15);
				Constants.selectedLevel = int.Parse(name);
				InitializeMission();
			}
			break;
			
		case "BackButton":
			InitializeMenu();
			break;
		case "StartButton":
			// Starts whatever level CurrentLevel last held, since this path saves no new level.
			InitializeMission();
			break;
		}
	}
	
	
	void InitializeMission()
	{
		Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
		// clean up resources
		Resources.UnloadUnusedAssets();
		Constants.isGameOver = false;
		Constants.isParkingComplete = false;
		// The saved level number is the index into both Constants.LapPerLevel (through
		// currentLapIndex) and Constants.LevelsName; with nothing saved, both use index 0.
		Constants.currentLapIndex = PlayerPrefs.GetInt("CurrentLevel", 0);
		
		// Loading.LoadLevel passes this scene name to Application.LoadLevelAsync, so it is set
		// before the loading prefab is created.
		Constants.levelToLoad = Constants.LevelsName[PlayerPrefs.GetInt("CurrentLevel", 0)];
		Instantiate(Resources.Load("Menu/Loading"));
	}
	
	
	void InitializeMenu()
	{
		Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
		Instantiate(Resources.Load("Menu/MainMenu"));
	}
	
	void AnimateButton()
	{
		if(zoomIn)
		{
			// Scale grows by 0.005 per frame with no time scaling, so the pulse speed follows the
			// frame rate. Starting from 1.0, it passes 1.15 after 31 frames (1.155).
			x_size +=0.005f;
			y_size +=0.005f;
		}
		else
		{
			x_size-=0.005f;
			y_size-=0.005f;
		}
		// Above 1.15 the button starts shrinking, and below 1.0 (first reached at 0.995) it grows
		// again, so it pulses between about 1 and 1.155.
		if(x_size>1.15f && y_size >1.15f)
		{
			zoomIn = false;
		}
		else if(x_size<1f && y_size<1f)
		{
			zoomIn = true;
		}
		transform.localScale = new Vector3(x_size, y_size, transform.localScale.z);
	}
	#endregion
	
}
