using System;
using System.Collections;
using System.IO;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;
using ServerRoleState = GameServer.RoleState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The start's scene on the stand-in's loop, against the server stand-in run in this process.</summary>
    public static class GameScene
    {
        internal static Server server;

        /// <summary>Builds the start's scene; the PlayerPrefs file of an earlier run when given (a restart), else a new one.</summary>
        public static void Start(string prefs = null)
        {
            server ??= Server.Start(Settings.FromAddrFile());
            PlayerLoop.Reset();
            // each test is a new process to the client: BattleInstance registers its notices once a process
            const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
            typeof(BattleInstance).GetField("once", statics).SetValue(null, false);
            ((IDictionary)typeof(BattleInstance).GetField("MsgData", statics).GetValue(null)).Clear();
            ((IList)typeof(BattleInstance).GetField("drugInvoke", statics).GetValue(null)).Clear();
            foreach (EventCenter.EType type in Enum.GetValues(typeof(EventCenter.EType))) EventCenter.EM.Singleton.Clear(type);
            // as a new process would: no role yet, and no tip nodes pooled from the scene just destroyed
            typeof(ServerData).GetField("roleInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (var pool in new[] { "floatingMsgList", "myNode" })
                ((dynamic)typeof(TipsManager).GetField(pool, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json"));
            Program.BuildScene();
            Assert.True(PlayerLoop.RunUntil(() => LoginService.GetInstance().bulletin != null, 5));
        }

        public const string LoginRoot = "Canvas/login(Clone)";
        static int accounts;

        public static string Do(string command) => GameConsole.Execute(command);

        /// <summary>Fills the register page and submits it; a new account name when none is given.</summary>
        public static string Register(string pwd1, string pwd2, string account = null)
        {
            account ??= "tester" + ++accounts;
            Do($"click {LoginRoot}/prelogin/regiterBtn");
            Do($"type {LoginRoot}/assign/account {account}");
            Do($"type {LoginRoot}/assign/pwd1 {pwd1}");
            Do($"type {LoginRoot}/assign/pwd2 {pwd2}");
            Do($"click {LoginRoot}/assign/btn");
            return account;
        }

        /// <summary>Registers an account (a new name when none is given) and confirms the alert that tells of it.</summary>
        public static string Registered(string pwd, string account = null)
        {
            account = Register(pwd, pwd, account);
            Assert.True(Shows("Canvas", "注册成功"));
            Do("click Canvas/tipPage(Clone)/window/confirmBtn");
            return account;
        }

        /// <summary>Registers a new account and logs in with it.</summary>
        public static string RegisterAndLogIn(string account = null)
        {
            account = Registered("pw", account);
            Do($"click {LoginRoot}/prelogin/loginBtn");
            Assert.True(Shows($"{LoginRoot}/serverList", "一区"));
            return account;
        }

        /// <summary>A new account with a new role on the first server, in the game with the offline window confirmed.</summary>
        public static string EnterGame(string account = null)
        {
            account = RegisterAndLogIn(account);
            CreateRole(account);
            Do("click Canvas/tipPage(Clone)/window/confirmBtn");
            return account;
        }

        /// <summary>Picks the first server, confirms it and creates the role 侠account, up to the offline window.</summary>
        public static void CreateRole(string account)
        {
            Do($"click {LoginRoot}/serverList/serverBg/listOfSer/Viewport/Content/server");
            Do($"click {LoginRoot}/serverList/startBtn");
            Do("click Canvas/tipPage(Clone)/window/yesBtn");
            Assert.True(Shows("Canvas/createRole(Clone)", "btn"));
            Do($"type Canvas/createRole(Clone)/name 侠{account}");
            Do("click Canvas/createRole(Clone)/btn");
            Assert.True(Shows("Canvas/tipPage(Clone)", "挂机时长"));
        }

        /// <summary>The server's role of an account and the game connection it entered on.</summary>
        public static (ServerRoleState role, Conn conn) ServerRole(string account)
        {
            lock (World.Lock)
            {
                var role = World.FindRole(account, "1");
                lock (server.Game.Conns) return (role, server.Game.Conns.Find(c => c.Session == role));
            }
        }

        /// <summary>Runs the loop until what the command path shows contains text.</summary>
        public static bool Shows(string path, string text, float seconds = 5) =>
            PlayerLoop.RunUntil(() => Do("show " + path).Contains(text), seconds);
    }
}
