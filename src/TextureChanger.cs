using UnityEngine;
/// <summary>
/// 改变贴图方法1
/// </summary>
public class TextureChanger : MonoBehaviour
{
    public Texture texturte;
    public Material mat;
    // Start is called before the first frame update
    void Start()
    {
        // The shader property name must be "_Texture" exactly; any other name leaves the material
        // unchanged.
        mat.SetTexture("_Texture", texturte);
    }
}
