/*
 * Level selection screen. Start locks buttons beyond the unlocked level and shows an interstitial.
 * PlayLevel stores the chosen level in GameManager and starts an async scene load, whose progress
 * Update shows on FillBar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Public Objects
    /// </summary>
    ///
    public GameObject Load_Screen;
    /// <summary>
    /// Locking applies only when this is true; otherwise every button stays usable.
    /// </summary>
    public bool Locked = false;
    AsyncOperation async;
    public Slider FillBar;
    /// <summary>
    /// All Level Buttones
    /// </summary>
    [Header("Level Buttons")]
    public List<Button> LevelButtons = new List<Button>();
    
    void Start()
    {
        FillBar.value = 0;
        LevelStatus();
        MopubMediation.Instance.ShowLevelSelectionInterstitial();
    }


    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.LoadLevel(2);
            }
        }
        if (async != null)
        {
            FillBar.value = async.progress;
            // Unity reports async loading progress only up to 0.9 until the scene activates, so
            // the bar is snapped to full at that point.
            if (async.progress >= 0.9f)
            {
                FillBar.value = 1;
            }
        }
       
    }
    /// <summary>
    /// This function will unable locked level button according to Level data
    /// </summary>
    void LevelStatus()
    {
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            // Buttons at indexes from Level upward are disabled. With Level 3, buttons 0 to 2 stay
            // enabled.
            if (i >= Preferences.Instance.Level && Locked == true)
            {
                LevelButtons[i].interactable = false;
            }
            
        }
    }
    public void PlayLevel(int level)
    {        
        // The value becomes LevelManager's 1-based Current, so buttons should pass 1 for the first
        // level.
        GameManager.Instance.CurrentLevel = level;
        GameManager.Instance.SessionStatus = 1;
        MopubMediation.Instance.ShowLoadingInterstitial();
        Load_Screen.SetActive(true);
        StartCoroutine(LevelStart()); 
    }
    IEnumerator LevelStart()
    {
        // Build index 4 is the same scene NextLevel in LevelManager loads.
        async = Application.LoadLevelAsync(4);
        Load_Screen.SetActive(true);        
        yield return async;

    }
  
    public void BackBtn()
    {
        Application.LoadLevel(2);
    }
    public void GameQuit()
    {
        Application.Quit();
    }

}
