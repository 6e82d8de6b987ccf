/*
 * Opens and closes the gear menu on each press, tracking the open state in its own flag rather
 * than reading the animator. Opening plays the expand clip and shows the ads popup, while closing
 * plays the contract clip and hides it. The popup is touched only while ads are not removed. Awake
 * must run first to fetch the GameController that every press reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearAnimator : MonoBehaviour
{
    public Animator ani;
    public Animator aniPanel;
    private bool isGearOpen;
    public GameObject gameControllerObject;
    private GameController gameController;
    [SerializeField]
    private TiredOfADsPopup _tiredOfADsPopUpController;

    void Awake()
    {
        isGearOpen = false;
        gameController = gameControllerObject.GetComponent<GameController>();
    }

    public void PlayAnimation()
    {
        gameController.lastShowPanelCode = 0;
        ani.Play("Pressed");

        if (isGearOpen)
        {
            aniPanel.Play("GearMenuContract");
            if(!gameController.AreADsRemoved) _tiredOfADsPopUpController.HideTiredOfADsPopup(false);
            isGearOpen = false;
        }
        else
        {
            // The panel is activated before playing because an Animator on an inactive object does
            // not play clips.
            if (!aniPanel.gameObject.activeSelf)
            {
                aniPanel.gameObject.SetActive(true);
            }
            aniPanel.Play("GearMenuExpand");
            if (!gameController.AreADsRemoved) _tiredOfADsPopUpController.ShowTiredOfADsPopup();
            isGearOpen = true;
        }
    }

    public bool IsGearOpen()
    {
        return isGearOpen;
    }

    public void ShakeAchievementButton()
    {
        aniPanel.Play("GearMenuAchShake");
    }

    public void ShakeHighscoreButton()
    {
        aniPanel.Play("GearMenuHighShake");
    }
}
