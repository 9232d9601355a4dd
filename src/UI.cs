using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's screens and boxes.
/// </summary>
public class UI : MonoBehaviour
{
    public GameObject _VIP_Button;
    public GameObject mainScence;
    public GameObject gameScence;
    public GameObject shopTitle;
    public addGiftItem _giftShop;
    //消息框：子物体text、title、ok
    public GameObject _MessageBox;
    public GameObject _SkinBox;
    //商店弹窗后面的一层
    public GameObject _SecondBox;

    public void MessageBox(string text, string title, System.Action onOk)
    {
        _MessageBox.transform.Find("text").GetComponent<Text>().text = text;
        _MessageBox.transform.Find("title").GetComponent<Text>().text = title;
        Button ok = _MessageBox.transform.Find("ok").GetComponent<Button>();
        ok.onClick.RemoveAllListeners();
        ok.onClick.AddListener(() =>
        {
            _MessageBox.SetActive(false);
            if (onOk != null)
            {
                onOk();
            }
        });
        _MessageBox.SetActive(true);
    }

    public void OpenSkinBox()
    {
        _SkinBox.SetActive(true);
    }

    public void OpenSecondBox()
    {
        _SecondBox.SetActive(true);
    }

    public void CloseSecondBox()
    {
        _SecondBox.SetActive(false);
        _giftShop.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the round once the camera intro has ended; it costs one stamina point.
    /// </summary>
    public void GamePlay()
    {
        mc.stat = mc.userstat.PLAYING;
        SingletonManager<mc>.Instance.isActive = true;
        SingletonManager<mc>.Instance.setPrefs("spirit", Base.currentSpirit - 1);
        mainScence.SetActive(false);
        gameScence.SetActive(true);
    }

    public void Revive()
    {
        mc.stat = mc.userstat.PLAYING;
        gameScence.SetActive(true);
    }

    public void tryRequestRewardedVideoAd()
    {
        CMPAdmobManager.Instance.RequestRewardedVideoAd();
    }

    /// <summary>
    /// Shows the loaded rewarded video; when it rewards, the gift is granted, and for type 2 the view
    /// counts against the shop's limit.
    /// </summary>
    public void OpenNOADBox(int type, GiftItemConfigInstanceCSV config)
    {
        CMPAdmobManager.Instance.ShowRewardedVideoAd(() =>
        {
            initGiftItem1.getItems(config.item._typecounts, true);
            if (type == 2)
            {
                initGiftItem1.ADSLimitCount++;
            }
        });
    }
}
