/*
 * Displays stored currency once at start, grouped by culture, e.g. 150000 as 150,000.
 */
using UnityEngine;
using DallaVo;

public class MenuSceneController : MonoBehaviour
{
    public SpriteText currencyText;

    // Use this for initialization
    void Start()
    {
        currencyText.Text = CurrencyManager.GetCurrency().ToString("N0");
    }
}
