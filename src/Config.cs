/*
 * Loads the skindata and vardata tables from Resources once, when Instance is first used. The
 * constants name rows of vardata.
 */
using UnityEngine;

/// <summary>
/// The game's tables from Resources.
/// </summary>
public class Config
{
    public static readonly Config Instance = new Config();

    //var表中的行号，读第1列
    public const int RespiritTime = 1;
    public const int SpiritMax = 2;

    public CSV skindata = Load("skindata");
    public CSV vardata = Load("vardata");

    private static CSV Load(string name)
    {
        CSV csv = new CSV();
        csv.loadDataPublic(Resources.Load<TextAsset>(name).bytes);
        return csv;
    }
}
