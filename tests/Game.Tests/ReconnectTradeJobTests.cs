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
            Assert.True(PlayerLoop.RunUntil(() => server.Chat.Conns.Count == 1, 5));

            server.Stop();
            Assert.True(Shows(Tips, "链接断开，是否重新链接"));
            server = Server.Start(Settings.FromAddrFile());
            Do($"click {Tips}/window/noBtn");
            Assert.True(PlayerLoop.Quitting);
        }
    }
}
