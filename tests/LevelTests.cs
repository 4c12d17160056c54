/*
 * Drives the gameplay scene (scene 5) through Host to check what LevelManager does at level start,
 * while the timer runs, on winning and losing, and from its buttons, along with the steering
 * settings and the follow camera. Each test starts a level with StartLevel, which sets
 * GameManager's level and vehicle before the scene loads. Most tests then call HideInstruction,
 * because the instruction panel holds Time.timeScale at 0 until it is dismissed. Host.Run advances
 * simulated seconds, so the timings below are the delays the scripts must keep.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartShowsTheChosenVehicleAndPausesOnTheInstruction()
    {
        // Level 1 is started only to show that it leaves the Sponer object hidden; level 2 shows
        // it.
        Assert.False(StartLevel(1, 0).Sponer.activeSelf);
        LevelManager level = StartLevel(2, 1);
        // Levels is zero-based, so level 2 reads entry 1; likewise vehicle 1 is the second of the
        // three Players.
        Level_Data data = level.Levels[1];
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(level.Players, p => p.activeSelf));
        Assert.Equal(data.SpawnPoint.position, level.PlayerMain.transform.position);
        Assert.Same(level.PlayerMain, Host.Find<FollowCamera>().Target);
        Assert.Same(level.PlayerMain, Host.Find<bl_MiniMap>().m_Target);
        Assert.True(level.Sponer.activeSelf);
        // Only the first drop point is shown at the start; the second stays hidden until the
        // pick-up at the first is done, as PassengerTests shows.
        Assert.True(data.LevelObject.activeSelf && data.DropPoints[0].activeSelf && !data.DropPoints[1].activeSelf);
        // Level 2 starts with two objectives, which are counted down once at each drop point.
        Assert.Equal(2, GameManager.Instance.Objectives);
        Assert.Equal(data.Instruction, level.Game_Elements.InstructionText.text);
        Assert.True(level.Game_Elements.Instruction_Panel.activeSelf);
        // The instruction pauses both game time and audio until HideInstruction restores them.
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        level.HideInstruction();
        Assert.False(level.Game_Elements.Instruction_Panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void TimerCountsWhileTimeRunsAndLosesTheLevelAtZero()
    {
        // Level 1 runs without a timer.
        Assert.False(StartLevel(1, 0).Game_Elements.Timer.activeSelf);
        LevelManager level = StartLevel(2, 0);
        Text timer = level.Game_Elements.Timer_txt;
        // Five seconds with the instruction up still leave the display at 01:29.
        Host.Run(5);
        Assert.Equal("01:29", timer.text);
        level.HideInstruction();
        // Once time is running, 14.03 s take off fourteen whole seconds, so 01:29 becomes 01:15.
        Host.Run(14.03f);
        Assert.Equal("01:15", timer.text);
        Assert.NotEqual(Color.red, timer.color);
        // Sixty more seconds reach 00:15, where the text turns red and the countdown sound starts.
        Host.Run(60);
        Assert.Equal("00:15", timer.text);
        Assert.Equal(Color.red, timer.color);
        Assert.True(level.SFX_Elements.CoundDownSFX.activeSelf);
        // At zero the status becomes "Loose" at once and the music stops, but the failed panel
        // appears only two seconds later, with time frozen and the display at 00:00.
        Host.Run(15);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.False(level.SFX_Elements.Background_SFX.activeSelf);
        Assert.False(level.Game_Elements.LevelFailed.activeSelf);
        Host.Run(2);
        Assert.True(level.Game_Elements.LevelFailed.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("00:00", timer.text);
    }

    /// <summary>
    /// Forces a win on the given level: with the instruction dismissed, setting Objectives to 0 and
    /// calling LevelCheck starts the win, and 2.05 s covers the delay before the result panel, as
    /// in the loss case.
    /// </summary>
    static LevelManager Win(int levelNumber)
    {
        LevelManager level = StartLevel(levelNumber, 0);
        level.HideInstruction();
        GameManager.Instance.Objectives = 0;
        GameManager.Instance.LevelCheck();
        Host.Run(2.05f);
        return level;
    }

    [Fact]
    public void WinningShowsTheResultAndUnlocksOnlyTheNextLevel()
    {
        // Progress 6 makes level 6 the highest unlocked; winning it unlocks 7 and shows
        // FinalComplete rather than LevelComplete.
        Preferences.Instance.Level = 6;
        LevelManager level = Win(6);
        Assert.False(level.SFX_Elements.Background_SFX.activeSelf);
        Assert.True(level.Game_Elements.FinalComplete.activeSelf);
        Assert.False(level.Game_Elements.LevelComplete.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ShowGamePlayInterstitial", MopubMediation.Instance.Calls);
        Assert.Equal(7, Preferences.Instance.Level);
        // Winning an earlier level (2) shows LevelComplete and leaves progress at 7, and winning
        // level 9 with progress 9 leaves it at 9, so progress grows only by winning the highest
        // unlocked level and does not pass 9.
        Assert.True(Win(2).Game_Elements.LevelComplete.activeSelf);
        Assert.Equal(7, Preferences.Instance.Level);
        Preferences.Instance.Level = 9;
        Win(9);
        Assert.Equal(9, Preferences.Instance.Level);
    }

    [Fact]
    public void LevelButtonsPauseRetryGoOnAndLeave()
    {
        LevelManager level = StartLevel(3, 2);
        level.HideInstruction();
        // Pause and resume set the same time scale and audio pause as the instruction panel does.
        level.PauseGame();
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        level.ResumeGame();
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        // Escape is read from Host.Keys during a frame, so the key is held for one frame and
        // cleared before the later steps.
        Host.Keys.Add(KeyCode.Escape);
        Host.Run(Host.Frame);
        Assert.True(level.Game_Elements.GameExit.activeSelf);
        Host.Keys.Clear();
        // RetryLevel shows the loading screen first; the reload finishes within two frames and
        // builds a new LevelManager, which must be looked up again and still has vehicle index 2
        // and level 3.
        level.RetryLevel();
        Assert.True(level.Game_Elements.LoadingScreen.activeSelf);
        Host.Run(Host.Frame * 2);
        level = Host.Find<LevelManager>();
        Assert.True(level.Players[2].activeSelf);
        Assert.True(level.Levels[2].LevelObject.activeSelf);
        // From level 3, NextLevel raises CurrentLevel to 4 and goes to scene 4, vehicle selection;
        // on level 9 it does nothing, so no loading screen shows and the level stays 9.
        level.NextLevel();
        Host.Run(Host.Frame);
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(4, GameManager.Instance.CurrentLevel);
        level = StartLevel(9, 0);
        level.NextLevel();
        Host.Run(Host.Frame);
        Assert.False(level.Game_Elements.LoadingScreen.activeSelf);
        Assert.Equal(9, GameManager.Instance.CurrentLevel);
        // MainMenu returns to scene 2.
        level.MainMenu();
        Host.Run(Host.Frame);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void SettingsShowAndSaveTheSteeringChoice()
    {
        // Controls 1 selects tilt steering: the Tilt image shows its second sprite and Buttons its
        // first, and ToggleSettings swaps them, saves the choice and sets the car's accelerometer
        // steering to match.
        Preferences.Instance.Controls = 1;
        LevelManager level = StartLevel(2, 1);
        MySettings settings = Host.Find<MySettings>();
        RCCCarControllerV2 car = level.PlayerMain.GetComponent<RCCCarControllerV2>();
        Assert.True(settings.Buttons.sprite == settings.Buttons_Sprite[0] && settings.Tilt.sprite == settings.Tilt_SPrite[1]);
        settings.ToggleSettings(0);
        Assert.True(settings.Buttons.sprite == settings.Buttons_Sprite[1] && settings.Tilt.sprite == settings.Tilt_SPrite[0]);
        Assert.Equal(0, Preferences.Instance.Controls);
        Assert.False(car.useAccelerometerForSteer);
        settings.ToggleSettings(1);
        Assert.Equal(1, Preferences.Instance.Controls);
        Assert.True(car.useAccelerometerForSteer);
    }

    [Fact]
    public void FollowCameraTrailsAvoidsObstaclesSwitchesViewsAndWidensWithSpeed()
    {
        LevelManager level = StartLevel(2, 0);
        level.HideInstruction();
        Transform car = level.PlayerMain.transform, camera = Host.Find<FollowCamera>().transform;
        // A yaw of 90 degrees points the car along +x; after three seconds the camera has settled
        // behind it, facing the same way, pitched 20 degrees down, at about x 195.3 and height
        // 2.71.
        car.eulerAngles = new Vector3(0, 90, 0);
        Host.Run(3);
        Assert.Equal(90, camera.eulerAngles.y, 0.5f);
        Assert.Equal(20, camera.eulerAngles.x, 0.5f);
        Assert.True(Vector3.Distance(new Vector3(195.3f, 2.71f, 0), camera.position) < 0.05f);

        // A thin wall on the obstacle layer at x 198 stands between car and camera, so within one
        // frame the camera is pulled in to about 2.02 units from the point one unit above the car.
        GameObject wall = new GameObject("Wall") { layer = Scenes.Obstacles };
        wall.transform.position = new Vector3(198, 1.7f, 0);
        wall.AddComponent<BoxCollider>().size = new Vector3(0.2f, 4, 4);
        Host.Run(Host.Frame);
        Assert.Equal(2.02f, Vector3.Distance(car.position + new Vector3(0, 1, 0), camera.position), 0.02f);

        // The first switch moves to a fixed view at (0, 20, -10); four switches in all bring the
        // camera back near the car.
        Host.Find<FollowCamera>().CameraSwitch();
        Host.Run(Host.Frame);
        Assert.Equal(new Vector3(0, 20, -10), camera.position);
        for (int i = 0; i < 3; i++) Host.Find<FollowCamera>().CameraSwitch();
        Host.Run(Host.Frame);
        Assert.True(Vector3.Distance(car.position, camera.position) < 3);

        // 150 / 3.6 converts 150 km/h to metres per second; at that speed the field of view widens
        // to 75.
        level.PlayerMain.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 150 / 3.6f);
        Host.Run(Host.Frame);
        Assert.Equal(75, Host.Find<Camera>().fieldOfView, 0.01f);
    }
}
