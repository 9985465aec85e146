using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    // Read by the MainMenu scene, which is not part of this project.
    public static bool needToShow;
}
