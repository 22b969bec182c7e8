// Stand-in for the SocialConnector share plug-in: no share sheet here, the share is recorded.
using Stubs;

public static class SocialConnector
{
	public enum ServiceType { Twitter, Facebook, Line }
}

public static class SocialConnectorAndroid
{
	public static void Share(string text, string url, string imagePath) { StubCalls.Record("share " + text + " " + url + " " + imagePath); }
}
