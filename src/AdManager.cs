/*
 * A static hub that the menus and result screen call to load and show an AdMob banner and
 * interstitial, connect Tapjoy, send placement tags to a tagged UpsightAdmanager, and open an
 * in-app offer. Most show and load paths first check PreferenceManager.AdsRemoved, so once that
 * flag is set they do nothing. The banner and interstitial live in static fields.
 * RequestAdmobBanner must run before ShowAdmobBanner or HideAdmobBanner have a view to act on, and
 * RequestAdMobInterstitial must run before ShowAdmobInterstitial reads the interstitial. The main
 * menu uses Islaunched so that this setup runs once per process.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdManager
{
    public const string PACKAGE_NAME = "com.example.militarystrike3d";///Main Package name
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";

	public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";

	public const string FB_LIKE = "https://www.facebook.com";

	/// <summary>
	//ABOUT CHARTBOOST ADS
	/// </summary>
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

	/// <summary>
	//ABOUT All FREE WEB TC_Apikey
	/// </summary>

	public const string AFW_API_KEY = "YOUR_AFW_API_KEY";

	/// <summary>
	//ABOUT LeadBolt ADS
	/// </summary>
	public const string LB_INTERSTITIAL_ID = "YOUR_LEADBOLT_INTERSTITIAL_ID";

	/// <summary>
	//ABOUT PERSONALIZED CONTENT
	/// </summary>
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
    public const string PH_MAINMENU = "main_menu";
	/// <summary>
	//ABOUT ADMOB ADS
	/// </summary>
	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	//Platform ID
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;

	/// <summary>
	/// Chooses one of the two platform ids above; it is a const, so changing it needs a rebuild.
	/// </summary>
	public const int PLATFORM = P_ANDROID;

	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// There is one shared banner and one shared interstitial; each Request call replaces the
	/// stored instance with a new one.
	/// </summary>
	static BannerView bannerView;
	static InterstitialAd interstitial;
	/// <summary>
	/// Static fields survive scene loads, so the main menu sets this on its first Start and skips
	/// the setup calls on later visits.
	/// </summary>
	public static bool Islaunched;
	public static bool isRateUsShowing;
	public static bool TAPJOY_INIT, areAdsInit, isBannerLoaded , isAdmobCalled , areAdsInitialized;
	public static bool isExitPressed;

	public static bool showInterstatialWhenLoaded;



    public static string GA_GameplayTutorial_String= string.Empty;

    /// <summary>
    /// Acts on the view created by RequestAdmobBanner; hideAdmob wraps this call so that an
    /// exception never reaches its caller.
    /// </summary>
    public static void HideAdmobBanner()
    {
        bannerView.Hide();
    }

	public static void initTapJoy(){
		// Registers "GameState" as the callback handler before the connect request is sent.
		TapjoyPlugin.SetCallbackHandler("GameState");
		TapjoyPlugin.RequestTapjoyConnect(TAPJOY_APP_ID,TAPJOY_APP_SECRET_KEY);
	}

	public static void loadBanner()
	{
		if (!PreferenceManager.AdsRemoved) {
			try{
				// The flag is set before the request, so it stays true even if RequestAdmobBanner
				// throws and the empty catch swallows the exception.
				isBannerLoaded= true;
				RequestAdmobBanner();
			} catch {
			}
		}
	}


    public static void showAdmob()
    {
		Debug.Log ("ShowAdMob:" + PreferenceManager.AdsRemoved);
		if (!PreferenceManager.AdsRemoved) {
			try {
				// ShowAdmobBanner checks AdsRemoved again and skips a null view; the catch keeps
				// any plugin exception from reaching the caller.
				ShowAdmobBanner();
			} catch {
			}
		}
    }

    public static void hideAdmob()
    {
        try
        {
            HideAdmobBanner();
        }
        catch
        {
        }
    }
	public static void showInterstitial(){
		if (!PreferenceManager.AdsRemoved) {
			try {
			} catch {
			}
		}
	}
	/// <summary>
	/// /Upsight Ad manager
	/// </summary>
	public static void ShowPHContent(string tag){
		if (!PreferenceManager.AdsRemoved) {
			Debug.Log("+++++++++++++++++++++++++++++++++++++ showing PH tag : "+ tag);
			// upSightAdmanager does a fresh tag lookup on every call.
			upSightAdmanager.SendContentRequest (tag);
		} else {
		}
	}
    /// <summary>
    /// Not cached, so it finds the object in whatever scene is loaded. The scene must contain an
    /// object tagged "UpsightManager" that has an UpsightAdmanager component.
    /// </summary>
    public static UpsightAdmanager upSightAdmanager
    {
        get
        {
            return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
        }
    }
    
    
	#region admob specifics
	
	// Official AdMob methods
	public static void RequestAdmobBanner()
	{
		// Each call builds a new standard-size banner anchored at the bottom and starts loading
		// it. Show and Hide use the view stored here.
		bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd (request);
	}
	
	public static void ShowAdmobBanner()
	{
		if (!PreferenceManager.AdsRemoved) {
			Debug.Log("BannerShow");
			if(bannerView!=null){
			bannerView.Show();
			}
		}
	}
	
	public static void RequestAdMobInterstitial()
	{
		if (!PreferenceManager.AdsRemoved) {
			// Builds a fresh interstitial and starts loading it. This runs at menu start, and
			// again whenever ShowAdmobInterstitial finds nothing loaded.
			interstitial = new  InterstitialAd (AdMob_AllInterstitial);
			AdRequest request = new AdRequest.Builder ().Build ();
			interstitial.LoadAd (request);
			Debug.Log ("RequestAdMobInterstitial");
		}
	}
	
	public static void ShowAdmobInterstitial()
    {
		if (!PreferenceManager.AdsRemoved) {
			// If the ad is not ready, this call shows nothing and only requests a new one, so a
			// later call can show it.
			if ( interstitial.IsLoaded() ) {
				interstitial.Show ();
				Debug.Log ("ShowAdmonInterstitial");
			}
			else
			{
				RequestAdMobInterstitial();
			}
		}
	}

    #endregion admob specifics

    #region LeadBolt specifics
    public static void showLeadBolt() {
	}
	public static void loadLeadBolt() {
	}
	
	public static void closeLeadBolt() {
	}

	/// <summary>
	/// HandleAdLoaded shows the banner when it is invoked; the other handlers below only log.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
		ShowAdmobBanner();
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: "
		          + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}


	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
		          + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}




	#endregion


	/// <summary>
	/// Forwards the string unchanged as a design event.
	/// </summary>
	public static void LogGAEvent(String eventString)
	{
		GA.API.Design.NewEvent( eventString );
	}

    /// <summary>
    /// Finds the first pack in the coin or cash quantity array whose amount is at least pNeeded. It
    /// then opens the purchase id at the same index in the matching id array. If no pack is big
    /// enough, it uses the last one. Example: quantities {100, 500, 1000} with pNeeded 300 give
    /// index 1 (500); pNeeded 2000 matches nothing, so showOffer stays -1 and falls back to index
    /// 2. The first fit is the smallest fit only if the array is in ascending order.
    /// </summary>
    public static void showClosestOffer(bool isCoin , int pNeeded) {
        int showOffer = -1;

        if (isCoin)
        {
            for (int i = 0; i < InAppHandler.CoinsQuantityArray.Length; i++)
            {
                int cost = InAppHandler.CoinsQuantityArray[i];
                if (cost >= pNeeded)
                {
                    showOffer = i;
                    break;
                }
            }
            if (showOffer == -1)
            {
                showOffer = InAppHandler.CoinsQuantityArray.Length - 1;
            }
            Debug.Log("Showing Coin Offer " + InAppHandler.CoinsQuantityArray[showOffer] + "\t Required Were " + pNeeded);
            InAppHandler.showCustomInApp (InAppHandler.CoinsInAppIDArray[showOffer]);
            return;
        }

        // The cash path runs the same first-fit search over the cash arrays. It is only reached
        // when isCoin is false, because the coin branch returns.
        for (int i = 0; i < InAppHandler.CashQuantityArray.Length; i++)
        {
            int cost = InAppHandler.CashQuantityArray[i];
            if (cost >= pNeeded)
            {
                showOffer = i;
                break;
            }
        }
        if (showOffer == -1)
        {
            showOffer = InAppHandler.CashQuantityArray.Length - 1;
        }
        Debug.Log("Showing Cash Offer " + InAppHandler.CashQuantityArray[showOffer] + "\t Required Were " + pNeeded);
        InAppHandler.showCustomInApp(InAppHandler.CashInAppIDArray[showOffer]);
    }
}
