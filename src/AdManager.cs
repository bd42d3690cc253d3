/*
 * Creates a bottom banner and an interstitial when the object starts, keeps itself alive across
 * scene loads, and exposes show, hide and destroy calls for the banner and a show call for the
 * interstitial. Awake publishes the latest instance through a static field.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {
	GoogleMobileAds.Api.BannerView bannerView;
	GoogleMobileAds.Api.InterstitialAd inter;
	public static AdManager instance;

	int purchase = 0; //0 belum purchase ads

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {

		//banner ads
		bannerView = new GoogleMobileAds.Api.BannerView("<BANNER_AD_UNIT_ID>", GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		bannerView.LoadAd (request);

        //Full Ads
        CreateBigAd();



		DontDestroyOnLoad(this);
		// The banner is shown a tenth of a second after its load request is sent.
		Invoke ("ShowAd", 0.1f);
	}

    // IKLAN BESAR
    public void CreateBigAd() {
        inter = new GoogleMobileAds.Api.InterstitialAd("<INTERSTITIAL_AD_UNIT_ID>");
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        inter.LoadAd(request);
    }

    public void ShowBigAd()
    {
        // Nothing is shown if the ad has not finished loading, and no new ad is requested here.
        if (inter.IsLoaded())
        {
            inter.Show();
        }
    }

    //banner iklan
	public void ShowAd () {
		bannerView.Show ();
		print ("show ad");
	}
	public void HideAd () {
		bannerView.Hide ();
		print ("hide ad");
	}
	public void DestroyAd () {
		print ("destroy ads");
		bannerView.Destroy ();
	}
}
