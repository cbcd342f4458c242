/*
 * Keeps the game-server connection for the session. StartNet stores the address, port and token,
 * opens a Socket_Tcp and, once connected, runs the caller's callback and then registers handlers
 * for pushed notices; these write into ServerData and raise tips or EventCenter events. Each other
 * public method sends one request and pairs it with a reply callback under the same MsgId, either
 * through SendAndListen or through SendDataToServer followed by RegistFunc. Awake publishes the
 * instance for GetInstance, and every request method uses net, so StartNet must run first.
 */
using LogicSer;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
///// 这个类是整个游戏运行时用于和服务器通信使用的网络管理器
/// </summary>
public class LogicService : MonoBehaviour
{
    /// <summary>
    /// Assigned in StartNet and null until then.
    /// </summary>
    public Socket_Tcp net;
    /// <summary>
    /// ip地址
    /// </summary>
    private static string addr;
    /// <summary>
    /// 端口
    /// </summary>
    private static int port;
    /// <summary>
    /// 游戏token
    /// </summary>
    private static string token;

    /// <summary>
    /// Set in Awake, so the last LogicService to wake is the one GetInstance returns.
    /// </summary>
    private static LogicService instance;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 开启游戏中和服务器通信
    /// </summary>
    /// <param name="addr">ip地址</param>
    /// <param name="port">端口</param>
    /// <param name="token">游戏token</param>
    /// <param name="connected"></param>
    public void StartNet(string addr, int port, string token, UnityAction connected)
    {
        // Kept in static fields so that LoginToSer can send the stored token again later.
        LogicService.addr = addr;
        LogicService.port = port;
        LogicService.token = token;

        net = Socket_Tcp.NewInstance(addr, port, transform, () =>
        {
            connected?.Invoke();
            // Notice handlers are registered only after the connection succeeds, and after the
            // caller's callback has run.
            RegistNotify();
        });

        // On a connection error, a new login-server round trip fetches a fresh token, which is
        // sent as ReqLogin on this same net. Whatever the reply holds, the main battle's monsters
        // are then cleared and a reconnect tip is shown.
        net.RegisterErrorMsg(() =>
        {
            LoginService.GetInstance().ConnectToLogin(transform, (newToken) =>
            {
                net.SendDataToServer<ReqLogin>(MsgId.Login, (req) =>
                {
                    req.Token = newToken;
                }, false);

                net.RegistFunc<ResLogin>(MsgId.Login, (res) =>
                {
                    // When Info is null, no role data is restored and EnterGame is not sent.
                    if (res.Info != null)
                    {
                        ServerData.SetRoleData(res.Info);
                        net.SendDataToServer<ReqEnterGame>(MsgId.EnterGame, null, false);
                    }
                    BattleAreaManager.GetBattle(BattleType.MainBattle).ClearAllMon();
                    ExtentOfTips.Fly("重连成功");
                });
            });
        }, true);
    }

