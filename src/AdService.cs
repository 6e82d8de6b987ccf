/// <summary>
/// Common interface for ad backends: readiness and display flags polled by the panel, plus
/// initialize, fetch and show calls.
/// </summary>
public abstract class AdService 
{
    public abstract bool IsInitialized { get; protected set; }
    public abstract bool IsShowingAd { get; }
    public abstract bool IsInShowCalledState { get; }
    public abstract bool IsAdReady { get; }

    public abstract void Initialize();
    public abstract void FetchAd();
    public abstract void ShowAd();
}
