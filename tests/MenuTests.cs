// The start and its menus, settings buttons, menu texts.
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Presses Escape through the engine host and then runs two frames, so the menu change caused
    /// by the key has taken effect before the caller reads the scene again.
    /// </summary>
    static void Back() { EngineHost.PressKey(KeyCode.Escape); Game.Frames(2); }

    /// <summary>
    /// Creates a named object under parent. Unity counts an object under an inactive parent as
    /// inactive in the hierarchy, so a test can build a whole tree under an inactive root and start
    /// it all at once.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    [Fact]
    public void TapsAndBackKeyMoveBetweenMenus()
    {
        // Show returns the current menu as lines: a header such as "[MainMenu]", then one indented
        // "name: TEXT" line for each shown element.
        var s = Game.Start();
        Assert.Contains("  Play: PLAY", s.Show());
        s.Tap("Play");
        // The start menu lists exactly these four lines, so no main menu element stays visible
        // under it. The next line also checks that the Play object itself was switched off.
        Assert.Equal(new[] { "[StartMenu]", "  LevelName: HARBOUR", "  Race: RACE", "  StartMenuBack: BACK" }, s.Show());
        Assert.False(s.objects["Play"].activeSelf);
        Back();
        Assert.Equal("[MainMenu]", s.Show()[0]);
        s.Tap("GarageButton");
        // The garage is reached by a camera move, so the tap must leave the Garage menu as
        // CameraManager's current camera.
        Assert.True(CameraManager.instance.currentCamera == s.menus.Garage);
        Back();
        s.Tap("StoreButton");
        Assert.Contains("  SpecialOffer: SPECIAL OFFER", s.Show());
        // StoreBack and then Escape must together end on the main menu. The history test below
        // shows that Back at the main menu stays there, so the extra step cannot leave it.
        s.Tap("StoreBack");
        Back();
        Assert.Equal("[MainMenu]", s.Show()[0]);
        // Every test ends by checking that the engine host recorded no exception during the run.
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HistoryKeepsThreeMenusAndLoadsStartItAnew()
    {
        var s = Game.Start();
        var m = s.menus;
        // Each of the five changes from the main menu pushes the menu being left: MainMenu,
        // StartMenu, Garage, Store, then Tutorial. The history keeps only the last three, so
        // MainMenu and StartMenu drop out, and the loading menu is the current one rather than an
        // entry.
        foreach (var menu in new[] { m.StartMenu, m.Garage, m.Store, m.Tutorial, s.loading })
            m.ChangeMenu(menu);
        Assert.Equal(new[] { m.Garage, m.Store, m.Tutorial }, m.backList);
        // Backing out walks Tutorial, Store and Garage. The emptied history then leaves the main
        // menu, and a further Back stays on it. Each step must move the camera and currentMenu
        // together.
        foreach (var menu in new[] { m.Tutorial, m.Store, m.Garage, m.MainMenu, m.MainMenu })
        {
            m.Back();
            Assert.True(CameraManager.instance.currentCamera == menu && m.currentMenu == menu);
        }
        GameplayManager.Instance.gameplayOn = true;
        m.LoadSummaryScreen();
        Assert.False(GameplayManager.Instance.gameplayOn);
        Assert.Contains("  SummaryTitle: SUMMARY", s.Show());
        // After LoadMainMenu, Back must stay on the main menu, so loading the main menu leaves no
        // history to return through.
        m.LoadMainMenu();
        m.Back();
        Assert.True(m.currentMenu == m.MainMenu);
        // Race from the start menu opens the tutorial here, and Escape from it returns to the
        // start menu, so this path keeps the start menu in the history.
        s.Tap("Play");
        s.Tap("Race");
        Assert.True(CameraManager.instance.currentCamera == m.Tutorial);
        Back();
        Assert.Equal("[StartMenu]", s.Show()[0]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StartMenuShowsRaceOrLockedAndSwapsTheName()
    {
        var s = Game.Start();
        LevelsManager.Instance.currentLevel = s.Get<Level>("Airfield");
        s.Tap("Play");
        // Swap changes the name over several frames. One frame in, the text is still a mix of the
        // old and new names. Eight frames later the new name is in place, and Locked stands where
        // Race was.
        s.Get<TextSwap>("LevelName").Swap("AIRFIELD");
        Game.Frames(1);
        Assert.Equal("AARBOUR ", s.Get<TextMesh>("LevelName").text);
        Game.Frames(8);
        Assert.Equal(new[] { "[StartMenu]", "  LevelName: AIRFIELD", "  Locked: LOCKED", "  StartMenuBack: BACK" }, s.Show());
        s.Get<TextMesh>("LevelName").text = "";
        s.Get<TextSwap>("LevelName").Swap("");
        Game.Frames(1);
        // With ExtraFeeForUnlock set, reopening the start menu for the same level must offer Race
        // again.
        Season.ExtraFeeForUnlock = true;
        Back();
        s.Tap("Play");
        Assert.Contains("  Race: RACE", s.Show());

        var menu = s.menus.StartMenu;
        // StartPoint uses the default start position until gameplay_camera is set. Then it uses
        // the current level's startPoint, and it falls back to the default once that is null.
        Assert.True(menu.StartPoint == menu.DefaultStartPosition);
        menu.gameplay_camera = true;
        Assert.True(menu.StartPoint == s.objects["AirfieldStart"].transform);
        LevelsManager.CurrentLevel.startPoint = null;
        Assert.True(menu.StartPoint == menu.DefaultStartPosition);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ShowHideInMenuPopsWindowAnchorsRescalesAndTiles()
    {
        Game.Fresh();
        // The root stays inactive while the tree is built, so the dispatcher and the
        // ShowHideInMenu components only start once every field below them is set.
        var root = new GameObject("Root");
        root.SetActive(false);
        root.AddComponent<EventDispatcherMainMenu>();
        root.AddComponent<ExtraNotification>();
        var menu = Child("Menu", root);
        // Id 7 ties this menu to the OnShow(7) call below.
        menu.AddComponent<CameraMenuParametrs>().id = 7;
        var window = new GameObject("Window");
        window.SetActive(false);
        var anchored = new GameObject("Anchored");
        anchored.transform.position = new Vector3(5, 5, 5);
        anchored.transform.localScale = 3 * Vector3.one;
        anchored.SetActive(false);
        var e = Child("Element", menu);
        e.transform.localScale = new Vector3(2, 1, 1);
        var show = e.AddComponent<ShowHideInMenu>();
        show.windowToShow = window.AddComponent<ExtraNotificationWindow>();
        show.rescale = true;
        show.ObjectsToAnchor = new[] { anchored };
        var tile = Child("Tile", menu);
        tile.AddComponent<MeshRenderer>();
        var tiling = tile.AddComponent<ShowHideInMenu>();
        tiling.rescaleTile = true;
        tiling.aspect = 2;
        root.SetActive(true);

        // Showing menu 7 must open the window and activate the anchored object. It must also move
        // that object under the element, at the element's position, with a local scale of one. The
        // element must start from a thousandth of its set x scale (2 × 0.001 = 0.002).
        EventDispatcherMainMenu.Instance.OnShow(7);
        Assert.True(window.activeSelf && anchored.activeSelf && anchored.transform.parent == e.transform);
        Assert.True(anchored.transform.position == e.transform.position && anchored.transform.localScale == Vector3.one);
        Assert.Equal(0.002f, e.transform.localScale.x, 4);
        // Sixty frames later the element has grown back to its set x scale of 2.
        Game.Frames(60);
        Assert.Equal(2f, e.transform.localScale.x, 2);
        // With rescaleTile and aspect 2, the tile texture's scale keeps x at twice y, with x a
        // little above one.
        var ab = tile.renderer.material.GetTextureScale("_MainTex");
        Assert.Equal(2f, ab.x / ab.y, 3);
        Assert.InRange(ab.x, 1f, 1.06f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MusicExitQuitAndHornButtons()
    {
        var s = Game.Start();
        var music = s.Get<AudioSource>("SoundManager");
        Assert.True(music.isPlaying);
        // Turning music off must show it as off, store 0 under musicOn and stop the sound
        // manager's source.
        s.Tap("Music");
        Assert.Contains("  Music: MUSIC: off", s.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
        Assert.False(music.isPlaying);
        // The exit dialog is opened and the garage is reached before the horn is tried. One frame
        // later the horn tap must print its log line and play the horn source.
        s.Tap("Exit");
        s.Tap("GarageButton");
        Game.Frames(1);
        Assert.Contains("FDSFP", Game.Output(() => s.Tap("Horn")));
        Assert.True(s.Get<AudioSource>("Horn").isPlaying);
        // Escape must close the exit dialog, so Quit is no longer shown.
        Back();
        Assert.DoesNotContain("  Quit: QUIT", s.Show());
        s.Tap("Exit");
        // Quit must reach Application.Quit and set the host's quit flag.
        Assert.Contains("Application.Quit", Game.Output(() => s.Tap("Quit")));
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(EngineHost.Exceptions);

        // A fresh load with musicOn stored as 0 must come up with music off and its source silent,
        // so the setting is read back at load.
        Game.Fresh();
        PlayerPrefs.SetInt("musicOn", 0);
        s = MainMenuScene.Load();
        Game.Frames(30);
        Assert.Contains("  Music: MUSIC: off", s.Show());
        Assert.False(s.Get<AudioSource>("SoundManager").isPlaying);
    }

    [Fact]
    public void ChooserMultipleButtonAndOnEnableShow()
    {
        Game.Fresh();
        string log = "";
        // The first chooser keeps the default type and the second is set to PREVIOUS. Each has
        // both delegates set, so the log shows which one fires.
        var next = new GameObject("Next").AddComponent<NextPreviousChooser>();
        next.Next = () => log += "N";
        next.Previous = () => log += "x";
        var previous = new GameObject("Previous").AddComponent<NextPreviousChooser>();
        previous.type = NextPreviousChooserType.PREVIOUS;
        previous.Previous = () => log += "P";
        previous.Next = () => log += "y";
        var multiple = new GameObject("Multiple").AddComponent<MultipleButton>();
        multiple.functionButtons = new MenuButton[] { next, previous, new GameObject("None").AddComponent<NextPreviousChooser>() };
        // Touching the multiple button touches each listed button in order. The log "NP" shows
        // that each chooser called only the delegate of its type, and that the third chooser, with
        // no delegates, added nothing.
        multiple.OnTouch();
        Assert.Equal("NP", log);

        var target = new GameObject("Target");
        target.SetActive(false);
        var shower = new GameObject("Shower");
        shower.SetActive(false);
        var show = shower.AddComponent<OnEnableShow>();
        show.ObjectsToShow = new[] { target };
        // Enabling the shower must show the target. By default, disabling the shower leaves the
        // target shown; only with alsoHide does disabling hide it again.
        shower.SetActive(true);
        shower.SetActive(false);
        Assert.True(target.activeSelf);
        show.alsoHide = true;
        shower.SetActive(true);
        shower.SetActive(false);
        Assert.False(target.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TitlesTypeInTurnOnEveryShow()
    {
        var s = Game.Start();
        TextMesh title = s.Get<TextMesh>("Title"), subtitle = s.Get<TextMesh>("Subtitle");
        // Right after start the title is complete while the subtitle is still only partly typed.
        // Sixty frames later the subtitle is complete.
        Assert.Equal("MAIN MENU", title.text);
        Assert.Equal("PRI", subtitle.text);
        Assert.Equal("P", subtitle.transform.GetChild(0).GetComponent<TextMesh>().text);
        Game.Frames(60);
        Assert.Equal("PICK WHERE TO GO", subtitle.text);
        // Returning to the main menu types both again. Eight frames in, the title is partly typed
        // and the subtitle is still blank; the subtitle only starts once the title is done.
        s.Tap("Play");
        Back();
        Game.Frames(8);
        Assert.Equal("MAIIF", title.text);
        Assert.Equal("", subtitle.text);
        Game.Frames(30);
        Assert.StartsWith("P", subtitle.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CountersPricesAndCashTexts()
    {
        Game.Fresh();
        var g = new GameObject("Recount");
        g.SetActive(false);
        var recount = g.AddComponent<RecountText>();
        var price = Child("Price", g).AddComponent<PriceText>();
        price.price = 250;
        var amount = Child("Cash", g).AddComponent<CashText>();
        amount.type = ItemAmountType.AMOUNT;
        amount.amount = 5;
        // Each of the three objects gets a TextMesh before the root is activated, so the
        // components find their text when they start.
        foreach (var c in new Component[] { recount, price, amount })
            c.gameObject.AddComponent<TextMesh>();
        g.SetActive(true);
        // Counting from Run toward a goal of 7 goes one step per frame, so three frames give 3.
        // After ten more frames the goal is lowered to 5, and one frame later the text reads 6, so
        // it also steps down one at a time.
        recount.goal = 7;
        recount.Run();
        Game.Frames(3);
        Assert.Equal("3", recount.text.text);
        Assert.Equal("250 " + QuadStrings.cash, price.GetComponent<TextMesh>().text);
        // A new price shows at once, with no frame in between.
        price.price = 300;
        Assert.Equal("300 " + QuadStrings.cash, price.GetComponent<TextMesh>().text);
        Game.Frames(10);
        recount.goal = 5;
        Game.Frames(1);
        Assert.Equal("6", recount.text.text);
        var text = amount.GetComponent<TextMesh>();
        Assert.Equal(" 5 " + QuadStrings.cash, text.text);
        // In play mode a changed amount is not shown on the next frame. Only an edit-mode frame
        // rewrites the text, and it then shows the amount 8, not the cash value of 9.
        Score.cash = 9;
        amount.amount = 8;
        Game.Frames(1);
        Assert.Equal(" 5 " + QuadStrings.cash, text.text);
        EngineHost.RunFrames(1, editMode: true);
        Assert.Equal(" 8 " + QuadStrings.cash, text.text);
        Assert.Empty(EngineHost.Exceptions);
    }
}