    /// <summary>
    /// 注册通用事件
    /// </summary>
    private void RegistNotify()
    {
        //死亡通知
        net.RegistFunc<BeingKilledNotify>(MsgId.BeingKilledNotify, (n) =>
        {
            // The equipment list is replaced wholesale by the one in the notice.
            AccountInfo info = ServerData.GetRoleData();
            info.Equip.Clear();
            info.Equip.AddRange(n.List);

            ServerData.ReadItemChange(n.ItemList);

            // ChangeType is set to Add after ServerData.ReadItemChange has run and before the
            // items are shown in the drop window.
            foreach (Item it in n.ItemList)
            {
                it.ChangeType = ChangeType.Add;
            }
            TipsManager.GetInstance().ItemShowWindows(n.ItemList, "您被击杀" + n.Killer + "，掉落下列装备");

        });

        net.RegistFunc<KilledPersonNotify>(MsgId.KilledPersonNotify, (n) =>
        {
            ServerData.ReadItemChange(n.ItemList);
            TipsManager.GetInstance().ItemShowWindows(n.ItemList, "您击杀"+n.DeadRole+"斩获下列装备");

        });


        net.RegistFunc<NewMailNotify>(MsgId.NewMailNotify, (n) =>
        {
            // New mail is appended to the local mail box, and listeners are then told through
            // NewMail_Received.
            ServerData.mailBox.AddRange(n.MailList);
            EventCenter.EM.Singleton.Invoke(EventCenter.EType.NewMail_Received);
        });

        net.RegistFunc<ZeroTimeInvokeNotify>(MsgId.ZeroTimeInvokeNotify, (n) =>
        {
            EventCenter.EM.Singleton.Invoke(EventCenter.EType.ZeroTime_Out);
        });

        // ServerData is updated whether or not Show is set; Show only decides whether the reward
        // window appears.
        ListenItemChangeNotify((data) =>
        {
            if (data.Show)
            {
                TipsManager.GetInstance().ItemShowWindows(data.List, "恭喜获得");
            }
            ServerData.ReadItemChange(data.List);
        });


        net.RegistFunc<GuildEnterNotify>(MsgId.GuildEnterNotify, (notify) =>
        {
            AccountInfo account = ServerData.GetRoleData();
            // With no role data yet, the guild name in the notice is dropped.
            if (account != null)
            {
                account.GuildName = notify.GuildName;
            }

        });

        net.RegistFunc<AttributeNotify>(MsgId.AttributeNotify, (n) =>
        {
            AccountInfo account = ServerData.GetRoleData();
            // Attributes and skills are replaced from the notice; an ExpTimeLong of 0 leaves the
            // role page's double-exp time untouched.
            account.RoleAttribute = n.Sum;
            account.SkillList.Clear();
            account.SkillList.AddRange(n.RoleSkills);
            if (n.ExpTimeLong != 0)
            {
                UIManager.GetUI<RolePage>(UIManager.UIType.RolePage).SetDoubleTime(n.ExpTimeLong);
            }
            account.MonthCardUser = n.MonthCard;
            account.MonthCardSecLeft = n.MonthCardSecLeft;
        });

        net.RegistFunc<GuildRequestNotify>(MsgId.GuildRequestNotify, (notify) =>
        {
            ExtentOfTips.Fly("新的成员申请");
        });

        net.RegistFunc<EquipListFlashNotify>(MsgId.EquipListFlashNotify, (n) =>
        {
            AccountInfo Account = ServerData.GetRoleData();
            Account.Equip.Clear();
            Account.Equip.AddRange(n.List);
        });

        net.RegistFunc<ChargeNotify>(MsgId.ChargeNotify, (notify) =>
        {
            ServerData.AddItemToPackage(notify.Item);
            TipsManager.GetInstance().ItemShowWindows(notify.Item, "充值到账");
        });

    }

    /// <summary>
    /// 获取单个邮件
    /// </summary>
    /// <param name="res"></param>
    /// <param name="uids"></param>
    public void ReadMail(UnityAction<ResReadMail> res, params string[] uids)
    {
        // Each uid is added to MailUidList with the value false, so passing no uids sends a
        // request with no entries.
        net.SendAndListen<ReqReadMail, ResReadMail>(MsgId.ReadMail, (req) =>
        {
            foreach (string id in uids)
            {
                req.MailUidList.Add(id, false);
            }

        }, res, true);
    }

