/*
 * Shows the role's bag as pages of 42 slots, filtered to equipment or to other items, and lets the
 * player sell, equip, use or merge them through server requests. Show counts the matching items,
 * builds one numbered page button per 42 items and gives each button a listener. That listener
 * sorts the items by ItemPoint, cuts out its page and starts loadPackContent as a coroutine to
 * fill the slots. flashCurPage re-fires the current page button's listener, which is how each
 * server reply refreshes the view, so Show must have wired the buttons first. itemEvent adds
 * dragging, and the shared hoverItem field carries the slot under the pointer into the drag-end
 * merge.
 */
using Google.Protobuf.Collections;
using LogicSer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色背包部分
/// </summary>
public class RolePackage : MonoBehaviour
{
    /// <summary>
    /// 每一页的容量
    /// </summary>
    private int perPackSize = 42;

    /// <summary>
    /// 格子内容
    /// </summary>
    private Transform content;

    /// <summary>
    /// 当前包裹页面内容
    /// 1.装备
    /// 2.物品
    /// </summary>
    private int packType = 1;

    /// <summary>
    /// 包裹页面选项按钮
    /// </summary>
    private Transform packIndexBtn;

    /// <summary>
    /// 当前的包裹页下标
    /// </summary>
    private int curIndex = 0;
    /// <summary>
    /// Runs before OnEnable and Start, so the toggles and the slot cells under content are set up
    /// before the first Show; it ends by registering the object with UIManager.
    /// </summary>
    private void Awake()
    {
        //--> 各种页面切换逻辑
        Utils.Find<Toggle>(transform, "btnGroup/equipBtn").onValueChanged.AddListener((val) =>
        {
            // Only the toggle being switched on acts; the one turning off fires with false and is
            // ignored.
            if (val)
            {
                // Re-selecting the type already shown returns early and skips a rebuild.
                if (packType == 1) return;
                packType = 1;
                Show();
            }
        });

        // Same as the equipment toggle, with packType 2 selecting everything inPack does not treat
        // as equipment.
        Utils.Find<Toggle>(transform, "btnGroup/itemBtn").onValueChanged.AddListener((val) =>
        {
            if (val)
            {
                if (packType == 2) return;
                packType = 2;
                Show();
            }
        });

        Utils.ButtonEvent(transform.Find("btnGroup/sellBtn"), () =>
        {
            transform.Find("itemSellPage").gameObject.SetActive(true);
        });
        transform.Find("itemSellPage").gameObject.SetActive(true);
        //<-- 各种页面切换逻辑

        content = transform.Find("Content");
        // Holds the numbered page buttons; Show reuses its children by index and flashCurPage
        // reads the child at curIndex.
        packIndexBtn = transform.Find("listOfPack/Viewport/Content");

        //--> 准备 itemCell 缓存
        for (int i = 0; i < perPackSize; i++)
        {
            // First pass walks indices 0 to 41 with the first cell of content passed along and
            // hides the first child of each cell it gets, so a slot left in a cell shows nothing
            // before data loads.
            Utils.ReloadViewListWithOldChild(content, i, content.GetChild(0), (child) =>
            {
                if (child.childCount > 0)
                    child.GetChild(0).gameObject.SetActive(false);
            });
        }

        for (int i = 0; i < perPackSize; i++)
        {
            Utils.ReloadViewListWithOldChild(content, i);
        }
        //<-- 准备 itemCell 缓存
        UIManager.SetUI(gameObject, UIManager.UIType.RolePackage, false);
    }

    /// <summary>
    /// Unity calls Start after the first OnEnable, so on first activation Show runs twice; later
    /// re-activations go through OnEnable only.
    /// </summary>
    private void Start()
    {
        Show();
    }

    private void OnEnable()
    {
        // Each time the bag is shown it goes back to the first page; the page listener also calls
        // this when its page no longer exists.
        curIndex = 0;
        Show();
    }

    //----

    public void flashCurPage()
    {
        // Invoke calls the listeners directly whatever the toggle's isOn state, so this reloads
        // the current page even if it is already selected; it relies on packIndexBtn having a
        // child at curIndex.
        packIndexBtn.GetChild(curIndex).GetComponent<Toggle>().onValueChanged.Invoke(true);
    }

