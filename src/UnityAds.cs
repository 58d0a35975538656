/*
 * Wraps the static Unity Advertisement API: it initializes once if the platform supports ads,
 * checks whether ads are ready, and shows ads with a callback that receives the result.
 * Interstitials use the default placement, and rewarded video uses the placementId field. A reward
 * is granted through ManagerAds only when a rewarded video finishes; skipped or failed results are
 * only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// unity广告
/// </summary>
public class UnityAds : MonoBehaviour
{
    /// <summary>
    /// Both the rewarded readiness check and the rewarded show use this id, so they always refer to
    /// the same placement.
    /// </summary>
    private string placementId = "rewardedVideo";
    private string UnityAdsGameID = "您的AppKey";
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitUnityAds()
    {
        if (Advertisement.isSupported)
        {
            // The false argument turns test mode off.
            Advertisement.Initialize(UnityAdsGameID, false);
        }
    }
    /// <summary>
    /// 激励广告是否加载完成
    /// </summary>
    /// <returns></returns>
    public bool IsReadyRewardBasedVideo()
    {
        return Advertisement.IsReady(placementId);
    }

    /// <summary>
    /// 展示完毕
    /// </summary>
    /// <param name="result"></param>
    private void HandleShowRewardBasedVideoResult(ShowResult result)
    {
        // Only a Finished result grants the reward. Skipped logs a warning and Failed logs an
        // error.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            ManagerAds.Instance.GetReward();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    /// <summary>
    /// 插页是否加载完成
    /// </summary>
    /// <returns></returns>
    public bool IsReadyInterstitial()
    {
        // Without an id, this checks the default placement, which is also the one ShowInterstitial
        // shows.
        return Advertisement.IsReady();
    }

    private void HandleShowInterstitialResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Interstitial completed");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Interstitial was skipped");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Interstitial failed to show");
        }
    }

    /// <summary>
    /// 是否初始化
    /// </summary>
    /// <returns></returns>
    public bool IsInitialized()
    {
        return Advertisement.isInitialized;
    }
    /// <summary>
    /// 显示插页广告
    /// </summary>
    public void ShowInterstitial()
    {
        // This callback only logs the result; interstitials give no reward.
        var options = new ShowOptions { resultCallback = HandleShowInterstitialResult };
        Advertisement.Show(options);
    }
    /// <summary>
    /// 显示激励广告
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        var options = new ShowOptions { resultCallback = HandleShowRewardBasedVideoResult };
        Advertisement.Show(placementId, options);
    }
}
