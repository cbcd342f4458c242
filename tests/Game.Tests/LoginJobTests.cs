/*
 * Drives the login screen through text commands sent to Do (click, type, show) and checks the
 * panels and tips that appear, with Shows used where a tip's text must be found. Every test calls
 * Start first, so each begins from a newly loaded scene. Accounts come from Registered or
 * RegisterAndLogIn and are not shared between tests. Register takes the password, its repeat and,
 * optionally, the account name, as its calls here show.
 */
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class LoginJobTests
    {
        [Fact]
        public void StartShowsTheBulletinWithItsRedDot()
        {
            Start();
            Assert.Contains("red dot", Do($"show {LoginRoot}/bulletinBtn"));
            Do($"click {LoginRoot}/bulletinBtn");
            Assert.Contains("欢迎来到游戏", Do($"show {LoginRoot}/bulletin"));
            Assert.DoesNotContain("red dot", Do($"show {LoginRoot}/bulletinBtn"));
        }

        [Fact]
        public void LoginScreenChecksItsInput()
        {
            Start();
            Do($"click {LoginRoot}/prelogin/loginBtn");
            // Clicking login with both fields empty brings up the empty-input tip somewhere under
            // Canvas.
            Assert.True(Shows("Canvas", "账号和密码不能为空"));
            Register("a", "b");
            Assert.True(Shows("Canvas", "两次密码不相同"));
            Register("", "");
            Assert.True(Shows("Canvas", "密码不符合规范"));
            Register("pw", "pw", "has space");
            Assert.True(Shows("Canvas", "账号不符合规范"));
            // The register page must be left before the password-change button on prelogin can be
            // reached.
            Do($"click {LoginRoot}/assign/backBtn");
            Do($"click {LoginRoot}/prelogin/changePwdBtn");
            Do($"click {LoginRoot}/pwdPage/btn");
            Assert.True(Shows("Canvas", "账号名不能为空"));
            // The old-password field is left empty, and the mismatch of the two new passwords is
            // what gets reported.
            Do($"type {LoginRoot}/pwdPage/account someone");
            Do($"type {LoginRoot}/pwdPage/pwd1 new1");
            Do($"type {LoginRoot}/pwdPage/pwd2 new2");
            Do($"click {LoginRoot}/pwdPage/btn");
            Assert.True(Shows("Canvas", "两次新密码不相同"));
        }

        [Fact]
        public void RegisterRefusesATakenName()
        {
            Start();
            // Registered returns the name of a new account with password "pw", so registering that
            // name again must be refused.
            var account = Registered("pw");
            Register("pw", "pw", account);
            Assert.True(Shows("Canvas", "账号已存在"));
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOne()
        {
            Start();
            var account = Registered("old");
            Do($"click {LoginRoot}/prelogin/changePwdBtn");
            Do($"type {LoginRoot}/pwdPage/account {account}");
            Do($"type {LoginRoot}/pwdPage/oldInput wrong");
            Do($"type {LoginRoot}/pwdPage/pwd1 new");
            Do($"type {LoginRoot}/pwdPage/pwd2 new");
            Do($"click {LoginRoot}/pwdPage/btn");
            Assert.True(Shows("Canvas", "原密码错误"));
            Do("click Canvas/tipPage(Clone)/window/confirmBtn");
            Do($"type {LoginRoot}/pwdPage/oldInput old");
            Do($"click {LoginRoot}/pwdPage/btn");
            Assert.True(Shows("Canvas", "密码修改成功，请牢记密码"));
            Do("click Canvas/tipPage(Clone)/window/confirmBtn");
            Do($"type {LoginRoot}/prelogin/account {account}");
            Do($"type {LoginRoot}/prelogin/pwd new");
            Do($"click {LoginRoot}/prelogin/loginBtn");
            // Logging in with the new password reaches the server list, which shows that the
            // change took effect on the server.
            Assert.True(Shows($"{LoginRoot}/serverList", "一区"));
        }

        [Fact]
        public void LoginShowsTheServersAndARowPicksOne()
        {
            Start();
            var account = RegisterAndLogIn();
            var rows = $"{LoginRoot}/serverList/serverBg/listOfSer/Viewport/Content";
            // The cloned row is the second server row, so picking it shows that server's name in
            // serverInfo.
            Do($"click {rows}/server(Clone)");
            Assert.Contains("二区", Do($"show {LoginRoot}/serverList/serverInfo/serName"));

            Do($"click {LoginRoot}/serverList/backBtn");
            // The account field still holds the name from the earlier login, so only the password
            // needs to be wrong.
            Do($"type {LoginRoot}/prelogin/pwd wrong");
            Do($"click {LoginRoot}/prelogin/loginBtn");
            Assert.True(Shows("Canvas", "密码错误"));
        }
    }
}
