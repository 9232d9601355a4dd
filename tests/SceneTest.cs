using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's scene is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an unloaded scene and cleared PlayerPrefs, with the example's scene built and
/// its first frame run.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineLoop.UnloadScene();
        GameObject holder = GameObject.Find("NowSkinIndex");
        if (holder != null)
            UnityEngine.Object.DestroyImmediate(holder);
        PlayerPrefs.DeleteAll();
        mc.stat = mc.userstat.READY;
        Base.currentLevel = Base.currentSkin = Base.currentCoin = Base.currentCrown = Base.currentReverseMoney = 0;
        Base.currentSpirit = 5;
        Base.strSkin = "10000";
        initGiftItem1.ADSLimitCount = 0;
        EngineLoop.scene = ExampleScene.Build;
        ExampleScene.Build();
        EngineLoop.RunFrame();
    }

    protected static mc Game
    {
        get { return SingletonManager<mc>.Instance; }
    }

    protected static UI Ui
    {
        get { return SingletonManager<UI>.Instance; }
    }

    protected static Transform Find(string path)
    {
        return GameObject.Find("Canvas").transform.Find(path);
    }

    protected static string TextOf(Transform t)
    {
        return t.GetComponent<Text>().text;
    }

    // What the action prints to standard output.
    protected static string Printed(System.Action action)
    {
        System.IO.TextWriter console = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        action();
        System.Console.SetOut(console);
        return output.ToString();
    }

    protected static void Tap(Transform t)
    {
        t.GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrame();
    }
}
