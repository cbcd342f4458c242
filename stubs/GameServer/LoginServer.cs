// Stand-in for the game's login server: accounts, the bulletin, the server list and the tokens for the game server.
using System;
using LoginSer;

namespace GameServer
{
    public static class LoginServer
    {
        public static void Register(Host host, Settings settings)
        {
            host.On<ReqBulletin>(MsgId.Bulletin, (c, req) => new ResBulletin { Line = settings.Bulletin });
            host.On<ReqRegisterNewUser>(MsgId.RegisterNewUser, (c, req) =>
            {
                if (World.Accounts.ContainsKey(req.Account)) throw new Refusal("账号已存在");
                World.Accounts[req.Account] = new Account { Name = req.Account, Pwd = req.Pwd };
                return new ResRegisterNewUser();
            });
            host.On<ReqChangePwd>(MsgId.ChangePwd, (c, req) =>
            {
                if (!World.Accounts.TryGetValue(req.Account, out var a) || a.Pwd != req.OldPwd) throw new Refusal("账号或原密码错误");
                a.Pwd = req.NewPwd;
                return new ResChangePwd();
            });
            host.On<ReqLoginToSer>(MsgId.LoginToSer, (c, req) =>
            {
                if (!World.Accounts.TryGetValue(req.Account, out var a)) throw new Refusal("账号不存在");
                if (a.Pwd != req.Pwd) throw new Refusal("密码错误");
                c.Session = a;
                var res = new ResLoginToSer();
                for (int i = 0; i < settings.Servers.Length; i++)
                {
                    var uid = (i + 1).ToString();
                    res.ServerList.Add(new ServerBean { Uid = uid, Name = settings.Servers[i], State = 0, Last = a.LastServer == uid });
                }
                return res;
            });
            host.On<ReqChooseGameSer>(MsgId.ChooseGameSer, (c, req) =>
            {
                if (!(c.Session is Account a)) throw new Refusal("请先登录");
                if (!int.TryParse(req.ChooseUid, out var i) || i < 1 || i > settings.Servers.Length) throw new Refusal("服务器不存在");
                a.LastServer = req.ChooseUid;
                var token = Guid.NewGuid().ToString("N");
                World.Tokens[token] = (a.Name, req.ChooseUid);
                return new ResChooseGameSer { Token = token, Addr = settings.Addr, Port = settings.GamePort, ChatAddr = settings.Addr, ChatPort = settings.ChatPort };
            });
        }
    }
}
