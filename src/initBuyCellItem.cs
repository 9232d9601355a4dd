/*
 * Sets up one shop cell of kind Tili, Coin or Revive. A click on its button adds the cell's count
 * to the matching saved amount and closes the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class initBuyCellItem : MonoBehaviour
{
    private int _Count;
    private BuyType _bt;
    public enum BuyType
    {
        Tili, Coin, Revive
    }

    public GameObject shop;
    /// <summary>
    /// Call this once per cell: each call adds another click listener, so a second call would make
    /// one click run buy twice. The listener goes on the Button of the child named text.
    /// </summary>
    public void setValue(BuyType bT, int buyCount, string buyText,Sprite sprite)
    {
        _Count = buyCount;

        Text text = this.gameObject.transform.Find("text").gameObject.GetComponent<Text>();
        text.text = buyText;
        Text count = this.gameObject.transform.Find("count").gameObject.GetComponent<Text>();
        count.text = "X" + buyCount.ToString();

        Image icon = this.gameObject.transform.Find("icon").gameObject.GetComponent<Image>();
        icon.sprite = sprite;
        this._bt = bT;
        
            
        Button btn = this.gameObject.transform.Find("text").gameObject.GetComponent<Button>();
        btn.onClick.AddListener(
           () =>
    {
        buy();
    }
        );

    }

    public void buy()
    {
        // Each case saves the current Base total plus _Count; the sound after the switch plays for
        // every type.
        switch (_bt)
        {
            case BuyType.Tili:
                    SingletonManager<mc>.Instance.setPrefs("spirit", Base.currentSpirit + _Count);
                    closeShop();
                break;
            case BuyType.Revive:
                SingletonManager<mc>.Instance.setPrefs("revivemoney", Base.currentReverseMoney + _Count);
                    closeShop();
                break;
            case BuyType.Coin:
                SingletonManager<mc>.Instance.setPrefs("coin", Base.currentCoin + _Count);
                    closeShop();
                break;
        }
        SingletonManager<mc>.Instance.diamond.Play();

    }

    /// <summary>
    /// Does nothing when no shop is assigned or when the shop has no TiliAddChild component.
    /// </summary>
    public void closeShop()
    {
        if (shop)
        {
            TiliAddChild tac = shop.GetComponent<TiliAddChild>();
            if (tac)
            {
                tac.Close();
            }
        }
    }
}
