/*
 * Shows per as a truncated percent, 80.7 giving 80%, and pay as a negative in parentheses.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstReviveInit : MonoBehaviour {
    public Text m_per;
    public Text m_pay;
    public void Init(float per, int pay)
    {
        m_per.text = (int)per+"%";
        m_pay.text = "(-"+ pay+")";
    }  
}
