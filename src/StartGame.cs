/*
 * At scene start, opens the level selection instead of the main menu when returning for the next
 * level, and creates an AdsManager if none exists. It then clears that flag and reloads the saved
 * level as the current selection.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {


	// Use this for initialization
	void Start () {

		if (!Constants.isComingForNextLevel) {
						Instantiate (Resources.Load ("Menu/MainMenu"));
				} else {
						Instantiate (Resources.Load ("Menu/LevelSelection"));
				}
				if (!GameObject.FindGameObjectWithTag ("AdsManager")) {
						Instantiate (Resources.Load ("AdsManager"));
				}

		Constants.isComingForNextLevel = false;
		Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
