/*
 * Runs a two-step on-screen tour over UI elements that Awake hides. StartTour shows the first
 * message and arrow. Each AdvanceState call is picked up by the next Update, which moves to part
 * two on the first advance and closes the tour on any later one. The coroutines stagger showing
 * and hiding with cached short waits, so fade-out animations play before their backdrops are
 * deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TourScript : MonoBehaviour {

    public GameObject gearBackdrop;
    public GameObject buttonBackdrop;
    public Text message01;
    public Text message02;
    public Button nextButton;
    public Button endButton;
    public Image arrow01;
    public Image arrow02;
    private int tourState;
    /// <summary>
    /// Set true by CloseTour after its first wait; nothing in this class clears it.
    /// </summary>
    public static bool delayGameTrigger;
    private bool doAdvanceState;
    private WaitForSeconds WaitFor200ms = new WaitForSeconds(.2f);
    private WaitForSeconds WaitFor500ms = new WaitForSeconds(.5f);

    void Awake()
    {
       
        gearBackdrop.SetActive(false);
        buttonBackdrop.SetActive(false);
        message01.gameObject.SetActive(false);
        message02.gameObject.SetActive(false);
        nextButton.gameObject.SetActive(false);
        endButton.gameObject.SetActive(false);
        arrow01.gameObject.SetActive(false);
        arrow02.gameObject.SetActive(false);


    }

    void Update()
    {
        // The flag defers the step to Update, so several calls in one frame collapse into a single
        // step.
        if(doAdvanceState)
        {
            doAdvanceState = false;
            tourState++;
            switch (tourState)
            {
                case 1:
                    StartCoroutine(ChangeToPartTwo());
                    break;
                default:
                    StartCoroutine(CloseTour());
                    break;
            }
        }

    }

    public void AdvanceState()
    {
        doAdvanceState = true;
    }
 

    public void StartTour()
    {
        // Resetting to 0 means the next advance lands on case 1.
        tourState = 0;
        StartCoroutine(StartTourCoroutine());
    }

    IEnumerator StartTourCoroutine()
    {
        buttonBackdrop.SetActive(true);
        yield return WaitFor200ms;
        nextButton.gameObject.SetActive(true);
        message02.gameObject.SetActive(true);
        arrow02.gameObject.SetActive(true);
    }

    IEnumerator ChangeToPartTwo()
    {
        
        gearBackdrop.SetActive(true);
        nextButton.gameObject.SetActive(false);
        arrow02.gameObject.SetActive(false);
        message02.gameObject.SetActive(false);
        // 0.7 s after part one is hidden, the button backdrop starts fading while part two
        // appears; it is deactivated 0.9 s later.
        yield return WaitFor500ms;
        yield return WaitFor200ms;
        buttonBackdrop.GetComponent<Animator>().Play("BackdropFadeOut");
        endButton.gameObject.SetActive(true);
        message01.gameObject.SetActive(true);
        arrow01.gameObject.SetActive(true);
        yield return WaitFor200ms;
        yield return WaitFor200ms;
        yield return WaitFor500ms;
        buttonBackdrop.SetActive(false);


    }

    IEnumerator CloseTour()
    {
        gearBackdrop.GetComponent<Animator>().Play("BackdropFadeOut");
        endButton.gameObject.SetActive(false);
        message01.gameObject.SetActive(false);
        arrow01.gameObject.SetActive(false);
        yield return WaitFor500ms;
        // Raised 0.5 s into closing, 0.4 s before the gear backdrop is turned off.
        delayGameTrigger = true;
        yield return WaitFor200ms;
        yield return WaitFor200ms;
        gearBackdrop.SetActive(false);

    }

}
