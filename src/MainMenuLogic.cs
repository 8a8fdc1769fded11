/*
 * Drives the main menu. On Awake it maps the device language to a short code, shows the matching
 * localized title under each button group and wires the four buttons to this component's handler
 * methods. Awake also checks the scene for the two ad prefabs and collects any missing ones into
 * an error text, which OnGUI then draws on screen. Update routes the hardware Escape and Menu keys
 * to the ad manager. Each button handler broadcasts a click event before acting.
 */
using UnityEngine;
public class MainMenuLogic : MonoBehaviour
{
	
	//Add public gameobject references to button objects for the main menu.
	public GameObject ButtonStart;
	public GameObject ButtonMoreGames, ButtonMoreGamesTitles, ButtonMoreGamesEnTitle;
	public GameObject ButtonFreeGames, ButtonFreeGamesTitles, ButtonFreeGamesEnTitle;
	public GameObject ButtonRate, ButtonRateTitles, ButtonRateEnTitle;
	
	
	private SystemLanguage _sysLang;
	/// <summary>
	/// Code matched against title child names as "_" plus the code; Awake overwrites this default.
	/// </summary>
	private string _gameLang = "en";
	/// <summary>
	/// Gains one line per missing prefab; any non-empty value makes OnGUI show it.
	/// </summary>
	private string _errorMessage = string.Empty;
		
	void Start ()
	{
		//Don't let the screen dim or turn off while showing the menu.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// Unity runs Awake before Start, so the menu is localized and wired before the first frame.
	/// </summary>
	void Awake ()
	{
		//Localization
		switch(Application.systemLanguage)
		{
			case SystemLanguage.English: _gameLang = "en"; break;
			case SystemLanguage.German: _gameLang = "de"; break;
			case SystemLanguage.Italian: _gameLang = "it"; break;
			case SystemLanguage.Japanese: _gameLang = "jp"; break;
			case SystemLanguage.Spanish: _gameLang = "es"; break;	
			case SystemLanguage.French: _gameLang = "fr"; break;
			case SystemLanguage.Russian: _gameLang = "ru"; break;
			case SystemLanguage.Chinese: _gameLang = "cn"; break;
			case SystemLanguage.Thai: _gameLang = "th"; break;
			case SystemLanguage.Korean: _gameLang = "ko"; break;
			case SystemLanguage.Indonesian: _gameLang = "in"; break;
			case SystemLanguage.Arabic: _gameLang = "ar"; break;
			case SystemLanguage.Hebrew: _gameLang = "he"; break;
			
			// Languages not listed fall back to English.
			default : _gameLang = "en"; break;
		}
		
		// Must come after the switch, since createUI reads _gameLang.
		createUI ();
		
		if(GameObject.Find("Chartboost") == null)
		{
			string error = "Chartboost prefab is not found in Menu scene";
			_errorMessage = _errorMessage + error + "\n";
			Debug.LogException(new System.NotImplementedException(error));
		}
		
		if(GameObject.Find("MoPubAndroidManager") == null)
		{
			string error = "MoPubAndroidManager prefab is not found in Menu scene";
			_errorMessage = _errorMessage + error + "\n";
			Debug.LogException(new System.NotImplementedException(error));
		}
		
	}
	
	void OnGUI()
	{
		if(_errorMessage.Length != 0)
		{
			// Changes the shared skin's box style, so every later GUI.Box uses this font size too.
			GUI.skin.box.fontSize = 20;
			// A full-width band 100 pixels high, starting at the vertical middle of the screen.
			GUI.Box(new Rect(0, Screen.height / 2, Screen.width, 100), _errorMessage);
		}
	}
	
	public void createUI ()
	{		
		bool moreGamesButtonTitleExist = false;
		// GetComponentInChildren<Transform> returns the group's own Transform, and iterating it
		// visits the direct children. With German, "_de" turns on a child named like "Title_de"
		// and turns all others off.
		foreach (Transform child in ButtonMoreGamesTitles.GetComponentInChildren<Transform>())
		{
			if (child.gameObject.name.Contains("_"+_gameLang))
			{
				child.gameObject.SetActive(true);
				moreGamesButtonTitleExist = true;
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
		
		// If no child matched the language, the English title is switched on instead.
		if(!moreGamesButtonTitleExist)
		{
			ButtonMoreGamesEnTitle.SetActive(true);
		}
		
		bool freeGamesButtonTitleExist = false;
		foreach (Transform child in ButtonFreeGamesTitles.GetComponentInChildren<Transform>())
		{
			if (child.gameObject.name.Contains("_"+_gameLang))
			{
				child.gameObject.SetActive(true);
				freeGamesButtonTitleExist = true;
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
		
		if(!freeGamesButtonTitleExist)
		{
			ButtonFreeGamesEnTitle.SetActive(true);
		}
		
		bool rateButtonTitleExist = false;
		foreach (Transform child in ButtonRateTitles.GetComponentInChildren<Transform>())
		{
			if (child.gameObject.name.Contains("_"+_gameLang))
			{
				child.gameObject.SetActive(true);
				rateButtonTitleExist = true;
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
		
		if(!rateButtonTitleExist)
		{
			ButtonRateEnTitle.SetActive(true);
		}
		
		// The method name strings must match the handler methods below.
		Utilities.InitializeButton(ButtonStart, gameObject, "startGame", string.Empty);
		Utilities.InitializeButton(ButtonMoreGames, gameObject, "moreGames", string.Empty);
		Utilities.InitializeButton(ButtonFreeGames, gameObject, "freeGames", string.Empty);
		Utilities.InitializeButton(ButtonRate, gameObject, "rate", string.Empty);
				
		// Runs after wiring, hiding the More Games button when the config disables it.
		ButtonMoreGames.SetActive(GameConfig.MORE_GAMES_ENABLED);
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Chartboost
			if(ChartboostSDK.Chartboost.isImpressionVisible())
			{
				return;
			}			
			
			// A true return means Mobilecore handled the back press itself.
			if(AdPluginsManager.Instance.Mobilecore.OnBackPressed())
			{
				return;
			}
			
			AdPluginsManager.Instance.QuitGame();
		}
		
		if(Input.GetKeyDown(KeyCode.Menu))
		{
			AdPluginsManager.Instance.ShowMoreGames();
		}
	}
	
	public void startGame(string value)
	{
		// The broadcast comes before any network check, so the click event fires even when
		// offline.
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		AdPluginsManager.Instance.ShowInterstitialIngame();
		Application.LoadLevel("game");
	}
	
	public void moreGames(string value)
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);		
		// When offline, returns early and skips both the ad call and the analytics event.
		if(!Utilities.CheckNetworkWithAlert()){return;}
		AdPluginsManager.Instance.ShowMoreGames();
		if(!GameConfig.DEBUG_MODE){
			Flurry.LogEvent("More Games button pressed", false);
		}
	}
	
	public void freeGames(string value)
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);	
		if(!Utilities.CheckNetworkWithAlert()){return;}
		AdPluginsManager.Instance.ShowFreeGames();
		if(!GameConfig.DEBUG_MODE){
			Flurry.LogEvent("Free Games button pressed", false);
		}
	}
	
	public void rate(string value)
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		if(!Utilities.CheckNetworkWithAlert()){return;}
		// Analytics events are skipped in debug mode; the store page still opens.
		if(!GameConfig.DEBUG_MODE){
		Flurry.LogEvent("Rate button pressed", false);
		}
		Application.OpenURL(GameConfig.RATE_LINK_ANDROID);
	}
}
