/*
 * Builds a purchase configuration for one buy type from lists set on the component. Each handled
 * case shares the text list, takes its own count list and uses the sprite at the index equal to
 * the enum value, with len copied from the count array's length.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyConfig:MonoBehaviour
{
    public List<int> TCounts_0;
    public List<int> TCounts_1;
    public List<int> TCounts_2;
    public List<string> TTexts;
    public List<Sprite> TSprites;

    /// <summary>
    /// Any type outside the three handled ones returns a config whose fields keep their defaults.
    /// TSprites needs an entry at each handled enum value, or the index lookup throws.
    /// </summary>
    public BuyConfigInstance GetConfig(initBuyCellItem.BuyType type) {
        var config = new BuyConfigInstance();
        switch (type) {
            case initBuyCellItem.BuyType.Tili:
                config.texts = TTexts.ToArray();
                config.counts = TCounts_0.ToArray();
                config.sprite = TSprites[(int)type];
                config.len = config.counts.Length;
                break;
            case initBuyCellItem.BuyType.Coin:
                config.texts = TTexts.ToArray();
                config.counts = TCounts_1.ToArray();
                config.sprite = TSprites[(int)type];
                config.len = config.counts.Length;
                break;
            case initBuyCellItem.BuyType.Revive:
                config.texts = TTexts.ToArray();
                config.counts = TCounts_2.ToArray();
                config.sprite = TSprites[(int)type];
                config.len = config.counts.Length;
                break;
        }
        return config;
    }
}
