/*
 * Shows the role's worn equipment in fixed slot images, along with the time left on double time
 * and on the month card. Each OnEnable reads the cached role data. FlashEquip first hides every
 * item slot under the slot images. Then, for each equip whose item has a config, it maps the
 * EquipIndex to a slot image, creates an itemSlot child there if missing, and fills it. Clicking a
 * shown item opens its details with an unequip action; that action's success handler removes the
 * entry from the cached list and redraws through OnEnable.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Google.Protobuf;
using Google.Protobuf.Collections;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;
using AccountInfo = LogicSer.AccountInfo;
using Component = UnityEngine.Component;
using Object = UnityEngine.Object;

public class WearingEquip : MonoBehaviour
{
    private Image helmat;
    private Image weapon;
    private Image necklace;
    private Image cloth;
    private Image medal;
    private Image hand1;
    private Image hand2;
    private Image ring1;
    private Image ring2;
    private Image blet;
    private Image shoes;
    private Image baoshi;
    private Text doubleTime;
    private Text monthCard;
    bool awakeDone;
    /// <summary>
    /// Lower-case name, so Unity never calls this as a lifecycle message; it runs from closeAll,
    /// and the awakeDone flag makes repeated calls resolve the child images only once.
    /// </summary>
    void awake()
    {
        if (awakeDone)
            return;
        awakeDone = true;
        helmat = Utils.Find<Image>(transform, "helmat");
        weapon = Utils.Find<Image>(transform, "weapon");
        necklace= Utils.Find<Image>(transform, "necklace");
        cloth = Utils.Find<Image>(transform, "cloth");
        medal = Utils.Find<Image>(transform, "medal");
        hand1 = Utils.Find<Image>(transform, "hand1");
        hand2 = Utils.Find<Image>(transform, "hand2");
        ring1= Utils.Find<Image>(transform, "ring1");
        ring2= Utils.Find<Image>(transform, "ring2");
        blet= Utils.Find<Image>(transform, "blet");
        shoes= Utils.Find<Image>(transform, "shoes");
        baoshi= Utils.Find<Image>(transform, "baoshi");
        doubleTime = Utils.Find<Text>(transform, "time");
        monthCard = Utils.Find<Text>(transform, "monthCardTime");
        // closeAll calls awake again, but the flag is already set, so that call returns at once
        // and does not recurse.
        closeAll();
    }

    /// <summary>
    /// Hides every ItemSlot found under the given slot images, so slots from an earlier draw
    /// disappear before FlashEquip shows the current equipment.
    /// </summary>
    void closeItemSlot(params Transform[] objs)
    {
        foreach (var o in objs)
        {
            
            Utils.AllChild(o, child =>
            {
                if (child.GetComponent<ItemSlot>() != null)
                    {
                        child.gameObject.SetActive(false);
                        return false;
                    }

                    return true;
            });
        }
    }
    void closeAll()
    {
        // Calling awake first means the image references exist even when FlashEquip is called
        // before anything else has set them.
        awake();
        closeItemSlot(helmat.transform,weapon.transform,necklace.transform,cloth.transform,medal.transform,hand1.transform,hand2.transform,ring1.transform,ring2.transform,blet.transform,shoes.transform,baoshi.transform);
    }
    
    void OnEnable()
    {
        var role = ServerData.GetRoleData();
        if (role == null)
            return;
        FlashEquip(role.Equip);
        // FlashEquip must run before this, because its closeAll call is what resolves the
        // doubleTime and monthCard texts.
        FlashTimeInfo();
        
    }

    void FlashTimeInfo()
    {
        LogicSer.AccountInfo role=ServerData.GetRoleData();
        long cur = Utils.CurTimeOfSeconds();
        // Each remaining time is a stored end time in seconds minus now: an end of 1000 and a now
        // of 400 leave 600 seconds for Utils.GetDay; zero or less shows none.
        long left=role.LeftDoubleTime - cur;
        if (left > 0)
            doubleTime.text = "双倍剩余:" + Utils.GetDay(left);
        else
            doubleTime.text = "双倍剩余:无" ;
        left = role.MonthCardSecLeft - cur;
        if (left > 0)
            monthCard.text = "月卡剩余:" + Utils.GetDay(left);
        else
            monthCard.text = "月卡剩余:无";
    }
    public void FlashEquip(IEnumerable<Equip> equip)
    {
        closeAll();
        foreach (var e in equip)
        {
            if (e.Item == null)
                continue;
            // Items whose id has no config are logged by ItemType and skipped rather than shown.
            if (extendOfConfig.GetConfigById<PlanTable.Item>(e.Item.ItemId) == null)
            {
                Debug.LogError(e.Item.ItemType);
                continue;
            }
            Image img = null;
            // NoneEquip, and any index without a case, leaves img null, so nothing is drawn for
            // that entry.
            switch (e.Index)
            {
                case EquipIndex.NoneEquip:
                    continue;
                case EquipIndex.Cloth:
                    img = cloth;
                    break;
                case EquipIndex.Weapon:
                    img = weapon;
                    break;
                case EquipIndex.Het:
                    img = helmat;
                    break;
                case EquipIndex.HandOne:
                    img = hand1;
                    break;
                case EquipIndex.HandTwo:
                    img = hand2;
                    break;
                case EquipIndex.RingOne:
                    img = ring1;
                    break;
                case EquipIndex.RingTwo:
                    img = ring2;
                    break;
                case EquipIndex.NeckLace:
                    img = necklace;
                    break;
                case EquipIndex.Medal:
                    img = medal;
                    break;
                case EquipIndex.Belt:
                    img = blet;
                    break;
                case EquipIndex.Shoes:
                    img = shoes;
                    break;
                case EquipIndex.Jewel:
                    img = baoshi;
                    break;
                
            }
            if (img != null)
            {
                var findItemSlot = img.transform.Find("itemSlot");
                // The slot child is created once per image and named itemSlot, so later refreshes
                // find and reuse it.
                if (findItemSlot == null)
                {
                    findItemSlot =
                        Object.Instantiate(ResourcesLoader.getItemSlotPrefab(), img.transform).transform;
                    findItemSlot.name="itemSlot";
                }

                var itemSlot = findItemSlot.GetComponent<ItemSlot>();
                itemSlot.SetSize();
                itemSlot.Show(e.Item);
                Utils.ButtonEvent(itemSlot.transform, () =>
                {   ItemShowCell equipInfo = ItemShow.GetInstance().OpenDialog(new LogicSer.Item[] { e.Item });
                    equipInfo.setWearing(true);
                    equipInfo.AddBtnEvent(()=>{
                        LogicService.GetInstance().net.SendAndListen<ReqEquipItem, ResEquipItem>(MsgId.EquipItem,req=>
                        {
                            req.Type = 2;
                            // The item to take off is identified by its equip position, cast from
                            // EquipIndex, rather than by an item uid.
                            req.ItemUid = (int) e.Index;
                        },res=>
                        {
                            // Removes this same Equip object from the cached list, then OnEnable
                            // redraws the equipment and the time texts from it.
                            ServerData.GetRoleData().Equip.Remove(e);
                            OnEnable();
                        }, true);},"卸下");
                    
                });
            }
        }
        
    }
}
