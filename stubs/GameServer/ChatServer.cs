// Stand-in for the game's chat server: the world channel and its history.
using Chat;

namespace GameServer
{
    public static class ChatServer
    {
        const int HistoryCount = 30;

        public static void Register(Host host)
        {
            host.On<ReqAssignToServer>(MsgId.AssignToServer, (c, req) =>
            {
                var role = World.Roles.Find(r => r.Info.UUID.ToString() == req.UserId);
                if (role == null) throw new Refusal("角色不存在");
                c.Session = role;
                var res = new ResAssignToServer { Succeed = true, ServerTime = World.NowMills() };
                res.HistoryChat.AddRange(World.ChatHistory);
                return res;
            });
            host.On<ReqChat>(MsgId.Chat, (c, req) =>
            {
                if (!(c.Session is RoleState role)) throw new Refusal("未连接聊天服务器");
                var msg = new ResChat { Time = World.NowMills(), Msg = req.Msg, SelfName = role.Info.Name };
                World.ChatHistory.Add(msg);
                if (World.ChatHistory.Count > HistoryCount) World.ChatHistory.RemoveAt(0);
                host.Broadcast(MsgId.Chat, msg, other => other.Session is RoleState);
                return null;
            });
        }
    }
}
