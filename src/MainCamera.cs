/*
 * A single public flag; ExampleScene gives this script to the start intro.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    //摄像机是否跟随钻头
    public bool isFolloving;
}
