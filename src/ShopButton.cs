using UnityEngine;

public class ShopButton : MenuButton
{
    public ShopController.ShopProductsEnum product;
    public TextMesh price_textMesh;


    bool ready = true;

    void Awake()
    {
        if (SingletonBehaviour<ShopController>.Instance.productsDataDonwloaded)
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
        price_textMesh.text = SingletonBehaviour<ShopController>.Instance.GetPrice(product);
    }

    void OnEnable()
    {
        SingletonBehaviour<ShopController>.Instance.OnProductsDataDownloaded += OnProductsDownloaded;
        if (SingletonBehaviour<ShopController>.Instance.productsDataDonwloaded)
        {
            OnProductsDownloaded();
        }
    }

    void OnDisable()
    {
        if(SingletonBehaviour<ShopController>.Instance != null)
        {
            SingletonBehaviour<ShopController>.Instance.OnProductsDataDownloaded -= OnProductsDownloaded;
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
            if (SingletonBehaviour<ShopController>.Instance.IsConsumable(product))
            {
                IAP.purchaseConsumableProduct(SingletonBehaviour<ShopController>.Instance.GetProductId(product), OnPurchase);
            }
            else
            {
                IAP.purchaseNonconsumableProduct(SingletonBehaviour<ShopController>.Instance.GetProductId(product), OnPurchase);
            }
        }
    }



    void OnPurchase(bool purchased, string error)
    {
        if (purchased)
        {
            SingletonBehaviour<ShopController>.Instance.ConsumeProduct(product);
        }
        else
        {
            if(SingletonBehaviour<ShopController>.Instance.showDebug)
            {
                Debug.Log("IAP - purchase failed: " + error);
            }
        }


    }
}
