using UnityEngine;
using UnityEngine.UI;

public class FirstReviveInit : MonoBehaviour {
    public Text m_per;
    public Text m_pay;
    public void Init(float per, int pay)
    {
        int _per = (int)per;
        m_per.text = _per+"%";
        m_pay.text = "(-"+ pay+")";
    }  
}
