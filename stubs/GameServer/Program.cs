// Stand-in for the game's login, game and chat servers: one console program listening on 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    /// <summary>The stand-in's settings: the login address of Resources/addr.txt, and the game and chat servers on the two next ports.</summary>
    public class Settings
    {
        public string Addr = "127.0.0.1";
        public int LoginPort = 3564;
        public int GamePort => LoginPort + 1;
        public int ChatPort => LoginPort + 2;
        public string Bulletin = Environment.GetEnvironmentVariable("GAMESERVER_BULLETIN") ?? "欢迎来到游戏，祝您游戏愉快！";
        public string[] Servers = { "一区", "二区" };
        /// <summary>The CD keys and their items: "KEY=itemId#count,itemId#count;KEY2=…".</summary>
        public string CdKeys = Environment.GetEnvironmentVariable("GAMESERVER_CDKEYS") ?? "XIAKE2026=2#100,1#5000";
        /// <summary>Goods on the trade market beside the roles' own: "itemId#count=priceItemId#count;…" (none when unset).</summary>
        public string Trade = Environment.GetEnvironmentVariable("GAMESERVER_TRADE") ?? "";

        public static Settings FromAddrFile()
        {
            var s = new Settings();
            var parts = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "addr.txt")).Trim().Split(':');
            s.Addr = parts[0];
            s.LoginPort = int.Parse(parts[1]);
            return s;
        }
    }

    public class Server
    {
        public Host Login, Game, Chat;

        public static Server Start(Settings settings)
        {
            var s = new Server { Login = new Host("login", settings.LoginPort), Game = new Host("game", settings.GamePort), Chat = new Host("chat", settings.ChatPort) };
            LoginServer.Register(s.Login, settings);
            GameLogic.Register(s.Game);
            Guilds.Register(s.Game);
            Town.Register(s.Game);
            Mails.Register(s.Game);
            RolePage.Register(s.Game);
            Rewards.Register(s.Game);
            Battle.Register(s.Game);
            ChatServer.Register(s.Chat);
            Options.Register(s.Game, settings);
            Activities.Register(s.Game);
            Trade.Register(s.Game, settings);
            s.Login.Start();
            s.Game.Start();
            s.Chat.Start();
            return s;
        }

        public void Stop()
        {
            Login.Stop();
            Game.Stop();
            Chat.Stop();
        }

        public static void Main(string[] args)
        {
            var settings = Settings.FromAddrFile();
            var server = Start(settings);
            Console.WriteLine($"login {settings.Addr}:{settings.LoginPort}, game :{settings.GamePort}, chat :{settings.ChatPort}");
            // "stop" and "start" on standard input close and reopen the servers, keeping the state (a lost connection by hand).
            for (string line; (line = Console.ReadLine()) != null;)
                if (line == "stop") server.Stop(); else if (line == "start") server = Start(settings);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
