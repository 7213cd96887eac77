/*
 * Starts the Facebook SDK once and records an app activation, and pauses game time while the SDK
 * hides the game.
 */
using Facebook.Unity;
using UnityEngine;

public class FBIsInitialized : MonoBehaviour
{
    private void Awake()
    {
        if (!FB.IsInitialized)
        {
            // Init is asynchronous, so ActivateApp runs later in InitCallback; an SDK that is
            // already initialized is activated at once below.
            FB.Init(this.InitCallback, this.OnHideUnity, null);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }
}
