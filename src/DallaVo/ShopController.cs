using UnityEngine;
using System.Collections;


namespace DallaVo
{
/// <summary>
/// Most shop controllers should inherit from this class.  The store shouldn't need to directly reference this class.
/// </summary>
/// <remarks>
/// You'll need to know all the products that the store can sell ahead of time.
/// <p>
/// The most simple case could be this:
/// <code>
///var value = ShopController.Instance.purchasedItem( "forCar" ).quantity;
///Debug.Log( "car fuel is: " + value );
///var item = ShopController.Instance.purchasedItem( "forCar" );
///item.quantity = 99.0f;
///item.purchased = true;
///item.selected = false;
///item.id = 23;
///</code>
/// Those product/purchase id's are to be determined by you, but they must be unique, and you will have to
/// keep a list of which ids belong to which products.
/// </remarks>
public sealed class ShopController : SingletonBase<ShopController>
{

	/// <summary>
	/// False on a new instance.  Set to true when the shop controller has created its item table.
	/// </summary>
	private bool populated = false;
	
	/// <summary>
	/// A hashtable to store references to the store items.
	/// </summary>
	private Hashtable items;

	// inspector settings
	/// <summary>
	/// Indicates if the item table should be created automatically on construction.
	/// </summary>
	public bool loadItemsOnStartUp = true;
	/// <summary>
	/// The initial capacity of the item table.
	/// </summary>
	public int numberOfItems = 10;

	// This constructor is private, so it's not possible to create an instance of this class outside of the class
	private ShopController()
	{
		if( loadItemsOnStartUp )
			populate();
	}

	/// <summary>
	/// Creates the item table.
	/// </summary>
	private void populate()
	{
		if( populated )
			return;
		populated = true;

		items = null;
		if( items == null )
			items = new Hashtable( numberOfItems );
	}

	/// <summary>
	/// Returns the stored item for a key, creating it on first use.
	/// </summary>
	/// <returns>
	/// The item that has been purchased.
	/// </returns>
	/// <param name='value'>
	/// A key that identifies the item.
	/// </param>
	public PurchasedItem purchasedItem( string value )
	{
		if( !loadItemsOnStartUp )
			populate();
			
		PurchasedItem purchasedItem = null;
		if( !items.ContainsKey( value ) )
		{
			purchasedItem = new PurchasedItem( value );
			items.Add( value, purchasedItem );
		}
		else
			purchasedItem = (PurchasedItem)items[value];
			
		return purchasedItem;
	}
}
}
