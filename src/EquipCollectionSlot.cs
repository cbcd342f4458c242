/*
 * Draws one collection row: its reward list, an unlock header, a completion mark and one icon per
 * required item, and lets the player hand in an owned item for a missing entry. Show can run again
 * on the same row after a server reply, so it uses child lookups cached by load and removes its
 * own earlier header first. Clicking an icon opens an item picker, and the chosen item is sent to
 * the server. The reply replaces the stored collection record and redraws the row through Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EquipCollectionSlot : MonoBehaviour
{
    /// <summary>
    /// 部位View
    /// </summary>
    private Transform content;

    private Text completeText;

    /// <summary>
    /// 奖励
    /// </summary>
    private Transform rewardContent;

    /// <summary>
    /// Set by load so the child lookups run once per component, because Show is called repeatedly
    /// on the same row.
    /// </summary>
    private bool init;

    // The unlock header of the last Show.
    private Transform unlockText;

    private void load()
    {
        if (init)
            return;
        init = true;
        content = transform.Find("equipList/view/con");
        rewardContent = transform.Find("reward/Viewport/Content");
        completeText = Utils.Find<Text>(transform, "complete");
    }

    public void Show(EquipShow cnf, LogicSer.EquipCollection collection)
    {
        load();

        // Rows whose required level is above the role's level are hidden, and the early return
        // skips all further drawing.
        if (cnf.LevelNeed > ServerData.GetRoleLv())
        {
            gameObject.SetActive(false);
            return;
        }

        // The last header goes first, so the first reward row is the template again and headers do
        // not pile up.
        if (unlockText != null)
        {
            unlockText.SetParent(null);
            Destroy(unlockText.gameObject);
        }
        if (cnf.Reward0.Count > 0)
        {
            var rewardAttr = new LogicSer.Attribute();
            foreach (var v in cnf.Reward0)
            {
                // Each Reward0 entry has the form "type#value", so "3#50" adds value 50 to
                // attribute type 3 in the summed attribute; a part that fails to parse becomes 0.
                var str = v.Split('#');
                int.TryParse(str[0], out var type);
                int.TryParse(str[1], out var val);
                Extend.Add(rewardAttr, type, val);
            }

            extendItemShowCell.PutAttributeInContentView(rewardAttr, rewardContent, rewardContent.GetChild(0));
        }
        else
        {
            Utils.CloseAllChild(rewardContent, false);
        }

        // The header is cloned from the first reward row and then moved to the top, so it takes
        // that row's text style.
        unlockText = Instantiate<Transform>(rewardContent.GetChild(0), rewardContent);
        unlockText.GetComponent<Text>().text = $"等级{cnf.LevelNeed}时解锁\n普通奖励:{Utils.Format(cnf.Reward, ",").Replace("#", " * ")}\n特殊奖励:\n";
        unlockText.SetAsFirstSibling();

        int index = 0;
        var complete = false;
        completeText.gameObject.SetActive(false);
        // Completion compares counts only: 3 stored entries against 3 required items marks the set
        // complete, and a complete set makes every icon's click return at once.
        if (collection!=null && collection.ItemNameList.Count >= cnf.EquipNeeds.Count)
        {
            complete = true;
            completeText.gameObject.SetActive(true);
        }
        foreach (var v in cnf.EquipNeeds)
        {
            int.TryParse(v, out var itemId);
            var itemConfig = extendOfConfig.GetConfigById<PlanTable.Item>(itemId);

            // ItemNameList is keyed by the item id string from EquipNeeds, so an entry counts as
            // collected when that key is present.
            var notCollected = collection == null || !collection.ItemNameList.ContainsKey(v);
            Utils.ReloadViewListWithOldChild(content, ref index, ResourcesLoader.getItemSlotPrefab(), child =>
            {
                var slot = child.GetComponent<ItemSlot>();

                List<LogicSer.Item> itemsInPack = null;

                Extend.SetRedDotOff(child);
                
                if (!complete)
                {
                    // itemsInPack is filled only while the set is incomplete; the click handler
                    // reads it after the complete check, so it is never read while still null.
                    itemsInPack = ServerData.GetItemByItemId(itemId);
                    // The red dot appears only when the pack holds at least one of this item and
                    // this entry is still missing.
                    if (itemsInPack.Count > 0 & notCollected)
                    {
                        Extend.SetOnRedDot(child, null);
                    }
                }

                slot.Show(itemConfig.Id, 1);
                Utils.ButtonEvent(child, () =>
                {
                    if (complete)
                        return;
                    if (cnf.LevelNeed > ServerData.GetRoleLv())
                    {
                        ExtentOfTips.Fly("等级不足，无法加入收集");
                        return;
                    }

                    if (itemsInPack.Count <= 0)
                        return;
                    if (!notCollected)
                        return;
                    TipsManager.GetInstance().ItemShowFunctionWin(itemsInPack
                        , "选择投入的装备"
                        , thisItem =>
                        {
                            var net = LogicService.GetInstance().net;
                            net.SendDataToServer<ReqPutEquipOn>(MsgId.PutEquipOn, req =>
                            {
                                req.CnfId = cnf.Id;
                                req.ItemUid = thisItem.ItemUUID;
                            });
                            net.RegistFunc<ResPutEquipOn>(MsgId.PutEquipOn, res =>
                            {
                                // The server's new record replaces the stored one before the
                                // redraw, so the row and the next panel load both see the
                                // handed-in item.
                                ServerData.ResEquipCollectionInfo.CollectionInfo[cnf.Id] = res.NewCnf;
                                Show(cnf, res.NewCnf);
                                Utils.ButtonUnset(child);
                            }
                            );
                        });
                });
                slot.ResetSmallSize(100);
                // Icons stay dark while the level is too low or the item is not collected, and
                // turn bright once collected.
                if (cnf.LevelNeed > ServerData.GetRoleLv() | notCollected)
                    slot.SetBlack();
                else
                    slot.SetWhite();
            });
        }
    }
}
