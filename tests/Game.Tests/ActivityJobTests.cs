/*
 * Drives the GamePlay page's activity tabs end to end through the client UI, using the statically
 * imported helpers Start, EnterGame, Do and Shows, while items are granted on the server side
 * directly. Each test starts a game and enters it with an account. It may then give items and wait
 * until the client's ServerData holds them. It then opens the GamePlay page and clicks a tab by
 * index. Later steps click UI paths, confirm tip windows and assert on shown text, on client item
 * data and on the gold and diamond labels. Every wait goes through PlayerLoop.RunUntil with a
 * limit of 5, so a step that never completes fails its assertion rather than hanging.
 */
using GameServer;
using LogicSer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class ActivityJobTests
    {
        const string Page = "Canvas/uiGroup/GamePlay(Clone)/pageBg";
        const string Tips = "Canvas/tipPage(Clone)/window";

        /// <summary>Gives the account's role items as the server does, with ItemChangeNotify.</summary>
        static void Give(string account, params Item[] items)
        {
            // ServerRole yields the server-side role and its connection. The grant is made inside
            // World.Lock, so it cannot interleave with other code holding that lock.
            var (role, conn) = ServerRole(account);
            lock (World.Lock) Items.Give(conn, role, false, items);
        }

        static Item Equip(int itemId, int star)
        {
            var item = World.MakeItem(itemId, 1);
            // Star is set after MakeItem. The dismantle test depends on it: pieces at star 4 and 5
            // are listed there, and the star 1 piece is not.
            item.Star = star;
            return item;
        }

        /// <summary>A new role in the game, given the items, with the GamePlay page open on the tab.</summary>
        static string OpenTab(int tab, params Item[] items)
        {
            Start();
            var account = EnterGame();
            if (items.Length > 0)
            {
                Give(account, items);
                // Only the last item given is awaited. The assertion fails if the client's
                // ServerData has not received it within the limit.
                Assert.True(PlayerLoop.RunUntil(() => ServerData.GetItemByItemId(items[^1].ItemId).Count > 0, 5));
            }
            OpenGamePlay();
            // The #n suffix picks which of the same-named tab(Clone) siblings is clicked, so tabs
            // 2, 4, 5 and 6 reach different pages.
            Do($"click {Page}/btnGroup/tab(Clone)#{tab}");
            return account;
        }

        /// <summary>Opens the GamePlay page and waits for the instance data it asks for.</summary>
        static void OpenGamePlay()
        {
            // The previous resData is kept so that the wait ends only once a new response has been
            // assigned after the click.
            var old = InstancePage.resData;
            Do("click Canvas/stateUI/bottomUI/missionBtn");
            Assert.True(PlayerLoop.RunUntil(() => InstancePage.resData != old, 5));
        }

        /// <summary>Clicks, answers yes to the question it asks and waits for the window after it to show the text (if any).</summary>
        static void ClickYes(string path, string asks, string shows)
        {
            Do("click " + path);
            Assert.True(Shows(Tips, asks));
            Do($"click {Tips}/yesBtn");
            // Passing null skips this wait. The instance test does so where confirming leads to a
            // battle page or a leave rather than to another tip.
            Assert.True(shows == null || Shows(Tips, shows));
        }

        /// <summary>
        /// Two star 0 pieces, items 20 and 21, are given, and one is put into each slot of the
        /// first collection row.
        /// </summary>
        [Fact]
        public void CollectionTakesPackagePiecesUntilTheSetIsCompleteAndRewarded()
        {
            OpenTab(2, Equip(20, 0), Equip(21, 0));
            const string set = Page + "/pageContent/equipCollection/list/view/con/row", slots = set + "/equipList/view/con";
            Assert.True(Shows(set, "等级1时解锁\\n普通奖励:金币 * 1000"));
            Assert.Contains("血量上限:50", Do("show " + set));
            Assert.Contains("red dot", Do($"show {slots}/itemSlot(Clone)"));

            Do($"click {slots}/itemSlot(Clone)");
            Assert.True(Shows(Tips, "选择投入的装备"));
            Do($"click {Tips}/yesBtn");
            // Confirming before picking an item is refused with a floating message, and the window
            // stays open for the pick that follows.
            Assert.True(Shows("Canvas/floatMsg(Clone)", "请先选择物品"));
            Do($"click {Tips}/itemList/view/con/itemSlot(Clone)");
            Do($"click {Tips}/yesBtn");
            // Putting a piece in clears the slot's red dot and removes item 20 from the client's
            // items, but the row is not yet complete.
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {slots}/itemSlot(Clone)").Contains("red dot"), 5));
            Assert.Empty(ServerData.GetItemByItemId(20));
            Assert.DoesNotContain("complete", Do("show " + set));

            Do($"click {slots}/itemSlot(Clone)#1");
            Do($"click {Tips}/itemList/view/con/itemSlot(Clone)");
            Do($"click {Tips}/yesBtn");
            Assert.True(Shows(set, "complete"));
            Assert.True(Shows(Tips, "恭喜获得"));
            Assert.Contains("\"2000\"", Do("show Canvas/TopUI/topUI/gold"));
        }

        /// <summary>
        /// Starts with no items. The gold labels read back below are whatever the new account has
        /// after each draw.
        /// </summary>
        [Fact]
        public void LotteryPaysGoldTicketsOrDiamondsAndRefusesWhatCannotBePaid()
        {
            var account = OpenTab(4);
            const string lottery = Page + "/pageContent/lotteryPage";
            Assert.True(Shows(lottery + "/gold/btn2", "4500"));
            ClickYes($"{lottery}/gold/btn11", "确定开始抽奖吗?", "金币抽奖券不足");
            Do($"click {Tips}/confirmBtn");

            ClickYes($"{lottery}/gold/btn1", "确定开始抽奖吗?", "恭喜获得");
            // One gold draw leaves the label at 500. That is below the 4500 shown on btn2, so the
            // next draw on btn2 must be refused.
            Assert.Contains("\"500\"", Do("show Canvas/TopUI/topUI/gold"));
            Do($"click {Tips}/confirmBtn");
            ClickYes($"{lottery}/gold/btn2", "确定开始抽奖吗?", "金币不足");
            Do($"click {Tips}/confirmBtn");

            Assert.DoesNotContain("元宝抽奖", Do("show " + lottery));
            Give(account, World.MakeItem(ServerData.gameExpId, 1400));
            // The diamond draw section is absent until 1400 of the gameExpId item is given.
            Assert.True(Shows(lottery, "元宝抽奖"));
            Do($"click {lottery}/btnGroup/tab(Clone)");
            ClickYes($"{lottery}/diamond/btn1", "确定开始抽奖吗?", "恭喜获得");
            Assert.Contains("\"50\"", Do("show Canvas/TopUI/topUI/diamond"));
        }

        /// <summary>
        /// Item 22 is given at star 4, item 23 at star 5 and item 20 at star 1. Only the first two
        /// are expected in the list.
        /// </summary>
        [Fact]
        public void DismantlingTakesTheTickedFourStarPiecesAndGivesOre()
        {
            OpenTab(5, Equip(22, 4), Equip(23, 5), Equip(20, 1));
            const string page = Page + "/pageContent/equipTakePartPage", list = page + "/equipList/view/con";
            Assert.True(Shows(list, "铁戒指"));
            Assert.Contains("青铜头盔", Do("show " + list));
            Assert.DoesNotContain("木剑", Do("show " + list));
            Do($"click {list}/itemSlot(Clone)");
            Do($"click {list}/itemSlot(Clone)#1");
            Do($"click {page}/btn");
            // After the two clicks above, the page still reports that nothing is selected. The
            // further click on the first slot below is what selects a piece for dismantling.
            Assert.True(Shows("Canvas/floatMsg(Clone)", "当前没有选择任何分解物品"));

            Do($"click {list}/itemSlot(Clone)");
            ClickYes($"{page}/btn", "是否确定拆解选中物品", "分解获得");
            Assert.Contains("黑铁矿石", Do("show " + Tips));
            Assert.DoesNotContain("青铜头盔", Do("show " + list));
            Assert.Contains("铁戒指", Do("show " + list));
            // The one dismantled piece leaves two of item 30 in the client's items.
            Assert.Equal(2, ServerData.GetItemByItemId(30)[0].Count);
        }

        [Fact]
        public void InstanceEntersAMapCountsItsPlayersLeavesAndRefusesAQuickReturn()
        {
            OpenTab(6);
            const string page = Page + "/pageContent/instancePage", battle = "Canvas/uiGroup/GamePlay(Clone)/instanceBattlePage";
            // The first instance row shows a level requirement of 10. Entering its child row asks
            // for items and is then refused with that requirement.
            Assert.True(Shows(page, "进入需求等级 10"));
            Do($"click {page}/page/view/Content/row(Clone)/btn");
            ClickYes($"{page}/childPage/view/Content/row/btn", "需求下列物品进入该副本</color>\\n副本停留时间 30分钟", "进入需求等级 10");
            Do($"click {Tips}/confirmBtn");

            Do($"click {page}/close");
            Do($"click {page}/page/view/Content/row/btn");
            Assert.True(Shows(page, "骷髅洞1号"));
            Assert.Contains("当前人数 ：0", Do("show " + page));
            ClickYes($"{page}/childPage/view/Content/row/btn", "免费进入", null);
            Assert.True(Shows(battle, "min"));

            // Leaving the battle page through the bottom bar and reopening GamePlay shows the
            // instance's player count rise from 0 to 1.
            Do("click Canvas/stateUI/bottomUI/battleBtn");
            OpenGamePlay();
            Do($"click {page}/close");
            Do($"click {page}/page/view/Content/row/btn");
            Assert.True(Shows(page, "当前人数 ：1"));

            ClickYes($"{battle}/close", "是否确定退出副本？", null);
            Do($"click {page}/childPage/view/Content/row/btn");
            // Re-entering right after confirming the exit is refused with a wait message. The
            // battle page then turns inactive within the limit.
            Assert.True(Shows("Canvas", "操作过于频繁，稍后5秒"));
            Assert.True(PlayerLoop.RunUntil(() => Do("show " + battle).Contains("inactive"), 5));
        }
    }
}
