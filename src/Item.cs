/*
 * Wraps one item object from the scene: it hides the object, adds a fast scale tween to it and
 * moves its "icon" child onto a button when one is assigned. SetItem shows the object, with a
 * particle burst and the tween unless told not to, and RemoveItem hides it again.
 */
using UnityEngine;

public class Item
{
	/// <summary>
	/// Drawing depth of the icon once it is on its button.
	/// </summary>
	private const int _ICON_DEPTH = 50;
	private const string _SUBCAT_STRING = "subcat[";
	
	private GameObject _IconButton;
	private GameObject _IconSprite;
    private ParticleSystem _itemFX;

	private GameObject _ItemSprite;

	private TweenScale _tweenScale;
	private TweenAlpha _tweenAlpha;
	
	private int _ItemID;
	private string _ItemName;
	private bool _IsActive;

	/// <summary>
	/// Whichever of IconButton and IconSprite is set second moves the icon onto the button, so they
	/// can be set in either order.
	/// </summary>
	public GameObject IconButton{ get{ return _IconButton; } set {
			_IconButton = value;
			if (_IconSprite) {
				_SetIconSpriteOnButton ();
			}
		} }

	public GameObject IconSprite{ get{ return _IconSprite; } set {
			_IconSprite = value;
			if (_IconButton) {
				_SetIconSpriteOnButton ();
			}
		} }

	public int ItemID {
		get { return _ItemID; }
	}

	public string ItemName {
		get{ 
			if (_ItemSprite)
				return _ItemSprite.name;
			else
				return string.Empty;
		}
	}

	public bool IsActive {
		get{
			// Uses activeInHierarchy, so an item also reads as inactive while one of its parents
			// is inactive.
			return _ItemSprite.activeInHierarchy;
		}
	}
	
	public Item(Transform itemSprite,int depth, int id,ParticleSystem itemFX) {

		_ItemID = id;
        _itemFX = itemFX;
		_ItemSprite = itemSprite.gameObject;
		Transform icon = itemSprite.Find("icon");
		if (icon)
			IconSprite = icon.gameObject;

		_tweenScale = _ItemSprite.AddComponent<TweenScale>();
		// The tween starts 10 units larger than the object's own scale and shrinks back to it in
		// 0.1 s, so a scale of 1 plays from 11 down to 1.
		_tweenScale.from.x = _ItemSprite.transform.localScale.x+10;
		_tweenScale.from.y = _ItemSprite.transform.localScale.y+10;
		_tweenScale.to.x = _ItemSprite.transform.localScale.x;
		_tweenScale.to.y = _ItemSprite.transform.localScale.y;
		_tweenScale.duration = 0.1f;

		
		_ItemSprite.SetActive (false);

		if (_IconButton)
			_IconButton.SetActive (false);

		if (_ItemSprite.GetComponent<UISprite>())
			_ItemSprite.GetComponent<UISprite>().depth = depth;
	}

	private void _SetIconSpriteOnButton()
	{
		// The icon is centred on the button.
		_IconSprite.transform.parent = _IconButton.transform;
		_IconSprite.transform.localPosition = new Vector3(0,0,0);
		_IconSprite.GetComponent<UISprite>().depth = _ICON_DEPTH;
	}

	public void RemoveItem()
	{
		_ItemSprite.SetActive (false);
        // Resetting the tween makes the next SetItem play it again from the large scale.
        _tweenScale.Reset();
	}

	public void SetItem(bool playEffects = true)
	{
        
		_ItemSprite.SetActive (true);


        if (playEffects)
        {
            // запускаем эффект появления.
            if(_itemFX!=null)
            {
                Messenger.Broadcast(GameEvents.ITEM_ON);
                // Stopping first lets the effect start over even while it is still playing.
                _itemFX.Stop();
                _itemFX.Play();
            }
            _tweenScale.Play(true);
        }
	}
}
