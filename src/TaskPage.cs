/*
 * Renders the daily and weekly task lists and lets the player claim finished tasks. Each time
 * TaskPage is enabled it requests the task list, draws the daily tasks and rebinds both toggles,
 * so switching tabs redraws the content from the same reply. Each row is a TaskCell, which looks
 * up the task's config, lists its reward items and shows either red progress or a claim button. A
 * successful claim calls back into TaskPage.OnEnable, which requests the list again and redraws
 * it.
 */
using System;
using System.Linq;
using Unity.Scripts.Service;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TaskCell:MonoBehaviour
{
    private Text taskInfo;
    private Text progress;
    private Text spReward;
    private Transform rewardContent;
    private Transform btn;
    /// <summary>
    /// Guards load so the child lookups happen once per cell, on its first Show.
    /// </summary>
    private bool init = false;
    void load()
    {
        if (init)
            return;
        init = true;
        taskInfo = transform.Find<Text>("taskInfo");
        progress = transform.Find<Text>("progress");
        spReward = transform.Find<Text>("spReward");
        rewardContent = transform.Find("reward/v/c");
        btn = transform.Find("btn");
    }
    public void Show(LogicSer.DailyTaskData data, UnityEngine.Events.UnityAction call)
    {
        load();
        var net = LogicService.GetInstance().net;
        var manager = PlanTable.ConfigManager.GetInstance();
        var cnf = manager.GetConfigById<PlanTable.Task>(data.CnfId);
        // If the task id is missing from the config, the cell is left unchanged.
        if (cnf == null)
            return;
        // TaskType 1 labels the row as daily, and any other value labels it as weekly.
        taskInfo.text = ((cnf.TaskType==1?"日常任务:\t":"周常任务:\t") + cnf.TaskDes);
        spReward.text = "";
        rewardContent.CloseAllChild(false);
        int index = 0;
        foreach (var rewardItemInfo in cnf.RewardItem)
        {
            // Each reward entry is split on '#' and only its first part, the item id, is used.
            // Every slot shows a count of 1, and an entry whose id does not parse adds no slot.
            var infos = rewardItemInfo.Split('#');
            int itemId;
            if(int.TryParse(infos[0],out itemId))
            {
                rewardContent.ReloadViewListWithOldChild(ref index, ResourcesLoader.getItemSlotPrefab(), (child) =>
                {
                    var slot = child.GetComponent<ItemSlot>();
                    slot.Show(itemId, 1);
                    slot.SetSize(100, 100);
                });
            }
           


        }
        
        // The task counts as complete once Cnt reaches the requirement: with RequireCount 5, a Cnt
        // of 5 or 6 shows the claim button instead of the progress text.
        if (cnf.RequireCount <= data.Cnt)
        {
            progress.gameObject.SetActive(false);
            btn.gameObject.SetActive(true);
            Utils.ButtonEvent(btn, () =>
            {
                net.SendDataToServer<LogicSer.ReqTakeDailyTaskReward>(LogicSer.MsgId.TakeDailyTaskReward, (req) =>
                {
                    req.CnfId = data.CnfId;
                    // The task type is sent with the id, so the same request serves both daily and
                    // weekly tasks.
                    req.TypeOfTask = cnf.TaskType;
                }, false);
                net.RegistFunc<LogicSer.ResTakeDailyTaskReward>(LogicSer.MsgId.TakeDailyTaskReward, (res) =>
                {
                    ExtentOfTips.Fly("领取成功");
                    // call is TaskPage's refresh, which requests the list again so the claimed
                    // state is redrawn.
                    call?.Invoke();
                });
            });

        }
        else
        {
            progress.gameObject.SetActive(true);
            btn.gameObject.SetActive(false);
            progress.text = (Utils.NumShowChinese(data.Cnt) + "/" + Utils.NumShowChinese(cnf.RequireCount)).ColorText("red");
        }
        // This check comes last, so an already claimed task hides both the button and the progress
        // whatever the counts say.
        if (data.Take)
        {
            btn.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
        }
    }
}
public class TaskPage : MonoBehaviour
{
    private Toggle daily;
    private Toggle weekly;
    private void Awake()
    {
        daily = transform.Find<Toggle>("taskBtnGroup/daily");
        weekly = transform.Find<Toggle>("taskBtnGroup/weekly");
    }
    /// <summary>
    /// Runs on every enable and again through refreshThis after a claim, so each call sends a fresh
    /// list request.
    /// </summary>
    void OnEnable()
    {
        var timeText = transform.Find<Text>("Text");
        var content = transform.Find("list/port/content");
        UnityAction refreshThis = () =>
        {
            // Re-enters OnEnable to resend the request, and every cell receives it as its claim
            // callback.
            OnEnable();
        };
        var socket = LogicService.GetInstance().net;
        socket.SendDataToServer<LogicSer.ReqDailyTaskList>(LogicSer.MsgId.DailyTaskList, null, false);
        socket.RegistFunc<LogicSer.ResDailyTaskList>(LogicSer.MsgId.DailyTaskList, (res) =>
        {
            int index = 0;
            // The daily list is shown first; with the weekly tab on, the weekly listener redraws it below.
            foreach (var task in res.DailyTasks)
            {
                content.ReloadViewListWithOldChild(ref index, (child) =>
                {
                    child.GetComponent<TaskCell>().Show(task, refreshThis);
                });
            }

            timeText.gameObject.SetActive(false);
            // Each reply replaces the toggles' handlers, so a refresh draws only its own lists.
            this.daily.onValueChanged.RemoveAllListeners();
            weekly.onValueChanged.RemoveAllListeners();
            this.daily.onValueChanged.AddListener(delegate (bool isOn)
            {
                if (!isOn)
                    return;
                timeText.gameObject.SetActive(false);
                // index is the variable captured from the reply handler, and resetting it makes
                // the redraw start at the first child.
                index = 0;
                foreach (var task in res.DailyTasks)
                {
                    content.ReloadViewListWithOldChild(ref index, (child) =>
                    {
                        child.GetComponent<TaskCell>().Show(task, () => { refreshThis(); });
                    });
                }
            });
            // Records the time in seconds when the reply was handled, so WeekLeft can be aged when
            // the weekly tab is opened later.
            var replyTime = Utils.CurTimeOfSeconds();
            weekly.onValueChanged.AddListener(delegate (bool isOn)
            {
                if (!isOn)
                    return;
                timeText.gameObject.SetActive(true);
                // Remaining time is WeekLeft minus the seconds since the reply: a WeekLeft of 3600
                // viewed 600 seconds later formats 3000.
                timeText.text = "结束剩余时长:" + (res.WeekLeft - (Utils.CurTimeOfSeconds() - replyTime)).GetDay();
                index = 0;
                foreach (var task in res.WeeklyTasks)
                {
                    content.ReloadViewListWithOldChild(ref index, (child) =>
                    {
                        child.GetComponent<TaskCell>().Show(task, () => { refreshThis(); });
                    });
                }
            });
            // If the weekly tab is already on when a reply arrives, its listener runs so the
            // weekly list replaces the daily one just drawn.
            if (weekly.isOn) weekly.onValueChanged.Invoke(true);
        });
    }
}
