// A plain stand-in for Unity Ads: ads are ready once initialized, and a shown ad reports the result the host sets.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;

		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.isInitialized = true;
		}

		public static bool IsReady()
		{
			return Advertisement.isInitialized;
		}

		public static bool IsReady(string placementId)
		{
			return Advertisement.isInitialized;
		}

		/// <summary>
		/// Calls back at once; Unity Ads reports after the ad ends.
		/// </summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions.resultCallback(Advertisement.result);
		}
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
