/*
 * Tests for the gift shop and the resource shop: which gifts a shop type lists, what each row
 * shows, what buying with coins, crowns, stamina, the store or a video grants, and which screen
 * closing returns to. Rows are found by gift ID, not by place, and OpenShop adds a shop type to
 * Ui._giftShop and runs a frame so the shop shows it.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class GiftShopTests : SceneTest
{
    static Transform Rows
    {
        get { return Find("giftShop/background/layout"); }
    }

    // Gifts by their place in the gift table: row 1 is coins for crowns, and so on.
    static Transform Row(int gift)
    {
        // Returns null when no row carries that ID, so a caller that goes on to call Find on the
        // result throws a NullReferenceException.
        for (int i = 0; i < Rows.childCount; i++)
        {
            if (Rows.GetChild(i).GetComponent<initGiftItem1>().itemConfig.nID == gift)
                return Rows.GetChild(i);
        }
        return null;
    }

    static void OpenShop(int type)
    {
        Ui._giftShop.Add(type);
        EngineLoop.RunFrame();
    }

    [Fact]
    public void ShopListsEachGiftWithItsPriceAndItems()
    {
        Tap(Find("mainScence/gifts"));

        Assert.True(Find("giftShop").gameObject.activeSelf);
        Assert.Equal("Shop", TextOf(Find("giftShop/title")));
        Assert.Equal(6, Rows.childCount);
        // Row 1 costs 5 with an image icon; the bundle, row 5, shows a $ text in the icon's place
        // and pictures of its items in place of a count.
        Assert.Equal("5", TextOf(Row(1).Find("money")));
        Assert.NotNull(Row(1).Find("moneyIcon").GetComponent<Image>());
        Assert.Equal("x500", TextOf(Row(1).Find("count")));
        Transform bundle = Row(5);
        Assert.Equal("$", TextOf(bundle.Find("moneyIcon")));
        Assert.Equal("no ads(Clone)", bundle.Find("pics/1").GetChild(0).name);
        Assert.Equal("crown(Clone)", bundle.Find("pics/2").GetChild(0).name);
        Assert.Equal("skin(Clone)", bundle.Find("pics/3").GetChild(0).name);
        Assert.True(bundle.Find("pics/+2").gameObject.activeSelf);
        Assert.False(bundle.Find("count").gameObject.activeSelf);
    }

    [Fact]
    public void AddListsGiftsWithoutVideoOrOfTheType()
    {
        OpenShop(-1);
        // Type -1 leaves out gifts 3 and 4 of the eight; type 1 lists only 2 and 3.
        Assert.Equal(new[] { 1, 2, 5, 6, 7, 8 }, Ids());
        OpenShop(1);
        Assert.Equal(new[] { 2, 3 }, Ids());
    }

    static List<int> Ids()
    {
        var ids = new List<int>();
        for (int i = 0; i < Rows.childCount; i++)
            ids.Add(Rows.GetChild(i).GetComponent<initGiftItem1>().itemConfig.nID);
        return ids;
    }

    [Theory]
    [InlineData(mc.userstat.START, true, false)]
    [InlineData(mc.userstat.PLAYING, false, true)]
    [InlineData(mc.userstat.READY, false, false)]
    public void CloseBringsBackTheScreenOfTheState(mc.userstat stat, bool main, bool game)
    {
        // The main screen is hidden first, so in the READY case neither screen comes back, while
        // START brings back the main screen and PLAYING the game screen.
        OpenShop(-1);
        Ui.mainScence.SetActive(false);
        mc.stat = stat;
        Tap(Find("giftShop/close"));

        Assert.Equal(main, Ui.mainScence.activeSelf);
        Assert.Equal(game, Ui.gameScence.activeSelf);
        Assert.False(Ui._SecondBox.activeSelf);
        Assert.False(Find("giftShop").gameObject.activeSelf);
    }

    [Fact]
    public void BuyingWithCoinsOrCrownsOrStaminaTakesThePriceAndGrantsTheItems()
    {
        // Row 1 takes 5 of the 55 crowns for 500 coins; rows 8 and 6 then spend the remaining 50,
        // leaving 0.
        Game.setPrefs("crown", 55);
        Game.setPrefs("spirit", 3);
        OpenShop(-1);
        Tap(Row(1));
        Tap(Row(8));
        Tap(Row(6));

        Assert.Equal(500, Base.currentCoin);
        Assert.Equal(0, Base.currentCrown);
        Assert.Equal(1, PlayerPrefs.GetInt("inifiteSpirite"));
        Assert.Equal(1, PlayerPrefs.GetInt("inifiteRevive"));
        Assert.Equal(3, Base.currentReverseMoney);
        Assert.Equal(1, PlayerPrefs.GetInt("currentSpirit"));
    }

    [Fact]
    public void GiftIsRefusedWhenThePlayerIsShort()
    {
        // 4 crowns is one short of row 1's price of 5, so nothing changes.
        Game.setPrefs("crown", 4);
        OpenShop(-1);
        Tap(Row(1));

        Assert.Equal(0, Base.currentCoin);
        Assert.Equal(4, Base.currentCrown);
    }

    [Theory]
    [InlineData(1, 4)]
    [InlineData(4, 5)]
    [InlineData(7, 7)]
    public void StaminaFromAGiftStopsAtTheCapOrWhereItWasAbove(int stamina, int expected)
    {
        // Row 2 costs all 100 coins and adds three stamina: 1 becomes 4, 4 stops at the cap of 5,
        // and 7, already above it, stays 7.
        Game.setPrefs("coin", 100);
        Game.setPrefs("spirit", stamina);
        OpenShop(1);
        Tap(Row(2));

        Assert.Equal(0, Base.currentCoin);
        Assert.Equal(expected, Base.currentSpirit);
    }

    [Fact]
    public void StoreAnswersUnpaidAndOnlyACompletedPurchaseGrants()
    {
        OpenShop(-1);
        // The tap goes to the store, which answers with a failure, so nothing is granted until
        // ProcessPurchase reports the completed bundle: 10 crowns, no ads, and the third flag of
        // strSkin, which SceneTest starts at 10000.
        Tap(Row(5));

        Assert.Equal(0, Base.currentCrown);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'gift.bundle'", TextOf(Find("LogUI")));

        IapManger.instance.ProcessPurchase(new PurchaseEventArgs(new Product("gift.bundle", ProductType.NonConsumable)));
        Assert.Equal(10, Base.currentCrown);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Equal('1', Base.strSkin[2]);
    }

    [Fact]
    public void StoreSetUpAddsOneProductPerStoreIdAndReportsIt()
    {
        // The store controller is static, so it is cleared through reflection to make Start set
        // the store up again.
        FieldInfo controller = typeof(IapManger).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static);
        controller.SetValue(null, null);
        string printed = Printed(IapManger.instance.Start);

        ProductCollection products = ((IStoreController)controller.GetValue(null)).products;
        Assert.Equal(ProductType.NonConsumable, products.WithID("gift.bundle").definition.type);
        Assert.Equal(ProductType.Consumable, products.WithID("gift.coins").definition.type);
        Assert.Contains("[facebook] PURCHASE Name=Initialize Result=OK", printed);
        Assert.Contains("[cmplay] PURCHASE Name=Initialize Result=OK", printed);
    }

    [Fact]
    public void FreeGiftAsksForAVideoThenShowsItAndGrants()
    {
        // The first opening shows the limit text with 0 of 1 videos used; the second shows the ad
        // icon in its place.
        CMPAdmobManager.NewAndInitialize();
        OpenShop(2);
        Assert.True(Row(4).Find("limitText").gameObject.activeSelf);
        Assert.Equal("0/1", TextOf(Row(4).Find("limitCount")));
        Assert.True(CMPAdmobManager.Instance.IsRewardedVideoReady());

        OpenShop(2);
        Assert.True(Row(4).Find("adIcon").gameObject.activeSelf);
        Assert.False(Row(4).Find("limitText").gameObject.activeSelf);
        Tap(Row(4));

        // Watching the video grants 100 coins, counts one toward the limit and uses up the ready
        // video.
        Assert.Equal(100, Base.currentCoin);
        Assert.Equal(1, initGiftItem1.ADSLimitCount);
        Assert.False(CMPAdmobManager.Instance.IsRewardedVideoReady());
    }
}

public class ResourceShopTests : SceneTest
{
    static Transform Shop
    {
        get { return Find("ResourceShop"); }
    }

    static Transform Cells
    {
        // The list of cells is the first child of the shop's second child.
        get { return Shop.GetChild(1).GetChild(0); }
    }

    [Fact]
    public void ShopShowsThreeCellsAndSizesTheListOnceLaidOut()
    {
        Tap(Find("stamina/+coins"));
        // One frame past Tap lets the list's size be checked after layout.
        EngineLoop.RunFrame();

        Assert.Equal("金币", TextOf(Shop.Find("title")));
        Assert.Equal(3, Cells.childCount);
        Assert.Equal("Medium", TextOf(Cells.GetChild(1).Find("text")));
        Assert.Equal("X500", TextOf(Cells.GetChild(1).Find("count")));
        Assert.Same(Shop.GetComponent<BuyConfig>().TSprites[1], Cells.GetChild(1).Find("icon").GetComponent<Image>().sprite);
        Assert.Equal(900, Cells.GetComponent<RectTransform>().sizeDelta.y);

        // Setting the cell template's height to 200 changes the list's height from 900 to 800 on
        // the next opening, so the size is worked out again each time the shop opens.
        Shop.GetComponent<TiliAddChild>().ItemCell.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 200);
        Tap(Find("stamina/+stamina"));
        EngineLoop.RunFrame();
        Assert.Equal("体力", TextOf(Shop.Find("title")));
        Assert.Equal(3, Cells.childCount);
        Assert.Equal(800, Cells.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void BuyingACellRaisesTheResourceAndClosesTheShop()
    {
        Game.setPrefs("spirit", 1);
        Tap(Find("stamina/+stamina"));
        // Cell 1's text carries the button; buying adds three stamina, 1 to 4, and closes both the
        // shop and the second box.
        Tap(Cells.GetChild(1).Find("text"));

        Assert.Equal(4, Base.currentSpirit);
        Assert.False(Shop.gameObject.activeSelf);
        Assert.False(Ui._SecondBox.activeSelf);
    }

    [Theory]
    [InlineData(mc.userstat.DEAD, true)]
    [InlineData(mc.userstat.START, false)]
    public void CloseShowsTheGameScreenOnlyDuringARound(mc.userstat stat, bool game)
    {
        // The shop is opened before the state is set, so only the close button's handling depends
        // on it: DEAD brings back the game screen, START does not.
        Tap(Find("stamina/+revive"));
        mc.stat = stat;
        Tap(Shop.Find("close"));

        Assert.Equal(game, Ui.gameScence.activeSelf);
        Assert.False(Shop.gameObject.activeSelf);
    }
}
