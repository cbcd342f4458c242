/*
 * Drives a Scrollbar used as a progress bar. Start picks the handle sprite for the HP or MP mode,
 * and SetSize tweens the bar to the ratio of the current value to the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进度条
/// </summary>
public class BarHelper : MonoBehaviour
{
    public enum Mode
    {
        /// <summary>
        /// 血量条
        /// </summary>
        HP,

        /// <summary>
        /// 能量条
        /// </summary>
        MP,
    }

    private Mode mode = Mode.HP;


    private Scrollbar bar;

    /// <summary>
    /// This only has an effect if called before Start runs, because Start chooses the sprite once.
    /// </summary>
    public void SetMode(Mode mode)
    {
        this.mode = mode;
    }

    void Awake()
    {
        bar = GetComponent<Scrollbar>();
    }

    void Start()
    {
        if (bar == null)
        {
            bar = GetComponent<Scrollbar>();
        }

        switch (this.mode)
        {
            case Mode.HP:
                Sprite handleHp = ResourcesLoader.Load<Sprite>(Const.UIImage + "bar_hp", true);
                bar.handleRect.GetComponent<Image>().sprite = handleHp;
                break;
            case Mode.MP:
                Sprite handleMp = ResourcesLoader.Load<Sprite>(Const.UIImage + "bar_mp", true);
                bar.handleRect.GetComponent<Image>().sprite = handleMp;
                break;
        }
    }

    /// <summary>
    /// 调整Bar大小
    /// </summary>
    public void SetSize(float cur, float max)
    {
        // Example: cur 30 and max 120 give 0.25, reached over 0.5 seconds. With max 0 the float
        // division yields infinity or NaN.
        Utils.SizeTo(this.bar, cur / max, 0.5f); //设置Bar尺寸
    }

    public void ResetPosition(Vector3 p)
    {
        bar.GetComponent<RectTransform>().position = p;
    }
}
