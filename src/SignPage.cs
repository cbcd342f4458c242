/*
 * Builds the daily sign-in grid from the Sign config, marking days already signed and making the
 * rest clickable. A click sends a sign request. The reply updates SignDay and shows the reward
 * window, whose callback adds the items to the package and re-runs Awake to redraw the grid with
 * the new count.
 */
using UnityEngine;
using UnityEngine.UI;
using LogicSer;
using PlanTable;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// 每日签到
/// </summary>
public class SignPage : MonoBehaviour
{
    private void Awake()
    {
        PlanTable.ConfigManager manager = PlanTable.ConfigManager.GetInstance();
        Transform content = transform.Find("list/Viewport/Content");
        // The first child is taken as the row template.
        Transform prefab = content.GetChild(0);
        List<PlanTable.Sign> confs = manager.GetConfigList<PlanTable.Sign>();
        // SignDay counts days already signed, so SignDay 3 gives signDay 4. Ids 1 to 3 then show
        // the take mark, and ids 4 and up get a click handler.
        int signDay = ServerData.GetRoleData().SignDay + 1;
        int oldIndex = 0;
        foreach (var cnf in confs)
        {
            Utils.ReloadViewListWithOldChild(content, ref oldIndex, prefab, (slot) =>
            {
                Transform itemParent = slot.Find("item");
                ItemSlot itemSlot;
                if(itemParent.childCount>0)
                {
                    itemSlot = itemParent.GetChild(0).GetComponent<ItemSlot>();
                }
                else
                {
                    itemSlot = Instantiate(ResourcesLoader.getItemSlotPrefab(), itemParent).GetComponent<ItemSlot>();
                }
                string[] reward = cnf.Reward.Split('#');
                int.TryParse(reward[0], out var itemId);
                int.TryParse(reward[1], out var Count);
                itemSlot.Show(itemId, Count);
                itemSlot.ResetSmallSize(100);

                GameObject takeObj = slot.Find("take").gameObject;
                // Cleared first because the row may be reused from a previous build.
                takeObj.SetActive(false);

                Utils.Find<Text>(slot, "day").text = string.Format("{0}", cnf.Id);
                if (cnf.Id < signDay)
                {//领过
                    takeObj.SetActive(true);
                }

                // Every unsigned day gets the handler, not only the next one. The request has no
                // setup callback, so it carries no day, and the signed count comes back in the
                // reply's SignDay.
                if (signDay <= cnf.Id)
                    Utils.ButtonEvent(slot, () =>
                    {
                        LogicService.GetInstance().net.SendDataToServer<ReqSignDay>(MsgId.SignDay, null, false);
                        LogicService.GetInstance().net.RegistFunc<ResSignDay>(MsgId.SignDay, (ResSignDay res) =>
                          {
                              ServerData.GetRoleData().SignDay = res.SignDay;
                              TipsManager.GetInstance().ItemShowWindows(res.List, "签到奖励", () =>
                              {
                                  ServerData.AddItemToPackage(res.List);
                                  // Re-running Awake starts oldIndex at 0 again, so the existing
                                  // rows are refilled with the updated SignDay.
                                  Awake();
                              });
                          });
                    });
            });
        }
    }
}
