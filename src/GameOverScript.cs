/*
 * Shows the level-complete dialog and adds the current level's reward to the saved cash; at level
 * 3, 0 cash becomes 700.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour
{
    public GameObject levelComplete_Dialog;

    // The cash a level pays, read at levelNo - 1.
    public int[] levelReward = { 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400 };

    public void LevelComplete()
    {
        levelComplete_Dialog.SetActive(true);

        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + levelReward[GameConstants.levelNo - 1]);
        PlayerPrefs.Save();
    }
}
