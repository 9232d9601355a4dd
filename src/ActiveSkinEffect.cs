/*
 * Shows the hidden effect object it holds when ActiveSkin is called.
 */
using UnityEngine;

public class ActiveSkinEffect : MonoBehaviour
{
    public GameObject effect;

    public void ActiveSkin()
    {
        effect.SetActive(true);
    }
}
