/*
 * Interface whose one method an implementer provides to receive a confirmation response as a
 * string.
 */
using UnityEngine;


namespace UnityAndroid
{
	public interface MobilecoreCallbackListener 
	{
		void OnConfirmation(string responseString);
	}
}
