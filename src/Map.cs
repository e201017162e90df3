using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap: places player and opponent pointers on the RawImage map, scaled from world x/z to map
/// pixels.
/// </summary>
public class Map : MonoBehaviour {
	
	
	#region Um member
	private Transform player;
	
	// We will use this to access to the gameObject tagged "Opponent"
	private GameObject[] targets;
	//Raw image ref to the main map
	public RawImage mainMap;
	//Pointer object refs
	private GameObject playerPointer;
	private GameObject[] enemyPointer;
	//Cordinates of the map
	public Transform[] MapCordinates; 
	//x and y values to make proper mapping for real world cordinates to map cordinates 
	float MinX;
	float MinY;
	float MaxX;
	float MaxY;
	//Scaling factors for resizing 3d to 2d floor
	float MapHeight;
	float MapWidth;
	float ScalingFactorX;
	float ScalingFactorY;
	#endregion
	
	#region Um Methods
	void Start () {
		// We assign the transform component of our player to the variable
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		// We assign the target array to our 'targets' variable
		targets = GameObject.FindGameObjectsWithTag ("Opponent");
		// One pointer per opponent found at Start; enemyPointer[i] follows targets[i], so both
		// arrays must keep the same length.
		enemyPointer = new GameObject[targets.Length];
		
		for(int i=0;i<targets.Length;i++)
		{
			enemyPointer[i]=Instantiate(Resources.Load("EnemyPointer"))as GameObject;	
			enemyPointer[i].transform.parent=transform;
		}
		playerPointer = Instantiate(Resources.Load("PlayerPointer"))as GameObject;
		playerPointer.transform.parent = transform;
		
		
		// MapCordinates must hold four transforms in this order: min x, min z, max x, max z.
		MinX=MapCordinates[0].position.x;
		MinY=MapCordinates[1].position.z;
		MaxX=MapCordinates[2].position.x;
		MaxY=MapCordinates[3].position.z;
		
		MapHeight=MaxY-MinY;
		MapWidth=MaxX-MinX;
		// World units per map pixel; a 200-unit wide area on a 400-pixel map gives 0.5, so world x
		// 10 is 20 pixels right of the map's centre.
		ScalingFactorX=MapWidth / mainMap.rectTransform.sizeDelta.x;
		ScalingFactorY=MapHeight / mainMap.rectTransform.sizeDelta.y;
		
	}
	
	void Update() 
	{
		if (!Constants.isParkingComplete && !Constants.isGameOver && ! Constants.isGamePause && !Constants.isParkingComplete) 
		{
			ShowPlayerPositions ();
			ShowEnemyPositions ();
		}
	}
	void OnGUI () 
	{
		if (!Constants.isParkingComplete && !Constants.isGameOver && ! Constants.isGamePause) 
		{
		}
	}	
void ShowPlayerPositions()
	{
		// The heading turns about z on the UI, and the sign is flipped so a clockwise world turn
		// draws clockwise on screen.
		playerPointer.GetComponent<RawImage> ().rectTransform.rotation= Quaternion.Euler(0,0,-player.transform.eulerAngles.y);
		// Offsets start from the map's centre position and use world positions without subtracting
		// MinX or MinY, so the world origin maps to the map centre.
		playerPointer.GetComponent<RawImage> ().rectTransform.position= new Vector3(mainMap.rectTransform.position.x+(player.transform.position.x/ScalingFactorX),
		                                                                     		mainMap.rectTransform.position.y+(player.transform.position.z/ScalingFactorY),10);

	}
	void ShowEnemyPositions()
	{
		for(int i=0;i<targets.Length;i++)
		{
			// Destroyed opponents leave null entries; their pointers stay where they last were.
			if(targets[i]!=null)
			{
				enemyPointer[i].GetComponent<RawImage> ().rectTransform.rotation= Quaternion.Euler(0,0,-targets[i].transform.eulerAngles.y);
				enemyPointer[i].GetComponent<RawImage> ().rectTransform.position= new Vector3(mainMap.rectTransform.position.x+(targets[i].transform.position.x/ScalingFactorX),
				                                                                       		  mainMap.rectTransform.position.y+(targets[i].transform.position.z/ScalingFactorY),10);
			}
		}
	}

    /// <summary>
    /// Called when opponents change: rebuilds pointers for the ones left, or ends the level when
    /// none are left.
    /// </summary>
    public void ResetTarget()
    {

		if (GameObject.FindGameObjectsWithTag ("Opponent").Length > 0) 
        {
			for(int i=0;i<targets.Length;i++)
			{
				Destroy(enemyPointer[i]);
			}
			// We assign the target array to our 'targets' variable
			targets = GameObject.FindGameObjectsWithTag ("Opponent");
			enemyPointer = new GameObject[targets.Length];
			
			for(int i=0;i<targets.Length;i++)
			{
				enemyPointer[i]=Instantiate(Resources.Load("EnemyPointer"))as GameObject;	
				enemyPointer[i].transform.parent=transform;
			}
		} 
		else
		{
			for(int i=0;i<targets.Length;i++)
			{
				Destroy(enemyPointer[i]);
			}
			// Set before the message so Update stops moving pointers and no other end path runs.
			Constants.isParkingComplete=true;
			player.gameObject.SendMessage("GameComplete");
		}
    }
	#endregion
}
