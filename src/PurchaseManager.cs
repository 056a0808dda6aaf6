using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the non-consumable products set in the scene through the store and tells the game when one
/// is bought.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public string[] NonConsumableProducts;
    private static IStoreController StoreController;

    public delegate void OnSuccessNonConsumable(PurchaseEventArgs args);
    public static event OnSuccessNonConsumable OnPurchaseNonConsumable;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in NonConsumableProducts)
            builder.AddProduct(id, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// True only when the store holds a receipt for the product; false while the store is not ready.
    /// </summary>
    public static bool CheckBuyState(string id)
    {
        if (StoreController == null)
            return false;
        Product product = StoreController.products.WithID(id);
        return product != null && product.hasReceipt;
    }

    /// <summary>
    /// Button handler: buys the product at that index of NonConsumableProducts.
    /// </summary>
    public void BuyNonConsumable(int index)
    {
        if (StoreController == null)
        {
            Debug.Log("Store is not ready");
            return;
        }
        StoreController.InitiatePurchase(NonConsumableProducts[index]);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (Array.IndexOf(NonConsumableProducts, args.purchasedProduct.definition.id) >= 0 && OnPurchaseNonConsumable != null)
            OnPurchaseNonConsumable(args);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
