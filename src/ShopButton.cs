/*
 * Ties a menu button to one shop product. It shows that product's price from ShopController and
 * refreshes it when product data arrives. On touch it starts a consumable or non-consumable IAP
 * purchase, and a successful purchase is handed back to ShopController to grant the reward.
 */
using UnityEngine;

public class ShopButton : MenuButton
{
    public ShopController.ShopProductsEnum product;
    public TextMesh price_textMesh;


    bool ready = true;

    void Awake()
    {
        // Both branches end in UpdatePrice; before the download the text shows the catalog's
        // placeholder price.
        if (ShopController.Instance.productsDataDonwloaded)
        {
            OnProductsDownloaded();
        }
        else
        {
            UpdatePrice();
        }
    }

    void UpdatePrice()
    {
        price_textMesh.text = ShopController.Instance.GetPrice(product);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only enabled buttons get price
        // updates; if the data has already arrived, the price refreshes right away.
        ShopController.Instance.OnProductsDataDownloaded += OnProductsDownloaded;
        if (ShopController.Instance.productsDataDonwloaded)
        {
            OnProductsDownloaded();
        }
    }

    void OnDisable()
    {
        // The null check covers teardown, when the controller may already be destroyed.
        if(ShopController.Instance != null)
        {
            ShopController.Instance.OnProductsDataDownloaded -= OnProductsDownloaded;
        }
      
    }

    void OnProductsDownloaded()
    {
        ready = true;
        UpdatePrice();
    }

    public override void OnTouch()
    {
        if (ready)
        {
            if (ShopController.Instance.IsConsumable(product))
            {
                IAP.purchaseConsumableProduct(ShopController.Instance.GetProductId(product), OnPurchase);
            }
            else
            {
                IAP.purchaseNonconsumableProduct(ShopController.Instance.GetProductId(product), OnPurchase);
            }
        }
    }



    /// <summary>
    /// A successful purchase runs the product's reward through ConsumeProduct; a failure is only
    /// logged, and only when the controller's showDebug is on.
    /// </summary>
    void OnPurchase(bool purchased, string error)
    {
        if (purchased)
        {
            ShopController.Instance.ConsumeProduct(product);
        }
        else
        {
            if(ShopController.Instance.showDebug)
            {
                Debug.Log("IAP - purchase failed: " + error);
            }
        }


    }
}
