/*
 * Drives the TGSDK ads: it initializes and preloads the SDK, shows interstitial, banner and reward
 * ads, and turns the SDK's show-failed and close callbacks back into its own state. Update runs
 * two timers, idle time since the last touch and time since the last full-screen ad, and together
 * they gate interstitials. IsPlayingAd freezes both timers from ShowAd until a callback clears it.
 * Reward closes go to a coroutine that records the hint result with TalkingDataHelper and grants
 * the hint through HintPanelCtrl.
 */
using UnityEngine;
using System.Collections;
using Together;

public class AdmodSDKManager : MonoBehaviour {

    public static AdmodSDKManager instance;

  
    [HideInInspector]
	public bool isPause;
	/// <summary>
	/// Seconds of unpaused play without a touch; reset on touch, on each idle interstitial attempt
	/// and when a full-screen ad ends.
	/// </summary>
	private float stopTimer;
	//用于 标示是否关闭了banner，在插屏之后展示banner的处理
	[HideInInspector]
	public bool isNeedShowBanner;
	/// <summary>
	/// True from ShowAd until a close or show-failed callback; while set, Update stops advancing
	/// both timers.
	/// </summary>
	[HideInInspector]
	public bool IsPlayingAd;
	/// <summary>
	/// Carries the award flag from AdCloseCallback to WaitToGetReward, which clears it after use.
	/// </summary>
	[HideInInspector]
	public bool isFinishReward;


	private string awardSceneStr = string.Empty;
	private string interSceneStr = string.Empty;
	private string bannerSceneStr = string.Empty;

	/// <summary>
	/// Seconds since the last full-screen ad closed or failed; both the idle gate and the win/fail
	/// gates read it.
	/// </summary>
	private float fullAdTimerGap = 60.0f;//用于记录两个插屏时间
	private float failInterAdTime = 60f; //失败插屏时间
	private float winInterAdTime = 180f; //通关插屏时间

	private float stopTimeAd = 40; //连续多长时间不操作屏幕出插屏



    void Awake()
    {
        instance = this;

		stopTimer = 0;

		awardSceneStr = "YOUR_AWARD_SCENE_ID";
		interSceneStr = "YOUR_INTERSTITIAL_SCENE_ID";
		bannerSceneStr = "YOUR_BANNER_SCENE_ID";

		// Assigned before Initialize is called; once init finishes it sets consent to yes and
		// age-restricted to no.
		TGSDK.SDKInitFinishedCallback = delegate (string msg) {
			Debug.Log ("TGSDK - finished : " + msg);
			Debug.Log ("TGSDK - GetUserGDPRConsentStatus = " + TGSDK.GetUserGDPRConsentStatus ());
			TGSDK.SetUserGDPRConsentStatus ("yes");
			Debug.Log ("TGSDK - GetIsAgeRestrictedUser = " + TGSDK.GetIsAgeRestrictedUser ());
			TGSDK.SetIsAgeRestrictedUser ("no");
		};
		TGSDK.Initialize ("YOUR_TGSDK_APP_ID");
    }

    // Use this for initialization
    void Start()
	{
        PreloadAd();
		stopTimer = 0; 
		//全屏广告间隔时间，防止第一次进游戏弹出插屏秒速，需要最开始的间隔时间大于失败的插屏广告时间
		fullAdTimerGap = 60;
    }

    // Update is called once per frame
    void Update()
	{
		// Time spent paused or watching an ad never counts toward the next interstitial.
		if (isPause || IsPlayingAd) { return; }
		//时间刷新
		stopTimer += Time.deltaTime;
		fullAdTimerGap += Time.deltaTime;

		// On the last level the idle timer is held at zero every frame, so the idle interstitial
		// never fires there.
		if (Input.touchCount > 0 || GameManager.instance.IsLastLevel())//玩家手指触发屏幕，清楚时间记录
        {
			stopTimer = 0;
		}
			
		// Both gates must pass, e.g. 41 s without touch and 61 s since the last full-screen ad;
		// resetting stopTimer first means a failed CouldShowAd check retries only after another 40
		// idle seconds.
		if (stopTimer > stopTimeAd && fullAdTimerGap > failInterAdTime) {
			stopTimer = 0;
			ToShowInterstitialAd ();
		}
    }

	/// <summary>
	/// The SDK callbacks call this for non-banner scenes; restarting fullAdTimerGap at 0 makes the
	/// next interstitial wait at least 60 s.
	/// </summary>
	public void UpdateFullAdState() {
		stopTimer = 0;
		fullAdTimerGap = 0; //插屏关闭后，刷新插屏计时器

		IsPlayingAd = false;
	}

