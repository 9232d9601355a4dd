/*
 * Shows the saved skin when the scene starts. It reuses the persistent NowSkinIndex object or
 * creates it from the "currentSkin" PlayerPrefs value, which is 0 if unset, then activates that
 * entry of Skins and triggers its effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinsListInfo : MonoBehaviour
{
    public List<GameObject> Skins;      // Start is called before the first frame update
    void Start()
    {
        GameObject nowSkinIndex = GameObject.Find("NowSkinIndex");
        if (nowSkinIndex == null)
        {
            nowSkinIndex = new GameObject();
            nowSkinIndex.name = "NowSkinIndex";
            nowSkinIndex.AddComponent<NowSkinIndex>().NowIndex = PlayerPrefs.GetInt("currentSkin");
            DontDestroyOnLoad(nowSkinIndex);
        }
        NowSkinIndex skinIndexScript = nowSkinIndex.GetComponent<NowSkinIndex>();
        // Skins[0] is hidden only when another index is saved, and Skins must contain that index.
        if (skinIndexScript.NowIndex != 0)
        {
            Skins[0].SetActive(false);
            Skins[skinIndexScript.NowIndex].SetActive(true);
            Skins[skinIndexScript.NowIndex].GetComponent<ActiveSkinEffect>().ActiveSkin();
        }
        else
        {
            Skins[0].GetComponent<ActiveSkinEffect>().ActiveSkin();
            Skins[0].SetActive(true);
        }
    }
}
