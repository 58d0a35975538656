// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api): no ad service is reached. Every
// request is filled at once, unless a test sets MobileAds.NoFill or NoAnswer, and each ad shown prints one line.
using System;

#pragma warning disable CS0067 // OnAdLeavingApplication: nobody leaves the game for a stand-in ad.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// While true, every request fails to load, as when the network has no ad to give. Only tests set it.
        /// </summary>
        public static bool NoFill;

        /// <summary>
        /// While true, requests stay in flight and get no answer, as on a slow network. Only tests set it.
        /// </summary>
        public static bool NoAnswer;

        public static void Initialize(string appId) => Console.WriteLine("Google Mobile Ads initialised");

        internal static void Reset()
        {
            NoFill = false;
            NoAnswer = false;
            RewardBasedVideoAd.instance = null;
        }
    }

    public enum Gender { Unknown, Male, Female }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public AdSize(int width, int height) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>
    /// What every ad format shares: its events, loading, and playing a full-screen ad.
    /// </summary>
    public abstract class Ad
    {
        protected readonly string name;
        private bool loaded;

        protected Ad(string name) { this.name = name; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            if (MobileAds.NoAnswer)
            {
                return;
            }
            loaded = !MobileAds.NoFill;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        protected void Play(Action playing)
        {
            loaded = false;
            Console.WriteLine("Google " + name + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            playing();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A view that stays on screen between Show and Hide or Destroy.
    /// </summary>
    public abstract class AdView : Ad
    {
        private bool onScreen;

        protected AdView(string name) : base(name) { }

        public void Show()
        {
            onScreen = true;
            Console.WriteLine("Google " + name + " shown");
        }

        public void Hide()
        {
            if (onScreen)
            {
                Console.WriteLine("Google " + name + " hidden");
            }
            onScreen = false;
        }

        public new void Destroy()
        {
            Hide();
            base.Destroy();
            Console.WriteLine("Google " + name + " destroyed");
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner") { }
    }

    public class NativeExpressAdView : AdView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native ad") { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial") { }

        public void Show() => Play(() => { });
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd instance;

        private RewardBasedVideoAd() : base("rewarded video") { }

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);

        public void Show() => Play(() =>
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 200 });
        });
    }
}
