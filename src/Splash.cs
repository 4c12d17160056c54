/*
 * On start, requests four interstitials from MopubMediation, initializes GameAnalytics, then loads
 * the MainMenu scene after a fixed twelve-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
    void Start()
    {
        // The coroutine only waits at first, so the ad requests and analytics setup below still
        // run this frame.
        StartCoroutine(loadScene());
        MopubMediation.Instance.requestgameplayInterstitial();
        MopubMediation.Instance.requestlevelselInterstitial();
        MopubMediation.Instance.requestloadingInterstitial();
        MopubMediation.Instance.requestMainMenuInterstitial();
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void gotoscene1()
    {
    }

    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(12f);
        Application.LoadLevel("MainMenu");
    }

}
