/*
 * Covers how the client reacts when its server disappears or refuses a request, and the trade
 * page's goods list. Tests replace the shared server by stopping it and starting a new one from
 * Settings.FromAddrFile. The restart comes before the prompt is answered, so a reconnect finds a
 * live server. Refusals are injected on the newest game connection, with a level from 1 to 4 that
 * picks how the client shows them.
 */
using GameServer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class ReconnectTradeJobTests
    {
        const string Tips = "Canvas/tipPage(Clone)";

        [Fact]
        public void LostServerAsksThenLogsInAgainOrQuits()
        {
            Start();
            EnterGame();
            // Stopping the server must bring up the reconnect prompt.
            server.Stop();
            Assert.True(Shows(Tips, "链接断开，是否重新链接"));
            server = Server.Start(Settings.FromAddrFile());
            Do($"click {Tips}/window/yesBtn");
            Assert.True(Shows("Canvas", "重连成功"));
            // The chat connection is re-established too, not only the game one.
            Assert.True(PlayerLoop.RunUntil(() => server.Chat.Conns.Count > 0, 5));

            server.Stop();
            Assert.True(Shows(Tips, "链接断开，是否重新链接"));
            server = Server.Start(Settings.FromAddrFile());
            // Declining the prompt makes the client quit.
            Do($"click {Tips}/window/noBtn");
            Assert.True(PlayerLoop.Quitting);
        }

        [Fact]
        public void ErrorLevelsShowAsRegisteredAndReleaseTheWait()
        {
            Start();
            var account = Registered("pw");
            Do($"type {LoginRoot}/prelogin/account {account}");
            Do($"type {LoginRoot}/prelogin/pwd wrong");
            Do($"click {LoginRoot}/prelogin/loginBtn");
            Assert.True(Shows(Tips, "<color=red>密码错误</color>"));
            // After an error tip the "connecting..." wait must be gone within one second.
            PlayerLoop.RunFor(1);
            Assert.DoesNotContain("connecting...", Do("show Canvas"));
            Do($"click {Tips}/window/confirmBtn");

            EnterGame();
            // The newest game connection belongs to the client that just entered.
            var game = server.Game.Conns[^1];
            game.Refuse((int)LogicSer.MsgId.EnterGame, new Refusal("一级", 1));
            Assert.True(Shows("Canvas/floatMsg(Clone)", "<color=red>一级</color>"));
            game.Refuse((int)LogicSer.MsgId.EnterGame, new Refusal("二级", 2));
            Assert.True(Shows(Tips, "<color=red>二级</color>"));
            Do($"click {Tips}/window/confirmBtn");
            game.Refuse((int)LogicSer.MsgId.EnterGame, new Refusal("三级", 3));
            Assert.True(Shows(Tips, "三级"));
            Assert.True(PlayerLoop.RunUntil(() => !server.Game.Conns.Contains(game), 5));
            // Accepting the level-3 tip reconnects on a new connection.
            Do($"click {Tips}/window/yesBtn");
            Assert.True(Shows("Canvas", "重连成功"));
            // Level 4, sent with message id 0, shows a tip, and the client quits only once it is
            // confirmed.
            server.Game.Conns[^1].Refuse(0, new Refusal("四级", 4));
            Assert.True(Shows(Tips, "四级"));
            Assert.False(PlayerLoop.Quitting);
            Do($"click {Tips}/window/confirmBtn");
            Assert.True(PlayerLoop.Quitting);
        }

        [Fact]
        public void KindButtonsListTheGoodsOfThatKindWithPrices()
        {
            // The server is restarted with a trade setting so the goods are known. The asserts
            // show item 20 costing 300 with price item image 1, and item 21 costing 20.
            server?.Stop();
            var settings = Settings.FromAddrFile();
            settings.Trade = "20#1=1#300;21#1=2#20";
            server = Server.Start(settings);
            Start();
            EnterGame();
            const string Town = "Canvas/uiGroup/mapPage(Clone)/town", Trade = Town + "/contentView/trade(Clone)",
                Kinds = Trade + "/kindGroup/view/Content", Goods = Trade + "/goodList/view/Content";
            Do("click Canvas/stateUI/bottomUI/mapBtn");
            Do("click Canvas/uiGroup/mapPage(Clone)/mapPage/mainTown/view/Content/row");
            Do($"click {Town}/btnGroup/Viewport/Content/tab(Clone)#3");
            Assert.Contains("Text text=\"男衣\"", Do($"show {Kinds}/btn(Clone)"));
            Assert.DoesNotContain("MailBoxPage", Do($"show {Town}/contentView"));

            Do($"click {Kinds}/btn");
            Assert.True(Shows(Goods, "itemName text=\"木剑\""));
            var row = Do($"show {Goods}");
            Assert.Contains("itemCnt text=\"+0\"", row);
            Assert.Contains("priceItem image=1", row);
            Assert.Contains("cnt text=\"300\"", row);
            Do($"click {Kinds}/btn(Clone)");
            Assert.True(Shows(Goods, "itemName text=\"布衣(男)\""));
            Assert.Contains("cnt text=\"20\"", Do($"show {Goods}"));
            // This kind has no goods, so the list must empty, which is polled because the refresh
            // is not immediate.
            Do($"click {Kinds}/btn(Clone)#5");
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {Goods}").Contains("itemName"), 5));
        }
    }
}
