// Stand-in for the Google Analytics plug-in for Unity: no network here, so each hit is recorded
// and dropped.
using Stubs;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static GoogleAnalyticsV4 instance;

	void Awake() { instance = this; }

	public void LogScreen(string title) { StubCalls.Record("analytics.screen " + title); }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		StubCalls.Record("analytics.event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}
}
