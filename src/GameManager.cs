/*
 * Lazy singleton holding session state across scene loads, such as the level, vehicle, objectives
 * and status. Gameplay scripts decrement Objectives and call LevelCheck, which forwards to the
 * scene's LevelManager.
 */
using UnityEngine;

public class GameManager 
{
    
    static GameManager instance;
    public string GameStatus;
    public int Objectives;
    public int SessionStatus;
    public int CurrentVehicle;

    public int CurrentLevel = 1;
    GameManager() { }
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();     
            }
            return instance;
        }
    }

    public void LevelCheck()
    {
        // Needs an object tagged GameController that carries a LevelManager in the current scene.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().OnLevelCheck();


    }

}
