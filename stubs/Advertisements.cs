// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): initialise once, then every zone is ready and an ad plays to the end at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			if (isInitialized)
			{
				return;
			}
			isInitialized = true;
			Debug.Log("Unity Ads initialised: " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady(string zone)
		{
			return isInitialized;
		}

		public static void Show(string zone, ShowOptions options)
		{
			ShowResult result;
			if (IsReady(zone))
			{
				Debug.Log("Unity Ads playing ad in zone " + zone + ": finished");
				result = ShowResult.Finished;
			}
			else
			{
				Debug.Log("Unity Ads not initialised, ad in zone " + zone + " failed");
				result = ShowResult.Failed;
			}
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}
	}
}
