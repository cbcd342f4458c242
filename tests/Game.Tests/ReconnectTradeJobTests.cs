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
            server.Stop();
            Assert.True(Shows(Tips, "链接断开，是否重新链接"));
            server = Server.Start(Settings.FromAddrFile());
            Do($"click {Tips}/window/yesBtn");
            Assert.True(Shows("Canvas", "重连成功"));
            Assert.True(PlayerLoop.RunUntil(() => server.Chat.Conns.Count > 0, 5));

            server.Stop();
            Assert.True(Shows(Tips, "链接断开，是否重新链接"));
            server = Server.Start(Settings.FromAddrFile());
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
            PlayerLoop.RunFor(1);
            Assert.DoesNotContain("connecting...", Do("show Canvas"));
            Do($"click {Tips}/window/confirmBtn");

            EnterGame();
            var game = server.Game.Conns[^1];
            game.Refuse((int)LogicSer.MsgId.EnterGame, new Refusal("一级", 1));
            Assert.True(Shows("Canvas/floatMsg(Clone)", "<color=red>一级</color>"));
            game.Refuse((int)LogicSer.MsgId.EnterGame, new Refusal("二级", 2));
            Assert.True(Shows(Tips, "<color=red>二级</color>"));
            Do($"click {Tips}/window/confirmBtn");
            game.Refuse((int)LogicSer.MsgId.EnterGame, new Refusal("三级", 3));
            Assert.True(Shows(Tips, "三级"));
            Assert.True(PlayerLoop.RunUntil(() => !server.Game.Conns.Contains(game), 5));
            Do($"click {Tips}/window/yesBtn");
            Assert.True(Shows("Canvas", "重连成功"));
            server.Game.Conns[^1].Refuse(0, new Refusal("四级", 4));
            Assert.True(Shows(Tips, "四级"));
            Assert.False(PlayerLoop.Quitting);
            Do($"click {Tips}/window/confirmBtn");
            Assert.True(PlayerLoop.Quitting);
        }

        [Fact]
        public void KindButtonsListTheGoodsOfThatKindWithPrices()
        {
            Start();
            EnterGame();
            var seller = server.Game.Conns[^1];
            var sword = World.MakeItem(20, 1);
            lock (World.Lock) Items.Give(seller, (GameServer.RoleState)seller.Session, false, sword);
            LogicService.GetInstance().net.SendDataToServer<LogicSer.ReqPutOnItemForSell>(LogicSer.MsgId.PutOnItemForSell, req =>
            {
                req.ItemUid = sword.ItemUUID;
                req.Count = 1;
                req.NeedItemId = 2;
                req.NeedCnt = 30;
            });
            Object.Instantiate(Resources.Load<GameObject>("prefab/trade/trade"), Utils.GetCanvas().transform);
            const string Kinds = "Canvas/trade(Clone)/kindGroup/view/Content", Goods = "Canvas/trade(Clone)/goodList/view/Content";
            Assert.Contains("Text text=\"男衣\"", Do($"show {Kinds}/btn(Clone)"));

            Do($"click {Kinds}/btn");
            Assert.True(Shows(Goods, "itemName text=\"木剑\""));
            var row = Do($"show {Goods}");
            Assert.Contains("itemCnt text=\"+0\"", row);
            Assert.Contains("cnt text=\"30\"", row);
            Do($"click {Kinds}/btn(Clone)");
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {Goods}").Contains("木剑"), 5));
        }
    }
}
