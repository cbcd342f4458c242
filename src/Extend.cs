/*
 * Extension helpers for UI marks, character attributes, positions, sort keys and network error
 * handling. The red-dot and lock helpers reuse a child with a fixed name when AllChild finds one,
 * or else create an Image child, and the Off methods only deactivate that child. The attribute
 * helpers scale, sum, add by numeric id, or copy from item config. ItemPoint and GuildPoint
 * compute integer sort keys, and SortGuildPerson orders guild members by GuildPoint.
 * RegisterErrorMsg connects a Socket_Tcp's disconnect event and its common error message to tips,
 * reconnection or quitting.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
//UnityEngine中包含了所有的Unity引擎的类
using UnityEngine;
//该命名空间用于Unity中的UI Text/Button/Image组件
using UnityEngine.UI;

public static class Extend
{
    /// <summary>
    /// 一直往上面查找，看是否有红点 如果有则设置红点 没有则创建红点并赋予相对位置 默认位置在右上角
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="sp"></param>
    public static void SetOnRedDot(this Transform parent, Sprite sp = null)
    {
        // An inactive parent gets no mark at all; SetOnLock has no such check.
        if (!parent.gameObject.activeSelf)
        {
            return;
        }
        if (sp == null)
        {
            sp = ResourcesLoader.Load<Sprite>("red", true);
        }
        bool contain = false;
        // A child named "red dot" is activated and recorded in contain, so no second mark is
        // created below.
        parent.AllChild(c =>
        {
            //#1 找红点
            if (c.name == "red dot")
            {
                c.gameObject.SetActive(true);
                contain = true;
                return false;
            }
            return true;
        });

        //#2如果找不到 那么创建红点
        if (contain)
        {
            return;
        }
        // The name must match the lookup string exactly, otherwise later calls create duplicates
        // and SetRedDotOff cannot find the mark.
        var mark = new GameObject("red dot", typeof(Image));
        mark.transform.SetParent(parent);

        RectTransform rect = mark.GetComponent<RectTransform>();
        rect.localPosition = Vector3.zero;
        // Anchoring both corners at (1,1) pins the mark to the parent's top-right corner.
        rect.anchorMin = new Vector2(1, 1);
        rect.anchorMax = new Vector2(1, 1);
        rect.localScale = Vector3.one;

        var img = mark.GetComponent<Image>();
        img.sprite = sp;
        // The mark takes the sprite's own size. Setting maskable to false keeps a parent Mask from
        // clipping it.
        img.SetNativeSize();
        img.maskable = false;
    }

    /// <summary>
    /// The mark is only deactivated and stays in place for SetOnRedDot to reuse.
    /// </summary>
    public static void SetRedDotOff(this Transform parent)
    {
        parent.AllChild(c =>
        {
            if (c.name == "red dot")
            {
                c.gameObject.SetActive(false);
                return false;
            }
            return true;
        });
    }

    /// <summary>
    /// Works like SetOnRedDot but with the name "locked Mark". Anchors and maskable are left at
    /// their defaults, and there is no check that the parent is active.
    /// </summary>
    public static void SetOnLock(this Transform parent, Sprite sp = null)
    {
        if (sp == null)
        {
            sp = ResourcesLoader.Load<Sprite>("locked", true);
        }
        bool contain = false;
        parent.AllChild(c =>
        {
            if (c.name == "locked Mark")
            {
                c.gameObject.SetActive(true);
                contain = true;
                return false;
            }
            return true;
        });

        if (contain)
        {
            return;
        }
        var mark = new GameObject("locked Mark", typeof(Image));
        mark.transform.SetParent(parent);

        RectTransform rect = mark.GetComponent<RectTransform>();
        rect.localPosition = Vector2.zero;
        rect.localScale = Vector3.one;

        var img = mark.GetComponent<Image>();
        img.sprite = sp;
        img.SetNativeSize();
    }

    public static void SetLockOff(this Transform parent)
    {
        parent.AllChild(c =>
        {
            if (c.name == "locked Mark")
            {
                c.gameObject.SetActive(false);
                return false;
            }
            return true;
        });
    }

    #region 属性
    /// <summary>
    /// Each of the ten fields is multiplied and truncated toward zero; for example, HpMax 105 at
    /// rate 0.5 becomes 52. Hit, Luck, AtkSpeed and ExpUp are not scaled.
    /// </summary>
    public static void Rate(this LogicSer.Attribute attribute, float rate)
    {
        attribute.HpMax = (int)(attribute.HpMax * rate);
        attribute.MpMax = (int)(attribute.MpMax * rate);
        attribute.AtkMin = (int)(attribute.AtkMin * rate);
        attribute.AtkMax = (int)(attribute.AtkMax * rate);
        attribute.DefMin = (int)(attribute.DefMin * rate);
        attribute.DefMax = (int)(attribute.DefMax * rate);
        attribute.DmgIncr = (int)(attribute.DmgIncr * rate);
        attribute.DmgDesc = (int)(attribute.DmgDesc * rate);
        attribute.CriticalDmg = (int)(attribute.CriticalDmg * rate);
        attribute.Critical = (int)(attribute.Critical * rate);
    }
    /// <summary>
    /// Adds the same ten fields that Rate scales; add itself is left unchanged.
    /// </summary>
    public static void Add(this LogicSer.Attribute attribute, LogicSer.Attribute add)
    {
        attribute.HpMax += add.HpMax;
        attribute.MpMax += add.MpMax;
        attribute.AtkMin += add.AtkMin;
        attribute.AtkMax += add.AtkMax;
        attribute.DefMin += add.DefMin;
        attribute.DefMax += add.DefMax;
        attribute.DmgIncr += add.DmgIncr;
        attribute.DmgDesc += add.DmgDesc;
        attribute.CriticalDmg += add.CriticalDmg;
        attribute.Critical += add.Critical;
    }
    /// <summary>
    /// 属性相加接口
    /// </summary>
    /// <param name="t"></param>
    /// <param name="id">1-hpMax,2-mpMax,3-atkMin,4-atkMax,5-defMin,6-defMax,7-dmgIncrease,8-dmgDescrease,9-Critical, 10-criticalDmg,11-hit,12-luck,13-speedAttack,14-expUp</param>
    /// <param name="val"></param>
    public static void Add(this LogicSer.Attribute t, int id, int val)
    {
        // Ids outside 1 to 14 are ignored silently. Note that 9 maps to Critical and 10 to
        // CriticalDmg, the reverse of the field order in Rate.
        switch (id)
        {
            case 1:
                t.HpMax += val;
                break;
            case 2:
                t.MpMax += val;
                break;
            case 3:
                t.AtkMin += val;
                break;
            case 4:
                t.AtkMax += val;
                break;
            case 5:
                t.DefMin += val;
                break;
            case 6:
                t.DefMax += val;
                break;
            case 7:
                t.DmgIncr += val;
                break;
            case 8:
                t.DmgDesc += val;
                break;
            case 9:
                t.Critical += val;
                break;
            case 10:
                t.CriticalDmg += val;
                break;
            case 11:
                t.Hit += val;
                break;
            case 12:
                t.Luck += val;
                break;
            case 13:
                t.AtkSpeed += val;
                break;
            case 14:
                t.ExpUp += val;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 将属性小项按#拆分成 属性Id 属性值 由外部插入
    /// </summary>
    /// <param name="line"></param>
    /// <returns></returns>
    public static (int, int) SplitAttribute(this string line)
    {
        // Expects "id#val", for example "3#25" gives (3, 25). A part that does not parse gives 0,
        // and a line without '#' throws when strs[1] is read.
        var strs = line.Split('#');
        _ = int.TryParse(strs[0], out var id);
        _ = int.TryParse(strs[1], out var val);
        return (id, val);
    }
    /// <summary>
    /// Overwrites six fields from the config and leaves all the others as they are.
    /// </summary>
    public static void ReadItemCnf(this LogicSer.Attribute a, PlanTable.Item cnf)
    {
        a.AtkMin = cnf.Dc;
        a.AtkMax = cnf.Dc2;
        a.DefMin = cnf.Ac;
        a.DefMax = cnf.Ac2;
        a.HpMax = cnf.Hp;
        a.MpMax = cnf.Mp;
    }
    #endregion

    #region 坐标

    public static Vector2 Convert(this LogicSer.Position p)
    {
        return new Vector2(p.X, p.Y);
    }

    public static LogicSer.Position Convert(this Vector2 p)
    {
        // The casts truncate toward zero, so (2.7, -1.5) becomes (2, -1).
        return new LogicSer.Position { X = (int)p.x, Y = (int)p.y };
    }

    public static float Gap(this LogicSer.Position self, LogicSer.Position other)
    {
        var selfPos = new Vector2(self.X, self.Y);
        var otherPos = new Vector2(other.X, other.Y);
        // Straight-line distance: (0,0) to (3,4) gives 5.
        return Vector2.Distance(selfPos, otherPos);
    }

    #endregion

    #region 道具

    /// <summary>
    /// Sort key for items. A null item gives 0. A type above ItemTypeBook gives type * 100000 +
    /// ItemId, so type 12 with id 345 gives 1200345. Otherwise the key is the type plus NeedLevel *
    /// 10000, so type 3 at level 40 gives 400003; without a config entry it is just the type.
    /// </summary>
    public static int ItemPoint(this LogicSer.Item item)
    {
        if (item == null)
        {
            return 0;
        }
        PlanTable.ConfigManager cm = PlanTable.ConfigManager.GetInstance();
        int rank = (int)item.ItemType;
        if (item.ItemType > LogicSer.EquipType.ItemTypeBook)
        {
            rank = rank * 100000 + item.ItemId;
            return rank;
        }
        else
        {
            var itemcnf = cm.GetConfigById<PlanTable.Item>(item.ItemId);
            if (itemcnf != null)
            {
                rank += itemcnf.NeedLevel * 10000;
            }
            return rank;
        }

    }
    #endregion

    #region 公会
    // 根据会长 副会长 官员 在线 排序
    public static void SortGuildPerson(List<LogicSer.GuildPerson> list)
    {
        // Bubble sort in descending GuildPoint order. The comparison is strict, so equal keys keep
        // their relative order.
        for (int j = 0; j < list.Count; j++)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                if (list[i].GuildPoint() < list[i + 1].GuildPoint())
                {
                    var temp = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = temp;
                }
            }
        }
    }
    /// <summary>
    /// GuilderPlus gives 1000 whether online or not, GuilderFu 600 or 500, Officer 200 or 100, and
    /// any other online member 50. Any other offline member gets -LastOnlineTime, so 100 gives -100
    /// and sorts ahead of 200, which gives -200.
    /// </summary>
    public static int GuildPoint(this LogicSer.GuildPerson person)
    {
        if (person.TypeOfPerson == LogicSer.GuildPersonType.GuilderPlus)
        {
            return 1000;
        }
        if (person.TypeOfPerson == LogicSer.GuildPersonType.GuilderFu)
        {
            if (person.Online)
                return 600;
            else
                return 500;
        }
        if (person.TypeOfPerson == LogicSer.GuildPersonType.Officer)
        {
            if (person.Online)
                return 200;
            else
                return 100;
        }
        if (person.Online)
        {
            return 50;
        }
        return -(int)person.LastOnlineTime;
    }
    #endregion
    /// <summary>
    /// 注册网络服务器的异常通知
    /// </summary>
    /// <param name="net"></param>
    public static void RegisterErrorMsg(this Socket_Tcp net, UnityEngine.Events.UnityAction reconnectCall = null, bool needConfirm = true)
    {
        // Captured per registration, so repeated disconnect notifications open at most one confirm
        // dialog at a time.
        bool show = false;
        // OnDisconnected keeps a single handler and replaces any earlier one.
        net.OnDisconnected(() =>
        {
            if (needConfirm)
            {
                if (!show)
                {
                    show = true;
                    TipsManager.GetInstance().Confirm("链接断开，是否重新链接", () =>
                    {
                        show = false;
                        try
                        {
                            // If Reconnect throws, the player is told to log in again and the app
                            // quits.
                            net.Reconnect(reconnectCall);
                        }
                        catch
                        {
                            TipsManager.GetInstance().Alert("连接失败，请重新登录", () =>
                            {
                                Application.Quit();
                            });
                        }
                    }, () =>
                    {
                        Application.Quit();
                    });
                }
            }
            else
            {
                // No dialog here: reconnect right away, and an exception from Reconnect is not
                // caught.
                net.Reconnect(reconnectCall);
            }

        });
        // Every ErrorCode first releases the waiting event for its RpcCode, which ends the loading
        // tip of a needWait send. Level 1 shows a floating tip, 2 an alert, 3 closes and asks to
        // reconnect, and 4 alerts and then quits. Other levels only release the waiting event.
        net.RegistFunc<CommonProtocol.ErrorCode>(CommonProtocol.MsgIdCommonProtocol.MsgIdErrorInfo, res =>
        {
            net.InvokeWaitingEvent(res.RpcCode);
            switch (res.Level)
            {
                case 1:
                    ExtentOfTips.Fly(res.Info.ColorText("red"));
                    break;
                case 2:
                    TipsManager.GetInstance().Alert(res.Info.ColorText("red"), null);
                    break;
                case 3:
                    // CloseAll destroys the Updater, so this deliberate close raises no disconnect
                    // notification and no second dialog. The closed socket also lets Reconnect get
                    // past its connected check.
                    net.CloseAll();
                    TipsManager.GetInstance().Confirm(res.Info, () =>
                    {
                        net.Reconnect(reconnectCall);   // as a lost connection does: without it the game server would not know the new connection
                    }, () =>
                    {
                        Application.Quit();
                    });
                    break;
                case 4:
                    TipsManager.GetInstance().Alert(res.Info, () =>
                    {
                        Application.Quit();
                    });
                    break;
                default:
                    break;
            }

        });
    }
}
