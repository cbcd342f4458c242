/*
 * These tests open the multi-tab game play window, drive its reward, task, achievement and
 * collection pages with console clicks, and check the client UI and the server role. OpenGamePlay
 * enters the game and returns the server role. Kill sets kill counts on that role directly, and
 * Confirm finds and closes the tip window that carries a given text. Tabs are addressed as tab,
 * tab(Clone), tab(Clone)#1 and so on, in the order that TabsShowTheirPages asserts.
 */
using System.Linq;
using GameServer;
using LogicSer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class GamePlayJobTests
    {
        /// <summary>
        /// G is the window's page background, Tabs its tab row and Page the area where the chosen
        /// tab's content appears.
        /// </summary>
        const string G = "Canvas/uiGroup/GamePlay(Clone)/pageBg", Tabs = G + "/btnGroup", Page = G + "/pageContent";

        static GameServer.RoleState OpenGamePlay()
        {
            Start();
            var account = EnterGame();
            // The guild tab's label is the last one expected, so seeing it means the tab row has
            // been built.
            Do("click Canvas/stateUI/bottomUI/missionBtn");
            Assert.True(Shows(Tabs, "行会"));
            lock (World.Lock) return World.Roles.Single(r => r.Account == account);
        }

        static void Kill(GameServer.RoleState role, int monster, int n)
        {
            // Overwrites the count rather than adding to it, so a later call such as 200 replaces
            // an earlier 100.
            lock (World.Lock) role.Kills[monster] = n;
        }

        /// <summary>Takes the seven-day reward of day 1 (100 experience): level 2.</summary>
        static void TakeFirstSevenDay()
        {
            // The first clone tab of the reward page is the seven-day list, and its first row is
            // day 1.
            Do($"click {Page}/rewardPage/btnGroup/tab(Clone)");
            Do($"click {Page}/rewardPage/sevenDay/list/Viewport/Content/row");
            Confirm("恭喜获得");
        }

        /// <summary>Confirms the open window that shows text.</summary>
        static void Confirm(string text)
        {
            // k is kept outside the search so the click below uses the index of the window that
            // matched.
            int k = 0;
            Assert.True(PlayerLoop.RunUntil(() =>
            {
                // Walks tipPage#0, #1 and so on until show reports no node, so the first window
                // with the text is the one confirmed.
                for (k = 0; !Do($"show Canvas/tipPage(Clone)#{k}").Contains("no node"); k++)
                    if (Do($"show Canvas/tipPage(Clone)#{k}").Contains(text)) return true;
                return false;
            }, 5), text);
            Do($"click Canvas/tipPage(Clone)#{k}/window/confirmBtn");
        }

        [Fact]
        public void TabsShowTheirPagesAndALockedTabOpensAtItsLevel()
        {
            OpenGamePlay();
            var tabs = Do("show " + Tabs);
            // Each label line holds Text text="…", and the part between the first pair of quotes
            // is the label.
            Assert.Equal(new[] { "福利", "成就", "图鉴", "收集", "任务", "抽奖", "拆解", "多人副本", "行会" },
                tabs.Split('\n').Where(l => l.Contains("Text text=")).Select(l => l.Split('"')[1]));
            Assert.Contains("locked Mark", tabs);
            Do($"click {Tabs}/tab(Clone)");
            Assert.True(Shows(Page, "初出茅庐"));
            Do($"click {Tabs}/tab(Clone)#3");
            // Tab #3 (tasks) stays closed below level 2, and clicking it only shows the unlock
            // level.
            Assert.True(Shows("Canvas", "2级开启任务"));
            Assert.DoesNotContain("taskPage", Do("show " + Page));

            Do($"click {Tabs}/tab");
            // Day 1's 100 experience lifts the role from level 1 to level 2, which unlocks the
            // task tab.
            TakeFirstSevenDay();
            Assert.True(Shows("Canvas", "任务已解锁"));
            Assert.DoesNotContain("locked Mark", Do("show " + Tabs));
            Do($"click {Tabs}/tab(Clone)#3");
            Assert.True(Shows(Page + "/taskPage", "击杀怪物100只"));
        }

        [Fact]
        public void SignInOnceADayAndTakeEachSevenDayRewardOnce()
        {
            var role = OpenGamePlay();
            var sign = Page + "/rewardPage/signSys/list/Viewport/Content";
            Do($"click {sign}/row");
            Confirm("签到奖励");
            // Signing in adds 1000 gold, so 1000 becomes 2000.
            Assert.True(Shows("Canvas/TopUI/topUI", "\"2000\""));
            Assert.Contains("take", Do($"show {sign}/row"));
            // The next row asks for a second sign-in on the same day and is refused.
            Do($"click {sign}/row(Clone)");
            Confirm("今日已签到");
            lock (World.Lock) Assert.Equal((1, 2000L), (role.Info.SignDay, Items.Count(role, ServerData.gameCoinId)));

            Do($"click {Page}/rewardPage/btnGroup/tab(Clone)");
            var day2 = Page + "/rewardPage/sevenDay/list/Viewport/Content/row(Clone)";
            // Day 2's reward is potions.
            Do($"click {day2}");
            Confirm("金创药(小量)");
            Assert.True(Shows(day2, "take"));
            Do($"click {day2}");
            // A second claim for day 2 is sent straight from the client net layer, so the server's
            // refusal is tested even though the UI blocks the claim.
            LogicService.GetInstance().net.SendDataToServer<ReqSevenDayRewardTake>(MsgId.SevenDayRewardTake, r => r.Day = 2);
            Assert.True(Shows("Canvas", "该天奖励已领取"));
            // Day 2 gave 10 of item 10, and only once.
            lock (World.Lock) Assert.Equal(10, Items.Count(role, 10));
        }

        [Fact]
        public void AFinishedTaskIsTakenAndAnUnfinishedOneIsRefused()
        {
            var role = OpenGamePlay();
            TakeFirstSevenDay();
            // 100 kills of monster 1 meets the daily task of killing 100 monsters.
            Kill(role, 1, 100);
            Do($"click {Tabs}/tab(Clone)#3");
            var row = Page + "/taskPage/list/port/content/row";
            Assert.True(Shows(row, "btn"));
            Do($"click {row}/btn");
            Assert.True(Shows("Canvas", "领取成功"));
            Assert.True(Shows("Canvas/TopUI/topUI", "\"2000\""));
            // After the reward is taken, the row loses its button.
            Assert.True(PlayerLoop.RunUntil(() => !Do("show " + row).Contains("btn"), 5));

            Do($"click {Page}/taskPage/taskBtnGroup/weekly");
            // The weekly list shows the same 100 kills against its goal of 1000.
            Assert.Contains("100/1000", Do("show " + row));
            Kill(role, 1, 200);
            // Leaving the tab and coming back rebuilds the page so it shows the new count of 200.
            Do($"click {Tabs}/tab");
            Do($"click {Tabs}/tab(Clone)#3");
            Assert.True(Shows(row, "200/1000"));
            Assert.Contains("结束剩余时长", Do($"show {Page}/taskPage"));
            // The weekly task is claimed directly while it stands at 200 of 1000, and the server
            // refuses it.
            LogicService.GetInstance().net.SendDataToServer<ReqTakeDailyTaskReward>(MsgId.TakeDailyTaskReward, r => { r.CnfId = 2; r.TypeOfTask = 2; });
            Assert.True(Shows("Canvas", "任务未完成"));
        }

        [Fact]
        public void AReachedAchievementIsTakenAndTheNextOfItsGroupShows()
        {
            var role = OpenGamePlay();
            // 10 kills of monster 2 meet the first step of the cumulative kill achievement.
            Kill(role, 2, 10);
            Do($"click {Tabs}/tab(Clone)");
            var row = Page + "/achieve/page/view/Content/row";
            Assert.True(Shows(row, "累计击杀怪物(10/10)"));
            Do($"click {row}/takeBtn");
            // Taking the reward replaces the row with the group's next achievement, which needs
            // 100.
            Assert.True(Shows(row, "小有名气"));
            Assert.Contains("(10/100)", Do("show " + row));
            Assert.DoesNotContain("takeBtn", Do("show " + row));
            Assert.True(Shows("Canvas/TopUI/topUI", "\"2000\""));
            // The achievement also raises the client's HpMax to 110 along with the 1000 gold.
            Assert.Equal(110, ServerData.GetRoleData().RoleAttribute.HpMax);
        }

        [Fact]
        public void ATujianTierNeedsItsKills()
        {
            var role = OpenGamePlay();
            Do($"click {Tabs}/tab(Clone)#1");
            var row = Page + "/tujian/view/port/Content/row";
            // The first collection tier needs 10 kills.
            Assert.True(Shows(row, "0/10击杀"));
            Do($"click {row}");
            Assert.True(Shows("Canvas", "击杀数不足"));

            // 12 kills pass the first tier. The tab is reopened so the row reads the new count.
            Kill(role, 1, 12);
            Do($"click {Tabs}/tab");
            Do($"click {Tabs}/tab(Clone)#1");
            Assert.True(Shows(row, "12/10击杀"));
            Do($"click {row}");
            // Claiming the tier moves the row on to the 50-kill tier and adds 100 gold.
            Assert.True(Shows(row, "12/50击杀"));
            Assert.True(Shows("Canvas/TopUI/topUI", "\"1100\""));
        }

        [Fact]
        public void ALockedSystemRefusesUntilTheLevelUpThatReachesIt()
        {
            OpenGamePlay();
            var node = new GameObject("node").transform;
            node.SetParent(UIManager.GetInstance().transform);
            // The check hides the node at once while the role is below the unlock level. Calling
            // the returned function gives false and shows the level needed.
            var check = UIManager.GetInstance().CheckUnlockSystem(node, UIManager.SystemType.DiamondPick, true);
            Assert.False(node.gameObject.activeSelf);
            Assert.False(check());
            Assert.True(Shows("Canvas", "3级开启元宝抽奖"));

            // 100 experience brings the role to level 2, which is still below the level 3 needed.
            ServerData.AddExp(100);
            Assert.Equal(2, ServerData.GetRoleData().Level);
            Assert.False(node.gameObject.activeSelf);
            Assert.False(check());
            // 400 more clears level 2's requirement and reaches level 3, which shows the node and
            // makes the check pass.
            ServerData.AddExp(400);
            Assert.True(node.gameObject.activeSelf);
            Assert.True(Shows("Canvas", "元宝抽奖已解锁"));
            Assert.True(check());
            Assert.DoesNotContain("locked Mark", Do("show Canvas/node"));
        }
    }
}
