// Stand-in for the game server's role page: wearing and taking off equipment, using, selling and combining items,
// skills and their positions, and the automatic selling rule.
using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;

namespace GameServer
{
    public static class RolePage
    {
        public static void Register(Host host)
        {
            host.On<ReqEquipItem>(MsgId.EquipItem, (c, req) =>
                req.Type == 2 ? TakeOff(c, GameLogic.Role(c), (EquipIndex)req.ItemUid) : Wear(c, GameLogic.Role(c), req.ItemUid));
            host.On<ReqUsedItem>(MsgId.UsedItem, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var list = req.List.Select(r => (own: Own(role, r.ItemUUID), count: r.Count)).ToList();
                long gold = 0;
                foreach (var (own, count) in list)
                {
                    var cnf = Cnf(own.ItemId);
                    var n = Math.Min(count, own.Count);
                    if (req.UseType == 2) gold += (cnf?.Price ?? 0) * n;
                    else n = Use(c, role, own, cnf, n);
                    var taken = own.Clone();
                    taken.Count = n;
                    Items.Take(c, role, taken);
                }
                if (gold > 0) Items.Give(c, role, false, World.MakeItem(ServerData.gameCoinId, gold));
                return new ResUsedItem();
            });
            host.On<ReqEquipCombine>(MsgId.EquipCombine, (c, req) =>
            {
                var role = GameLogic.Role(c);
                Item target = Own(role, req.ItemUid1), dragged = Own(role, req.ItemUid2);
                if (target.ItemId != dragged.ItemId) throw new Refusal("不同类装备无法合成");
                int reward = ConfigManager.GetInstance().GetCombineCnf(target.ItemId);
                if (reward == 0 || target == dragged) throw new Refusal("该装备无法合成");
                Items.Take(c, role, target.Clone(), dragged.Clone());
                Items.Give(c, role, false, World.MakeItem(reward, 1));
                return new ResEquipCombine();
            });
            host.On<ReqOpenSkillPanel>(MsgId.OpenSkillPanel, (c, req) =>
            {
                var res = new ResOpenSkillPanel();
                res.Info.AddRange(GameLogic.Role(c).Info.SkillList);
                return res;
            });
            host.On<ReqSetSkillOnPos>(MsgId.SetSkillOnPos, (c, req) =>
            {
                var info = GameLogic.Role(c).Info;
                if (req.SkillId == 0)
                {
                    info.OnPosSkill.Remove(req.Index);
                    return new ResSetSkillOnPos();
                }
                Skill(info, req.SkillId);
                foreach (var p in info.OnPosSkill.Where(p => p.Value == req.SkillId).ToList()) info.OnPosSkill.Remove(p.Key);
                info.OnPosSkill[req.Index] = req.SkillId;
                return new ResSetSkillOnPos();
            });
            host.On<ReqLevelUpSkill>(MsgId.LevelUpSkill, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var skill = Skill(role.Info, req.SkillId);
                var cnf = ConfigManager.GetInstance().GetSkillLevelUpCnfByIdAndLv(skill.SkillId, skill.Level - 2) ?? throw new Refusal("技能无法继续升级");
                var need = cnf.LevelUpNeed.Select(v => v.Split('#')).Select(v => (id: int.Parse(v[0]), cnt: long.Parse(v[1]))).ToList();
                if (need.Any(v => Items.Count(role, v.id) < v.cnt)) throw new Refusal("升级所需道具不足");
                foreach (var (id, cnt) in need) Items.Pay(c, role, id, cnt, "升级所需道具不足");
                skill.Level++;
                return new ResLevelUpSkill();
            });
            // ItemSell keeps the automatic selling rule itself; the stand-in's drops hold no equipment for it to sell
            host.On<ReqAutoGameOption>(MsgId.AutoGameOption, (c, req) => { GameLogic.Role(c); return new ResAutoGameOption(); });
        }

        static PlanTable.Item Cnf(int itemId) => ConfigManager.GetInstance().GetConfigById<PlanTable.Item>(itemId);

        static Item Own(RoleState role, long uid) => role.Info.Package.Items.FirstOrDefault(i => i.ItemUUID == uid) ?? throw new Refusal("物品不存在");

        static SkillInfo Skill(AccountInfo info, int skillId) => info.SkillList.FirstOrDefault(s => s.SkillId == skillId) ?? throw new Refusal("尚未学会该技能");

        /// <summary>The item's effect (the caller takes what it returns): a scroll extends the double time (Shape 1) or the month
        /// card (Shape 2) as the client does, other scrolls (the battle's Shape 6) are spent; a book teaches the skill of its name.</summary>
        static long Use(Conn c, RoleState role, Item own, PlanTable.Item cnf, long n)
        {
            var info = role.Info;
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (own.ItemType == EquipType.ItemTypeScroll && cnf != null)
            {
                if (cnf.Shape == 1) info.LeftDoubleTime = Math.Max(info.LeftDoubleTime, now) + cnf.DurMax * n;
                if (cnf.Shape != 2) return n;
                info.LeftDoubleTime = Math.Max(info.LeftDoubleTime, now);
                info.MonthCardUser = true;
                info.MonthCardSecLeft = Math.Max(info.MonthCardSecLeft, now) + cnf.DurMax * n;
                return n;
            }
            var magic = own.ItemType != EquipType.ItemTypeBook || cnf == null ? null
                : ConfigManager.GetInstance().GetConfigList<Magic>().FirstOrDefault(m => m.MagName == cnf.Name);
            if (magic == null) throw new Refusal("该物品无法使用");
            if (cnf.NeedLevel > info.Level) throw new Refusal("等级不足");
            if (info.SkillList.Any(s => s.SkillId == magic.Id)) throw new Refusal("已学会该技能");
            info.SkillList.Add(new SkillInfo { SkillId = magic.Id });
            Items.NotifyAttributes(c, role);
            return 1;
        }

        static IMessage Wear(Conn c, RoleState role, long uid)
        {
            var info = role.Info;
            var item = Own(role, uid);
            var cnf = Cnf(item.ItemId);
            var slots = Slots(item.ItemType);
            if (cnf == null || slots.Length == 0) throw new Refusal("该物品无法装备");
            if (cnf.NeedLevel > info.Level) throw new Refusal("等级不足，无法装备");
            // A second hand or ring goes to the free one of the two slots, else it replaces the first.
            var index = slots.FirstOrDefault(s => !info.Equip.Any(e => e.Index == s && e.Item != null), slots[0]);
            var worn = info.Equip.FirstOrDefault(e => e.Index == index);
            Items.Take(c, role, item.Clone());
            if (worn?.Item != null)
            {
                AddAttributes(info, worn.Item, -1);
                Items.Give(c, role, false, worn.Item.Clone());
            }
            if (worn == null) info.Equip.Add(worn = new Equip { Index = index });
            worn.Item = item;
            AddAttributes(info, item, 1);
            Items.NotifyAttributes(c, role);
            return new ResEquipItem { CurWearing = worn };
        }

        static IMessage TakeOff(Conn c, RoleState role, EquipIndex index)
        {
            var info = role.Info;
            var worn = info.Equip.FirstOrDefault(e => e.Index == index && e.Item != null) ?? throw new Refusal("该部位没有装备");
            info.Equip.Remove(worn);
            AddAttributes(info, worn.Item, -1);
            Items.Give(c, role, false, worn.Item.Clone());
            Items.NotifyAttributes(c, role);
            return new ResEquipItem { CurWearing = new Equip { Index = index } };
        }

        static EquipIndex[] Slots(EquipType type) => type switch
        {
            EquipType.ItemTypeClothMan or EquipType.ItemTypeClothWoman => new[] { EquipIndex.Cloth },
            EquipType.ItemTypeWeapon => new[] { EquipIndex.Weapon },
            EquipType.ItemTypeHet => new[] { EquipIndex.Het },
            EquipType.ItemTypeHand => new[] { EquipIndex.HandOne, EquipIndex.HandTwo },
            EquipType.ItemTypeRing => new[] { EquipIndex.RingOne, EquipIndex.RingTwo },
            EquipType.ItemTypeNecklace => new[] { EquipIndex.NeckLace },
            EquipType.ItemTypeMedal => new[] { EquipIndex.Medal },
            EquipType.ItemTypeBelt => new[] { EquipIndex.Belt },
            EquipType.ItemTypeShoes => new[] { EquipIndex.Shoes },
            EquipType.ItemTypeJewel => new[] { EquipIndex.Jewel },
            EquipType.ItemTypeShield => new[] { EquipIndex.Shield },
            EquipType.ItemTypeMask => new[] { EquipIndex.Mask },
            EquipType.ItemTypeDrum => new[] { EquipIndex.Drum },
            _ => new EquipIndex[0],
        };

        /// <summary>Adds (sign 1) or removes (sign -1) an equipment's attributes, from its config as the item card reads them and its AttributeSuper.</summary>
        static void AddAttributes(AccountInfo info, Item item, int sign)
        {
            var cnf = Cnf(item.ItemId);
            var a = new LogicSer.Attribute();
            if (cnf != null) a.ReadItemCnf(cnf);
            info.RoleAttribute ??= new LogicSer.Attribute();
            foreach (var f in LogicSer.Attribute.Descriptor.Fields.InFieldNumberOrder().Where(f => f.FieldType == FieldType.Int32))
            {
                int extra = (int)f.Accessor.GetValue(a) + (item.AttributeSuper == null ? 0 : (int)f.Accessor.GetValue(item.AttributeSuper));
                f.Accessor.SetValue(info.RoleAttribute, (int)f.Accessor.GetValue(info.RoleAttribute) + sign * extra);
            }
        }
    }
}
