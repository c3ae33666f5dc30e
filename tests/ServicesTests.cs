/*
 * Checks the ad, Play Games and Facebook services against the test hooks of their plugins. The ad
 * tests cover interstitial order and fallback after a gameplay, no ads for paid users and rewarded
 * video callbacks. The Play Games tests cover sign-in, capped score caching and a kept refusal,
 * and the Facebook tests cover login, score upload, sharing and screenshot posting. Tests steer
 * the plugins with SetTest calls. They read the results from counters such as interstitialsShown
 * and from the log lines that Game.Output captures. The Facebook tests attach handlers to static
 * events and check that each answer comes exactly once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Board = PluginsConfiguration.Leaderboards;

public class ServicesTests
{
    /// <summary>
    /// Builds the PlayerPrefs key under which a board's top score is cached, from the board's
    /// Google id.
    /// </summary>
    static string Key(Board board) => "GPGLeaderboard_" + PluginsConfiguration.googleLeaderboards[board];

    [Fact]
    public void GameplayEndShowsTheInterstitialOfTheOrderFirstAndFallsBackToTheOther()
    {
        var scene = Game.Start();
        Game.FramesUntil(() => ResourcesManager.ready);
        // The Flurry session must already be started once resources are ready.
        Assert.True(FlurryAndroid.sessionStarted);

        // AdMob was preloaded at start (the order kept before the download starts with 'a').
        ResourcesData.intersitialsOrder.value = "as";
        // With no fill for later AdMob requests, the interstitial preloaded at start is still the
        // one shown first.
        AdMob.SetTestFill(false);
        scene.menus.LoadSummaryScreen();
        Assert.Equal((1, 0), (AdMob.interstitialsShown, Supersonic.interstitialsShown));

        // The next AdMob request found no fill: Supersonic is the fallback.
        scene.menus.LoadSummaryScreen();
        Assert.Equal((1, 1), (AdMob.interstitialsShown, Supersonic.interstitialsShown));

        // With order "sa", Supersonic goes first even though a fresh AdMob ad was preloaded, so
        // AdMob's count stays at 1.
        ResourcesData.intersitialsOrder.value = "sa";
        AdMob.SetTestFill(true);
        AdMobController.Instance.PreloadInterstitial();
        scene.menus.LoadSummaryScreen();
        Assert.Equal((1, 2), (AdMob.interstitialsShown, Supersonic.interstitialsShown));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PaidUserIsShownNoInterstitial()
    {
        Game.Fresh();
        // The paid flag is set before the scene loads. After that, neither order, nor either
        // controller's own ShowAd, may request or show an interstitial.
        GameSettings.IS_PAID_USER = true;
        var output = Game.Output(() =>
        {
            MainMenuScene.Load();
            Game.Frames(30);
            foreach (var order in new[] { "as", "sa" })
            {
                ResourcesData.intersitialsOrder.value = order;
                GameplayManager.Instance.EndGameplayInterestitialStuff();
                AdMobController.Instance.ShowAd();
                SupersonicController.Instance.ShowAd();
            }
        });
        Assert.DoesNotContain("AdMob: request", output);
        Assert.Equal((0, 0), (AdMob.interstitialsShown, Supersonic.interstitialsShown));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RewardedVideoAnswersWatchedOrFailedOnce()
    {
        Game.Start();
        int watched = 0, failed = 0;
        VideoAdsController.Instance.OnVideoWatched += () => watched++;
        VideoAdsController.Instance.OnVideoFailed += () => failed++;
        // A video must be available before the first show.
        Assert.True(VideoAdsController.IsAnyVideoAvailable);

        // A full view answers watched once. With the early-close hook, the next view answers
        // failed once and watched stays at 1.
        SupersonicController.Instance.ShowVideoAd();
        Assert.Equal((1, 0), (watched, failed));

        Supersonic.SetTestClosesEarly(true);
        SupersonicController.Instance.ShowVideoAd();
        Assert.Equal((1, 1), (watched, failed));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PlayGamesSignsInSubmitsShowsAndCachesCappedTopScores()
    {
        Game.Start();
        var gpg = GooglePlayServicesController.Instance;
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal(0, PlayerPrefs.GetInt("GPGDontAuthenticate", 0));

        // Scores go to two season boards and the none board. After the refresh, the first board
        // caches a capped value below the 9000000 submitted, and the second keeps 1234 as given.
        // season3 gets no key, and boards with nothing cached read "N/A".
        gpg.SaveLeadboard(Board.season1, 9000000);
        gpg.SaveLeadboard(Board.season2, 1234);
        gpg.SaveLeadboard(Board.none, 5);
        gpg.RefrashLeaderBoardsData();
        Assert.Equal("7096239", PlayerPrefs.GetString(Key(Board.season1)));
        Assert.Equal("1234", PlayerPrefs.GetString(Key(Board.season2)));
        Assert.False(PlayerPrefs.HasKey(Key(Board.season3)));
        Assert.Equal(new[] { "7096239", "1234", "N/A", "N/A" },
            new[] { gpg[Board.season1], gpg[Board.season2], gpg[Board.season3], gpg[Board.none] });

        // While signed in, both views must reach the plugin.
        var output = Game.Output(() => { gpg.ShowLeaderboards(); gpg.ShowAchievements(); });
        Assert.Contains("GPG: show leaderboards", output);
        Assert.Contains("GPG: show achievements", output);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DeclinedSignInIsKeptAndOnlyThePlayersRequestSignsInAgain()
    {
        Game.Fresh();
        // A declined sign-in is stored as GPGDontAuthenticate 1. While signed out, neither the
        // score submit nor the leaderboard view reaches the plugin.
        PlayGameServices.SetTestDeclinesSignIn(true);
        MainMenuScene.Load();
        Game.Frames(30);
        var gpg = GooglePlayServicesController.Instance;
        Assert.Equal(1, PlayerPrefs.GetInt("GPGDontAuthenticate"));
        var output = Game.Output(() => { gpg.SaveLeadboard(Board.season1, 500); gpg.ShowLeaderboards(); });
        Assert.DoesNotContain("GPG: submit score", output);
        Assert.DoesNotContain("GPG: show", output);
        Assert.False(PlayGameServices.isSignedIn());

        // The next launch keeps the refusal and the cached top score.
        Game.Fresh();
        PlayerPrefs.SetInt("GPGDontAuthenticate", 1);
        PlayerPrefs.SetString(Key(Board.season1), "4321");
        output = Game.Output(() => { MainMenuScene.Load(); Game.Frames(30); });
        gpg = GooglePlayServicesController.Instance;
        // That launch must not try to authenticate, yet the indexer still serves the cached score.
        Assert.DoesNotContain("GPG: authenticate", output);
        Assert.False(PlayGameServices.isSignedIn());
        Assert.Equal("4321", gpg[Board.season1]);

        // Achievements ask for sign-in first; the player's own sign-in clears the refusal.
        output = Game.Output(() => gpg.ShowAchievements());
        // The first call only signs in and clears the flag; only the second call shows the
        // achievements.
        Assert.DoesNotContain("GPG: show achievements", output);
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal(0, PlayerPrefs.GetInt("GPGDontAuthenticate"));
        Assert.Contains("GPG: show achievements", Game.Output(() => gpg.ShowAchievements()));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FacebookLoginUploadsTheHigherLocalScoreThenLoadsTheSortedLeaderboard()
    {
        Game.Start();
        var fb = FacebookController.Instance;
        // The two stored top scores add to 5000, above the 100 that Facebook has for the local
        // player, so the login uploads 5000.
        PlayerPrefs.SetInt("TopScore_0", 3000);
        PlayerPrefs.SetInt("TopScore_1", 2000);
        FB.SetTestScore("local-player", "Local Player", 100);
        FB.SetTestScore("ann", "Ann", 300);
        FB.SetTestScore("bob", "Bob", 9000);
        var logins = new List<bool>();
        int downloads = 0;
        FacebookController.OnLogIn += logins.Add;
        FacebookController.OnLeaderBoardsDownloaded += () => downloads++;

        // Asking for a score update before logging in makes the login answer true once and
        // download the leaderboard once.
        fb.ForceUpdateScoreWithLeaderboards();
        fb.LogIn();
        Assert.Equal(new[] { true }, logins);
        Assert.Equal(1, downloads);
        Assert.True(fb.localPlayerStats.isLocalPlayer);
        Assert.Equal(5000, fb.localPlayerStats.score);
        // The list is sorted by score, highest first, and holds only the other players.
        Assert.Equal(new[] { "Bob 9000", "Ann 300" }, fb.leaderboardsList.Select(p => p.name + " " + p.score));

        // A lower local score does not overwrite the one on Facebook.
        PlayerPrefs.SetInt("TopScore_0", 0);
        // The stored sum is now 2000, below 5000, so nothing is posted, yet the leaderboard is
        // still downloaded again.
        var output = Game.Output(() => fb.ForceUpdateScoreWithLeaderboards());
        Assert.DoesNotContain("FB: API POST", output);
        Assert.Equal(5000, fb.localPlayerStats.score);
        Assert.Equal(2, downloads);

        Texture2D picture = null;
        // Downloading a friend's picture must hand a texture to the callback.
        fb.DownloadPlayerPicture("ann", r => picture = r.Texture);
        Assert.NotNull(picture);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ShareLikeAndScorePictureLogInFirstAndAnswerOnce()
    {
        Game.Start();
        var fb = FacebookController.Instance;
        var answers = new List<string>();
        var output = Game.Output(() =>
        {
            // Each of the three actions must answer true exactly once and leave its own request in
            // the log: a feed post, a like on the fan page and a photo post.
            fb.ShareApplication(ok => answers.Add("share " + ok));
            fb.LikeFanPage(ok => answers.Add("like " + ok));
            fb.PostScore(ok => answers.Add("score " + ok));
            Game.Frames(2);
        });
        Assert.Equal(new[] { "share True", "like True", "score True" }, answers);
        Assert.Contains("FB: feed", output);
        Assert.Contains("FB: API POST /YOUR_FANPAGE_POST_ID/likes", output);
        Assert.Contains("FB: API POST me/photos", output);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ScreenshotIsPostedWithTheTypedMessageOrCancelled()
    {
        Game.Start();
        var fb = FacebookController.Instance;
        // The layout, with its preview, message and buttons, is built under an inactive root. The
        // root is then activated and the layout itself hidden, so the test can watch it being
        // shown.
        var root = new GameObject("Layouts");
        root.SetActive(false);
        GameObject Child(string name, GameObject parent) { var g = new GameObject(name); g.transform.parent = parent.transform; return g; }
        var layout = Child("CaptureScreenLayout", root).AddComponent<CaptureScreenLayout>();
        layout.preview = layout.gameObject.AddComponent<MeshRenderer>();
        layout.message = Child("Message", layout.gameObject).AddComponent<TextMesh>();
        layout.postButton = Child("Post", layout.gameObject).AddComponent<ButtonWithDelegate>();
        layout.cancelButton = Child("Cancel", layout.gameObject).AddComponent<ButtonWithDelegate>();
        root.SetActive(true);
        layout.gameObject.SetActive(false);

        var answers = new List<bool>();
        fb.captureScreenLayout = layout;
        // Two frames after PostScreenshot, the layout is shown with a preview as wide as the
        // screen. Post then posts a photo, hides the layout and answers true once.
        fb.PostScreenshot(answers.Add);
        Game.Frames(2);
        Assert.True(layout.gameObject.activeSelf);
        Assert.Equal(Screen.width, ((Texture2D)layout.preview.material.mainTexture).width);
        layout.message.text = "Look at my car";
        var output = Game.Output(() => layout.postButton.OnTouch());
        Assert.Contains("FB: API POST me/photos", output);
        Assert.False(layout.gameObject.activeSelf);
        Assert.Equal(new[] { true }, answers);

        // Cancelled: nothing is posted, and a later screenshot can be taken again.
        fb.captureScreenLayout = layout;
        // Cancel must post nothing, hide the layout and leave the answers unchanged, so a cancel
        // gives no answer.
        output = Game.Output(() => { fb.PostScreenshot(answers.Add); Game.Frames(2); layout.cancelButton.OnTouch(); });
        Assert.DoesNotContain("FB: API POST", output);
        Assert.False(layout.gameObject.activeSelf);
        Assert.Equal(new[] { true }, answers);
        fb.captureScreenLayout = layout;
        // A third screenshot must show the layout again.
        fb.PostScreenshot(answers.Add);
        Game.Frames(2);
        Assert.True(layout.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CancelledLoginAnswersFalseOnceAndDropsTheAction()
    {
        Game.Start();
        var fb = FacebookController.Instance;
        var answers = new List<bool>();
        var logins = new List<bool>();
        FacebookController.OnLogIn += logins.Add;
        // With the cancel hook, the login started by the share answers false once, to both the
        // share callback and OnLogIn, and the player stays logged out.
        FB.SetTestLoginCancels(true);
        fb.ShareApplication(answers.Add);
        Assert.Equal(new[] { false }, answers);
        Assert.Equal(new[] { false }, logins);
        Assert.False(FB.IsLoggedIn);

        // A later plain login does not share what the player gave up.
        FB.SetTestLoginCancels(false);
        // The later login reports true on OnLogIn, while the share callback hears nothing more.
        var output = Game.Output(() => fb.LogIn());
        Assert.DoesNotContain("FB: feed", output);
        Assert.Equal(new[] { false }, answers);
        Assert.Equal(new[] { false, true }, logins);
        Assert.Empty(EngineHost.Exceptions);
    }
}
