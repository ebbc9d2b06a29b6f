/*
 * Starts Unity Ads with test mode on in Awake and shows ads on request. ShowAd treats an empty
 * zone as the default placement with no reward, and any other zone as a video placement. When a
 * video finishes, AdCallbackhandler sets a GameManager flag chosen by the placement name.
 * WaitForAd freezes game time while an ad is on screen and then restores the earlier scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class unityAdsManager : MonoBehaviour
{
    [SerializeField] string gameID = "YOUR_GAME_ID";
    bool isVideoAd;
    string adText;
    void Awake()
    {
        Advertisement.Initialize(gameID, true);
    }

    public void ShowAd(string zone = "")
    {
        // With no argument, zone becomes null and isVideoAd stays false, so a finished ad sets no
        // flag.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
            isVideoAd = false;
        }
        else
        {
            isVideoAd = true;
        }
        // The zone is stored so the callback, which only receives the result, knows which
        // placement finished.
        adText = zone;
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        // If the placement is not ready, nothing is shown and the callback never runs.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    private void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                if (isVideoAd)
                {
                    // ShowAd("rewardedVideo") sets isRewardingVideo, and any other named zone sets
                    // isVideoShown.
                    if(adText == "rewardedVideo")
                    {
                        GameManager.instance.isRewardingVideo = true;
                    }
                    else
                    {
                        GameManager.instance.isVideoShown = true;
                    }
                    
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // Yields once first, so the ad has a frame to start before isShowing is checked.
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }
        Time.timeScale = currentTimeScale;
    }
}
