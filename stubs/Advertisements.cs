// Stand-in for Unity Ads (UnityEngine.Advertisements): shows nothing. An ad is always ready; Show reports
// the ad and answers with the result the host set, Finished unless set.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		internal static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			EngineHost.Report("ad shown: " + placementId + " (" + result + ")");
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
