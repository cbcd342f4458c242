/*
 * Shows an Android toast by calling a static Java method through Unity's Java bridge.
 */
using UnityEngine;

namespace ToastPlugin
{
    public static class ToastHelper
    {
        public static void ShowToast(string toastMsg, bool isLong = false)
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("missing.toastplugin.ToastHelper");
            if (toastClass != null)
            {
                // The Java showToast method must accept a string, an activity object and a
                // boolean, in this order.
                toastClass.CallStatic("showToast", toastMsg, getActivity(), isLong);
            }
        }

        private static AndroidJavaObject getActivity()
        {
            //使用com.unity3d.player包调用当前Activity活动界面
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}
