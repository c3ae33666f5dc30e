/*
 * Checks the shop and tuning side of the game: cash and score, buying cars, rims, rim colours and
 * upgrades, stepping through rims and wheel sizes, and tuning stats. Each test starts from
 * Game.Start() or Game.Fresh() and ends by asserting that no exceptions were recorded. Purchases
 * are checked through the PlayerPrefs keys they write and through the cash line the scene shows.
 * Tests of what survives a restart run inside OnOneDevice, whose prefs file each later start reads
 * again while the rest is reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemsTests
{
    // PlayerPrefs kept in a file across Game.Start()s.
    static void OnOneDevice(Action run)
    {
        // GetTempFileName creates an empty file; deleting it keeps only a unique name, so the
        // first read finds no file and starts an empty store rather than parsing empty text as
        // JSON.
        var file = Path.GetTempFileName();
        File.Delete(file);
        Environment.SetEnvironmentVariable("PLAYER_PREFS", file);
        try { run(); }
        finally { Environment.SetEnvironmentVariable("PLAYER_PREFS", null); File.Delete(file); }
    }

    /// <summary>
    /// Splitting on single spaces turns the two leading spaces into two empty fields, so index 4 is
    /// the second word after "Cash:".
    /// </summary>
    static string Cash(MainMenuScene s) => s.Show().First(l => l.StartsWith("  Cash:")).Split(' ')[4];

    static Transform[] Wheels(MainMenuScene s, string car) => new[] { "FL", "FR", "RL", "RR" }.Select(w => s.objects[car + w].transform).ToArray();

    static void NoErrors() => Assert.Empty(EngineHost.Exceptions);

    [Fact]
    public void CashStartsAt1000AndEachChangeIsKeptAndShown()
    {
        var scene = Game.Start();
        Assert.Equal("1000", Cash(scene));
        // A change to cash shows at once, with no frame run in between.
        Score.cash += 500;
        Assert.Equal("1500", Cash(scene));
        var text = scene.Get<TextMesh>("Cash");
        // Once its object is destroyed the text keeps its last value, and later cash changes must
        // not log an error for it.
        UnityEngine.Object.Destroy(text.gameObject);
        Score.cash = 7;
        Assert.Contains(" 1500 ", text.text);
        NoErrors();
    }

    [Fact]
    public void PaidBonusIsGrantedOnceAndKept() => OnOneDevice(() =>
    {
        Game.Fresh();
        GameSettings.IS_PAID_USER = true;
        // The paid bonus of 200000 is added to the starting 1000.
        Assert.Equal("201000", Cash(Game.Start()));
        Game.Start();
        Assert.Equal(201000, Score.cash);
        Score.cash = 100;
        // Later starts neither grant the bonus again nor undo a lowered balance.
        Game.Start();
        Assert.Equal(100, Score.cash);
        NoErrors();
    });

    [Fact]
    public void ScoreSumsTopScoresOfSeasonsThatCount()
    {
        Game.Start();
        var seasons = LevelsManager.Instance.seasons;
        PlayerPrefs.SetInt("TopScore_0", 100);
        PlayerPrefs.SetInt("TopScore_1", 20000);
        PlayerPrefs.SetInt("TopScore_2", 3000);
        // The three top scores add up: 100 + 20000 + 3000 = 23100.
        Assert.Equal(23100, Score.score);
        Assert.True(seasons[2].Unlocked);
        // Changing leaderboards and levels changes which seasons count, dropping the sum to 3100
        // and locking season 2.
        seasons[2].leaderboard = PluginsConfiguration.Leaderboards.none;
        seasons[0].leaderboard = seasons[3].leaderboard;
        seasons[0].levels.Add(seasons[3].levels[0]);
        Assert.Equal(3100, Score.score);
        Assert.False(seasons[2].Unlocked);
        NoErrors();
    }

    [Fact]
    public void BuyingACarChargesSavesAndUnlocksItsAchievement()
    {
        // Signed out of Play Games: the unlock is dropped, and given again by a purchase after sign-in.
        Game.Fresh();
        PlayerPrefs.SetInt("GPGDontAuthenticate", 1);
        var scene = MainMenuScene.Load();
        Game.Frames(30);
        var cars = scene.Get<CarMain>("CarMain").cars;
        Score.cash = 20000;
        var output = Game.Output(() => Assert.True(cars[1].Buy()));
        // Buying car 1 took 5000 of the 20000.
        Assert.Equal("15000", Cash(scene));
        Assert.Equal(1, PlayerPrefs.GetInt("pos_car_-1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("soc_-1car_-1"));
        Assert.DoesNotContain("unlock achievement", output);
        GooglePlayServicesController.Instance.Authenticate();
        output = Game.Output(() => { Assert.True(cars[2].Buy()); Assert.True(cars[1].Buy()); });
        Assert.Equal(0, Score.cash);
        Assert.Contains("unlock achievement YOUR_GOOGLE_ACHIEVEMENT_TRUCK", output);
        Assert.Contains("unlock achievement YOUR_GOOGLE_ACHIEVEMENT_NEW_CAR", output);
        NoErrors();
    }

    [Fact]
    public void BuyRefusesShortCashAndTakesTheSalePrice()
    {
        Game.Start();
        var rim = RimsContainer.Instance.groupe_of_rims[1].objects_in_group[2];
        Score.cash = 1999;
        Assert.False(rim.Buy());
        Assert.Equal(1999, Score.cash);
        Assert.False(rim.possesion);
        // A refused purchase writes no key, so the default -1 comes back.
        Assert.Equal(-1, PlayerPrefs.GetInt("soc_0rims_1", -1));
        rim.is_on_sale = true;
        Assert.True(rim.Buy());
        // On sale the rim cost 1999 - 999 = 1000.
        Assert.Equal(999, Score.cash);
        Assert.Equal(1, PlayerPrefs.GetInt("pos_rims_1_2"));
        Assert.Equal(2, PlayerPrefs.GetInt("soc_0rims_1"));
        NoErrors();
    }

    [Fact]
    public void BoughtUpgradeIsKeptForItsCarAndShowsItsMeshes()
    {
        var scene = Game.Start();
        var meshes = new[] { new GameObject("Bumper"), new GameObject("Skirt") };
        var upgrade = new CarUpgrade { car = scene.Get<CarParametrs>("Coupe"), id_prefs = 2, price = 300, height = 0.2f, meshes = meshes };
        Assert.True(upgrade.Buy());
        Assert.Equal(1, PlayerPrefs.GetInt("pos_car_upgrade_1_2"));
        Assert.Equal(2, PlayerPrefs.GetInt("soc_0car_upgrade_1"));
        // Hide and Show switch every listed mesh, and Show also sets the shared currentY to the
        // upgrade's height.
        upgrade.Hide();
        Assert.All(meshes, m => Assert.False(m.activeSelf));
        upgrade.Show();
        Assert.All(meshes, m => Assert.True(m.activeSelf));
        Assert.Equal(0.2f, CarUpgrade.currentY);
        NoErrors();
    }

    [Fact]
    public void RimsAreSortedAndLinkedToTheirGroups()
    {
        Game.Fresh();
        var holder = new GameObject("Holder");
        holder.SetActive(false);
        var rims = holder.AddComponent<RimsContainer>();
        foreach (int g in new[] { 6, 5 })
            rims.groupe_of_rims.Add(new RimsGroup { id_menu = g, id_prefs = g, objects_in_group = { new Rim { id_menu = 2, id_prefs = 2 }, new Rim { id_menu = 1, id_prefs = 1 } } });
        // Activation sorts the groups by id, 5 before 6, and the rims inside each, so rim 1 comes
        // first in group 6 though it was added second.
        holder.SetActive(true);
        Assert.Equal(new[] { 5, 6 }, rims.groupe_of_rims.Select(g => g.id_prefs));
        Assert.Equal("pos_rims_6_1", rims.groupe_of_rims[1].objects_in_group[0].playerPreffsStringPossesion);
        NoErrors();
    }

    [Fact]
    public void GarageRimButtonsPutTheRimOnEveryWheel()
    {
        var scene = Game.Start();
        scene.Tap("GarageButton");
        Game.Frames(30);
        var silver = RimsColorContainer.Instance.colors[0].material;
        // Each pair is a button and the rim expected after it: stepping past Rim02 enters the next
        // group at Rim10, and stepping back returns to Rim02.
        foreach (var (tap, rim) in new[] { ("NextRim", "Rim01"), ("NextRim", "Rim02"), ("NextRim", "Rim10"), ("PreviousRim", "Rim02") })
        {
            Assert.True(scene.Tap(tap));
            Game.Frames(1);
            foreach (var wheel in Wheels(scene, "Hatchback"))
            {
                // Each step leaves exactly one clone under every wheel, at scale 0.9 with the
                // silver colour and the first WheelMesh.
                var clone = Assert.Single(wheel.Cast<Transform>());
                Assert.Equal(rim + "(Clone)", clone.name);
                Assert.Equal(0.9f, clone.localScale.x, 4);
                Assert.Same(silver, clone.GetComponent<MeshRenderer>().sharedMaterial);
                Assert.Same(RimsContainer.Instance.WheelMesh[0], wheel.GetComponent<MeshFilter>().mesh);
            }
        }
        // Browsing rims buys nothing, so this key stays unset.
        Assert.Equal(-1, PlayerPrefs.GetInt("soc_0rims_0", -1));
        NoErrors();
    }

    [Fact]
    public void ChosenRimSizeAndColourComeBackAfterAStart() => OnOneDevice(() =>
    {
        Game.Start();
        RimsContainer.Instance.Next();
        Assert.True(RimsColorContainer.Instance.colors[1].Buy());
        RimsContainer.AllRims = true;
        Game.Start();
        var rims = RimsContainer.Instance;
        Assert.True(rims.GetPlayerItem().possesion);
        for (int i = 0; i < 4; i++) rims.Next();
        rims.NextSize();
        // After the restart the rim, its size and its colour all come back: Rim11 at scale 1 in
        // colour 1.
        var scene = Game.Start();
        rims = RimsContainer.Instance;
        Assert.Same(rims.groupe_of_rims[1].objects_in_group[1], rims.currentRim);
        var fl = Wheels(scene, "Hatchback")[0].GetChild(0);
        Assert.Equal("Rim11(Clone)", fl.name);
        Assert.Equal(1f, fl.localScale.x, 4);
        Assert.Same(RimsColorContainer.Instance.colors[1].material, fl.GetComponent<MeshRenderer>().sharedMaterial);
        NoErrors();
    });

    [Fact]
    public void RimsStepOnlyThroughListedGroupsAndSizesWrap()
    {
        var scene = Game.Start();
        var rims = RimsContainer.Instance;
        // With only group 0 listed, stepping back from Rim00 wraps to Rim02 and forward returns to
        // Rim00.
        rims.ids_groups = new List<int> { 0 };
        rims.Previous();
        Assert.Equal("Rim02", rims.currentRim.rim.name);
        rims.Next();
        Assert.Equal("Rim00", rims.currentRim.rim.name);
        // Sizes wrap as well: back from 0 gives size 2, scale 1.1, and forward from 2 gives 0.
        rims.PreviousSize();
        Assert.Equal(2, PlayerPrefs.GetInt("car_wheelsize0"));
        Assert.Equal(1.1f, Wheels(scene, "Hatchback")[3].GetChild(0).localScale.x, 4);
        rims.NextSize();
        Assert.Equal(0, rims.wheelId);
        NoErrors();
    }

    [Fact]
    public void TuningStepsReachTheCarPrefsAndBar()
    {
        var scene = Game.Start();
        var holder = new GameObject("Bars");
        holder.SetActive(false);
        var bar = new GameObject("BrakesBar").transform;
        bar.parent = holder.transform;
        bar.gameObject.AddComponent<Bar_CarStats>().stat = CarStatEnum.Brakes;
        holder.SetActive(true);
        // The bar's width equals the brake stat's relative value, and the brake factor is 4 + 16
        // times it: 0.14 gives 6.24, one step up to 0.22 gives 7.52.
        Assert.Equal(0.14f, bar.localScale.x, 4);
        CurrentCar.car.CarStat(CarStatEnum.Brakes).Increse();
        Assert.Equal(7.52f, CurrentCar.carControl.brakeForceFactor, 4);
        Assert.Equal(0.22f, PlayerPrefs.GetFloat("cs0t4"), 4);
        Assert.Equal(0.22f, bar.localScale.x, 4);
        CurrentCar.car.CarStat(CarStatEnum.AxisWidth).Increse();
        CurrentCar.car.CarStat(CarStatEnum.NegativeComber).Decrese();
        var wheels = Wheels(scene, "Hatchback");
        Assert.Equal(-0.81f, wheels[0].localPosition.x, 4);
        Assert.Equal(0.21f, CurrentCar.carControl.Negatyw, 4);
        CurrentCar.car.ResetStats();
        Assert.Equal(6.24f, CurrentCar.carControl.brakeForceFactor, 4);
        Assert.Equal(0.14f, bar.localScale.x, 4);
        var coupe = scene.Get<CarMain>("CarMain").cars[1];
        Score.cash = 5000;
        Assert.True(coupe.Buy());
        coupe.Setup();
        // Setting up the coupe shows its own brake value, 0.2426, on the bar.
        Assert.Equal(0.2426f, bar.localScale.x, 4);
        NoErrors();
    }

    [Fact]
    public void TuningStaysInRangeFollowsHpAndIsKeptPerCar() => OnOneDevice(() =>
    {
        var cars = Game.Start().Get<CarMain>("CarMain").cars;
        var motor = cars[0].CarStat(CarStatEnum.Motor);
        Assert.Equal(228.8f, cars[0].hp, 3);
        motor.Decrese();
        Assert.Equal(0f, motor.relativeValue);
        for (int i = 0; i < 30; i++) motor.Increse();
        // Thirty steps up stop at the upper bound 1, where hp is 520 and motorMax 2.5.
        Assert.Equal(1f, motor.relativeValue);
        Assert.Equal(520f, cars[0].hp, 3);
        Assert.Equal(2.5f, CurrentCar.carControl.motorMax, 4);
        cars = Game.Start().Get<CarMain>("CarMain").cars;
        // After a restart the first car's motor is still at 1, while the coupe keeps its starting
        // brake value.
        Assert.Equal(1f, cars[0].CarStat(CarStatEnum.Motor).relativeValue);
        Assert.Equal(0.2426f, cars[1].CarStat(CarStatEnum.Brakes).relativeValue, 4);
        NoErrors();
    });

    [Fact]
    public void SetupShowsTheChosenCarAtTheCurrentCameraStart() => OnOneDevice(() =>
    {
        Game.Fresh();
        var scene = MainMenuScene.Load();
        // Moved before any frame runs, so the startup placement puts the hatchback here.
        scene.objects["MainMenuStart"].transform.position = new Vector3(5, 0, 0);
        Game.Frames(30);
        var cars = scene.Get<CarMain>("CarMain").cars;
        Assert.Equal(new Vector3(5, 0, 0), scene.objects["Hatchback"].transform.position);
        scene.Tap("GarageButton");
        Score.cash = 5000;
        Assert.True(cars[1].Buy());
        // Moved after entering the garage; Setup then places the coupe at the garage start.
        scene.objects["GarageStart"].transform.position = new Vector3(7, 0, 0);
        cars[1].Setup();
        Assert.Same(cars[1], CurrentCar.car);
        Assert.False(scene.objects["Hatchback"].activeSelf);
        Assert.Equal(new Vector3(7, 0, 0), scene.objects["Coupe"].transform.position);
        Assert.Equal(new Vector3(300, 0, 0), scene.objects["CameraManager"].transform.position);
        // The coupe's brake factor follows the same 4 + 16 rule from its stored 0.2426.
        Assert.Equal(0.2426f * 16 + 4, scene.Get<CarControl>("Coupe").brakeForceFactor, 4);
        Assert.Equal("Rim00(Clone)", Wheels(scene, "Coupe")[0].GetChild(0).name);
        // A restart on the same device keeps the coupe as the chosen car.
        scene = Game.Start();
        Assert.True(scene.objects["Coupe"].activeSelf);
        Assert.False(scene.objects["Hatchback"].activeSelf);
        NoErrors();
    });
}
