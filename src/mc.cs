using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The round's state and the player's saved numbers.
/// </summary>
public class mc : MonoBehaviour
{
    public enum userstat
    {
        START, READY, PLAYING, DEAD
    }

    public static userstat stat = userstat.READY;

    public AudioSource diamond;

    //是否正在进行一局
    public bool isActive;

    /// <summary>
    /// Saves a player number; spirit, coin, crown and revivemoney also keep Base in step.
    /// </summary>
    public void setPrefs(string key, int value)
    {
        switch (key)
        {
            case "spirit":
                Base.currentSpirit = value;
                PlayerPrefs.SetInt("currentSpirit", value);
                break;
            case "coin":
                Base.currentCoin = value;
                PlayerPrefs.SetInt("currentCoin", value);
                break;
            case "crown":
                Base.currentCrown = value;
                PlayerPrefs.SetInt("currentCrown", value);
                break;
            case "revivemoney":
                Base.currentReverseMoney = value;
                PlayerPrefs.SetInt("currentReverseMoney", value);
                break;
            default:
                PlayerPrefs.SetInt(key, value);
                break;
        }
    }

    /// <summary>
    /// Back to the start screen for a new round: the scene is loaded again, so the start intro can run
    /// once more.
    /// </summary>
    public void Restart()
    {
        stat = userstat.READY;
        SceneManager.LoadScene(0);
    }
}
