/*
 * Lazily creates one shared controller that owns a single top-of-screen AdMob banner and exposes
 * show, hide and destroy calls on it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobController
{
    private string bannerId;
    BannerView banner;

    #region Public Properties

    private static AdMobController adMobControllerInstance = null;
    public static AdMobController AdMobControllerProperties
    {
        get
        {
            // The first read builds the instance, and the constructor at once requests the banner,
            // so merely touching this property starts an ad load.
            if (adMobControllerInstance == null)
            {
                adMobControllerInstance = new AdMobController();
            }
            return adMobControllerInstance;
        }
    }

    #endregion

    private AdMobController()
    {
        RequestBanner();
    }


    private void RequestBanner()
    {
        bannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
 
        this.banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        this.banner.LoadAd(request);
        // Hidden right after the load request, so it appears only when ShowBanner is called.
        this.banner.Hide();
    }

    public void ShowBanner()
    {
        if (this.banner != null)
        {
            this.banner.Show();
        }
    }
    public void HideBanner()
    {
        if (this.banner != null)
        {
            this.banner.Hide();
        }
    }
    public void DestroyBanner()
    {
        if (this.banner != null)
        {
            this.banner.Destroy();
        }
    }
}
