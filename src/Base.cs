using UnityEngine;

/// <summary>
/// The player's numbers for this run; mc.setPrefs saves them.
/// </summary>
public class Base : MonoBehaviour
{
    public static int currentLevel;
    public static int currentSkin;
    // Starts full; TiliUpdate replaces it with the saved value when there is one.
    public static int currentSpirit = Config.Instance.vardata.getInt(Config.SpiritMax);
    public static int currentCoin;
    public static int currentCrown;
    public static int currentReverseMoney;
    // One '0'/'1' flag per skin id of the skin table; skin 0 is owned from the start.
    public static string strSkin = "1" + new string('0', Config.Instance.skindata.length - 1);

    public void SetSkinData(int index, bool open)
    {
        char[] skinArr = strSkin.ToCharArray();
        skinArr[index] = open ? '1' : '0';
        strSkin = new string(skinArr);
    }
}
