/*
 * Builds the whole scene from code, with each object made by Make and each behaviour's fields set
 * by hand. The fields are set the way the scripts look them up. Build works top-down: the screens
 * under Canvas first, then the shops, skins, themes and backgrounds, which the helper builders
 * make. The static prefabs root is shared with those helpers, so Build must assign it before any
 * of them runs. Because Program stores Build as the engine's scene, Build runs again on every
 * scene load. Each run makes a fresh prefabs root and fresh objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the scripts expect, with blank placeholder art, and wires its buttons as the scene
/// would. Prefabs sit under an inactive root, so that they stay out of the scene.
/// </summary>
public static class ExampleScene
{
    static Transform prefabs;

    public static void Build()
    {
        // Because UnityGlobalObject keeps its instance and marks the object DontDestroyOnLoad, a
        // later Build reuses the first object instead of making a second one.
        UnityGlobalObject<CMBAdmobUtil>.GetInstance();
        // Each Build replaces this static root, so the templates and icons that the helpers make
        // on a reload go under the new root.
        prefabs = Make("prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        GameObject game = Make("mc", null);
        // SingletonManager<mc>.Instance finds this mc in the scene, so UI.GamePlay works on it
        // rather than making a new one.
        game.AddComponent<mc>().diamond = game.AddComponent<AudioSource>();
        UI ui = Make("UI", null).AddComponent<UI>();

        GameObject camera = Make("Main Camera", null);
        Animation anim = camera.AddComponent<Animation>();
        anim.AddClip("MainCameraTap", 0.5f);
        MainCamera cameraScript = camera.AddComponent<MainCamera>();

        Transform canvas = Make("Canvas", null).transform;
        // Only mainScence stays active here; Program's listing skips inactive objects, so only the
        // main screen's lines show at first.
        ui.mainScence = Make("mainScence", canvas);
        ui.gameScence = Make("gameScence", canvas);
        ui.gameScence.SetActive(false);
        ui._SecondBox = Make("secondBox", canvas);
        ui._SecondBox.SetActive(false);

        // Main screen: the start button runs the camera intro.
        Button start = MakeButton("start", ui.mainScence.transform, "Start", null);
        // MakeButton got no action, so StartAnimation is the button's only listener; it is added
        // once intro holds the camera's Animation and script.
        startGameWithAnimation intro = start.gameObject.AddComponent<startGameWithAnimation>();
        intro.anim = anim;
        intro._cameraScript = cameraScript;
        start.onClick.AddListener(intro.StartAnimation);
        // A lambda is needed because ui._giftShop is still null here and is set later by
        // BuildGiftShop. A method group would read that null field now and throw.
        MakeButton("gifts", ui.mainScence.transform, "Gift shop", () => ui._giftShop.Add());
        MakeButton("skins", ui.mainScence.transform, "Skins", ui.OpenSkinBox);
        GameObject vipBox = Make("vipBox", canvas, typeof(BuyVip));
        vipBox.SetActive(false);
        // The method group is read now, which works because Make already added BuyVip to vipBox.
        MakeButton("buy", vipBox.transform, "Buy VIP", vipBox.GetComponent<BuyVip>().Buy);
        ui._VIP_Button = MakeButton("VIP", ui.mainScence.transform, "VIP", () => vipBox.SetActive(true)).gameObject;

        // Game screen: the revive guide.
        MakeText("drilling", ui.gameScence.transform, "Drilling...");
        FirstReviveInit guide = Make("reviveGuide", ui.gameScence.transform).AddComponent<FirstReviveInit>();
        guide.m_per = MakeText("per", guide.transform, string.Empty);
        guide.m_pay = MakeText("pay", guide.transform, string.Empty);
        GameObject revive = MakeButton("revive", guide.transform, "Revive", null).gameObject;
        // The guidRevive is created on the button's own object and becomes its only listener.
        revive.GetComponent<Button>().onClick.AddListener(revive.AddComponent<guidRevive>().OnClick);

        // Stamina panel, with the buttons that open the resource shop.
        GameObject stamina = Make("stamina", canvas);
        TiliUpdate tili = stamina.AddComponent<TiliUpdate>();
        tili.countText = MakeText("count", stamina.transform, string.Empty);
        tili.timeText = MakeText("time", stamina.transform, string.Empty);
        // An empty Text still gets a numbered line in Program's screen listing.
        MakeText("LogUI", canvas, string.Empty);

        // BuildResourceShop needs the stamina panel so that it can put its three open buttons
        // there.
        BuildResourceShop(canvas, stamina.transform);
        // This call must come before any tap on the gift button, because it sets ui._giftShop and
        // ui.shopTitle.
        BuildGiftShop(ui, canvas);
        BuildSkins(ui, canvas);

        // UI.MessageBox finds the children "text", "title" and "ok" by name, so renaming any of
        // them makes that lookup fail.
        GameObject messageBox = Make("messageBox", canvas);
        messageBox.SetActive(false);
        MakeText("title", messageBox.transform, string.Empty);
        MakeText("text", messageBox.transform, string.Empty);
        // No action is given here because UI.MessageBox removes all of the OK button's listeners
        // and adds its own each time it opens.
        MakeButton("ok", messageBox.transform, "OK", null);
        ui._MessageBox = messageBox;

        BuildThemes();
        ChangeBackgrounds backgrounds = Make("backgrounds", null).AddComponent<ChangeBackgrounds>();
        // The loop fills the eleven public fields background0 to background10, so i = 3 sets
        // background3. If a field is missing, GetField gives null and SetValue throws.
        for (int i = 0; i <= 10; i++)
            typeof(ChangeBackgrounds).GetField("background" + i).SetValue(backgrounds, Make("background" + i, backgrounds.transform));

        TextureChanger texture = Make("drillTexture", null).AddComponent<TextureChanger>();
        texture.texturte = new Texture();
        texture.mat = new Material();
    }

    /// <summary>
    /// The shop starts hidden; the three buttons at the end open it through TiliAddChild.ShowType
    /// with 0, 1 or 2.
    /// </summary>
    static void BuildResourceShop(Transform canvas, Transform panel)
    {
        GameObject shop = Make("ResourceShop", canvas);
        shop.SetActive(false);
        TiliAddChild tac = shop.AddComponent<TiliAddChild>();
        BuyConfig config = shop.AddComponent<BuyConfig>();
        // All five lists hold three entries in the same order: Small, Medium, Large.
        config.TCounts_0 = new List<int> { 1, 3, 5 };
        config.TCounts_1 = new List<int> { 100, 500, 1000 };
        config.TCounts_2 = new List<int> { 1, 2, 3 };
        config.TTexts = new List<string> { "Small", "Medium", "Large" };
        config.TSprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        MakeText("title", shop.transform, string.Empty);
        // The VerticalLayoutGroup sits on "content", which the engine loop lays out at the end of
        // each frame.
        Make("content", Make("list", shop.transform).transform, typeof(VerticalLayoutGroup));
        MakeButton("close", shop.transform, "Close", tac.Close);

        // This template lives under the inactive prefabs root, so its initBuyCellItem does not
        // wake here. Its size is set to 600 by 300, and it gets a link back to the shop.
        GameObject cell = Make("buyCell", prefabs, typeof(initBuyCellItem));
        cell.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 300);
        cell.GetComponent<initBuyCellItem>().shop = shop;
        MakeButton("text", cell.transform, string.Empty, null);
        MakeText("count", cell.transform, string.Empty);
        Make("icon", cell.transform, typeof(Image));
        tac.ItemCell = cell;

        // Each lambda captures tac and passes the shop type that the button stands for.
        MakeButton("+stamina", panel, "+ Stamina", () => tac.ShowType(0));
        MakeButton("+coins", panel, "+ Coins", () => tac.ShowType(1));
        MakeButton("+revive", panel, "+ Revive money", () => tac.ShowType(2));
    }

    static void BuildGiftShop(UI ui, Transform canvas)
    {
        GameObject giftShop = Make("giftShop", canvas);
        giftShop.SetActive(false);
        ui._giftShop = giftShop.AddComponent<addGiftItem>();
        ui.shopTitle = MakeText("title", giftShop.transform, string.Empty).gameObject;
        Make("layout", Make("background", giftShop.transform).transform);
        MakeButton("close", giftShop.transform, "Close", ui._giftShop.Close);

        // The gift row template has a Button and an initGiftItem1 and sits under prefabs. Its
        // labels, hidden limit texts, ad icon, sprites and icons are all set before it is handed
        // to GiftShopConfig as _T1_Item.
        GameObject row = Make("giftRow", prefabs, typeof(Button), typeof(initGiftItem1));
        initGiftItem1 item = row.GetComponent<initGiftItem1>();
        MakeText("money", row.transform, string.Empty);
        Make("moneyIcon", row.transform);
        Transform pics = Make("pics", row.transform).transform;
        foreach (string pic in new[] { "1", "2", "3" })
            Make(pic, pics);
        MakeText("+", pics, "+");
        MakeText("+2", pics, "+");
        MakeText("count", row.transform, string.Empty);
        // The limit text and ad icon start hidden, and their texts are shown only once they are
        // made active.
        MakeText("limitText", row.transform, "No video yet").gameObject.SetActive(false);
        item.LimitCount = MakeText("limitCount", row.transform, string.Empty).gameObject;
        item.LimitCount.SetActive(false);
        item.ADICON = MakeText("adIcon", row.transform, "[video]").gameObject;
        item.ADICON.SetActive(false);
        item._spirit = new Sprite();
        item._Crown = new Sprite();
        item._Coin = new Sprite();
        item._AD = new Sprite();
        item._NoAds = Icon("no ads");
        item._spiritInifite = Icon("infinite stamina");
        item._reviveInifite = Icon("infinite revive");
        item.Coin = Icon("coin");
        item.Crown = Icon("crown");
        item.Revive = Icon("revive");
        item.Skin = Icon("skin");
        item.Spirit = Icon("stamina");
        // Four blank skin sprites are given here.
        item.skinSprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite(), new Sprite() };

        GameObject store = Make("store", null, typeof(GiftShopConfig), typeof(IapManger));
        store.GetComponent<GiftShopConfig>().text = Resources.Load<TextAsset>("giftshop");
        store.GetComponent<GiftShopConfig>()._T1_Item = row;
    }

    static void BuildSkins(UI ui, Transform canvas)
    {
        // The number of skins is skindata's length, the same length Base uses for strSkin. A table
        // of four rows gives skin0 to skin3.
        int skins = Config.Instance.skindata.length;
        SkinsListInfo list = Make("SkinsList", null).AddComponent<SkinsListInfo>();
        list.Skins = new List<GameObject>();
        for (int i = 0; i < skins; i++)
        {
            GameObject skin = Make("skin" + i, list.transform);
            // Only skin0 starts active, in line with Base.strSkin, where skin 0 is owned from the
            // start.
            skin.SetActive(i == 0);
            GameObject effect = Make("effect", skin.transform);
            effect.SetActive(false);
            // Each skin's effect starts hidden, and ActiveSkinEffect.ActiveSkin shows it.
            skin.AddComponent<ActiveSkinEffect>().effect = effect;
            list.Skins.Add(skin);
        }

        ui._SkinBox = Make("skinBox", canvas);
        ui._SkinBox.SetActive(false);
        SkinSetting setting = ui._SkinBox.AddComponent<SkinSetting>();
        Transform panel = Make("panel", ui._SkinBox.transform).transform;
        setting.itemList = Make("list", panel);
        GameObject close = MakeButton("close", panel, "Close", null).gameObject;
        close.GetComponent<Button>().onClick.AddListener(close.AddComponent<HideSkinUI>().OnClick);
        setting.icons = new List<Sprite>();
        // The loop runs to i <= skins, so it adds one more icon than there are skins: four skins
        // give five sprites.
        for (int i = 0; i <= skins; i++)
            setting.icons.Add(new Sprite());

        // The cell sits under the inactive prefabs root, so CSCell's Awake, which ties the Button
        // to SkinSetting.onClickCell, waits until the cell is active.
        GameObject cellObj = Make("skinCell", prefabs, typeof(Button), typeof(CSCell));
        CSCell cell = cellObj.GetComponent<CSCell>();
        cell.iname = MakeText("name", cellObj.transform, string.Empty).gameObject;
        cell.desc = MakeText("desc", cellObj.transform, string.Empty).gameObject;
        cell.choose = MakeText("choose", cellObj.transform, "[worn]").gameObject;
        cell.selected = Make("selected", cellObj.transform);
        cell.icon = Make("icon", cellObj.transform, typeof(Image));
        setting.itemCell = cellObj;
    }

    static void BuildThemes()
    {
        ChangeThemes themes = Make("colorScheme", null).AddComponent<ChangeThemes>();
        themes.m_BackGroundParent = Make("themeBackground", null);
        themes.m_BackGroundBase = Make("baseBackground", null);
        // Day and Night go in the theme list, while the boss theme is held in its own field.
        themes.m_Themes = new[]
        {
            Theme("day", themes.transform, ThemeType.Day, new Color(0, 0, 0, 0)).gameObject,
            Theme("night", themes.transform, ThemeType.Night, new Color(0.2f, 0.2f, 0.5f, 1)).gameObject,
        };
        themes.m_BossTheme = Theme("boss", themes.transform, ThemeType.Boss, new Color(1, 0.2f, 0.2f, 1)).gameObject;
    }

    static Theme Theme(string name, Transform parent, ThemeType type, Color light)
    {
        Theme theme = Make(name, parent).AddComponent<Theme>();
        theme.m_ThemeType = type;
        theme.m_ThemeLight = light;
        theme.m_baseLight = new Color(1, 1, 1, 1);
        // A theme's background and effect are templates under the inactive prefabs root, so
        // neither appears in the scene on its own.
        theme.m_BackGround = Make(name + "Background", prefabs);
        theme.m_Effect = Make(name + "Effect", prefabs);
        return theme;
    }

    // A blank item icon, labelled so that the screen shows it.
    static GameObject Icon(string label)
    {
        GameObject icon = Make(label, prefabs, typeof(Image));
        icon.AddComponent<Text>().text = "[" + label + "]";
        return icon;
    }

    // Components are added once the object has its parent, so that Awake waits while it is inactive.
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // Passing RectTransform to the constructor makes the transform a RectTransform, which the
        // sizeDelta line in BuildResourceShop needs. A null parent leaves the object at the top
        // level.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    static Text MakeText(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, Transform parent, string text, Action onClick)
    {
        // The Text and the Button share one object, so Program lists the label once, marked [tap].
        // A null action leaves the button with no listener, and the caller adds one later or
        // leaves it without one.
        Button button = MakeText(name, parent, text).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }
}
