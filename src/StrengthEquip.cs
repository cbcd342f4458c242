/*
 * Blacksmith view for strengthening equipment positions rather than items. Awake maps each
 * EquipIndex to its button child and calls FlashPage, which labels every position with its
 * strength level from the role's SlotList, rebinds clicks to select curIndex and calls
 * LoadSlotNeed to show the selected position's material cost, gold cost and gained attributes.
 * Strength sends the request for curIndex and, on reply, stores the new level and runs FlashPage
 * again.
 */
using DG.Tweening;
using LogicSer;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StrengthEquip : MonoBehaviour
{
    /// <summary>
    /// Keys are the eleven strengthenable positions; a key missing here cannot be selected or
    /// highlighted.
    /// </summary>
    private Dictionary<EquipIndex, Transform> equipIndexMap = new Dictionary<EquipIndex, Transform>();
    private Transform needItem;
    private Transform attributeContent;
    private Text needGold;
    private Text percentAttribute;
    private EquipIndex curIndex;
    /// <summary>
    /// Child currently tinted yellow, reset to white before the next selection is highlighted.
    /// </summary>
    private Transform lastSlot;
    private void Awake()
    {
        equipIndexMap.Add(EquipIndex.Weapon, transform.Find("weapon"));
        equipIndexMap.Add(EquipIndex.Cloth, transform.Find("cloth"));
        equipIndexMap.Add(EquipIndex.Belt, transform.Find("blet"));
        equipIndexMap.Add(EquipIndex.Shoes, transform.Find("shoes"));
        equipIndexMap.Add(EquipIndex.HandOne, transform.Find("hand1"));
        equipIndexMap.Add(EquipIndex.HandTwo, transform.Find("hand2"));
        equipIndexMap.Add(EquipIndex.RingOne, transform.Find("ring1"));
        equipIndexMap.Add(EquipIndex.RingTwo, transform.Find("ring2"));
        equipIndexMap.Add(EquipIndex.Medal, transform.Find("medal"));
        equipIndexMap.Add(EquipIndex.NeckLace, transform.Find("necklace"));
        equipIndexMap.Add(EquipIndex.Het, transform.Find("helmat"));
        needItem = transform.Find("needItem");
        attributeContent = transform.Find("attribute/Viewport/Content");
        percentAttribute = Utils.Find<Text>(transform, "attribute/percentAttribute");
        needGold = Utils.Find<Text>(transform, "itemDesc");
        Utils.ButtonEvent(transform.Find("strengthBtn"), () =>
        {
            Strength();
        });
        FlashPage();
    }



    private void FlashPage()
    {
        var roleData = ServerData.GetRoleData();

        foreach (var item in equipIndexMap)
        {
            var txt = Utils.Find<Text>(item.Value, "level");
            // Positions with no SlotList entry show "+0".
            txt.text = "+0";
            foreach (var sl in roleData.SlotList)
            {
                if (sl.Index == item.Key)
                {
                    txt.text = $"+{sl.StrengthLevel}";
                    break;
                }
            }

            // Selecting a position only stores curIndex and redraws; nothing is sent to the server
            // until Strength runs.
            Utils.ButtonEvent(item.Value, () =>
            {
                curIndex = item.Key;
                FlashPage();
            });
        }
        // Clears the attribute list first; LoadSlotNeed refills it only for a selected position
        // with level above 0.
        Utils.CloseAllChild(attributeContent, false);
        percentAttribute.text = "";
        LoadSlotNeed();
    }

    private void LoadSlotNeed()
    {
        if (lastSlot != null)
        { 
            lastSlot.GetComponent<Image>().color = Color.white;
        }
        // On a miss TryGetValue sets lastSlot to null, so the early return leaves nothing
        // highlighted.
        if (!equipIndexMap.TryGetValue(curIndex, out lastSlot))
        {
            return;
        }
        lastSlot.GetComponent<Image>().color = Color.yellow;

        var roleData = ServerData.GetRoleData();
        EquipSlotStrength sl = null;
        foreach (var item in roleData.SlotList)
        {
            if (item.Index == curIndex)
            {
                sl = item;
                break;
            }
        }
        // A position never strengthened gets a level-0 entry added to the shared role data, so
        // later lookups find it.
        if (sl == null)
        {
            sl = new EquipSlotStrength()
            {
                Index = curIndex,
            };
            roleData.SlotList.Add(sl);
        }
        // Cost comes from the next level's config row (at the top level, the level's own row). A
        // level 3 slot reads row 4, and Item "goods#need" gives the material and amount.
        var costCnf = extendOfConfig.GetConfigById<PlanTable.EquipSlotStrength>(sl.StrengthLevel + 1) ?? extendOfConfig.GetConfigById<PlanTable.EquipSlotStrength>(sl.StrengthLevel);
        var costParts = costCnf.Item.Split('#');
        int goods, need;
        int.TryParse(costParts[0], out goods);
        int.TryParse(costParts[1], out need);
        ItemSlot slot;
        //显示
        if (needItem.childCount > 0)
        {
            slot = needItem.GetChild(0).GetComponent<ItemSlot>();
        }
        else
        {
            slot = Instantiate(ResourcesLoader.getItemSlotPrefab(), needItem).GetComponent<ItemSlot>();
        }
        slot.Show(goods, need);

        //部位属性显示
        if (sl.StrengthLevel > 0)
        {
            // Collects each RewardAttribute entry of the current level's row into one Attribute; a
            // level 2 position uses row 2, while its cost uses row 3. The row's Attribute value is
            // shown as the position's all-stat percentage.
            var at = new Attribute();
            var levelCnf = extendOfConfig.GetConfigById<PlanTable.EquipSlotStrength>(sl.StrengthLevel);
            foreach (var item in levelCnf.RewardAttribute)
            {
                var (k, p) = item.SplitAttribute();
                at.Add(k, p);
            }

            extendItemShowCell.PutAttributeInContentView(at, attributeContent, attributeContent.GetChild(0));
            percentAttribute.text = $"部位全属性增加{levelCnf.Attribute}%";
        }
        else
        {
            // Level 0 positions have no rewards, so the list and the percent text are emptied.
            Utils.CloseAllChild(attributeContent, false);
            percentAttribute.text = "";
        }

        //所需金币属性显示
        needGold.text =  "需求金币数" + Utils.NumShowChinese(costCnf.NeedGold);
    }

    private void Strength()
    {
        // Guards against sending a request before any position has been chosen.
        if (curIndex == EquipIndex.NoneEquip)
        {
            ExtentOfTips.Fly("请先选择格子");
            return;
        }
        LogicService.GetInstance().net.SendAndListen<ReqStrengthEquipSlot, ResStrengthEquipSlot>(MsgId.StrengthEquipSlot, (req) =>
        {
            req.Index = curIndex;
        }, (res) =>
        {
            foreach (var item in ServerData.GetRoleData().SlotList)
            {
                // Only the entry whose Index matches the reply takes the server's level.
                if (item.Index == res.Index)
                {
                    item.StrengthLevel = res.CurLevel;
                }
            }
            FlashPage();
        }, true);
    }
}
