/*
 * Turns the Chartboost SDK's static events into flags that other code polls, for one interstitial
 * and one rewarded video. InitChartboostAds binds every handler and then starts the SDK. The
 * Request methods mark a load as in flight and ask the SDK to cache. The handlers record each
 * answer in the CanUse and Busy pairs, which callers check before the Show methods. A completed
 * rewarded video is handed to ManagerAds.Instance.GetReward, so that manager must exist by then.
 */
using ChartboostSDK;
using UnityEngine;

/// <summary>
/// Chartboost广告
/// </summary>
public class ChartboostAds : MonoBehaviour
{
    private string APPID = "您的AppID";
    private string AppSignature = "您的AppSignature";

    /// <summary>
    /// 是否初始化
    /// </summary>
    public bool IsInitialized
    {
        get;
        private set;
    }

    /// <summary>
    /// 初始化Chartboost广告
    /// </summary>
    public void InitChartboostAds()
    {
        //绑定事件
        Chartboost.didInitialize += HandleInitialized;
        Chartboost.didCacheInterstitial += HandleInterstitialLoaded;
        Chartboost.didFailToLoadInterstitial += HandleInterstitialFailedToLoad;
        Chartboost.didDisplayInterstitial += HandleInterstitialOpened;
        Chartboost.didDismissInterstitial += HandleInterstitialClosed;
        Chartboost.didCacheRewardedVideo += HandleRewardBasedVideoLoaded;
        Chartboost.didFailToLoadRewardedVideo += HandleRewardBasedVideoFailedToLoad;
        Chartboost.didDisplayRewardedVideo += HandleRewardBasedVideoOpened;
        Chartboost.didCompleteRewardedVideo += HandleRewardBasedVideoRewarded;
        // Every handler is bound before CreateWithAppId because didInitialize can be raised inside
        // that call, and a handler bound later would miss it. Each call of this method adds all
        // ten handlers again, so a second call would run each one twice per event, the reward
        // included.
        Chartboost.didDismissRewardedVideo += HandleRewardBasedVideoClosed;
        //初始化Chartboost并设置应用程序ID和签名
        Chartboost.CreateWithAppId(APPID, AppSignature);
    }

    /// <summary>
    /// 初始化完成
    /// </summary>
    /// <param name="status"></param>
    public void HandleInitialized(bool status)
    {
        // A false status leaves IsInitialized false; none of the request or show methods below
        // consult it.
        IsInitialized = status;
        Debug.Log("HandleInitialized event received: " + status);
    }

    #region 功能模块
    /// <summary>
    /// 请求插页广告
    /// </summary>
    public void RequestInterstitial()
    {
        // This guards against a second load in flight. Until the loaded, failed, opened or closed
        // handler clears IsInterstitialBusy, a repeated request returns here. If no answer ever
        // comes, the flag stays true unless outside code resets it through its public setter.
        if (IsInterstitialBusy)
        {
            return;
        }
        // Busy is set before the cache call because the SDK may answer inside it. Set afterwards,
        // it would overwrite the false written by HandleInterstitialLoaded and block every later
        // request.
        IsInterstitialBusy = true;
        //缓存插页广告
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// 显示插页广告
    /// </summary>
    public void ShowInterstitial()
    {
        // IsInterstitialCanUse is not checked here; the caller decides. The display handler clears
        // it, so RequestInterstitial must run again before the next show.
        Chartboost.showInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// 请求激励广告
    /// </summary>
    public void RequestRewardBasedVideo()
    {
        if (IsRewardBasedVideoBusy)
        {
            return;
        }
        // Set before caching for the same reason as in RequestInterstitial.
        IsRewardBasedVideoBusy = true;
        //缓存激励广告
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    /// <summary>
    /// 显示激励广告
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
    }
    #endregion

    #region 插页广告
    /// <summary>
    /// 插页广告加载成功
    /// </summary>
    public bool IsInterstitialCanUse
    {
        // True only from a successful cache until the ad is opened, closed or a load fails;
        // IsInterstitialBusy separately marks a request still waiting for its answer.
        get;
        private set;
    }

    /// <summary>
    /// 是否正在加载中
    /// </summary>
    public bool IsInterstitialBusy
    {
        get;
        set;
    }

    /// <summary>
    /// 加载完成
    /// </summary>
    /// <param name="location"></param>
    public void HandleInterstitialLoaded(CBLocation location)
    {
        IsInterstitialCanUse = true;
        IsInterstitialBusy = false;
        Debug.Log("HandleInterstitialLoaded event received");
    }
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="location"></param>
    /// <param name="error"></param>
    public void HandleInterstitialFailedToLoad(CBLocation location, CBImpressionError error)
    {
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        Debug.Log("HandleInterstitialFailedToLoad event received with message: " + error);
    }
    /// <summary>
    /// 广告显示
    /// </summary>
    /// <param name="location"></param>
    public void HandleInterstitialOpened(CBLocation location)
    {
        // Showing spends the cached ad, so CanUse drops when the ad opens rather than waiting for
        // the close.
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        Debug.Log("HandleInterstitialOpened event received");
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="location"></param>
    public void HandleInterstitialClosed(CBLocation location)
    {
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        Debug.Log("HandleInterstitialClosed event received");
    }
    #endregion

    #region 奖励广告
    /// <summary>
    /// 激励广告加载完成
    /// </summary>
    public bool IsRewardBasedVideoCanUse
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否正在加载中
    /// </summary>
    public bool IsRewardBasedVideoBusy
    {
        get;
        set;
    }

    /// <summary>
    /// 加载完成
    /// </summary>
    /// <param name="location"></param>
    public void HandleRewardBasedVideoLoaded(CBLocation location)
    {
        IsRewardBasedVideoCanUse = true;
        IsRewardBasedVideoBusy = false;
        Debug.Log("HandleRewardBasedVideoLoaded event received");
    }
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="location"></param>
    /// <param name="error"></param>
    public void HandleRewardBasedVideoFailedToLoad(CBLocation location, CBImpressionError error)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + error);
    }
    /// <summary>
    /// 广告显示
    /// </summary>
    /// <param name="location"></param>
    public void HandleRewardBasedVideoOpened(CBLocation location)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        Debug.Log("HandleRewardBasedVideoOpened event received");
    }
    /// <summary>
    /// 给予玩家奖励
    /// </summary>
    /// <param name="location"></param>
    /// <param name="reward"></param>
    public void HandleRewardBasedVideoRewarded(CBLocation location, int reward)
    {
        // The SDK's reward count is only logged; GetReward takes no amount, so it alone decides
        // what the player gets. The flags are left for the dismiss handler to reset.
        Debug.Log("HandleRewardBasedVideoRewarded event received for " + reward);
        //给与Chartboost广告奖励
        ManagerAds.Instance.GetReward();
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="location"></param>
    public void HandleRewardBasedVideoClosed(CBLocation location)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        Debug.Log("HandleRewardBasedVideoClosed event received");
    }
    #endregion
}
