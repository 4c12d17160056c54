using System;
using System.Linq;
using UnityEngine;

// Plays the engine's part and one career run as a player would: the host clicks the buttons,
// presses the keys and moves the vehicle, and prints what the player would see.
void Say(string what) => Console.WriteLine("scene " + Application.loadedLevel + ": " + what);

void Run(float seconds, string what)
{
    Host.Run(seconds);
    Say(what);
}

// Plays a level from vehicle selection: the first vehicle, the instruction hidden.
LevelManager Play()
{
    Host.Find<VehicleSelection>().PlayLevel();
    Host.Run(Host.Frame * 2);
    LevelManager level = Host.Find<LevelManager>();
    Say("level " + GameManager.Instance.CurrentLevel + " with the " + level.PlayerMain.name + ", " + level.Game_Elements.InstructionText.text);
    level.HideInstruction();
    return level;
}

// Moves the vehicle this far ahead of the level's spawn point.
void Drive(LevelManager level, float ahead, float seconds, string what)
{
    level.PlayerMain.transform.position = level.Levels[GameManager.Instance.CurrentLevel - 1].SpawnPoint.position + new Vector3(0, 0, ahead);
    Host.Run(seconds);
    PassengerAnimation[] passengers = level.PlayerMain.GetComponent<PickPassenger>().Passenger ?? new PassengerAnimation[0];
    Say(what + ", objectives left " + GameManager.Instance.Objectives + string.Concat(passengers.Select(p => ", " + p.gameObject.name + " at " + p.transform.position)));
}

string Result(LevelManager level) => level.Game_Elements.LevelComplete.activeSelf ? "level won, highest level " + Preferences.Instance.Level : "level not won";

Scenes.Register();
Host.Load(0);
Run(Host.Frame, "splash");
Run(12.1f, "main menu");
Host.Find<MainMenu>().PlayBtn();
Host.Find<MainMenu>().CarrierMode();
Run(Host.Frame * 2, "level select");
Host.Find<LevelSelect>().PlayLevel(1);
Run(Host.Frame * 2, "vehicle selection");
LevelManager level = Play();
Drive(level, 20, 2.1f, "parked");
Say(Result(level));
level.NextLevel();
Run(Host.Frame * 2, "vehicle selection");
level = Play();
Drive(level, 20, 5, "picked up");
Drive(level, 40, 4.1f, "dropped off");
Say(Result(level));
