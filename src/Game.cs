/*
 * Sets the "No ads" flag that AdsController reads and disables the no-ads button, on a purchase
 * event and whenever the purchase manager reports "Noads" bought.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Game : MonoBehaviour
{
    public Button NoAds;
    void Start()
    {
        PurchaseManager.OnPurchaseNonConsumable += new PurchaseManager.OnSuccessNonConsumable(PurchaseManager_OnPurchaseNonConsumable);
    }
    private void PurchaseManager_OnPurchaseNonConsumable(PurchaseEventArgs args)
    {
        PlayerPrefs.SetInt("No ads", 1);
        NoAds.interactable = false;
    }
    private void LateUpdate()
    {
        // Polled each frame, so the flag is set even when no purchase event reaches this object.
        if (PurchaseManager.CheckBuyState("Noads"))
        {
            PlayerPrefs.SetInt("No ads", 1);
            NoAds.interactable = false;
        }
    }
    
}
