/*
 * Runs the base button action, then asks the serialized FacebookController to post the new high
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookShareButton : LanravanButton
{
    public GameObject postConfirmationPanel;
    public Text postConfirmationPanelText;
    [SerializeField]
    private FacebookController facebookController;

    protected override void ButtonAction()
    {
        base.ButtonAction();
        facebookController.PostNewHighScore();
    }
}
