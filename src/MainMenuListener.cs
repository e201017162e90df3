/*
 * Routes main menu clicks by the clicked object's name. The play button swaps the main menu for
 * the level selection prefab, two buttons open store pages, and the sound button toggles muting of
 * the main camera's AudioSource along with its icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuListener : MonoBehaviour {

	#region Um member
	#endregion

	static Dictionary<string , int> levelsName = null;

	#region Um Methods
	// Use this for initialization
	void Start () 
	{


	}

	
	// Update is called once per frame
	void Update () 
	{
		if(name == "SoundButton")
		{
		}

	}
	void OnClick()
	{
				switch (name) {
				case "PlayButton":
						// Destroy is deferred to the end of the frame, so the new menu is created
						// before the old one disappears.
						Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
						Instantiate(Resources.Load("Menu/LevelSelection"));
						break;

				case "RateUsButton":
						Application.OpenURL("market://details?id=com.example.carwars");
						break;
				
				case "MoreAppsButton":
						Application.OpenURL("market://search?q=pub:Example+Publisher");
						break;
		
		case "SoundButton":
			// Constants.soundStatus holds the current state. All three button states and the child
			// sprite get the same icon, so hovering or pressing does not bring back the old one.
			if(Constants.soundStatus)
			{
				GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent<AudioSource>().mute = true;
				gameObject.GetComponent<UIImageButton>().normalSprite="soundoff";
				gameObject.GetComponent<UIImageButton>().hoverSprite="soundoff";
				gameObject.GetComponent<UIImageButton>().pressedSprite="soundoff";
				gameObject.transform.GetComponentInChildren<UISprite>().spriteName="soundoff";
				Constants.soundStatus = false;
			}
			else
			{
				GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent<AudioSource>().mute = false;
				gameObject.GetComponent<UIImageButton>().normalSprite="sound";
				gameObject.GetComponent<UIImageButton>().hoverSprite="sound";
				gameObject.GetComponent<UIImageButton>().pressedSprite="sound";
				gameObject.transform.GetComponentInChildren<UISprite>().spriteName="sound";
				Constants.soundStatus = true;
			}
			break;
				}
	}

	#endregion

}
