/*
 * Loads the gift shop's rows from a CSV text asset into a list of gift configs, each holding item
 * grants, price fields and an optional store product id. The scene object registers itself in
 * Awake, and the static instance property parses the list on first access, so the purchase manager
 * and the gift cells see it filled. GiftItem.loadItemData turns a row's reward columns into a
 * type-to-count map.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftShopConfig : MonoBehaviour {

    private static GiftShopConfig _instance = null;
    /// <summary>
    /// Returns null until Awake has run on the scene object; after that, the first access parses
    /// the CSV and later ones reuse the list.
    /// </summary>
    public static GiftShopConfig instance
    {
        get
        {
            if (_instance != null && _instance._Gifts == null)
            {
                _instance.LoadConfig();
            }
            return _instance;
        }
    }

    public GameObject _T1_Item;
    public List<GiftItemConfigInstanceCSV> _Gifts;
    public UnityEngine.TextAsset  text;
    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Rebuilds _Gifts from scratch on each call. Row 0 is the CSV header, so data starts at row 1;
    /// if the text does not load, _Gifts stays empty rather than null.
    /// </summary>
    public void LoadConfig()
    {
        _Gifts = new List<GiftItemConfigInstanceCSV>();
        CSV stock_csv = new CSV();
        if (stock_csv.loadDataPublic(text.bytes))
        {
            int count = stock_csv.getCount();

            for (int i = 1; i < count; i++)
            {

                GiftItemConfigInstanceCSV inst = new GiftItemConfigInstanceCSV();
                inst.item = new GiftItem();
                inst.item._typecounts = new Dictionary<GiftItemType, int>();
                inst.nID = stock_csv.getInt(i, "id");
                GiftItem.loadItemData(i, inst.item, stock_csv);
                inst.item._Times = stock_csv.getInt( i, "time");
                inst.dayLimit = stock_csv.getInt( i, "daycount"); 
                inst.nType = stock_csv.getInt(i, "type");// 1:体力 2:金币
                inst.money = new GiftShopMoney();
                inst.money.seead = stock_csv.getInt( i, "seead");
                inst.money.usemoney = stock_csv.getFloat(i, "usemoney");
                inst.money.usespirit = stock_csv.getInt( i, "usespirit");
                inst.money.usecoin = stock_csv.getInt( i, "usecoin");
                inst.money.usecrown = stock_csv.getInt(i, "usecrown");

                // A nonzero subtype makes IapManger register the product as non-consumable;
                // storetype is the store product id, and when it is empty the gift is not
                // registered with the store.
                inst.StoreType_subType = stock_csv.getInt(i, "storetype_subtype");
                inst.strStoreType = stock_csv.getString(i, "storetype");

                _Gifts.Add(inst);
            }
        }
        stock_csv = null;
     }
}

public class GiftItem
{
    public Dictionary<GiftItemType, int> _typecounts;
    public int _Times;

    /// <summary>
    /// Adds one entry per reward column whose value is nonzero, so absent or zero columns grant
    /// nothing. item._typecounts must be a fresh dictionary, because Add throws if the same type is
    /// already present.
    /// </summary>
    public static void loadItemData(int i, GiftItem item, CSV config)
    {
        int value = config.getInt(i, "noad");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.Removead, value);
        }
        value = config.getInt(i, "coin");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.Coin, value);
        }
        value = config.getInt( i, "crown");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.Crown, value);
        }
        value = config.getInt(i, "spirit");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.Spirit, value);
        }
        value = config.getInt( i, "revive");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.Revive, value);
        }
        value = config.getInt(i, "infiniteSpirit");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.InfiniteSpirit, value);
        }
        value = config.getInt(i, "infiniteRevive");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.InfiniteRevive, value);
        }
        value = config.getInt( i, "skin");
        if (value != 0)
        {
            item._typecounts.Add(GiftItemType.Skin, value);
        }


    }
}

public class GiftShopMoney
{
    public float usemoney;
    public int seead;
    public int usecoin;
    public int usecrown;
    public int usespirit;

    public GiftShopMoney()
    {
        seead = 0;
        usemoney = 0;
        usecoin = 0;
        usecrown = 0;
        usespirit = 0;
    }
}

public class GiftItemConfigInstanceCSV
{
    public int nID;
    public int nType = 0;
    public GiftItem item;
    public int dayLimit;
    public GiftShopMoney money;
    public string strStoreType;
    public int StoreType_subType = 0;
}


    [System.Serializable]
    public class GiftItemConfigInstance
    {
        public addGiftItem.GiftItemType type;
        public int money;
        public Sprite sprite;
        public string Text;
    }
