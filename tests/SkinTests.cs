/*
 * Drives the example scene through its skin box and checks which cells, hints and messages it
 * shows, which skin object is active and what is saved. Each test taps scene objects by path and
 * then reads text, active flags and player prefs.
 */
using UnityEngine;
using Xunit;

public class SkinTests : SceneTest
{
    /// <summary>
    /// The cells are in list order, and cell index n matches the skin object at index n in Skins.
    /// </summary>
    static Transform Cells
    {
        get { return Find("skinBox/panel/list"); }
    }

    static SkinsListInfo Skins
    {
        get { return GameObject.Find("SkinsList").GetComponent<SkinsListInfo>(); }
    }

    [Fact]
    public void SkinBoxListsACellPerSkinWithTheLastHintThatApplies()
    {
        Tap(Find("mainScence/skins"));

        Assert.Equal(5, Cells.childCount);
        Assert.Equal("Classic drill", TextOf(Cells.GetChild(0).Find("name")));
        Assert.True(Cells.GetChild(0).Find("choose").gameObject.activeSelf);
        Assert.Equal("Reach level 2", TextOf(Cells.GetChild(1).Find("desc")));
        Assert.Equal("Play 3 days", TextOf(Cells.GetChild(2).Find("desc")));
        Assert.Equal("Buy for $0.99", TextOf(Cells.GetChild(3).Find("desc")));
        Assert.Equal("Not open yet", TextOf(Cells.GetChild(4).Find("name")));
        Tap(Find("skinBox/panel/close"));
        Assert.False(Find("skinBox").gameObject.activeSelf);
    }

    [Fact]
    public void ReachedLevelUnlocksASkinAndATapWearsIt()
    {
        // The level is set before CheckSkin because CheckSkin is expected to unlock by the current
        // level.
        Base.currentLevel = 2;
        Find("skinBox").GetComponent<SkinSetting>().CheckSkin();
        // Five flags, one per cell; reaching level 2 leaves the first two set.
        Assert.Equal("11000", Base.strSkin);
        Assert.Equal("You got a new skin!", TextOf(Find("messageBox/text")));
        Tap(Find("messageBox/ok"));
        Assert.True(Find("skinBox").gameObject.activeSelf);

        // No tap on the main button is needed here, because pressing ok already reopened the skin
        // box.
        Tap(Cells.GetChild(1));
        Assert.False(Skins.Skins[0].activeSelf);
        Assert.True(Skins.Skins[1].activeSelf);
        Assert.True(Skins.Skins[1].GetComponent<ActiveSkinEffect>().effect.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("currentSkin"));
        Assert.True(Cells.GetChild(1).Find("choose").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(4, "Not open yet")]
    [InlineData(2, "Play 3 days")]
    public void ClosedOrUnownedCellOnlyShowsAMessage(int cell, string message)
    {
        Tap(Find("mainScence/skins"));
        Tap(Cells.GetChild(cell));

        Assert.Equal(message, TextOf(Find("messageBox/text")));
        Assert.True(Find("messageBox").gameObject.activeSelf);
        // Skin 0 staying active shows that the tap did not change the worn skin.
        Assert.True(Skins.Skins[0].activeSelf);
    }

    [Fact]
    public void SavedSkinIsWornAtStart()
    {
        EngineLoop.UnloadScene();
        // This object is still found after unloading, so it is destroyed so the rebuilt scene
        // starts without it.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("NowSkinIndex"));
        // The pref is saved before building so that start-up can read it.
        PlayerPrefs.SetInt("currentSkin", 3);
        ExampleScene.Build();
        EngineLoop.RunFrame();

        Assert.False(Skins.Skins[0].activeSelf);
        Assert.True(Skins.Skins[3].activeSelf);
    }
}
