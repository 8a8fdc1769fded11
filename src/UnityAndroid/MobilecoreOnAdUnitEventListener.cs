/*
 * Interface with three handlers, each taking an event type string for the ad unit its name gives.
 */
using UnityEngine;


namespace UnityAndroid
{
	public interface MobilecoreOnAdUnitEventListener 
	{
		void OnInterstitialEvent(string eventType);
		void OnStickeezEvent(string eventType);
		void OnDirectToMarketEvent(string eventType);
	}
}
