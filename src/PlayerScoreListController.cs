/*
 * Drives the leaderboard screen: three tabs (personal high scores, friends, global) plus filters
 * for game mode, time span and whether the list centres on the top. The current choices live in
 * four fields. Every switch method updates these fields before calling
 * googleController.LoadCustomLeaderboard with all of them, and a false return reveals warningText,
 * which only SwitchPanel hides again. Each filter has a one-argument form that reloads at once and
 * a form taking skipLoad, which SwitchPanel uses to restore all highlights before issuing a single
 * load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Facebook.Unity;

public class PlayerScoreListController : MonoBehaviour {

	public GameObject highPanel01;
	public GameObject highPanel02;
	public Button highButton;
	public Button friendButton;
	public Button globalButton;
	public Button[] friendModeButtons;
	public Button[] friendTimeButtons;
	public Button[] focusButtons;
	public Text warningText;
	public Sprite[] testSprites;
	
	public GameObject panelFriends;
	public GameObject panelGlobal;
	public GameObject contentPanelFriends;
	public GameObject contentPanelGlobal;
	public GameObject playerCardPrefab;
	
	public Image loadingGraphic;
	public GameObject googleManager;

	/// <summary>
	/// The panelColor pair highlights tabs, time-span and focus buttons; the buttonColor pair is
	/// used only for mode buttons.
	/// </summary>
	Color panelColorOn = new Color(1, 0.84f, 0.19f , 1);
	Color panelColorOff = new Color(0.5f, 0.42f, 0.1f , 1);

	Color buttonColorOn = new Color(0.55f, 0.85f, 1f , 1);
	Color buttonColorOff = new Color(0.28f, 0.43f, 0.5f , 1);

	private GoogleController googleController;

	/// <summary>
	/// Mode codes run 3 to 7 and time codes 0 to 2; the Awake defaults select mode 5, time span 2,
	/// top focus and the friends scope.
	/// </summary>
	private int currentGameMode;
	private int currentTimeSpan;
	private bool isTopOrient;
	private bool isPublic;

	private ArrayList players;

	void Awake()
	{
		currentGameMode = 5;
		currentTimeSpan = 2;
		isTopOrient = true;
		isPublic = false;

		// googleManager must carry a GoogleController, since every load goes through it.
		googleController = googleManager.GetComponent<GoogleController>();

		loadingGraphic.gameObject.SetActive(false);
	}

	public void SwitchPanel(int panelCode)
	{
		// Code 0 shows the first panel and loads nothing; 1 and 2 share the second panel and
		// differ only in isPublic and in which of panelFriends or panelGlobal is active; other
		// codes change nothing.
		switch(panelCode)
		{
			case 0:
				highPanel01.SetActive(true);
				highPanel02.SetActive(false);
				
				highButton.GetComponent<Image>().color = panelColorOn;
				friendButton.GetComponent<Image>().color = panelColorOff;
				globalButton.GetComponent<Image>().color = panelColorOff;
				warningText.gameObject.SetActive(false);
			break;
			case 1:
				// Set first so the load below receives this tab's scope.
				isPublic = false;

				highPanel01.SetActive(false);
				highPanel02.SetActive(true);
				
				highButton.GetComponent<Image>().color = panelColorOff;
				friendButton.GetComponent<Image>().color = panelColorOn;
				globalButton.GetComponent<Image>().color = panelColorOff;
				warningText.gameObject.SetActive(false);

				panelFriends.SetActive(true);
				panelGlobal.SetActive(false);

				// skipLoad is true, so these three calls only restore highlights from the saved
				// fields, leaving a single load for the line after.
				SwitchFriendBoard(currentGameMode,true);
				SwitchTimeSpanFriends(currentTimeSpan,true);
				SwitchFocus(isTopOrient,true);

				// A false return shows the warning, which stays until SwitchPanel runs again.
				if(!googleController.LoadCustomLeaderboard(currentGameMode, currentTimeSpan, isTopOrient, isPublic))
				{
					warningText.gameObject.SetActive(true);
				}
			break;
			case 2:
				isPublic = true;

				highPanel01.SetActive(false);
				highPanel02.SetActive(true);

				highButton.GetComponent<Image>().color = panelColorOff;
				friendButton.GetComponent<Image>().color = panelColorOff;
				globalButton.GetComponent<Image>().color = panelColorOn;
				warningText.gameObject.SetActive(false);
				
				panelFriends.SetActive(false);
				panelGlobal.SetActive(true);

				// Same restore as the friends tab; only the scope flag differs.
				SwitchFriendBoard(currentGameMode,true);
				SwitchTimeSpanFriends(currentTimeSpan,true);
				SwitchFocus(isTopOrient,true);

				if(!googleController.LoadCustomLeaderboard(currentGameMode, currentTimeSpan, isTopOrient, isPublic))
				{
					warningText.gameObject.SetActive(true);
				}
			break;
		}
	}

	/// <summary>
	/// The one-argument form reloads immediately with the new mode.
	/// </summary>
	public void SwitchFriendBoard(int modeCode)
	{
		SwitchFriendBoard(modeCode,false);
	}

	public void SwitchFriendBoard(int modeCode, bool skipLoad)
	{
		// Each mode code maps to button index code minus 3, so mode 5 lights friendModeButtons[2],
		// and the array needs five entries. An unknown code leaves currentGameMode and colours
		// unchanged but still reloads unless skipped.
		switch(modeCode)
		{

			case 3:
				currentGameMode = modeCode;

				friendModeButtons[0].GetComponent<Image>().color = buttonColorOn;
				friendModeButtons[1].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[2].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[3].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[4].GetComponent<Image>().color = buttonColorOff;
				break;
			case 4:
				currentGameMode = modeCode;

				friendModeButtons[0].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[1].GetComponent<Image>().color = buttonColorOn;
				friendModeButtons[2].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[3].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[4].GetComponent<Image>().color = buttonColorOff;
				break;
			case 5:
				currentGameMode = modeCode;

				friendModeButtons[0].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[1].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[2].GetComponent<Image>().color = buttonColorOn;
				friendModeButtons[3].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[4].GetComponent<Image>().color = buttonColorOff;
				break;
			case 6:
				currentGameMode = modeCode;

				friendModeButtons[0].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[1].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[2].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[3].GetComponent<Image>().color = buttonColorOn;
				friendModeButtons[4].GetComponent<Image>().color = buttonColorOff;
				break;
			case 7:
				currentGameMode = modeCode;

				friendModeButtons[0].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[1].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[2].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[3].GetComponent<Image>().color = buttonColorOff;
				friendModeButtons[4].GetComponent<Image>().color = buttonColorOn;
				break;
		}

		// Loads with all four current fields, so changing one filter keeps the others.
		if(!skipLoad && !googleController.LoadCustomLeaderboard(currentGameMode, currentTimeSpan, isTopOrient, isPublic))
		{
			warningText.gameObject.SetActive(true);
		}
	}

	public void SwitchTimeSpanFriends(int timeCode)
	{
		SwitchTimeSpanFriends(timeCode,false);
	}
	
	public void SwitchTimeSpanFriends(int timeCode,bool skipLoad)
	{
		// The time code indexes friendTimeButtons directly; other values change nothing except
		// through the reload.
		switch(timeCode)
		{
			case 0:
				currentTimeSpan = timeCode;

				friendTimeButtons[0].GetComponent<Image>().color = panelColorOn;
				friendTimeButtons[1].GetComponent<Image>().color = panelColorOff;
				friendTimeButtons[2].GetComponent<Image>().color = panelColorOff;
				break;
			case 1:
				currentTimeSpan = timeCode;

				friendTimeButtons[0].GetComponent<Image>().color = panelColorOff;
				friendTimeButtons[1].GetComponent<Image>().color = panelColorOn;
				friendTimeButtons[2].GetComponent<Image>().color = panelColorOff;
				break;
			case 2:
				currentTimeSpan = timeCode;

				friendTimeButtons[0].GetComponent<Image>().color = panelColorOff;
				friendTimeButtons[1].GetComponent<Image>().color = panelColorOff;
				friendTimeButtons[2].GetComponent<Image>().color = panelColorOn;
				break;
		}

		if(!skipLoad && !googleController.LoadCustomLeaderboard(currentGameMode, currentTimeSpan, isTopOrient, isPublic))
		{
			warningText.gameObject.SetActive(true);
		}	
	}

	public void SwitchFocus(bool isTop)
	{
		SwitchFocus(isTop,false);
	}

	public void SwitchFocus(bool isTop, bool skipLoad)
	{
		// Stored before the load so the request uses the new focus.
		isTopOrient = isTop;
	

		if(!isTop)
		{
			focusButtons[0].GetComponent<Image>().color = panelColorOn;
			focusButtons[1].GetComponent<Image>().color = panelColorOff;
		}
		else
		{
			focusButtons[0].GetComponent<Image>().color = panelColorOff;
			focusButtons[1].GetComponent<Image>().color = panelColorOn;
		}

		if(!skipLoad && !googleController.LoadCustomLeaderboard(currentGameMode, currentTimeSpan, isTopOrient, isPublic))
		{
			warningText.gameObject.SetActive(true);
		}
	}	
}
