// Stand-in for the device's native side (analytics, ads, store review and share sheets): it
// prints each request on standard output and does nothing else.
using System;

public static class Native
{
	public static void TrackPageView(string page) { Print("TrackPageView " + page); }
	public static void enableAds(bool enable) { Print("enableAds " + enable); }
	public static void goReview() { Print("goReview"); }
	public static void ShareTwitter(string message) { Print("ShareTwitter " + message); }
	public static void ShareLine(string message) { Print("ShareLine " + message); }
	public static void ShareGooglePlus(string message) { Print("ShareGooglePlus " + message); }
	public static void ShareFacebook(string linkName, string linkURL, string description) { Print("ShareFacebook " + linkName + " | " + linkURL + " | " + description); }

	private static void Print(string request)
	{
		Console.WriteLine("native: " + request.Replace("\n", "\\n"));
	}
}
