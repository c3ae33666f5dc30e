/*
 * Xunit tests that drive the game's store through a scripted engine harness and check results in
 * captured log output, on-screen text, PlayerPrefs and static flags. They cover retried
 * product-data requests, price display, restoring owned purchases, what each pack grants when
 * bought, and how a Pack splits its price. Each test ends by asserting that the engine recorded no
 * exceptions.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using P = ShopController.ShopProductsEnum;

public class ShopTests
{
    /// <summary>
    /// Starts the game, opens the store and runs 30 frames while capturing log output; the lambda
    /// assigns the scene so it can be returned after Output finishes.
    /// </summary>
    static MainMenuScene Store(out string output)
    {
        MainMenuScene scene = null;
        output = Game.Output(() => { scene = Game.Start(); scene.Tap("StoreButton"); Game.Frames(30); });
        return scene;
    }

    [Fact]
    public void ProductDataRetriedThenPricesShownAndBoughtPacksGranted()
    {
        var scene = Store(out var output);
        // With no test products set, the request is logged ten times, ending at "attempt: 10", and
        // prices stay pending.
        Assert.Equal(10, Regex.Matches(output, "IAP: request product data").Count);
        Assert.Contains("attempt: 10", output);
        Assert.Contains("  smallSupply: pending...", scene.Show());
        var shop = ShopController.Instance;
        Assert.False(shop.productsDataDonwloaded);

        Game.Fresh();
        // Products and purchases are set before the menu reloads, so a single request succeeds
        // this time.
        IAP.SetTestProducts(new List<IAPProduct> { new IAPProduct { productId = shop.GetProductId(P.smallSupply), price = "$0.99" },
            new IAPProduct { productId = shop.GetProductId(P.diamondPack), price = "$59.99" }, new IAPProduct { productId = "unknown", price = "$1" } });
        // The purchased goldenVault is restored, adding 80000 to the starting 1000 for 81000 and
        // unlocking all rims; the refunded diamondPack is skipped, so ExtraFeeForUnlock stays
        // false.
        IAP.SetTestPurchasedItems(new List<GooglePurchase> {
            new GooglePurchase { productId = shop.GetProductId(P.goldenVault), purchaseState = GooglePurchase.GooglePurchaseState.Purchased },
            new GooglePurchase { productId = shop.GetProductId(P.diamondPack), purchaseState = GooglePurchase.GooglePurchaseState.Refunded } });
        output = Game.Output(() => { scene = MainMenuScene.Load(); Game.Frames(30); scene.Tap("StoreButton"); Game.Frames(30); });
        Assert.Single(Regex.Matches(output, "IAP: request product data"));
        // An unknown product ID is logged and skipped.
        Assert.Contains("no product found with product ID: unknown", output);
        var show = scene.Show();
        Assert.Contains("  smallSupply: $0.99", show);
        Assert.Contains("  diamondPack: $59.99", show);
        // goldStack was not among the test products, so it keeps its pending label.
        Assert.Contains("  goldStack: pending...", show);
        Assert.Equal(81000, PlayerPrefs.GetInt("cash"));
        Assert.True(RimsContainer.AllRims);
        Assert.False(Season.ExtraFeeForUnlock);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UnpaidTapGrantsNothingPaidTapGrantsThatPack()
    {
        var scene = Store(out _);
        // With no purchase answer set, the purchase fails, and cash, paid status and multiplier
        // stay unchanged.
        Assert.Contains("IAP - purchase failed: Store out of reach", Game.Output(() => scene.Tap("goldStack")));
        Assert.Equal(1000, Score.cash);
        Assert.False(GameSettings.IS_PAID_USER);
        Assert.Equal(1f, TimeControler.pernamentMultiplayer);

        IAP.SetTestPurchaseAnswer(true);
        // goldStack adds 5000 (1000 to 6000), sets the permanent multiplier to 4 and marks a paid
        // user.
        scene.Tap("goldStack");
        Assert.Equal((6000, 4f, true, false, false), (PlayerPrefs.GetInt("cash"), PlayerPrefs.GetFloat("pernamentMultiplayer"),
            PlayerPrefsX.GetBool("IS_PAID_USER", false), GameSettings.IS_HIGH_MONETIZATION_USER, PlayerPrefsX.GetBool("unlimited_time_shift", false)));
        scene.Tap("smallSupply"); // a smaller multiplier does not replace a bigger one
        Assert.Equal((8500, 4f), (Score.cash, TimeControler.pernamentMultiplayer));
        // trunkFullOfGold adds 10000 and turns on unlimited time shift.
        scene.Tap("trunkFullOfGold");
        Assert.Equal((18500, true, false, false), (Score.cash, PlayerPrefsX.GetBool("unlimited_time_shift", false), GameSettings.IS_HIGH_MONETIZATION_USER, RimsContainer.AllRims));
        // With the bonus flag on, bigDelivery adds 40000 and sets the high-monetization flag, but
        // not all rims.
        ShowBonus.IS_BONUS = true;
        scene.Tap("bigDelivery");
        Assert.Equal((58500, true, false), (Score.cash, PlayerPrefsX.GetBool("IS_HIGH_MONETIZATION_USER", false), RimsContainer.AllRims));
        ShowBonus.IS_BONUS = false;
        // goldenVault adds 80000 and unlocks all rims.
        scene.Tap("goldenVault");
        Assert.Equal((138500, true, false), (Score.cash, PlayerPrefsX.GetBool("have_all_rims", false), Season.ExtraFeeForUnlock));
        // diamondPack adds 200000 and sets ExtraFeeForUnlock.
        scene.Tap("diamondPack");
        Assert.Equal((338500, true), (PlayerPrefs.GetInt("cash"), PlayerPrefsX.GetBool("ExtraFeeForUnlock", false)));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PackSplitsItsPriceAndTiersGiveDollarAndEuro()
    {
        Game.Fresh();
        var parent = new GameObject("Packs");
        // The parent stays inactive while the fields are wired, so Pack's start-up callbacks run
        // only after activation.
        parent.SetActive(false);
        var go = new GameObject("Pack");
        go.transform.parent = parent.transform;
        var pack = go.AddComponent<Pack>();
        TextMesh Mesh(string name) { var m = new GameObject(name).AddComponent<TextMesh>(); m.transform.parent = pack.transform; return m; }
        pack.priceSmall = Mesh("Small"); pack.priceBig = Mesh("Big"); pack._text_val1 = Mesh("Cash");
        pack.price = 1299; pack._val1 = 2500;
        parent.SetActive(true);
        Game.Frames(1);
        // A price of 1299 is split into "12" for the big text and "99" for the small text.
        Assert.Equal(("99", "12", "2500"), (pack.priceSmall.text, pack.priceBig.text, pack._text_val1.text));
        Assert.Equal(("$0.99", "0.79€"), (Tiers.fromIOS[1].dolar, Tiers.fromIOS[1].euro));
        Assert.Empty(EngineHost.Exceptions);
    }
}
