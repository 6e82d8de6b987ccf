/*
 * Drives a loading panel for a rewarded video ad. ShowAD stores two callbacks, shows the panel and
 * starts a coroutine. The coroutine waits for the ad service to initialize, then for an ad to be
 * ready, then shows the ad and waits for it to finish. If initialization or fetching runs out of
 * time, the panel shows a failure notice with retry and cancel buttons. Finishing sets a flag, and
 * LateUpdate turns that flag into the success callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdPanelController : MonoBehaviour 
{
    public Text statusText;
    public GameObject loadingGraphic;
    public Button retryButton;
    public Button cancelButton;

    private AdService _adService;

    private LanguageController _languageController;

    private Action<bool> _successCallback;
    private Action<int> _failCallback;

    private bool _isInitialized;
    private bool _flagEnd;
    private int _cyclesElapsed;
    private int _showADStateCyclesElapsed;
    /// <summary>
    /// 1000 means the service never initialized and 1001 means no ad became ready; ButtonCancel
    /// reports whichever phase the coroutine last reached.
    /// </summary>
    private int _failCode = 1000;
    private WaitForSeconds _waitFor200ms = new WaitForSeconds(0.2f);
    private WaitForSeconds _waitFor500ms = new WaitForSeconds(0.5f);

    private void LateUpdate()
    {
        // The coroutine only sets the flag. The callback fires here, after coroutines have run in
        // the same frame, and the panel is deactivated before it is called.
        if (_flagEnd)
        {
            _flagEnd = false;
            InvokeSuccessCallback();
        }
    }

    public void Initialize(LanguageController languageController)
    {
        _languageController = languageController;

        _adService = new HeyZapAdService();
        _isInitialized = true;
        _adService.Initialize();

        retryButton.GetComponentInChildren<Text>().text = _languageController.GetText("adRetry");
        cancelButton.GetComponentInChildren<Text>().text = _languageController.GetText("adCancel");
    }

    public void ShowAD(Action<bool> successCallback, Action<int> failCallback)
    {
        _successCallback = successCallback;
        _failCallback = failCallback;

        gameObject.SetActive(true);

        StartCoroutine(ShowADCoroutine());
    }

    private IEnumerator ShowADCoroutine()
    {
        _cyclesElapsed = 0;
        _failCode = 1000;
        statusText.text = " ";
        retryButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        loadingGraphic.SetActive(true);

        while (_adService.IsInitialized == false)
        {
            yield return _waitFor500ms;
            _cyclesElapsed++;
            // Every fifth half-second poll retries Initialize. After 11 polls, about 5.5 s, the
            // count passes 10 and the phase gives up with code 1000.
            if ( (_cyclesElapsed % 5)== 0)
            {
                _adService.Initialize();
            }
            if (_cyclesElapsed > 10)
            {
                ShowFailNoticeAndButtons();
                yield break; // end this coroutine entirely because it is not going to go anywhere without user action.
            }
        }

        _failCode = 1001;

        // _cyclesElapsed is not reset here, so the 20-poll limit includes the init polls. For
        // example, if init took 3 polls, fetching gets 18 more, with refetches at counts 10 and
        // 20.
        while (_adService.IsAdReady == false)
        {
            yield return _waitFor500ms;
            _cyclesElapsed++;
            if ((_cyclesElapsed % 10) == 0)
            {
                _adService.FetchAd();
            }
            if (_cyclesElapsed > 20)
            {
                ShowFailNoticeAndButtons();
                yield break; // end this coroutine entirely because it is not going to go anywhere without user action.
            }
        }

        _adService.ShowAd();

        _showADStateCyclesElapsed = 0;

        // Waits at most 15 × 0.2 s = 3 s for the service to leave its show-called state, then
        // waits for as long as it reports an ad on screen.
        while( _adService.IsInShowCalledState == true && _showADStateCyclesElapsed < 15)
        {
            yield return _waitFor200ms;
            _showADStateCyclesElapsed++;
        }

        while (_adService.IsShowingAd == true)
        {
            yield return _waitFor200ms;
        }

        _flagEnd = true;

        yield return null;
    }

    private void InvokeSuccessCallback()
    {
        gameObject.SetActive(false);
        _successCallback(true);
    }

    private void ShowFailNoticeAndButtons()
    {
        statusText.text = _languageController.GetText("adLoadFail");
        loadingGraphic.SetActive(false);
        retryButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(true);
    }

    public void ButtonRetry()
    {
        StartCoroutine(ShowADCoroutine());
    }

    public void ButtonCancel()
    {
        StopCoroutine(ShowADCoroutine());
        gameObject.SetActive(false);
        _failCallback(_failCode);
    }
}
