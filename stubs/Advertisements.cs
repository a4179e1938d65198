// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No network and no ad: a zone is
// ready once Initialize has run, Show records the zone for the host and reports the ad finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool initialized;
		/// <summary>The zones shown, in order, for the host to see.</summary>
		public static readonly List<string> shownZones = new List<string>();
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }
		public static bool isInitialized { get { return initialized; } }
		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady(string zoneId) { return initialized; }
		public static void Show(string zoneId, ShowOptions options)
		{
			shownZones.Add(zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
		internal static void Reset() { initialized = false; allowPrecache = false; shownZones.Clear(); }
	}
}
