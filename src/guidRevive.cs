/*
 * Revives through the UI singleton, hides the parent panel and saves a PlayerPrefs flag set to 1.
 */
using UnityEngine;

public class guidRevive : MonoBehaviour
{
    public void OnClick()
    {
        SingletonManager<UI>.Instance.Revive();
        transform.parent.gameObject.SetActive(false);
        PlayerPrefs.SetInt("PlayerFirst80PerDie", 1);
    }
}
