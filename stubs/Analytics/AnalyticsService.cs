// Stand-in for the analytics service: no network here, so each hit is recorded and dropped.
namespace Stubs.Analytics
{
	public static class AnalyticsService
	{
		public static void Send(string hitType, string content) { StubCalls.Record("analytics." + hitType + " " + content); }
	}
}
