using UnityEngine;

/// <summary>
/// Plain C# lazy singleton like GameManager. Each value is kept in PlayerPrefs under its own name.
/// </summary>
public class Preferences
{
    static Preferences instance;
    Preferences() { }
    public static Preferences Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Preferences();
            }
            return instance;
        }
    }

    /// <summary>
    /// Highest unlocked level, 1-based.
    /// </summary>
    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }
    /// <summary>
    /// Main-menu visits.
    /// </summary>
    public int RateUs
    {
        get { return PlayerPrefs.GetInt("RateUs", 0); }
        set { PlayerPrefs.SetInt("RateUs", value); }
    }
    /// <summary>
    /// 1 once the player rated the game.
    /// </summary>
    public int isRate
    {
        get { return PlayerPrefs.GetInt("isRate", 0); }
        set { PlayerPrefs.SetInt("isRate", value); }
    }
    /// <summary>
    /// 0 is buttons, 1 is tilt steering.
    /// </summary>
    public int Controls
    {
        get { return PlayerPrefs.GetInt("Controls", 0); }
        set { PlayerPrefs.SetInt("Controls", value); }
    }
}
