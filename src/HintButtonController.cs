/*
 * Draws attention to the hint button by showing a ready indicator, waiting, then shaking the
 * button sideways before putting it back. The first call captures the button's position and builds
 * the wait objects. Calls made while a shake is running are ignored. The coroutine steps through a
 * four-position cycle, one step per interval, and clears the running flag at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintButtonController : MonoBehaviour
{
    public Animator hintReadyAnimator;
    public GameObject hintReadyObject;
    public Transform buttonTransform;
    public float shakeDistance;
    public float shakeIntervals;
    public int numberOfShakes;
    public float timeDelayBeforeShake;

    bool _isInitialized, _isRunning;
    WaitForSeconds _waitTime, _waitBeforeShake;
    Vector3 _origin, _leftPosition, _rightPosition;
    int _currentShakeIndex;

    // Use this for initialization
    void Start()
    {
        hintReadyObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SuggestHintButton()
    {
        // Positions and waits are captured only once, so later changes to the button's position or
        // the inspector timings are not picked up.
        if (!_isInitialized)
        {
            Initialize();
        }

        // The running flag stops a second coroutine from fighting over the button position.
        if (!_isRunning)
        {
            _isRunning = true;
            hintReadyObject.SetActive(true);
            StartCoroutine(PlayHintReady());
        }
    }

    IEnumerator PlayHintReady()
    {
        hintReadyAnimator.Play("HintReadyAnim");

        yield return _waitBeforeShake;

        for (int i = 0; i < numberOfShakes; i++)
        {
            buttonTransform.position = NextShakePosition();
            yield return _waitTime;
        }

        // The last shake may leave the button at the left or right position, so it is reset to the
        // origin.
        buttonTransform.position = _origin;
        hintReadyObject.SetActive(false);
        _isRunning = false;

        yield return null;
    }

    void Initialize()
    {
        _origin = buttonTransform.position;
        _leftPosition = new Vector3(buttonTransform.position.x - shakeDistance, buttonTransform.position.y, buttonTransform.position.z);
        _rightPosition = new Vector3(buttonTransform.position.x + shakeDistance, buttonTransform.position.y, buttonTransform.position.z);
        _waitTime = new WaitForSeconds(shakeIntervals);
        _waitBeforeShake = new WaitForSeconds(timeDelayBeforeShake);
        _isRunning = false;
        _isInitialized = true;
    }

    Vector3 NextShakePosition()
    {
        // The index wraps after 3 and is never reset between runs. Starting from 0, four shakes
        // give left, origin, right, origin, and the next run continues from there.
        _currentShakeIndex = (_currentShakeIndex + 1) > 3 ? 0 : _currentShakeIndex + 1;

        switch (_currentShakeIndex)
        {
            case 0:
                return _origin;
            case 1:
                return _leftPosition;
            case 2:
                return _origin;
            case 3:
                return _rightPosition;
            default:
                return _origin;
        }
    }
}
