/*
 * Runs a visible countdown on this node. A linear DOTween runs from seconds down to 0 over seconds
 * seconds, empties the bar's fill and shows the label with the remaining seconds, then calls
 * onEnd.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 倒计时进度条：bar 从满到空，title 显示说明和剩余秒数，结束后回调；DOKill(true) 立即结束
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public void Show(int seconds, UnityAction onEnd, string label)
    {
        var title = Utils.Find<Text>(transform, "title");
        var bar = Utils.Find<Image>(transform, "bar");
        gameObject.SetActive(true);
        DOTween.To(() => (float)seconds, v =>
        {
            bar.fillAmount = v / seconds;
            // Remaining time is rounded up, so with seconds = 10 a value of 3.2 shows "label 4s"
            // and sets the fill to 0.32.
            title.text = $"{label} {Math.Ceiling(v)}s";
        }, 0f, seconds).SetEase(Ease.Linear).SetTarget(this).OnComplete(() => onEnd?.Invoke());
    }
}
