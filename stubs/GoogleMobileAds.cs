// Stand-in for the Google Mobile Ads (AdMob) SDK: a banner that loads, shows, hides and is destroyed, keeping and printing its state.
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public int Width { get; }
		public int Height { get; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }
		public bool IsDestroyed { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			UnityEngine.Debug.Log("AdMob banner created: " + adUnitId + " (" + size.Width + "x" + size.Height + ", " + position + ")");
		}

		public void LoadAd(AdRequest request)
		{
			if (IsDestroyed)
			{
				UnityEngine.Debug.Log("AdMob banner destroyed, not loading");
				return;
			}
			// Marks the banner loaded at once and raises no load event, whereas the real SDK
			// fetches the ad asynchronously and reports the outcome through events.
			IsLoaded = true;
			UnityEngine.Debug.Log("AdMob banner loaded");
		}

		public void Show()
		{
			if (IsDestroyed)
			{
				UnityEngine.Debug.Log("AdMob banner destroyed, not showing");
				return;
			}
			IsShown = true;
			UnityEngine.Debug.Log("AdMob banner shown");
		}

		public void Hide()
		{
			if (IsDestroyed)
			{
				return;
			}
			IsShown = false;
			UnityEngine.Debug.Log("AdMob banner hidden");
		}

		public void Destroy()
		{
			IsDestroyed = true;
			IsShown = false;
			IsLoaded = false;
			UnityEngine.Debug.Log("AdMob banner destroyed");
		}
	}
}
