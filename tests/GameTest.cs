using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine, GameManager and Preferences are static: each test starts from a fresh install.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Host.Keys.Clear();
        Host.Ended = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
        MopubMediation.Instance.Calls.Clear();
        GameAnalyticsSDK.GameAnalytics.Initialized = false;
    }

    protected static T Load<T>(int scene)
    {
        Host.Load(scene);
        Host.Run(Host.Frame);
        return Host.Find<T>();
    }

    /// <summary>Starts a level as vehicle selection does: CurrentLevel and CurrentVehicle set, scene 5 loaded.</summary>
    protected static LevelManager StartLevel(int level, int vehicle)
    {
        GameManager.Instance.CurrentLevel = level;
        GameManager.Instance.CurrentVehicle = vehicle;
        return Load<LevelManager>(5);
    }
}
