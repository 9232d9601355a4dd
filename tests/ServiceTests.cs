/*
 * Tests for the analytics fan-out, the ad manager singleton, the on-screen log, the slow-device
 * check, CSV parsing and the tables loaded from Resources.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest
{
    [Fact]
    public void EveryProviderGetsEachEventInOrderAndInitialisesOnce()
    {
        AnalyticsUtil analytics = UnityGlobalObject<AnalyticsUtil>.GetInstance();
        string printed = Printed(() =>
        {
            // Awake is sent a second time, so the expected output, with each provider once per
            // event, shows that a repeated Awake adds no providers.
            analytics.SendMessage("Awake");
            analytics.LogEvent("LEVEL", "level", 3);
            analytics.LogEvent("PURCHASE", new Dictionary<string, object> { { "Name", "Buy" }, { "Count", "1" } });
        });

        // Each event reaches the four providers in the order facebook, appsflyer, umeng, cmplay,
        // and the dictionary's entries print in insertion order as key=value pairs.
        Assert.Equal(string.Join("\n", new[]
        {
            "[facebook] LEVEL level=3", "[appsflyer] LEVEL level=3", "[umeng] LEVEL level=3", "[cmplay] LEVEL level=3",
            "[facebook] PURCHASE Name=Buy Count=1", "[appsflyer] PURCHASE Name=Buy Count=1",
            "[umeng] PURCHASE Name=Buy Count=1", "[cmplay] PURCHASE Name=Buy Count=1",
        }) + "\n", printed);
    }

    [Fact]
    public void AdManagerIsCreatedOnce()
    {
        CMPAdmobManager manager = CMPAdmobManager.Instance;
        UnityGlobalObject<CMBAdmobUtil>.GetInstance().SendMessage("Awake");

        Assert.NotNull(manager);
        Assert.Same(manager, CMPAdmobManager.Instance);
    }

    [Fact]
    public void LogUiHoldsTheLastElevenLinesWithTheirMarks()
    {
        for (int i = 1; i <= 10; i++)
            Debug.Log("line " + i);
        Debug.LogWarning("low");
        Debug.LogError("broken");

        string[] lines = TextOf(GameObject.Find("LogUI").transform).Split('\n');
        Assert.Equal(12, lines.Length);
        Assert.Equal("line 2", lines[0]);
        Assert.Equal("[Warning] low", lines[9]);
        Assert.Equal("[Error] broken", lines[10]);
    }

    /// <summary>
    /// Matching is case-sensitive and needs both the maker and the model: the same model under
    /// another maker is not slow.
    /// </summary>
    [Theory]
    [InlineData("MEIZU", "M463C", true)]
    [InlineData("meizu", "m463c", false)]
    [InlineData("xiaomi", "M463C", false)]
    [InlineData("other", "M463C", false)]
    public void SlowDeviceIsAListedMakerAndModel(string maker, string model, bool slow)
    {
        Assert.Equal(slow, AndroidDevice.checkLowPerformanceDevice(maker, model));
    }

    [Fact]
    public void CsvReadsByHeaderNameWithZeroOrEmptyWhereMissing()
    {
        CSV csv = new CSV();
        Assert.False(csv.loadDataPublic(new byte[0]));
        // The header ends with \r\n and the rows with \n, so both line ends are accepted; data
        // rows are numbered from 1 and columns from 0, as getString(2, 2) giving x shows.
        Assert.True(csv.loadDataPublic(Encoding.UTF8.GetBytes("label,count,rate,name\r\nfirst,7,2.5,a\nsecond,,x")));

        Assert.Equal(7, csv.getInt(1, "count"));
        Assert.Equal(7, csv.getInt(1));
        Assert.Equal(2.5f, csv.getFloat(1, "rate"));
        Assert.Equal("a", csv.getString(1, "name"));
        Assert.Equal("x", csv.getString(2, 2));
        // An empty field, a field past the row's end, a row past the last, a non-number and an
        // unknown column each give 0 or an empty string rather than failing.
        Assert.Equal(0, csv.getInt(2, "count"));
        Assert.Equal(string.Empty, csv.getString(2, "name"));
        Assert.Equal(0, csv.getInt(3, "count"));
        Assert.Equal(0, csv.getInt(1, "label"));
        Assert.Equal(0, csv.getFloat(1, "missing"));
        Assert.Equal(2, csv.length);
    }

    [Fact]
    public void TablesLoadFromResources()
    {
        Assert.Equal(300, Config.Instance.vardata.getInt(Config.RespiritTime));
        Assert.Equal(5, Config.Instance.vardata.getInt(Config.SpiritMax));
        Assert.Equal("Reach level XXX", UnityGlobalObject<LanguageLocalizationManager>.GetInstance().GetString("GETBYLEVEL"));
        Assert.Equal(8, GiftShopConfig.instance._Gifts.Count);
    }
}
