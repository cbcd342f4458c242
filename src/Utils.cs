/*
 * Static helpers for UI code. They find components by child path, reuse child nodes as list items,
 * set click and EventTrigger handlers (adding the component when it is missing), start DOTween
 * tweens whose target is the animated object so DOKill on it stops them, format numbers and
 * durations, and wrap Newtonsoft JSON, big-endian int bytes and DES-CBC. List reuse runs in two
 * steps: CloseAllChild hides every child, then one ReloadViewListWithOldChild call per item, with
 * a rising index, reactivates or clones children in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 通用工具：节点查找、列表复用、按钮事件、文本与数字、时间、序列化、加解密
/// </summary>
public static class Utils
{
    #region 节点
    public static T Find<T>(Transform parent, string path) where T : Component
    {
        var t = parent.Find(path);
        // Gives null when no child matches the path; Transform.Find accepts slash-separated paths
        // such as "a/b".
        return t == null ? null : t.GetComponent<T>();
    }

    public static T Find<T>(GameObject parent, string path) where T : Component
    {
        return Find<T>(parent.transform, path);
    }

    public static Transform Find(GameObject parent, string path)
    {
        return parent.transform.Find(path);
    }

    public static T TryFindComponent<T>(Transform t) where T : Component
    {
        var c = t.GetComponent<T>();
        // Adds the component when it is missing, so ButtonEvent or OnEvent on a plain node makes
        // it respond.
        return c != null ? c : t.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// 依次访问子节点，visitor 返回 false 时停止
    /// </summary>
    public static void AllChild(this Transform parent, Func<Transform, bool> visitor)
    {
        // childCount is read on each pass, so the count changes if the visitor adds or removes
        // children.
        for (int i = 0; i < parent.childCount; i++)
            if (!visitor(parent.GetChild(i)))
                return;
    }

    /// <summary>
    /// 把所有子节点设为 active（默认隐藏），不销毁，之后按序号复用
    /// </summary>
    public static void CloseAllChild(Transform parent, bool active = false)
    {
        for (int i = 0; i < parent.childCount; i++)
            parent.GetChild(i).gameObject.SetActive(active);
    }

    /// <summary>
    /// 复用第 index 个子节点，没有则用 prefab（为空时用第一个子节点）生成，激活后交给 fill
    /// </summary>
    public static void ReloadViewListWithOldChild(Transform content, int index, Transform prefab, UnityAction<Transform> fill)
    {
        // A new child is appended at the end, so it lands at position index only when index equals
        // childCount. Calls with 0, 1, 2… keep them aligned. With prefab null and an empty
        // content, GetChild(0) throws.
        var child = index < content.childCount ? content.GetChild(index)
            : Object.Instantiate(prefab != null ? prefab : content.GetChild(0), content);
        child.gameObject.SetActive(true);
        fill?.Invoke(child);
    }

    public static void ReloadViewListWithOldChild(Transform content, int index, UnityAction<Transform> fill = null)
    {
        ReloadViewListWithOldChild(content, index, null, fill);
    }

    public static void ReloadViewListWithOldChild(Transform content, ref int index, Transform prefab, UnityAction<Transform> fill)
    {
        ReloadViewListWithOldChild(content, index, prefab, fill);
        // The index advances after the fill, so a caller can start with i = 0 and pass ref i once
        // per item.
        index++;
    }

    public static void ReloadViewListWithOldChild(Transform content, ref int index, UnityAction<Transform> fill)
    {
        ReloadViewListWithOldChild(content, ref index, null, fill);
    }

    public static Transform GetCanvas()
    {
        return UIManager.GetInstance().transform;
    }
    #endregion

    #region 事件
    /// <summary>
    /// 设置点击事件，替换之前的事件
    /// </summary>
    public static void ButtonEvent(Transform t, UnityAction call)
    {
        var click = TryFindComponent<Button>(t).onClick;
        // RemoveAllListeners clears only listeners added from code; persistent listeners set on
        // the Button in the editor still fire.
        click.RemoveAllListeners();
        click.AddListener(call);
    }

    public static void ButtonEvent(GameObject g, UnityAction call)
    {
        ButtonEvent(g.transform, call);
    }

    public static void ButtonUnset(Transform t)
    {
        TryFindComponent<Button>(t).onClick.RemoveAllListeners();
    }

    public static void AddBtnEvent(Transform t, UnityAction call)
    {
        // Unlike ButtonEvent, existing listeners are kept, so repeated calls stack handlers that
        // all run on one click.
        TryFindComponent<Button>(t).onClick.AddListener(call);
    }

    public static void OnEvent(Transform t, EventTriggerType type, UnityAction<BaseEventData> call)
    {
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(call);
        // Each call appends a new Entry, so the same type registered twice fires both; EventCancel
        // removes every entry.
        TryFindComponent<EventTrigger>(t).triggers.Add(entry);
    }

    public static void EventCancel(Transform t)
    {
        TryFindComponent<EventTrigger>(t).triggers.Clear();
    }

    /// <summary>
    /// 当前点击的屏幕坐标转为 rect 下的本地坐标
    /// </summary>
    public static Vector3 CurClickPosition(Transform rect)
    {
        // A plain difference of the mouse's screen position and the transform's world position; no
        // rotation or scale is applied.
        return Input.mousePosition - rect.position;
    }

    public static Vector3 ObjPositionToUILocalPosition(Transform target, Transform uiParent)
    {
        // A plain world-position difference; no camera or canvas conversion is applied.
        return target.position - uiParent.position;
    }
    #endregion

    #region 动画
    public static void UIAnimation(Transform t, float duration)
    {
        t.localScale = Vector3.one * 0.8f;
        // Pops the scale from 0.8 to 1 over duration. The start scale is set before the tween, so
        // the object never shows at its old scale.
        DOTween.To(() => 0.8f, v => t.localScale = Vector3.one * v, 1f, duration).SetTarget(t);
    }

    /// <summary>
    /// 只计时的 tween，目标为 t
    /// </summary>
    public static Tween WaitForSeconds(this Transform t, float seconds)
    {
        // The setter does nothing; the tween only measures time, for chaining OnComplete or
        // DOKill(t).
        return DOTween.To(() => 0f, v => { }, 1f, seconds).SetTarget(t);
    }

    public static void ScrollToY(ScrollRect rect, float y, float duration)
    {
        // The tween reads the current position as its start, so the scroll begins from wherever
        // the view is.
        DOTween.To(() => rect.verticalNormalizedPosition, v => rect.verticalNormalizedPosition = v, y, duration).SetTarget(rect);
    }

    public static void SizeTo(Scrollbar bar, float size, float duration)
    {
        DOTween.To(() => bar.size, v => bar.size = v, size, duration).SetTarget(bar);
    }

    /// <summary>
    /// 从 start 到 end、向上拱起 height 的二次贝塞尔曲线上的点
    /// </summary>
    public static Vector3[] DrawCurve(Vector3 start, Vector3 end, float height)
    {
        const int n = 30;
        // The control point is the midpoint raised by height, so the curve peaks at half of
        // height. For example, start (0,0,0), end (10,0,0) and height 4 give a control point of
        // (5,4,0) and the point (5,2,0) at k = 0.5.
        var ctrl = (start + end) * 0.5f + new Vector3(0, height, 0);
        var points = new Vector3[n];
        // Starts at i = 1, so the 30 points leave out start and the last one equals end.
        for (int i = 1; i <= n; i++)
        {
            float k = (float)i / n, r = 1 - k;
            points[i - 1] = start * (r * r) + ctrl * (2 * k * r) + end * (k * k);
        }
        return points;
    }

    public static long GetParticleSystemPlayLongMills(Transform t)
    {
        float max = 0;
        foreach (var ps in t.GetComponentsInChildren<ParticleSystem>())
            max = Math.Max(max, ps.main.duration + ps.main.startLifetimeMultiplier);
        return (long)(max * 1000);
    }
    #endregion

    #region 文本 数字 时间
    public static string ColorText(this string text, string color)
    {
        return $"<color={color}>{text}</color>";
    }

    /// <summary>
    /// "RRGGBB" 或 "RRGGBBAA"
    /// </summary>
    public static Color HexToColor(string hex)
    {
        // Each channel is two hex digits, and a channel past the string's end counts as 1. So
        // "FF8000" gives (1, 0.502, 0, 1). A leading '#' makes Convert.ToInt32 throw.
        float c(int i) => hex.Length >= i + 2 ? Convert.ToInt32(hex.Substring(i, 2), 16) / 255f : 1f;
        return new Color(c(0), c(2), c(4), c(6));
    }

    public static string NumShow(long n)
    {
        // Abs handles negatives, and "0.##" keeps at most two decimals. For example, 1500 gives
        // "1.5K" and 1234567 gives "1.23M".
        if (Math.Abs(n) >= 1000000000) return (n / 1e9).ToString("0.##") + "B";
        if (Math.Abs(n) >= 1000000) return (n / 1e6).ToString("0.##") + "M";
        if (Math.Abs(n) >= 1000) return (n / 1e3).ToString("0.##") + "K";
        return n.ToString();
    }

    public static string NumShowChinese(long n)
    {
        // 123456 gives "12.35万", since 12.3456 is rounded to two decimals.
        if (Math.Abs(n) >= 100000000) return (n / 1e8).ToString("0.##") + "亿";
        if (Math.Abs(n) >= 10000) return (n / 1e4).ToString("0.##") + "万";
        return n.ToString();
    }

    /// <summary>
    /// 秒数转为 x天x时x分x秒
    /// </summary>
    public static string GetDay(this long seconds)
    {
        long d = seconds / 86400, h = seconds % 86400 / 3600, m = seconds % 3600 / 60, s = seconds % 60;
        // Hours show whenever there are days, even when zero, and minutes show from 60 seconds up.
        // For example, 90061 gives "1天1时1分1秒", 3600 gives "1时0分0秒" and 59 gives "59秒".
        return (d > 0 ? d + "天" : "") + (d > 0 || h > 0 ? h + "时" : "") + (seconds >= 60 ? m + "分" : "") + s + "秒";
    }

    public static string GetDay(this int seconds)
    {
        return GetDay((long)seconds);
    }

    public static long CurTimeOfSeconds()
    {
        // UTC Unix time, independent of the device's time zone.
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static long CurTimeOfMills()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static int Count<T>(IEnumerable<T> e)
    {
        return e.Count();
    }

    public static string Format(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    public static string Format<T>(IEnumerable<T> list, string separator)
    {
        return string.Join(separator, list);
    }

    /// <summary>
    /// 名字中最后一段数字，没有时为 0
    /// </summary>
    public static int FindDigit(string name)
    {
        // Matches the digit run that has only non-digits after it. "lv10" gives 10 and "a12_3b"
        // gives 3. A run too long for int makes int.Parse throw OverflowException.
        var m = Regex.Match(name, @"\d+(?=\D*$)");
        return m.Success ? int.Parse(m.Value) : 0;
    }

    public static string replaceAllDigit(string s)
    {
        return Regex.Replace(s, @"\d", "");
    }

    public static T StringConvertToEnum<T>(string name) where T : struct
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name.
        return (T)Enum.Parse(typeof(T), name);
    }

    public static int ToInt(this Enum e)
    {
        return Convert.ToInt32(e);
    }
    #endregion

    #region json 字节 加密
    public static string ToJson(this object o)
    {
        return JsonConvert.SerializeObject(o);
    }

    public static T DecodeJson<T>(this string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static byte[] IntoBytesBigEnd(int v)
    {
        // Most significant byte first: 0x01020304 gives {1, 2, 3, 4}.
        return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }

    public static int BytesToIntBigEnd(byte[] b)
    {
        // Reads only the first four bytes and throws IndexOutOfRangeException when b is shorter.
        return b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3];
    }

    /// <summary>
    /// DES CBC，PKCS7 填充
    /// </summary>
    public static byte[] EncryptFromBytes(byte[] data, byte[] key, byte[] iv)
    {
        // The DES key and iv must be 8 bytes each; EncryptCbc pads with PKCS7 by default.
        using var des = DES.Create();
        des.Key = key;
        return des.EncryptCbc(data, iv);
    }

    public static byte[] DecryptFromBytes(byte[] data, byte[] key, byte[] iv)
    {
        using var des = DES.Create();
        des.Key = key;
        // Throws CryptographicException when the key, iv or padding do not match the data.
        return des.DecryptCbc(data, iv);
    }
    #endregion
}
