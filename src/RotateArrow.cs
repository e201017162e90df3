using UnityEngine;

/// <summary>
/// Turns the object slowly about y, 10 degrees per second.
/// </summary>
public class RotateArrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.localEulerAngles = new Vector3 (0, transform.eulerAngles.y - Time.deltaTime * 10 , 0);

	}
}
