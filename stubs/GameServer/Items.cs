// Stand-in for the game server: a role's package, changed by the rules the client's ServerData applies to ItemChangeNotify.
using System;
using System.Collections.Generic;
using System.Linq;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;

namespace GameServer
{
    public static class Items
    {
        public static long Count(RoleState role, int itemId) => role.Info.Package.Items.Where(i => i.ItemId == itemId).Sum(i => i.Count);

        /// <summary>Adds the items to the role's package (equipment given n at once as n pieces, each its own UUID; experience raises the level over LvCnf), pushes the notice that tells the client and returns the items as given.</summary>
        public static Item[] Give(Conn c, RoleState role, bool show, params Item[] items)
        {
            items = items.SelectMany(i => i.ItemType < EquipType.ItemTypeDrug && i.Count > 1
                ? Enumerable.Range(0, (int)i.Count).Select(_ => { var p = i.Clone(); p.ItemUUID = World.NewUid(); p.Count = 1; return p; }) : new[] { i }).ToArray();
            var info = role.Info;
            foreach (var itm in items)
            {
                itm.ChangeType = ChangeType.Add;
                if (itm.ItemId == ServerData.gameExpId)
                {
                    info.CurExp += itm.Count;
                    LvCnf lv;
                    while ((lv = ConfigManager.GetInstance().GetConfigById<LvCnf>(info.Level)) != null && info.CurExp >= lv.upNeed
                           && ConfigManager.GetInstance().GetConfigById<LvCnf>(info.Level + 1) != null)
                    {
                        info.CurExp -= lv.upNeed;
                        info.Level++;
                    }
                    continue;
                }
                var same = itm.ItemType > EquipType.ItemTypeDrug ? info.Package.Items.FirstOrDefault(i => i.ItemId == itm.ItemId) : null;
                if (same != null) same.Count += itm.Count;
                else info.Package.Items.Add(itm.Clone());
            }
            var notify = new ItemChangeNotify { Show = show };
            notify.List.AddRange(items);
            c?.Send(MsgId.ItemChangeNotify, notify);
            return items;
        }

        /// <summary>Takes the items from the role's package (stackables by id and count, the rest by UUID, whole) and pushes one notice of them all.</summary>
        public static void Take(Conn c, RoleState role, params Item[] items)
        {
            var notify = new ItemChangeNotify();
            foreach (var itm in items)
            {
                itm.ChangeType = ChangeType.Del;
                bool stacks = itm.ItemType > EquipType.ItemTypeDrug;
                var old = role.Info.Package.Items.FirstOrDefault(i => stacks ? i.ItemId == itm.ItemId : i.ItemUUID == itm.ItemUUID);
                if (old != null && (!stacks || (old.Count -= itm.Count) <= 0)) role.Info.Package.Items.Remove(old);
                notify.List.Add(itm);
            }
            c?.Send(MsgId.ItemChangeNotify, notify);
        }

        /// <summary>Pushes the role's attributes, skills, month card and double time left as they stand in its AccountInfo (the jobs that change them change RoleAttribute first).</summary>
        public static void NotifyAttributes(Conn c, RoleState role)
        {
            var notify = new AttributeNotify { Sum = role.Info.RoleAttribute, MonthCard = role.Info.MonthCardUser, MonthCardSecLeft = role.Info.MonthCardSecLeft,
                ExpTimeLong = (int)Math.Max(0, role.Info.LeftDoubleTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) };
            notify.RoleSkills.AddRange(role.Info.SkillList);
            c?.Send(MsgId.AttributeNotify, notify);
        }

        /// <summary>Items written "itemId#count", several joined by ','; a malformed line or an unknown item is refused.</summary>
        public static Item[] Parse(string line)
        {
            var items = new List<Item>();
            foreach (var p in line.Split(',').Select(s => s.Split('#')))
            {
                if (p.Length != 2 || !int.TryParse(p[0], out var id) || !int.TryParse(p[1], out var n) || ConfigManager.GetInstance().GetConfigById<PlanTable.Item>(id) == null || n <= 0)
                    throw new Refusal("格式错误");
                items.Add(World.MakeItem(id, n));
            }
            return items.ToArray();
        }

        /// <summary>Items written "item name#count", as the tables' reward lists name them.</summary>
        public static Item[] ByName(IEnumerable<string> lines) => lines.Select(v => v.Split('#'))
            .Select(v => World.MakeItem(ConfigManager.GetInstance().GetItemCnfByName(v[0]).Id, long.Parse(v[1]))).ToArray();

        public static string Name(int itemId) => ConfigManager.GetInstance().GetConfigById<PlanTable.Item>(itemId)?.Name ?? "物品";

        /// <summary>Takes count of an item (gold, diamonds, tickets…) or refuses with the reason when the role has less.</summary>
        public static void Pay(Conn c, RoleState role, int itemId, long count, string refusal)
        {
            if (Count(role, itemId) < count) throw new Refusal(refusal);
            if (count > 0) Take(c, role, World.MakeItem(itemId, count));
        }
    }
}
