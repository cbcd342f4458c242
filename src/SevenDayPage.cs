/*
 * Builds one row per seven-day config entry, showing the reward item, the day label and whether
 * the role's SevenDayTaked list already holds that day. Untaken rows get a click handler that
 * sends the day id to the server. On reply, the day is added to the local list and the row
 * switches to its taken look and loses its handler. This keeps the local data and the row in step
 * without a rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using LogicSer;
using PlanTable;
using UnityEngine.Events;

/// <summary>
/// 开服七天
/// </summary>
public class SevenDayPage : MonoBehaviour
{
    private void Awake()
    {
        Transform content = transform.Find("list/Viewport/Content");
        int oldIndex = 0;
        var confs = PlanTable.ConfigManager.GetInstance().GetConfigList<PlanTable.Sevenday>();
        foreach (var cnf in confs)
        {
            Utils.ReloadViewListWithOldChild(content, ref oldIndex, (Transform child) =>
            {
                ItemSlot slot;
                Transform itemParent = child.Find("item");
                // Reuses the item slot already under the row, so a rebuild does not stack extra
                // slots.
                if(itemParent.childCount>0)
                {
                    slot = itemParent.GetChild(0).GetComponent<ItemSlot>();
                }
                else
                {
                    slot = Instantiate(ResourcesLoader.getItemSlotPrefab(), itemParent).GetComponent<ItemSlot>();
                }
                // Reward is "itemId#count", so "2001#3" shows item 2001 with count 3.
                string[] reward = cnf.Reward.Split('#');
                int.TryParse(reward[0], out var itemId);
                int.TryParse(reward[1], out var Count);
                slot.Show(itemId, Count);

                Utils.Find<Text>(child, "day").text = string.Format("第{0}天", cnf.Id);
                GameObject takeObj = child.Find("take").gameObject;
                var takeDay = ServerData.GetRoleData().SevenDayTaked.Contains(cnf.Id);
                // take and effect are always opposite: taken rows show the take mark, untaken rows
                // show the effect.
                takeObj.SetActive(takeDay);
                GameObject effectObj = child.Find("effect").gameObject;
                effectObj.SetActive(!takeDay);

                if(!takeDay)
                {
                    Utils.ButtonEvent(child, () =>
                    {
                        LogicService.GetInstance().net
                        .SendAndListen<ReqSevenDayRewardTake, ResSevenDayRewardTake>(MsgId.SevenDayRewardTake,
                        (ReqSevenDayRewardTake req) =>
                        {
                            req.Day = cnf.Id;
                        }, (ResSevenDayRewardTake res) =>
                        {
                            ServerData.GetRoleData().SevenDayTaked.Add(cnf.Id);
                            takeObj.SetActive(true);
                            effectObj.SetActive(false);
                            // Removing the handler keeps a claimed day from sending another
                            // request.
                            Utils.ButtonUnset(child);
                        }, true);
                    });
                }
            });
        }
    }
}
