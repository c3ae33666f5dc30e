/*
 * Checks the game's remote features across app starts: downloaded configuration values and their
 * kept copies, the promotion data and icon cache, the session minimum for promotion, the animated
 * more-games button and the more-games entry of the exit dialog. Device points PlayerPrefs at a
 * temporary file through the PLAYER_PREFS variable, so every start it runs shares stored values
 * until the file is deleted. Each start runs either with the web stub reachable or without it.
 * Asked reads how often a path was requested, so tests compare counts before and after a start
 * instead of absolute numbers. Two tests change static ResourcesData values and set them back at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static ResourcesData;

public class RemoteTests
{
    /// <summary>
    /// Key names the promoted game inside PlayerPrefs keys. Icon and Data are request paths counted
    /// by Asked, and Link is the log line expected when the link is opened.
    /// </summary>
    const string Key = "YOUR_PROMOTED_GAME_KEY", Url = "https://store.example/another-racing-game", Link = "Application.OpenURL: " + Url,
        Icon = "/promo-service.example/icon.png", Data = "/promo-service.example/getdata";

    /// <summary>
    /// Reads under a lock on the same dictionary; GetValueOrDefault gives 0 for a path never
    /// requested.
    /// </summary>
    static int Asked(string path) { lock (Game.Requests) return Game.Requests.GetValueOrDefault(path); }

    // Starts of one device: PlayerPrefs kept in a file from one start to the next.
    static void Device(Action<Action<bool>> starts)
    {
        var file = Path.GetTempPath() + Guid.NewGuid();
        Environment.SetEnvironmentVariable("PLAYER_PREFS", file);
        try
        {
            starts(server =>
            {
                Game.Fresh();
                // Without a server, the web stub variable is set so that downloads fail. The tests
                // see this as ready and dataDownloaded staying false.
                if (!server) Environment.SetEnvironmentVariable("STUB_WEB", "http://127.0.0.1:9");
                MainMenuScene.Load();
                Game.Frames(30);
            });
        }
        finally
        {
            // The finally clears the prefs variable and deletes the file even when an assertion
            // inside fails.
            Environment.SetEnvironmentVariable("PLAYER_PREFS", null);
            File.Delete(file);
        }
    }

    [Fact]
    public void ConfigReadAndKeptDefaultsStayWithoutServer()
    {
        Device(start =>
        {
            int updates = 0;
            // A first start without a server keeps the built-in defaults "as", 2 and 0.5, and
            // never becomes ready.
            start(false);
            Assert.True(ResourcesManager.first_inicialization);
            Assert.Equal(("as", 2, 0.5f, false, false), (intersitialsOrder.value, moreGamesButtonMinSession.value,
                moreGamesButtonProbability.value, ResourcesManager.ready, MoreGamesController.instance.dataDownloaded));
            Assert.Empty(EngineHost.Exceptions);

            Game.Fresh();
            // A fresh load that reaches the server fires OnResourcesUpdated once, takes the served
            // values and stores them in PlayerPrefs under "resource_" keys.
            ResourcesManager.OnResourcesUpdated += () => updates++;
            MainMenuScene.Load();
            Game.FramesUntil(() => ResourcesManager.ready);
            Game.Frames(30);
            Assert.True(ResourcesManager.ready_first_inicialization);
            Assert.Equal((1, "sa", 1, 0.75f, 0.3f, "sa", "true"), (updates, intersitialsOrder.value, moreGamesButtonMinSession.value,
                moreGamesButtonProbability.value, ourInsterestitialProbability.value,
                PlayerPrefs.GetString("resource_intersitialsOrder"), PlayerPrefs.GetString("resource_videoAccessChecking")));
            Assert.Empty(EngineHost.Exceptions);

            // Without a server again, the kept values "sa" and 1 are read back from those keys
            // while ready stays false. Three starts give three sessions, and only the first
            // counted as the first initialization.
            start(false);
            Assert.Equal(("sa", 1, 0.25f, false), (intersitialsOrder.value, moreGamesButtonMinSession.value,
                probabilityInapRecomendation.value, ResourcesManager.ready));
            Assert.Equal(3, GameSettings.NUMBER_OF_SESSIONS);
            Assert.Equal((false, true), (ResourcesManager.first_inicialization, ResourcesManager.ready_first_inicialization));
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void PromoIconCachedByTimestampAndSecondPromoDownloaded()
    {
        Device(start =>
        {
            int icons = Asked(Icon), promos = Asked("/drift-promo.example/driftpromo.png");
            // The first start downloads the icon and the second promo once each. It stores the
            // promotion timestamp and the icon height under keys ending in Key.
            start(true);
            var more = MoreGamesController.instance;
            Assert.True(more.dataDownloaded && more.drift2PromoDownloaded);
            Assert.Equal(("Another Racing Game", Url), (more.gameName, more.link));
            Assert.Equal((64, 128), (more.gameIcon.width, more.drift2Promo.height));
            Assert.Equal((icons + 1, promos + 1), (Asked(Icon), Asked("/drift-promo.example/driftpromo.png")));
            Assert.Equal(("1", 64), (PlayerPrefs.GetString("promotion_" + Key), PlayerPrefs.GetInt("icon_height_" + Key)));

            // The next start must load the 64 × 64 icon without requesting it again.
            start(true);
            more = MoreGamesController.instance;
            Assert.True(more.dataDownloaded);
            Assert.Equal((64, 64, icons + 1), (more.gameIcon.width, more.gameIcon.height, Asked(Icon)));

            // A stored timestamp that no longer matches makes the next start download the icon
            // again and store the served "1".
            PlayerPrefs.SetString("promotion_" + Key, "0");
            start(true);
            Assert.True(MoreGamesController.instance.dataDownloaded);
            Assert.Equal((icons + 2, "1"), (Asked(Icon), PlayerPrefs.GetString("promotion_" + Key)));
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void PromotionNeedsTheSessionMinimumAndDownloadsOnce()
    {
        var min = moreGamesButtonMinSession;
        var results = new List<bool>();
        // Each call resets the game, stores a session count, marks resources ready, sets the
        // minimum to 2 and subscribes results, and only then adds a controller.
        MoreGamesController Add(int sessions)
        {
            Game.Fresh();
            PlayerPrefs.SetInt("NUMBER_OF_SESSIONS", sessions);
            ResourcesManager.ready = true;
            min.value = 2;
            MoreGamesController.MoreGamesDownloaded += results.Add;
            return new GameObject("More").AddComponent<MoreGamesController>();
        }
        try
        {
            int data = Asked(Data);
            // With 0 sessions against a minimum of 2, the controller reports false once and
            // requests no data.
            Add(0);
            Game.Frames(10);
            Assert.Equal((false, 1, data), (results[0], results.Count, Asked(Data)));

            var more = Add(2);
            // With 2 sessions, two fetches lead to a single data request and a single true report.
            more.FetchMoreGamesData();
            Game.FramesUntil(() => more.dataDownloaded);
            more.FetchMoreGamesData();
            Game.Frames(10);
            Assert.Equal(new[] { false, true }, results);
            Assert.Equal(data + 1, Asked(Data));
            Assert.Empty(EngineHost.Exceptions);
        }
        finally { min.value = 2; }
    }

    [Fact]
    public void FunkyButtonPopsInSlidesAndOpensTheLink()
    {
        Game.Fresh();
        // One earlier gameplay is stored, and a probability of 1 makes the button choose the
        // new-game state.
        PlayerPrefs.SetInt("NUMBER_OF_TOTAL_GAMEPLAYS", 1);
        var scene = MainMenuScene.Load();
        Game.FramesUntil(() => ResourcesManager.ready);
        moreGamesButtonProbability.value = 1;
        Game.FramesUntil(() => MoreGamesController.instance.dataDownloaded);
        var button = scene.Get<MoreGamesFunkyButton>("MoreGames");
        GameObject O(string name) => scene.objects[name];
        var content = O("MoreGamesContent");
        Assert.Equal(MoreGamesFunkyButton.State.NEWGAME, button.StateGoal);
        // The button starts at 1.2 times its x scale and shows the downloaded icon.
        Assert.Equal(1.2f, button.transform.localScale.x, 3);
        Assert.Same(MoreGamesController.instance.gameIcon, O("PromoIcon").renderer.material.GetTexture("_MainTex"));
        float max = 0;
        // For sixty frames the content stays hidden, and a tap in this time opens no link.
        for (int i = 0; i < 60; i++) { Game.Frames(1); Assert.False(content.activeSelf); }
        Assert.Equal("", Game.Output(() => scene.Tap("MoreGamesButton")));
        // The content then pops in, overshooting to about 10.7 and settling at 1. The icon shows
        // first and the new-game label sixty frames later; only then does a tap open the link.
        for (int i = 0; i < 65; i++) { Game.Frames(1); max = Math.Max(max, content.transform.localScale.x); }
        Assert.InRange(max, 10.6f, 10.8f);
        Assert.Equal(1f, content.transform.localScale.x, 3);
        Assert.Equal((true, false, false), (O("PromoIcon").activeSelf, O("NewGame").activeSelf, O("MoreGamesSlide").activeSelf));
        Game.Frames(60);
        Assert.Equal((false, true), (O("PromoIcon").activeSelf, O("NewGame").activeSelf));
        Assert.Equal(Link, Game.Output(() => scene.Tap("MoreGamesButton")).Trim());

        // Switching to MOREGAMES must settle both scales at 1 and show the slide instead, and a
        // tap still opens the link.
        button.StateGoal = MoreGamesFunkyButton.State.MOREGAMES;
        Game.Frames(130);
        Assert.Equal((1f, 1f), (button.transform.localScale.x, (float)Math.Round(content.transform.localScale.x, 3)));
        Assert.Equal((false, false, true), (O("PromoIcon").activeSelf, O("NewGame").activeSelf, O("MoreGamesSlide").activeSelf));
        Assert.Equal(Link, Game.Output(() => scene.Tap("MoreGamesButton")).Trim());

        // With probability 0, re-enabling the button makes it pick NONE and keep the content
        // hidden. The value is set back to the default of 0.5 at the end.
        moreGamesButtonProbability.value = 0;
        button.StateGoal = MoreGamesFunkyButton.State.NEWGAME;
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        Game.Frames(130);
        Assert.Equal((MoreGamesFunkyButton.State.NONE, false), (button.StateGoal, content.activeSelf));
        Assert.Empty(EngineHost.Exceptions);
        moreGamesButtonProbability.value = 0.5f;
    }

    [Fact]
    public void ExitMenuShowsMoreGamesByGameSettings()
    {
        var scene = Game.Start();
        scene.Tap("Exit");
        // The exit dialog shows Quit once, plus a more-games entry that opens the link.
        Assert.Single(scene.Show().FindAll(l => l == "  Quit: QUIT"));
        Assert.Contains("  MoreGamesOnExit: MORE GAMES", scene.Show());
        Assert.Equal(Link, Game.Output(() => scene.Tap("MoreGamesOnExit")).Trim());

        // With SHOW_MOREGAMES_ON_EXIT at 0, reopening the dialog leaves only Quit.
        PlayerPrefs.SetInt("SHOW_MOREGAMES_ON_EXIT", 0);
        scene.objects["ExitDialog"].SetActive(false);
        scene.Tap("Exit");
        Assert.DoesNotContain("  MoreGamesOnExit: MORE GAMES", scene.Show());
        Assert.Single(scene.Show().FindAll(l => l == "  Quit: QUIT"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
