/*
 * Joins three or four parts with colons into a GameAnalytics design event id and sends it with an
 * integer value that defaults to 0.
 */
using GameAnalyticsSDK;

public class MyCustomEvents
{
	public static void PostCustomEvent_ST1_ST2_ST3_N_V(string event_st1, string event_st2, string event_st3, string event_name, int event_value=0)
	{
		// For example, the parts "a", "b", "c" and "d" give the id "a:b:c:d".
		string event_id = event_st1 + ":" + event_st2 + ":" + event_st3 + ":" + event_name;
		GameAnalytics.NewDesignEvent(event_id, event_value);
	}
	
	public static void PostCustomEvent_ST1_ST2_N_V(string event_st1, string event_st2, string event_name, int event_value=0)
	{
		string event_id = event_st1 + ":" + event_st2 + ":" + event_name;
		GameAnalytics.NewDesignEvent(event_id, event_value);
	}
}
