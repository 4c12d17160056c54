/*
 * Loading scene 0 requests four interstitials in order and starts analytics, then loads the main
 * menu between 11.8 and 12.1 seconds; that first menu visit requests a banner and sets the
 * rate-prompt count to 1.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
    [Fact]
    public void SplashRequestsAdsThenLoadsMainMenuAfterTwelveSeconds()
    {
        Load<Splash>(0);
        Assert.Equal(new[] { "requestgameplayInterstitial", "requestlevelselInterstitial", "requestloadingInterstitial", "requestMainMenuInterstitial" },
            MopubMediation.Instance.Calls);
        Assert.True(GameAnalyticsSDK.GameAnalytics.Initialized);

        Host.Run(11.8f);
        Assert.Equal(0, Application.loadedLevel);
        Host.Run(0.3f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("RequestBanner", MopubMediation.Instance.Calls);
        Assert.Equal(1, Preferences.Instance.RateUs);
    }
}
