/*
 * Hides the clicked object's grandparent, closing the panel that holds the button.
 */
using UnityEngine;

public class HideSkinUI : MonoBehaviour
{
    public void OnClick()
    {
        this.gameObject.transform.parent.parent.gameObject.SetActive(false);
    }
}
