/*
 * Starts a round by playing the camera's tap animation, then hands control to the camera follow
 * script and the UI when it ends. StartAnimation acts only in the READY state. With no stamina it
 * shows a message instead, whose confirm callback leads to the gift shop.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;
using Stat = mc.userstat;
public class startGameWithAnimation : MonoBehaviour
{
    //摄像机动画
    public Animation anim;

    //动画播放状态
    bool isPlay = false;

    //摄像机动作控制脚本
    public MainCamera _cameraScript;

    public void StartAnimation()
    {
        if (mc.stat != Stat.READY)
            return;
        if (Base.currentSpirit <= 0)
        {
            SingletonManager<UI>.Instance.MessageBox(UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("NOSPIRIT"),
               string.Empty, () =>
               {
                   GameObject resourceShop = GameObject.Find("Canvas").transform.Find("ResourceShop").gameObject;
                   if (resourceShop == null)
                       return;
                   var tiliAddChild_Item = resourceShop.GetComponent<TiliAddChild>();
                   if (tiliAddChild_Item == null)
                       return;
                   // Reached only when Canvas has a ResourceShop child carrying a TiliAddChild.
                   SingletonManager<UI>.Instance._giftShop.Add(1);
               });
            return;
        }

        //播放动画
        anim.Play("MainCameraTap", PlayMode.StopAll);
    }
    // Update is called once per frame
    void Update()
    {
        // Update polls the animation each frame: a nonzero normalized time sets isPlay, and the
        // round begins when the time reaches 1 or drops back to 0 after playing. Deactivating this
        // object ends the polling.
        AnimationState state = anim["MainCameraTap"];
        if(state.normalizedTime != 0)
        {
            isPlay = true;
        }
        if(state.normalizedTime >= 1 || (isPlay && state.normalizedTime == 0))
        {
            _cameraScript.isFolloving = true;
            gameObject.SetActive(false);
            SingletonManager<UI>.Instance.GamePlay();
        }
    }
}
