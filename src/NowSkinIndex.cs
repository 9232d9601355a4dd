/*
 * A single public int, with no behaviour of its own.
 */
using UnityEngine;

public class NowSkinIndex : MonoBehaviour
{
    public int NowIndex;
}
