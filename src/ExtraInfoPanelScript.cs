/*
 * Shows one shared info panel whose title, body text, language buttons and single action button
 * are reconfigured by an option number. It then routes that action button to a login, restore,
 * email or website call according to the option last shown. ShowPanel must run before
 * ActionButton, because it stores the option in state, which ActionButton switches on. Text is
 * looked up by key through the language controller, and the body text is moved down from its
 * original position by a per-option offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraInfoPanelScript : MonoBehaviour {

	public Text title;
	public Text infoText;

	public Button langEnglish, langJapanese, langKorean, actionButton, closeButton;

	public GameObject panel, iapController;
	/// <summary>
	/// Captured once in Awake so each option's offset is applied to the original position, rather
	/// than piling up across repeated ShowPanel calls.
	/// </summary>
	private Vector2 defaultInfoTextPosition;
	private Purchaser purchaseScript;
	/// <summary>
	/// Option last passed to ShowPanel; it is kept after ClosePanel and is what ActionButton acts
	/// on.
	/// </summary>
	private int state;
    public GameObject languageManager;
    private LanguageController languageController;
    public GameObject facebookManager;
    private FacebookController facebookController;

    // Use this for initialization
    void Awake()
    {
		// Awake resolves components from the GameObjects assigned in the Inspector, so infoText,
		// iapController, languageManager and facebookManager must all be set before this runs.
		defaultInfoTextPosition = infoText.rectTransform.anchoredPosition;
		purchaseScript = iapController.GetComponent<Purchaser>();
        languageController = languageManager.GetComponent<LanguageController>();
        facebookController = facebookManager.GetComponent<FacebookController>();
	}

	public void ShowPanel(int option){
		panel.SetActive (true);
		state = option;

		switch (option){
            case 0:
                languageController.GetText("extraTitleFacebook", title);
                // Offsets are relative to the stored default: with a default of (0, 100), option 0
                // places the body at (0, 70). Options 1 and 4 use -50, 3 uses -35, 5 uses -60, and
                // 2 uses the default unchanged.
                infoText.rectTransform.anchoredPosition = defaultInfoTextPosition + new Vector2(0, -30);
                languageController.GetText("extraTextFacebook", infoText);

                langEnglish.gameObject.SetActive(false);
                langJapanese.gameObject.SetActive(false);
                langKorean.gameObject.SetActive(false);
                actionButton.gameObject.SetActive(true);
                // Writes into the first Text found under the action button, so the button's own
                // label must be the first Text in its hierarchy.
                languageController.GetText("buttonLogin", actionButton.GetComponentsInChildren<Text>()[0]);

                break;
			case 1: //Restore Purchases
				title.text = "Restore";
				infoText.rectTransform.anchoredPosition = defaultInfoTextPosition + new Vector2(0, -50);
				languageController.GetText("extraTextRestoreUnavailable", infoText);
				
				actionButton.gameObject.SetActive(false);
				
				langEnglish.gameObject.SetActive(false);
				langJapanese.gameObject.SetActive(false);
				langKorean.gameObject.SetActive(false);

				break;
			case 2: // Language
				languageController.GetText("extraTitleLanguage", title);
				infoText.rectTransform.anchoredPosition = defaultInfoTextPosition;
				languageController.GetText("extraTextLanguage", infoText);
				
				langEnglish.gameObject.SetActive(true);
				langJapanese.gameObject.SetActive(true);
				langKorean.gameObject.SetActive(true);
				
				actionButton.gameObject.SetActive(false);
				
				break;
			case 3: // Support
				languageController.GetText("extraTitleSupport", title);
				infoText.rectTransform.anchoredPosition = defaultInfoTextPosition + new Vector2(0, -35);
				languageController.GetText("extraTextSupport", infoText);
				
				langEnglish.gameObject.SetActive(false);
				langJapanese.gameObject.SetActive(false);
				langKorean.gameObject.SetActive(false);
				
				actionButton.gameObject.SetActive(true);
	 			languageController.GetText("buttonEmail", actionButton.GetComponentsInChildren<Text>()[0]);
				
				break;
			case 4: // Website
				languageController.GetText("extraTitleWebsite", title);
				infoText.rectTransform.anchoredPosition = defaultInfoTextPosition + new Vector2(0, -50);
				languageController.GetText("extraTextWebsite", infoText);
				
				langEnglish.gameObject.SetActive(false);
				langJapanese.gameObject.SetActive(false);
				langKorean.gameObject.SetActive(false);
				
				actionButton.gameObject.SetActive(true);
                languageController.GetText("buttonWebsite", actionButton.GetComponentsInChildren<Text>()[0]);
				
				break;
			case 5:
                languageController.GetText("extraTitleCredits", title);
				infoText.rectTransform.anchoredPosition = defaultInfoTextPosition + new Vector2(0, -60);
                languageController.GetText("extraTextCredits", infoText);

				langEnglish.gameObject.SetActive(false);
				langJapanese.gameObject.SetActive(false);
				langKorean.gameObject.SetActive(false);
				
				actionButton.gameObject.SetActive(false);
				
				break;
			// Any other option is still stored in state and the panel was already activated above,
			// but it is hidden again here.
			default:
				panel.SetActive(false);
				break;
		}
	}


	public void ClosePanel(){
		panel.SetActive (false);
	}
	/// <summary>
	/// Runs the action for the option last shown. States with no case here, such as 2 and 5, which
	/// also hide the action button, do nothing.
	/// </summary>
	public void ActionButton(){
		switch (state) {
            case 0:
                facebookController.FacebookLogin();
                break;
			case 1:
				RestorePurchases();
				break;
			case 3:
				OpenEmail ();
				break;
			case 4:
				OpenWebsite ();
				break;

		}
	}

	private void OpenWebsite(){
		Application.OpenURL("http://gamesite.example");
	}

	private void OpenEmail(){
		Application.OpenURL("mailto:support@gamesite.example?subject=Question");
	}

	private void RestorePurchases(){
		purchaseScript.RestorePurchases ();
	}
}
