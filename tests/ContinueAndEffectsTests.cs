using System.Linq;
using UnityEngine;
using Xunit;
using N = NotificationTypeInMenu;
using static UnityEngine.EngineHost;

public class ContinueAndEffectsTests
{
    static int Ads => AdMob.interstitialsShown + Supersonic.interstitialsShown;

    /// <summary>
    /// activeSelf is the object's own flag and ignores its parents' state.
    /// </summary>
    static bool On(MainMenuScene s, string name) => s.objects[name].activeSelf;

    // A child, or an inactive root to fill before Awake.
    static GameObject Obj(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        else g.SetActive(false);
        return g;
    }

    // Whether the summary's chain shows its first object with this rule.
    static bool Shows(MainMenuScene s, N type)
    {
        s.Get<ObjectOfContinueMenu>("QUALIFICATION").type = type;
        // Reloading makes the chain choose again, so the answer reflects the type just set and the
        // current settings and prefs.
        s.menus.LoadSummaryScreen();
        return On(s, "QUALIFICATION");
    }

    [Fact]
    public void SummaryChainShowsAndTapsGoOn()
    {
        var s = Game.Start();
        PlayerPrefs.SetInt("TopScore_1", 20000);
        s.menus.LoadSummaryScreen();
        Assert.Equal(new[] { "[SummaryScreen]", "  SummaryTitle: SUMMARY", "  QUALIFICATION: QUALIFICATION" }, s.Show());
        // Showing the entry alone shows no ad and writes no qualification pref.
        Assert.Equal((0, 0), (Ads, PlayerPrefs.GetInt("qualification_Season 1")));

        // The title is hidden first so the next Show proves the tap brings it back along with the
        // DEFAULT entry.
        s.objects["SummaryTitle"].SetActive(false);
        Assert.True(s.Tap("QUALIFICATION"));
        Assert.Equal(new[] { "[SummaryScreen]", "  SummaryTitle: SUMMARY", "  DEFAULT: DEFAULT" }, s.Show());
        Assert.Equal(1, Ads);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void OneExtraAndEachTypesRule()
    {
        var s = Game.Start();
        s.Get<ObjectOfContinueMenu>("QUALIFICATION").isExtraObject = true;
        ResourcesData.probabilityInapRecomendation.value = 1;
        // BEST_CHOICE stays hidden with the starting count of gameplays since startup and shows
        // once that count is 4.
        Assert.False(Shows(s, N.BEST_CHOICE));
        GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP = 4;
        Assert.True(Shows(s, N.BEST_CHOICE));
        s.Tap("QUALIFICATION");
        Assert.True(On(s, "DEFAULT"));
        Assert.True(Shows(s, N.BEST_CHOICE));

        GameSettings.IS_HIGH_MONETIZATION_USER = true;
        ResourcesData.ourInsterestitialProbability.value = 4;
        Assert.True(Shows(s, N.ANOTHER_GAME));

        // ONLOW_TIMESHIFT shows once the timeShift pref is 4, hides when no video is ready, and
        // shows again when the video-access check is off.
        Assert.False(Shows(s, N.ONLOW_TIMESHIFT));
        PlayerPrefs.SetInt("timeShift", 4);
        Assert.True(Shows(s, N.ONLOW_TIMESHIFT));
        SupersonicController.Instance.videoReady = false;
        Assert.False(Shows(s, N.ONLOW_TIMESHIFT));
        ResourcesData.videoAccessChecking.value = false;
        Assert.True(Shows(s, N.ONLOW_TIMESHIFT));

        Assert.True(Shows(s, N.MOREGAMES));
        PlayerPrefs.SetInt("SHOW_MOREGAMES_AFTER_GAMEPLAY", 0);
        Assert.False(Shows(s, N.MOREGAMES));
        PlayerPrefs.SetInt("NUMBER_OF_TOTAL_GAMEPLAYS", 3);
        Assert.True(Shows(s, N.DRIFT_ZONE2));
        // Forty reloads must not all show DRIFT_ZONE2, so its rule includes a random draw.
        Assert.True(Enumerable.Range(0, 40).Count(i => Shows(s, N.DRIFT_ZONE2)) < 40);
        // Fifty-one reloads with type WEAPON show it only on the 5th and the 20th call.
        Assert.Equal(new[] { 5, 20 }, Enumerable.Range(1, 51).Where(i => Shows(s, N.WEAPON)));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void OldScoresAndNoticeSixTimes()
    {
        Game.Start();
        OldScoreMenu Menu()
        {
            var parent = Obj("Old");
            var menu = Obj("Menu", parent).AddComponent<OldScoreMenu>();
            menu.seasonsTextMeshes = Enumerable.Range(0, 3).Select(i =>
            {
                var mesh = Obj("S" + i, parent).AddComponent<TextMesh>();
                // Gives the uneven heights 0, -1 and -4, which the menu respaces to 0, -1 and -2
                // as checked below.
                mesh.transform.localPosition = Vector3.up * -i * i;
                return mesh;
            }).ToList();
            menu.totalScore = Obj("Total", parent).AddComponent<TextMesh>();
            menu.ToHideButton = Obj("Button", parent);
            parent.SetActive(true);
            Game.Frames(1);
            return menu;
        }
        Assert.False(Menu().ToHideButton.activeSelf);
        PlayerPrefs.SetInt("OldTopScore_0", 100);
        PlayerPrefs.SetInt("OldTopScore_2", 250);
        var old = Menu();
        // A season with no OldTopScore key reads 0, and the total is 100 + 0 + 250 = 350.
        Assert.Equal(new[] { "100", "0", "250" }, old.seasonsTextMeshes.Select(t => t.text));
        Assert.Equal(new[] { 0f, -1f, -2f }, old.seasonsTextMeshes.Select(t => t.transform.localPosition.y));
        Assert.Equal("350", old.totalScore.text);

        var holder = Obj("Switcher");
        var sw = holder.AddComponent<OldNewScoresSwitcher>();
        sw.OldScoresInfo = Obj("Info", holder);
        sw.Scores0 = Obj("Scores0", holder);
        sw.Scores1 = Obj("Scores1", holder);
        // The switcher counts activations: the info shows on the first six and Scores1 from the
        // seventh.
        for (int i = 1; i <= 7; i++)
        {
            holder.SetActive(true);
            Assert.Equal(i <= 6, sw.OldScoresInfo.activeSelf);
            Assert.Equal(i > 6, sw.Scores1.activeSelf);
            holder.SetActive(false);
        }
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void GraphicsByMemoryModeAndFrameTime()
    {
        var emitter = Game.Start().Get<ParticleEmitter>("PerformaceCheck");
        Assert.Equal(40, emitter.maxEmission);
        // The scene's emitter starts at 40; frames of 0.1 s bring it to 0 within 60 frames, and
        // 120 frames at 60 a second restore 40.
        FrameTime = 0.1f;
        Game.Frames(60);
        Assert.Equal(0, emitter.maxEmission);
        FrameTime = 1f / 60;
        Game.Frames(120);
        Assert.Equal(40, emitter.maxEmission);
        Assert.Empty(Exceptions);

        // Each row is memory size, GFXMode pref, whether frames are slow, and the maxEmission
        // expected after 120 frames; for example 4096 with mode 2 keeps 40 despite slow frames,
        // while 4096 with mode 7 gives 0.
        foreach (var (memory, mode, slow, max) in new[] { (256, 0, false, 0), (256, 3, false, 60), (4096, 2, true, 40), (4096, 7, false, 0) })
        {
            Game.Fresh();
            SystemMemorySize = memory;
            PlayerPrefs.SetInt("GFXMode", mode);
            var check = Obj("Gfx");
            check.AddComponent<PerformaceCheck>().particleEmiter = check.AddComponent<ParticleEmitter>();
            check.SetActive(true);
            if (slow) FrameTime = 0.1f;
            Game.Frames(120);
            Assert.Equal(max, check.GetComponent<ParticleEmitter>().maxEmission);
            Assert.Empty(Exceptions);
        }
    }

    [Fact]
    public void EffectsFrameByFrame()
    {
        Game.Fresh();
        var parent = Obj("Effects");
        var pulse = Obj("Pulse", parent).AddComponent<MeshRenderer>().gameObject.AddComponent<PulseButton>();
        pulse.renderer.material.color = new Color(0.2f, 0.4f, 0.6f, 1);
        pulse.offset = 3.14f;
        var osc = Obj("Oscilate", parent).AddComponent<Oscilate>();
        osc.to = new Vector3(0, 2, 0);
        osc.rotation = true;
        osc.rotationTo = new Vector3(0, 90, 0);
        var plane = Obj("Plane", parent).AddComponent<PlaneFly>();
        plane.speed = 1;
        plane.transform.localPosition = Vector3.right;
        var bar = Obj("Bar", parent).AddComponent<MeshRenderer>().gameObject.AddComponent<LoadingBar>();
        bar.color = new Color(1, 0, 0, 0.5f);
        bar.rotateSpeed = 180;
        var pop = Obj("Pop", parent);
        pop.transform.localScale = new Vector3(2, 2, 2);
        pop.AddComponent<RescaleOnEnable>();
        parent.SetActive(true);

        Game.Frames(15);
        Near(-2.5f, plane.transform.localPosition.z);
        Game.Frames(15);
        var color = pulse.renderer.material.color;
        Assert.Equal((0.2f, 0.4f, 0.6f), (color.r, color.g, color.b));
        Near(1, color.a);
        Near(0.9f, pulse.transform.localScale.x);
        Near(2, osc.transform.localPosition.y);
        Near(90, osc.transform.localRotation.eulerAngles.y);
        Assert.Equal(bar.color, bar.renderer.material.GetColor("_TintColor"));
        // The _Rotation matrix turns points about (0.5, 0.5): (1, 0.5) lies at offset (0.5, 0), a
        // quarter turn makes that (0, 0.5), giving (0.5, 1).
        var turned = bar.renderer.material.GetMatrix("_Rotation").MultiplyPoint3x4(new Vector3(1, 0.5f, 0));
        Assert.True(new Vector3(0.5f, 1, 0) == turned);

        Game.Frames(60);
        Near(0, pulse.renderer.material.color.a);
        Near(1.2f, pulse.transform.localScale.x);
        Assert.True(Vector3.right == plane.transform.localPosition);
        pop.SetActive(false);
        pop.SetActive(true);
        Game.Frames(2);
        Assert.True(Vector3.zero == pop.transform.localScale);
        pop.SetActive(false);
        pop.SetActive(true);
        // Tracks the largest scale over 30 frames: the pop must pass 2.2 before ending at exactly
        // its original 2.
        float most = 0;
        for (int i = 0; i < 30; i++, Game.Frames(1))
            most = Mathf.Max(most, pop.transform.localScale.x);
        Assert.True(most > 2.2f && new Vector3(2, 2, 2) == pop.transform.localScale);
        Assert.Empty(Exceptions);
    }

    static void Near(float expected, float actual) => Assert.Equal(expected, actual, 3);

    [Fact]
    public void VertexColorsHistogramDebugTexts()
    {
        Game.Fresh();
        var red = new Color(1, 0, 0);
        var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one * 7 } };
        mesh.colors = new[] { red, red };
        var rock = Obj("Rock");
        rock.AddComponent<MeshFilter>().sharedMesh = mesh;
        rock.AddComponent<RandomVertexColor>().color_mid = new Color(0.5f, 0.5f, 0.5f);
        rock.SetActive(true);
        Game.Frames(3);
        Assert.All(mesh.colors, c => Assert.Equal(red, c));
        // Play frames left the colors red; only an edit-mode frame recolors them into greys in [0,
        // 1), two distinct values for the two vertices.
        RunFrames(1, editMode: true);
        Assert.All(mesh.colors, c => Assert.True(c.r == c.g && c.g == c.b && c.r >= 0 && c.r < 1));
        Assert.Equal(2, mesh.colors.Distinct().Count());
        // Null empties the colors; setting refresh makes the next edit-mode frame fill one color
        // per vertex again.
        mesh.colors = null;
        rock.GetComponent<RandomVertexColor>().refresh = true;
        RunFrames(1, editMode: true);
        Assert.Equal(2, mesh.colors.Length);

        var log = Game.Output(() => { new GameObject("Bell").AddComponent<NormalnyRozklad>(); Game.Frames(1); });
        // Reads the component's log as one number per line: the counts add up to 1000 and the one
        // at index 4 is over ten times the first.
        var buckets = log.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
        Assert.Equal(1000, buckets.Sum(), 0);
        Assert.True(buckets[4] > 10 * buckets[0]);

        var holder = Obj("Debug");
        var debug = holder.AddComponent<DebugTextManager>();
        debug.debugTexts = new[] { Obj("Fps", holder).AddComponent<TextMesh>(), Obj("Gfx", holder).AddComponent<TextMesh>() };
        // Set while the holder is inactive; the check below shows this text is not kept.
        debug.SetText("hidden", 0);
        holder.SetActive(true);
        DebugTextManager.Instance.SetText("HIGH", 1);
        Assert.Equal(new[] { "", "HIGH" }, debug.debugTexts.Select(t => t.text));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void GameplayHelpers()
    {
        var s = Game.Start();
        TimeControler.BuyPernamentMultiplayer(2);
        var road = Obj("Road");
        var holder = Obj("Holder", road);
        var pumpkin = Obj("Pumpkin", holder).AddComponent<Pumpkin>().gameObject;
        var text = Obj("Text", road).AddComponent<OnTrigerEnterText>().gameObject;
        var mover = Obj("Mover", road).AddComponent<ParentToInStart>();
        mover.parent = holder.transform;
        road.SetActive(true);
        // The parent changes only after a frame runs, not on activation.
        Assert.Equal(road.transform, mover.transform.parent);
        Game.Frames(1);
        Assert.Equal(holder.transform, mover.transform.parent);

        SendTrigger(pumpkin, null);
        Assert.Equal(10f, TimeControler.gameplayTime);
        Assert.False(holder.activeSelf);
        SendTrigger(text, null);
        SendTrigger(text, null);
        Assert.True(Vector3.up * 2 == text.transform.position);

        // A second scene load ends with its Managers object destroyed, read through Unity's null
        // test, while the first scene keeps its own.
        Assert.True(MainMenuScene.Load().objects["Managers"] == null);
        Assert.True(s.objects["Managers"]);
        Assert.Empty(Exceptions);
    }
}
