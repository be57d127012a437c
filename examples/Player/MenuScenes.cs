// The menu scenes: Loading, MainMenu and WeaponSelectionScene, as Unity's scene files would hold them.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLoading()
    {
        Cam("Main Camera", tag: "MainCamera");
        var loading = Obj("Loading");
        // The three blocks sit at x -1.5, 0 and 1.5.
        for (int i = 0; i < 3; i++) AddSprite(Obj("Block" + (i + 1), loading, i * 1.5f - 1.5f, 0));
        loading.AddComponent<LoadingScript>();
    }

    // Menu camera: DialogButtons and the weapon shop look up the HUDCamera tag.
    static void MenuCameras()
    {
        Cam("Main Camera", tag: "MainCamera");
        Cam("HUDCamera", tag: "HUDCamera");
        // The button sound object is shared by every menu scene that calls this.
        Sound(Obj("ButtonSound"));
    }

    static void BuildMainMenu()
    {
        MenuCameras();
        var main = Obj("MainMenu");
        // The play, mode and store buttons stack down the centre; the five small buttons line up
        // at y -4, 3 apart.
        Button("PlayButton", main, 0, 2);
        Button("ModeButton", main, 0, 0.5f);
        Button("StoreButton", main, 0, -1);
        Button("more", main, -6, -4);
        Button("FeedbackButton", main, -3, -4);
        Button("RateusButton", main, 0, -4);
        Button("RestoreButton", main, 3, -4);
        Button("RemoveAdsButton", main, 6, -4);

        // Level selection starts inactive, so only the main menu and mode panels show at first.
        var levels = Obj("LevelSelection", active: false);
        // Twelve buttons in a 4-by-3 grid: x = col * 3 - 4.5 gives -4.5, -1.5, 1.5, 4.5, and y = 3
        // - row * 1.5 uses integer division for the row. For example, i = 6 gives col 1 and row 1,
        // so (-1.5, 1.5).
        for (int i = 1; i <= 12; i++)
            Button("MissionButton" + i, levels, (i - 1) % 4 * 3 - 4.5f, 3 - (i - 1) / 4 * 1.5f, tagging: i, tag: "Button");
        Button("GameStartButton", levels, 0, -3);
        // The locked-mission dialog sits inside level selection at z -1 and starts inactive.
        var locked = Obj("LockedMissionDialog", levels, 0, 0, -1, active: false);
        AddSprite(locked, 256, 128);
        Button("LockedOkButton", locked, 0, -1.5f);

        var modes = Obj("ModeSelection");
        var ms = modes.AddComponent<ModeSelection>();
        ms.CareerModeButton = Button("CareerModeButton", modes, 0, 1.5f).gameObject;
        ms.FreeModeButton = Button("FreeModeButton", modes, 0, 0).gameObject;
        ms.BackButton = Button("ModeBackButton", modes, 0, -2).gameObject;

        // In the main menu the shop starts inactive; the weapon selection scene builds it active.
        var shop = WeaponShop(false);
        var bg = Obj("LoadingBackground", active: false);
        AddSprite(bg, 960, 640);
        // Created after the panels so that ModeSelection's Start runs first, while its panel still shows.
        var sw = Switcher(main, levels, modes, shop, bg);

        // The exit dialog sits at the top level, outside the switcher's panels.
        var exit = Obj("ExitDialog", null, 0, 0, -1, active: false);
        AddSprite(exit, 256, 128);
        Button("YesButton", exit, -2, -1);
        Button("NoButton", exit, 2, -1);

        var manager = Obj("MenuManager");
        var mm = manager.AddComponent<MainMenuScript>();
        // This PurchaseHandler is separate from the one on the shop.
        mm.Ph = manager.AddComponent<PurchaseHandler>();
        mm.exitdialog = exit;
        mm.levelSelectionScene = levels;
        mm.MainMenuScene = main;
    }

    static void BuildWeaponSelection()
    {
        MenuCameras();
        var shop = WeaponShop(true);
        var menu = Obj("Menu", active: false);
        // One inactive placeholder fills all four non-shop slots, so each of those switcher fields
        // refers to the same object, parented four times.
        Switcher(menu, menu, menu, shop, menu);
    }

    static SceneSwitcher Switcher(GameObject main, GameObject levels, GameObject modes, GameObject shop, GameObject bg)
    {
        var go = Obj("SceneSwitcher");
        // Every panel is reparented under the switcher, whatever its active state.
        foreach (var p in new[] { main, levels, modes, shop, bg }) p.transform.parent = go.transform;
        var s = go.AddComponent<SceneSwitcher>();
        s.MainMenuScene = main; s.LevelSelectionScene = levels; s.ModeSelectionScene = modes;
        s.WeaponSelectionScene = shop; s.LoadingBackground = bg;
        return s;
    }

    static readonly string[] Weapons = { "Rifle", "Dragonov", "Hawk", "MK11", "Mini" };

    // The weapon shop panel; WeaponSelectionScript finds most of its parts by name in Start.
    static GameObject WeaponShop(bool active)
    {
        var shop = Obj("WeaponSelection", active: active);
        var ws = shop.AddComponent<WeaponSelectionScript>();
        shop.AddComponent<PurchaseHandler>();
        // All three arrays are sized from Weapons, so adding a name adds a label, image and power
        // bar.
        int n = Weapons.Length;
        ws.weaponsArray = new GameObject[n];
        ws.weaponsLabelButtons = new GameObject[n];
        ws.powerBarsArray = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            // With five weapons, the labels sit at x -6, -3, 0, 3 and 6.
            var label = Button("WeaponLabel" + i, shop, i * 3 - 6, 3.5f, tagging: i).gameObject;
            // Each label's highlight starts inactive and carries a DialogButton with the same
            // index.
            var hl = Obj("Highlight", label, 0, 0, 0, active: false);
            AddSprite(hl);
            hl.AddComponent<DialogButton>().Tagging = i;
            ws.weaponsLabelButtons[i] = label;
            // All weapon images share the spot (0, 1.5).
            ws.weaponsArray[i] = Obj(Weapons[i], shop, 0, 1.5f);
            AddSprite(ws.weaponsArray[i], 256, 128);
            // Power bars sit to the right at x 4 and start inactive.
            ws.powerBarsArray[i] = Obj("PowerBar" + i, shop, 4, 1.5f, active: false);
            AddSprite(ws.powerBarsArray[i], 32, 128);
        }
        Text("text_total_cash", shop, -6, 4.7f);
        Text("text_total_rank", shop, 6, 4.7f);
        // Locked and UnlockAll overlay the weapon image at z -0.5.
        AddSprite(Obj("Locked", shop, 0, 1.5f, -0.5f));
        AddSprite(Obj("UnlockAll", shop, 0, 1.5f, -0.5f), 256, 128);
        Button("PreviousButton", shop, -5, 1.5f, sx: 1);
        Button("NextButton", shop, 5, 1.5f, sx: 1);
        // text_Cost and text_Buy share one spot.
        Text("text_Cost", shop, 0, -0.5f);
        Text("text_Buy", shop, 0, -0.5f, "Unlock all weapons");
        Button("BuyButton", shop, 0, -2);
        Button("GunPassButton", shop, -5, -2);
        Button("GunpassBuyButton", shop, -2.5f, -2);
        Button("RestoreButton", shop, 5, -2);
        Button("SelectButton", shop, 2.5f, -2);
        // Select and Selected share one spot; Selected starts inactive.
        Button("SelectedButton", shop, 2.5f, -2, active: false);
        Button("BackButton", shop, -5, -4);
        Button("WeaponPlayButton", shop, 5, -4);
        // The not-enough-coins dialog sits in the shop at z -1 and starts inactive.
        var dialog = Obj("NotEnoughCoinsDialog", shop, 0, 0, -1, active: false);
        AddSprite(dialog, 256, 128);
        Button("OkButton", dialog, 0, -1.5f);
        return shop;
    }
}
