// Stand-in for the ad service (banner and interstitial): no ads are fetched or shown; it logs
// what it is asked and keeps the banner's state.
using UnityEngine;

public class MyAdMob : MonoBehaviour
{
	bool loaded;
	bool shown;

	public void Load () { loaded = true; print ("ads: banner loaded"); }
	public void Show ()
	{
		if (!loaded) { print ("ads: no banner loaded"); return; }
		shown = true;
		print ("ads: banner shown");
	}
	public void Hide () { if (shown) print ("ads: banner hidden"); shown = false; }
	public void DestroyBanner () { Hide (); loaded = false; print ("ads: banner destroyed"); }
	public void ShowInterstitial () { print ("ads: interstitial shown"); }
}
