/*
 * Shows or hides the advanced instruction text as a toggle, starting with it hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanelScript : MonoBehaviour
{
    public Text advancedInstructionText;

    void Start()
    {
        CloseAllFeatures();
        DisplayHelpFeature(0);
    }

    public void AdvancedButtonFunction()
    {
        // With the text visible this chooses code 0, which hides it; with it hidden, code 1 shows
        // it.
        if (advancedInstructionText.gameObject.activeSelf)
        {
            DisplayHelpFeature(0);
        }
        else
        {
            DisplayHelpFeature(1);
        }
    }

    /// <summary>
    /// Everything is hidden first, so code 0 and any unknown code leave all features hidden.
    /// </summary>
    public void DisplayHelpFeature(int featureCode)
    {
        CloseAllFeatures();

        switch (featureCode)
        {
            case 0:
                break;
            case 1:
                advancedInstructionText.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void CloseAllFeatures()
    {
        advancedInstructionText.gameObject.SetActive(false);
    }
}
