/*
 * Sets a static instance on Awake and creates the banner in Start, which HideBanner needs first;
 * it shows a rewarded video only when one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class GoogleMobileAdsImplement : MonoBehaviour
{
	public static GoogleMobileAdsImplement Instance;

	BannerView bannerView;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		bannerView = new BannerView();
	}

	public void HideBanner()
	{
		bannerView.Hide();
	}

	public void showUnityAdRewarded()
	{
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
}
