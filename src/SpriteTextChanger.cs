/*
 * Fills a text label with the price, including currency symbol, of either the insurance product or
 * the unlock-all product. Start tries once. While no price is available, Update retries every
 * frame and shows a placeholder in the meantime. The first non-null price is written and then left
 * unchanged.
 */
using UnityEngine;

public class SpriteTextChanger : MonoBehaviour 
{
	public enum Text_Type
	{
		Insurance_Price,
		Unlock_Price
	}
	
	public Text_Type textType;
	SpriteText actualFont;
	/// <summary>
	/// Set once a real price is shown, which stops the per-frame polling in Update.
	/// </summary>
	bool fontSet;
	
	void Start () 
	{
		actualFont = GetComponent<SpriteText>();
		
		switch(textType)
		{
		case Text_Type.Insurance_Price:
			// A null price leaves a placeholder ("TAP FOR INFO" for insurance, empty text for
			// unlock-all) and lets Update try again.
			if(PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierInsurance) != null){
				actualFont.Text = PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierInsurance);
				fontSet = true;
			}else{
				actualFont.Text = "TAP FOR INFO";
			}
			break;

		case Text_Type.Unlock_Price:
			if(PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierUnlockAll) != null){
				actualFont.Text = PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierUnlockAll);
				fontSet = true;
			}else{
				actualFont.Text = string.Empty;
			}
			break;
		}
	}
	
	void Update () 
	{
		if(!fontSet)
		{
			switch(textType)
			{
			case Text_Type.Insurance_Price:
				if(PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierInsurance) != null){
					actualFont.Text = PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierInsurance);
					fontSet = true;
				}else{
					actualFont.Text = "TAP FOR INFO";
				}
				break;
				
			case Text_Type.Unlock_Price:
				if(PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierUnlockAll) != null){
					actualFont.Text = PurchaseManager.Instance.PriceWithCurrencySymbol(PurchaseManager.Instance.productIdentifierUnlockAll);
					fontSet = true;
				}else{
					actualFont.Text = string.Empty;
				}
				break;
			}
		}
	}
}
