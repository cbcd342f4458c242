/*
 * Shows or hides a red dot on its own transform according to RedDotManager. It registers its types
 * on Start, applies the current combined state at once, and unregisters when destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using RedDot;

public class RedDotHandler : MonoBehaviour
{
    /// <summary>
    /// 只使用同一类型的红点，不做多类型混用
    /// </summary>
    public List<RedDotType> RedDotTypeList;
    bool _redDotCache = false;

    // Use this for initialization
    void Start()
    {
        RedDotManager.Singleton.AddHandler(this, RedDotTypeList);

        bool state = RedDotManager.Singleton.GetDotState(RedDotTypeList);
        SetData(state, true);
    }

    void OnDestroy()
    {
        RedDotManager.Singleton.RemoveHandler(this);
    }

    /// <summary>
    /// The state alone picks the action; bForceRefresh does not change the result.
    /// </summary>
    public void SetData(bool state, bool bForceRefresh = false)
    {
        if (state)
        {
            Extend.SetOnRedDot(transform);
        }
        else
        {
            Extend.SetRedDotOff(transform);
        }
    }

    public List<RedDotType> GetRedDotTypes()
    {
        return RedDotTypeList;
    }
}
