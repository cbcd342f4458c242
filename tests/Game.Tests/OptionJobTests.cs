/*
 * Covers the in-game options page: saved settings read back after a restart, the rank board,
 * cd-key redemption, the gold ad, the GM panel and the quit prompt. Most tests run Start, then
 * EnterGame, then OpenOptions. Server-side state is changed directly in World.Roles while holding
 * World.Lock, and the client's copy is read through ServerData.GetRoleData. PlayerLoop.Step and
 * RunUntil advance the client loop so that replies are handled before the asserts.
 */
using System;
using System.Linq;
using System.Reflection;
using GameServer;
using LogicSer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class OptionJobTests
    {
        /// <summary>
        /// These are the paths of the cloned option page and of the shared tip window used by the
        /// click and show commands.
        /// </summary>
        const string Option = "Canvas/uiGroup/option(Clone)", Tip = "Canvas/tipPage(Clone)";

        /// <summary>
        /// Opens the page from the bottom bar and asserts that rankBtn appears. It returns the
        /// page's transform from UIManager so tests can inspect child objects directly, not only
        /// through text dumps.
        /// </summary>
        static Transform OpenOptions()
        {
            Do("click Canvas/stateUI/bottomUI/optionBtn");
            Assert.True(Shows(Option, "rankBtn"));
            return UIManager.GetUI(UIManager.UIType.OptionPage).transform;
        }

        /// <summary>
        /// The field is private and static, so it is read by reflection with a null target.
        /// </summary>
        static bool Quitting() => (bool)typeof(PlayerLoop).GetField("quitting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        [Fact]
        public void SettingsAreSavedAndReadBackAfterARestart()
        {
            Start();
            EnterGame();
            OpenOptions();
            // Clicking "off" on each of the four switches turns them all off, so after the restart
            // each should show its off toggle set.
            foreach (var s in new[] { "closeDrop", "closeSkillEffect", "closeDmageText", "autoAttack" }) Do($"click {Option}/page/{s}/switch/off");
            Do($"type {Option}/page/closeSound/sound 0.3");
            // Choosing dropdown index 1 sets the frame rate to 30 immediately, before any restart.
            Do($"type {Option}/page/qualitySetting/dropDown 1");
            Assert.Equal(30, Application.targetFrameRate);

            // The prefs location is passed to the second Start so the restarted scene reads the
            // settings saved by the first run.
            var prefs = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
            // The live values are set back to defaults so the asserts after the restart can pass
            // only if the values were read back from the saved prefs.
            AudioListener.volume = 1;
            Application.targetFrameRate = -1;
            Game.Role.dmgTextSwitch = true;
            Start(prefs);
            Assert.Equal(0.3f, AudioListener.volume);
            EnterGame();
            OpenOptions();
            var shown = Do($"show {Option}/page");
            foreach (var s in new[] { "closeDrop", "closeSkillEffect", "closeDmageText", "autoAttack" })
                Assert.Contains($"{s}\n    switch\n      on toggle=off\n      off toggle=on", shown);
            Assert.False(Game.Role.dmgTextSwitch);
            // The drop switch is also read straight from PlayerCache under its own key, which must
            // now hold false.
            Assert.False(PlayerCache.RestoreInUnity<bool>("物品掉落"));
            Assert.Contains("sound slider=0.3\n", shown);
            Assert.Contains("dropDown dropdown=1 options=\"流畅模式|省电模式\"", shown);
            Assert.Equal(30, Application.targetFrameRate);
        }

        [Fact]
        public void RankBoardListsTheServersRolesWithTheTopThreeMarked()
        {
            Start();
            EnterGame();
            // Four roles on server "1" get descending Level (90 to 87) and HpMax, so their level
            // order is 0, 1, 2, 3. The lock is held while the list is changed.
            lock (World.Lock)
                for (int i = 0; i < 4; i++)
                    World.Roles.Add(new GameServer.RoleState { Server = "1", Info = new AccountInfo { Name = "榜" + i, Level = 90 - i, Package = new Package(), RoleAttribute = new LogicSer.Attribute { HpMax = 9000 - i } } });
            var page = OpenOptions();
            // With RankBtn false the click must not open the board, and 10 loop steps later the
            // rank child is still inactive.
            ServerData.GetRoleData().RankBtn = false;
            Do($"click {Option}/page/rankBtn");
            PlayerLoop.Step(10);
            Assert.False(page.Find("rank").gameObject.activeSelf);

            ServerData.GetRoleData().RankBtn = true;
            Do($"click {Option}/page/rankBtn");
            var content = $"{Option}/rank/page/list/view/Content";
            Assert.True(Shows(content, "榜3"));
            var rows = Do("show " + content);
            // The first row is the original "row" and later rows are clones. Rows 1 to 3 show
            // their rank as plain text, while the fourth row (Level 87) shows it wrapped in a
            // white colour tag.
            Assert.Contains("row image=0\n    name text=\"榜0\"\n    val text=\"等级:90\"\n    rank text=\"1\"", rows);
            Assert.Contains("row(Clone)#2 image=3\n    name text=\"榜3\"\n    val text=\"等级:87\"\n    rank text=\"<color=white>4</color>\"", rows);
            var list = page.Find("rank/page/list/view/Content");
            // Each row's sprite is named by its position, "0" to "3", matching the image index in
            // the dump.
            Assert.Equal(new[] { "0", "1", "2", "3" }, new[] { 0, 1, 2, 3 }.Select(i => list.GetChild(i).GetComponent<Image>().sprite.name));

            Do($"click {Option}/rank/page/btnGroup/atkBtn");
            // The attack tab switches the board to combat power, and the top row's value is shown
            // as 9K.
            Assert.True(Shows(content, "战斗力:9K"));
            Do($"click {Option}/rank/page/close");
            // reopened, it shows the level board again
            Do($"click {Option}/page/rankBtn");
            // Level text is back after the reopen, so the board resets to the level tab.
            Assert.True(Shows(content, "等级:90"));
        }

        [Fact]
        public void CdKeyGivesItsItemsOnce()
        {
            Start();
            EnterGame();
            OpenOptions();
            Do($"click {Option}/page/cdKey/btn");
            Assert.True(Shows("Canvas", "无效激活码"));
            Do($"type {Option}/page/cdKey/val NOPE");
            Do($"click {Option}/page/cdKey/btn");
            Assert.True(Shows(Tip, "激活码不存在"));
            Do($"click {Tip}/window/confirmBtn");

            Do($"type {Option}/page/cdKey/val XIAKE2026");
            Do($"click {Option}/page/cdKey/btn");
            Assert.True(Shows("Canvas/TopUI/topUI/diamond", "200"));
            Assert.Contains("\"6000\"", Do("show Canvas/TopUI/topUI/gold"));
            Do($"click {Option}/page/cdKey/btn");
            Assert.True(Shows("Canvas", "激活码已使用"));
            Assert.Contains("\"200\"", Do("show Canvas/TopUI/topUI/diamond"));
        }

        [Fact]
        public void AdNeedsTimesLeftAndAFullWatch()
        {
            Start();
            EnterGame();
            OpenOptions();
            var role = ServerData.GetRoleData();
            // With no times left the button shows a tip and opens no dialog.
            role.LeftGoldAdTimes = 0;
            Do($"click {Option}/page/adBtn");
            Assert.True(Shows("Canvas", "次数不足"));

            role.LeftGoldAdTimes = 5;
            Do($"click {Option}/page/adBtn");
            // With times left, a confirm dialog states the 50-diamond reward.
            Assert.True(Shows(Tip, "每次获得50元宝"));
            Do($"click {Tip}/window/yesBtn");
            // the ad plays its 30 s on the loop's clock, in far less real time: a short watch
            PlayerLoop.Step(1600);
            // The short watch gives no reward, and the count stays at 5.
            Assert.True(Shows(Tip, "观看时间少于15秒，无法获取奖励"));
            Assert.Equal(5, role.LeftGoldAdTimes);
            Do($"click {Tip}/window/confirmBtn");

            // a full watch: VideoAd measures the watch in real time from the video's start
            Do($"click {Option}/page/adBtn");
            Do($"click {Tip}/window/yesBtn");
            // Stepping starts the video, the 15.1 s sleep passes the 15 s threshold in real time,
            // and further steps finish it. Diamonds go from 100 to 150, and the server's count
            // drops from 5 to 4.
            PlayerLoop.Step(100);
            System.Threading.Thread.Sleep(15100);
            PlayerLoop.Step(1600);
            Assert.True(Shows("Canvas/TopUI/topUI/diamond", "150"));
            lock (World.Lock) Assert.Equal(4, World.Roles.Find(r => r.Info.UUID == role.UUID).Info.LeftGoldAdTimes);
        }

        [Fact]
        public void GmCommandsBehindTheGate()
        {
            Start();
            EnterGame();
            OpenOptions();
            // After one step, an account not on the GM gate shows no gm entry on the page.
            PlayerLoop.Step(1);
            Assert.DoesNotContain("gm", Do($"show {Option}/page"));

            Start();
            // A second Start with the "sdkuser01" account shows the gm entry.
            var account = EnterGame("sdkuser01");
            // A Guid-based name keeps the target account unique across runs, since it is added to
            // the shared World.Roles.
            var other = "gm" + Guid.NewGuid().ToString("N");
            lock (World.Lock) World.Roles.Add(new GameServer.RoleState { Account = other, Server = "1", Info = new AccountInfo { Name = "侠" + other, Package = new Package() } });
            OpenOptions();
            PlayerLoop.Step(1);
            Do($"click {Option}/page/gm");
            const string Gm = "Canvas/uiGroup/gm(Clone)";
            // Local helper that looks up a server role by account while holding the lock.
            GameServer.RoleState Role(string acc) { lock (World.Lock) return World.Roles.Find(r => r.Account == acc); }

            Do($"type {Gm}/mail1/name {other}");
            Do($"type {Gm}/mail1/count 20");
            Do($"click {Gm}/mail1/btn");
            Assert.True(Shows("Canvas", "成功"));
            var mail = Role(other).Mails[0];
            // The mail is checked as a tuple of title, first item id (2) and count (20).
            Assert.Equal(("赞助", 2, 20), (mail.Title, mail.ItemList[0].ItemId, mail.ItemList[0].Count));

            Do($"type {Gm}/item/name 元宝");
            Do($"type {Gm}/item/cnt 7");
            Do($"click {Gm}/item/btn");
            // Adding 7 diamonds to the starting 100 gives 107.
            Assert.True(Shows("Canvas/TopUI/topUI/diamond", "107"));
            Do($"type {Gm}/give/name 侠{account}");
            Do($"type {Gm}/give/cnt 20#3,1#5");
            Do($"click {Gm}/give/btn");
            Assert.True(Shows("Canvas/TopUI/topUI/gold", "1005"));
            Assert.Equal(3, ServerData.GetRoleData().Package.Items.Where(i => i.ItemId == 20).Select(i => i.ItemUUID).Distinct().Count());

            Do($"type {Gm}/banlogin/name 侠{other}");
            Do($"type {Gm}/banlogin/long 60");
            Do($"click {Gm}/banlogin/btn");
            // The ban is applied on the server asynchronously, so the test waits up to 5 s for
            // BanLoginUntil to move into the future.
            Assert.True(PlayerLoop.RunUntil(() => Role(other).BanLoginUntil > DateTime.UtcNow, 5));

            // Setting the ad times to zero first means the reset is seen only if it restores them
            // to 5.
            ServerData.GetRoleData().LeftGoldAdTimes = 0;
            Do($"type {Gm}/reset/name 侠{account}");
            Do($"click {Gm}/reset/btn");
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().LeftGoldAdTimes == 5, 5));
            // An unknown name is refused with the player-not-found tip.
            Do($"type {Gm}/reset/name 无此人");
            Do($"click {Gm}/reset/btn");
            Assert.True(Shows("Canvas", "玩家不存在"));
        }

        [Fact]
        public void QuitAsksFirstBeforeLoginToo()
        {
            Start();
            Do("key Escape");
            // Escape asks before login too. The expected text contains a literal backslash-n
            // (escaped in C#), and the remaining offline time is 0 s.
            Assert.True(Shows(Tip, "大侠真的不再玩会儿了嘛?\\n当前离线战斗时长剩余:0秒"));
            Do($"click {Tip}/window/noBtn");
            PlayerLoop.Step(5);
            // Choosing no and stepping five frames must leave the quitting flag false.
            Assert.False(Quitting());

            EnterGame();
            OpenOptions();
            Do($"click {Option}/page/exit");
            Assert.True(Shows(Tip, "大侠真的不再玩会儿了嘛?"));
            Do($"click {Tip}/window/yesBtn");
            // Choosing yes from the options page sets the flag.
            Assert.True(Quitting());
        }
    }
}
