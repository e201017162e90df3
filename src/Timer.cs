/*
 * Counts down the level's time limit on a UI label, and once less than one second is left, it
 * tells the Player to end the game.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    private float remainingTime;
    public GameObject timerLabel;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Each of these flags freezes the countdown and the game-over check.
        if (!Constants.isGameOver && !Constants.isParkingComplete && !Constants.isGamePause)
        {
            CountDown();
            if (remainingTime < 1)
            {
                // This repeats every frame while the flags stay false.
                GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("GameOver");
                string timerString = string.Format("{0:0}", 0);
                timerLabel.GetComponent<UILabel>().text = timerString;
            }
        }
    }

    //Counting down Method

    void CountDown()
    {
        // Elapsed time is measured from level load. For example, a 60-second limit after 20
        // seconds gives 40.
        remainingTime = Mathf.Abs(Time.timeSinceLevelLoad - Constants.timePerLevel[Constants.currentLapIndex]);
        string timerString = string.Format("{0:0}", remainingTime);
        timerLabel.GetComponent<UILabel>().text = timerString;
    }

}
