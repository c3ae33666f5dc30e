using UnityEngine;
using Soomla.Store;
using System.Collections;

/// <summary>
/// Store asset definitions; each item id must equal the matching productId in ShopController, since
/// both name the same store listing.
/// </summary>
class SoomlaImplementation : IStoreAssets
{
    /// <summary>
    /// Each pack grants 0 of the "cash" currency, so a purchase never changes that currency's
    /// balance here; the number given with PurchaseWithMarket is the listed price.
    /// </summary>
    public static VirtualCurrencyPack SMALL_SUPPLY = new VirtualCurrencyPack(
    "Small Supply",		                                                    // name
	    "",		                                                            // description
	    "com.ai.driftzone.small_supply",		                            // item id
	    0,		                                                            // number of currencies in the pack
	    "cash",
             new PurchaseWithMarket("com.ai.driftzone.small_supply", 0.99) // the way this virtual item is purchased

);
    /// <summary>
    /// Duplicates the item id above; both must stay in step.
    /// </summary>
    public const string small_supply_ID = "com.ai.driftzone.small_supply";

    public static VirtualCurrencyPack GOLD_STACK = new VirtualCurrencyPack(
"Gold Stack",		                                                    // name
    "T",		                                                            // description
    "com.ai.driftzone.gold_stack_2",		                            // item id
    0,		                                                            // number of currencies in the pack
    "cash",
         new PurchaseWithMarket("com.ai.driftzone.gold_stack_2", 1.99) // the way this virtual item is purchased
);
public const string gold_stack_2 = "com.ai.driftzone.gold_stack_2";

public static VirtualCurrencyPack TRUNK_FULL_OF_GOLD = new VirtualCurrencyPack(
"Trunk Full of Gold",		                                                    // name
	"",		                                                            // description
	"com.ai.driftzone.trunk_full_of_gold_2",		                            // item id
	0,		                                                            // number of currencies in the pack
	"cash",
        new PurchaseWithMarket("com.ai.driftzone.trunk_full_of_gold_2", 2.99) // the way this virtual item is purchased
);
public const string trunk_full_of_gold_2 = "com.ai.driftzone.trunk_full_of_gold_2";

public static VirtualCurrencyPack BIG_DELIVERY = new VirtualCurrencyPack(
"Big Delivery",		                                                    // name
	"",		                                                            // description
	"com.ai.driftzone.big_delivery_2",		                            // item id
	0,		                                                            // number of currencies in the pack
	"cash",
        new PurchaseWithMarket("com.ai.driftzone.big_delivery_2", 2.99) // the way this virtual item is purchased
 );
public const string big_delivery_2 = "com.ai.driftzone.big_delivery_2";

    public static VirtualCurrencyPack GOLDEN_VAULT = new VirtualCurrencyPack(
        "Golden Vault",                                                 // name
	        "",		                                                        // description
	        "com.ai.driftzone.golden_vault_2",                              // item id
	        0,		                                                        // number of currencies in the pack
	        "cash",
                    new PurchaseWithMarket("com.ai.driftzone.golden_vault_2", 2.99) // the way this virtual item is purchased
    );
    public const string golden_vault_2 = "com.ai.driftzone.golden_vault_2";


    public static VirtualCurrencyPack DIAMOND_PACK = new VirtualCurrencyPack(
        "Diamond Pack",                                                 // name
	        "",		                                                        // description
	        "com.ai.driftzone.diamond_pack",                                // item id
	        0,		                                                        // number of currencies in the pack
	        "cash",
                    new PurchaseWithMarket("com.ai.driftzone.diamond_pack", 2.99) // the way this virtual item is purchased
    );
    public const string diamond_pack = "com.ai.driftzone.diamond_pack";

    /// <summary>
    /// Must equal the currency item id named by every pack.
    /// </summary>
    public const string Cash = "cash";

    /// <summary>
    /// Its item id is the currency each pack refers to; changing one without the others leaves
    /// packs pointing at no currency.
    /// </summary>
    public static VirtualCurrency CASH = new VirtualCurrency(
            "Cash", // name
            "", // description
            "cash" // item id
    );



    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualCategory[] GetCategories()
    {
        // No categories and, below, no virtual goods are defined; only the currency packs are
        // sold.
        return new VirtualCategory[]
        {
           
        };
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[]{CASH};
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[]
		{SMALL_SUPPLY, GOLD_STACK, TRUNK_FULL_OF_GOLD, BIG_DELIVERY, GOLDEN_VAULT, DIAMOND_PACK};
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[]
        {
           
        };
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public int GetVersion()
    {
        return 0;
    }

    /// <summary>
    /// A simple static initializer.
    /// </summary>
    public static void Init()
    {
        // Assets are registered before the billing service starts in the background.
        SoomlaStore.Initialize(new SoomlaImplementation());
        SoomlaStore.StartIabServiceInBg();
    }

  
}
