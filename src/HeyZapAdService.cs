/*
 * Adapts the Heyzap SDK to AdService. Initialize starts the SDK once per instance, registers two
 * callback listeners and fetches a video; ShowAd marks the show-called state and asks the SDK to
 * play the video. The listeners turn SDK events into the shared state that IsShowingAd and
 * IsInShowCalledState report, while IsAdReady asks the SDK directly each time.
 */
using Heyzap;
using System;

public class HeyZapAdService : AdService
{

    public override bool IsInitialized { get; protected set; }

    public override bool IsAdReady
    {
        get { return HZVideoAd.IsAvailable(); }
    }

    public override bool IsShowingAd
    {
        get { return (_state == STATE.AD_ACTIVE); }
    }

    public override bool IsInShowCalledState
    {
        get { return (_state == STATE.AD_SHOW_CALLED); }
    }
    private enum STATE
    {
        AD_INACTIVE,
        AD_SHOW_CALLED,
        AD_ACTIVE,
        AD_FAILED
    }

    private static bool _isADActive;

    /// <summary>
    /// Static because the listeners below are field initializers, which cannot touch instance
    /// members; as a result, every instance shares one state.
    /// </summary>
    private static STATE _state = STATE.AD_INACTIVE;
    /// <summary>
    /// SDK display callbacks: "show" and "hide" drive IsShowingAd; "failed" and "fetch_failed" end
    /// both the show wait and the showing wait.
    /// </summary>
    private HZVideoAd.AdDisplayListener _listener = (adState, adTag) =>
    {
        if (adState.Equals("show"))
        {
            _isADActive = true;
            _state = STATE.AD_ACTIVE;
        }
        if (adState.Equals("hide"))
        {
            _isADActive = false;            
            _state = STATE.AD_INACTIVE;
        }
        if (adState.Equals("click"))
        {
        }
        if (adState.Equals("failed"))
        {
            _state = STATE.AD_FAILED;
        }
        if (adState.Equals("available"))
        {
        }
        if (adState.Equals("fetch_failed"))
        {
            _state = STATE.AD_FAILED;

        }
        if (adState.Equals("audio_starting"))
        {
        }
        if (adState.Equals("audio_finished"))
        {
        }
    };

    /// <summary>
    /// Repeats the show, hide and failed handling for per-network callbacks, so the state also
    /// changes when events arrive through this route.
    /// </summary>
    private HeyzapAds.NetworkCallbackListener _networkCallbackListener = (network, callback) =>
    {
        if (callback.Equals("show"))
        {
            _isADActive = true;
            _state = STATE.AD_ACTIVE;
        }
        if (callback.Equals("failed"))
        {
            _state = STATE.AD_FAILED;
        }
        if (callback.Equals("hide"))
        {
            _isADActive = false;
            _state = STATE.AD_INACTIVE;
        }
    };

    public override void Initialize()
    {
        if (IsInitialized == false)
        {
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
            HZVideoAd.SetDisplayListener(_listener);
            HeyzapAds.SetNetworkCallbackListener(_networkCallbackListener);
            FetchAd();

            IsInitialized = true;
        }
    }

    public override void FetchAd()
    {
        HZVideoAd.Fetch();
    }

    public override void ShowAd()
    {
        // The state is set before Show, so the panel's show-called wait begins even if the SDK
        // calls back late. A later show, hide or failure callback overwrites it.
        _state = STATE.AD_SHOW_CALLED;
        HZVideoAd.Show();
    }
}
