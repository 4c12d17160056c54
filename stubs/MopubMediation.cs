// Stand-in for the MoPub mediation ad plug-in: no ads here. Each call is only noted in Calls.
using System.Collections.Generic;

public class MopubMediation
{
    public static readonly MopubMediation Instance = new MopubMediation();
    public readonly List<string> Calls = new List<string>();

    public void requestgameplayInterstitial() { Calls.Add(nameof(requestgameplayInterstitial)); }
    public void requestlevelselInterstitial() { Calls.Add(nameof(requestlevelselInterstitial)); }
    public void requestloadingInterstitial() { Calls.Add(nameof(requestloadingInterstitial)); }
    public void requestMainMenuInterstitial() { Calls.Add(nameof(requestMainMenuInterstitial)); }
    public void RequestBanner() { Calls.Add(nameof(RequestBanner)); }
    public void ShowBanner() { Calls.Add(nameof(ShowBanner)); }
    public void ShowMainMenuInterstitial() { Calls.Add(nameof(ShowMainMenuInterstitial)); }
    public void ShowLevelSelectionInterstitial() { Calls.Add(nameof(ShowLevelSelectionInterstitial)); }
    public void ShowLoadingInterstitial() { Calls.Add(nameof(ShowLoadingInterstitial)); }
    public void ShowGamePlayInterstitial() { Calls.Add(nameof(ShowGamePlayInterstitial)); }
}
