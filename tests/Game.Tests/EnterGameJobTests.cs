/*
 * Walks a new account through registering, choosing a server and creating a role, then checks the
 * top bar and switches between the bottom pages.
 */
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class EnterGameJobTests
    {
        [Fact]
        public void NewAccountCreatesARoleThenLoadsThePages()
        {
            Start();
            var account = RegisterAndLogIn();
            Do($"click {LoginRoot}/serverList/startBtn");
            // Pressing start before a server is picked shows the "no server selected" alert.
            Assert.True(Shows("Canvas", "未选择服务器"));
            CreateRole(account);
            var top = Do("show Canvas/TopUI/topUI");
            Assert.Contains($"侠{account}  Lv.1", top);
            // A new role shows 1000 gold and the 100 experience that level 1 needs.
            Assert.Contains("\"1000\"", top);
            Assert.Contains("\"100\"", top);
            Do("click Canvas/tipPage(Clone)/window/confirmBtn");

            Do("click Canvas/stateUI/bottomUI/mapBtn");
            Assert.True(Shows("Canvas/uiGroup", "mapPage(Clone)"));
            Do("click Canvas/stateUI/bottomUI/roleBtn");
            Assert.True(Shows("Canvas/uiGroup", "rolePage(Clone)"));
            // Opening the role page replaces the map page rather than stacking on it.
            Assert.DoesNotContain("mapPage(Clone)", Do("show Canvas/uiGroup"));
            Assert.Contains("battleBtn toggle=off", Do("show Canvas/stateUI"));
        }
    }
}
