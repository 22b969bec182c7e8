// Stand-in for the IGAWorks AdBrix SDK: records the call.
using Stubs;

public static class AdBrixPluginIOS
{
	public static void FirstTimeExperience(string activityName) { StubCalls.Record("adbrix.FirstTimeExperience " + activityName); }
}
