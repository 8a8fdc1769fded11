/*
 * Interface with one parameterless method an implementer provides for the Stickeez ready notice.
 */
using UnityEngine;


namespace UnityAndroid
{
	public interface MobilecoreOnStickeezReadyListener 
	{
		void OnStickeezReady();
	}
}
