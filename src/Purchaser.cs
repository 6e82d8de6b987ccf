using Billing;
using UnityEngine;

/// <summary>
/// In-app purchases: whether remove-ads is owned, and restoring earlier purchases.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public const string RemoveADsProductId = "remove_ads";

    public bool IsADRemovalOwned()
    {
        return Store.IsOwned(RemoveADsProductId);
    }

    public void RestorePurchases()
    {
        if (Store.RestorePurchases())
        {
            Debug.Log("RestorePurchases: purchases restored.");
        }
        else
        {
            Debug.Log("RestorePurchases: nothing was restored.");
        }
    }
}
