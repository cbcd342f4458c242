// Stand-in for the game server's map and towns: the idle map, the town shops (GroceryStore), the storage and the blacksmith (EquipSlotStrength).
using System.Linq;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;

namespace GameServer
{
    public static class Town
    {
        public static void Register(Host host)
        {
            host.On<ReqChangeMap>(MsgId.ChangeMap, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (role.Info.UnlockMap + 1 < req.MapId) throw new Refusal("需要击败上一关BOSS");
                role.Info.MapId = req.MapId;
                return new ResChangeMap();
            });
            host.On<ReqShopData>(MsgId.ShopData, (c, req) =>
            {
                GameLogic.Role(c);
                var res = new ResShopData();
                foreach (var cnf in ConfigManager.GetInstance().GetConfigList<GroceryStore>().Where(s => s.TownId == req.TownId))
                    res.List.Add(new ShopData { Id = cnf.Id, ShopInfo = cnf.ShopInfo });
                return res;
            });
            host.On<ReqBuyShopItem>(MsgId.BuyShopItem, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var cnf = ConfigManager.GetInstance().GetConfigById<GroceryStore>(req.CnfId) ?? throw new Refusal("商品不存在");
                if (req.Count <= 0) throw new Refusal("购买数量错误");
                var info = cnf.ShopInfo.Split('#').Select(int.Parse).ToArray();
                Items.Pay(c, role, info[2], (long)info[3] * req.Count, Items.Name(info[2]) + "不足");
                Items.Give(c, role, true, World.MakeItem(info[0], (long)info[1] * req.Count));
                return new ResBuyShopItem();
            });
            host.On<ReqInsertItemToStorage>(MsgId.InsertItemToStorage, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var item = role.Info.Package.Items.FirstOrDefault(i => i.ItemUUID == req.ItemUid)?.Clone() ?? throw new Refusal("物品不存在");
                Items.Take(c, role, item.Clone());
                // stacked as the client's ServerData.InsertToStorage does: above ItemTypeDrug by ItemId
                var same = item.ItemType > EquipType.ItemTypeDrug ? role.Storage.FirstOrDefault(i => i.ItemId == item.ItemId) : null;
                if (same != null) same.Count += item.Count;
                else role.Storage.Add(item);
                return new ResInsertItemToStorage();
            });
            host.On<ReqTakeItemFormStorage>(MsgId.TakeItemFormStorage, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var item = role.Storage.FirstOrDefault(i => i.ItemUUID == req.ItemUid) ?? throw new Refusal("物品不存在");
                role.Storage.Remove(item);
                Items.Give(c, role, false, item.Clone());
                return new ResTakeItemFormStorage();
            });
            host.On<ReqStrengthEquipSlot>(MsgId.StrengthEquipSlot, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var slot = role.Info.SlotList.FirstOrDefault(s => s.Index == req.Index);
                if (slot == null) role.Info.SlotList.Add(slot = new LogicSer.EquipSlotStrength { Index = req.Index });
                var cnf = ConfigManager.GetInstance().GetConfigById<PlanTable.EquipSlotStrength>(slot.StrengthLevel + 1) ?? throw new Refusal("已强化到最高等级");
                var (goods, need) = cnf.Item.SplitAttribute();
                if (Items.Count(role, goods) < need) throw new Refusal(Items.Name(goods) + "不足");
                if (Items.Count(role, ServerData.gameCoinId) < cnf.NeedGold) throw new Refusal("金币不足");
                Items.Take(c, role, World.MakeItem(ServerData.gameCoinId, cnf.NeedGold), World.MakeItem(goods, need));
                // RewardAttribute is the slot's whole bonus at a level: the role gains what the new level adds
                var old = ConfigManager.GetInstance().GetConfigById<PlanTable.EquipSlotStrength>(slot.StrengthLevel);
                foreach (var (id, val) in cnf.RewardAttribute.Select(Extend.SplitAttribute)) role.Info.RoleAttribute.Add(id, val);
                foreach (var (id, val) in old?.RewardAttribute.Select(Extend.SplitAttribute) ?? Enumerable.Empty<(int, int)>()) role.Info.RoleAttribute.Add(id, -val);
                slot.StrengthLevel++;
                Items.NotifyAttributes(c, role);
                return new ResStrengthEquipSlot { CurLevel = slot.StrengthLevel, Index = slot.Index };
            });
        }
    }
}
