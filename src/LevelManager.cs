/*
 * Runs one level of the gameplay scene. Start takes the 1-based level from GameManager and then
 * works in order: it configures the timer, spawns the chosen vehicle, opens the first drop point
 * and pauses on the instruction panel. After that, other scripts count GameManager.Objectives down
 * and call LevelCheck, which reaches OnLevelCheck. That method either opens the next drop point or
 * ends the level. Failure is marked by GameStatus "Loose", set by the timer. OnLevelStatus shows
 * the result panel after two seconds, freezes time and plays an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Inspector data: the level's panels and texts.
/// </summary>
[System.Serializable]
public class Game_Dialogues
{
    public GameObject Timer;
    public Text Timer_txt;
    public Text InstructionText;
    public GameObject Instruction_Panel, GameExit, LevelFailed, LevelComplete, FinalComplete, LoadingScreen;
}
/// <summary>
/// Inspector data: the level's sounds.
/// </summary>
[System.Serializable]
public class SFX_Objects
{
    public GameObject CoundDownSFX, Background_SFX;
    public AudioSource FXAudioSource;
    public AudioClip LevelCompleteSFX, LevelFailedSFX;
}
/// <summary>
/// Inspector data for one level. DropPoints opens in order, one per objective.
/// </summary>
[System.Serializable]
public class Level_Data
{
    public bool isTimeBased;
    public Transform SpawnPoint;
    public GameObject[] DropPoints;
    public GameObject LevelObject;
    public int Objective;
    public float LevelTime;
    [Multiline]
    public string Instruction;
}
public class LevelManager : MonoBehaviour
{
    [Header("Main Player",order =1)]
    public GameObject PlayerMain;
    public GameObject[] Players;
    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;
    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;
    [Header("Game Levels")]
    public Level_Data[] Levels;
    /// <summary>
    /// Private Members
    /// </summary>
    int Current;
    bool isTimerEnabled;
    public float LevelTime;
    /// <summary>
    /// Index of the next drop point to open. It is shared by ActivateLevel and OnLevelCheck.
    /// </summary>
    int DropCount;
    public GameObject Sponer;
    [Header("Debug Values")]
    [Range(1,8)]
    public int StartLevel = 1;
    void Awake()
    {
        if (GameManager.Instance.CurrentLevel > 1)
        {
            // Awake runs before Start, so Sponer is active before the level starts, for every
            // level after the first.
            Sponer.SetActive(true);
        }
    }
    
    void Start()
    {
        // GameManager outlives the scene, so a "Loose" status from the previous attempt must be
        // cleared here.
        GameManager.Instance.GameStatus = null;
        Current = GameManager.Instance.CurrentLevel;
        Current = GameManager.Instance.CurrentLevel;
        print(Current);
        print(GameManager.Instance.CurrentLevel);
        // Current is 1-based, so level 1 uses Levels[0].
        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
        }
    
        SpawnPlayer();
        ActivateLevel();
        ShowInstruction();
        if (isTimerEnabled)
        {
            InvokeRepeating("GameTimer", 0, 1);
        }
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame while the key is held, which only reactivates the same
            // panel.
            if (Input.GetKey(KeyCode.Escape))
            {
                Game_Elements.GameExit.SetActive(true);                
            }
        }
    }


    void SpawnPlayer() {
        // CurrentVehicle is the index chosen on the vehicle selection screen, so Players must
        // follow the same order.
        Players[GameManager.Instance.CurrentVehicle].SetActive(true);
        PlayerMain = Players[GameManager.Instance.CurrentVehicle];

        // The camera and minimap are retargeted here, so FollowCamera.Start must still find a
        // valid Target when it runs.
        GameObject.FindWithTag("MainCamera").GetComponent<FollowCamera>().Target = PlayerMain;
        GameObject.FindWithTag("MiniMap").GetComponent<bl_MiniMap>().m_Target = PlayerMain;
        PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
        PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;       
    }
    void ActivateLevel() {

        //Used to active first point of the level
        Levels[Current - 1].DropPoints[DropCount].SetActive(true);
        // After this DropCount is 1, so the first OnLevelCheck opens DropPoints[1].
        DropCount++;

        Levels[Current - 1].LevelObject.SetActive(true);
        // Each completed objective decrements this value. DropPoints therefore needs at least
        // Objective entries: with 3, indices 0, 1 and 2 open in turn, and the third decrement
        // completes the level.
        GameManager.Instance.Objectives = Levels[Current - 1].Objective;
        LevelTime = Levels[Current - 1].LevelTime;

    }
    public void ShowInstruction()
    {
        AudioListener.pause = true;
        Game_Elements.InstructionText.text = Levels[Current - 1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);
        // The game stays frozen with audio paused until HideInstruction restores both.
        Time.timeScale = 0;        

    }
    public void HideInstruction()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        Game_Elements.Instruction_Panel.SetActive(false);
    }
    void GameTimer() {
        // The countdown stops once the level is lost or every objective is done.
        if (LevelTime >=0 && GameManager.Instance.GameStatus!="Loose" && GameManager.Instance.Objectives>0)
        {
            LevelTime--;
        }
        // For example, 125 seconds displays as 02:05.
        int minute = (int)LevelTime / 60;
        int second = (int)LevelTime % 60;
        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minute, second);

        // During the last 15 seconds the text turns red and the countdown sound plays. The tick
        // that reaches 0 triggers the loss branch.
        if (LevelTime <= 15 && LevelTime >0)
        {
            Game_Elements.Timer_txt.color = Color.red;
            SFX_Elements.CoundDownSFX.SetActive(true);
        }
        else if (LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
        {

            // The status is set before LevelCheck so that OnLevelCheck takes the failure branch.
            GameManager.Instance.GameStatus = "Loose";
            SFX_Elements.CoundDownSFX.SetActive(false);
            GameManager.Instance.LevelCheck();
        }
    }

    public void OnLevelCheck()
    {      
        // Branch order matters. While objectives remain and the level isn't lost, the next point
        // opens; zero objectives means success, and only then does "Loose" mean failure.
        if (GameManager.Instance.Objectives > 0 && GameManager.Instance.GameStatus != "Loose")
        {
            Levels[Current - 1].DropPoints[DropCount].SetActive(true);
            
            DropCount++;            
        }
        else if (GameManager.Instance.Objectives == 0)
        {
            // Level Completed
            SFX_Elements.Background_SFX.SetActive(false);
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            StartCoroutine(OnLevelStatus());

        }
        else if (GameManager.Instance.GameStatus == "Loose")
        {
            //Level Loose
            SFX_Elements.Background_SFX.SetActive(false);
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus());
        }
    }
    IEnumerator OnLevelStatus()
    {
        // The wait lets the result sound play. WaitForSeconds uses scaled time.
        yield return new WaitForSeconds(2);
        // Stops the repeating GameTimer call.
        CancelInvoke();
        SFX_Elements.CoundDownSFX.SetActive(false);
        if (GameManager.Instance.GameStatus == "Loose")
        {
            Game_Elements.LevelFailed.SetActive(true);
        }
        else
        {
            UpdateLevel();
            // Level 6 is treated as the final level and gets its own completion panel.
            if (Current == 6)
            {
                Game_Elements.FinalComplete.SetActive(true);
            }
            else
            {
                Game_Elements.LevelComplete.SetActive(true);
            }            
          
        }
        Time.timeScale = 0;
        ShowAds();
    }
    void UpdateLevel()
    {
        // Progress advances only when the finished level is the highest unlocked one and isn't the
        // last. Replaying an earlier level unlocks nothing.
        if (Current == Preferences.Instance.Level)
        {
            if (Current < Levels.Length)
            {
                Preferences.Instance.Level++;
            }
           
        }
    }
    /// <summary>
    /// Game Buttons Functions
    /// </summary>
    void ShowAds()
    {
        MopubMediation.Instance.ShowGamePlayInterstitial();
    }
    public void PauseGame()
    {        
        MopubMediation.Instance.ShowLevelSelectionInterstitial();        
        Time.timeScale = 0;
        AudioListener.pause = true;
    }
    public void ResumeGame()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    public void RetryLevel()
    {
        Game_Elements.LoadingScreen.SetActive(true);
        // Reloads the current scene, which runs Start again with a fresh state.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        // On the last level this does nothing. Otherwise it raises CurrentLevel and loads build
        // index 4, the same scene LevelSelect loads.
        if (Current != Levels.Length)
        {
            GameManager.Instance.CurrentLevel++;
            Game_Elements.LoadingScreen.SetActive(true);
            Application.LoadLevel(4);            

        }
    }
    public void MainMenu()
    {
        Game_Elements.LoadingScreen.SetActive(true);
        Application.LoadLevel(2);
       
    }
}
