using System.Linq;
using Together;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    AdmodSDKManager ads => AdmodSDKManager.instance;
    string lastEvent => TalkingDataGA.events.Last();

    [Fact]
    public void StartInitialisesTheSdkAndPreloadsTheAds()
    {
        Assert.False(TGSDK.CouldShowAd("YOUR_INTERSTITIAL_SCENE_ID"));
        // Consent, the age setting and preloading are all expected to be done within the first 3
        // frames.
        Scene.Wait(0.1f);
        Assert.Equal("yes", TGSDK.GetUserGDPRConsentStatus());
        Assert.Equal("no", TGSDK.GetIsAgeRestrictedUser());
        Assert.True(TGSDK.CouldShowAd("YOUR_INTERSTITIAL_SCENE_ID"));
    }

    [Fact]
    public void IdleShowsOneInterstitialAndClosingItResetsBothTimes()
    {
        // After 39 s untouched no ad shows; 100 s later exactly one has shown and stays open.
        Scene.Wait(39);
        Assert.False(ads.IsPlayingAd);
        Scene.Wait(100);
        Assert.Equal(1, Printed("ShowAd YOUR_INTERSTITIAL"));
        // Closing the ad restarts the wait: nothing shows 41 s later, but an ad is open again by
        // 61 s.
        TGSDK.CloseAd(false);
        Scene.Wait(41);
        Assert.False(ads.IsPlayingAd);
        Scene.Wait(20);
        Assert.True(ads.IsPlayingAd);
    }

    [Fact]
    public void TouchRestartsTheIdleTimeAndTheLastLevelShowsNone()
    {
        Scene.Wait(30);
        // A 2-frame touch at 30 s restarts the idle time, so 60 s in all still shows nothing. On
        // the last level a further 60 s shows nothing either.
        Input.touchCount = 1;
        Scene.Wait(0.04f);
        Input.touchCount = 0;
        Scene.Wait(30);
        Assert.False(ads.IsPlayingAd);
        GameManager.instance.nowLevel = GameManager.instance.levelCount;
        Scene.Wait(60);
        Assert.False(ads.IsPlayingAd);
    }

    [Fact]
    public void WinAndFailInterstitialsWaitTheirTimesButNotOnTheLastLevel()
    {
        Scene.Wait(0.1f);
        // The held touch keeps the idle interstitial from opening during the long waits.
        Input.touchCount = 1;
        ads.ShowInterstitialAd(true);
        Assert.False(ads.IsPlayingAd);
        ads.ShowInterstitialAd(false);
        Assert.True(ads.IsPlayingAd);
        TGSDK.CloseAd(false);
        // A second fail ad right after the first is not shown, or IsPlayingAd would still be true
        // at 274. A win 61 s later is still too early; 120 s after that a win ad shows unless
        // nowLevel equals levelCount.
        ads.ShowInterstitialAd(false);
        Scene.Wait(61);
        ads.ShowInterstitialAd(true);
        Assert.False(ads.IsPlayingAd);
        Scene.Wait(120);
        GameManager.instance.nowLevel = GameManager.instance.levelCount;
        ads.ShowInterstitialAd(true);
        Assert.False(ads.IsPlayingAd);
        GameManager.instance.nowLevel = 1;
        ads.ShowInterstitialAd(true);
        Assert.True(ads.IsPlayingAd);
    }

    [Fact]
    public void RewardVideoWatchedToTheEndUnlocksTheHint()
    {
        Scene.Wait(0.1f);
        GameManager.instance.nowLevel = 3;
        HintPanelCtrl.instance.nowClickLevel = 2;
        ads.ShowRewardAd();
        // The id is built from the level and hint: nowLevel 3 and nowClickLevel 2 give 提示03-2.
        Assert.Equal("OnBegin 提示03-2", lastEvent);
        TGSDK.CloseAd(true);
        Scene.Wait(0.04f);
        Assert.Equal("OnCompleted 提示03-2", lastEvent);
        Assert.Equal(1, Memory_Tool.GetInt("hint3_2"));
    }

    [Fact]
    public void RewardVideoNotReadyClosedEarlyOrFailingUnlocksNothing()
    {
        // Before the first frames nothing is preloaded, so the reward fails at once. The default
        // level and hint give 提示01-0.
        ads.ShowRewardAd();
        Assert.Equal("OnFailed 提示01-0 广告未加载完成", lastEvent);
        Assert.Equal(0, Printed("ShowAd"));

        Scene.Wait(0.1f);
        ads.ShowRewardAd();
        TGSDK.CloseAd(false);
        Scene.Wait(0.04f);
        Assert.Equal("OnFailed 提示01-0 手动关闭广告", lastEvent);

        Input.touchCount = 1;
        Scene.Wait(61);
        ads.ShowRewardAd();
        TGSDK.AdShowFailedCallback("YOUR_AWARD_SCENE_ID", "failed", "no fill");
        Assert.Equal("OnFailed 提示01-0 广告播放失败", lastEvent);
        ads.ShowInterstitialAd(false);
        Assert.False(ads.IsPlayingAd);
        Assert.False(Memory_Tool.HasMemory("hint1_0"));
    }

    [Fact]
    public void BannerShowsWhereTheSdkCanAndHides()
    {
        ads.ShowBannerAd();
        // Before preloading the banner cannot show, so the flag stays false.
        Assert.False(ads.isNeedShowBanner);
        Scene.Wait(0.1f);
        ads.ShowBannerAd();
        Assert.True(ads.isNeedShowBanner);
        Assert.Equal(1, Printed("ShowAd YOUR_BANNER_SCENE_ID"));
        ads.HideBannerAd();
        Assert.False(ads.isNeedShowBanner);
        Assert.Equal(1, Printed("CloseBanner YOUR_BANNER_SCENE_ID"));
    }
}
