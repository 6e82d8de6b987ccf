using UnityEngine;

/// <summary>
/// The remove-ads offer shown beside the open gear menu. Its texts (windowADTired and
/// windowADSuggestPurchase) are filled by LanguageController.
/// </summary>
public class TiredOfADsPopup : MonoBehaviour
{
    public GameObject popup;

    public void ShowTiredOfADsPopup()
    {
        popup.SetActive(true);
    }

    public void HideTiredOfADsPopup(bool removeADsChosen)
    {
        popup.SetActive(false);
    }
}
