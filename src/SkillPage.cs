/*
 * Shows the player's skill list and five skill positions, and lets the player assign or remove
 * skills. Enabling the page sends an open-panel request. The response handler registered in Awake
 * replaces the cached SkillList with the server data, sorted by descending SkillId, and rebuilds
 * the list. Clicking a list entry selects it through lastSlot and info, and clicking a position
 * then sends a set-on-position request. With nothing selected, clicking a filled position offers
 * to clear it. Both success handlers update the cached OnPosSkill map locally and redraw.
 */
using System.Linq;
using Google.Protobuf.Collections;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;

public class SkillPage:MonoBehaviour
{
    private LogicService logic;

    private void Awake()
    {
        logic = LogicService.GetInstance();
        // Registered once here, so the request sent by each later OnEnable refreshes the list
        // through this handler.
        logic.net.RegistFunc<ResOpenSkillPanel>(MsgId.OpenSkillPanel, res =>
        {
            var roleData = ServerData.GetRoleData();
            // Sorted descending by SkillId, so ids 3, 7, 5 are listed as 7, 5, 3.
            var dataList = res.Info.OrderByDescending(c => c.SkillId);
            roleData.SkillList.Clear();
            roleData.SkillList.AddRange(dataList);
            flashSkillList();
        });
        loadPosList();
    }

    void flashSkillList()
    {
        var trans = transform.Find("skillList/view/Content");
        var roleData = ServerData.GetRoleData();
        var count=0;
        Utils.CloseAllChild(trans, false);
        foreach (var s in roleData.SkillList)
        {
            Utils.ReloadViewListWithOldChild(trans, ref count, child =>
            {
                var slot = child.GetComponent<SkillSlot>();
                slot.Show(s);
                // The entry is marked when its SkillId sits on any position.
                slot.SetOn(checkSkillOnPos(s.SkillId));
                Utils.ButtonEvent(child, () =>
                {
                    // Clicking the selected entry again clears the selection; clicking another
                    // entry moves the highlight and the selected info to it.
                    if (lastSlot == slot)
                    {
                        slot.SetActiveSkill(false);
                        info = null;
                        lastSlot = null;
                    }
                    else
                    {
                        lastSlot?.SetActiveSkill(false);
                        lastSlot = slot;
                        slot.SetActiveSkill(true);
                        info = s;
                    }
                });
                
            });
        }
    }
    
    /// <summary>
    /// lastSlot and info hold the current selection; info is the skill a position click assigns,
    /// and null means nothing is selected.
    /// </summary>
    private SkillSlot lastSlot;
    private LogicSer.SkillInfo info;
    void OnEnable()
    {
        logic.net.SendDataToServer<ReqOpenSkillPanel>(MsgId.OpenSkillPanel);
        
    }

    /// <summary>
    /// Scans the map's values; with positions {0:101, 2:205}, skill 205 returns true and 300
    /// returns false.
    /// </summary>
    bool checkSkillOnPos(int skillId)
    {
        foreach (var p in ServerData.GetRoleData().OnPosSkill)
        {
            if (p.Value == skillId)
            {
                return true;
            }
        }

        return false;
    }
    void loadPosList()
    {
        var trans = transform.Find("posSkillList");
        var roleData = ServerData.GetRoleData();
        // index copies i so each click closure keeps its own position instead of sharing the loop
        // variable.
        for (int i = 0; i < 5; i++)
        {
            var index = i;
            Utils.ReloadViewListWithOldChild(trans, index, child =>
            {
            
                
                // A filled position shows its configured skill name; an empty position shows an
                // empty label.
                if (roleData.OnPosSkill.TryGetValue(index, out var skillId))
                {
                    var magic = extendOfConfig.GetConfigById<Magic>(skillId);
                    Utils.Find<Text>(child, "Text").text= magic.MagName;
                }
                else
                {
                    Utils.Find<Text>(child, "Text").text="";
                }

                var net = LogicService.GetInstance().net;
                Utils.ButtonEvent(child, () =>
                {
                    // With no skill selected, a click only offers removal, and only on a filled
                    // position: it sends SkillId 0 for that index and, on success, drops the index
                    // locally.
                    if (this.info == null)
                    {
                        if (roleData.OnPosSkill.ContainsKey(index))
                        {
                            ExtentOfTips.Confirm("是否确定下阵技能?", () =>
                            {

                                net.SendAndListen<ReqSetSkillOnPos, ResSetSkillOnPos>(MsgId.SetSkillOnPos,
                                    req =>
                                    {
                                        req.Index = index;
                                        req.SkillId = 0;
                                    }, res =>
                                    {
                                        roleData.OnPosSkill.Remove(index);
                                        loadPosList();
                                    }, true);
                            });
                        }

                        return;
                    }
                    // Picking the skill that already sits on this position sends nothing.
                    if(roleData.OnPosSkill.TryGetValue(index, out skillId))
                        if (skillId == this.info.SkillId)
                            return;
                    net.SendAndListen<ReqSetSkillOnPos, ResSetSkillOnPos>(MsgId.SetSkillOnPos,
                        req =>
                        {
                            req.Index = index;
                            req.SkillId = this.info.SkillId;
                        }, res =>
                        {
                            // On success the selected skill is first removed from the first other
                            // position holding it, so moving skill 7 from position 1 to 3 leaves
                            // {3:7}. The break right after Remove stops further enumeration of the
                            // modified dictionary.
                            foreach (var p in roleData.OnPosSkill)
                            {
                                if (p.Value == this.info.SkillId)
                                {
                                    roleData.OnPosSkill.Remove(p.Key);
                                    break;
                                }
                            }
                            roleData.OnPosSkill[index] = this.info.SkillId;
                            loadPosList();
                            // The skill list is redrawn as well so its on-position markers match
                            // the new map.
                            flashSkillList();
                                  
                                  
                        }, true);
                });
            
            });
        }
    }
}
