/*
 * Checks that choosing a theme or background for a game type and level index places the right
 * clones, lights the scene and shows one background, and that the drill material gets its texture.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
    [Theory]
    [InlineData(0, 0, "day")]
    [InlineData(0, 1, "night")]
    [InlineData(0, 5, "night")]
    [InlineData(1, 0, "boss")]
    public void ThemeForTheLevelIsPlacedAndLit(int gameType, int index, string name)
    {
        ChangeThemes themes = GameObject.Find("colorScheme").GetComponent<ChangeThemes>();
        themes.change(gameType, index);

        Theme theme = ChangeThemes.m_chooseTheme;
        Assert.Equal(name, theme.name);
        // Only the day theme uses its base light; the others use their theme light.
        Assert.Equal(name == "day" ? theme.m_baseLight : theme.m_ThemeLight, RenderSettings.ambientLight);
        Assert.Equal(name + "Background(Clone)", themes.m_BackGroundParent.transform.GetChild(0).name);
        Assert.Equal(name + "Effect(Clone)", GameObject.Find("Main Camera").transform.GetChild(0).name);
    }

    [Theory]
    [InlineData(0, 3, 3)]
    [InlineData(0, 13, 3)]
    [InlineData(0, 10, 10)]
    [InlineData(0, 20, 10)]
    [InlineData(1, 4, 0)]
    public void ExactlyOneBackgroundIsShown(int gameType, int index, int shown)
    {
        GameObject backgrounds = GameObject.Find("backgrounds");
        backgrounds.GetComponent<ChangeBackgrounds>().change(gameType, index);

        // Children background0 to background10 are each checked, so the shown one must be active
        // and the ten others inactive; index 13 shows the same as 3 and 20 the same as 10.
        for (int i = 0; i <= 10; i++)
            Assert.Equal(i == shown, backgrounds.transform.Find("background" + i).gameObject.activeSelf);
    }

    [Fact]
    public void TextureIsSetOnTheMaterial()
    {
        TextureChanger changer = GameObject.Find("drillTexture").GetComponent<TextureChanger>();

        Assert.Same(changer.texturte, changer.mat.GetTexture("_Texture"));
    }
}
