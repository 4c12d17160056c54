// Stand-in for the GameAnalytics SDK: no analytics here. Initialize only notes that it was called.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static bool Initialized;
        public static void Initialize() { Initialized = true; }
    }
}
