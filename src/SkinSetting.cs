/*
 * Builds the skin picker list and applies the chosen skin. Each row of Config.Instance.skindata,
 * counted from 1, gives a skin id and its unlock rules. Base.strSkin holds one '0' or '1'
 * character per skin id to mark which skins are unlocked. CheckSkin unlocks skins whose level
 * requirement is met and then rebuilds the cells through UpdateCells, and onClickCell sends a
 * click on an open, unlocked cell to SetSkin. SetSkin swaps the visible object in the SkinsList
 * scene object and records the index in NowSkinIndex, a persistent object found by name that
 * SkinsListInfo also uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinSetting : MonoBehaviour
{
    public GameObject itemList;
    public GameObject itemCell;
    /// <summary>
    /// Indexed by data row: icons[i] is shown for open row i and icons[0] for rows that are not
    /// open, so the list needs one more entry than the row count.
    /// </summary>
    public List<Sprite> icons;
    // Start is called before the first frame update
    void Start()
    {
        UpdateCells();
    }

    /// <summary>
    /// Unlocks each skin that is still '0' and whose required level is at or below
    /// Base.currentLevel, so a row with level 0 unlocks on the first call. Each unlock shows its
    /// own message, whose confirm callback opens the skin box.
    /// </summary>
    public void CheckSkin() {
        for (int i = 1; i <= Config.Instance.skindata.length; i++) {
            int skinId = Config.Instance.skindata.getInt(i, "skinid");
            int openType = Config.Instance.skindata.getInt(i, "open");
            int level = Config.Instance.skindata.getInt(i, "level");
            int dig = Config.Instance.skindata.getInt(i, "dig");
            int days = Config.Instance.skindata.getInt(i, "days");

            //等级达到，皮肤暂未开启
            if (Base.currentLevel >= level && Base.strSkin[skinId] == '0')
            {
                // Strings are immutable, so the flag is flipped in a char array and written back;
                // skinId must be a valid index into Base.strSkin.
                char[] skinIArr = Base.strSkin.ToCharArray();
                skinIArr[skinId] = '1';
                Base.strSkin = new string(skinIArr);//开启皮肤
                SingletonManager<UI>.Instance.MessageBox(UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("GETSKIN"),
                    string.Empty, () =>
                    {
                        SingletonManager<UI>.Instance.OpenSkinBox();
                    });
            }

        }
        // Rebuilds the list so newly unlocked skins show as usable.
        UpdateCells();
    }

    //设置皮肤
    public void SetSkin(int id)
    {
        // Switches the displayed skin to entry id of SkinsListInfo.Skins; ids outside 0..Count-1
        // are ignored. A NowSkinIndex created here starts at 0, so the first switch hides
        // Skins[0].
        GameObject skinList = GameObject.Find("SkinsList");
        GameObject nowSkinIndex = GameObject.Find("NowSkinIndex");
        if (nowSkinIndex == null)
        {
            nowSkinIndex = new GameObject();
            nowSkinIndex.name = "NowSkinIndex";
            nowSkinIndex.AddComponent<NowSkinIndex>().NowIndex = 0;
            DontDestroyOnLoad(nowSkinIndex);
        }
        NowSkinIndex skinIndexScript = nowSkinIndex.GetComponent<NowSkinIndex>();
        SkinsListInfo skinListInfo = skinList.GetComponent<SkinsListInfo>();
        if (id >=0 && id < skinListInfo.Skins.Count)
        {
            // Hides the skin recorded as shown before showing the new one; picking the current id
            // hides it, shows it again and replays its effect.
            skinListInfo.Skins[skinIndexScript.NowIndex].SetActive(false);
            skinListInfo.Skins[id].SetActive(true);
            skinListInfo.Skins[id].GetComponent<ActiveSkinEffect>().ActiveSkin();
            skinIndexScript.NowIndex = id;
            // Both the runtime value and the "currentSkin" PlayerPrefs entry are updated, and
            // SkinsListInfo reads that entry at the next scene start.
            Base.currentSkin = id;
            PlayerPrefs.SetInt("currentSkin", Base.currentSkin);
        }
    }
    //点击单元格
    public void onClickCell(CSCell thiscell)
    {
        // Rows that are not open show a not-open message. Open rows that are not yet unlocked show
        // the cell's description, which UpdateCells filled with the unlock condition.
        if (!thiscell.open)
        {
            SingletonManager<UI>.Instance.MessageBox(UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("NOTOPEN"),//"尚未解锁"
               string.Empty, null);
            return;
        }
        //如果皮肤未激活
        if (!thiscell.active)
        {
            SingletonManager<UI>.Instance.MessageBox(thiscell.desc.GetComponent<Text>().text,
               string.Empty, null);
            return;
        }
        SetSkin(thiscell.id);
        UpdateCells();
        SingletonManager<mc>.Instance.diamond.Play();
    }
    //根据皮肤数组判断图标的开闭
    public void UpdateCells()
    {
        //销毁边栏所有子物体
        while (itemList.transform.childCount > 0)
            DestroyImmediate(itemList.transform.GetChild(0).gameObject);
        // Makes one cell per data row in row order. The cash column is read as a string and must
        // parse as a float, or float.Parse throws.
        for (int i = 1; i <= Config.Instance.skindata.length; i++)
        {
            int skinId = Config.Instance.skindata.getInt(i, "skinid");
            int openType = Config.Instance.skindata.getInt(i, "open");
            int level = Config.Instance.skindata.getInt(i, "level");
            int dig = Config.Instance.skindata.getInt(i, "dig");
            int days = Config.Instance.skindata.getInt(i, "days");
            float cash = float.Parse(Config.Instance.skindata.getString(i, "cash"));
            string namekey = Config.Instance.skindata.getString(i, "name");
            string descKey = Config.Instance.skindata.getString(i, "desc");

            //克隆一个物体放到itemList下
            GameObject temp = Instantiate(itemCell, itemList.transform);
            //初始化单元格状态
            CSCell cell = temp.GetComponent<CSCell>();
            cell.choose.SetActive(false);
            cell.selected.SetActive(false);
            cell.id = skinId;
            cell.open = openType > 0;
            // The unlocked flag is the strSkin character at the skin id, not at the row number.
            cell.active = Base.strSkin[cell.id] == '1';
            cell.icon.GetComponent<Image>().sprite = cell.open ? icons[i] : icons[0];
            cell.iname.GetComponent<Text>().text = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString(namekey);
            cell.desc.GetComponent<Text>().text = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString(descKey);
            //如果皮肤不可用
            if (!cell.active)
            {
                // The checks run in the order level, dig, days, cash, and each one overwrites the
                // description, so the last positive one wins: a row with level 5 and cash 2 shows
                // the cash text with XXX replaced by 2.
                if (level > 0)
                {
                    string s = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("GETBYLEVEL");
                    s = s.Replace("XXX", level.ToString());
                    cell.desc.GetComponent<Text>().text = s;
                }
                if (dig > 0)
                {
                    string s = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("GETBYDEEPTH");
                    s = s.Replace("XXX", dig.ToString());
                    cell.desc.GetComponent<Text>().text = s;
                }
                if (days > 0) {
                    string s = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("GETBYDAYS");
                    s = s.Replace("XXX", days.ToString());
                    cell.desc.GetComponent<Text>().text = s;
                }
                if (cash > 0)
                {
                    string s = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("GETBYCASH");
                    s = s.Replace("XXX", cash.ToString());
                    cell.desc.GetComponent<Text>().text = s;
                }
            }
            else
                cell.desc.GetComponent<Text>().text = string.Empty;
            //如果已经开启列表，判断是否选中
            if (cell.open)
            {
                //如果是正使用的单元格
                if (Base.currentSkin == cell.id)
                {
                    // Only open rows can be marked as the skin currently worn.
                    cell.choose.SetActive(true);
                }
            }
            else
            {
                // Rows that are not open hide their real name and description, whether or not they
                // are unlocked.
                cell.iname.GetComponent<Text>().text = UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("NOTOPEN");
                cell.desc.GetComponent<Text>().text = string.Empty;
            }
              
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
