using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// 谷歌广告
/// </summary>
public class GoogleAds : MonoBehaviour
{        
    [Header("谷歌横幅广告显示位置")]
    public AdPosition BannerPosition;
    [Header("谷歌原生广告显示位置")]
    public AdPosition NativeExpressShowPosition;

    private string APPID = "您的AppKey";
    private string BannerID = "您的横幅广告ID";
    private string InterstitialID = "您的插页广告ID";
    private string NativeExpressAdID = "您的原生广告ID";
    private string RewardBasedVideoID = "您的激励广告ID";

    private BannerView bannerView;                  //横幅广告
    private InterstitialAd interstitial;            //插页广告
    private NativeExpressAdView nativeExpressAdView;//原生广告
    private RewardBasedVideoAd rewardBasedVideo;    //奖励广告

    private float deltaTime;

    /// <summary>
    /// 日志信息输出
    /// </summary>
    public static string OutputMessage { set { outputMessage = value; } }

    /// <summary>
    /// 初始化谷歌广告
    /// </summary>
    public void InitGoogleAds()
    {
        //初始化AdMob的API并设置AdMob应用程序ID
        MobileAds.Initialize(APPID);
        // RewardBasedVideoAd.Instance is a shared singleton, so these handlers are attached once
        // here; calling InitGoogleAds twice would attach them twice and grant the reward twice per
        // view.
        rewardBasedVideo = RewardBasedVideoAd.Instance;//获得激励广告实例
        //绑定激励广告实例中的事件
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    public void Update()
    {
        // Exponential moving average of frame time: each frame closes 10% of the gap, e.g. from
        // 0.020 toward 0.016 it moves to 0.0196.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    private static string outputMessage = string.Empty;
    public void OnGUI()
    {
        GUILayout.Label(outputMessage);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        GUILayout.Label(string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps));
    }

    #region 功能模块
    /// <summary>
    /// 生成广告请求
    /// </summary>
    /// <returns></returns>
    private AdRequest CreateAdRequest()
    {
        // Every banner, interstitial and rewarded request shares these same targeting values and
        // extras.
        return new AdRequest.Builder()
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    #region 横幅广告
    /// <summary>
    /// 显示横幅广告
    /// </summary>
    public void ShowBanner()
    {
        if (bannerView == null)
        {
            return;
        }
        //显示横幅
        bannerView.Show();
    }

    /// <summary>
    /// 隐藏横幅广告
    /// </summary>
    public void HideBanner()
    {
        if (bannerView == null)
        {
            return;
        }
        //隐藏横幅
        bannerView.Hide();
    }

    /// <summary>
    /// 请求横幅广告
    /// </summary>
    public void RequestBanner()
    {
        // The Busy flag guards against a second load while one is in flight; it is cleared only by
        // a load, fail, open, close or leave event, or by DestroyBanner.
        if (IsBannerBusy)
        {
            return;
        }
        if (bannerView != null)
        {
            // The old view is destroyed and replaced rather than reloaded, so its handlers go with
            // it and a fresh set is bound below.
            DestroyBanner();
        }
        // Set after DestroyBanner, which clears it, so the flag stays true while the new view loads.
        IsBannerBusy = true;
        //创建横幅类
        bannerView = new BannerView(BannerID, AdSize.SmartBanner, BannerPosition);

        //绑定事件
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        //请求广告
        bannerView.LoadAd(CreateAdRequest());
    }
    #endregion

    #region 插页广告
    /// <summary>
    /// 请求插页广告
    /// </summary>
    public void RequestInterstitial()
    {
        // Same single-flight rule as the banner: each interstitial object is loaded once and is
        // replaced on the next request.
        if (IsInterstitialBusy)
        {
            return;
        }
        if (interstitial != null)
        {
            // DestroyInterstitial resets both flags, so Busy is raised only after it, below.
            DestroyInterstitial();
        }
        IsInterstitialBusy = true;
        //创建插页广告类
        interstitial = new InterstitialAd(InterstitialID);

        //绑定事件
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        //请求广告
        interstitial.LoadAd(CreateAdRequest());
    }
    #endregion

    #region 原生广告
    /// <summary>
    /// 请求原生广告
    /// </summary>
    public void RequestNativeExpressAdView()
    {
        if (IsNativeExpressBusy)
        {
            return;
        }
        if (nativeExpressAdView != null)
        {
            DestroyNativeExpressAdView();
        }
        IsNativeExpressBusy = true;
        //创建原生广告类
        nativeExpressAdView = new NativeExpressAdView(NativeExpressAdID, new AdSize(320, 150), NativeExpressShowPosition);

        //绑定事件
        nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
        nativeExpressAdView.OnAdFailedToLoad += HandleNativeExpressAdFailedToLoad;
        nativeExpressAdView.OnAdOpening += HandleNativeExpressAdOpened;
        nativeExpressAdView.OnAdClosed += HandleNativeExpressAdClosed;
        nativeExpressAdView.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

        //请求广告
        nativeExpressAdView.LoadAd(CreateAdRequest());
    }
    #endregion

    #region 奖励广告
    /// <summary>
    /// 请求激励广告
    /// </summary>
    public void RequestRewardBasedVideo()
    {
        if (IsRewardBasedVideoBusy)
        {
            return;
        }
        // The same shared instance is reloaded in place; unlike the banner and interstitial,
        // nothing is destroyed or rebound.
        IsRewardBasedVideoBusy = true;
        //请求激励广告
        rewardBasedVideo.LoadAd(CreateAdRequest(), RewardBasedVideoID);
    }
    #endregion

    #region 显示广告
    /// <summary>
    /// 显示全屏广告来填补屏幕，当您想要在应用程序的自然转换点中显示它时。
    /// 它通常显示为覆盖应用程序的窗口。
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet");
        }
    }

