/*
 * Runs one scene in which the player puts items on a figure, one item per category, from pages of
 * icon buttons, then finishes on an end screen that can save or mail a screenshot. Awake turns
 * each Inspector ItemGroup into a Category, wires the scene buttons to handler names on this
 * object, gives every item with an icon its own button, shows the "default" items and opens the
 * in-game screen. Item buttons send a "category_item" string that setItem parses. The current
 * category and its page are shared by openCategory and listItems, and most handlers end with
 * Panel.Refresh so the UI redraws.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ChartboostSDK;

public class GameLogic : MonoBehaviour
{
	#region //Prefabs

	public GameObject ItemButtonPrefab;
	public static GameObject ItemFXPrefab;

	#endregion

    #region //Some stuff

	public UIPanel Panel;
	public GameObject IngameUI;
	public GameObject EndGameUI;
	
	public GameObject ButtonDone;
	public GameObject ButtonBack;
	public GameObject ButtonRestart;
	public GameObject ButtonShare;
	public GameObject ButtonGame;
	public GameObject ButtonScreenshot;
	public GameObject ButtonSoundIsOn;
	public GameObject ButtonSoundIsOff;
	
	public GameObject GameUIBackGround;
    
    //Max items per page
	private int IconsPerPage = 9;

	#endregion
	#region //Catigories

	private List<Category> _Categories = new List<Category> ();
	public  List<Category> Categories {
		get{ return _Categories; }
		set{ _Categories = value; }
	}

	/// <summary>
	/// Set in the Inspector; each entry becomes one Category whose ID is its index in ItemGroups.
	/// </summary>
	[Serializable]
	public class ItemGroup
	{
		public GameObject Items;
		public int Depth;
		public GameObject CategoryButton;
		public Boolean UserCanRemoveItems;
		public ParticleSystem ItemFX;
	}

	public ItemGroup[] ItemGroups;
	/// <summary>
	/// Set by openCategory and read by listItems, which pages through this category and then
	/// reopens it.
	/// </summary>
	private int _currentCategoryID;

	#endregion
	#region //Screenshot

	private string _screenshotFileName;
	/// <summary>
	/// Receives the full path of the saved JPEG once encodeScreenshot has written it.
	/// </summary>
	private delegate void ScreenshotCallback (string screenshotPath);
	private ScreenshotCallback  _screenshotCallback;

	#endregion

	#region //Monobehavior stuff

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}

	void Awake ()
	{
		// Categories must exist first, because createUI walks their items to build icon buttons
		// and setDefaultItems looks through them.
		createCategories();
		createUI ();

		setDefaultItems ();
        openInGameUI();
	}

	void Update ()
	{
		// Escape first goes to a visible ad or to the ad plugin's back handler, and either of them
		// stops it; otherwise the scene returns to "menu".
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (Chartboost.isImpressionVisible ())
				return;

			if (AdPluginsManager.Instance.Mobilecore.OnBackPressed())
				return;

			if (GameConfig.MORE_GAMES_ENABLED)
				AdPluginsManager.Instance.ShowMoreGames();
            
			if (!GameConfig.DEBUG_MODE)
				Flurry.LogEvent("Back key pressed", false);

			Application.LoadLevel("menu");
		}

		if (Input.GetKeyDown(KeyCode.PageUp))
			AdPluginsManager.Instance.ShowMoreGames();
	}

	#endregion
	#region //UI

	public void createUI()
	{
		Utilities.InitializeButton(ButtonDone, gameObject, "onButtonDone", string.Empty);
		Utilities.InitializeButton(ButtonBack, gameObject, "onButtonBack", string.Empty);
		Utilities.InitializeButton(ButtonRestart, gameObject, "onButtonRestart", string.Empty);
		Utilities.InitializeButton(ButtonShare, gameObject, "onButtonShare", string.Empty);
		Utilities.InitializeButton(ButtonGame, gameObject, "onButtonGame", string.Empty);
		Utilities.InitializeButton(ButtonScreenshot, gameObject, "onButtonScreenshot", string.Empty);
		Utilities.InitializeButton(ButtonSoundIsOn, gameObject, "onButtonSoundIsOn", string.Empty);
		Utilities.InitializeButton(ButtonSoundIsOff, gameObject, "onButtonSoundIsOff", string.Empty);
		
        // Sound starts on, so only the "turn off" button is shown.
        ButtonSoundIsOff.SetActive(false);

		foreach (var category in Categories) {

			foreach (var item in category.Items) {

				// Only items that have an "icon" child get a button; an item with ItemID 5 in
				// category 2 sends "2_5" to setItem.
				if (item.IconSprite) {

					item.IconButton = (GameObject)Instantiate (ItemButtonPrefab);

					ButtonMessanger message = item.IconButton.AddComponent<ButtonMessanger>();
					message.target = gameObject;
					message.functionName = "setItem";
					message.SendValue = category.CategoryID + "_" + item.ItemID;
				}
			}
		}
	}

	public void openInGameUI()
	{
		IngameUI.SetActive(true);
		EndGameUI.SetActive(false);
		
		Panel.Refresh();
	}

	#endregion
	#region //Categories

	public void createCategories()
	{
		int _id = 0;
		foreach (var group in ItemGroups) {
			// _id counts up from 0, so each CategoryID equals the category's index in Categories,
			// which getCategoryIdByItem depends on.
			Categories.Add(new Category(group.Items.transform, group.Depth, group.UserCanRemoveItems, _id,group.ItemFX));
			// The category button does not open a page; it steps that category to its next item
			// through openNextItem.
			Utilities.InitializeButton(group.CategoryButton, gameObject, "openNextItem", _id+string.Empty);

			_id++;
		}
	}

	/// <summary>
	/// The id wraps around: with IDs 0 to 2, "-1" opens category 2 and "3" opens category 0.
	/// </summary>
	public void openCategory(string ids)
	{
		int _newCatID = Int32.Parse(ids);
		int _maxCatID = 0;

		foreach (Category category in Categories) {
			if(category.CategoryID > _maxCatID )
				_maxCatID = category.CategoryID;
		}
		
		if (_newCatID < 0) 
			_newCatID = _maxCatID;
		
		if (_newCatID > _maxCatID) 
			_newCatID = 0;
		
		_currentCategoryID = _newCatID;

		closeAllCategories ();

		Category _Cat = Categories.Find(cat => cat.CategoryID == _newCatID);
		// Shows only the current page; with 9 per page, page 1 shows buttons 9 to 17.
		foreach ( GameObject _IconButton in _Cat.IconButtons.Skip((_Cat.CurrentPage) * IconsPerPage).Take(IconsPerPage)) {
			_IconButton.SetActive(true);
		}
		
		Panel.Refresh();
	}

	public void closeCategory(string ids)
	{
		int _catID = Int32.Parse(ids);
		// First throws if no category has this ID.
		Category _Cat = Categories.Where(cat => cat.CategoryID == _catID).First();

		foreach (Item _Item in _Cat.Items) {
			if(_Item.IconButton!=null){
				_Item.IconButton.SetActive(false);
				// Taking the button out of its parent removes it from the panel's layout as well
				// as hiding it.
				_Item.IconButton.transform.parent = null;
			}
		}
		
		Panel.Refresh();
	}

	public void closeAllCategories()
	{
		foreach (Category _Cat in Categories) {
			foreach (Item _Item in _Cat.Items) {
				if(_Item.IconButton!=null){
					_Item.IconButton.SetActive(false);
					_Item.IconButton.transform.parent = null;
				}
			}

		}
		
		Panel.Refresh();
	}

	#endregion
	#region //Item

	public void setDefaultItems()
	{
		foreach (Category _Cat in Categories) {
			foreach (Item _Item in _Cat.Items) {
				// Default items are shown with no particle effect or tween.
				if(_Item.ItemName.Contains("default"))
					_Item.SetItem(false);
			}
		}
	}

	public void setItem(string item_id)
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		string[] _val = item_id.Split('_');
		int _catID = Int32.Parse(_val[0]);
		int _itemID = Int32.Parse(_val[1]);
		
		Category _Cat = Categories.Find(cat => cat.CategoryID == _catID);
		// If the id is not in the category, Find returns null and this call throws.
		_Cat.Items.Find(itm => itm.ItemID == _itemID).SetItem();
        // Every other item of the category is hidden, so a category never shows more than one item
        // after this.
        List<Item> _removeList = _Cat.Items.FindAll(itm => itm.ItemID != _itemID);
        
        foreach (Item _Item in _removeList) {
            _Item.RemoveItem();
        }
		
		Panel.Refresh();
	}

	public void removeItem(string item_id)
	{
		string[] _val = item_id.Split('_');
		int _catID = Int32.Parse(_val[0]);
		int _itemID = Int32.Parse(_val[1]);
		
		Category _Cat = Categories.Find(cat => cat.CategoryID == _catID);
		_Cat.Items.Find(itm => itm.ItemID == _itemID).RemoveItem();
		
		Panel.Refresh();
	}

	/// <summary>
	/// Steps through a category's items by ID. With item 3 shown it asks for 4, and with none shown
	/// it asks for 0. If that ID is missing, a category that lets the user remove items hides the
	/// current one, so the next press starts again at 0. Otherwise it wraps back to item 0.
	/// </summary>
	public void openNextItem(string cat_id)
    {
		int _catID = Int32.Parse(cat_id);
		int _itemID= 0;
        
		Category _Cat = Categories.Find(cat => cat.CategoryID == _catID);
		if (_Cat.Items.Exists(itm => itm.IsActive)) {
			_itemID = _Cat.Items.Find(itm => itm.IsActive).ItemID;
			_itemID++;
		}
		
		if (_Cat.Items.Find(itm => itm.ItemID == _itemID) == null) 
        {
			if(_Cat.UserCanRemoveItems){
				_itemID--;
				// _itemID is now the ID of the item that is shown, which removeItem hides.
				removeItem (_catID+"_"+_itemID);
				return;
			}
			else{
				_itemID = 0;
			}
		}
		
		setItem (_catID+"_"+_itemID);
	}

	/// <summary>
	/// Returns the index of the first category holding an item with this name. A name that is not
	/// found also gives 0, so it cannot be told apart from the first category.
	/// </summary>
	public int getCategoryIdByItem(string name)
	{
		for (int i = 0;i<Categories.Count;i++) {
			for (int j = 0;j<Categories[i].Items.Count;j++) {
				if(Categories[i].Items[j].ItemName == name){
					return i;
				}
			}
		}
		
		return 0;
	}

	#endregion
	#region //Pages

	public void listItems( string forward )
	{
		Boolean _forward = Boolean.Parse(forward);
		Category _Cat = Categories.Find(cat => cat.CategoryID == _currentCategoryID);
		// Highest page index: 20 buttons give Ceiling(20 / 9.0) - 1 = 2.
		int _maxPage = (int)Math.Ceiling((double)_Cat.IconButtons.Count() / IconsPerPage)-1;
		
		if(_forward){
			// Forward from the last page wraps to page 0.
			if(_Cat.CurrentPage < _maxPage){
				_Cat.CurrentPage++;
			}
			else{
				_Cat.CurrentPage = 0;
			}
				
		}

		if(!_forward){
			if(_Cat.CurrentPage > 0){
				_Cat.CurrentPage--;
			}
			else{
				// Back from page 0 wraps to the last page.
				_Cat.CurrentPage = _maxPage;
			}
		}

		// Reopening the category hides every button and then shows the new page.
		openCategory(_currentCategoryID+string.Empty);
	}

	#endregion
	#region //On button

	public void onButtonSoundIsOff()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		// Sound is switched through the global listener volume, and the button pair swaps to show
		// the other state.
		AudioListener.volume = 1f;
		ButtonSoundIsOff.SetActive(false);
		ButtonSoundIsOn.SetActive(true);

		Panel.Refresh();

		Flurry.LogEvent("Sound is turned on", false);
	}

	public void onButtonSoundIsOn()
	{
		AudioListener.volume = 0f;
		ButtonSoundIsOff.SetActive(true);
		ButtonSoundIsOn.SetActive(false);

		Panel.Refresh();

		Flurry.LogEvent("Sound is turned off", false);
	}

	public void onButtonBack()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		openInGameUI();
	}

	public void onButtonDone()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		// Icon buttons are hidden before the end screen replaces the in-game UI.
		closeAllCategories();

		IngameUI.SetActive(false);
		EndGameUI.SetActive(true);

		Panel.Refresh();

        AdPluginsManager.Instance.ShowInterstitialIngame();
	}

	public void onButtonRestart()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		if (!GameConfig.DEBUG_MODE)
			Flurry.LogEvent("Restart button pressed", false);

		// The interstitial call below still runs, because Unity loads the new level at the end of
		// the frame.
		Application.LoadLevel("menu");

        AdPluginsManager.Instance.ShowInterstitialOnRestart();
	}

	public void onButtonScreenshot()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		// Saving and sharing use the same capture coroutine and differ only in the callback it
		// runs afterwards.
		StartCoroutine( encodeScreenshot( onSaveScreenshot ) );
		Messenger.Broadcast(GameEvents.BUTTON_SCREENSHOT);
		if (!GameConfig.DEBUG_MODE)
			Flurry.LogEvent("Screenshot button pressed", false);
	}
	
	public void onButtonShare()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		StartCoroutine( encodeScreenshot( onSendEmail ) );
		if (!GameConfig.DEBUG_MODE)
			Flurry.LogEvent("Share button Pressed", false);
	}

	public void onButtonGame()
	{
		Messenger.Broadcast(GameEvents.BUTTON_CLICK);
		if (!GameConfig.DEBUG_MODE)
			Flurry.LogEvent("More Games on Endscreen pressed", false);
        if (Utilities.CheckNetworkWithAlert())
			AdPluginsManager.Instance.ShowMoreGames();
	}

	#endregion
	#region //Screenshot
	/// <summary>
	/// Hides the end screen so it does not appear in the capture, and waits for the end of the
	/// frame so ReadPixels reads the finished frame. The file is named GAME_NAME plus the time as
	/// MMddHHmmss plus ".jpg". The encoder works on its own thread, so this polls isDone once a
	/// frame, writes the bytes, calls back with the path and then shows the end screen again.
	/// </summary>
	private IEnumerator encodeScreenshot(ScreenshotCallback callback)
	{
		EndGameUI.SetActive(false);

		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;

		_screenshotFileName = GameConfig.GAME_NAME + "_" + DateTime.Now.ToString("MMddHHmmss");
		_screenshotFileName += ".jpg";
		string screenshotFullPath = GameConfig.ScreenshotFolder + _screenshotFileName; 	

		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		yield return new WaitForEndOfFrame();
		
		// Quality 85 on the encoder's 1 to 100 scale.
		JPGEncoder encoder = new JPGEncoder(tex,85f);
        while (!encoder.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		
		// ReadPixels has already copied the pixels into the encoder, so the texture is no longer
		// needed.
		Destroy(tex);
		File.WriteAllBytes (screenshotFullPath, encoder.GetBytes());
		callback.Invoke( screenshotFullPath );
		
		EndGameUI.SetActive(true);
		Panel.Refresh();
	}

	// событие на скриншот сделан.
	private void onSaveScreenshot( string screenshotPath )
	{
		// The alert gives the images folder, not the file name, and an interstitial follows it.
		EtceteraAndroid.showAlert(L10N.Instance.ScreenshotTitle, L10N.Instance.ScreenshotMessage + " " + GameConfig.ANDROID_IMAGES_DIR, "OK");

		AdPluginsManager.Instance.ShowInterstitialIngame();
	}

	private void onSendEmail( string screenshotPath )
	{
		// Opens a mail draft with an HTML body that links the store page and has the screenshot
		// attached.
		EtceteraAndroid.showEmailComposer (string.Empty, L10N.Instance.EmailSubj + GameConfig.GAME_NAME, L10N.Instance.EmailBody + " <a href='" + GameConfig.GOOGLE_PLAY_URL + "'>" + GameConfig.GOOGLE_PLAY_URL + "</a>", true, screenshotPath);
	}

	#endregion
}
