using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the skin box; SkinSetting fills it and gets its taps.
/// </summary>
public class CSCell : MonoBehaviour
{
    public GameObject choose;
    public GameObject selected;
    public GameObject icon;
    public GameObject iname;
    public GameObject desc;
    public int id;
    public bool open;
    public bool active;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            FindObjectOfType<SkinSetting>().onClickCell(this);
        });
    }
}