    /// <summary>
    /// 领取附件
    /// </summary>
    /// <param name="res"></param>
    /// <param name="uids"></param>
    public void TakeMailReward(UnityAction<ResTakeRewardMail> res, params string[] uids)
    {
        // The request is built the same way as in ReadMail, but for taking attachments.
        net.SendAndListen<ReqTakeRewardMail, ResTakeRewardMail>(MsgId.TakeRewardMail, (req) =>
        {
            foreach (string id in uids)
            {
                req.MailUidList.Add(id, false);
            }

        }, res, true);
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="res"></param>
    /// <param name="uids"></param>
    public void DeleteMail(UnityAction<ResDeleteMail> res, params string[] uids)
    {
        // The request is built the same way as in ReadMail, but for deletion.
        net.SendAndListen<ReqDeleteMail, ResDeleteMail>(MsgId.DeleteMail, (req) =>
        {
            foreach (string id in uids)
            {
                req.MailUidList.Add(id, false);
            }
        }, res, true);
    }


    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static LogicService GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// 从仓库取出实例
    /// </summary>
    /// <param name="item"></param>
    public void TakeItemFromStorage(LogicSer.Item item, UnityAction call)
    {
        // The item leaves local storage only once the reply arrives, not when the request is sent.
        net.SendDataToServer<ReqTakeItemFormStorage>(MsgId.TakeItemFormStorage, (req) =>
        {
            req.ItemUid = item.ItemUUID;
        }, false);
        net.RegistFunc<ResTakeItemFormStorage>(MsgId.TakeItemFormStorage, (res) =>
        {
            ServerData.DelFromStorage(item);
            call.Invoke();
        });
    }


    /// <summary>
    /// 存入仓库
    /// </summary>
    /// <param name="item"></param>
    public void InsertStorage(LogicSer.Item item, UnityAction call)
    {
        net.SendDataToServer<ReqInsertItemToStorage>(MsgId.InsertItemToStorage, (req) =>
        {
            req.ItemUid = item.ItemUUID;
        }, false);
        // Count is captured at send time and written back after TakeItemFromPackage, so storage
        // gets the item with the count it had when the request was made.
        long count = item.Count;

        net.RegistFunc<ResInsertItemToStorage>(MsgId.InsertItemToStorage, (res) =>
        {
            ServerData.TakeItemFromPackage(item);
            item.Count = count;
            ServerData.InsertToStorage(item);
            // Any exception from the caller's callback is swallowed, so the package and storage
            // updates above stay in place.
            try
            {
                call.Invoke();
            }
            catch
            {
            }
        });
    }

    /// <summary>
    /// 切换地图
    /// </summary>
    /// <param name="req"></param>
    /// <param name="res"></param>
    public void ChangeMap(UnityAction<ReqChangeMap> req, UnityAction<ResChangeMap> res)
    {
        // The caller fills in the request, and its reply callback is given to RegistFunc under the
        // same id; the following request methods follow this same pattern.
        net.SendDataToServer<ReqChangeMap>(MsgId.ChangeMap, req, false);
        net.RegistFunc<ResChangeMap>(MsgId.ChangeMap, res);
    }

    /// <summary>
    /// 登录游戏
    /// </summary>
    /// <param name="res"></param>
    public void LoginToSer(UnityAction<ResLogin> res)
    {
        net.SendDataToServer<ReqLogin>(MsgId.Login, (req) =>
        {
            // Uses the token saved by StartNet.
            req.Token = token;
        }, false);
        net.RegistFunc<ResLogin>(MsgId.Login, res);
    }


    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="req"></param>
    /// <param name="res"></param>
    public void CreateRole(UnityAction<ReqCreateNewRole> req, UnityAction<ResCreateNewRole> res)
    {
        net.SendDataToServer<ReqCreateNewRole>(MsgId.CreateNewRole, req, false);
        net.RegistFunc<ResCreateNewRole>(MsgId.CreateNewRole, res);
    }

    /// <summary>
    /// 物品变化监听
    /// </summary>
    /// <param name="action"></param>
    public void ListenItemChangeNotify(UnityAction<ItemChangeNotify> action)
    {
        // The message type is inferred from the action, so the handler is registered for
        // ItemChangeNotify.
        net.RegistFunc(MsgId.ItemChangeNotify, action);
    }

    /// <summary>
    /// 购买商店物品
    /// </summary>
    /// <param name="req"></param>
    /// <param name="res"></param>
    public void BuyShopItem(UnityAction<ReqBuyShopItem> req, UnityAction<ResBuyShopItem> res)
    {
        net.SendDataToServer<ReqBuyShopItem>(MsgId.BuyShopItem, req, false);
        net.RegistFunc<ResBuyShopItem>(MsgId.BuyShopItem, res);
    }

    /// <summary>
    /// 装备或者卸载物品
    /// </summary>
    /// <param name="req"></param>
    /// <param name="res"></param>
    public void ReqEquip(UnityAction<ReqEquipItem> req, UnityAction<ResEquipItem> res)
    {
        net.SendDataToServer<ReqEquipItem>(MsgId.EquipItem, req, false);
        net.RegistFunc<ResEquipItem>(MsgId.EquipItem, res);
    }

    /// <summary>
    /// 物品使用
    /// </summary>
    /// <param name="req"></param>
    /// <param name="res"></param>
    public void ReqUseItem(UnityAction<ReqUsedItem> req, UnityAction<ResUsedItem> res)
    {
        net.SendDataToServer<ReqUsedItem>(MsgId.UsedItem, req, false);
        net.RegistFunc<ResUsedItem>(MsgId.UsedItem, res);
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    /// <param name="res"></param>
    public void EnterGame(UnityAction res = null)
    {
        // The reply contents are ignored; only the optional callback runs.
        net.SendAndListen<ReqEnterGame, ResEnterGame>(MsgId.EnterGame, (_) =>
         {
             res?.Invoke();
         });
    }
}
