// Stand-in for the mobileCore ad plugin: its offer wall is printed as shown or closed.
using UnityEngine;

namespace UnityAndroid
{
	public class Mobilecore
	{
		internal static bool offerWallShown;

		public void ShowOfferWall()
		{
			offerWallShown = true;
			Host.Print("mobileCore: offer wall shown");
		}

		/// <summary>Closes the offer wall and returns true when one is showing, else returns false.</summary>
		public bool OnBackPressed()
		{
			if (!offerWallShown)
				return false;
			offerWallShown = false;
			Host.Print("mobileCore: offer wall closed");
			return true;
		}
	}
}
