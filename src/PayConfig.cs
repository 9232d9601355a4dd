/*
 * Plain data holder for an id, a type name and a count.
 */
using UnityEngine;

public class PayConfig
{
    public string id;
    public string type;
    public int count;
}
