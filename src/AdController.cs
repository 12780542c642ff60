/*
 * Keeps one object alive across scene loads that loads a Google Mobile Ads interstitial, shows it
 * on request, and then loads a new one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdController : MonoBehaviour {
    InterstitialAd ad;
    public static AdController instance;
    private void Awake() {
        // The first instance wins; later copies destroy themselves and return before loading an
        // ad.
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        LoadAd();
    }
    void LoadAd() {
        ad = new InterstitialAd("YOUR_AD_UNIT_ID");
        AdRequest adRequest = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();
        ad.LoadAd(adRequest);

    }
    public void ShowAd() {
        if (ad.IsLoaded()) {
            print("showing ad");
            ad.Show();
        }
        // A new ad is requested whether or not the current one was shown.
        LoadAd();
    }
}
