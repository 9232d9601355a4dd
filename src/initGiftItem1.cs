/*
 * Drives one gift-shop cell: Set fills its price label and up to three reward icons from a gift
 * config, Start prepares the ad state and wires the button, and a click runs Buy. Buy charges
 * through pay and then grants each reward with BuyOne; store and ad prices are handed off to other
 * code instead. The static getItems lets IapManger grant a gift once a store purchase completes.
 * Grants are saved through mc.setPrefs, using the current Base totals.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class initGiftItem1 : MonoBehaviour
{
    private float _money;
    /// <summary>
    /// Shared by every cell and shown as ADSLimitCount/ADSLimitCountMax, for example 0/1, on ad
    /// gifts of type 2.
    /// </summary>
    public static int ADSLimitCount = 0;
    public static int ADSLimitCountMax = 1;
    public Sprite _spirit;
    public Sprite _Crown;
    public Sprite _Coin;
    public Sprite _AD;

    public GameObject _NoAds;
    public GameObject _spiritInifite;
    public GameObject _reviveInifite;
    public GameObject Coin;
    public GameObject Crown;
    public GameObject Revive;
    public GameObject Skin;
    public GameObject Spirit;
    public GameObject Mask;
    public GameObject ADICON;
    public GameObject LimitCount;
    public List<Sprite> skinSprites;

    GiftItemConfigInstanceCSV _config;

    public GiftItemConfigInstanceCSV itemConfig
    {
        get
        {
            return _config;
        }
    }

    /// <summary>
    /// Must be called before Start runs, normally in the same frame the cell is created, because
    /// Start dereferences _config.
    /// </summary>
    public void Set(GiftItemConfigInstanceCSV config)
    {
        setMoney(config);

        // //设置icon
        setIcons(config);

        _config = config;
    }


    void Start()
    {

        //给购买按钮绑定事件，buy
        Button btn = this.gameObject.GetComponent<Button>();

        // Ad-priced gifts show no money label. Type 2 also shows the shared view counter. For
        // types 1 and 2 the ad icon appears only when a rewarded video is ready; otherwise the
        // limitText object shows and a video is requested, unless one is already loading.
        if(_config.money.seead>0)
        {
            
            transform.Find("money").gameObject.SetActive(false);
            transform.Find("moneyIcon").gameObject.SetActive(false);

            if (this._config.nType == 2)
            {
                //限制观看次数
                LimitCount.GetComponent<Text>().text = initGiftItem1.ADSLimitCount + "/" + initGiftItem1.ADSLimitCountMax;
                LimitCount.SetActive(true);

                if (CMPAdmobManager.Instance.IsRewardedVideoReady())
                {
                    transform.Find("limitText").gameObject.SetActive(false);
                    ADICON.SetActive(true);
                }
                else
                {
                    ADICON.SetActive(false);
                    transform.Find("limitText").gameObject.SetActive(true);
                    if (!CMPAdmobManager.Instance.IsRewardBasedVideoAdLoading)
                    {
                        SingletonManager<UI>.Instance.tryRequestRewardedVideoAd();
                    }
                }
            }
            else if (this._config.nType == 1)
            {
                if (CMPAdmobManager.Instance.IsRewardedVideoReady())
                {
                    transform.Find("limitText").gameObject.SetActive(false);
                    ADICON.SetActive(true);
                }
                else
                {
                    ADICON.SetActive(false);
                    transform.Find("limitText").gameObject.SetActive(true);
                    if (!CMPAdmobManager.Instance.IsRewardBasedVideoAdLoading)
                    {
                        SingletonManager<UI>.Instance.tryRequestRewardedVideoAd();
                    }
                }
            }
        }

        btn.onClick.AddListener(
            () =>
            {
                Buy();
            }
        );
    }

    /// <summary>
    /// Returns true only when the gift was paid here in coin, crown and spirit, so Buy may grant it
    /// now. Store and ad prices return false: the store path grants the items later through
    /// IapManger, and the ad path only reports the ad and opens a box through UI, doing nothing
    /// when no video is ready. Prices are checked in the order usemoney, seead, then all three
    /// currencies together.
    /// </summary>
    bool pay(GiftShopMoney money)
    {

        if (money.usemoney > 0)
        {
            if (_config.strStoreType.Length > 0)
            {
                IapManger.instance.BuyProductID(_config.strStoreType);
            }

            return false;
        }
        if (money.seead > 0)
        {
            if (CMPAdmobManager.Instance.IsRewardedVideoReady())
            {
                string rewardKind = this._config.nType == 1 ? "SPIRIT" : (this._config.nType == 2 ? "COIN" : "OTHER");
                CMPAdmobManager.Instance.ReportAdmobAdData("GAME", 5, 101, 0, true, 0, false, rewardKind);
                SingletonManager<UI>.Instance.OpenNOADBox(this._config.nType, _config);
            }
            return false;
        }

        // All three balances must cover their prices before any of them is deducted. Example: with
        // usecoin 100, coins 150 and the other prices at 0, coins become 50 and crown and spirit
        // are saved unchanged.
        if (Base.currentCoin >= money.usecoin && Base.currentCrown >= money.usecrown && Base.currentSpirit >= money.usespirit)
        {
            SingletonManager<mc>.Instance.setPrefs("coin", Base.currentCoin - money.usecoin);
            SingletonManager<mc>.Instance.setPrefs("crown", Base.currentCrown - money.usecrown);
            SingletonManager<mc>.Instance.setPrefs("spirit", Base.currentSpirit - money.usespirit);
            return true;
        }

        return false;
    }

    public  void Buy()
    {

        // Nothing is granted when pay returns false, so for store and ad gifts a click only starts
        // the payment.
        if (pay(_config.money))
        {
            Dictionary<GiftItemType, int>.Enumerator enumerator = _config.item._typecounts.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BuyOne(enumerator.Current.Key, enumerator.Current.Value,false);
            }
        }
    }

    /// <summary>
    /// Shows only the first nonzero price in the order usemoney, usespirit, usecrown, usecoin,
    /// seead, although pay checks and deducts all three currencies together. A store price gets a $
    /// Text on moneyIcon; the others get an icon Image there. With every price at 0, the label
    /// keeps its prefab text.
    /// </summary>
    void setMoney(GiftItemConfigInstanceCSV config)
    {
        Text text = this.gameObject.transform.Find("money").gameObject.GetComponent<Text>();

        if (config.money.usemoney != 0)
        {
            text.text = "" + config.money.usemoney;
            Text money_icon = this.gameObject.transform.Find("moneyIcon").gameObject.AddComponent<Text>();
            money_icon.text = "$";
            money_icon.fontSize = text.fontSize;
            money_icon.color = text.color;
            money_icon.font = text.font;
            money_icon.alignment = TextAnchor.MiddleRight;
            
        }
        else
        if (config.money.usespirit != 0)
        {
            text.text = "" + config.money.usespirit;
            Image icon = this.gameObject.transform.Find("moneyIcon").gameObject.AddComponent<Image>();
            icon.sprite = _spirit;
        }
        else
            if (config.money.usecrown != 0)
        {
            text.text = "" + config.money.usecrown;
            Image icon = this.gameObject.transform.Find("moneyIcon").gameObject.AddComponent<Image>();
            icon.sprite = _Crown;
        }
        else if (config.money.usecoin != 0)
        {
            text.text = "" + config.money.usecoin;
            Image icon = this.gameObject.transform.Find("moneyIcon").gameObject.AddComponent<Image>();
            icon.sprite = _Coin;
        }
        else if (config.money.seead != 0)
        {
            text.text = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("FORFREE");
            Image icon = this.gameObject.transform.Find("moneyIcon").gameObject.AddComponent<Image>();
            icon.sprite = _AD;
        }
    }

    /// <summary>
    /// Static so that IapManger can grant a store gift without a cell; it runs BuyOne for each
    /// entry in the map.
    /// </summary>
    public static void getItems(Dictionary<GiftItemType, int> config,  bool withLimit=false)
    {
        Dictionary<GiftItemType, int>.Enumerator enumerator = config.GetEnumerator();
        while (enumerator.MoveNext())
        {
            BuyOne( enumerator.Current.Key, enumerator.Current.Value, withLimit);
        }
    }

    /// <summary>
    /// Coin, Crown and Revive add value to the Base total; the two infinite types and no-ads save a
    /// flag of 1 whatever the value; Skin unlocks skin value - 1. The sound plays once per entry,
    /// so a gift with three rewards plays it three times.
    /// </summary>
    static void BuyOne( GiftItemType type, int value,  bool withLimit)
    {
        switch (type)
        {
            case GiftItemType.Coin:
                SingletonManager<mc>.Instance.setPrefs("coin", Base.currentCoin + value);
                break;
            case GiftItemType.Crown:
                SingletonManager<mc>.Instance.setPrefs("crown", Base.currentCrown + value);
                break;
            case GiftItemType.InfiniteRevive:
                SingletonManager<mc>.Instance.setPrefs("inifiteRevive", 1);
                break;
            case GiftItemType.InfiniteSpirit:
                SingletonManager<mc>.Instance.setPrefs("inifiteSpirite", 1);
                break;
            case GiftItemType.Removead:
                SingletonManager<mc>.Instance.setPrefs("NoAds", 1);
                break;
            case GiftItemType.Revive:
                SingletonManager<mc>.Instance.setPrefs("revivemoney", Base.currentReverseMoney + value);
                break;
            case GiftItemType.Skin:
                SingletonManager<Base>.Instance.SetSkinData(value - 1, true);
                break;
            case GiftItemType.Spirit:
                #region 超出上限的处理
                // had is how far spirit already exceeds the maximum, or 0 if it does not. After
                // adding, spirit is capped at max + had. Example with max 5: spirit 3 plus 10
                // gives 13, capped to 5; spirit 8 plus 2 gives had 3 and a sum of 10, capped back
                // to 8, so a gift never raises spirit beyond an excess it already has.
                int had = Base.currentSpirit - Config.Instance.vardata.getInt(Config.SpiritMax);//已经高于上限的值

                if (had < 0)
                {
                    had = 0;

                }
                Base.currentSpirit += value;

                if (Base.currentSpirit > Config.Instance.vardata.getInt(Config.SpiritMax) + had)
                {
                    Base.currentSpirit = Config.Instance.vardata.getInt(Config.SpiritMax) + had;
                } 
                #endregion
                SingletonManager<mc>.Instance.setPrefs("spirit", Base.currentSpirit);
                break;
        }
        SingletonManager<mc>.Instance.diamond.Play();
    }

  


    /// <summary>
    /// Places up to three reward icons under pics/1 to pics/3 in the dictionary's enumeration
    /// order, and shows the + separators only between icons actually placed. With exactly one
    /// reward it also shows the amount, x1 for a skin, and keeps the amount hidden for no-ads; with
    /// no rewards nothing is shown.
    /// </summary>
    void setIcons(GiftItemConfigInstanceCSV config)
    {
        GameObject second = this.transform.Find("pics").Find("+").gameObject;
        GameObject third = this.transform.Find("pics").Find("+2").gameObject;
        GameObject count = this.transform.Find("count").gameObject;
        count.SetActive(false);
        second.SetActive(false);
        third.SetActive(false);
        Dictionary<GiftItemType, int>.Enumerator enumerator = config.item._typecounts.GetEnumerator();
        int i = 0;
        while (enumerator.MoveNext())
        {
            if (i > 2)
                break;
            setIcon(i, enumerator.Current.Key, enumerator.Current.Value);
            i++;
        }
        if (i > 1)
        {
            second.SetActive(true);
        }
        if (i > 2)
        {
            third.SetActive(true);
        }
        if (i == 1)
        {
            // A fresh enumerator is needed because the loop's enumerator has already moved past
            // the single entry.
            enumerator = config.item._typecounts.GetEnumerator();
            enumerator.MoveNext();
            count.GetComponent<Text>().text = "x" + ( enumerator.Current.Key==GiftItemType.Skin ?1:enumerator.Current.Value);
            if (enumerator.Current.Key != GiftItemType.Removead)
            {
                count.SetActive(true);
            }
        }
            
    }

    void setIcon(int i, GiftItemType type, int value)
    {

        // Child names are 1-based, so slot 0 goes under pics/1.
        i++;
        Transform pic =  this.transform.Find("pics").Find("" + i).transform;
        switch (type)
        {
            case GiftItemType.Coin:
                {
                    Instantiate(Coin, pic);
                    break;
                }
            case GiftItemType.Crown:
                {
                    Instantiate(Crown, pic);
                    break;
                }
            case GiftItemType.InfiniteRevive:
                {
                    Instantiate(_reviveInifite, pic);
                    break;
                }
            case GiftItemType.InfiniteSpirit:
                {
                    Instantiate(_spiritInifite, pic); 
                    break;
                }
            case GiftItemType.Removead:
                {
                    Instantiate(_NoAds, pic);

                        break;
                }
            case GiftItemType.Revive:
                {
                    Instantiate(Revive, pic); 
                    break;
                }
            case GiftItemType.Skin:
                {
                    // Skin values are offset by 2 from the sprite list, while BuyOne unlocks value
                    // - 1: value 3 shows skinSprites[1] and unlocks skin 2. An out-of-range value
                    // places no icon.
                    value -= 2;
                    if (value >= 0 && value < skinSprites.Count)
                    {
                        GameObject obj = Instantiate(Skin, pic);
                        obj.GetComponent<Image>().sprite = skinSprites[value];
                    }
                    break;
                }
            case GiftItemType.Spirit:
                {
                    Instantiate(Spirit, pic);
                    break;
                }
            default:
                break;
        }

    }
}
