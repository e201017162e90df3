/*
 * Runs the player car's rules: it rights the car when it rolls too far, detects a finished park,
 * and applies collision damage to a UISlider health bar. It ends the level through ParkingComplete
 * or GameOver. The shared Constants.isGameOver and isParkingComplete flags gate these rules.
 * GameComplete is reached by SendMessage from other scripts and finishes the level after a
 * one-second delay.
 */
using UnityEngine;

public class MyCarControl : MonoBehaviour {

	#region Um Members
	float angleDifference;
	public GameObject spark;
	#endregion


	public float CurrentSpeed;
	public Transform healthBar;
	public Transform activeSmoke;
	public Transform activeFire;
	public Transform wheelsTransform;
	public GameObject wheelColliderTransform;

	#region Um Methods
	// Use this for initialization
	void Start () {
	
	}

	
	// Update is called once per frame
	void Update () {
		CurrentSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z;

		// Rights the car when its roll is between 85 and 275 degrees. A roll of 100 resets to 0,
		// while 80 or 300 (a 60-degree lean the other way) is left alone.
		if(transform.localEulerAngles.z>85)
		{
			if(transform.localEulerAngles.z < 275)
			{
				transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,0);
			}
		}
	}


	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.name.Contains ("ParkingLot")) {
						if (!Constants.isParkingComplete) {
									// The two accepted ranges are the same orientation with and
									// without a 360 wrap (-280 + 360 = 80, -268.5 + 360 = 91.5).
									// For example, car yaw 95 and lot yaw 10 give 85, which
									// passes.
									angleDifference = transform.eulerAngles.y - collider.transform.eulerAngles.y;	
								
									if (Vector3.Distance (transform.position, collider.transform.position) < 0.8f) {
										
										if ((angleDifference < -268.5f && angleDifference > -280f)
										    || (angleDifference < 91.50f && angleDifference > 80f)) 
										{
											if (rigidbody.velocity.magnitude < 3.0f) 
											{
												ParkingComplete ();
											}
										}
									}
						}
				}

	}

	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag.Contains ("Sea")) {
			if (!Constants.isParkingComplete) {
					GameOver ();
			}
		}
	}



	void OnCollisionEnter(Collision collision)
	{
		// Ground contacts make no sound or sparks; the spark uses only the first contact point.
		if (collision.gameObject.tag != "Ground" && !Constants.isGameOver) 
		{
			if(rigidbody.velocity.magnitude >5.0f )
			{
				GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("PlayCollisionAudio");
			}
			if(rigidbody.velocity.magnitude >2.0f )
			{
				ContactPoint contact = collision.contacts[0];
			
				Instantiate(spark, contact.point, Quaternion.identity);
			}
		}
		if (collision.gameObject.tag == "Opponent" && !Constants.isGameOver && !Constants.isParkingComplete) 
		{
			if(rigidbody.velocity.magnitude < collision.gameObject.rigidbody.velocity.magnitude)
			{
				// Damage applies only when the opponent is faster and equals its speed divided by
				// 500, so an opponent at 10 units per second removes 0.02.
				healthBar.GetComponent<UISlider> ().sliderValue -= collision.gameObject.rigidbody.velocity.magnitude / 100 / 5;
			}
			if(healthBar.GetComponentInChildren<UISlider>().sliderValue<0.6f && !activeSmoke.gameObject.activeSelf)
			{
				activeSmoke.gameObject.SetActive(true);
			}
			if (healthBar.GetComponentInChildren<UISlider>().sliderValue == 0) 
			{
				
				ActivateDestructionMode();
				
			}    
		}
		
		if (collision.gameObject.tag != "Opponent" && !Constants.isGameOver  && !Constants.isParkingComplete) 
		{
			// Any contact other than an opponent, ground included, costs the car's own speed
			// divided by 500.
			healthBar.GetComponent<UISlider> ().sliderValue -= gameObject.rigidbody.velocity.magnitude / 100 / 5;
			
			if(healthBar.GetComponentInChildren<UISlider>().sliderValue<0.6f && !activeSmoke.gameObject.activeSelf)
			{
				activeSmoke.gameObject.SetActive(true);
			}
			if (healthBar.GetComponentInChildren<UISlider>().sliderValue == 0) 
			{
				
				ActivateDestructionMode();
				
			}                
		}
	}
	
	void ActivateDestructionMode()
	{
		gameObject.SendMessage ("DisablePlayerControllers");
		activeFire.gameObject.SetActive(true);
		wheelsTransform.GetChild (0).gameObject.AddComponent<Rigidbody> ().AddForce (-100, 0, 0);
		wheelsTransform.GetChild (1).gameObject.AddComponent<Rigidbody> ().AddForce (-100, 0, 0);
		wheelsTransform.GetChild (2).gameObject.AddComponent<Rigidbody> ().AddForce (100, 0, 0);
		wheelsTransform.GetChild (3).gameObject.AddComponent<Rigidbody> ().AddForce (100, 0, 0);

		wheelsTransform.GetChild (0).gameObject.AddComponent<BoxCollider> ();
		wheelsTransform.GetChild (1).gameObject.AddComponent<BoxCollider> ();
		wheelsTransform.GetChild (2).gameObject.AddComponent<BoxCollider> ();
		wheelsTransform.GetChild (3).gameObject.AddComponent<BoxCollider> ();

		// Detaching after adding bodies and colliders lets the four wheels fly off on their own.
		// Children 0 and 1 were pushed toward -x, and children 2 and 3 toward +x.
		wheelsTransform.DetachChildren ();
		
		gameObject.GetComponent<Rigidbody>().AddExplosionForce(5000,transform.position,20);
		
		wheelColliderTransform.gameObject.SetActive(false);
		// Set at once so that collisions in the two seconds before GameOver skip sounds, sparks
		// and damage.
		Constants.isGameOver = true;
		transform.tag="Destroyed";
		Invoke ("GameOver",2.0f);

	}

	void ParkingComplete()
	{
		// Setting the flag first stops OnTriggerStay from calling this again on the next physics
		// step.
		Constants.isParkingComplete = true;
		rigidbody.isKinematic = true;
		Instantiate (Resources.Load ("Menu/LevelClearMenu"));
		// The rate-us popup comes with it until the player answers it.
		if (PlayerPrefs.GetInt ("RateUsStatus", 0) != 10) {
			Instantiate (Resources.Load ("Menu/RateUsMenu"));
		}
		GameObject.FindGameObjectWithTag ("MainCamera").gameObject.SendMessage ("PlayWinningAudio");
	}

	void GameOver()
	{
		rigidbody.isKinematic = true;
		//play game Over SOund Here
		GameObject.FindGameObjectWithTag ("MainCamera").gameObject.SendMessage ("PlayFailAudio");
		Instantiate(Resources.Load ("Menu/LevelFailedMenu"));
		Constants.isGameOver = true;
	}
	void GameComplete()
	{
		// Ends the level one second after the message arrives, through ParkingComplete.
		Invoke ("ParkingComplete", 1.0f);
	}
	#endregion
}
