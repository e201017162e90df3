using UnityEngine;

/// <summary>
/// Holds the lap clients of the opponents.
/// </summary>
public class RaceMananger : MonoBehaviour {

	public RaceManangerClient[] opponents;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
