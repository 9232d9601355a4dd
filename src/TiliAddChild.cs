/*
 * Fills and shows a purchase panel for one resource type. ShowType reads that type's BuyConfig
 * entry, rebuilds the cells under the panel's second child, sets the title and hides the game
 * scene, and Close reverses this. The cells are positioned only after they are created, so Update
 * waits for the last one to be placed and then sizes the scrolling content to fit.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiliAddChild : MonoBehaviour
{
    public GameObject ItemCell;

    /// <summary>
    /// Indexed by the type passed to ShowType.
    /// </summary>
    private static string[] Titles = new string[] { "体力", "金币", "复活币" };

    private GameObject copyLast;

    private bool isChange;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// 0体力，1金币，2复活币
    /// </summary>
    /// <param name="type"></param>
    public void ShowType(int type) {
        BuyConfig config = gameObject.GetComponent<BuyConfig>();
        // The int is cast to BuyType, so type must also fit Titles' index range 0..2.
        BuyConfigInstance tempConfig = config.GetConfig( (initBuyCellItem.BuyType) type);
        InitAddInfo(tempConfig.counts, tempConfig.texts, tempConfig.sprite, tempConfig.len, (initBuyCellItem.BuyType)type);
        GameObject title = gameObject.transform.Find("title").gameObject;
        title.GetComponent<Text>().text = Titles[type];

        SingletonManager<UI>.Instance.OpenSecondBox();
        SingletonManager<UI>.Instance.gameScence.SetActive(false);

        gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭加成页
    /// </summary>
    public void Close() {
        // The game scene is shown again only while the player is playing or dead, and stays hidden
        // in every other state.
        if (mc.stat == mc.userstat.DEAD || mc.stat == mc.userstat.PLAYING)
        {
            SingletonManager<UI>.Instance.gameScence.SetActive(true);
        }
        gameObject.SetActive(false);
        SingletonManager<UI>.Instance.CloseSecondBox();
    }

    private void InitAddInfo(int[] counts, string[] texts, Sprite sprite, int len, initBuyCellItem.BuyType type) {
        //文案$XXX$，生成cell
        GameObject parent = gameObject.transform.GetChild(1).GetChild(0).gameObject;
        //清除所有孩子
        for (int i = 0; i < parent.transform.childCount; i++)
            Destroy(parent.transform.GetChild(i).gameObject);
        // Exactly three cells are made, so counts and texts need at least three entries.
        for (int i = 0; i < 3; i++)
        {
            copyLast = Instantiate(ItemCell, parent.transform);
            initBuyCellItem cell = copyLast.GetComponent<initBuyCellItem>();
            cell.setValue(type, counts[i], texts[i], sprite);
        }
        isChange = true;
    }

    private void Update()
    {
        if (isChange)
        {
            GameObject parent = gameObject.transform.GetChild(1).GetChild(0).gameObject;
            RectTransform parentRect = parent.GetComponent<RectTransform>();
            RectTransform cell = copyLast.GetComponent<RectTransform>();
            // An anchored y of 0 means the last cell has not been placed yet, so the check repeats
            // each frame until it moves.
            if (cell.anchoredPosition3D.y != 0)
            {
                // The height runs from the top down to the bottom of the last cell, with 800 as a
                // floor: y -650 and height 200 give 850, while y -400 gives 600, which is raised
                // to 800.
                float parentHeight = -cell.anchoredPosition3D.y + cell.rect.height;
                float newheight = parentHeight > 800 ? parentHeight : 800;
                parentRect.sizeDelta = new Vector2(parentRect.sizeDelta.x, newheight);
                parentRect.anchoredPosition3D = new Vector3(0 , -parentRect.sizeDelta.y, 0);
                isChange = false;
            }
        }
    }
}
