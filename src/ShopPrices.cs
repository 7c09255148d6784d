/*
 * Holds the shop prices in credits as static fields and maps a vehicle index from 0 to 8, or a
 * building index from 0 to 3, to its price. UIScript_ShopItem looks up prices with the same index
 * it uses for TrafficShopItemHandler.
 */
using UnityEngine;
using DallaVo;

public class ShopPrices : MonoBehaviour 
{
	/// <summary>
	/// These fields are static but not readonly, so a change at run time is what the lookups below
	/// return.
	/// </summary>
	public static int Vehicle0 = 2500;
	public static int Vehicle1 = 5000;
	public static int Vehicle2 = 4000;
	public static int Vehicle3 = 3000;
	public static int Vehicle4 = 8000;
	public static int Vehicle5 = 6000;
	public static int Vehicle6 = 10000;
	public static int Vehicle7 = 15000;
	public static int Vehicle8 = 250000;
	
	public static int City0 = 100000;
	public static int City1 = 20000;
	public static int City2 = 50000;
	public static int City3 = 250000;

	public static int UnlockAll = 750000; // Unlock All
	
	/// <summary>
	/// Each index maps to its own field; any index outside 0 to 8 returns 0.
	/// </summary>
	public static int GetVehiclePrice(int index) 
	{
		if (index == 0)
			return Vehicle0;
		if (index == 1)
			return Vehicle1;
		if (index == 2)
			return Vehicle2;
		if (index == 3)
			return Vehicle3;	
		if (index == 4)
			return Vehicle4;
		if (index == 5)
			return Vehicle5;
		if (index == 6)
			return Vehicle6;
		if (index == 7)
			return Vehicle7;
		if (index == 8)
			return Vehicle8;			
		return 0;
	}
	
	/// <summary>
	/// Building index 0 to 3 maps to City0 to City3; any other index returns 0.
	/// </summary>
	public static int GetBuildingPrice(int index) 
	{
		if (index == 0)
			return City0;
		if (index == 1)
			return City1;
		if (index == 2)
			return City2;
		if (index == 3)
			return City3;
			
		return 0;
	}
}
