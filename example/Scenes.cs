using UnityEngine;

/// <summary>
/// Plays the engine's part: builds in code the objects that each scene's scripts need, as a scene
/// file would hold them, and registers each under its build index and name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Register(0, "Splash", () => new GameObject("Splash").AddComponent<Splash>());
        Host.Register(2, "MainMenu", BuildMainMenu);
    }

    /// <summary>A new object under parent, off unless asked for.</summary>
    static GameObject Make(string name, Transform parent = null, bool active = false)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    static void BuildMainMenu()
    {
        MainMenu menu = Make("MainMenu", null, true).AddComponent<MainMenu>();
        menu.RateUs = Make("RateUs");
        menu.ExitDialog = Make("ExitDialog");
        menu.Modes = Make("Modes");
    }
}
