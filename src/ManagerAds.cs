/*
 * Keeps one persistent ad manager that initializes the Unity, Google and Chartboost wrappers and
 * decides which network serves each ad. Awake keeps the first instance and destroys any later one.
 * Start then runs a polling coroutine that re-requests any Google ad, and any Chartboost ad once
 * that network is initialized, whose ready and loading flags are both false. Show calls try Google
 * first, then Unity, then Chartboost, and stop at the first that reports ready; banner and native
 * ads come only from Google. Finished rewarded ads from the Google and Unity wrappers come back
 * through GetReward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 广告管理
/// </summary>
public class ManagerAds : MonoBehaviour
{
    /// <summary>
    /// Set in InitAll. The Google and Unity wrappers call GetReward through this field.
    /// </summary>
    public static ManagerAds Instance;
    public string packageName;
    /// <summary>
    /// Seconds the AutoRequestAds loop waits between checks, 30 by default.
    /// </summary>
    [Header("广告后台预先加载检测时间")]
    [SerializeField]
    private float CheckCacheAdsTime = 30;

    [SerializeField]
    private ChartboostAds chartboostAds;
    [SerializeField]
    private GoogleAds googleAds;
    [SerializeField]
    private UnityAds unityAds;

    private void Awake()
    {
        // A later copy finds Instance already set, so it removes its whole GameObject and
        // initializes nothing again.
        if (Instance != null)
        {
            //摧毁非惟一实例
            Destroy(gameObject);
            return;
        }
        InitAll();
    }

    public void Start()
    {
        StartCoroutine(AutoRequestAds());
    }

    #region 加载广告
    /// <summary>
    /// 自动预加载广告(如果发现广告的状态为不可用且不再加载中，则加载广告)
    /// </summary>
    public IEnumerator AutoRequestAds()
    {
        //确保广告初始化后预加载能正常使用
        yield return new WaitForEndOfFrame();

        // Ready and loading both false means nothing is loaded or loading. That state also follows
        // a failed load, an opened or closed ad, and a Destroy call, so each of these leads to a
        // fresh request on the next pass.
        while (true)
        {
            //谷歌横幅广告检测
            if (!googleAds.IsBannerCanUse && !googleAds.IsBannerBusy)
            {
                googleAds.RequestBanner();
            }
            //谷歌插页广告检测
            if (!googleAds.IsInterstitialCanUse && !googleAds.IsInterstitialBusy)
            {
                googleAds.RequestInterstitial();
            }
            //谷歌奖励广告检测
            if (!googleAds.IsRewardBasedVideoCanUse && !googleAds.IsRewardBasedVideoBusy)
            {
                googleAds.RequestRewardBasedVideo();
            }
            //谷歌原生广告检测
            if (!googleAds.IsNativeExpressCanUse && !googleAds.IsNativeExpressBusy)
            {
                googleAds.RequestNativeExpressAdView();
            }

            //unity广告检测
            if (unityAds.IsInitialized())
            {

            }

            //Chartboost插页广告检测
            if (chartboostAds.IsInitialized)
            {
                // While Chartboost reports it is not initialized, both of its checks are skipped
                // on every pass.
                if (!chartboostAds.IsInterstitialCanUse && !chartboostAds.IsInterstitialBusy)
                {
                    chartboostAds.RequestInterstitial();
                }

                //Chartboost激励广告检测
                if (!chartboostAds.IsRewardBasedVideoCanUse && !chartboostAds.IsRewardBasedVideoBusy)
                {
                    chartboostAds.RequestRewardBasedVideo();
                }
            }

            // With the default of 30, a failed load is retried about 30 seconds later at the
            // earliest.
            yield return new WaitForSeconds(CheckCacheAdsTime);
        }
    }
    #endregion

    /// <summary>
    /// 初始化所有广告
    /// </summary>
    private void InitAll()
    {
        // Instance is set before the providers start, so the Awake of any duplicate sees it.
        // DontDestroyOnLoad keeps the manager and its polling alive across scene loads.
        Instance = this;
        DontDestroyOnLoad(gameObject);
        unityAds.InitUnityAds();
        googleAds.InitGoogleAds();
        chartboostAds.InitChartboostAds();
    }

    #region 显示广告
    /// <summary>
    /// 显示横幅广告
    /// </summary>
    public void ShowBanner()
    {
        //1谷歌广告
        if (googleAds.IsBannerCanUse)
        {
            // The Google wrapper hides the banner as soon as it loads, so this call is what makes
            // a loaded banner visible.
            googleAds.ShowBanner();
        }
    }
    #endregion
    #region 销毁广告
    public void DestroyBanner()
    {
        // Destroying also clears the Google banner's ready and loading flags, so the polling loop
        // requests a new banner on its next pass.
        googleAds.DestroyBanner();
    }
    #endregion
    #region 显示广告
    /// <summary>
    /// 显示原生广告
    /// </summary>
    public void ShowNativeExpressAdView()
    {
        //1谷歌广告
        if (googleAds.IsNativeExpressCanUse)
        {
            googleAds.ShowNativeExpressAdView();
        }
    }
    #endregion
    #region 销毁广告
    public void DestroyNativeExpressAdView()
    {
        googleAds.DestroyNativeExpressAdView();
    }
    #endregion
    #region 显示广告
    /// <summary>
    /// 显示全屏广告来填补屏幕，当您想要在应用程序的自然转换点中显示它时。
    /// 它通常显示为覆盖应用程序的窗口。
    /// </summary>
    public void ShowInterstitial()
    {
        //1谷歌广告
        if (googleAds.IsInterstitialCanUse)
        {
            // Each branch that shows an ad returns, so one call shows at most one interstitial:
            // the one from the first network, in the order Google, Unity, Chartboost, that reports
            // ready.
            googleAds.ShowInterstitial();
            return;
        }
        //2unity广告
        if (unityAds.IsReadyInterstitial())
        {
            unityAds.ShowInterstitial();
            return;
        }
        //3Chartboost广告
        if (chartboostAds.IsInterstitialCanUse)
        {
            chartboostAds.ShowInterstitial();
        }
    }
    #endregion
    #region 销毁广告
    public void DestroyInterstitial()
    {
        googleAds.DestroyInterstitial();
    }
    #endregion
    #region 显示广告
    /// <summary>
    /// 显示激励广告，奖励广告通常可与任何您喜欢奖励玩家的点相结合。这可能是您的游戏提供虚拟货币的时间，或者玩家观看广告后可以玩额外的时间。
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        //1谷歌广告
        if (googleAds.IsRewardBasedVideoCanUse)
        {
            // Uses the same priority as ShowInterstitial. If no network is ready, nothing is shown
            // and no reward follows.
            googleAds.ShowRewardBasedVideo();
            return;
        }
        //2unity广告
        if (unityAds.IsReadyRewardBasedVideo())
        {
            unityAds.ShowRewardBasedVideo();
            return;
        }
        //3Chartboost广告
        if (chartboostAds.IsRewardBasedVideoCanUse)
        {
            chartboostAds.ShowRewardBasedVideo();
        }
    }
    #endregion

    /// <summary>
    /// 评价游戏
    /// </summary>
    public void RateGame()
    {
        // Builds the store listing address from packageName, which is set in the Inspector.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageName);
    }

    /// <summary>
    /// 给玩家奖励
    /// </summary>
    public void GetReward()
    {
        // Adds a fixed 200 coins, then copies the new total into the coin labels of three panels.
        // For example, 150 coins becomes 350 on each label.
        PlayerProxy.Instance.AddCoins(200);
        PanelBase<WeaponPanel>.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        PanelBase<MenuPanel>.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        PanelBase<LevelPanel>.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
    }
}
