/*
 * Runs an interactive block-matching tutorial on a 4×4 grid of UI blocks, as a small state machine
 * plus scripted coroutines. StartTutorial resets the counters and starts TutorialCoroutine, which
 * hides the game's own block layer, enters state 1 and then polls until TurnOffTutorial clears
 * isTutorialRunning. Each frame, Update raycasts mouse presses and releases against the trigger
 * objects and, depending on tutorialState, advances through EnterTutorialState, plays a wobble, or
 * launches one of three transition coroutines that animate a swap, the match, the refill and the
 * explanations. While a transition runs, pauseInput keeps board clicks out, and the coroutine
 * waits for continue clicks through the requestClick/receivedClick handshake that Update
 * completes. Each transition ends by entering the next odd state and clearing pauseInput; the last
 * one enters state 7, which no click handler reacts to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TutorialScript : MonoBehaviour {
	// OBJS
	public static bool gameControllerTrigger;
	/// <summary>
	/// Casts the click rays in Update and converts the mouse position for the drag marker.
	/// </summary>
	public Camera mainCamera;
	public AudioManager audioManager;

	/// <summary>
	/// Root of the tutorial UI: StartTutorial shows it, TutorialCoroutine hides it at the end, and
	/// ShakePanel moves it around the position recorded in Awake.
	/// </summary>
	public GameObject tutorialPanel;
	/// <summary>
	/// panel01 holds the board; TutorialTransition67 swaps it for panel02 while panelFader covers
	/// the change.
	/// </summary>
	public GameObject panel01;
	public GameObject panel02;
	public GameObject panelFader;

	public GameObject exitButton;

	/// <summary>
	/// Collider objects that the mouse raycast hits, one per grid cell; the two digits are column
	/// then row, placed by TutorialState1 at x = -90 + 60·column and y = 150 - 60·row, so trigger12
	/// sits at (-30, 30). Transitions move these objects, so after a swap a trigger no longer sits
	/// at the cell its name gives.
	/// </summary>
	public GameObject trigger00;
	public GameObject trigger01;
	public GameObject trigger02;
	public GameObject trigger03;
	public GameObject trigger10;
	public GameObject trigger11;
	public GameObject trigger12;
	public GameObject trigger13;
	public GameObject trigger20;
	public GameObject trigger21;
	public GameObject trigger22;
	public GameObject trigger23;
	public GameObject trigger30;
	public GameObject trigger31;
	public GameObject trigger32;
	public GameObject trigger33;

	/// <summary>
	/// Block images named like the triggers; their color reaches the shader through
	/// TransferColorToMaterial, and the transitions reuse them to fake falling blocks.
	/// </summary>
	public Image block00;
	public Image block01;
	public Image block02;
	public Image block03;
	public Image block10;
	public Image block11;
	public Image block12;
	public Image block13;
	public Image block20;
	public Image block21;
	public Image block22;
	public Image block23;
	public Image block30;
	public Image block31;
	public Image block32;
	public Image block33;

	/// <summary>
	/// blockSelector marks the picked block, blockSeeker follows the pointer while a selecting
	/// press is held, and continueBlinker shows while a coroutine waits for a continue click.
	/// </summary>
	public Image blockSelector;
	public Image blockSeeker;
	public Image continueBlinker;

	/// <summary>
	/// Number labels per block; TutorialState1 resets the five of these that the transitions
	/// rewrite.
	/// </summary>
	public Text num00;
	public Text num01;
	public Text num02;
	public Text num03;
	public Text num10;
	public Text num11;
	public Text num12;
	public Text num13;
	public Text num20;
	public Text num21;
	public Text num22;
	public Text num23;
	public Text num30;
	public Text num31;
	public Text num32;
	public Text num33;

	public Text level00;
	public Text level01;
	public Text level02;
	public Text level03;
	public Text level10;
	public Text level11;
	public Text level12;
	public Text level13;
	public Text level20;
	public Text level21;
	public Text level22;
	public Text level23;
	public Text level30;
	public Text level31;
	public Text level32;
	public Text level33;

	/// <summary>
	/// Each arrow0N shows in the state that asks for a pick (1, 3, 5) and is swapped for its hint
	/// version once block 11 is selected (2, 4, 6); the transition then hides the hint.
	/// </summary>
	public Image arrow01;
	public Image arrow02;
	public Image arrow03;
	public Image arrow01hint;
	public Image arrow02hint;
	public Image arrow03hint;

	/// <summary>
	/// Instruction texts toggled per state and transition; TutorialState1 hides all of them except
	/// message01.
	/// </summary>
	public Text message01;
	public Text message02;
	public Text message03;
	public Text message04;
	public Text message05;
	public Text message06;
	public Text message07;
	public Text message08;
	public Text message09;
	public Text message10;
	public Text message11;
	public Text message12;
	public Text message13;

	/// <summary>
	/// Shown beside blocks during a match's build-up and hidden at the explosion.
	/// </summary>
	public Text plus01;
	public Text plus02;
	public Text plus03;
	public Text plus04;
	public Text plus05;
	public Text plus06;
	
	/// <summary>
	/// Filled by LanguageController: the tutorialSkip text at the start and the tutorialEnd text
	/// once the tutorial finishes.
	/// </summary>
	public Text skipButtonText;
	
	/// <summary>
	/// Explanation popup, repositioned near the block it describes; Awake replaces its text field
	/// with the first Text found among the image's children.
	/// </summary>
	public Image successInfoImage;
	public Text successInfoImageText;

	// SCRIPTS
	bool requestClick = false;
	/// <summary>
	/// requestClick and receivedClick form a handshake: a coroutine sets requestClick, the next
	/// mouse press in Update sets receivedClick and clears the request, and the coroutine, polling
	/// every 200 ms, resets receivedClick. A press made before the request is set does not count.
	/// </summary>
	bool receivedClick = false;
	/// <summary>
	/// Rest position of tutorialPanel, captured in Awake; every shake offsets from it and returns
	/// to it, so the panel must be at rest when Awake runs.
	/// </summary>
	Vector3 originalPosition;

	public GameObject gameControllerObject;
	/// <summary>
	/// Found in Awake; supplies colorSets, indexed by colorScheme and then a color slot, and
	/// switches the game's own block layer on and off.
	/// </summary>
	GameController gameController;
	
	public GameObject languageControllerObject;
	LanguageController languageController;

	public GameObject googleControllerObject;
	GoogleController googleController;
	
	// UTILITIES
	bool isTutorialRunning;
	/// <summary>
	/// True while a transition coroutine runs or after TurnOffTutorial; Update then ignores board
	/// clicks, but continue clicks still get through.
	/// </summary>
	bool pauseInput = false;
	Vector3 screenMouseTranslation = new Vector3(200f, 260f, 0);
	/// <summary>
	/// Object hit by the latest press or release raycast.
	/// </summary>
	GameObject selected = null;
	/// <summary>
	/// Cached waits, so repeated yields reuse one WaitForSeconds object instead of allocating a new
	/// one each time.
	/// </summary>
	WaitForSeconds WaitFor50ms = new WaitForSeconds(0.05f);
	WaitForSeconds WaitFor100ms = new WaitForSeconds(0.1f);
	WaitForSeconds WaitFor200ms = new WaitForSeconds(0.2f);
	WaitForSeconds WaitFor500ms = new WaitForSeconds(0.5f);
	WaitForSeconds WaitFor1s = new WaitForSeconds(1f);
	Quaternion baseRotation = new Quaternion(0, 0, 0, 0);
	/// <summary>
	/// 0 before the start, 1 to 6 while interactive, 7 when finished. Odd states ask the player to
	/// pick block 11, and the even state after each one means block 11 is selected and waiting for
	/// its swap target; Update's switches handle no other values.
	/// </summary>
	int tutorialState = 0;
	/// <summary>
	/// Count of DestroyBlock runs in progress; TutorialCoroutine waits on it before closing the
	/// panel.
	/// </summary>
	int destroyCounter = 0;
	/// <summary>
	/// Set by the press that selects block 11. It lets the release of that same press keep the
	/// selection and makes blockSeeker follow the pointer; every handled release clears it.
	/// </summary>
	bool wasBlockSelected = false;
	
	/// <summary>
	/// Resolves the controller components, records the panel's rest position, and hides the block
	/// images and markers before anything is shown.
	/// </summary>
	void Awake() {
		gameController = gameControllerObject.GetComponent<GameController>();
		languageController = languageControllerObject.GetComponent<LanguageController>();
		googleController = googleControllerObject.GetComponent<GoogleController>();
		// Replaces any Inspector value for the popup text with the first Text under
		// successInfoImage.
		successInfoImageText = successInfoImage.GetComponentInChildren<Text>();
		originalPosition = tutorialPanel.transform.localPosition;

		// Each object is switched on and then off, so all of them end up hidden whatever state the
		// scene saved them in.
		block00.gameObject.SetActive(true);
		block01.gameObject.SetActive(true);
		block02.gameObject.SetActive(true);
		block03.gameObject.SetActive(true);
		block10.gameObject.SetActive(true);
		block11.gameObject.SetActive(true);
		block12.gameObject.SetActive(true);
		block13.gameObject.SetActive(true);
		block20.gameObject.SetActive(true);
		block21.gameObject.SetActive(true);
		block22.gameObject.SetActive(true);
		block23.gameObject.SetActive(true);
		block30.gameObject.SetActive(true);
		block31.gameObject.SetActive(true);
		block32.gameObject.SetActive(true);
		block33.gameObject.SetActive(true);
		blockSelector.gameObject.SetActive(true);
		blockSeeker.gameObject.SetActive(true);
		continueBlinker.gameObject.SetActive(true);
		
		block00.gameObject.SetActive(false);
		block01.gameObject.SetActive(false);
		block02.gameObject.SetActive(false);
		block03.gameObject.SetActive(false);
		block10.gameObject.SetActive(false);
		block11.gameObject.SetActive(false);
		block12.gameObject.SetActive(false);
		block13.gameObject.SetActive(false);
		block20.gameObject.SetActive(false);
		block21.gameObject.SetActive(false);
		block22.gameObject.SetActive(false);
		block23.gameObject.SetActive(false);
		block30.gameObject.SetActive(false);
		block31.gameObject.SetActive(false);
		block32.gameObject.SetActive(false);
		block33.gameObject.SetActive(false);
		blockSelector.gameObject.SetActive(false);
		blockSeeker.gameObject.SetActive(false);
		continueBlinker.gameObject.SetActive(false);

		// The exit button appears only at the end of TutorialTransition67.
		exitButton.SetActive(false);
	}
	
	/// <summary>
	/// Handles input in four passes each frame: press, release, drag marker, and the continue-click
	/// handshake. Press and release each raycast from the mouse and do nothing while pauseInput is
	/// set.
	/// </summary>
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			if(!pauseInput) {
				Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)) {
					selected = hit.collider.gameObject;
					// On press: odd states advance only when block 11 is hit. Even states start
					// the swap transition when the target is hit and wobble certain other cells;
					// cells not listed get no reaction.
					switch(tutorialState) {
						// Pressing block 11 selects it, and wasBlockSelected lets the matching
						// release keep the selection.
						case 1: {
							if(selected == trigger11) {
								wasBlockSelected = true;
								EnterTutorialState(2);
							}
						}
						break;
						// The target is trigger12 here. pauseInput is set at once, so the release
						// of this same click skips the release branch and cannot start the
						// transition a second time.
						case 2: {
							if(selected == trigger12) {
								pauseInput = true;
								StartCoroutine(TutorialTransition23());
							}
							else if(selected != trigger11) {
								if(selected == trigger01) {
									block01.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger21) {
									block21.GetComponent<Animator>().Play("BlockWobble");
								}
							}
						}
						break;
						case 3: {
							if(selected == trigger11) {
								wasBlockSelected = true;
								EnterTutorialState(4);
							}
						}
						break;
						// Unlike states 2 and 6, pressing block 11 in state 4 deselects at once by
						// going back to state 3.
						case 4: {
							if(selected == trigger21) {
								pauseInput = true;
								StartCoroutine(TutorialTransition45());
							}
							else if(selected == trigger11) {
								EnterTutorialState(3);
							}
							else if(selected == trigger01) {
								block01.GetComponent<Animator>().Play("BlockWobble");
							}
							else if(selected == trigger02) {
								block02.GetComponent<Animator>().Play("BlockWobble");
							}
							else if(selected == trigger03) {
								block03.GetComponent<Animator>().Play("BlockWobble");
							}
							else if(selected == trigger12) {
								block12.GetComponent<Animator>().Play("BlockWobble");
							}
							else if(selected == trigger13) {
								block13.GetComponent<Animator>().Play("BlockWobble");
							}
							else if(selected == trigger22) {
								block22.GetComponent<Animator>().Play("BlockWobble");
							}
							else if(selected == trigger23) {
								block23.GetComponent<Animator>().Play("BlockWobble");
							}
						}
						break;
						case 5: {
							if(selected == trigger11) {
								wasBlockSelected = true;
								EnterTutorialState(6);
							}
						}
						break;
						// The target is trigger01 here; the wobbling cells match the ones
						// TutorialState6 leaves at full alpha.
						case 6: {
							if(selected == trigger01) {
								pauseInput = true;
								StartCoroutine(TutorialTransition67());
							}
							else if(selected != trigger11) {
								if(selected == trigger10) {
									block10.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger20) {
									block20.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger30) {
									block30.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger12) {
									block12.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger31) {
									block31.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger21) {
									block21.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger22) {
									block22.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger32) {
									block32.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger23) {
									block23.GetComponent<Animator>().Play("BlockWobble");
								}
							}
						}
						break;
					}
				}
			}
		}
		// On release: releasing on the target finishes a drag into the swap. Any other release
		// returns to the odd state, except releasing on block 11 right after the press that
		// selected it, which keeps the selection for a tap-tap move. Example: press and release on
		// 11 stays in state 2; pressing and releasing 11 again finds wasBlockSelected false and
		// returns to state 1.
		if(Input.GetMouseButtonUp(0)) {
			if(!pauseInput) {
				Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)) {
					selected = hit.collider.gameObject;
					switch(tutorialState) {
						case 2: {
							if(selected == trigger12) {
								pauseInput = true;
								StartCoroutine(TutorialTransition23());
							}
							else if(selected != trigger11 || !wasBlockSelected) {
								if(selected == trigger01) {
									block01.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger21) {
									block21.GetComponent<Animator>().Play("BlockWobble");
								}
								EnterTutorialState(1);
							}
						}
						break;
						case 4: {
							if(selected == trigger21) {
								pauseInput = true;
								StartCoroutine(TutorialTransition45());
							}
							else if(selected != trigger11 || !wasBlockSelected) {
								if(selected == trigger01) {
									block01.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger02) {
									block02.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger03) {
									block03.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger12) {
									block12.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger13) {
									block13.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger22) {
									block22.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger23) {
									block23.GetComponent<Animator>().Play("BlockWobble");
								}
								EnterTutorialState(3);
							}
						}
						break;
						case 6: {
							if(selected == trigger01) {
								pauseInput = true;
								StartCoroutine(TutorialTransition67());
							}
							else if(selected != trigger11 || !wasBlockSelected) {
								if(selected == trigger10) {
									block10.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger20) {
									block20.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger30) {
									block30.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger12) {
									block12.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger31) {
									block31.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger21) {
									block21.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger22) {
									block22.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger32) {
									block32.GetComponent<Animator>().Play("BlockWobble");
								}
								else if(selected == trigger23) {
									block23.GetComponent<Animator>().Play("BlockWobble");
								}
								EnterTutorialState(5);
							}
						}
						break;
					}
				} else {
					switch(tutorialState) {
						case 2: {
							EnterTutorialState(1);
						}
						break;
						case 4: {
							EnterTutorialState(3);
						}
						break;
						case 6: {
							EnterTutorialState(5);
						}
						break;
					}
				}
				// Cleared after every handled release, so only the press that made the selection
				// can protect the release that follows it.
				wasBlockSelected = false;
			}
		}
		// While a selecting press is held, blockSeeker tracks the pointer; the z of 10 sets the
		// distance from the camera at which ScreenToWorldPoint places the screen point.
		if(wasBlockSelected) {
			if(Input.GetMouseButton(0)) {
				blockSeeker.gameObject.SetActive(true);
				Vector3 mousePos = Input.mousePosition;
				mousePos.z = 10f;
				blockSeeker.transform.position = mainCamera.ScreenToWorldPoint(mousePos);
			}
		} else {
			blockSeeker.gameObject.SetActive(false);
		}

		// Hides the marker on any release, including one that the paused release branch skipped.
		if(Input.GetMouseButtonUp(0)) {
			if(blockSeeker.IsActive()) {
				blockSeeker.gameObject.SetActive(false);
			}
		}

		// Completes the continue handshake. This runs whether or not pauseInput is set, which lets
		// a transition wait for clicks while the board ignores them.
		if(Input.GetMouseButtonDown(0)) {
			if(requestClick) {
				receivedClick = true;
				requestClick = false;
			}
		}
	}
	
	/// <summary>
	/// Resets the counters and starts the main coroutine; state 1 puts the triggers, visibility,
	/// colors and rewritten labels back to their starting values, so a repeated start begins from
	/// the same layout.
	/// </summary>
	public void StartTutorial() {
		tutorialPanel.SetActive(true);
		pauseInput = false;
		tutorialState = 0;
		destroyCounter = 0;
		StartCoroutine(TutorialCoroutine());
	}
	
	/// <summary>
	/// Controls the tutorial's lifetime: hides the game's block layer, enters state 1, then polls
	/// every 200 ms until TurnOffTutorial clears isTutorialRunning.
	/// </summary>
	IEnumerator TutorialCoroutine() {
		gameController.ToggleBlockLayer(false);
		gameController.ColorHelpBlocks();
		
		isTutorialRunning = true;
		EnterTutorialState(1);
		while(isTutorialRunning) {
			yield return WaitFor200ms;
		}
		
		// Then waits while destroyCounter is above zero, for at most 10 polls of 200 ms (about 2
		// s), before restoring the game's block layer and hiding the panel.
		int whileCounter = 0;
		while(destroyCounter > 0 && whileCounter < 10) {
			yield return WaitFor200ms;
			whileCounter++;
		}
		
		gameController.ToggleBlockLayer(true);
		tutorialPanel.SetActive(false);
		yield return null;
	}
	
	/// <summary>
	/// Ends the tutorial from outside; TutorialCoroutine notices within about 200 ms, and pausing
	/// input keeps clicks off the board until then. A transition coroutine that is already running
	/// keeps running.
	/// </summary>
	public void TurnOffTutorial() {
		pauseInput = true;
		isTutorialRunning = false;
		gameControllerTrigger = true;
	}
	
	/// <summary>
	/// Stores the code before running its setup, so Update reads the new state on the next click.
	/// Codes outside 1 to 6 only change tutorialState, and 7 marks the end.
	/// </summary>
	public void EnterTutorialState(int stateCode) {
		tutorialState = stateCode;
		switch(stateCode) {
			case 1:
				TutorialState1();
				break;
			case 2:
				TutorialState2();
				break;
			case 3:
				TutorialState3();
				break;
			case 4:
				TutorialState4();
				break;
			case 5:
				TutorialState5();
				break;
			case 6:
				TutorialState6();
				break;
			case 7:
				break;
		}
	}
	
	/// <summary>
	/// Puts the board back to its start: every trigger to its grid cell, the 3×3 area of columns 0
	/// to 2 and rows 1 to 3 shown and colored from the palette, the rewritten labels reset, and the
	/// first prompt shown.
	/// </summary>
	void TutorialState1() {
		panel01.SetActive(true);
		panel02.SetActive(false);
		panelFader.SetActive(false);
		
		languageController.GetText("tutorialSkip", skipButtonText);
		
		// Block Triggers
		trigger00.transform.localPosition = new Vector3(-90f, 150f, 0);
		trigger01.transform.localPosition = new Vector3(-90f, 90f, 0);
		trigger02.transform.localPosition = new Vector3(-90f, 30f, 0);
		trigger03.transform.localPosition = new Vector3(-90f, -30f, 0);
		trigger10.transform.localPosition = new Vector3(-30f, 150f, 0);
		trigger11.transform.localPosition = new Vector3(-30f, 90f, 0);
		trigger12.transform.localPosition = new Vector3(-30f, 30f, 0);
		trigger13.transform.localPosition = new Vector3(-30f, -30f, 0);
		trigger20.transform.localPosition = new Vector3(30f, 150f, 0);
		trigger21.transform.localPosition = new Vector3(30f, 90f, 0);
		trigger22.transform.localPosition = new Vector3(30f, 30f, 0);
		trigger23.transform.localPosition = new Vector3(30f, -30f, 0);
		trigger30.transform.localPosition = new Vector3(90f, 150f, 0);
		trigger31.transform.localPosition = new Vector3(90f, 90f, 0);
		trigger32.transform.localPosition = new Vector3(90f, 30f, 0);
		trigger33.transform.localPosition = new Vector3(90f, -30f, 0);

		trigger00.transform.localRotation = baseRotation;
		trigger01.transform.localRotation = baseRotation;
		trigger02.transform.localRotation = baseRotation;
		trigger03.transform.localRotation = baseRotation;
		trigger10.transform.localRotation = baseRotation;
		trigger11.transform.localRotation = baseRotation;
		trigger12.transform.localRotation = baseRotation;
		trigger13.transform.localRotation = baseRotation;
		trigger20.transform.localRotation = baseRotation;
		trigger21.transform.localRotation = baseRotation;
		trigger22.transform.localRotation = baseRotation;
		trigger23.transform.localRotation = baseRotation;
		trigger30.transform.localRotation = baseRotation;
		trigger31.transform.localRotation = baseRotation;
		trigger32.transform.localRotation = baseRotation;
		trigger33.transform.localRotation = baseRotation;

		// Blocks
		block00.transform.rotation = baseRotation;
		block01.transform.rotation = baseRotation;
		block02.transform.rotation = baseRotation;
		block03.transform.rotation = baseRotation;
		block10.transform.rotation = baseRotation;
		block11.transform.rotation = baseRotation;
		block12.transform.rotation = baseRotation;
		block13.transform.rotation = baseRotation;
		block20.transform.rotation = baseRotation;
		block21.transform.rotation = baseRotation;
		block22.transform.rotation = baseRotation;
		block23.transform.rotation = baseRotation;
		block30.transform.rotation = baseRotation;
		block31.transform.rotation = baseRotation;
		block32.transform.rotation = baseRotation;
		block33.transform.rotation = baseRotation;
		
		// Row 0 and column 3 start hidden; TutorialTransition23 fills them with CreateNewBlock.
		block00.gameObject.SetActive(false);
		block10.gameObject.SetActive(false);
		block20.gameObject.SetActive(false);
		block30.gameObject.SetActive(false);
		block31.gameObject.SetActive(false);
		block32.gameObject.SetActive(false);
		block33.gameObject.SetActive(false);

		block01.gameObject.SetActive(true);
		block11.gameObject.SetActive(true);
		block21.gameObject.SetActive(true);
		block02.gameObject.SetActive(true);
		block12.gameObject.SetActive(true);
		block22.gameObject.SetActive(true);
		block03.gameObject.SetActive(true);
		block13.gameObject.SetActive(true);
		block23.gameObject.SetActive(true);
		
		blockSelector.gameObject.SetActive(false);
		blockSeeker.gameObject.SetActive(false);
		
		// Block stuff
		blockSelector.material.SetColor("_Color1", Color.red);
		blockSeeker.material.SetColor("_Color1", Color.red);

		// The second index picks a color slot in the current scheme, and blocks in the same slot
		// look alike. Blocks 11, 02 and 22 all use slot 1, so moving 11 down into row 2 lines it
		// up with 02 and 22, the three blocks that TutorialTransition23 clears.
		block01.color = gameController.colorSets[gameController.colorScheme,2];
		block11.color = gameController.colorSets[gameController.colorScheme,1];
		block21.color = gameController.colorSets[gameController.colorScheme,0];
		block02.color = gameController.colorSets[gameController.colorScheme,1];
		block12.color = gameController.colorSets[gameController.colorScheme,3];
		block22.color = gameController.colorSets[gameController.colorScheme,1];
		block03.color = gameController.colorSets[gameController.colorScheme,4];
		block13.color = gameController.colorSets[gameController.colorScheme,2];
		block23.color = gameController.colorSets[gameController.colorScheme,0];
		
		// All sixteen materials are refreshed, hidden blocks included, so each block shows its
		// last assigned color when it reappears.
		TransferColorToMaterial(block00);
		TransferColorToMaterial(block01);
		TransferColorToMaterial(block02);
		TransferColorToMaterial(block03);
		TransferColorToMaterial(block10);
		TransferColorToMaterial(block11);
		TransferColorToMaterial(block12);
		TransferColorToMaterial(block13);
		TransferColorToMaterial(block20);
		TransferColorToMaterial(block21);
		TransferColorToMaterial(block22);
		TransferColorToMaterial(block23);
		TransferColorToMaterial(block30);
		TransferColorToMaterial(block31);
		TransferColorToMaterial(block32);
		TransferColorToMaterial(block33);
		
		// These five number and level labels are the only ones the transitions rewrite, so they
		// are the ones reset here.
		num11.text = "1";
		level11.text = "lv1 ";
		num20.text = "1";
		level20.text = "lv1 ";
		num31.text = "1";
		level31.text = "lv1 ";
		num01.text = "1";
		level01.text = "lv1 ";
		num23.text = "1";
		level23.text = "lv1 ";
		
		// Messages
		arrow01.gameObject.SetActive(true);
		arrow02.gameObject.SetActive(false);
		arrow03.gameObject.SetActive(false);
		arrow01hint.gameObject.SetActive(false);
		arrow02hint.gameObject.SetActive(false);
		arrow03hint.gameObject.SetActive(false);

		message01.gameObject.SetActive(true);
		message02.gameObject.SetActive(false);
		message03.gameObject.SetActive(false);
		message04.gameObject.SetActive(false);
		message05.gameObject.SetActive(false);
		message06.gameObject.SetActive(false);
		message07.gameObject.SetActive(false);
		message08.gameObject.SetActive(false);
		message09.gameObject.SetActive(false);
		message10.gameObject.SetActive(false);
		message11.gameObject.SetActive(false);
		message12.gameObject.SetActive(false);
		message13.gameObject.SetActive(false);

		plus01.gameObject.SetActive(false);
		plus02.gameObject.SetActive(false);
		plus03.gameObject.SetActive(false);
		plus04.gameObject.SetActive(false);
		plus05.gameObject.SetActive(false);
		plus06.gameObject.SetActive(false);
		
		// Block 11 swells to invite the first pick; states 2, 4 and 6 switch it back to IdleBlock.
		block11.GetComponent<Animator>().Play("BlockSwell");
		blockSelector.gameObject.SetActive(false);

		// Restores full alpha on the blocks that state 2 dims, so cancelling a selection brings
		// them back.
		ToggleBlockAlpha(block02, true);
		ToggleBlockAlpha(block03, true);
		ToggleBlockAlpha(block13, true);
		ToggleBlockAlpha(block22, true);
		ToggleBlockAlpha(block23, true);
		successInfoImage.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Block 11 is selected: shows the hint, moves the selector to block 11's parent position, and
	/// dims every visible block to 0.3 alpha except 11, its row neighbours 01 and 21, and the
	/// target 12, which are the cells Update reacts to in state 2.
	/// </summary>
	void TutorialState2() {
		arrow01.gameObject.SetActive(false);
		arrow01hint.gameObject.SetActive(true);

		message01.gameObject.SetActive(false);
		message02.gameObject.SetActive(true);

		blockSelector.gameObject.SetActive(true);
		blockSelector.transform.localPosition = block11.transform.parent.localPosition;
		block11.GetComponent<Animator>().Play("IdleBlock");

		ToggleBlockAlpha(block02, false);
		ToggleBlockAlpha(block03, false);
		ToggleBlockAlpha(block13, false);
		ToggleBlockAlpha(block22, false);
		ToggleBlockAlpha(block23, false);
	}
	
	/// <summary>
	/// Prompt for the second pick: shows arrow02 and message04, swells block 11, hides the
	/// selector, and gives full alpha back to the seven cells state 4 dims, so cancelling state 4
	/// restores them.
	/// </summary>
	void TutorialState3() {
		arrow02.gameObject.SetActive(true);

		message04.gameObject.SetActive(true);
		message05.gameObject.SetActive(false);
		
		block11.GetComponent<Animator>().Play("BlockSwell");
		blockSelector.gameObject.SetActive(false);

		ToggleBlockAlpha(block00, true);
		ToggleBlockAlpha(block10, true);
		ToggleBlockAlpha(block20, true);
		ToggleBlockAlpha(block30, true);
		ToggleBlockAlpha(block31, true);
		ToggleBlockAlpha(block32, true);
		ToggleBlockAlpha(block33, true);
	}
	
	/// <summary>
	/// Second selection. The cells left bright are the ones Update reacts to in state 4: target 21,
	/// block 11, and the seven cells that wobble.
	/// </summary>
	void TutorialState4() {
		arrow02.gameObject.SetActive(false);
		arrow02hint.gameObject.SetActive(true);

		message04.gameObject.SetActive(false);
		message05.gameObject.SetActive(true);

		blockSelector.gameObject.SetActive(true);
		blockSelector.transform.localPosition = block11.transform.parent.localPosition;
		block11.GetComponent<Animator>().Play("IdleBlock");

		ToggleBlockAlpha(block00, false);
		ToggleBlockAlpha(block10, false);
		ToggleBlockAlpha(block20, false);
		ToggleBlockAlpha(block30, false);
		ToggleBlockAlpha(block31, false);
		ToggleBlockAlpha(block32, false);
		ToggleBlockAlpha(block33, false);
	}
	
	/// <summary>
	/// Prompt for the third pick; restores full alpha on the cells state 6 dims, plus block 23.
	/// </summary>
	void TutorialState5() {
		arrow03.gameObject.SetActive(true);

		message08.gameObject.SetActive(true);
		message09.gameObject.SetActive(false);

		block11.GetComponent<Animator>().Play("BlockSwell");
		blockSelector.gameObject.SetActive(false);

		ToggleBlockAlpha(block00, true);
		ToggleBlockAlpha(block02, true);
		ToggleBlockAlpha(block03, true);
		ToggleBlockAlpha(block13, true);
		ToggleBlockAlpha(block23, true);
		ToggleBlockAlpha(block33, true);
	}

	/// <summary>
	/// Third selection. The eleven cells left bright are target 01, block 11, and the nine cells
	/// that wobble in state 6.
	/// </summary>
	void TutorialState6() {
		arrow03.gameObject.SetActive(false);
		arrow03hint.gameObject.SetActive(true);

		message08.gameObject.SetActive(false);
		message09.gameObject.SetActive(true);

		blockSelector.gameObject.SetActive(true);
		blockSelector.transform.localPosition = block11.transform.parent.localPosition;
		block11.GetComponent<Animator>().Play("IdleBlock");

		ToggleBlockAlpha(block00, false);
		ToggleBlockAlpha(block02, false);
		ToggleBlockAlpha(block03, false);
		ToggleBlockAlpha(block13, false);
		ToggleBlockAlpha(block33, false);
	}

	/// <summary>
	/// First move, after block 11 is swapped with 12: slides the two triggers past each other,
	/// clears 02, 11 and 22 as a match that leaves block 11 in slot 7 with the number 3, refills
	/// the board from above, and steps through three explanations that each wait for a click. It
	/// ends in state 3 with input turned back on.
	/// </summary>
	IEnumerator TutorialTransition23() {
		arrow01hint.gameObject.SetActive(false);
		
		ToggleBlockAlpha(block02, true);
		ToggleBlockAlpha(block03, true);
		ToggleBlockAlpha(block13, true);
		ToggleBlockAlpha(block22, true);
		ToggleBlockAlpha(block23, true);

		blockSelector.gameObject.SetActive(false);

		// Swaps the triggers: 11 goes from (-30, 90) to (-30, 30) and 12 goes the other way; the
		// start points are read from where the triggers are now.
		Vector3 vecBlock11 = trigger11.transform.localPosition;
		Vector3 destBlock11 = new Vector3(-30, 30, 0);
		Vector3 vecBlock12 = trigger12.transform.localPosition;
		Vector3 destBlock12 = new Vector3(-30, 90, 0);

		message02.gameObject.SetActive(false);
		message03.gameObject.SetActive(true);
		
		// time runs from 0 to 1 over about 0.65 s. The last step can pass 1, but Vector3.Lerp
		// clamps, so both triggers stop exactly on their destinations.
		float time = 0;
		while(time < 1) {
			time += Time.deltaTime / 0.65f;
			trigger11.transform.localPosition = Vector3.Lerp(vecBlock11, destBlock11, time);
			trigger12.transform.localPosition = Vector3.Lerp(vecBlock12, destBlock12, time);
			yield return null;
		}
		// For each block in turn: a flash, then the about-to-explode animation, with + labels
		// appearing between steps.
		block02.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block11.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block22.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		message03.gameObject.SetActive(false);

		yield return WaitFor500ms;
		block02.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor500ms;
		plus01.gameObject.SetActive(true);
		
		yield return WaitFor500ms;
		block11.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor500ms;
		plus02.gameObject.SetActive(true);

		yield return WaitFor500ms;
		block22.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor1s;
		// Block 11 survives the match with slot 7, number 3 and lv1. Moving its parent to last
		// sibling draws it over its siblings while BlockEpicStart plays.
		audioManager.PlaySound(AUDIO_CLIP.EXPLODE_ONE);
		SetBlockColor(block11, gameController.colorSets[gameController.colorScheme,7]);
		num11.text = "3";
		level11.text = "lv1 ";
		block11.transform.parent.SetAsLastSibling();
		block11.GetComponent<Animator>().Play("BlockEpicStart");
		
		plus01.gameObject.SetActive(false);
		plus02.gameObject.SetActive(false);

		block02.GetComponent<Animator>().Play("IdleBlock");
		block22.GetComponent<Animator>().Play("IdleBlock");
	    // Hides blocks 02 and 22 and resets their triggers and animators.
	    StartCoroutine(DestroyBlock(trigger02, block02));
	    StartCoroutine(DestroyBlock(trigger22, block22));

		yield return WaitFor1s;
		yield return WaitFor1s;

		ShakePanel(3f, 0.2f);
		
		// Places the popup below block 11's new cell.
		successInfoImage.transform.localPosition = new Vector3(-30, -15, 0);
		languageController.GetText("tutorialMessage15", successInfoImageText, false);
		successInfoImage.gameObject.SetActive(true);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		// Handshake: request a click, poll every 200 ms until Update sets receivedClick, then
		// consume it; continueBlinker shows only while waiting.
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;
		continueBlinker.gameObject.SetActive(false);
		
		// Second half of the same explanation: the level label changes to lv2 with a highlight,
		// and the popup text is replaced.
		level11.text = "lv2 ";
		block11.GetComponent<Animator>().Play("BlockHighlightLevelIntro");

		languageController.GetText("tutorialMessage16", successInfoImageText, false);
		yield return WaitFor200ms;
		ShakePanel(3f, 0.2f);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;
		continueBlinker.gameObject.SetActive(false);
		successInfoImage.gameObject.SetActive(false);

		// Puts block 11 back at the bottom of the draw order before the refill.
		block11.transform.parent.SetAsFirstSibling();
		block11.GetComponent<Animator>().Play("IdleBlock");
		
		// Fakes a fall in column 0: block02 takes block01's starting slot-2 color, its trigger
		// jumps to trigger01's cell and slides down into its own, and block01 is hidden; block01
		// and then block00 are regenerated above the grid.
		SetBlockColor(block02, gameController.colorSets[gameController.colorScheme,2]);
		// endPos must be read before trigger02 is moved, since it is trigger02's own cell.
		Vector3 endPos = trigger02.transform.localPosition;
		trigger02.transform.localPosition = trigger01.transform.localPosition;
		Vector3 startPos = trigger01.transform.localPosition;
		block02.gameObject.SetActive(true);
		block01.gameObject.SetActive(false);
		yield return DropBlock(trigger02, block02, startPos, endPos, 0.2f);

		SetBlockColor(block01, gameController.colorSets[gameController.colorScheme,0]);
		// The last two arguments are the column and the target row plus one, so block01 drops from
		// (-90, 180) to (-90, 90) in 0.4 s.
		yield return CreateNewBlock(trigger01, block01, trigger01.transform.localPosition, 0, 2);
		SetBlockColor(block00, gameController.colorSets[gameController.colorScheme,1]);
		yield return CreateNewBlock(trigger00, block00, trigger00.transform.localPosition, 0, 1);
		SetBlockColor(block10, gameController.colorSets[gameController.colorScheme,4]);
		yield return CreateNewBlock(trigger10, block10, trigger10.transform.localPosition, 1, 1);

		// Column 2 repeats the pattern: block22 takes block21's starting slot-0 color and falls
		// from row 1 to row 2.
		SetBlockColor(block22, gameController.colorSets[gameController.colorScheme,0]);
		endPos = trigger22.transform.localPosition;
		trigger22.transform.localPosition = trigger21.transform.localPosition;
		startPos = trigger21.transform.localPosition;
		block22.gameObject.SetActive(true);
		block21.gameObject.SetActive(false);
		yield return DropBlock(trigger22, block22, startPos, endPos, 0.2f);

		SetBlockColor(block21, gameController.colorSets[gameController.colorScheme,3]);
		yield return CreateNewBlock(trigger21, block21, trigger21.transform.localPosition, 2, 2);
		SetBlockColor(block20, gameController.colorSets[gameController.colorScheme,7]);
		// Labels are set before CreateNewBlock shows the block, so it lands already reading 3 and
		// lv2.
		num20.text = "3";
		level20.text = "lv2 ";
		yield return CreateNewBlock(trigger20, block20, trigger20.transform.localPosition, 2, 1);
		
		// Column 3 is filled from the bottom up, and each drop waits for the one before it.
		SetBlockColor(block33, gameController.colorSets[gameController.colorScheme,1]);
		yield return CreateNewBlock(trigger33, block33, trigger33.transform.localPosition, 3, 4);
		SetBlockColor(block32, gameController.colorSets[gameController.colorScheme,4]);
		yield return CreateNewBlock(trigger32, block32, trigger32.transform.localPosition, 3, 3);
		SetBlockColor(block31, gameController.colorSets[gameController.colorScheme,7]);
		num31.text = "3";
		level31.text = "lv2 ";
		yield return CreateNewBlock(trigger31, block31, trigger31.transform.localPosition, 3, 2);
		SetBlockColor(block30, gameController.colorSets[gameController.colorScheme,2]);
		yield return CreateNewBlock(trigger30, block30, trigger30.transform.localPosition, 3, 1);
		
		yield return WaitFor200ms;
		// Raises blocks 11, 21, 31 and 20 above the others while the tutorialMessage06 popup
		// shows, then lowers them again.
		block11.transform.parent.SetAsLastSibling();
		block21.transform.parent.SetAsLastSibling();
		block31.transform.parent.SetAsLastSibling();
		block20.transform.parent.SetAsLastSibling();
		
		successInfoImage.transform.localPosition = new Vector3(0, -15, 0);
		languageController.GetText("tutorialMessage06", successInfoImageText, true);
		successInfoImage.gameObject.SetActive(true);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;
		continueBlinker.gameObject.SetActive(false);
		successInfoImage.gameObject.SetActive(false);
		
		block11.transform.parent.SetAsFirstSibling();
		block21.transform.parent.SetAsFirstSibling();
		block31.transform.parent.SetAsFirstSibling();
		block20.transform.parent.SetAsFirstSibling();

		// Both lines run in the same frame, so the next click is read in state 3.
		EnterTutorialState(3);
		pauseInput = false;
	}

	/// <summary>
	/// Second move: block 11 swaps with 21, and blocks 20, 11 and 31 clear, leaving 11 in slot 8
	/// with number 9 and lv2, then lv3. The build-up steps are 200 ms instead of 500 ms; only cells
	/// 20 and 31 are refilled before the tutorialMessage10 popup and state 5.
	/// </summary>
	IEnumerator TutorialTransition45() {
		arrow02hint.gameObject.SetActive(false);

		// After the first swap, trigger11 sits at (-30, 30), so this moves it to (30, 90) while
		// trigger21 takes its old place.
		Vector3 vecBlock11 = trigger11.transform.localPosition;
		Vector3 destBlock11 = new Vector3(30, 90, 0);
		Vector3 vecBlock21 = trigger21.transform.localPosition;
		Vector3 destBlock21 = new Vector3(-30, 30, 0);

		ToggleBlockAlpha(block00, true);
		ToggleBlockAlpha(block10, true);
		ToggleBlockAlpha(block20, true);
		ToggleBlockAlpha(block30, true);
		ToggleBlockAlpha(block31, true);
		ToggleBlockAlpha(block32, true);
		ToggleBlockAlpha(block33, true);

		block11.GetComponent<Animator>().Play("IdleBlock");
		blockSelector.gameObject.SetActive(false);

		message05.gameObject.SetActive(false);
		message07.gameObject.SetActive(true);
		
		float time = 0;
		while(time < 1) {
			time += Time.deltaTime / 0.65f;
			trigger11.transform.localPosition = Vector3.Lerp(vecBlock11, destBlock11, time);
			trigger21.transform.localPosition = Vector3.Lerp(vecBlock21, destBlock21, time);
			yield return null;
		}
		block20.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block11.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block31.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		message07.gameObject.SetActive(false);

		yield return WaitFor500ms;
		block20.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor200ms;
		plus03.gameObject.SetActive(true);
		
		yield return WaitFor200ms;
		block11.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor200ms;
		plus04.gameObject.SetActive(true);

		yield return WaitFor200ms;
		block31.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor1s;
		block11.transform.parent.SetAsLastSibling();
		audioManager.PlaySound(AUDIO_CLIP.EXPLODE_ONE);
		SetBlockColor(block11, gameController.colorSets[gameController.colorScheme,8]);
		num11.text = "9";
		level11.text = "lv2 ";
		block11.GetComponent<Animator>().Play("BlockEpicStart");
		plus03.gameObject.SetActive(false);
		plus04.gameObject.SetActive(false);
		block20.GetComponent<Animator>().Play("IdleBlock");
		block31.GetComponent<Animator>().Play("IdleBlock");
		StartCoroutine(DestroyBlock(trigger20, block20));
		StartCoroutine(DestroyBlock(trigger31, block31));
		yield return WaitFor1s;
		yield return WaitFor1s;
		
		ShakePanel(3f, 0.2f);
		
		successInfoImage.transform.localPosition = new Vector3(30, 45, 0);
		languageController.GetText("tutorialMessage17", successInfoImageText, false);
		successInfoImage.gameObject.SetActive(true);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;
		continueBlinker.gameObject.SetActive(false);
		
		level11.text = "lv3 ";
		block11.GetComponent<Animator>().Play("BlockHighlightLevelIntro");
		languageController.GetText("tutorialMessage16", successInfoImageText, false);
		yield return WaitFor200ms;
		ShakePanel(3f, 0.2f);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;
		continueBlinker.gameObject.SetActive(false);
		successInfoImage.gameObject.SetActive(false);

		block11.transform.parent.SetAsFirstSibling();
		block11.GetComponent<Animator>().Play("IdleBlock");
		
		// Block20 reappears directly in row 0; its labels go back to 1 and lv1 because the first
		// transition set them to 3 and lv2.
		SetBlockColor(block20, gameController.colorSets[gameController.colorScheme,0]);
		num20.text = "1";
		level20.text = "lv1 ";
		yield return CreateNewBlock(trigger20, block20, trigger20.transform.localPosition, 2, 1);
		// Column 3: block31 takes block30's slot-2 color and falls from row 0 to row 1 in 0.2 s,
		// then block30 is regenerated.
		SetBlockColor(block31, gameController.colorSets[gameController.colorScheme,2]);
		num31.text = "1";
		level31.text = "lv1 ";
		Vector3 endPos = trigger31.transform.localPosition;
		trigger31.transform.localPosition = trigger30.transform.localPosition;
		Vector3 startPos = trigger30.transform.localPosition;
		block31.gameObject.SetActive(true);
		block30.gameObject.SetActive(false);
		yield return DropBlock(trigger31, block31, startPos, endPos, 0.2f);
		SetBlockColor(block30, gameController.colorSets[gameController.colorScheme,1]);
		yield return CreateNewBlock(trigger30, block30, trigger30.transform.localPosition, 3, 1);
		yield return WaitFor200ms;

		// Raises blocks 11 and 01 above the others for the tutorialMessage10 popup, then lowers
		// them.
		block11.transform.parent.SetAsLastSibling();
		block01.transform.parent.SetAsLastSibling();

		successInfoImage.transform.localPosition = new Vector3(0, 45, 0);
		languageController.GetText("tutorialMessage10", successInfoImageText, true);
		successInfoImage.gameObject.SetActive(true);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;
		continueBlinker.gameObject.SetActive(false);
		successInfoImage.gameObject.SetActive(false);
		
		block11.transform.parent.SetAsFirstSibling();
		block01.transform.parent.SetAsFirstSibling();
		
		EnterTutorialState(5);
		pauseInput = false;
	}

	/// <summary>
	/// Final move: block 11 swaps with 01 along row 1, which lines up 20, 01, 22 and 23 in column
	/// 2, all in slot 0. They clear as a four-block match that keeps 01 with number 4 and lv2. The
	/// survivor then falls two rows, the column refills, a wobble wave runs over the board, the
	/// view fades to panel02 with the exit button, and state 7 is entered.
	/// </summary>
	IEnumerator TutorialTransition67() {
		arrow03hint.gameObject.SetActive(false);
		
		ToggleBlockAlpha(block00, true);
		ToggleBlockAlpha(block02, true);
		ToggleBlockAlpha(block03, true);
		ToggleBlockAlpha(block13, true);
		ToggleBlockAlpha(block33, true);

		blockSelector.gameObject.SetActive(false);

		// trigger11, at (30, 90) since the last swap, goes to (-90, 90), and trigger01 goes from
		// (-90, 90) to (30, 90).
		Vector3 vecBlock11 = trigger11.transform.localPosition;
		Vector3 destBlock11 = new Vector3(-90, 90, 0);
		Vector3 vecBlock01 = trigger01.transform.localPosition;
		Vector3 destBlock01 = new Vector3(30, 90, 0);

		block11.GetComponent<Animator>().Play("IdleBlock");

		message09.gameObject.SetActive(false);
		message11.gameObject.SetActive(true);
		
		float time = 0;
		while(time < 1) {
			time += Time.deltaTime / 0.65f;
			trigger11.transform.localPosition = Vector3.Lerp(vecBlock11, destBlock11, time);
			trigger01.transform.localPosition = Vector3.Lerp(vecBlock01, destBlock01, time);
			yield return null;
		}

		block20.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block01.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block22.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		block23.GetComponent<Animator>().Play("BlockFlash");
		yield return WaitFor100ms;
		message11.gameObject.SetActive(false);
		
		yield return WaitFor200ms;
		block20.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor200ms;
		plus03.gameObject.SetActive(true);
		
		yield return WaitFor200ms;
		block01.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor200ms;
		plus05.gameObject.SetActive(true);

		yield return WaitFor200ms;
		block22.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor200ms;
		plus06.gameObject.SetActive(true);

		yield return WaitFor200ms;
		block23.GetComponent<Animator>().Play("BlockAboutToExplode");
		yield return WaitFor500ms;
		audioManager.PlaySound(AUDIO_CLIP.EXPLODE_ONE);
		SetBlockColor(block01, gameController.colorSets[gameController.colorScheme,7]);
		num01.text = "4";
		level01.text = "lv2 ";
		block01.transform.parent.SetAsLastSibling();
		block01.GetComponent<Animator>().Play("BlockEpicStart");

		plus03.gameObject.SetActive(false);
		plus05.gameObject.SetActive(false);
		plus06.gameObject.SetActive(false);

		block20.GetComponent<Animator>().Play("IdleBlock");
		block22.GetComponent<Animator>().Play("IdleBlock");
		block23.GetComponent<Animator>().Play("IdleBlock");
		
		StartCoroutine(DestroyBlock(trigger20, block20));
		StartCoroutine(DestroyBlock(trigger22, block22));
		StartCoroutine(DestroyBlock(trigger23, block23));

		yield return WaitFor1s;
		yield return WaitFor1s;
		
		ShakePanel(3f, 0.2f);
		
		successInfoImage.transform.localPosition = new Vector3(30, 45, 0);
		languageController.GetText("tutorialMessage18", successInfoImageText, false);
		successInfoImage.gameObject.SetActive(true);
		yield return WaitFor500ms;
		continueBlinker.gameObject.SetActive(true);
		requestClick = true;
		while(!receivedClick) { yield return WaitFor200ms; }
		receivedClick = false;

		block01.transform.parent.SetAsFirstSibling();
		successInfoImage.gameObject.SetActive(false);
		continueBlinker.gameObject.SetActive(false);
		
		// The upgraded block falls two rows: block23 takes its color and labels, starts at
		// trigger01's cell (30, 90) and slides to (30, -30) in 0.4 s, twice the 0.2 s used for a
		// one-row fall.
		SetBlockColor(block23, gameController.colorSets[gameController.colorScheme,7]);
		num23.text = "4";
		level23.text = "lv2 ";
		
		Vector3 endPos = trigger23.transform.localPosition;
		trigger23.transform.localPosition = trigger01.transform.localPosition;
		Vector3 startPos = trigger01.transform.localPosition;
		block23.gameObject.SetActive(true);
		block01.gameObject.SetActive(false);
		yield return DropBlock(trigger23, block23, startPos, endPos, 0.4f);

		// Refills column 2 from the bottom: row 2 (level 3, 0.6 s), row 1 with block01's labels
		// back at 1 and lv1, then row 0.
		SetBlockColor(block22, gameController.colorSets[gameController.colorScheme,0]);
		yield return CreateNewBlock(trigger22, block22, trigger22.transform.localPosition, 2, 3);
		SetBlockColor(block01, gameController.colorSets[gameController.colorScheme,1]);
		num01.text = "1";
		level01.text = "lv1 ";
		yield return CreateNewBlock(trigger01, block01, trigger01.transform.localPosition, 2, 2);
		SetBlockColor(block20, gameController.colorSets[gameController.colorScheme,0]);
		yield return CreateNewBlock(trigger20, block20, trigger20.transform.localPosition, 2, 1);
		
		yield return WaitFor200ms;

		// A wave of BlockWobble2 over all sixteen blocks, 50 ms apart, while message12 and then
		// message13 show.
		message12.gameObject.SetActive(true);
		yield return WaitFor1s;
		block00.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block10.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block20.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block30.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block11.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block12.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block01.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		message12.gameObject.SetActive(false);
		block31.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block02.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block21.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block22.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		message13.gameObject.SetActive(true);
		block32.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block03.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block13.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block23.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor50ms;
		block33.GetComponent<Animator>().Play("BlockWobble2");
		yield return WaitFor1s;
		yield return WaitFor1s;
		yield return WaitFor1s;
		
		// The fader covers the board for a second while panel01 is swapped for panel02 and the
		// exit button appears.
		panelFader.SetActive(true);
		yield return WaitFor1s;
		panel01.SetActive(false);
		panel02.SetActive(true);
		languageController.GetText("tutorialEnd", skipButtonText);
		exitButton.SetActive(true);
		yield return WaitFor1s;
		panelFader.SetActive(false);

		googleController.TutorialAchievement();
		// State 7 has no case in Update's switches, so board clicks do nothing after this even
		// with pauseInput cleared.
		EnterTutorialState(7);
		pauseInput = false;
	}
	
	/// <summary>
	/// Clears a cell: counts itself in destroyCounter, hides the image, and resets the trigger's
	/// position and rotation and the animator to IdleBlock. All of this runs before the first
	/// yield, so the cell is already cleared when StartCoroutine returns.
	/// </summary>
	IEnumerator DestroyBlock(GameObject block, Image image) {
		destroyCounter++;
        Vector3 originalPosition = block.transform.localPosition;
        image.gameObject.SetActive(false);
        block.transform.localPosition = originalPosition;
		block.transform.localRotation = baseRotation;
		image.GetComponent<Animator>().Play("IdleBlock");
		destroyCounter--;
        yield return null;
    }
	
	/// <summary>
	/// Slides a trigger from startPos to endPos over seconds, then plays BlockLander and the drop
	/// sound. time is normalized by seconds, and Lerp's clamp keeps the final frame on endPos even
	/// when time passes 1. Callers yield on it, so their next step waits for the landing.
	/// </summary>
	IEnumerator DropBlock(GameObject trigger, Image block, Vector3 startPos, Vector3 endPos, float seconds) {
		float time = 0;
		while(time < 1) {
			time += Time.deltaTime / seconds;
			trigger.transform.localPosition = Vector3.Lerp(startPos, endPos, time);
			yield return null;
		}
		block.GetComponent<Animator>().Play("BlockLander");
		audioManager.PlaySound(AUDIO_CLIP.DROP_SOUND);
	}

	/// <summary>
	/// Spawns a block above column x at y 180, half a row over row 0 at y 150, and drops it onto
	/// endPos in 0.2 s × level. Callers pass the target row plus one; for example, x 3 with level 4
	/// drops block33 from (90, 180) to (90, -30) in 0.8 s.
	/// </summary>
	IEnumerator CreateNewBlock(GameObject trigger, Image block, Vector3 endPos, int x, int level) {
		audioManager.PlaySound(AUDIO_CLIP.CREATE_BLOCK_SOUND);
		Vector3 startPos = new Vector3(-90 + 60 * x, 180, 0);
		trigger.transform.localPosition = startPos;
		block.gameObject.SetActive(true);
		block.GetComponent<Animator>().Play("BlockGen");
		yield return DropBlock(trigger, block, startPos, endPos, 0.2f * level);
	}

	/// <summary>
	/// Each call starts its own shake coroutine; all of them return the panel to the same rest
	/// position.
	/// </summary>
	public void ShakePanel(float amount = 3f, float duration = 0.2f) {
		StartCoroutine(ShakePanelCoroutine(amount, duration));
	}	
	
	/// <summary>
	/// Alternates frames between a random offset of length amount and the rest position, so the
	/// panel always ends at rest. amount drops by dampeningFactor × deltaTime once per loop while
	/// duration drops twice, so with 3 and 0.2 (factor 15) at 60 fps the offsets run 3, 2.75, 2.5
	/// and so on for about six loops.
	/// </summary>
	IEnumerator ShakePanelCoroutine(float amount, float duration) {
		float dampeningFactor = amount / duration;
		Transform panelTransform = tutorialPanel.transform;
		while(duration > 0) {
			// A normalized direction, so the offset length equals amount.
			Vector2 randomCirclePosition = UnityEngine.Random.insideUnitCircle.normalized;
			Vector3 randomSlide = new Vector3(randomCirclePosition.x, randomCirclePosition.y, 0);

			panelTransform.localPosition = originalPosition + randomSlide * amount;
			// Waits about one frame; a new WaitForSeconds is created each time because the delay
			// changes with every frame.
			yield return new WaitForSeconds(Time.deltaTime);
			duration -= Time.deltaTime;
			amount -= dampeningFactor * Time.deltaTime;

			panelTransform.localPosition = originalPosition;
			yield return new WaitForSeconds(Time.deltaTime);
			duration -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Keeps the RGB values and sets alpha to 1 or 0.3, then pushes the color to the material; the
	/// states use this dimming to mark the cells Update reacts to.
	/// </summary>
	void ToggleBlockAlpha(Image block, bool isTurnOn) {
		Color curColor = block.color;
		if(isTurnOn) {
			block.color = new Color(curColor.r, curColor.g, curColor.b, 1);
			TransferColorToMaterial(block);
		} else {
			block.color = new Color(curColor.r, curColor.g, curColor.b, 0.3f);
			TransferColorToMaterial(block);
		}
	}
	
	/// <summary>
	/// The blocks' shader reads the material's _Color1 property, so every color or alpha change in
	/// this class ends with this call.
	/// </summary>
	void TransferColorToMaterial(Image block) {
		block.material.SetColor("_Color1", block.color);
	}
	
	/// <summary>
	/// Sets the full color, alpha included, so the palette's alpha replaces any 0.3 dimming.
	/// </summary>
	void SetBlockColor(Image block, Color color) {
		block.color = color;
		TransferColorToMaterial(block);
	}
}
