/*
 * Drives a bulk-sell panel for equipment in the role's package. The confirm button filters the
 * package by the level and star typed in and by the medal toggle, then asks the server to use the
 * matching items. The auto buttons send the same three limits, or zeros to cancel, as an automatic
 * option. The limits the server last accepted are kept in PlayerCache under keys prefixed with the
 * role uid, so each role has its own saved settings, and Awake loads them into the inputs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LogicSer;
using PlanTable;
public class ItemSell : MonoBehaviour
{
    /// <summary>
    /// The key is the role uid followed by "medal", so another role reads a different entry; autoLv
    /// and autoStar use the same pattern.
    /// </summary>
    bool medal
    {
        get
        {
            return PlayerCache.RestoreInUnity<bool>("{0}medal".Format(ServerData.GetRoleUid()));
        }
        set
        {
            PlayerCache.StoreInUnity("{0}medal".Format(ServerData.GetRoleUid()), value);
        }
    }
    int autoLv
    {
        get
        {
            return PlayerCache.RestoreInUnity<int>("{0}autoLv".Format(ServerData.GetRoleUid()));
        }
        set
        {
            PlayerCache.StoreInUnity("{0}autoLv".Format(ServerData.GetRoleUid()), value);
        }
    }
    int autoStar
    {
        get
        {
            return PlayerCache.RestoreInUnity<int>("{0}autoStar".Format(ServerData.GetRoleUid()));
        }
        set
        {
            PlayerCache.StoreInUnity("{0}autoStar".Format(ServerData.GetRoleUid()), value);
        }
    }
    void Awake()
    {
        Utils.ButtonEvent(transform.Find("bg"), () => gameObject.SetActive(false));
        gameObject.SetActive(false);
        // The inputs are seeded from the cache only here in Awake, so they show the settings saved
        // when the panel woke rather than being refreshed on each opening.
        InputField setLv = Utils.Find<InputField>(transform, "page/lvVal/lv");
        InputField setStar = Utils.Find<InputField>(transform, "page/lvVal/star");
        Toggle setMedal = Utils.Find<Toggle>(transform, "page/medal");
        setMedal.isOn = medal;
        setLv.text = "{0}".Format(autoLv);
        setStar.text = "{0}".Format(autoStar);
        Utils.ButtonEvent(transform.Find("page/confirm"), () => {
            var role = ServerData.GetRoleData();
            var cnf = ConfigManager.GetInstance();
            // With the medal toggle on, medals may be sold; with it off, the prompt adds an
            // "except medals" note.
            int lv = int.Parse(setLv.text);
            int star = int.Parse(setStar.text);
            bool medal = setMedal.isOn;
            string content = "一键出售将自动出售所有低于您等级{0}以下（小于等于{1}星）的所有{2}装备".Format(lv, star, medal ? "" : "（除勋章）");
            TipsManager.GetInstance().Confirm(content, () => {
                List<LogicSer.Item> reqList = new List<LogicSer.Item>();
                // An item is sold only if it passes every check: its type is below ItemTypeShield
                // in EquipType order, it has a config entry, its required level is strictly under
                // lv, its star is at most star, and it is not a medal unless the toggle is on.
                // With lv 40 and star 2, a level-39 two-star item is sold, while a level-40 item
                // or a three-star item is kept.
                foreach (var v in role.Package.Items)
                {
                    if (v.ItemType >= EquipType.ItemTypeShield)
                    {
                        continue;
                    }
                    PlanTable.Item cnfItem = cnf.GetConfigById<PlanTable.Item>(v.ItemId);
                    if (cnfItem == null)
                    {
                        continue;
                    }
                    if (cnfItem.NeedLevel >= lv)
                    {
                        continue;
                    }
                    if (v.Star > star)
                    {
                        continue;
                    }
                    if(v.ItemType == EquipType.ItemTypeMedal && !medal)
                    {
                        continue;
                    }
                    reqList.Add(new LogicSer.Item
                    {
                        ItemUUID = v.ItemUUID,
                        Count = v.Count
                    });
                }
                // When nothing matches, no request is sent and a "nothing to sell" tip is shown
                // instead.
                if (reqList.Count > 0)
                {
                    LogicService.GetInstance().ReqUseItem(req =>
                    {
                        req.List.AddRange(reqList);
                        req.UseType = 2;
                    }, res =>
                    {
                        UIManager.GetUI<RolePackage>(UIManager.UIType.RolePackage).Show();
                        gameObject.SetActive(false);
                    });
                }
                else
                {
                    ExtentOfTips.Fly("没有可以出售的装备");
                }
            }, null);
        });
        Utils.ButtonEvent(transform.Find("page/setAuto"), () => {
            // lv is read before the prompt appears, but star and the medal toggle are read only
            // after the player confirms.
            int lv = int.Parse(setLv.text);
            TipsManager.GetInstance().Confirm("确定将自动出售设置为{0}自动出售的本页数据".Format(lv), () => {
                Socket_Tcp net = LogicService.GetInstance().net;
                bool medal = setMedal.isOn;
                int star = int.Parse(setStar.text);
                net.SendAndListen<ReqAutoGameOption, ResAutoGameOption>(MsgId.AutoGameOption, (req) => {
                    req.ContainMedal = medal;
                    req.Lv = lv;
                    req.Star = star;
                }, (res) => {
                    ExtentOfTips.Fly("设置成功");
                    // The cache is written only in the success callback, so a request that gets no
                    // reply leaves the saved settings unchanged. this.medal targets the property,
                    // not the local copy.
                    this.medal = medal;
                    autoLv = lv;
                    autoStar = star;
                }, true);
            }, null);
        });
        Utils.ButtonEvent(transform.Find("page/offAuto"), () => {
            TipsManager.GetInstance().Confirm("确定取消自动出售吗?", () =>
            {
                var net = LogicService.GetInstance().net;
                // Cancelling sends zero limits and no medals, and the cached values are reset to
                // the same zeros only when the reply handler registered below runs.
                net.SendDataToServer<ReqAutoGameOption>(MsgId.AutoGameOption, (req) =>
                {
                    req.ContainMedal = false;
                    req.Lv = 0;
                    req.Star = 0;
                }, false);
                net.RegistFunc<ResAutoGameOption>(MsgId.AutoGameOption, (res) =>
                {
                    ExtentOfTips.Fly("取消成功");
                    medal = false;
                    autoLv = 0;
                    autoStar = 0;
                });
            }, null);
        });
    }
}
