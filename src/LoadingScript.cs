/*
 * Turns on the loading screen when StartLoading is called.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
    public GameObject loadingScreen;

    public void StartLoading()
    {
        loadingScreen.SetActive(true);
    }
}
