/*
 * Builds the gameplay window's tab bar. Each block takes the next button in btnGroup, sets its
 * label and ties its Toggle to one page under pageContent, which is shown while the toggle is on.
 * Tabs for systems that may be locked get a check from UIManager.CheckUnlockSystem, and when that
 * check fails on switch-on, the page is left as it was. After all tabs are bound, the first one is
 * switched on. The instance battle panel is made active once, then hidden or shown by moving it,
 * through its minimise button and OpenBattlePage.
 */
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 玩法
/// </summary>
public class GamePlay : MonoBehaviour
{
    private void Awake()
    {
        var btnGroup = transform.Find("pageBg/btnGroup");
        var pageContent = transform.Find("pageBg/pageContent");
        var tabIndex = 0;
        #region 福利
        // tabIndex advances with every tab, so the order of these blocks is the tab order, and the
        // first block's tab is the one switched on at the end.
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "福利";
            // The page is found once here and captured by the listener, so each toggle change only
            // flips that page's active state.
            var p = pageContent.Find("rewardPage").gameObject;
            child.GetComponent<Toggle>().onValueChanged.AddListener(val=>
            {
                p.SetActive(val);
            });
        });
        #endregion
        #region 成就页面
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "成就";
            var
                toggle = child.GetComponent<Toggle>();
            // The returned check is called at every switch-on rather than once here.
            var check = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Achievement);
            var p = pageContent.Find("achieve").gameObject;
            toggle.onValueChanged.AddListener(
                val =>
                {
                    // Only switching on is gated, and check is not called on switch-off because of
                    // the short-circuit. A false value therefore always hides the page, so leaving
                    // a locked tab never keeps its page visible.
                    if (val&&false == check())
                        return;
                    p.SetActive(val);
                });          
        });
        #endregion
        #region 图鉴页面
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "图鉴";
            var p = pageContent.Find("tujian").gameObject;
            child.GetComponent<Toggle>().onValueChanged.AddListener(val =>
            {
                p.SetActive(val);
            });
        });
        #endregion
        #region 收集页面
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "收集";
            var
                toggle = child.GetComponent<Toggle>();
            var check = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.EquipCollection);
            var p = pageContent.Find("equipCollection").gameObject;
            toggle.onValueChanged.AddListener(
                val =>
                {
                    // Same gate as the achievement tab: only a switch-on with a failed check is
                    // stopped.
                    if (val && false == check())
                        return;
                    p.SetActive(val);
                });          
        });
        #endregion
        #region 任务页面
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "任务";
            var
                toggle = child.GetComponent<Toggle>();
            var check = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Task);
            var p = pageContent.Find("taskPage").gameObject;
            // The Toggle is fetched a second time here, and it is the same component held in
            // toggle.
            child.GetComponent<Toggle>().onValueChanged.AddListener(val =>
            {
                if (val && false == check())
                    return;
                p.SetActive(val);
            });
        });
        #endregion
        #region 抽奖页面
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "抽奖";
            var toggle = child.GetComponent<Toggle>();
            var check = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.GoldPick);
            var p = pageContent.Find("lotteryPage").gameObject;
            toggle.onValueChanged.AddListener(
                val =>
                {
                    if (val && false == check())
                        return;
                    p.SetActive(val);
                });
        });
        #endregion
        #region 拆解页面
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "拆解";
            var p = pageContent.Find("equipTakePartPage").gameObject;
            child.GetComponent<Toggle>().onValueChanged.AddListener(val =>
            {
                p.SetActive(val);
            });
        });
        #endregion
        #region 多人副本
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "多人副本";
            var p = pageContent.Find("instancePage").gameObject;
            var toggle = child.GetComponent<Toggle>();
            var check = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Instance);
            toggle.onValueChanged.AddListener(val =>
            {
                if (val && false == check())
                    return;
                p.SetActive(val);
            });
        });
        #endregion
        #region 行会
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, child =>
        {
            Utils.Find<Text>(child, "Text").text = "行会";
            var p = pageContent.Find("guild").gameObject;
            child.GetComponent<Toggle>().onValueChanged.AddListener(val =>
            {
                p.SetActive(val);
            });
        });
        #endregion
        // If the toggle was off, setting isOn raises onValueChanged, which shows the reward page;
        // this must come after the listeners are added for the event to reach one.
        btnGroup.GetChild(0).GetComponent<Toggle>().isOn = true;
        // The battle panel is activated here and later hidden by position only, so its GameObject
        // stays active while minimised.
        transform.Find("instanceBattlePage").gameObject.SetActive(true);

        Utils.ButtonEvent(transform.Find("instanceBattlePage/min"), () =>
        {
            // Minimising moves the panel to 9999 on every axis in local space, far outside the
            // view, instead of deactivating it.
            transform.Find("instanceBattlePage").localPosition = Vector3.one * 9999;
        });
    }

    public void OpenBattlePage()
    {
        // Moves the panel back to its parent's origin, undoing the minimise offset.
        transform.Find("instanceBattlePage").localPosition = Vector3.zero;
    }
}
