/*
 * Initializes Unity Ads when the platform supports it and plays the "rewardedVideoZone" placement
 * on request. The show callback records the outcome in one of three public flags. This class only
 * ever sets those flags to true, so whoever reads them must clear them.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{

    string appId = "YOUR_UNITY_ADS_GAME_ID";
    [HideInInspector]
    public bool adFinished;
    [HideInInspector]
    public bool adSkipped;
    [HideInInspector]
    public bool adFailed;
    [HideInInspector]
    public bool isReady;

    private void Awake()
    {
        if (Advertisement.isSupported)
        {
            // The second argument turns test mode off.
            Advertisement.Initialize(appId, false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    public bool CheckIsReady()
    {
        isReady = false;
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            isReady = true;
        }
        return isReady;
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {           
            Advertisement.Show("rewardedVideoZone", new ShowOptions
            {
                resultCallback = result =>
                {
                    // The result is matched by its enum name, and each outcome sets only its own
                    // flag.
                    if (result.ToString() == "Finished")
                    {
                        adFinished = true;
                    }
                    if (result.ToString() == "Skipped")
                    {
                        adSkipped = true;
                    }
                    if (result.ToString() == "Failed")
                    {
                        adFailed = true;
                    }
                }
            }) ;
        }
    }
}
