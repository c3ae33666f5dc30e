/*
 * Keeps a static product catalog keyed by ShopProductsEnum, holding each store ID, consumable
 * flag, displayed price and reward action. Awake initializes the IAP plugin and Start requests
 * product data. OnRequestProductCompleted copies store prices into the catalog and retries a null
 * reply until ten requests in all have been made. It then raises OnProductsDataDownloaded and
 * replays purchases the plugin reports as Purchased. ConsumeProduct, by enum or by store ID, runs
 * the reward action and raises OnConsumed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopController : SingletonBehaviour<ShopController>
{
    public enum ShopProductsEnum
    {
        smallSupply, goldStack, trunkFullOfGold, bigDelivery, goldenVault, diamondPack
    }



    /// <summary>
    /// Both actions start as empty delegates, so calling them with no subscribers does nothing
    /// instead of throwing.
    /// </summary>
    public Action OnProductsDataDownloaded = delegate { };
    public Action OnConsumed = delegate { };
    [HideInInspector]
    public bool productsDataDonwloaded;
    public bool showDebug;

    internal class ShopProduct
    {
        public string productId;
        public bool consumable;
        public VoidDelegate OnPurchase;
        /// <summary>
        /// Placeholder that buttons show until a store price is copied in; it stays for any product
        /// the store does not return.
        /// </summary>
        public string price = "pending...";

        public delegate void VoidDelegate();
    }

    static readonly string iapPrefix = "com.ai.driftzone.";

    /// <summary>
    /// Static, so prices written by OnRequestProductCompleted last for the whole session. Every
    /// reward action sets the paid-user flag and adds cash, and the larger packs also set the
    /// high-monetization flag and unlock features.
    /// </summary>
    static readonly Dictionary<ShopProductsEnum, ShopProduct> shopProducts = new Dictionary<ShopProductsEnum, ShopProduct>
    {
        {
            ShopProductsEnum.smallSupply,
            new ShopProduct
            {
               productId = iapPrefix + "small_supply" ,
                consumable = true,
                OnPurchase = ()=> 
                {
                   
                    GameSettings.IS_PAID_USER = true;

                    Score.cash += 2500;
                    TimeControler.BuyPernamentMultiplayer(2f);
                }
            }
        },
        {
            ShopProductsEnum.goldStack,
            new ShopProduct
            {
                productId = iapPrefix + "gold_stack_2" ,
                consumable = true,
                OnPurchase = ()=> 
                {
                    GameSettings.IS_PAID_USER = true;
                  
                    Score.cash += 5000;
                    TimeControler.BuyPernamentMultiplayer(4f);
                }
            }
        },
        {
            ShopProductsEnum.trunkFullOfGold,
            new ShopProduct
            {
                productId = iapPrefix + "trunk_full_of_gold_2" ,
                consumable = true,
                OnPurchase = ()=> 
                {
                    GameSettings.IS_PAID_USER = true;
                  
                    Score.cash += 10000;
                    TimeControler.unlimited_time_shift = true;
                }
            }
        },
        {
            ShopProductsEnum.bigDelivery,
            new ShopProduct
            {
                productId = iapPrefix + "big_delivery_2" ,
                consumable = true,
                OnPurchase = ()=> 
                {
                    GameSettings.IS_PAID_USER = true;
                    GameSettings.IS_HIGH_MONETIZATION_USER = true;

                    // With the bonus active this pack gives 10000 + 30000 = 40000 cash instead of
                    // 30000.
                    if(ShowBonus.IS_BONUS)
                    {
                        Score.cash += 10000;
                    }

                    Score.cash += 30000;
                    TimeControler.unlimited_time_shift = true;
                }
            }
        },
        {
            ShopProductsEnum.goldenVault,
            new ShopProduct
            {
                productId = iapPrefix + "golden_vault_2" ,
                consumable = true,
                OnPurchase = ()=> 
                {
                    GameSettings.IS_PAID_USER = true;
                    GameSettings.IS_HIGH_MONETIZATION_USER = true;

                    // With the bonus active this pack gives 30000 + 80000 = 110000 cash instead of
                    // 80000.
                    if(ShowBonus.IS_BONUS)
                    {
                        Score.cash += 30000;
                    }

                    Score.cash += 80000;
                    TimeControler.unlimited_time_shift = true;
                    RimsContainer.AllRims = true;
                }
            }
        },
        {
            ShopProductsEnum.diamondPack,
            new ShopProduct
            {
                productId = iapPrefix + "diamond_pack" ,
                consumable = true,
                OnPurchase = ()=> 
                {
                    GameSettings.IS_PAID_USER = true;
                    GameSettings.IS_HIGH_MONETIZATION_USER = true;

                    Score.cash += 200000;
                    TimeControler.unlimited_time_shift = true;
                    RimsContainer.AllRims = true;
                    Season.ExtraFeeForUnlock = true;
                }
            }
        },
    };

    void Awake()
    {
        IAP.init(PluginsConfiguration.googlePublicKey);
    }

    void Start()
    {
        // The same ID list is passed for both ID arguments.
        IAP.requestProductData(ProductIdsToArray(), ProductIdsToArray(), OnRequestProductCompleted);
    }

    int requestsAttempts = 0;

    void OnRequestProductCompleted(List<IAPProduct> products)
    {
        if (products == null)
        {
            // The counter is never reset, so a run makes at most ten requests. Start sends the
            // first, and nulls trigger retries while the count after incrementing is 1 to 9.
            requestsAttempts++;

            if (showDebug)
            {
                Debug.Log("GPG products data was null, attempt: " + requestsAttempts);
            }
            if (requestsAttempts < 10)
            {
                IAP.requestProductData(ProductIdsToArray(), ProductIdsToArray(), OnRequestProductCompleted);
            }
            return;
        }

        if (showDebug)
        {
            Debug.Log("GPG OnRequestProductCompleted " + (products == null));
            Debug.Log("GPG " + products.ToString());
            Debug.Log("GPG products count " + products.Count);
        }

        foreach (IAPProduct product in products)
        {
            bool productFound = false;

            if (showDebug)
            {
                Debug.Log("GPG received product: " + product.productId + " " + product.price);            
            }

            // Linear search by store ID. A returned ID that matches no catalog entry is only
            // logged and changes no price.
            foreach (ShopProduct shopProduct in shopProducts.Values)
            {
                if (shopProduct.productId == product.productId)
                {
                    shopProduct.price = product.price;
                    productFound = true;
                    break;
                }
            }
            if (!productFound)
            {
                if (showDebug)
                {
                    Debug.Log("IAP OnRequestProductData: something went terribly wrong, no product found with product ID: " + product.productId);
                }
            }
        }

        // This log and everything after it run even when some products were unmatched, and the log
        // is not gated by showDebug.
        Debug.Log("GPG Products data downloaded");
        productsDataDonwloaded = true;
        OnProductsDataDownloaded();

        // Each item the plugin lists as Purchased has its reward run here through the string
        // overload of ConsumeProduct; IDs not in the catalog do nothing.
        foreach (GooglePurchase purchase in IAP.androidPurchasedItems)
        {
            if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                ConsumeProduct(purchase.productId);
            }
        }
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for an enum value with no catalog entry; all six
    /// current values have one.
    /// </summary>
    public string GetPrice(ShopProductsEnum product)
    {
        return shopProducts[product].price;
    }

    /// <summary>
    /// The order follows the dictionary's enumeration of the catalog values.
    /// </summary>
    string[] ProductIdsToArray()
    {
        List<string> productIds = new List<string>();

        foreach (ShopProduct product in shopProducts.Values)
        {
            productIds.Add(product.productId);
        }

        return productIds.ToArray();
    }

    public string GetProductId(ShopProductsEnum product)
    {
        return shopProducts[product].productId;
    }

    public bool IsConsumable(ShopProductsEnum product)
    {
        return shopProducts[product].consumable;
    }

    /// <summary>
    /// Stops at the first entry whose ID matches, and an unknown ID does nothing. OnConsumed fires
    /// only when a reward action actually ran.
    /// </summary>
    public void ConsumeProduct(string productId)
    {       
        foreach (ShopProduct product in shopProducts.Values)
        {           
            if (product.productId == productId)
            {                         
                if (product.OnPurchase == null)
                {
                    if (showDebug)
                    {                       
                        Debug.Log("Purchase completed but there is no OnPurchase action!");
                    }
                }
                else
                {                   
                    product.OnPurchase();
                    OnConsumed();
                }
                break;
            }          
        }
    }

    /// <summary>
    /// Same outcome as the string overload, but finds the entry directly by enum key.
    /// </summary>
    public void ConsumeProduct(ShopProductsEnum product)
    {
        if (shopProducts[product].OnPurchase == null)
        {
            if(showDebug)
            {               
                Debug.Log("Purchase completed but there is no OnPurchase action!");
            }
        }
        else
        {
            shopProducts[product].OnPurchase();
            OnConsumed();
        }
    }
}
