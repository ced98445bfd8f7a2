/*
 * Wraps Google Mobile Ads for a bottom banner and a game-end interstitial, and exposes itself
 * through a static Instance set on awake. Init runs from OnStart and creates the ad objects and
 * test-device ad requests, so LoadBanner and LoadGameEndInterstitial depend on OnStart having run.
 * The banner is shown as soon as it loads. The interstitial is loaded ahead of time and shown on
 * request, and IsReadyGameEndInterstitial tracks whether a loaded one is waiting.
 */
using GoogleMobileAds.Api;
using System;

public class GoogleAdManager : valvador.managers.NManager
{
	private static GoogleAdManager _instance = null;

	public static GoogleAdManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public GoogleAdResultEvent OnGoogleAdResultEvent;

	private BannerView _bannerView;
	private InterstitialAd _gameEndInterstitial;
	private RewardBasedVideoAd _rewardedVideo;

	private AdRequest _adRequestBanner;
	private AdRequest _adRequestGameEndInterstitial;

	private string _unitIdBanner;
	private string _unitIdGameEndInterstitial;

	private bool _isReadyGameEndInterstitial;

	private bool _isReadyRewardedVideo;

	public bool IsReadyGameEndInterstitial
	{
		get
		{
			return _isReadyGameEndInterstitial;
		}
	}

	public bool IsReadyRewardedVideo
	{
		get
		{
			return _isReadyRewardedVideo;
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;
	}
	protected override void OnStart()
	{
		base.OnStart();

		Init();
	}
	public delegate void GoogleAdResultEvent(GoogleAdData adData);

	private void Init()
	{
		_isReadyGameEndInterstitial = false;

		_unitIdBanner = "YOUR_BANNER_AD_UNIT_ID";
		_unitIdGameEndInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		_bannerView = new BannerView(_unitIdBanner, AdSize.Banner, AdPosition.Bottom);
		_gameEndInterstitial = new InterstitialAd(_unitIdGameEndInterstitial);
		_rewardedVideo = RewardBasedVideoAd.Instance;

		_adRequestBanner =  new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
			.Build();
		_adRequestGameEndInterstitial = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
			.Build();
	}

	public void LoadBanner()
	{
		// Handlers are removed before they are added, so repeated LoadBanner calls never stack a
		// second subscription.
		RemoveBannerEvents();

		_bannerView.LoadAd(_adRequestBanner);

		AddBannerEvents();
	}

	private void OnLoadBannerAdComplete(object sender, EventArgs e)
	{
		_bannerView.Show();
	}
	private void OnLoadBannerAdFail(object sender, AdFailedToLoadEventArgs e)
	{

	}

	public void HideBanner()
	{
		// Unsubscribing first stops a load that is still in flight from showing the banner again
		// after it has been hidden.
		RemoveBannerEvents();
		_bannerView.Hide();
	}

	private void AddBannerEvents()
	{
		_bannerView.OnAdLoaded += OnLoadBannerAdComplete;
		_bannerView.OnAdFailedToLoad += OnLoadBannerAdFail;
	}
	private void RemoveBannerEvents()
	{
		_bannerView.OnAdLoaded -= OnLoadBannerAdComplete;
		_bannerView.OnAdFailedToLoad -= OnLoadBannerAdFail;
	}

	public void LoadGameEndInterstitial()
	{
		RemoveGameEndInterstitialEvents();

		_gameEndInterstitial.LoadAd(_adRequestGameEndInterstitial);

		AddGameEndInterstitialEvents();
	}

	/// <summary>
	/// Both outcomes unsubscribe, so each LoadGameEndInterstitial call gets a single result
	/// callback, and only the flag records that result.
	/// </summary>
	private void OnLoadGameEndInterstitialAdComplete(object sender, EventArgs e)
	{
		RemoveGameEndInterstitialEvents();

		_isReadyGameEndInterstitial = true;
	}
	private void OnLoadGameEndInterstitialAdFail(object sender, AdFailedToLoadEventArgs e)
	{
		RemoveGameEndInterstitialEvents();

		_isReadyGameEndInterstitial = false;
	}

	public void ShowGameEndInterstitial()
	{
		// This check uses the SDK's IsLoaded rather than the ready flag. After a show, the flag
		// stays false until the next successful load.
		if (_gameEndInterstitial.IsLoaded())
		{
			_gameEndInterstitial.Show();
			_isReadyGameEndInterstitial = false;
		}
	}

	private void AddGameEndInterstitialEvents()
	{
		_gameEndInterstitial.OnAdLoaded += OnLoadGameEndInterstitialAdComplete;
		_gameEndInterstitial.OnAdFailedToLoad += OnLoadGameEndInterstitialAdFail;
	}
	private void RemoveGameEndInterstitialEvents()
	{
		_gameEndInterstitial.OnAdLoaded -= OnLoadGameEndInterstitialAdComplete;
		_gameEndInterstitial.OnAdFailedToLoad -= OnLoadGameEndInterstitialAdFail;
	}
}
