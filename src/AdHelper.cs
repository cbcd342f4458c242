/*
 * Listens for interstitial ad events from the Tencent.GDT SDK and turns two of them into game
 * actions. An error is shown as a floating tip, and a finished video runs the completion callback
 * given to the constructor. Every other event is accepted and does nothing.
 */
using Tencent.GDT;
using UnityEngine;
using UnityEngine.Events;

public class AdHelper : IUnifiedInterstitialAdListener
{
    private UnityAction completeAction;
    private UnityAction loaded;

    public AdHelper(UnityAction loaded, UnityAction complete)
    {
        completeAction = complete;
        this.loaded = loaded;
    }


    public void OnAdClicked()
    {
    }

    public void OnAdClosed()
    {
    }

    public void OnAdExposured()
    {
    }

    public void OnAdLeaveApp()
    {
    }

    public void OnAdLoaded()
    {
    }

    public void OnAdShown()
    {
    }

    public void OnError(AdError error)
    {
        ExtentOfTips.Fly(error.ToString());
    }

    public void OnVideoCached()
    {
    }

    public void OnVideoCompleted()
    {
        // The null-conditional call lets the helper be built with a null completion callback.
        completeAction?.Invoke();
    }

    public void OnVideoDetailPageClosed()
    {
    }

    public void OnVideoDetailPageShown()
    {
    }

    public void OnVideoError()
    {
    }

    public void OnVideoInit()
    {
    }

    public void OnVideoLoading()
    {
    }

    public void OnVideoPaused()
    {
    }

    public void OnVideoStarted()
    {
    }
}
