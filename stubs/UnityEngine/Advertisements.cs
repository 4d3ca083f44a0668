// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No ad network is reachable,
// so no ad is ever ready and Show plays nothing.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode) { }
		public static bool isReady() { return false; }
		public static void Show(string zoneId, ShowOptions options) { }
	}
}
