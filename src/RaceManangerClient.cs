/*
 * Counts a car's laps: the triggers FinishLine0 to FinishLine3 must be entered in order, and
 * entering FinishLine0 after all four completes a lap. The Player car also updates its lap label
 * and sends GameComplete after its last lap.
 */
using UnityEngine;

public class RaceManangerClient : MonoBehaviour {
	private string[] finishLineNameList={"FinishLine0","FinishLine1","FinishLine2","FinishLine3"};
	int Lap=1;
	int counter;
	public UILabel lapLabel;
	// Use this for initialization
	void Start () {
		if (gameObject.tag == "Player") 
		{
			lapLabel.text="LAP : " + Lap + "/"+Constants.LapPerLevel[Constants.currentLapIndex];
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Contains ("FinishLine")) {

			// Runs before the counting step, so this same FinishLine0 hit then counts as the new
			// lap's first checkpoint.
			if(counter==finishLineNameList.Length && other.gameObject.name==finishLineNameList[0])
			{
				Lap++;
				counter=0;
				if (gameObject.tag == "Player") 
				{
					if(Lap==Constants.LapPerLevel[Constants.currentLapIndex]+1)
					{
						gameObject.SendMessage("GameComplete");
						Constants.isParkingComplete=true;
					}
					else
					{
						lapLabel.text="LAP : " + Lap + "/"+Constants.LapPerLevel[Constants.currentLapIndex];
					}
				}
			}
		if(counter<finishLineNameList.Length && finishLineNameList[counter]==other.gameObject.name)
			{
				counter++;
			
			}
		
		}
	
	}
}
