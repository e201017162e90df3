/*
 * The object named SubMenu slides to y = -0.08 over three seconds, even while Time.timeScale is
 * zero.
 */
using UnityEngine;

public class SubMenuAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (name == "SubMenu") {
						iTween.MoveTo (gameObject, iTween.Hash ("y", -0.08f, "time",3f, "ignoretimescale", true, "delay", 0f, "onupdate", "myUpdateFunction"));
				}
	}
	
}
