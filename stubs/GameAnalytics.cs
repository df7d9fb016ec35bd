// Stand-in for the GameAnalytics SDK: no analytics service here; an event is printed.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Console.WriteLine("design event: " + eventName + " = " + eventValue);
        }
    }
}