	/// <summary>
	/// 预先加载广告.
	/// </summary>
	void PreloadAd() {
		// All callbacks are registered ahead of the TGSDK.PreloadAd call at the end; only the
		// show-failed and close handlers change state.
		TGSDK.PreloadAdSuccessCallback = delegate(string msg) {
			Debug.Log("TGSDK - PreloadAdSuccessCallback : " + msg);
		};
		TGSDK.PreloadAdFailedCallback = delegate(string msg) {
			Debug.Log("TGSDK - PreloadAdFailedCallback : " + msg);
		};
		TGSDK.InterstitialLoadedCallback = delegate (string msg) {
			Debug.Log("TGSDK - InterstitialLoadedCallback : " + msg);
		};
		
		TGSDK.InterstitialVideoLoadedCallback = delegate (string msg) {
			Debug.Log("TGSDK - InterstitialVideoLoadedCallback : " + msg);
		};
		
		TGSDK.AwardVideoLoadedCallback = delegate (string msg) {
			Debug.Log("TGSDK - AwardVideoLoadedCallback : " + msg);
		};
		
		TGSDK.AdShowSuccessCallback = delegate(string scene, string msg) {
			Debug.Log("TGSDK - AdShow : " + scene + " SuccessCallback : " + msg);
		};
		
		TGSDK.AdShowFailedCallback = delegate(string scene, string msg, string err) {
			Debug.Log("TGSDK - AdShow : " + scene + " FailedCallback : " + msg + ", " + err);
			IsPlayingAd = false;

			// A failed banner only clears isNeedShowBanner; any other scene resets the full-screen
			// timers as a close would.
			if (scene != bannerSceneStr) {
				UpdateFullAdState();
			} else {
				isNeedShowBanner = false;
			}

			if(scene == awardSceneStr){
				TalkingDataHelper.instance.RecordHintData(GameManager.instance.nowLevel, HintPanelCtrl.instance.nowClickLevel, 2, "广告播放失败");
			}
		};
		
		
		TGSDK.AdCloseCallback = delegate(string scene, string msg, bool award) {
			Debug.Log("TGSDK - AdClose : " + scene + " Callback : " + msg + " Award : " + award);
			IsPlayingAd = false;

			if (scene != bannerSceneStr) {
				UpdateFullAdState();
			}
			// The award flag is stored before CanToGetReward, because the coroutine reads it at
			// the end of the frame.
			if(award){ 
				isFinishReward = true;
			}else{
				isFinishReward = false;
			}
			if(scene == awardSceneStr){
				CanToGetReward();
			}
		};
		
		TGSDK.AdClickCallback = delegate(string scene, string msg) {
			Debug.Log("TGSDK - AdClick : " + scene + " Callback : " + msg);
		};
		TGSDK.PreloadAd();
	}
	public void CanToGetReward(){
		StartCoroutine (WaitToGetReward ());

	}
	/// <summary>
	/// Records hint result 1 and grants the hint if the ad awarded, otherwise result 2; clearing
	/// the flag makes a later close start from false.
	/// </summary>
	IEnumerator WaitToGetReward(){
		yield return new WaitForEndOfFrame ();
		Debug.Log("TGSDK Mine —jieshoujaingli  : " + isFinishReward);

		if(isFinishReward){
			TalkingDataHelper.instance.RecordHintData(GameManager.instance.nowLevel, HintPanelCtrl.instance.nowClickLevel, 1, string.Empty);
			HintPanelCtrl.instance.UpdateNowClickHint();
		}else{
			TalkingDataHelper.instance.RecordHintData(GameManager.instance.nowLevel, HintPanelCtrl.instance.nowClickLevel, 2, "手动关闭广告");

		}
		isFinishReward = false;
	}

	/// <summary>
	/// 展示一个插屏.
	/// </summary>
	public void ShowInterstitialAd(bool iswin = false) { 
		// iswin picks the threshold: e.g. with 100 s elapsed, a fail call shows an ad but a win
		// call, which needs 180 s, does not.
		if(GameManager.instance.IsLastLevel())
        {
            return;
        }
		Debug.Log("SSSSS_xianshi chayeguanggao  Res:"+iswin);
		Debug.Log("SSSSS_xianshi chayeguanggao  Res:"+fullAdTimerGap );
		if(iswin)
        {
			if(fullAdTimerGap >= winInterAdTime)
            {
				ToShowInterstitialAd();
			}
        }
		else
        {
			if(fullAdTimerGap >= failInterAdTime)
            {
				ToShowInterstitialAd();
			}
        }
	}

	/// <summary>
	/// Skips both timer gates; Update and ShowInterstitialAd check them before calling.
	/// </summary>
	public void ToShowInterstitialAd()
	{
		Debug.Log("SSSSS_ ToShowInterstitialAd:" );
		if (TGSDK.CouldShowAd(interSceneStr)) {
			IsPlayingAd = true;
            TGSDK.ShowAd (interSceneStr);
		} else {
			IsPlayingAd = false;
			Debug.Log("TGSDK - Scene " + interSceneStr + " could not to show");
		}
	}

	/// <summary>
	/// 展示一个普通广告
	/// </summary>
	public void ShowBannerAd() {
		// Stays false when the SDK has no banner ready.
		isNeedShowBanner = TGSDK.CouldShowAd (bannerSceneStr);
		if (isNeedShowBanner) {
			TGSDK.ShowAd (bannerSceneStr);
		}
	}

	/// <summary>
	/// 隐藏普通广告
	/// </summary>
	public void HideBannerAd() {
		isNeedShowBanner = false;
		TGSDK.CloseBanner (bannerSceneStr);
	}

	/// <summary>
	/// 展示一个广告视频，用于获取奖励
	/// </summary>
	public void ShowRewardAd() {
		// Result 0 is logged before every attempt, so each attempt is followed by 1 or 2; an ad
		// that is not ready logs 2 at once.
		TalkingDataHelper.instance.RecordHintData(GameManager.instance.nowLevel, HintPanelCtrl.instance.nowClickLevel, 0, string.Empty);

		if (TGSDK.CouldShowAd (awardSceneStr)) {
			IsPlayingAd = true;
			TGSDK.ShowAd (awardSceneStr);			
		} else {
			IsPlayingAd = false;
			TalkingDataHelper.instance.RecordHintData(GameManager.instance.nowLevel, HintPanelCtrl.instance.nowClickLevel, 2, "广告未加载完成");
			Debug.Log("TGSDK - Scene " + awardSceneStr + " could not to show");
		}
	}
		
}
