/*
 * Shows a loading screen while the scene in Constants.levelToLoad loads asynchronously. Update
 * spins the icon and mirrors the load progress, so 0.45 shows as 45%.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	public Transform loadingIconCircle;

	public UIFilledSprite loadingBar;
	public UILabel loadingProgress;
	AsyncOperation async;

	// Use this for initialization
	void Start () {

		if (GameObject.Find ("Map") != null) 
		{
			GameObject.Find("Map").gameObject.SetActive(false);		
		}
		StartCoroutine ("LoadLevel");

	}
	
	// Update is called once per frame
	void Update () 
	{
		loadingIconCircle.Rotate (0, 0, -1.0f);
		loadingBar.fillAmount = async.progress;
		loadingProgress.text = string.Format ("{0:N0}%", (async.progress *100));
	}

	IEnumerator LoadLevel()
	{
		// StartCoroutine runs this line at once inside Start, so async is set before the first
		// Update reads it.
		async = Application.LoadLevelAsync (Constants.levelToLoad);
		yield return async;
	}
}
