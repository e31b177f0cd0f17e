using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class SimpleAds : MonoBehaviour
{
    // Assign this variable the game ID of your project
    string gameId = "YOUR_GAME_ID";

    void Start()
    {
        // Initialize SDK first,
        // it is best to put the Initialize() method in  the Start() method
        Advertisement.Initialize(gameId);

        // Initialize must run before this, because the coroutine polls readiness.
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        // Use Advertisement.IsReady() to check if any ad is parepared and ready to play advertisements
        // "video" is the placement ID and the default video ad playement ID
        while (!Advertisement.IsReady("video")) {
            yield return null;
        }

        Advertisement.Show("video");
    }
}