    //----
    #region 显示背包数据
    /// <summary>
    /// 显示数据
    /// </summary>
    public void Show()
    {
        // data is captured by every page listener built below. inPack compares two booleans: with
        // packType 1 it keeps types below ItemTypeDrug, with packType 2 the rest, so counts depend
        // on packType at the moment Show runs.
        var data = ServerData.GetRoleData();//角色数据

        //-----
        //--> 生成列表面板
        int pageCount = data.Package.Items.Count(inPack) / perPackSize;//需创建的背包页数
        //--> 除不尽，就需要加一页
        if (data.Package.Items.Count(inPack) - perPackSize * pageCount > 0) pageCount++;

        // pageCount is a ceiling division: 85 matching items give 85 / 42 = 2 with 1 left over, so
        // 3 buttons; 84 give exactly 2; with none the loop creates no button.
        for (int i = 0; i < pageCount; i++)
        {
            // Reuses page-button children by index. Buttons beyond pageCount from an earlier,
            // larger bag are left as they are.
            Utils.ReloadViewListWithOldChild(packIndexBtn, i, (child) =>
            {
                // Copies i when the callback runs, so the toggle listener keeps this page's index
                // rather than reading the shared loop variable later.
                int tmpIndex = i;
                // Labels are 1-based: the button for page index 0 reads 1.
                Utils.Find<Text>(child, "Text").text = string.Format("{0}", i + 1);
                var toggleBtn = child.GetComponent<Toggle>();
                // Clears listeners from earlier Show calls so a reused button does not run several
                // page loads at once.
                toggleBtn.onValueChanged.RemoveAllListeners();
                toggleBtn.onValueChanged.AddListener((val) =>
                {
                    if (val)
                    {
                        //-----------------------
                        //--> 逻辑代码，按下部分逻辑，整理背包数据
                        //--> 按 ItemPoint 降序重新排序
                        var sortedItems = data.Package.Items.Where(inPack).OrderByDescending(c => Extend.ItemPoint(c));
                        // The query is re-evaluated on each press with the packType of that
                        // moment, and is enumerated twice, by this count and by ToList.
                        int countAll = Utils.Count(sortedItems);

                        // With no matching items the coroutine still runs on the empty sequence,
                        // which hides every slot.
                        if (countAll == 0)
                        {
                            // Started on the UIManager instance, so the coroutine's lifetime
                            // follows that object rather than this component.
                            UIManager.GetInstance().StartCoroutine(loadPackContent(sortedItems));
                            return;
                        }

                        // Coin and gold entries count toward these ranges but loadPackContent
                        // skips them, so a page can fill fewer than 42 slots.
                        List<LogicSer.Item> finalList = sortedItems.ToList();
                        // Example: page index 2 with 85 items begins at 84, cnt is 1 and GetRange
                        // takes 1 item; page index 0 takes 42.
                        int beginIndex = tmpIndex * perPackSize;//开始读取的index
                        int cnt = countAll - beginIndex;
                        // curIndex is recorded before the range check, so flashCurPage re-runs
                        // this same page after a server reply.
                        curIndex = tmpIndex;
                        // A page can vanish after selling: with 43 items page index 1 begins at
                        // 42; sell one and 42 >= 42, so the view returns to page 0 through
                        // OnEnable, which also rebuilds the buttons.
                        if (beginIndex >= countAll)
                        {
                            OnEnable();
                            return;
                        }
                        //--> 加载背包页面
                        UIManager.GetInstance().StartCoroutine(loadPackContent(finalList.GetRange(beginIndex,
                            cnt > perPackSize ? perPackSize : cnt
                            )));
                    }
                });
            });
        }
        //<-- 生成列表面板
        //----

        flashCurPage();
    }
    //当前包裹页面（packType）是否显示该物品：1.装备 2.物品
    private bool inPack(Item c) => (c.ItemType < EquipType.ItemTypeDrug) == (packType == 1);

