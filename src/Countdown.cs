/*
 * Counts the level timer down each frame until the level completes or time runs out, showing it as
 * mm:ss.
 */
using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
    // Seconds left.
    public float time = 180;
    public Text timerText;

    void Update()
    {
        if (GameConstants.levelComplete)
            return;

        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 0;
            GameConstants.timeup = true;
            enabled = false;
        }
        // For example, 125.7 seconds shows as 02:05.
        timerText.text = ((int)time / 60).ToString("00") + ":" + ((int)time % 60).ToString("00");
    }
}
