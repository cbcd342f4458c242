// Stand-in for the game server: the option page's requests (rank board, CD keys, ad rewards) and the GM commands.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonProtocol;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;
using MsgId = LogicSer.MsgId;

namespace GameServer
{
    public static class Options
    {
        public static void Register(Host host, Settings settings)
        {
            host.On<ReqRanKList>(MsgId.RanKlist, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var res = new ResRanKList();
                // RankType 0 level (×100, the client divides), 1 fighting power, 2 gold.
                res.RankList.AddRange(World.Roles.Where(r => r.Server == role.Server)
                    .Select(r => new RankBean { Name = r.Info.Name, Val = req.RankType == 0 ? r.Info.Level * 100L : req.RankType == 1 ? Power(r.Info.RoleAttribute) : Items.Count(r, ServerData.gameCoinId) })
                    .OrderByDescending(b => b.Val));
                return res;
            });
            host.On<ReqCdKeyReward>(MsgId.CdKeyReward, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var key = settings.CdKeys.Split(';').Select(k => k.Split('=')).FirstOrDefault(k => k.Length == 2 && k[0] == req.Key);
                if (key == null) throw new Refusal("激活码不存在");
                var items = Items.Parse(key[1]);
                if (!role.UsedCdKeys.Add(req.Key)) throw new Refusal("激活码已使用");
                // The client books the reply's list itself, so no ItemChangeNotify goes with it.
                var res = new ResCdKeyReward();
                res.List.AddRange(Items.Give(null, role, false, items));
                return res;
            });
            host.On<ReqWatchAd>(MsgId.WatchAd, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (role.Info.LeftGoldAdTimes <= 0) throw new Refusal("次数不足");
                role.Info.LeftGoldAdTimes--;
                // "一天可以看五次广告,每次获得50元宝"
                Items.Give(c, role, true, World.MakeItem(ServerData.gameGoldId, 50));
                return new ResWatchAd();
            });
            host.On<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, (c, req) =>
            {
                var gm = GameLogic.Role(c);
                var value = req.Value.FirstOrDefault() ?? new CommonProtocol.Object();
                RoleState Named(string name) => World.Roles.Find(r => r.Server == gm.Server && r.Info.Name == name) ?? throw new Refusal("玩家不存在");
                switch (req.GmCommand)
                {
                    case 1: // mail: "account" or "account-title-text-itemId#count"
                        var part = value.Value.Split('-');
                        var to = World.FindRole(part[0], gm.Server) ?? throw new Refusal("玩家不存在");
                        var mail = new Mail { MailId = World.NewUid().ToString(), Title = part.Length > 1 ? part[1] : "系统邮件", Msg = part.Length > 2 ? part[2] : "",
                            EndTime = DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds() };
                        if (part.Length > 3) mail.ItemList.AddRange(Items.Parse(part[3]).Select(i => new MailAttachment { ItemId = i.ItemId, Count = (int)i.Count }));
                        Mails.Send(c, to, mail);
                        break;
                    case 2: // item: {item name, count} to the GM's own role
                        var cnf = ConfigManager.GetInstance().GetConfigList<PlanTable.Item>().FirstOrDefault(i => i.Name == value.Value) ?? throw new Refusal("物品不存在");
                        Items.Give(c, gm, true, World.MakeItem(cnf.Id, value.Count));
                        break;
                    case 3: // give: "role name#itemId#count"
                        var at = value.Value.IndexOf('#');
                        if (at < 0) throw new Refusal("格式错误");
                        var target = Named(value.Value.Substring(0, at));
                        Items.Give(ConnOf(host, target), target, true, Items.Parse(value.Value.Substring(at + 1)));
                        break;
                    case 5: // ban-login: {role name, seconds}
                        Named(value.Value).BanLoginUntil = DateTime.UtcNow.AddSeconds(value.Count);
                        break;
                    case 6: // reset: the role's daily counters, as at zero o'clock
                        var reset = Named(value.Value);
                        reset.Info.LeftGoldAdTimes = 5;
                        ConnOf(host, reset)?.Send(MsgId.ZeroTimeInvokeNotify, new ZeroTimeInvokeNotify());
                        break;
                    default:
                        throw new Refusal("未知指令");
                }
                c.Send(MsgIdCommonProtocol.MsgIdResGmcontrol, new ResGMControl());
                return null;
            });
        }

        static long Power(LogicSer.Attribute a) => a.HpMax + a.MpMax + a.AtkMin + a.AtkMax + a.DefMin + a.DefMax;

        static Conn ConnOf(Host host, RoleState role)
        {
            lock (host.Conns) return host.Conns.FirstOrDefault(c => c.Session == role);
        }
    }
}