    /// <summary>
    /// 加载包裹页面数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator loadPackContent(IEnumerable<Item> sortList)
    {
        // net is read once and captured by every button handler built below.
        var net = LogicService.GetInstance().net;
        // Hides the slot in every cell first, so cells past the end of the new list stay empty
        // instead of showing the previous page's items.
        Utils.AllChild(content, (child) =>
        {
            if (child.childCount > 0)
                child.GetChild(0).gameObject.SetActive(false);
            return true;
        });
        //--> 加载数据
        int index = 0;
        // Waits one frame before filling the cells.
        yield return null;
        foreach (LogicSer.Item item in sortList)
        {
            // Coin and gold entries get no cell and do not advance index.
            if (item.ItemId == ServerData.gameCoinId || 
                item.ItemId == ServerData.gameGoldId) continue;

            // Stops once index passes the last cell under content.
            if (content.childCount <= index) break;
            Transform e = content.GetChild(index);
            // A cell with no child gets a new slot from the prefab; later loads reuse that slot.
            ItemSlot p = null;
            //--> 格子处理
            //物品
            if (e.childCount > 0)
                p = e.GetChild(0).GetComponent<ItemSlot>();
            else//新建的格子
                p = Instantiate(ResourcesLoader.getItemSlotPrefab(), e).GetComponent<ItemSlot>();
            p.SetSize();
            //<-- 格子处理

            //--> 逻辑处理
            if (item.ItemType < LogicSer.EquipType.ItemTypeDrug)
            {
                // Item types below ItemTypeDrug are treated as equipment here; drugs go to the
                // prop branch, which offers them for sale only.
                p.Show(item);
                Utils.ButtonEvent(p.transform, () =>
                {
                    // The dialog lists this item first, then each worn piece with the same
                    // ItemType, so the two can be compared.
                    var items = new List<LogicSer.Item> { item };
                    //装备类的存在背包里面，要显示一件已穿着的装备在左边
                    foreach (var equip in ServerData.GetRoleData().Equip)
                    {
                        if (equip.Item.ItemType == item.ItemType)
                            items.Add(equip.Item);
                    }
                    ItemShowCell itemDialog = ItemShow.GetInstance().OpenDialog(items.ToArray());
                    //出售
                    itemDialog.AddBtnEvent(() =>
                    {
                        ExtentOfTips.Confirm("确定出售吗？",
                        //确定按钮
                        () =>
                        {
                            // Selling sends UsedItem with UseType 2 and the whole stack count; the
                            // reply only refreshes the page.
                            net.SendAndListen<ReqUsedItem, ResUsedItem>
                            (MsgId.UsedItem, (req) =>
                            {
                                req.List.Add(new Item
                                {
                                    ItemUUID = item.ItemUUID,
                                    Count = item.Count
                                });
                                req.UseType = 2;
                            },
                            (res) =>
                            {
                                flashCurPage();
                            });
                        });
                    }, "出售");
                    //使用
                    itemDialog.AddBtnEvent(() =>
                    {
                        // Equipping sends EquipItem with Type 1; the reply's CurWearing is stored
                        // before the refresh so the worn list is current when the page redraws.
                        net.SendAndListen<ReqEquipItem, ResEquipItem>
                        (MsgId.EquipItem, (req) =>
                        {
                            req.ItemUid = item.ItemUUID;
                            req.Type = 1;
                        },
                        (res) =>
                        {
                            ServerData.SetEquip(res.CurWearing);
                            flashCurPage();
                        });
                    }, "装备");
                });

                // Adds drag-to-merge on top of the click dialog, clearing the reused slot's old handlers first.
                Utils.EventCancel(p.transform);
                itemEvent(p, item);//检测点击位置
                // index advances only for items actually shown, so it counts filled cells.
                index += 1;
            }
            else if (item.ItemType >= LogicSer.EquipType.ItemTypeDrug)//有效的道具
            {
                p.Show(item);
                Utils.ButtonEvent(p.transform, () =>
                {
                    //--> 道具项细化为样式项
                    ItemShowCell itemDialog = ItemShow.GetInstance().OpenDialog(new Item[] { item });

                    // Rubbish and drugs get only the sell-all button; every other prop type also
                    // gets use-one and use-all.
                    if (item.ItemType == EquipType.ItemTypeRubbish || item.ItemType == EquipType.ItemTypeDrug)
                    {
                        itemDialog.AddBtnEvent(() =>
                        {
                            ExtentOfTips.Confirm("确定出售吗？",
                        //确定按钮
                        () =>
                        {
                            net.SendAndListen<ReqUsedItem, ResUsedItem>
                            (MsgId.UsedItem, (req) =>
                            {
                                req.List.Add(new Item
                                {
                                    ItemUUID = item.ItemUUID,
                                    Count = item.Count
                                });
                                req.UseType = 2;
                            },
                            (res) =>
                            {
                                flashCurPage();
                            });
                        });
                        }, "全售");
                    }
                    else
                    {
                        itemDialog.AddBtnEvent(() =>
                        {
                            ExtentOfTips.Confirm("确定出售吗？",
                        //确定按钮
                        () =>
                        {
                            net.SendAndListen<ReqUsedItem, ResUsedItem>
                            (MsgId.UsedItem, (req) =>
                            {
                                req.List.Add(new Item
                                {
                                    ItemUUID = item.ItemUUID,
                                    Count = item.Count
                                });
                                req.UseType = 2;
                            },
                            (res) =>
                            {
                                flashCurPage();
                            });
                        });
                        }, "全售");
                        itemDialog.AddBtnEvent(() =>
                        {
                            //仅使用一个
                            net.SendAndListen<ReqUsedItem, ResUsedItem>
                            (MsgId.UsedItem, (req) =>
                            {
                                req.List.Add(new Item
                                {
                                    ItemUUID = item.ItemUUID,
                                    Count = 1
                                });
                                // UseType 1 uses instead of sells; Count 1 consumes a single item
                                // from the stack.
                                req.UseType = 1;
                            },
                            (res) =>
                            {
                                flashCurPage();
                                // Only scrolls change role timers, and the client updates them
                                // locally from the config row for this ItemId; an id with no
                                // config row changes nothing.
                                if (item.ItemType == EquipType.ItemTypeScroll)
                                {
                                    var configData = extendOfConfig.GetConfigById<PlanTable.Item>(item.ItemId);
                                    if (configData != null)
                                    {
                                        var roleData = ServerData.GetRoleData();
                                        switch (configData.Shape)
                                        {
                                            case 1:
                                                {
                                                    // Shape 1 extends the double-time end stamp,
                                                    // restarting from now if it has passed: expired plus
                                                    // DurMax 3600 gives now + 3600, while 100 s still
                                                    // left gives now + 3700.
                                                    if (roleData.LeftDoubleTime < Utils.CurTimeOfSeconds())
                                                        roleData.LeftDoubleTime = Utils.CurTimeOfSeconds();//操作时间，只能累乘
                                                    roleData.LeftDoubleTime += configData.DurMax;
                                                    break;
                                                }
                                            case 2:
                                                {
                                                    // Shape 2 extends the month card end the same way;
                                                    // it also moves an expired double-time stamp up to
                                                    // now without adding to it.
                                                    if (roleData.LeftDoubleTime < Utils.CurTimeOfSeconds())
                                                        roleData.LeftDoubleTime = Utils.CurTimeOfSeconds();
                                                    if (roleData.MonthCardSecLeft < Utils.CurTimeOfSeconds())
                                                        roleData.MonthCardSecLeft = Utils.CurTimeOfSeconds();//操作时间，只能累乘
                                                    roleData.MonthCardSecLeft += configData.DurMax;
                                                    break;
                                                }
                                        }
                                    }
                                }
                            });
                        }, "用1个");
                        itemDialog.AddBtnEvent(() =>
                        {
                            //全用
                            long tmpCnt = item.Count;
                            net.SendAndListen<ReqUsedItem, ResUsedItem>
                            (MsgId.UsedItem, (req) =>
                            {
                                req.List.Add(new Item
                                {
                                    ItemUUID = item.ItemUUID,
                                    Count = item.Count
                                });
                                // Use-all sends the whole stack with UseType 1.
                                req.UseType = 1;
                            },
                            (res) =>
                            {
                                flashCurPage();
                                if (item.ItemType == EquipType.ItemTypeScroll)
                                {
                                    var configData = extendOfConfig.GetConfigById<PlanTable.Item>(item.ItemId);
                                    if (configData != null)
                                    {
                                        var roleData = ServerData.GetRoleData();
                                        switch (configData.Shape)
                                        {
                                            case 1:
                                                {
                                                    if (roleData.LeftDoubleTime < Utils.CurTimeOfSeconds())
                                                        roleData.LeftDoubleTime = Utils.CurTimeOfSeconds();//操作时间，只能累乘
                                                    // tmpCnt is the stack count when the button was
                                                    // pressed and multiplies the duration: 3 scrolls
                                                    // with DurMax 3600 add 10800 seconds.
                                                    roleData.LeftDoubleTime += configData.DurMax * tmpCnt;
                                                    break;
                                                }
                                            case 2:
                                                {
                                                    if (roleData.LeftDoubleTime < Utils.CurTimeOfSeconds())
                                                        roleData.LeftDoubleTime = Utils.CurTimeOfSeconds();
                                                    if (roleData.MonthCardSecLeft < Utils.CurTimeOfSeconds())
                                                        roleData.MonthCardSecLeft = Utils.CurTimeOfSeconds();//操作时间，只能累乘
                                                    roleData.MonthCardSecLeft += configData.DurMax * tmpCnt;
                                                    break;
                                                }
                                        }
                                    }
                                }
                            });
                        }, "全用");
                    }

                    //<-- 道具项细化为样式项
                });
                // Props get EventCancel before the drag handlers, as equipment does.
                Utils.EventCancel(p.transform);
                itemEvent(p, item);//检测点击位置
                // index also drives the yield below, one frame per 4 filled cells; skipped coin or
                // gold entries leave index unchanged, so one met while index sits on a multiple of
                // 4 yields again.
                index += 1;
            }
            //<-- 逻辑处理

            if (index % 4 == 0) yield return null;//4列一整体
        }
        //<-- 加载数据
    }
    #endregion