    /// <summary>
    /// 重写print
    /// </summary>
    /// <param name="message"></param>
    private void print(object message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// 显示激励广告，奖励广告通常可与任何您喜欢奖励玩家的点相结合。这可能是您的游戏提供虚拟货币的时间，或者玩家观看广告后可以玩额外的时间。
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet");
        }
    }
    /// <summary>
    /// 显示原生广告
    /// </summary>
    public void ShowNativeExpressAdView()
    {
        if (nativeExpressAdView == null)
        {
            return;
        }
        nativeExpressAdView.Show();
    }
    #endregion

    #region 销毁广告
    /// <summary>
    /// 销毁横幅广告
    /// </summary>
    public void DestroyBanner()
    {
        if (bannerView == null)
        {
            return;
        }
        bannerView.Destroy();
        bannerView = null;
        IsBannerCanUse = false;
        IsBannerBusy = false;
    }

    /// <summary>
    /// 销毁插页广告
    /// </summary>
    public void DestroyInterstitial()
    {
        if (interstitial == null)
        {
            return;
        }
        interstitial.Destroy();
        interstitial = null;
        IsInterstitialBusy = false;
        IsInterstitialCanUse = false;
    }

    /// <summary>
    /// 销毁原生广告
    /// </summary>
    public void DestroyNativeExpressAdView()
    {
        if (nativeExpressAdView == null)
        {
            return;
        }
        nativeExpressAdView.Destroy();
        nativeExpressAdView = null;
        IsNativeExpressCanUse = false;
        IsNativeExpressBusy = false;
    }
    #endregion

    #endregion

    #region 横幅广告
    /// <summary>
    /// 横幅加载是否成功
    /// </summary>
    public bool IsBannerCanUse
    {
        get;
        private set;
    }

    /// <summary>
    /// 横幅是否在加载中
    /// </summary>
    public bool IsBannerBusy
    {
        get;
        set;
    }

    /// <summary>
    /// Called when an ad request has successfully loaded.
    /// 加载完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        // CanUse true together with Busy false keeps the preload loop from asking for another
        // banner while this one is held ready.
        IsBannerCanUse = true;
        IsBannerBusy = false;
        //隐藏横幅
        bannerView.Hide();
        print("HandleAdLoaded event received");
    }
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        IsBannerCanUse = false;
        IsBannerBusy = false;
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }
    /// <summary>
    /// Called when an ad is shown.
    /// </summary>
    public void HandleAdOpened(object sender, EventArgs args)
    {
        // Once the ad has been opened it counts as spent, so the next loop pass loads a fresh one.
        IsBannerCanUse = false;
        IsBannerBusy = false;
        print("HandleAdOpened event received");
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleAdClosed(object sender, EventArgs args)
    {
        IsBannerCanUse = false;
        IsBannerBusy = false;
        print("HandleAdClosed event received");
    }
    /// <summary>
    /// 离开应用程序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        IsBannerCanUse = false;
        IsBannerBusy = false;
        print("HandleAdLeftApplication event received");
    }
    #endregion

    #region 插页广告
    /// <summary>
    /// 插页广告加载成功
    /// </summary>
    public bool IsInterstitialCanUse
    {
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
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        // Ready state read by ManagerAds to give Google first place among interstitial sources.
        IsInterstitialCanUse = true;
        IsInterstitialBusy = false;
        print("HandleInterstitialLoaded event received");
    }
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }
    /// <summary>
    /// Called when an ad opens an overlay that covers the screen.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // Opening, closing or leaving all mark the ad as spent, so the preload loop replaces it
        // within one check interval.
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        print("HandleInterstitialOpened event received");
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        print("HandleInterstitialClosed event received");
    }
    /// <summary>
    /// 离开应用程序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        IsInterstitialCanUse = false;
        IsInterstitialBusy = false;
        print("HandleInterstitialLeftApplication event received");
    }
    #endregion

    #region 原生广告
    /// <summary>
    /// 是否正在加载中
    /// </summary>
    public bool IsNativeExpressBusy
    {
        get;
        set;
    }
    /// <summary>
    /// 原生广告是否可用
    /// </summary>
    public bool IsNativeExpressCanUse
    {
        get;
        private set;
    }

    /// <summary>
    /// 加载完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        IsNativeExpressCanUse = true;
        IsNativeExpressBusy = false;
        nativeExpressAdView.Hide();
        print("HandleNativeExpressAdAdLoaded event received");
    }
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleNativeExpressAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        IsNativeExpressCanUse = false;
        IsNativeExpressBusy = false;
        print("HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
    }
    /// <summary>
    ///  Called when an ad is shown.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        IsNativeExpressCanUse = false;
        IsNativeExpressBusy = false;
        print("HandleNativeExpressAdAdOpened event received");
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        IsNativeExpressCanUse = false;
        IsNativeExpressBusy = false;
        print("HandleNativeExpressAdAdClosed event received");
    }
    /// <summary>
    /// 离开应用程序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        IsNativeExpressCanUse = false;
        IsNativeExpressBusy = false;
        print("HandleNativeExpressAdAdLeftApplication event received");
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
    /// Called when an ad request has successfully loaded.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        IsRewardBasedVideoCanUse = true;
        IsRewardBasedVideoBusy = false;
        print("HandleRewardBasedVideoLoaded event received");
    }
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }
    /// <summary>
    /// Called when the ad is displayed.
    /// </summary>
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        // Opening already clears CanUse, so ManagerAds will not offer the same rewarded video
        // twice while it plays.
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        print("HandleRewardBasedVideoOpened event received");
    }
    /// <summary>
    /// 开始播放
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        print("HandleRewardBasedVideoStarted event received");
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        print("HandleRewardBasedVideoClosed event received");
    }
    /// <summary>
    /// 给予玩家奖励
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // This handler runs once for each time it was attached in InitGoogleAds, and each run
        // grants one reward.
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        print(
            "HandleRewardBasedVideoRewarded event received for " + args.Amount + " " + args.Type);
        //给与谷歌广告奖励
        ManagerAds.Instance.GetReward();
    }
    /// <summary>
    /// 离开应用程序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        IsRewardBasedVideoCanUse = false;
        IsRewardBasedVideoBusy = false;
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
}
