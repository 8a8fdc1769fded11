/*
 * Routes the game's menu actions through one lazily created shared instance: opening the store
 * page, showing an offer wall or an interstitial placement, and quitting.
 */
using UnityAndroid;
using UnityEngine;

/// <summary>
/// One door to the ad plugins for both scenes.
/// </summary>
public class AdPluginsManager
{
	public readonly Mobilecore Mobilecore = new Mobilecore();

	private static AdPluginsManager _instance;

	public static AdPluginsManager Instance {
		get {
			// The instance is built on first access, so its offer-wall field exists only once.
			if (_instance == null)
				_instance = new AdPluginsManager();
			return _instance;
		}
	}

	public void ShowMoreGames()
	{
		Application.OpenURL(GameConfig.GOOGLE_PLAY_COMPANY_URL);
	}

	public void ShowFreeGames()
	{
		Mobilecore.ShowOfferWall();
	}

	public void ShowInterstitialIngame()
	{
		// The placement ID comes from GameConfig.
		Upsight.ShowContent(GameConfig.UPSIGHT_INTERSTITIAL_IN_GAME);
	}

	public void ShowInterstitialOnRestart()
	{
		Upsight.ShowContent(GameConfig.UPSIGHT_INTERSTITIAL_ON_RESTART);
	}

	public void QuitGame()
	{
		Application.Quit();
	}
}
