// Stand-in for the game server's activities of the GamePlay page: equipment collection, lottery, dismantling, instances.
using System;
using System.Linq;
using LogicSer;
using PlanTable;

namespace GameServer
{
    public static class Activities
    {
        static readonly Random random = new Random();

        public static void Register(Host host)
        {
            host.OnClosed += c => { if (c.Session is RoleState r) r.InstanceMap = 0; };
            host.On<ReqPutEquipOn>(MsgId.PutEquipOn, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var cnf = ConfigManager.GetInstance().GetConfigById<EquipShow>(req.CnfId) ?? throw new Refusal("没有这个收集");
                if (cnf.LevelNeed > role.Info.Level) throw new Refusal("等级不足，无法加入收集");
                var item = role.Info.Package.Items.FirstOrDefault(i => i.ItemUUID == req.ItemUid) ?? throw new Refusal("请先选择物品");
                var key = item.ItemId.ToString();
                if (!cnf.EquipNeeds.Contains(key)) throw new Refusal("该装备不属于这个收集");
                if (!role.Collections.TryGetValue(cnf.Id, out var set)) role.Collections[cnf.Id] = set = new LogicSer.EquipCollection { CnfId = cnf.Id };
                if (set.ItemNameList.ContainsKey(key)) throw new Refusal("该装备已经收集");
                Items.Take(c, role, item);
                set.ItemNameList[key] = true;
                if (set.ItemNameList.Count == cnf.EquipNeeds.Count)
                {
                    foreach (var (type, val) in cnf.Reward0.Select(v => v.SplitAttribute())) role.Info.RoleAttribute.Add(type, val);
                    Items.NotifyAttributes(c, role);
                    Items.Give(c, role, true, Items.ByName(cnf.Reward));
                }
                return new ResPutEquipOn { NewCnf = set };
            });
            host.On<ReqLotteryPick>(MsgId.LotteryPick, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var glb = ConfigManager.GetInstance().GetConfigById<Global>(1);
                bool diamond = req.PickType >= PickType.DiamondSinglePick, ten = req.PickType == PickType.GoldTenPick || req.PickType == PickType.DiamondTenPick;
                int payId = req.UseItem ? int.Parse(glb.LotterNeed.Split('#')[diamond ? 1 : 0]) : diamond ? ServerData.gameGoldId : ServerData.gameCoinId;
                long price = req.UseItem ? (ten ? 10 : 1) : long.Parse(glb.LotterGoodNeed.Split('#')[(diamond ? 2 : 0) + (ten ? 1 : 0)]);
                Items.Pay(c, role, payId, price, Items.Name(payId) + "不足");
                var pool = ConfigManager.GetInstance().GetConfigList<Lottery>().FindAll(l => l.Diamond == diamond);
                Items.Give(c, role, true, Enumerable.Range(0, ten ? 10 : 1).Select(_ =>
                {
                    var won = pool[random.Next(pool.Count)];
                    var (id, count) = won.Item.SplitAttribute();
                    var item = World.MakeItem(id, count);
                    item.Star = won.Star;
                    return item;
                }).ToArray());
                return new ResLotteryPick();
            });
            host.On<ReqTakePartEquipRefine>(MsgId.TakePartEquipRefine, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (req.ItemUid.Count == 0) throw new Refusal("当前没有选择任何分解物品");
                var items = req.ItemUid.Distinct().Select(uid => role.Info.Package.Items.FirstOrDefault(i => i.ItemUUID == uid && i.ItemType < EquipType.ItemTypeRecoverRock && i.Star >= 4)
                                                           ?? throw new Refusal("该物品不能分解")).ToArray();
                // The reply's list carries the change (the client reads it), so no ItemChangeNotify is pushed.
                Items.Take(null, role, items);
                var give = ConfigManager.GetInstance().GetConfigById<Global>(1).TakePartGive.SplitAttribute();
                var got = World.MakeItem(give.Item1, give.Item2 * items.Length);
                Items.Give(null, role, false, got);
                var res = new ResTakePartEquipRefine { Succeed = true };
                res.List.AddRange(items);
                res.List.Add(got);
                return res;
            });
            host.On<ReqGameInstanceEnterMap>(MsgId.GameInstanceEnterMap, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var cnf = ConfigManager.GetInstance().GetConfigById<Instance>(req.CnfMapId) ?? throw new Refusal("没有这个副本");
                if (World.NowMills() - role.InstanceLeftAt < 5000) throw new Refusal("操作过于频繁，稍后5秒");
                if (role.Info.Level < cnf.EnterMinLv) throw new Refusal($"进入需求等级 {cnf.EnterMinLv}");
                var needs = (cnf.EnterNeed ?? Enumerable.Empty<string>()).Select(v => v.SplitAttribute()).ToArray();
                foreach (var (id, count) in needs) if (Items.Count(role, id) < count) throw new Refusal(Items.Name(id) + "不足");
                foreach (var (id, count) in needs) Items.Pay(c, role, id, count, Items.Name(id) + "不足");
                role.InstanceMap = cnf.Id;
                role.InstanceMId = req.MId;
                return new ResGameInstanceEnterMap();
            });
            host.On<ReqGameInstanceLeave>(MsgId.GameInstanceLeave, (c, req) =>
            {
                var role = GameLogic.Role(c);
                role.InstanceMap = 0;
                role.InstanceLeftAt = World.NowMills();
                return new ResGameInstanceLeave();
            });
        }
    }
}
