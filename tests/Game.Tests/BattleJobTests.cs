/*
 * These tests drive the client scene through the console's show, click and type commands and check
 * the battle behaviour against the server's role state in the same process. Each test calls Start
 * and EnterGame, then uses PlayerLoop.RunUntil or Shows to advance the client loop until the UI
 * text or ServerData reaches the expected value. Server state is read or changed only inside lock
 * (World.Lock). Some cases skip the UI and send notices straight over the role's server connection
 * or call GameServer.Battle.
 */
using System.Linq;
using GameServer;
using LogicSer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ServerRoleState = GameServer.RoleState;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class BattleJobTests
    {
        /// <summary>
        /// Root of the battle panel on the main battle page; InstanceBattle is the same panel
        /// inside the instance page.
        /// </summary>
        const string Battle = "Canvas/uiGroup/battlePage(Clone)/battle";
        const string InstanceBattle = "Canvas/uiGroup/GamePlay(Clone)/instanceBattlePage/battle";

        /// <summary>The path of the k-th child under path whose own show output contains text, or null.</summary>
        static string Child(string path, string name, string text)
        {
            // Looks at the siblings name, name#1 … name#29 only, so a match past the thirtieth is
            // never found and null comes back.
            for (int k = 0; k < 30; k++)
            {
                var shown = Do($"show {path}/{name}#{k}");
                if (shown.Contains(text)) return $"{path}/{name}#{k}";
            }
            return null;
        }

        [Fact]
        public void IdleBattleKillAddsGoldAndExpToTheTopBar()
        {
            Start();
            var account = EnterGame();
            Assert.True(Shows($"{Battle}/rolePool", $"侠{account}"));
            // A new role starts with 1000 gold, so gold above 1000 together with some experience
            // means at least one kill has been credited. The wait allows up to 10 seconds.
            Assert.True(PlayerLoop.RunUntil(() => ServerData.goldCnt > 1000 && ServerData.GetRoleData().CurExp > 0, 10));

            var top = Do("show Canvas/TopUI/topUI");
            Assert.Contains($"\"{ServerData.goldCnt}\"", top);
            // The top bar shows the experience against the level-1 requirement of 100.
            Assert.Contains($"\"{ServerData.GetRoleData().CurExp} / 100\"", top);
            var drops = Do($"show {Battle}/textLayOut");
            // Each kill writes its drops to the log: 10 gold and 20 experience.
            Assert.Contains("金币 * 10  被发现", drops);
            Assert.Contains("经验增加20", drops);

            // the grid is centred on the panel
            var battle = BattleAreaManager.GetBattle(BattleType.MainBattle);
            // The corners (0,0) and (7,7) add up to zero only if they mirror each other around the
            // panel's origin.
            Assert.Equal(Vector2.zero, battle.GetPositionByXY(0, 0) + battle.GetPositionByXY(7, 7));
            // a cast of a skill with no config row still costs its MP
            var (role, conn) = ServerRole(account);
            // The notice is sent as the server would send it, with skill id 9999 and an MP cost of
            // 777, and the battle panel must still show "-777".
            lock (World.Lock) conn.Send(MsgId.BattleDataNotify, new BattleDataNotify { BattleTp = BattleType.MainBattle,
                ListOfDmg = { new BattleAttack { Attacker = role.Info.UUID, UseSkill = 9999, CostMp = 777 } } });
            Assert.True(Shows(Battle, "-777"));
        }

        [Fact]
        public void KillsLevelUpAndDropIntoThePackageOnceOnBothSides()
        {
            Start();
            var (role, _) = ServerRole(EnterGame());
            lock (World.Lock)
            {
                // The condition is never true, so this only runs the client loop for one second
                // while World.Lock is held.
                PlayerLoop.RunUntil(() => false, 1);
                // Server and client both start at 95 experience. The next kill's 20 makes 115,
                // which is past the 100 that level 1 needs, so the role reaches level 2.
                role.Info.CurExp = ServerData.GetRoleData().CurExp = 95;
            }
            int levelUps = 0;
            // Start clears every EventCenter type, so this handler is the only LevelUp listener
            // and the count must come out as exactly 1.
            EventCenter.EM.Singleton.Add(EventCenter.EType.LevelUp, _ => levelUps++);
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().Level == 2, 10));
            Assert.Equal(1, levelUps);
            Assert.Contains("Lv.2", Do("show Canvas/TopUI/topUI/name"));

            lock (World.Lock)
            {
                // Runs the loop for 1.5 more seconds so pending notices reach the client before
                // both sides are compared.
                PlayerLoop.RunUntil(() => false, 1.5f);
                var client = ServerData.GetRoleData();
                Assert.Equal(Items.Count(role, ServerData.gameCoinId), ServerData.goldCnt);
                Assert.Equal((role.Info.Level, role.Info.CurExp), (client.Level, client.CurExp));
                // Only items above gameExpId are compared, because the client moves currencies out
                // of its package.
                Assert.Equal(role.Info.Package.Items.Where(i => i.ItemId > ServerData.gameExpId).Select(i => (i.ItemUUID, i.Count)),
                    client.Package.Items.Select(i => (i.ItemUUID, i.Count)));
                // Each kill adds 10 gold to the starting 1000. For example, 1050 gold means 5
                // kills across all monsters.
                Assert.Equal((ServerData.goldCnt - 1000) / 10, role.Kills.Values.Sum());
            }
        }

        [Fact]
        public void QuickDrugAndScrollCountsGoDownAndTheListIsRebuilt()
        {
            Start();
            var account = EnterGame();
            var (role, conn) = ServerRole(account);
            Assert.True(Shows($"{Battle}/rolePool", $"侠{account}"));
            var content = $"{Battle}/drugList/Viewport/Content";
            // A new role has nothing for the quick list.
            Assert.DoesNotContain("itemSlot", Do($"show {content}"));

            // Item 10 with a count of 3 is the potion this test tracks by its ItemUUID. Item 900
            // with a count of 2 is the scroll used further down.
            var potion = World.MakeItem(10, 3);
            lock (World.Lock) Items.Give(conn, role, false, potion, World.MakeItem(900, 2));
            Assert.True(Shows(content, "金创药(小量)"));
            // The potion slot is found by its count text of 3.
            var slot = Child(content, "itemSlot(Clone)", "text=\"3\"");
            Do($"click {slot}");

            // After one use the slot must show 2. The list is rebuilt, so the search runs again on
            // each check.
            Assert.True(PlayerLoop.RunUntil(() => Child(content, "itemSlot(Clone)", "text=\"2\"") != null, 5));
            var cd = BattleAreaManager.GetBattle(BattleType.MainBattle).transform.Find("drugList/cd").gameObject;
            // The cooldown node under drugList becomes active after the use.
            Assert.True(PlayerLoop.RunUntil(() => cd.activeSelf, 2));
            lock (World.Lock) Assert.Equal(2, role.Info.Package.Items.Single(i => i.ItemUUID == potion.ItemUUID).Count);
            Assert.Equal(2, ServerData.GetRoleData().Package.Items.Single(i => i.ItemUUID == potion.ItemUUID).Count);

            // The scroll slot is found by its name, since its count differs from the potion's.
            Do($"click {Child(content, "itemSlot(Clone)", "战斗卷轴")}");
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().Package.Items.Single(i => i.ItemId == 900).Count == 1, 5));
            // With one scroll left, the count text is empty.
            Assert.True(PlayerLoop.RunUntil(() => Do($"show {Child(content, "itemSlot(Clone)", "战斗卷轴")}").Contains("count text=\"\""), 5));
            lock (World.Lock) Assert.Equal(1, Items.Count(role, 900));
        }

        /// <summary>
        /// Builds a server role with no connection, adds it to World.Roles and enters it into
        /// battle with a null connection. Callers hold World.Lock.
        /// </summary>
        static ServerRoleState Bot(string name)
        {
            var bot = new ServerRoleState
            {
                Account = name, Server = "1",
                Info = new AccountInfo { UUID = World.NewUid(), Name = name, Level = 1, MapId = 1, Package = new Package(), RoleAttribute = new LogicSer.Attribute { HpMax = 100, AtkMin = 1, AtkMax = 1 } },
            };
            World.Roles.Add(bot);
            GameServer.Battle.Enter(null, bot);
            // Set after Battle.Enter, so the bot stands on instance map 900.
            bot.InstanceMap = 900;
            return bot;
        }

        [Fact]
        public void PkTargetIsMarkedAndAttackersAreCounterAttacked()
        {
            Start();
            var (role, _) = ServerRole(EnterGame());
            // The previous reply is kept so the wait below can tell when a new one arrives.
            var old = InstancePage.resData;
            Do("click Canvas/stateUI/bottomUI/missionBtn");
            Assert.True(PlayerLoop.RunUntil(() => InstancePage.resData != old, 5));
            const string page = "Canvas/uiGroup/GamePlay(Clone)/pageBg/pageContent/instancePage";
            // Tab #6 is the multi-player instance tab. The clicks that follow pick the mine row,
            // enter it and confirm.
            Do("click Canvas/uiGroup/GamePlay(Clone)/pageBg/btnGroup/tab(Clone)#6");
            Assert.True(Shows(page, "比奇矿区"));
            Do($"click {page}/page/view/Content/row(Clone)#1/btn");
            Do($"click {page}/childPage/view/Content/row/btn");
            Do("click Canvas/tipPage(Clone)/window/yesBtn");
            var battle = BattleAreaManager.GetBattle(BattleType.InstanceBattle);
            // The instance battle allows PK once canPk turns true.
            Assert.True(PlayerLoop.RunUntil(() => battle.canPk, 5));
            ServerRoleState enemy, assassin;
            lock (World.Lock) enemy = Bot("敌人");
            Assert.True(Shows($"{InstanceBattle}/rolePool", "敌人"));

            // Clicking the enemy's role node asks whether it should become the forced target.
            Do($"click {Child($"{InstanceBattle}/rolePool", "role(Clone)", "敌人")}");
            Assert.True(Shows("Canvas/tipPage(Clone)", "是否选择敌人为强制目标？"));
            Do("click Canvas/tipPage(Clone)/window/yesBtn");
            Assert.True(Shows("Canvas", "目标选取成功"));
            // The enemy's node takes the "select" sprite once it is the target, and the server
            // stores the same UUID as Target.
            var marked = battle.FindRoleInMap(enemy.Info.UUID).GetComponent<Image>();
            Assert.Equal("select", marked.sprite.name);
            lock (World.Lock) Assert.Equal(enemy.Info.UUID, GameServer.Battle.Self(role).Target);

            lock (World.Lock) assassin = Bot("刺客");
            Assert.True(Shows($"{InstanceBattle}/rolePool", "刺客"));
            // The second bot picks the player as its target. The player's target must then switch
            // to the attacker, and "自动反击成功" is shown.
            lock (World.Lock) GameServer.Battle.Select(assassin, role.Info.UUID);
            Assert.True(Shows("Canvas", "自动反击成功"));
            lock (World.Lock)
            {
                Assert.Equal(assassin.Info.UUID, GameServer.Battle.Self(role).Target);
                // Taking all three roles off the instance map must clear the select mark from the
                // enemy's node.
                enemy.InstanceMap = assassin.InstanceMap = role.InstanceMap = 0;
            }
            Assert.NotEqual("select", marked.sprite.name);
        }

        [Fact]
        public void OwnDeathInTheMainBattleShowsTheReviveBar()
        {
            Start();
            var (role, _) = ServerRole(EnterGame());
            // Waits until the role pool shows an HP readout containing "/20".
            Assert.True(Shows($"{Battle}/rolePool", "/20"));
            // With 1 HP left, the next hit kills the player's own role.
            lock (World.Lock) GameServer.Battle.Self(role).Hp = 1;
            // The revive bar may take up to 10 seconds to appear.
            Assert.True(Shows(Battle, "主角复活", 10));
            lock (World.Lock) Assert.False(GameServer.Battle.Self(role).Alive);
        }
    }
}
