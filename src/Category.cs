/*
 * Turns a scene object into a category: its name becomes the category name, and each child
 * transform, sorted by name, becomes an Item numbered from zero, all sharing one particle system.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Category
{
	private string _CategoryName = string.Empty;
	private List<Item> _Items = new List<Item>();
	public GameObject ItemSprites = null;
	public int CurrentPage;
	private int _CategoryID;
	private bool _UserCanRemoveItems;
	
	private ParticleSystem _itemFX;

	private IEnumerable<GameObject> _IconButtons;
	public Category(Transform gameplayObject, int depth, bool userCanRemoveItems, int id, ParticleSystem itemFX)
	{
		_CategoryName = gameplayObject.name;
		_UserCanRemoveItems = userCanRemoveItems;
		_itemFX = itemFX;
		
		ItemSprites = gameplayObject.gameObject;
		_CategoryID = id;

		// Runs last because addItems reads ItemSprites and _itemFX, set just above.
		addItems(depth);
	}

	public string CategoryName
	{
		get { return _CategoryName; }
	}

	public List<Item> Items
	{
		get
		{
			return _Items;
		}
	}
	
	public int CategoryID
	{
		get{ return _CategoryID; }
	}
	
	public bool UserCanRemoveItems {
		get{ return _UserCanRemoveItems; }	
	}
	public IEnumerable<GameObject> IconButtons
	{
		get
		{
			// Skips items with no icon button, and reruns the query on each read.
			return _Items.Where(item => item.IconButton != null).Select(item => item.IconButton);
		}
	}

	private void addItems(int depth)
	{
		int itemNumber = 0;
		
		// Sorting by name fixes numbering regardless of hierarchy order: children "b", "a" give
		// a=0, b=1.
		foreach (Transform child in ItemSprites.transform.Cast<Transform>().OrderBy(t => t.name)) {
			Items.Add(new Item(child, depth, itemNumber, _itemFX));
			itemNumber++;
		}
	}
}
