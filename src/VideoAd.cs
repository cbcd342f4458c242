/*
 * Loads and shows two kinds of Tencent.GDT unified interstitial ads: a regular video ad held per
 * instance, and a full-screen video ad held in a static field. Both kinds share one static
 * isLoaded flag. Each load clears it and any listener's OnAdLoaded sets it, so a show call goes
 * ahead only after a load has been reported. The nested listener passes SDK events to the caller's
 * callbacks and reports the play time in milliseconds when the ad closes.
 */
using System;
using Tencent.GDT;
using ToastPlugin;
using UnityEngine;
using UnityEngine.Events;

public class VideoAd : MonoBehaviour
{
    private UnifiedInterstitialAd noVideoAd;
    private UnifiedInterstitialAd videoAd;
    private static UnifiedInterstitialAd fullScreenVideoAd;

    private static bool isLoaded;


    /// <summary>
    /// Does nothing when the SDK is not initialised. The regular ad is capped at 45 seconds and
    /// passes no close callback.
    /// </summary>
    public void LoadVideoAd(UnityAction loaded, UnityAction<int> complete, UnityAction<String> error)
    {
        if (!GDTSDKManager.CheckInit())
        {
            return;
        }

        isLoaded = false;
        videoAd = new UnifiedInterstitialAd(Constants.intersititialVideoPosId);
        videoAd.SetListener(new UnifiedInterstitialAdListener(loaded, complete, null, error));
        videoAd.SetVideoMuted(false);
        videoAd.SetMaxVideoDuration(45);
        videoAd.LoadAd();
    }

    /// <summary>
    /// Skips showing without notice unless an ad was created and isLoaded is set.
    /// </summary>
    public void ShowVideoAd()
    {
        if (this.videoAd == null)
        {
            return;
        }

        if (!isLoaded)
        {
            return;
        }

        videoAd.Show();
    }

    /// <summary>
    /// The full-screen ad asks for a video between 30 and 60 seconds and marks its listener
    /// fullScreen, so errors and completion drop the shared static ad.
    /// </summary>
    public void LoadFullScreenVideoAd(UnityAction loaded, UnityAction<int> complete, UnityAction close,
        UnityAction<String> error)
    {
        if (!GDTSDKManager.CheckInit())
        {
            return;
        }

        isLoaded = false;
        fullScreenVideoAd = new UnifiedInterstitialAd(Constants.intersititialFullScreenVideoPosId);
        var listener = new UnifiedInterstitialAdListener(loaded, complete, close, error) { fullScreen = true };
        fullScreenVideoAd.SetListener(listener);
        fullScreenVideoAd.SetVideoMuted(false);
        fullScreenVideoAd.SetMaxVideoDuration(60);
        fullScreenVideoAd.SetMinVideoDuration(30);
        fullScreenVideoAd.LoadFullScreenAd();
    }

    /// <summary>
    /// Returns whether the show was started. It returns false when the SDK is not ready, no
    /// full-screen ad exists, or nothing has loaded.
    /// </summary>
    public bool ShowFullScreenVideoAd()
    {
        if (!GDTSDKManager.CheckInit())
        {
            return false;
        }

        if (fullScreenVideoAd == null)
        {
            return false;
        }

        if (!isLoaded)
        {
            return false;
        }

        fullScreenVideoAd.ShowFullScreenAd();
        return true;
    }

    private class UnifiedInterstitialAdListener : IUnifiedInterstitialAdListener
    {
        private UnityAction loaded;
        private UnityAction close;

        private UnityAction<String> error;

        private UnityAction<int> completeAction;

        /// <summary>
        /// Set when the video plays to its end, which suppresses the close callback in OnAdClosed.
        /// </summary>
        private bool completeAd;

        // Set on the full-screen ad's listener: only that one drops the shared full-screen ad.
        internal bool fullScreen;

        /// <summary>
        /// Set in OnVideoStarted and read in OnAdClosed to measure play time. A new listener is
        /// created for each load, so it does not carry over between ads.
        /// </summary>
        private long timeShow;

        public UnifiedInterstitialAdListener(UnityAction loaded, UnityAction<int> complete,
            UnityAction close, UnityAction<String> error)
        {
            completeAction = complete;
            this.loaded = loaded;
            this.error = error;
            this.close = close;
        }

        public void OnAdLoaded()
        {
            // Sets the flag shared by both ad kinds, so a loaded regular ad also lets a
            // full-screen show go ahead if that ad exists.
            VideoAd.isLoaded = true;
        }

        public void OnError(AdError error)
        {
            // The full-screen ad is dropped on any of its errors, which forces a reload before the
            // next show.
            if (fullScreen)
                VideoAd.fullScreenVideoAd = null;
            this.error?.Invoke(error.GetErrorMsg() + "错误码" + error.GetErrorCode());
        }

        public void OnAdShown()
        {
        }

        public void OnAdExposured()
        {
        }

        public void OnAdClicked()
        {
        }

        public void OnAdLeaveApp()
        {
        }

        /// <summary>
        /// The close callback runs only for an ad closed before its video finished; the completion
        /// callback runs on every close.
        /// </summary>
        public void OnAdClosed()
        {
            if (!this.completeAd)
            {
                close?.Invoke();
            }

            // Play time in milliseconds, measured from OnVideoStarted. If the video never started,
            // timeShow is 0 and the play time is 0.
            long passTime = timeShow == 0 ? 0 : Utils.CurTimeOfMills() - timeShow;
            this.completeAction.Invoke((int) passTime);
        }

        /// <summary>
        /// The caller's loaded callback fires when the video is cached, not when the ad itself
        /// loads.
        /// </summary>
        public void OnVideoCached()
        {
            loaded?.Invoke();
        }

        public void OnVideoInit()
        {
            ToastHelper.ShowToast("OnVideoInit", false);
        }

        public void OnVideoLoading()
        {
        }

        public void OnVideoStarted()
        {
            timeShow = Utils.CurTimeOfMills();
        }

        public void OnVideoPaused()
        {
        }


        public void OnVideoCompleted()
        {
            if (fullScreen)
                VideoAd.fullScreenVideoAd = null;
            this.completeAd = true;
        }

        public void OnVideoError()
        {
            this.error.Invoke("video play error");
        }

        public void OnVideoDetailPageShown()
        {
        }


        public void OnVideoDetailPageClosed()
        {
        }
    }
}
