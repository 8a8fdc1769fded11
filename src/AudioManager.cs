using UnityEngine;
public class AudioManager : MonoBehaviour {
	
	//Music and Sound FX
	public AudioClip MusicGame;

	public AudioClip SoundButton;
	public AudioClip SoundStars;
	public AudioClip SoundScreenshot;

	//Audio Sources
	private AudioSource aSource_FX;
	private AudioSource aSource_Music;
	private static AudioManager _instance;
	
	public static AudioManager GetInstance() {
		return _instance;
	}	
	
	void Awake () {
		// Only the first instance is kept; a later copy destroys its own object, so GetInstance
		// keeps returning the one carried across scene loads.
		if (_instance != null) {
			Destroy (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}
	
	void OnEnable() {
		// A copy that destroyed itself in Awake takes no sources and no listeners.
		if (_instance != this)
			return;
		//---------------- ADDING THE AUDIO SOURCES PROGRAMMATICALLLY -------//
		gameObject.AddComponent<AudioSource>();
		gameObject.AddComponent<AudioSource>();
		AudioSource[] getASources = gameObject.GetComponents<AudioSource>();
		// Index 0 plays effects and index 1 loops music, which holds only if no other AudioSource
		// sits on this object.
		aSource_FX = getASources[0];
		aSource_Music = getASources[1];
		
		//Configure Some Of The AudioSource Settings
		aSource_Music.loop = true;
		aSource_Music.clip = MusicGame;
		aSource_Music.Play();
		
		Messenger.AddListener(GameEvents.BUTTON_CLICK,onButtonClick);
		Messenger.AddListener(GameEvents.BUTTON_SCREENSHOT,onButtonScreenshot);
		Messenger.AddListener(GameEvents.ITEM_ON,onItem);
	}
	
	void onButtonClick() {
		aSource_FX.PlayOneShot(SoundButton);
	}
	
	void onButtonScreenshot() {
		aSource_FX.PlayOneShot(SoundScreenshot);
	}
	
	void onItem() {
		aSource_FX.PlayOneShot(SoundStars);	
	}
}
