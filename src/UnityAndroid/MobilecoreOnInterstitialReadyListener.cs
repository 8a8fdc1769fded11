/*
 * Interface with one parameterless method an implementer provides for the interstitial ready
 * notice.
 */
using UnityEngine;


namespace UnityAndroid
{
	public interface MobilecoreOnInterstitialReadyListener 
	{
		void OnInterstitialReady();
	}
}
