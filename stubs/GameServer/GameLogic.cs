// Stand-in for the game's game ("logic") server: roles, the way into the game and the start-up data.
using System;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;

namespace GameServer
{
    public static class GameLogic
    {
        public static void Register(Host host)
        {
            host.OnClosed += c => { if (c.Session is RoleState r) r.LeftAt = DateTime.UtcNow; };
            host.On<ReqLogin>(MsgId.Login, (c, req) =>
            {
                if (!World.Tokens.TryGetValue(req.Token, out var t)) throw new Refusal("登录已失效，请重新登录");
                c.Session = t;
                var role = World.FindRole(t.account, t.server);
                if (role == null) return new ResLogin { IsNewHuman = true };
                if (role.BanLoginUntil > DateTime.UtcNow) throw new Refusal("账号已被封禁");
                c.Session = role;
                return new ResLogin { Info = role.Info };
            });
            host.On<ReqCreateNewRole>(MsgId.CreateNewRole, (c, req) =>
            {
                if (!(c.Session is ValueTuple<string, string> t)) throw new Refusal("请先登录");
                if (string.IsNullOrWhiteSpace(req.Name)) throw new Refusal("名字不能为空");
                if (World.Roles.Exists(r => r.Info.Name == req.Name)) throw new Refusal("名字已被使用");
                var role = new RoleState { Account = t.Item1, Server = t.Item2, Info = NewRole(req.Name, t.Item1) };
                World.Roles.Add(role);
                Mails.Send(c, role, Mails.Welcome());
                c.Session = role;
                return new ResCreateNewRole();
            });
            host.On<ReqEnterGame>(MsgId.EnterGame, (c, req) => { Battle.Enter(c, Role(c)); return new ResEnterGame(); });
            host.On<ReqGetStorageData>(MsgId.GetStorageData, (c, req) =>
            {
                var res = new ResGetStorageData();
                res.List.AddRange(Role(c).Storage);
                return res;
            });
            host.On<ReqEquipCollectionInfo>(MsgId.EquipCollectionInfo, (c, req) =>
            {
                var res = new ResEquipCollectionInfo();
                res.CollectionInfo.Add(Role(c).Collections);
                return res;
            });
            host.On<ReqMailList>(MsgId.MailList, (c, req) =>
            {
                var res = new ResMailList();
                res.MailList.AddRange(Role(c).Mails);
                return res;
            });
            host.On<ReqOfflineReward>(MsgId.OfflineReward, (c, req) =>
            {
                var role = Role(c);
                var res = new ResOfflineReward();
                if (role.LeftAt != null)
                {
                    res.Long = (int)(DateTime.UtcNow - role.LeftAt.Value).TotalSeconds;
                    role.LeftAt = null;
                    int minutes = res.Long / 60;
                    if (minutes > 0)
                    {
                        res.List.Add(World.MakeItem(ServerData.gameCoinId, minutes * role.Info.Level * 10));
                        res.List.Add(World.MakeItem(ServerData.gameExpId, minutes * role.Info.Level * 20));
                    }
                }
                return res;
            });
            host.On<ReqGameInstanceData>(MsgId.GameInstanceData, (c, req) =>
            {
                var role = Role(c);
                var res = new ResGameInstanceData();
                foreach (var cnf in ConfigManager.GetInstance().GetConfigList<Instance>())
                {
                    var world = new GameInstanceBigWorld();
                    world.InstanceList.Add(0, 0);
                    foreach (var r in World.Roles.FindAll(r => r.Server == role.Server && r.InstanceMap == cnf.Id))
                        world.InstanceList[r.InstanceMId] = world.InstanceList.TryGetValue(r.InstanceMId, out var n) ? n + 1 : 1;
                    res.InstanceList.Add(cnf.Id, world);
                }
                return res;
            });
        }

        /// <summary>The role of a connection that has logged in; anything else is refused.</summary>
        public static RoleState Role(Conn c) => c.Session as RoleState ?? throw new Refusal("请先登录");

        /// <summary>A new role; its SdkName is the account it logs in with (the client keeps the GM page for "sdkuser01").</summary>
        static AccountInfo NewRole(string name, string account)
        {
            var info = new AccountInfo
            {
                UUID = World.NewUid(), Name = name, SdkName = account, Level = 1, MapId = 1, Package = new Package(), LeftGoldAdTimes = 5, RankBtn = true,
                ServerTime = World.NowMills(),
                RoleAttribute = new LogicSer.Attribute { HpMax = 100, MpMax = 50, AtkMin = 5, AtkMax = 10, DefMin = 1, DefMax = 3 },
            };
            info.Package.Items.Add(World.MakeItem(ServerData.gameCoinId, 1000));
            info.Package.Items.Add(World.MakeItem(ServerData.gameGoldId, 100));
            return info;
        }
    }
}
