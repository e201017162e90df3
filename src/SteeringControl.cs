using UnityEngine;
using CnControls;

/// <summary>
/// Holds a stick axis only; it drives nothing.
/// </summary>
public class SteeringControl : MonoBehaviour {

	#region Um Members
	Vector2 axis;
	#endregion

	#region Um Methods
	// Use this for initialization
	void Start () {
	
	}

	
	// Update is called once per frame
	void Update () {
	}
	#endregion
}
