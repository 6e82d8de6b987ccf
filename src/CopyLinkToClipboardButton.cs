/*
 * Copies a fixed page link to the system clipboard after the base button action runs.
 */
using UnityEngine;

public class CopyLinkToClipboardButton : LanravanButton
{
    protected override void ButtonAction()
    {
        base.ButtonAction();
        GUIUtility.systemCopyBuffer = "https://www.facebook.com/examplegamepage/";
    }
}
