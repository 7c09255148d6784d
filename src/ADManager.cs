/*
 * Shows a banner ad through the MoPubAndroid class while ads are enabled, and later hides or
 * removes it. hasInitialized makes InitializeAds create the banner only once per run. A completed
 * purchase turns any hide request into removal.
 */
using UnityEngine;

public static class ADManager
{
    public static bool hasInitialized = false;
    private static string bannerID = "YOUR_MOPUB_BANNER_ID";
    private static string padBannerID = "YOUR_MOPUB_PAD_BANNER_ID";
    private static string fullScreenID = "YOUR_MOPUB_FULLSCREEN_ID";
    private static string bannerIDAndroid = "YOUR_MOPUB_ANDROID_BANNER_ID";
    private static string padBannerIDAndroid = "YOUR_MOPUB_ANDROID_PAD_BANNER_ID";
    private static string fullScreenIDAndroid = "YOUR_MOPUB_ANDROID_FULLSCREEN_ID";
	
    public static void InitializeAds()
    {
        if(AppController.Instance.EnableAds && hasInitialized == false)
        {
            hasInitialized = true;
            CreateBanner();
        }
    }
	
    public static void CreateBanner()
    {
        // Puts the banner's left edge 160 density-scaled units left of the screen centre, at y 0.
        // A 1080-wide screen at density 2 gives 540 - 320 = 220, which centres a banner 320 such
        // units wide.
        MoPubAndroid.createBanner(bannerIDAndroid, (int)(Screen.width / 2 - 160.0f * MoPubAndroid.getScreenDensity()), 0);
    }
	
    public static bool GetInit() { return hasInitialized; }
	
    public static void SetHidden(bool _state)
    {
        if(AppController.Instance.EnableAds)
        {
            // Once a purchase is recorded, the banner is destroyed whatever _state asks for.
            if(PurchaseManager.Instance.PurchaseMade)
            {
                MoPubAndroid.destroyBanner();
            }
            else
                MoPubAndroid.hideBanner(_state);
        }
    }
	
    public static void DestroyBanner()
    {
        if(AppController.Instance.EnableAds)
        {
            MoPubAndroid.destroyBanner();
        }  
    }
}
