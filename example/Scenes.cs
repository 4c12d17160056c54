/*
 * Builds in code, for each registered scene, the objects and wiring that the game's scripts read,
 * so that Host.Load can drop a scene and rebuild it from nothing. Register ties each builder to a
 * build index and a scene name, and Host calls it when either key is loaded. The builders share
 * three helpers: Make gives an object that is off unless asked, Ui an active top-level object with
 * one component, and Place an active child at a world position. VehicleNames sizes both the
 * selection screen's vehicles and the level's, so one index names the same vehicle in each.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds in code the objects that each scene's scripts need, as a scene
/// file would hold them, and registers each under its build index and name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 1 gets no entry, so Host has nothing to build under that index.
        Host.Register(0, "Splash", () => new GameObject("Splash").AddComponent<Splash>());
        Host.Register(2, "MainMenu", BuildMainMenu);
        Host.Register(3, "LevelSelect", BuildLevelSelect);
        Host.Register(4, "VehicleSelection", BuildVehicleSelection);
        Host.Register(5, "Level", BuildLevel);
    }

    /// <summary>The vehicles, in the same order on the selection screen and in the level.</summary>
    public static readonly string[] VehicleNames = { "Taxi", "Van", "Bus" };
    /// <summary>The layer of what blocks the follow camera's view.</summary>
    public const int Obstacles = 8;

    /// <summary>A new object under parent, off unless asked for.</summary>
    static GameObject Make(string name, Transform parent = null, bool active = false)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        // Objects left off get no Awake, Start or Update from Host and are skipped by FindWithTag,
        // until a script turns them on.
        made.SetActive(active);
        return made;
    }

    static T Ui<T>(string name) where T : Component, new() => Make(name, null, true).AddComponent<T>();

    static Transform Place(string name, Transform parent, Vector3 position)
    {
        // The parent is set first, so the position given is a world one; children then keep their
        // offset when the parent later moves.
        Transform placed = Make(name, parent, true).transform;
        placed.position = position;
        return placed;
    }

    static void BuildMainMenu()
    {
        MainMenu menu = Make("MainMenu", null, true).AddComponent<MainMenu>();
        menu.RateUs = Make("RateUs");
        menu.ExitDialog = Make("ExitDialog");
        menu.Modes = Make("Modes");
    }

    static void BuildLevelSelect()
    {
        LevelSelect select = Ui<LevelSelect>("LevelSelect");
        select.Locked = true;
        select.Load_Screen = Make("Load_Screen");
        select.FillBar = Ui<Slider>("FillBar");
        // Buttons are added in order, so the first entry is Level1 and the last Level8, one for
        // each career level.
        for (int i = 1; i <= 8; i++)
        {
            select.LevelButtons.Add(Ui<Button>("Level" + i));
        }
    }

    static void BuildVehicleSelection()
    {
        VehicleSelection selection = Ui<VehicleSelection>("VehicleSelection");
        selection.Player = Make("Player", null, true);
        selection.Vehicles = new VehicleAttributes[VehicleNames.Length];
        for (int i = 0; i < VehicleNames.Length; i++)
        {
            // With i running 0 to 2, the Taxi needs level 1 with speed 65 and handling 80, the Van
            // level 3 with 75 and 70, and the Bus level 5 with 85 and 60; each vehicle object
            // stays off under Player.
            selection.Vehicles[i] = new VehicleAttributes
            {
                VehicleObj = Make(VehicleNames[i], selection.Player.transform),
                Info = "Unlocked at level " + (2 * i + 1),
                Speed = 65 + 10 * i, Handling = 80 - 10 * i, Acceleration = 60, Launch = 50 + 10 * i, Braking = 70,
                LevelRequired = 2 * i + 1
            };
        }
        selection.Speed_Bar = Ui<Image>("Speed_Bar");
        selection.Handling_Bar = Ui<Image>("Handling_Bar");
        selection.Acceleration_Bar = Ui<Image>("Acceleration_Bar");
        selection.Launch_Bar = Ui<Image>("Launch_Bar");
        // The field Barking_Bar gets the object named Braking_Bar.
        selection.Barking_Bar = Ui<Image>("Braking_Bar");
        selection.InfoText = Ui<Text>("InfoText");
        selection.PlayBtn = Ui<Button>("PlayBtn");
        // Next and previous are plain active objects with no Button component.
        selection.NextBtn = Make("NextBtn", null, true);
        selection.PrevBtn = Make("PrevBtn", null, true);
        selection.Load_Screen = Make("Load_Screen");
        selection.FillBar = Ui<Image>("FillBar");
    }

    /// <summary>LevelManager first, so that it starts before the camera and the settings.</summary>
    static void BuildLevel()
    {
        LevelManager manager = Ui<LevelManager>("LevelManager");
        // Ui leaves the object active, which FindWithTag needs to find it by this tag.
        manager.gameObject.tag = "GameController";
        // The dialog objects start off and only the two texts are on, so LevelComplete.activeSelf
        // reads false until a script shows it.
        manager.Game_Elements = new Game_Dialogues
        {
            Timer = Make("Timer"), Timer_txt = Ui<Text>("Timer_txt"), InstructionText = Ui<Text>("InstructionText"),
            Instruction_Panel = Make("Instruction_Panel"), GameExit = Make("GameExit"), LevelFailed = Make("LevelFailed"),
            LevelComplete = Make("LevelComplete"), FinalComplete = Make("FinalComplete"), LoadingScreen = Make("LoadingScreen")
        };
        manager.SFX_Elements = new SFX_Objects
        {
            CoundDownSFX = Make("CoundDownSFX"), Background_SFX = Make("Background_SFX", null, true),
            FXAudioSource = Ui<AudioSource>("FXAudioSource"), LevelCompleteSFX = new AudioClip(), LevelFailedSFX = new AudioClip()
        };
        manager.Sponer = Make("Traffic");
        // Players[i] is built from VehicleNames[i], so Players[1] is the Van, as Vehicles[1] is on
        // the selection screen.
        manager.Players = new GameObject[VehicleNames.Length];
        for (int i = 0; i < VehicleNames.Length; i++)
        {
            manager.Players[i] = BuildVehicle(VehicleNames[i]);
        }
        // Eight career levels and a ninth for free mode.
        manager.Levels = new Level_Data[9];
        // Level n goes in slot n - 1, the slot read for level number n.
        for (int n = 1; n <= 9; n++)
        {
            manager.Levels[n - 1] = BuildLevelData(n);
        }

        FollowCamera follow = Ui<FollowCamera>("Camera");
        follow.gameObject.tag = "MainCamera";
        follow.gameObject.AddComponent<Camera>();
        follow.cameraSwitchView = new Transform[3];
        // 1 shifted by 8 is 256, so the raycast only meets boxes whose object is on layer 8.
        follow.lineOfSightMask = 1 << Obstacles;
        for (int i = 1; i <= 3; i++)
        {
            // The three views sit 20 up and 10, 20 and 30 behind the world origin.
            Place("CamView" + i, null, new Vector3(0, 20, -10 * i)).gameObject.tag = "CamView";
        }
        Ui<bl_MiniMap>("MiniMap").gameObject.tag = "MiniMap";
        MySettings settings = Ui<MySettings>("Settings");
        settings.Buttons_Sprite = new[] { new Sprite(), new Sprite() };
        settings.Tilt_SPrite = new[] { new Sprite(), new Sprite() };
        settings.Buttons = Ui<Image>("Buttons");
        settings.Tilt = Ui<Image>("Tilt");
    }

    /// <summary>A 2 x 4 box with a door on each side and three seats; off until spawned.</summary>
    static GameObject BuildVehicle(string name)
    {
        GameObject vehicle = Make(name);
        // Every vehicle carries this tag, so FindWithTag gives the first one that is turned on.
        vehicle.tag = "Player";
        // Host reports box overlaps only to objects that carry a Rigidbody, so without it the
        // vehicle's scripts would hear no trigger.
        vehicle.AddComponent<Rigidbody>();
        // The box spans 1 either side in x and 2 either side in z around the vehicle.
        vehicle.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        vehicle.AddComponent<RCCCarControllerV2>();
        PickPassenger pick = vehicle.AddComponent<PickPassenger>();
        pick.Children = new List<GameObject>();
        // Both doors sit 1.2 to each side, just outside the box's x half-width of 1.
        pick.EntryPoint = Place("EntryPoint", vehicle.transform, new Vector3(1.2f, 0, 0));
        pick.EntryPoint2 = Place("EntryPoint2", vehicle.transform, new Vector3(-1.2f, 0, 0));
        pick.SittingPoints = new[]
        {
            Place("Seat1", vehicle.transform, new Vector3(0.5f, 0.5f, 0.5f)),
            Place("Seat2", vehicle.transform, new Vector3(0.5f, 0.5f, -0.5f)),
            Place("Seat3", vehicle.transform, new Vector3(-0.5f, 0.5f, 0))
        };
        vehicle.AddComponent<Level1Finish>();
        return vehicle;
    }

    /// <summary>
    /// Level n lies along z from (100 n, 0, 0). Level 1 is a parking spot 20 ahead; the others a
    /// pick point 20 ahead with two passengers and a station 40 ahead. Even levels are timed.
    /// </summary>
    static Level_Data BuildLevelData(int n)
    {
        // Levels are 100 apart in x, for example level 2 starts at (200, 0, 0), which keeps one
        // level's boxes far from the next.
        Vector3 start = new Vector3(100 * n, 0, 0);
        GameObject level = Make("Level" + n);
        // Only even levels are timed, and every level gets 90 as its time.
        Level_Data data = new Level_Data { SpawnPoint = Place("SpawnPoint", level.transform, start), LevelObject = level, isTimeBased = n % 2 == 0, LevelTime = 90 };
        if (n == 1)
        {
            GameObject spot = Make("ParkingSpot", level.transform);
            for (int i = 1; i <= 3; i++)
            {
                // The three markers lie 18.5, 20 and 21.5 ahead, each 0.5 wide; a vehicle placed
                // 20 ahead spans 18 to 22 in z, so its box covers all three. They stay out of
                // overlap checks while ParkingSpot is off.
                Place("finish" + i, spot.transform, start + new Vector3(0, 0, 17 + 1.5f * i)).gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            }
            data.DropPoints = new[] { spot };
            data.Objective = 1;
            data.Instruction = "Park in the marked spot.";
            return data;
        }
        // Each point box spans 2 either side in x and z, so a vehicle 20 ahead, spanning 18 to 22,
        // overlaps the pick point.
        GameObject pickPoint = BuildPoint("PickPoint", level, start + new Vector3(0, 0, 20));
        GameObject finishPoint = BuildPoint("FinishPoint", level, start + new Vector3(0, 0, 40));
        for (int i = 0; i < 2; i++)
        {
            // Passengers stand 4 to the side at 20 and 21 ahead; as children of the pick point
            // they stay inactive until it is turned on.
            PassengerAnimation passenger = Place("Passenger" + (i + 1), pickPoint.transform, start + new Vector3(4, 0, 20 + i)).gameObject.AddComponent<PassengerAnimation>();
            passenger.ani = passenger.gameObject.AddComponent<Animator>();
            // The stops carry no collider; they only give positions.
            Place("Stop" + (i + 1), finishPoint.transform, start + new Vector3(3, 0, 40 + i)).gameObject.AddComponent<FinishPoint>();
        }
        // The pick point comes first in DropPoints and the station second.
        data.DropPoints = new[] { pickPoint, finishPoint };
        data.Objective = 2;
        data.Instruction = "Pick the passengers up and drop them at the station.";
        return data;
    }

    static GameObject BuildPoint(string tag, GameObject level, Vector3 position)
    {
        GameObject point = Place(tag, level.transform, position).gameObject;
        // Place turns the object on, so it is switched off here after the fact.
        point.SetActive(false);
        // The name given also becomes the tag.
        point.tag = tag;
        point.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
        point.AddComponent<bl_MiniMapItem>();
        return point;
    }
}
