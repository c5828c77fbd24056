/// <summary>
/// Ad kinds whose integer values UiController casts and passes to SDKManager.AdShowRequest_Unity.
/// </summary>
public enum AdType
{
    Null = 0,
    ShowBanner = 1,
    CloseBanner = 2,
    ShowNativeBanner = 3,
    CloseNativeBanner = 4,
    ShowInterstitialAd = 5,
    ShowReward = 6,
    ShowFullScreenVideo = 7,
    ShowNativeInterstitialAd = 8,
    ShowSplashAd = 9,
}
