/*
 * Fills the gift shop panel and shows it in place of the game scene. Add sets the localized title
 * and opens the second box. It loads GiftShopConfig if its gift list is still null, clears the old
 * rows, and instantiates config._T1_Item for each gift that passes the filter. Each copy is filled
 * through initGiftItem1.Set. Close reactivates the scene that matches mc.stat, then closes the
 * second box.
 */
using LitJson;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using static addGiftItem;

public class addGiftItem : MonoBehaviour
{
    bool isChange;
    GameObject copyLast;
    public int shopType;
    public void Add( int type = -1 )
    {
        shopType = type;
        SingletonManager<UI>.Instance.shopTitle.GetComponent<Text>().text = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("SHOP");
        SingletonManager<UI>.Instance.OpenSecondBox();
        GiftShopConfig config = GiftShopConfig.instance;
        if(config._Gifts == null )
        {
            config.LoadConfig();
        }

        //移除所有的物品
        GameObject tRoot = transform.Find("background").Find("layout").gameObject;
        // Unity's Destroy is deferred to the end of the frame, so childCount stays unchanged and
        // every index remains valid throughout this loop.
        for( int i = 0; i < tRoot.transform.childCount; ++i )
        {
            Destroy(tRoot.transform.GetChild(i).gameObject);
        }
        int nCount = config._Gifts.Count;
        for( int i = 0;i < nCount; ++i )
        {
            GiftItemConfigInstanceCSV cell = config._Gifts[ i ];
            // With the default -1, only gifts whose money.seead is 0 are shown. Otherwise the
            // filter uses only nType, so Add(2) lists every gift with nType 2.
            if( type == -1 )
            {
                if( cell.money.seead == 0 )
                {
                    GameObject ori = config._T1_Item;
                    copyLast = Instantiate(ori, tRoot.transform);
                    initGiftItem1 item = copyLast.GetComponent<initGiftItem1>();
                    item.Set(cell);
                }
            }
            else
            {
                if( cell.nType == type )
                {
                    GameObject ori = config._T1_Item;
                    copyLast = Instantiate(ori, tRoot.transform);
                    initGiftItem1 item = copyLast.GetComponent<initGiftItem1>();
                    item.Set(cell);
                }
            }


        }

        isChange = true;
        SingletonManager<UI>.Instance.gameScence.SetActive(false);
        gameObject.SetActive(true);
    }
    public void Close()
    {
        // If mc.stat is none of DEAD, PLAYING or START, no scene is reactivated here.
        if (mc.stat == mc.userstat.DEAD || mc.stat == mc.userstat.PLAYING)
        {
            SingletonManager<UI>.Instance.gameScence.SetActive(true);
        }
        if (mc.stat == mc.userstat.START)
        {
            SingletonManager<UI>.Instance.mainScence.SetActive(true);
        }
        SingletonManager<UI>.Instance.CloseSecondBox();
    }
    public enum GiftItemType
    {
        Type1,
        Type2,
    }
}
