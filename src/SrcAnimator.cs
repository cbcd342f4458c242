/*
 * Plays a sprite sequence on the node's Image. Update turns the time since the last Restart into a
 * frame index at speed frames per second, and ShowFrame swaps the sprite only when that index
 * changes. SetClips and each OnEnable call Restart, which rewinds to frame 0. A non-looping run
 * stops on its last frame and then fires the OnComplete callbacks once for that run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 序列帧动画：按帧率切换节点 Image 的 sprite，每次激活时从头播放
/// </summary>
public class SrcAnimator : MonoBehaviour
{
    public Sprite[] clips;
    public int speed = 10;
    public bool loop;

    Image img;
    float time;
    int frame = -1;
    bool playing;
    float nativeScale;
    /// <summary>
    /// Completion callbacks in the order they were added. Entries with once set are dropped after
    /// their first call; the others fire at the end of every non-looping run.
    /// </summary>
    readonly List<(UnityAction call, bool once)> completes = new List<(UnityAction, bool)>();

    /// <summary>
    /// speed 为每秒帧数，0 时用默认 10
    /// </summary>
    public SrcAnimator SetClips(Sprite[] clips, int speed, bool loop = false)
    {
        this.clips = clips;
        this.speed = speed;
        this.loop = loop;
        Restart();
        return this;
    }

    public SrcAnimator setNativeSize(float scale = 1)
    {
        nativeScale = scale;
        // force re-applies the current frame so the new size takes effect at once. Before any
        // frame is shown, frame is -1, which ShowFrame rejects, so the size then applies with the
        // next frame shown.
        ShowFrame(frame, true);
        return this;
    }

    /// <summary>
    /// 非循环播放结束时回调，once 为 true 时只回调一次
    /// </summary>
    public void OnComplete(UnityAction call, bool once = false)
    {
        completes.Add((call, once));
    }

    void OnEnable()
    {
        Restart();
    }

    void Restart()
    {
        time = 0;
        playing = true;
        // Reset to -1 so that ShowFrame(0) is not skipped by its same-frame check when frame was
        // already 0.
        frame = -1;
        ShowFrame(0);
    }

    void ShowFrame(int i, bool force = false)
    {
        if (clips == null || i < 0 || i >= clips.Length || i == frame && !force)
            return;
        frame = i;
        if (img == null)
            img = GetComponent<Image>();
        img.sprite = clips[i];
        // nativeScale stays 0 until setNativeSize is called, and then the RectTransform size is
        // left alone. Otherwise each shown frame is resized to the sprite's native size times the
        // scale, e.g. 64x32 at 0.5 gives 32x16.
        if (nativeScale > 0)
        {
            img.SetNativeSize();
            var rect = GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x * nativeScale, rect.sizeDelta.y * nativeScale);
        }
    }

    void Update()
    {
        if (!playing)
            return;
        int count = clips == null ? 0 : clips.Length;
        time += Time.deltaTime;
        // Frame index from elapsed time, with speed 0 or below falling back to 10 fps. For
        // example, speed 10 and time 0.35 give frame 3; with 4 clips, time 0.45 gives 4, which a
        // loop wraps to 0.
        int i = (int)(time * (speed > 0 ? speed : 10));
        if (i < count)
            ShowFrame(i);
        else if (loop)
            ShowFrame(count == 0 ? 0 : i % count);
        else
        {
            playing = false;
            // With no clips, count - 1 is -1, which ShowFrame ignores, but the callbacks below
            // still run.
            ShowFrame(count - 1);
            // The snapshot is taken before once-entries are removed, so they still run this time.
            // A callback that calls OnComplete does not change the list being iterated.
            var list = completes.ToArray();
            completes.RemoveAll(c => c.once);
            foreach (var c in list)
                c.call?.Invoke();
        }
    }
}
