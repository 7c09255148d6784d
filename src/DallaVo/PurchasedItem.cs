/*
 * Mirrors one shop item's quantity, purchased, selected and id values in PlayerPrefs under keys
 * that start with ShopControllerItem_ plus the given key. The constructor loads all four values.
 * Setting purchased, selected or id writes to PlayerPrefs at once. Setting quantity only marks the
 * item dirty until SaveQuantity stores it and clears the flag.
 */
using UnityEngine;

namespace DallaVo
{
// currently useful for things like storing the quanity of a consumable item that has been purchased
public class PurchasedItem
{
	private string purchasedItemkey;
	private bool _dirty;
	private float _quantity;
	private bool _purchased;
	private bool _selected;
	private int _id;

	public PurchasedItem( string key )
	{
		purchasedItemkey = string.Format( "ShopControllerItem_{0}", key );
		_quantity = PlayerPrefs.GetFloat( string.Format( "{0}_Quantity", purchasedItemkey ) );
		// Any stored int above zero reads as true, and a missing key reads as 0, so it is false.
		_purchased = PlayerPrefs.GetInt( string.Format( "{0}_Purchased", purchasedItemkey ) ) > 0 ? true : false;
		_selected = PlayerPrefs.GetInt( string.Format( "{0}_Selected", purchasedItemkey ) ) > 0 ? true : false;
		_id = PlayerPrefs.GetInt( string.Format( "{0}_Id", purchasedItemkey ) );
	}
	
	public bool dirty
	{
		get{ return _dirty; }
		// The setter ignores its value, so only the quantity setter and SaveQuantity change the
		// flag.
		set{}
	}
	
	public float quantity
	{
		get{ return _quantity; }
		set
		{
			_quantity = value;
			_dirty = true;
		}
	}

	public bool purchased
	{
		get{ return _purchased; }
		set
		{
			_purchased = value;
			var val = _purchased ? 1 : 0;
			PlayerPrefs.SetInt( string.Format( "{0}_Purchased", purchasedItemkey ), val );
		}
	}

	public bool selected
	{
		get{ return _selected; }
		set
		{
			_selected = value;
			var val = _selected ? 1 : 0;
			PlayerPrefs.SetInt( string.Format( "{0}_Selected", purchasedItemkey ), val );
		}
	}

	public int id
	{
		get{ return _id; }
		set{
			_id = value;
			PlayerPrefs.SetInt( string.Format( "{0}_Id", purchasedItemkey ), _id );
		}
	}

	public void SaveQuantity()
	{
		// Writes the pending quantity under the key that the constructor reads back.
		PlayerPrefs.SetFloat( string.Format( "{0}_Quantity", purchasedItemkey ), _quantity );
		_dirty = false;
	}
}
}
