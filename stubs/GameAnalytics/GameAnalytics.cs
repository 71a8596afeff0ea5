// Stand-in for the GameAnalytics SDK: a design event is only logged ("GA NAME").
namespace GameAnalyticsSDK
{
    public static class GA_Design
    {
        public static void NewEvent(string eventName)
        {
            UnityEngine.Debug.Log("GA " + eventName);
        }
    }
}