    /// <summary>
    /// 指针所在格子的物品，拖拽结束时作为合成的目标
    /// </summary>
    private Item hoverItem;

    /// <summary>
    /// 点击各格子对item的操作方法
    /// 1.装备合成
    /// </summary>
    /// <param name="slot"></param>
    private void itemEvent(ItemSlot slot, Item item)
    {
        Transform itemImg = slot.transform.Find("itemMask/item");
        //-->显示触控
        Transform imgObj = null;
        // imgObj is shared by this slot's Drag and EndDrag handlers only; the first Drag event
        // creates it from the slot's picture.
        Utils.OnEvent(slot.transform, UnityEngine.EventSystems.EventTriggerType.Drag,
        (_) =>
        {
            //临时显示被拖拽物体
            if (imgObj == null)
            {
                imgObj = Instantiate(itemImg, transform);
                var imgUI = imgObj.GetComponent<Image>();
                // maskable false keeps masks from clipping the copy, and raycastTarget false lets
                // pointer events pass through it, so PointerEnter can still set hoverItem on the
                // slot underneath during the drag.
                imgUI.maskable = false;
                imgUI.raycastTarget = false;
                imgUI.SetNativeSize();
            }

            imgObj.localPosition = Utils.CurClickPosition(transform);
        });

        //还原
        Utils.OnEvent(slot.transform, UnityEngine.EventSystems.EventTriggerType.EndDrag,
        (_) =>
        {
            // The copy is removed on every drag end, whether or not a merge follows.
            if (imgObj != null)
            {
                Destroy(imgObj.gameObject);
                imgObj = null;
            }

            // A merge needs a different slot under the pointer at release; dropping on empty space
            // (hoverItem null) or back on the same item does nothing. Props reach this too, since
            // both branches call itemEvent.
            if (this.hoverItem != null && this.hoverItem != item)
            {
                // Only identical ItemIds merge; otherwise a floating tip is shown.
                if (this.hoverItem.ItemId != item.ItemId)
                {
                    ExtentOfTips.Fly("不同类装备无法合成");
                    return;
                }

                LogicService.GetInstance().net.SendAndListen<ReqEquipCombine,
                    LogicSer.ResEquipCombine>(MsgId.EquipCombine, (req) =>
                    {
                        // The slot under the pointer is sent as the first item and the dragged one
                        // as the second; hoverItem is read when the request is built.
                        req.ItemUid1 = this.hoverItem.ItemUUID;
                        req.ItemUid2 = item.ItemUUID;
                    }, (res) =>
                    {
                        //合成动画
                        ResourcesLoader.Load<AudioClip>("sound/装备合成", (clip) =>
                        {
                            AudioSource source = Utils.TryFindComponent<AudioSource>(transform);
                            source.clip = clip;
                            source.playOnAwake = false;
                            source.loop = false;
                            source.Play();
                        });
                        // The page reload is called right after asking for the clip, without
                        // waiting for its callback.
                        flashCurPage();
                    });
            }
        });

        Utils.OnEvent(slot.transform, UnityEngine.EventSystems.EventTriggerType.PointerEnter,
        (_) =>
        {
            // hoverItem is one field shared by every slot: entering a slot overwrites it and
            // leaving any slot clears it.
            this.hoverItem = item;
        });

        Utils.OnEvent(slot.transform, UnityEngine.EventSystems.EventTriggerType.PointerExit,
        (_) =>
        {
            this.hoverItem = null;
        });
    }
}
