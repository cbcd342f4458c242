// Stand-in for the game server's guilds (list, create, requests, ranks, reward, leave) and the red envelopes sent to the whole server.
using System;
using System.Collections.Generic;
using System.Linq;
using LogicSer;

namespace GameServer
{
    public static class Guilds
    {
        const int MaxPerson = 50;

        class GuildState
        {
            public string Name;
            public readonly Dictionary<RoleState, GuildPersonType> Members = new Dictionary<RoleState, GuildPersonType>();
            public readonly List<RoleState> Requests = new List<RoleState>();
            public RoleState Owner => Members.First(m => m.Value == GuildPersonType.GuilderPlus).Key;
        }

        static readonly List<GuildState> guilds = new List<GuildState>();
        /// <summary>The red envelopes sent, by uid, with the roles that took one of them.</summary>
        static readonly Dictionary<string, (HongBaoNotify card, HashSet<RoleState> takers)> envelopes = new Dictionary<string, (HongBaoNotify, HashSet<RoleState>)>();
        static Host game;

        public static void Register(Host host)
        {
            game = host;
            host.On<ReqGuildList>(MsgId.GuildList, (c, req) =>
            {
                GameLogic.Role(c);
                var res = new ResGuildList();
                foreach (var g in guilds) res.List.Add(new GuildBaseInfo { GuildName = g.Name, Owner = g.Owner.Info.Name, NumOfPerson = g.Members.Count });
                return res;
            });
            host.On<ReqGuildCreateGuild>(MsgId.GuildCreateGuild, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (string.IsNullOrWhiteSpace(req.GuildName)) throw new Refusal("行会名字不规范");
                if (Of(role) != null) throw new Refusal("已加入行会");
                if (guilds.Exists(g => g.Name == req.GuildName)) throw new Refusal("行会名字已被使用");
                var guild = new GuildState { Name = req.GuildName };
                guilds.Add(guild);
                Join(guild, role, GuildPersonType.GuilderPlus);
                return new ResGuildCreateGuild();
            });
            host.On<ReqGuildRequest>(MsgId.GuildRequest, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var guild = guilds.Find(g => g.Name == req.GuildName) ?? throw new Refusal("行会不存在");
                if (Of(role) != null) throw new Refusal("已加入行会");
                if (!guild.Requests.Contains(role)) guild.Requests.Add(role);
                foreach (var m in guild.Members.Where(m => m.Value == GuildPersonType.GuilderPlus)) Send(m.Key, MsgId.GuildRequestNotify, new GuildRequestNotify());
                return new ResGuildRequest();
            });
            host.On<ReqGuildRequestOption>(MsgId.GuildRequestOption, (c, req) =>
            {
                var guild = Managed(GameLogic.Role(c), out _);
                foreach (var uid in req.UserId)
                {
                    var who = guild.Requests.Find(r => r.Info.UUID == uid);
                    if (who == null) continue;
                    guild.Requests.Remove(who);
                    if (req.Reject || Of(who) != null) continue;
                    if (guild.Members.Count >= MaxPerson) throw new Refusal("行会人数已满");
                    Join(guild, who, GuildPersonType.Member);
                }
                return new ResGuildRequestOption();
            });
            host.On<ReqGuildPage>(MsgId.GuildPage, (c, req) =>
            {
                var guild = Of(GameLogic.Role(c)) ?? throw new Refusal("未加入行会");
                var res = new ResGuildPage { GuildName = guild.Name, Owner = guild.Owner.Info.Name };
                foreach (var m in guild.Members) res.PersonList.Add(Person(m.Key, m.Value));
                foreach (var r in guild.Requests) res.RequestList.Add(Person(r, GuildPersonType.Member));
                return res;
            });
            host.On<ReqGuildDelPerson>(MsgId.GuildDelPerson, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var guild = Managed(role, out var rank);
                var who = Target(guild, role, req.PersonUid);
                if (guild.Members[who] >= rank) throw new Refusal("没有管理权限");
                Leave(guild, who);
                return new ResGuildDelPerson();
            });
            host.On<ReqGuildSetOfficer>(MsgId.GuildSetOfficer, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var guild = Managed(role, out var rank);
                var who = Target(guild, role, req.PersonUid);
                if (guild.Members[who] >= rank || (req.Tp != GuildPersonType.Officer && rank != GuildPersonType.GuilderPlus)) throw new Refusal("没有管理权限");
                guild.Members[who] = req.Tp;
                if (req.Tp == GuildPersonType.GuilderPlus) guild.Members[role] = GuildPersonType.Member;
                return new ResGuildSetOfficer();
            });
            host.On<ReqGuildReward>(MsgId.GuildReward, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var guild = Of(role) ?? throw new Refusal("未加入行会");
                if (role.GuildRewardDay == DateTime.Today) throw new Refusal("今日已领取");
                role.GuildRewardDay = DateTime.Today;
                Items.Give(c, role, true, World.MakeItem(ServerData.gameCoinId, 100 * guild.Members.Count));
                return new ResGuildReward();
            });
            host.On<ReqGuildLeaveGuild>(MsgId.GuildLeaveGuild, (c, req) =>
            {
                var role = GameLogic.Role(c);
                Leave(Of(role) ?? throw new Refusal("未加入行会"), role);
                return new ResGuildLeaveGuild();
            });
            host.On<ReqSendRedProfit>(MsgId.SendRedProfit, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (string.IsNullOrEmpty(req.Msg)) throw new Refusal("请输入祝福语");
                Items.Pay(c, role, ServerData.gameGoldId, req.Cnt, "元宝不足");
                var card = new HongBaoNotify { Uid = World.NewUid().ToString(), SendRoleName = role.Info.Name, Count = req.Cnt, Msg = req.Msg };
                // "{name}的{count}个红包": the diamonds paid are shared out as that many envelopes of one diamond.
                envelopes[card.Uid] = (card, new HashSet<RoleState>());
                game.Broadcast(MsgId.HongBaoNotify, card, o => o.Session is RoleState r && r.Server == role.Server);
                return new ResSendRedProfit();
            });
            host.On<ReqTakeRedProfit>(MsgId.TakeRedProfit, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (!envelopes.TryGetValue(req.Uid, out var e)) throw new Refusal("红包不存在");
                if (e.takers.Contains(role)) throw new Refusal("已经抢过这个红包了");
                if (e.takers.Count >= e.card.Count) throw new Refusal("红包已被抢完");
                e.takers.Add(role);
                Items.Give(c, role, true, World.MakeItem(ServerData.gameGoldId, 1));
                return new ResTakeRedProfit();
            });
        }

        static GuildState Of(RoleState role) => guilds.Find(g => g.Members.ContainsKey(role));

        /// <summary>The guild its leader or vice leader manages; anyone else is refused.</summary>
        static GuildState Managed(RoleState role, out GuildPersonType rank)
        {
            var guild = Of(role) ?? throw new Refusal("未加入行会");
            rank = guild.Members[role];
            if (rank < GuildPersonType.GuilderFu) throw new Refusal("没有管理权限");
            return guild;
        }

        static RoleState Target(GuildState guild, RoleState role, long uid)
        {
            if (role.Info.UUID == uid) throw new Refusal("不允许操作自己");
            return guild.Members.Keys.FirstOrDefault(m => m.Info.UUID == uid) ?? throw new Refusal("该玩家不在行会中");
        }

        static void Join(GuildState guild, RoleState role, GuildPersonType rank)
        {
            guild.Members[role] = rank;
            foreach (var g in guilds) g.Requests.Remove(role);
            role.Info.GuildName = guild.Name;
            Send(role, MsgId.GuildEnterNotify, new GuildEnterNotify { GuildName = guild.Name });
        }

        /// <summary>A leader who leaves hands the guild to the highest rank left; the last one out closes it.</summary>
        static void Leave(GuildState guild, RoleState role)
        {
            bool owner = guild.Members[role] == GuildPersonType.GuilderPlus;
            guild.Members.Remove(role);
            role.Info.GuildName = "";
            Send(role, MsgId.GuildEnterNotify, new GuildEnterNotify());
            if (guild.Members.Count == 0) guilds.Remove(guild);
            else if (owner) guild.Members[guild.Members.OrderByDescending(m => m.Value).First().Key] = GuildPersonType.GuilderPlus;
        }

        static GuildPerson Person(RoleState role, GuildPersonType rank)
        {
            bool online;
            lock (game.Conns) online = game.Conns.Exists(o => o.Session == role);
            return new GuildPerson
            {
                RoleId = role.Info.UUID, Name = role.Info.Name, TypeOfPerson = rank, Online = online,
                LastOnlineTime = online || role.LeftAt == null ? 0 : (long)(DateTime.UtcNow - role.LeftAt.Value).TotalSeconds,
            };
        }

        static void Send(RoleState role, MsgId id, Google.Protobuf.IMessage msg) => game.Broadcast(id, msg, o => o.Session == role);
    }
}
