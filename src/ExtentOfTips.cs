/*
 * Static shortcuts to TipsManager: both Fly overloads reach the static FloatMsg, the one-argument
 * form passing white, while Confirm and Alert go through GetInstance with callbacks that default
 * to null.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 提示的快捷入口
/// </summary>
public static class ExtentOfTips
{
    public static void Fly(string msg)
    {
        Fly(msg, Color.white);
    }

    public static void Fly(string msg, Color color)
    {
        TipsManager.FloatMsg(msg, color);
    }

    public static void Confirm(string notice, UnityAction confirm, UnityAction cancel = null)
    {
        TipsManager.GetInstance().Confirm(notice, confirm, cancel);
    }

    public static void Alert(string notice, UnityAction call = null)
    {
        TipsManager.GetInstance().Alert(notice, call);
    }
}
