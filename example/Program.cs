using System;
using UnityEngine;

// The engine's part: load the first scene and run the frames.
Scenes.Register();
Host.Load(0);
Console.WriteLine("scene " + Application.loadedLevel + ": splash");
Host.Run(12.1f);
Console.WriteLine("scene " + Application.loadedLevel + ": main menu, visits " + Preferences.Instance.RateUs);
