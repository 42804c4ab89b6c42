// Stand-in for the TGSDK ad SDK (namespace Together): it shows no real ads, it only
// keeps which ad is open and calls the game's callbacks. CloseAd is the player closing it.
using System;
using System.Collections.Generic;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> InterstitialLoadedCallback;
        public static Action<string> InterstitialVideoLoadedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        static string gdprConsent = "";
        static string ageRestricted = "";
        static bool ready;
        static List<string> openScenes = new List<string>();

        public static void Initialize(string appId)
        {
            Console.WriteLine("TGSDK stand-in - Initialize " + appId);
            ready = false;
            openScenes.Clear();
            SDKInitFinishedCallback?.Invoke(appId);
        }

        public static string GetUserGDPRConsentStatus() => gdprConsent;
        public static void SetUserGDPRConsentStatus(string status) => gdprConsent = status;
        public static string GetIsAgeRestrictedUser() => ageRestricted;
        public static void SetIsAgeRestrictedUser(string status) => ageRestricted = status;

        public static void PreloadAd()
        {
            Console.WriteLine("TGSDK stand-in - PreloadAd: the ads are ready");
            ready = true;
            PreloadAdSuccessCallback?.Invoke("ready");
        }

        public static bool CouldShowAd(string scene)
        {
            return ready;
        }

        public static void ShowAd(string scene)
        {
            Console.WriteLine("TGSDK stand-in - ShowAd " + scene);
            openScenes.Add(scene);
            AdShowSuccessCallback?.Invoke(scene, "shown");
        }

        public static void CloseBanner(string scene)
        {
            Console.WriteLine("TGSDK stand-in - CloseBanner " + scene);
            openScenes.Remove(scene);
        }

        // The player closes the ad shown last.
        public static void CloseAd(bool watchedToEnd)
        {
            if (openScenes.Count == 0)
            {
                Console.WriteLine("TGSDK stand-in - no ad is open");
                return;
            }
            string scene = openScenes[openScenes.Count - 1];
            openScenes.Remove(scene);
            Console.WriteLine("TGSDK stand-in - CloseAd " + scene + (watchedToEnd ? " watched" : " skipped"));
            AdCloseCallback?.Invoke(scene, "closed", watchedToEnd);
        }
    }
}
