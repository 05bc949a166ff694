/*
 * Interstitial setup in personajeAI's Start calls RequestInterstitial, and ShowInterstitial
 * depends on that having run, because until then interstitial is unset.
 */
using UnityEngine;
using GoogleMobileAds.Api;


/// <summary>
/// Ad helper: requests and shows the interstitial, whose handlers log each event. The banner
/// request is a stub.
/// </summary>
public class publicidad : MonoBehaviour {

	/// <summary>
	/// Replaced with a new ad object on every RequestInterstitial call.
	/// </summary>
	private InterstitialAd interstitial;

	public publicidad(){

	}

	private void RequestBanner(){
		
		// The banner's ad unit id is held in a local and not passed on.
		string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
		
	}

	/// <summary>
	/// Each call builds a new ad for the given unit id, subscribes four of the logging handlers,
	/// and starts an asynchronous load with an empty request.
	/// </summary>
	public void RequestInterstitial() {

		string adUnitIdI = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		interstitial = new InterstitialAd(adUnitIdI);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		interstitial.LoadAd(new AdRequest());

	}
	
	public void ShowInterstitial(){

		// Showing is skipped if loading has not finished or has failed, so an early call simply
		// does nothing.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}

	}

	#region Banner callback handlers
	
	
	public void HandleAdLoaded(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleAdLoaded event received.");

		
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleAdOpened event received");

		
	}
	
	
	

	void HandleAdClosing(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleAdClosing event received");

		
	}
	
	
	

	
	public void HandleAdClosed(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleAdClosed event received");

		
	}
	
	
	

	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleAdLeftApplication event received");

		
	}
	
	#endregion

	#region Interstitial callback handlers
	

	
	/// <summary>
	/// Each handler only prints a line to the log.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleInterstitialLoaded event received.");

		
	}
	
	
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleInterstitialOpened event received");

		
	}
	
	
	

	void HandleInterstitialClosing(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleInterstitialClosing event received");

		
	}
	
	
	

	
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleInterstitialClosed event received");

		
	}
	
	
	

	
	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
		
	{
		
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");

		
	}
	
	#endregion

}
