/*
 * Interface with one parameterless method an implementer provides for the direct-to-market ready
 * notice.
 */
using UnityEngine;


namespace UnityAndroid
{
	public interface MobilecoreOnDirectToMarketReadyListener 
	{
		void OnDirectToMarketReady();
	}
}
