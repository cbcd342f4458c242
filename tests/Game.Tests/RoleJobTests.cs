/*
 * Tests the role page: the item card, wear and time panels, attributes, equipping and taking off,
 * selling and using items, combining, skills and package sorting, then ServerData's equip slots
 * directly. RoleWith gives items on the server and waits until the client's package holds that
 * many entries before opening the page. Slot(k) builds the path of the k-th visible package cell,
 * whose order is the client's sort order. Server-side role fields are read or changed while
 * holding World.Lock.
 */
using System.Linq;
using GameServer;
using LogicSer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class RoleJobTests
    {
        /// <summary>
        /// Paths of the role page, its package grid, the item card's cell and the tip window.
        /// </summary>
        const string Page = "Canvas/uiGroup/rolePage(Clone)/page", Pack = Page + "/package/Content";
        const string Card = "Canvas/itemShow(Clone)/view/Viewport/Content/cell", Tip = "Canvas/tipPage(Clone)/window";

        /// <summary>A new role in the game that has been given the items (id, count), each on its own, as a drop would give them.</summary>
        static GameServer.RoleState RoleWith(params (int id, long count)[] items)
        {
            // EnterGame returns the new account, and ServerRole finds its server-side role and
            // connection.
            var account = EnterGame();
            var (role, conn) = ServerRole(account);
            // Each entry becomes its own item through MakeItem, given while holding the lock that
            // guards World.
            lock (World.Lock) Items.Give(conn, role, false, items.Select(i => World.MakeItem(i.id, i.count)).ToArray());
            // Waits until the count equals the number of entries, so duplicate entries such as two
            // (20, 1) count as two items.
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().Package.Items.Count == items.Length, 5));
            Do("click Canvas/stateUI/bottomUI/roleBtn");
            return role;
        }

        /// <summary>
        /// Cell 0 is "cell", cell 1 is "cell(Clone)", and cell k of 2 or more is "cell(Clone)#"
        /// plus (k - 1), e.g. k = 3 gives "#2".
        /// </summary>
        static string Slot(int k) => Pack + (k == 0 ? "/cell" : k == 1 ? "/cell(Clone)" : "/cell(Clone)#" + (k - 1)) + "/itemSlot(Clone)";

        [Fact]
        public void RolePageShowsTheItemCardTheTimesAndTheAttributes()
        {
            Start();
            RoleWith((20, 1));
            Assert.True(Shows(Slot(0), "木剑"));
            Do($"click {Slot(0)}");
            var card = Do($"show {Card}");
            Assert.Contains("需求等级:1", card);
            Assert.Contains("出售价格:50", card);
            Assert.Contains("攻击力:2-5", card);
            Assert.Contains("\"装备\"", card);

            Do($"click {Page}/titleBtnGroup/roleBtn");
            // A new role has neither double time nor a month card.
            Assert.True(Shows($"{Page}/roleWearing", "双倍剩余:无"));
            Assert.Contains("月卡剩余:无", Do($"show {Page}/roleWearing"));
            Do($"click {Page}/titleBtnGroup/attributeBtn");
            // The attribute page shows the base 5-10 because the sword is not worn.
            Assert.True(Shows($"{Page}/statePage", "攻击力:5-10"));
        }

        [Fact]
        public void EquipFromThePackageThenTakeItOff()
        {
            Start();
            var role = RoleWith((20, 1), (22, 1));
            // The ring sorts first and needs a higher level, so equipping it is refused.
            Assert.True(Shows(Slot(0), "铁戒指"));
            Do($"click {Slot(0)}");
            Do($"click {Card}/btnGroup/btn(Clone)");
            Assert.True(Shows(Tip, "等级不足，无法装备"));
            Do($"click {Tip}/confirmBtn");

            // Double time is set on the server so the test can check that equipping keeps it.
            lock (World.Lock) role.Info.LeftDoubleTime = Utils.CurTimeOfSeconds() + 600;
            Do($"click {Slot(1)}");
            Do($"click {Card}/btnGroup/btn(Clone)");
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {Pack}").Contains("木剑"), 5));
            Assert.Equal(15, ServerData.GetRoleData().RoleAttribute.AtkMax);
            // The 600 s double time survives the equip, give or take 10 s of elapsed time.
            Assert.InRange(ServerData.GetRoleData().LeftDoubleTime - Utils.CurTimeOfSeconds(), 590, 600);
            Do($"click {Page}/titleBtnGroup/roleBtn");
            Assert.True(Shows($"{Page}/roleWearing/weapon", "木剑"));

            Do($"click {Page}/roleWearing/weapon/itemSlot");
            Do($"click {Card}/btnGroup/btn");
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {Page}/roleWearing/weapon").Contains("木剑"), 5));
            Assert.Equal(10, ServerData.GetRoleData().RoleAttribute.AtkMax);
            Assert.Equal(10, role.Info.RoleAttribute.AtkMax);
            Do($"click {Page}/titleBtnGroup/packBtn");
            Assert.True(Shows(Pack, "木剑"));
        }

        [Fact]
        public void PackageSellsAndUsesItems()
        {
            Start();
            var role = RoleWith((21, 1), (13, 2), (10, 3));
            Assert.True(Shows(Slot(0), "布衣(男)"));
            Do($"click {Slot(0)}");
            Do($"click {Card}/btnGroup/btn");
            Assert.True(Shows(Tip, "确定出售吗？"));
            Do($"click {Tip}/yesBtn");
            // Selling the clothes raises gold to 1050.
            Assert.True(Shows("Canvas/TopUI/topUI/gold", "1050"));

            Do($"click {Page}/package/btnGroup/itemBtn");
            Assert.True(Shows(Slot(1), "金创药(小量)"));
            Assert.Contains("双倍经验卷", Do($"show {Slot(0)}"));
            Do($"click {Slot(1)}");
            // The potion's card has no use button and no level line.
            Assert.DoesNotContain("用1个", Do($"show {Card}/btnGroup"));
            Assert.DoesNotContain("需求等级", Do($"show {Card}"));
            Do($"click {Slot(0)}");
            // Using the double-experience scroll adds over 3500 s, and its stack of 2 no longer
            // shows a count of 2.
            Do($"click {Card}/btnGroup/btn(Clone)");
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().LeftDoubleTime > Utils.CurTimeOfSeconds() + 3500, 5));
            Assert.True(role.Info.LeftDoubleTime > Utils.CurTimeOfSeconds() + 3500);
            Assert.True(Shows(Slot(0), "双倍经验卷"));
            Assert.DoesNotContain("count text=\"2\"", Do($"show {Slot(0)}"));
            Do($"click {Page}/titleBtnGroup/roleBtn");
            Assert.True(Shows($"{Page}/roleWearing/time", "秒"));
        }

        [Fact]
        public void PackageCombinesTwoEqualEquipmentsAndSellsInBulk()
        {
            Start();
            var role = RoleWith((20, 1), (20, 1), (21, 1));
            Assert.True(Shows(Slot(2), "布衣(男)"));
            Do($"drag {Slot(0)} {Slot(2)}");
            // Dragging onto a different kind of equipment is refused with a tip.
            Assert.True(Shows("Canvas", "不同类装备无法合成"));
            // dropped outside any slot
            Do($"drag {Slot(0)} {Pack}");
            // The condition is never true, so this just runs the loop for 0.3 s. After that both
            // swords are still there.
            PlayerLoop.RunUntil(() => false, 0.3f);
            Assert.Equal(2, ServerData.GetRoleData().Package.Items.Count(i => i.ItemId == 20));
            // Two equal swords combine into item 1100. On the server, ids above 3 are then only 21
            // and 1100.
            Do($"drag {Slot(0)} {Slot(1)}");
            Assert.True(Shows(Slot(0), "青铜剑"));
            Assert.DoesNotContain("木剑", Do($"show {Pack}"));
            Assert.Equal(new[] { 21, 1100 }, role.Info.Package.Items.Select(i => i.ItemId).Where(i => i > 3));

            // The bulk sale filters by level 2 and star 0 and sells everything left, bringing gold
            // to 1170.
            Do($"click {Page}/package/btnGroup/sellBtn");
            Do($"type {Page}/package/itemSellPage/page/lvVal/lv 2");
            Do($"type {Page}/package/itemSellPage/page/lvVal/star 0");
            Do($"click {Page}/package/itemSellPage/page/confirm");
            Do($"click {Tip}/yesBtn");
            Assert.True(Shows("Canvas/TopUI/topUI/gold", "1170"));
            Assert.DoesNotContain("itemSlot", Do($"show {Pack}"));
        }

        [Fact]
        public void SkillsAreLearntPutOnTrainedInBattleTakenOffAndLevelledUp()
        {
            Start();
            var role = RoleWith((1102, 1), (30, 5));
            Do($"click {Page}/package/btnGroup/itemBtn");
            Assert.True(Shows(Slot(1), "火球术"));
            Do($"click {Slot(1)}");
            Do($"click {Card}/btnGroup/btn(Clone)");
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().SkillList.Count == 1, 5));

            const string Skills = Page + "/skillPage";
            Do($"click {Page}/titleBtnGroup/skillBtn");
            Assert.True(Shows($"{Skills}/skillList", "技能等级Lv.0"));
            Do($"click {Skills}/skillList/view/Content/skill");
            Do($"click {Skills}/posSkillList/pos(Clone)#1");
            Assert.True(Shows($"{Skills}/posSkillList/pos(Clone)#1", "火球术"));
            // The server stores the placed skill in OnPosSkill under key 2.
            Assert.Equal(2, role.Info.OnPosSkill[2]);
            // cast in the idle battle, each cast trains it
            Assert.True(PlayerLoop.RunUntil(() => { lock (World.Lock) return role.Info.SkillList[0].Level > 0; }, 10));
            // Switching tabs away and back reloads the skill list with the new level.
            Do($"click {Page}/titleBtnGroup/packBtn");
            Do($"click {Page}/titleBtnGroup/skillBtn");
            Assert.True(Shows($"{Skills}/skillList", "技能等级Lv.1"));
            Do($"click {Skills}/skillList/view/Content/skill");
            Do($"click {Skills}/posSkillList/pos(Clone)#1");
            // Clicking an occupied position asks before taking the skill off, and the map is empty
            // after the yes.
            Do($"click {Tip}/yesBtn");
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {Skills}/posSkillList").Contains("火球术"), 5));
            Assert.Empty(role.Info.OnPosSkill);

            // The level is set on the server, and the tab switch that follows shows it.
            lock (World.Lock) role.Info.SkillList[0].Level = 3;
            Do($"click {Page}/titleBtnGroup/packBtn");
            Do($"click {Page}/titleBtnGroup/skillBtn");
            Assert.True(Shows($"{Skills}/skillList", "技能等级Lv.3"));
            Do($"click {Skills}/skillList/view/Content/skill/info/lvup");
            Assert.True(Shows(Tip, "升级火球术至4需要下列道具"));
            Do($"click {Tip}/yesBtn");
            Assert.True(Shows($"{Skills}/skillList", "技能等级Lv.4"));
            // The upgrade to level 4 took all five of item 30.
            Assert.Equal(0, Items.Count(role, 30));
            Do($"click {Skills}/skillList/view/Content/skill/info/lvup");
            // At level 4 a further upgrade is refused.
            Assert.True(Shows("Canvas", "技能无法继续升级"));
        }

        [Fact]
        public void PackageTabsSortByItemPoint()
        {
            Start();
            RoleWith((20, 1), (10, 1), (22, 1), (1102, 1), (23, 1), (13, 1), (30, 4));
            Assert.True(Shows(Slot(2), "木剑"));
            // The equipment tab lists the helmet, ring and sword in that order and hides the
            // consumables.
            Assert.Equal(new[] { "青铜头盔", "铁戒指", "木剑" }, Enumerable.Range(0, 3).Select(k => Do($"show {Slot(k)}/name").Split('"')[1]));
            Assert.DoesNotContain("金创药", Do($"show {Pack}"));
            Do($"click {Page}/package/btnGroup/itemBtn");
            Assert.True(Shows(Slot(3), "金创药(小量)"));
            // The item tab lists ore, scroll and skill book first, with the potion at slot 3.
            Assert.Equal(new[] { "黑铁矿石", "双倍经验卷", "火球术" }, Enumerable.Range(0, 3).Select(k => Do($"show {Slot(k)}/name").Split('"')[1]));
            Assert.DoesNotContain("木剑", Do($"show {Pack}"));
        }

        [Fact]
        public void SetEquipFillsTheSlotOfItsIndexAndTakeOffEmptiesIt()
        {
            Start();
            // Works on ServerData alone, with no server round trip.
            ServerData.SetRoleData(new AccountInfo { Level = 1, Package = new Package() });
            Item sword = new Item { ItemId = 20 }, bronze = new Item { ItemId = 1100 }, ring = new Item { ItemId = 22 };
            ServerData.SetEquip(new Equip { Index = EquipIndex.Weapon, Item = sword });
            ServerData.SetEquip(new Equip { Index = EquipIndex.RingOne, Item = ring });
            ServerData.SetEquip(new Equip { Index = EquipIndex.Weapon, Item = bronze });
            var equip = ServerData.GetRoleData().Equip;
            // A second weapon replaces the first in place, so the order stays Weapon, RingOne and
            // equip[0] now holds bronze.
            Assert.Equal(new[] { EquipIndex.Weapon, EquipIndex.RingOne }, equip.Select(e => e.Index));
            Assert.Same(bronze, equip[0].Item);

            // Taking off keeps the entry but clears its Item, so the count stays 2.
            ServerData.TakeOffEquip(new Equip { Index = EquipIndex.RingOne });
            Assert.Equal(2, equip.Count);
            Assert.Null(equip[1].Item);
            Assert.Same(bronze, equip[0].Item);
        }
    }
}
