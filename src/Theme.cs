using UnityEngine;

/// <summary>
/// Data-only holder for one theme's scene objects, materials and lights.
/// </summary>
public class Theme : MonoBehaviour
{
    //主题类型
    public ThemeType m_ThemeType;
    //BackGround
    public GameObject m_BackGround;
    //Effect
    public GameObject m_Effect;
    //当前主题环境皮肤材质
    public Material m_ClinderMat;
    //可擦除盘子材质
    public Material m_Panzi;
    //可擦除盘子之外的盘子材质
    public Material x_Panzi;
    //失败的盘子材质
    public Material m_DiePanzi;
    //环境光
    public Color m_baseLight;
    //主题光
    public Color m_ThemeLight;
    //主题钻头
    public GameObject[] m_ZuanTou;
}
