/*
 * Sets up a second player as a raw protocol client alongside the scene, to test guild, chat and
 * red-envelope features against the server. Peer.Enter registers and logs in through the login
 * port, creates a role on the game port and optionally joins chat. Listen keeps the last message
 * per id, Wait removes it, and Ask and Refusal pair a send with that wait. The tests mix console
 * clicks on the client with Peer requests and check the results on both sides.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Chat;
using GameServer;
using Google.Protobuf;
using LoginSer;
using LogicSer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;
using MsgId = LogicSer.MsgId;

namespace Game.Tests
{
    /// <summary>A second player: a raw protocol client on the stand-in's framing, keeping the last message of each id.</summary>
    class Peer : IDisposable
    {
        /// <summary>
        /// A running number that, together with a GUID fragment, keeps every peer's account name
        /// unique.
        /// </summary>
        static int count;
        readonly Host inbox = new Host("peer", 0);
        /// <summary>
        /// The latest message per id, read and written under its own lock because the connection's
        /// thread fills it.
        /// </summary>
        readonly Dictionary<int, IMessage> got = new Dictionary<int, IMessage>();
        readonly Conn conn;
        public string Name;
        public AccountInfo Info;

        /// <summary>
        /// Registers the ErrorCode listener before the read thread starts, so a refusal that
        /// arrives early is still kept.
        /// </summary>
        Peer(int port)
        {
            var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            s.Connect(IPAddress.Loopback, port);
            conn = new Conn(s, inbox);
            Listen<CommonProtocol.ErrorCode>(CommonProtocol.MsgIdCommonProtocol.MsgIdErrorInfo);
            new Thread(conn.Run) { IsBackground = true }.Start();
        }

        /// <summary>A new account and role on the first server, logged in to the game server (and to the chat server if asked).</summary>
        public static Peer Enter(bool chat = false)
        {
            var settings = Settings.FromAddrFile();
            var name = "路人" + ++count + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The login connection is only needed for the token, so it closes when Enter returns.
            using var login = new Peer(settings.LoginPort);
            login.Ask<ResRegisterNewUser>(LoginSer.MsgId.RegisterNewUser, new ReqRegisterNewUser { Account = name, Pwd = "pw" });
            login.Ask<ResLoginToSer>(LoginSer.MsgId.LoginToSer, new ReqLoginToSer { Account = name, Pwd = "pw", Version = 1800 });
            // Choosing server "1" returns the token that the game server login accepts.
            var token = login.Ask<ResChooseGameSer>(LoginSer.MsgId.ChooseGameSer, new ReqChooseGameSer { ChooseUid = "1" }).Token;
            var p = new Peer(settings.GamePort) { Name = name };
            // Logs in, creates the role, then logs in again, because Info is taken from the second
            // login.
            p.Ask<ResLogin>(MsgId.Login, new ReqLogin { Token = token });
            p.Ask<ResCreateNewRole>(MsgId.CreateNewRole, new ReqCreateNewRole { Name = name });
            p.Info = p.Ask<ResLogin>(MsgId.Login, new ReqLogin { Token = token }).Info;
            if (!chat) return p;
            p.chat = new Peer(settings.ChatPort);
            // The chat server identifies the user by the role UUID written as a string.
            p.chat.Ask<ResAssignToServer>(Chat.MsgId.AssignToServer, new ReqAssignToServer { UserId = p.Info.UUID + "" });
            return p;
        }

        Peer chat;

        /// <summary>
        /// The handler stores the message and returns null, so no reply is sent. Listening again on
        /// the same id replaces the handler.
        /// </summary>
        public void Listen<T>(Enum id) where T : IMessage, new() =>
            inbox.On<T>(id, (c, m) => { lock (got) got[Convert.ToInt32(id)] = m; return null; });

        /// <summary>Waits for the message of that id (one that Listen keeps) and takes it.</summary>
        public T Wait<T>(Enum id) where T : class, IMessage
        {
            IMessage m = null;
            // Removes the message so the next Wait needs a new one. The wait also ends early when
            // an entry is kept under key 100, and m stays null in that case. It fails after 5000
            // ms.
            Assert.True(SpinWait.SpinUntil(() => { lock (got) return got.Remove(Convert.ToInt32(id), out m) || got.ContainsKey(100); }, 5000));
            return m as T;
        }

        public T Ask<T>(Enum id, IMessage req) where T : class, IMessage, new()
        {
            Listen<T>(id);
            conn.Send(id, req);
            var res = Wait<T>(id);
            // When no reply came, the failure message is the Info of the ErrorCode stored under
            // key 100, or empty if there is none.
            Assert.True(res != null, Refused());
            return res;
        }

        /// <summary>Sends the request and gives the reason of its refusal.</summary>
        public string Refusal(Enum id, IMessage req)
        {
            conn.Send(id, req);
            // Waits only for the error message, so a reply that is accepted makes this wait time
            // out.
            return Wait<CommonProtocol.ErrorCode>(CommonProtocol.MsgIdCommonProtocol.MsgIdErrorInfo).Info;
        }

        string Refused() { lock (got) return got.Remove(100, out var e) ? ((CommonProtocol.ErrorCode)e).Info : ""; }

        /// <summary>
        /// Needs a peer entered with chat, since chat is null otherwise.
        /// </summary>
        public void Say(string line) => chat.conn.Send(Chat.MsgId.Chat, new ReqChat { Kind = 1, Msg = line });

        public void Dispose()
        {
            conn.Close();
            chat?.Dispose();
        }
    }

    public class GuildChatJobTests
    {
        /// <summary>
        /// G is the guild page, M its member page, Members the member rows, and Yes the command
        /// that confirms a yes/no tip.
        /// </summary>
        const string Tabs = "Canvas/uiGroup/GamePlay(Clone)/pageBg/btnGroup", G = "Canvas/uiGroup/GamePlay(Clone)/pageBg/pageContent/guild";
        const string M = G + "/guildMemberPage", Members = M + "/memberList/view/Content", Yes = "click Canvas/tipPage(Clone)/window/yesBtn";

        /// <summary>
        /// Clicking the first tab and then the guild tab reopens the guild page so it reloads its
        /// data.
        /// </summary>
        static void OpenGuild()
        {
            Do($"click {Tabs}/tab");
            Do($"click {Tabs}/tab(Clone)#7");
        }

        /// <summary>
        /// Accepts the first pending request, then reopens the guild and shows the member list.
        /// </summary>
        static void Accept(string name)
        {
            OpenGuild();
            Do($"click {M}/btnGroup/reqBtn");
            Assert.True(Shows(M + "/requestList", name));
            Do($"click {M}/requestList/view/Content/row/confirm");
            OpenGuild();
            Do($"click {M}/btnGroup/memBtn");
        }

        [Fact]
        public void GuildCreateAcceptRankKickHandOverRewardLeave()
        {
            Start();
            // The role's name is 侠 followed by the account, as CreateRole types it.
            var me = "侠" + EnterGame();
            Do("click Canvas/stateUI/bottomUI/missionBtn");
            Do($"click {Tabs}/tab(Clone)#7");
            // Creating a guild with an empty name is refused.
            Do($"click {G}/guildList/tips/btn");
            Assert.True(Shows("Canvas", "行会名字不规范"));
            var guild = "会" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Do($"type {G}/guildList/tips/input {guild}");
            Do($"click {G}/guildList/tips/btn");
            Do(Yes);
            Assert.True(Shows(M, "行会老大:" + me));

            using var peer = Peer.Enter();
            // Listens before the request so the enter notice is kept when the request is accepted.
            peer.Listen<GuildEnterNotify>(MsgId.GuildEnterNotify);
            peer.Ask<ResGuildRequest>(MsgId.GuildRequest, new ReqGuildRequest { GuildName = guild });
            Assert.True(Shows("Canvas", "新的成员申请"));
            Accept(peer.Name);
            Assert.Equal(guild, peer.Wait<GuildEnterNotify>(MsgId.GuildEnterNotify).GuildName);
            Assert.True(Shows(Members, peer.Name + "\t-->会员"));
            // row(Clone) is the second member row, the peer's, because the owner's row comes
            // first.
            Do($"click {Members}/row(Clone)");
            Do($"click {M}/memberOption/option/officer");
            Assert.True(Shows(Members, "-->官员"));
            Do($"click {Members}/row(Clone)");
            Do($"click {M}/memberOption/option/del");
            Assert.True(Shows("Canvas", "操作成功"));
            // Being removed sends the peer an enter notice with an empty guild name.
            Assert.Equal("", peer.Wait<GuildEnterNotify>(MsgId.GuildEnterNotify).GuildName);
            OpenGuild();
            Assert.True(PlayerLoop.RunUntil(() => !Do($"show {Members}").Contains(peer.Name), 5));

            peer.Ask<ResGuildRequest>(MsgId.GuildRequest, new ReqGuildRequest { GuildName = guild });
            Accept(peer.Name);
            Do($"click {Members}/row(Clone)");
            // Handing over the master role makes the client's own role an ordinary member.
            Do($"click {M}/memberOption/option/giveMaster");
            Do(Yes);
            Assert.True(Shows(Members, me + "\t-->会员"));
            Do($"click {M}/btnGroup/mainBtn");
            Do($"click {M}/mainPage/sign");
            // Signing in at the guild adds 200 gold, so the bar reads 1200.
            Assert.True(Shows("Canvas/TopUI/topUI/gold", "1200"));
            Do("click Canvas/tipPage(Clone)/window/confirmBtn");
            Do($"click {M}/mainPage/exitBtn");
            Do(Yes);
            Assert.True(Shows("Canvas", "退出成功"));
            // After the client leaves, the guild list names the peer as leader.
            Assert.True(Shows(G + "/guildList", "会长:" + peer.Name));
        }

        [Fact]
        public void GuildRulesRefuseWhatTheRankDoesNotAllow()
        {
            Start();
            using var a = Peer.Enter();
            using var b = Peer.Enter();
            var guild = "规" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Each refusal is matched by its exact text.
            Assert.Equal("行会名字不规范", a.Refusal(MsgId.GuildCreateGuild, new ReqGuildCreateGuild { GuildName = "" }));
            a.Ask<ResGuildCreateGuild>(MsgId.GuildCreateGuild, new ReqGuildCreateGuild { GuildName = guild });
            Assert.Equal("行会名字已被使用", b.Refusal(MsgId.GuildCreateGuild, new ReqGuildCreateGuild { GuildName = guild }));
            b.Ask<ResGuildRequest>(MsgId.GuildRequest, new ReqGuildRequest { GuildName = guild });
            var accept = new ReqGuildRequestOption();
            // The accept request lists the UUIDs of the applicants to admit, here b alone.
            accept.UserId.Add(b.Info.UUID);
            a.Ask<ResGuildRequestOption>(MsgId.GuildRequestOption, accept);
            // An ordinary member may not remove the owner, and the owner may not remove itself.
            Assert.Equal("没有管理权限", b.Refusal(MsgId.GuildDelPerson, new ReqGuildDelPerson { PersonUid = a.Info.UUID }));
            Assert.Equal("不允许操作自己", a.Refusal(MsgId.GuildDelPerson, new ReqGuildDelPerson { PersonUid = a.Info.UUID }));
            // With the GuilderFu rank, b may still neither remove the owner nor change the owner's
            // rank.
            a.Ask<ResGuildSetOfficer>(MsgId.GuildSetOfficer, new ReqGuildSetOfficer { PersonUid = b.Info.UUID, Tp = GuildPersonType.GuilderFu });
            Assert.Equal("没有管理权限", b.Refusal(MsgId.GuildDelPerson, new ReqGuildDelPerson { PersonUid = a.Info.UUID }));
            Assert.Equal("没有管理权限", b.Refusal(MsgId.GuildSetOfficer, new ReqGuildSetOfficer { PersonUid = a.Info.UUID, Tp = GuildPersonType.Officer }));
            b.Ask<ResGuildReward>(MsgId.GuildReward, new ReqGuildReward());
            // The guild reward can be taken once a day.
            Assert.Equal("今日已领取", b.Refusal(MsgId.GuildReward, new ReqGuildReward()));

            // When the owner leaves, the only member left becomes owner with the GuilderPlus rank.
            a.Ask<ResGuildLeaveGuild>(MsgId.GuildLeaveGuild, new ReqGuildLeaveGuild());
            var page = b.Ask<ResGuildPage>(MsgId.GuildPage, new ReqGuildPage());
            Assert.Equal(b.Name, page.Owner);
            Assert.Equal(GuildPersonType.GuilderPlus, Assert.Single(page.PersonList).TypeOfPerson);
            // Once the last member leaves, the guild no longer appears in the list.
            b.Ask<ResGuildLeaveGuild>(MsgId.GuildLeaveGuild, new ReqGuildLeaveGuild());
            Assert.DoesNotContain(a.Ask<ResGuildList>(MsgId.GuildList, new ReqGuildList()).List, g => g.GuildName == guild);
        }

        [Fact]
        public void ChatShowsHistoryChecksTheLineMasksAndMarksTheBattleTab()
        {
            Start();
            using var peer = Peer.Enter(true);
            var first = "早" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The line is said before this client enters, so it must appear in the chat history.
            peer.Say(first);
            EnterGame();
            const string chat = "Canvas/uiGroup/battlePage(Clone)/chat";
            Assert.True(Shows(chat, peer.Name + ":" + first));
            Do($"click {chat}/send");
            Assert.True(Shows("Canvas", "无法发送空消息"));
            // A 31-character line is refused as too long.
            Do($"type {chat}/input {new string('长', 31)}");
            Do($"click {chat}/send");
            Assert.True(Shows("Canvas", "消息过长"));
            // The filtered word comes back replaced by a single *.
            Do($"type {chat}/input 谁有外挂");
            Do($"click {chat}/send");
            Assert.True(Shows(chat, ":谁有*\""));
            // A second send right after the first is refused as too frequent.
            Do($"type {chat}/input 再说一句");
            Do($"click {chat}/send");
            Assert.True(Shows("Canvas", "发送太频繁啦"));

            // On the map page, an incoming line puts a red dot on the battle button, and opening
            // the battle page clears it.
            Do("click Canvas/stateUI/bottomUI/mapBtn");
            peer.Say("你好");
            Assert.True(Shows(chat, peer.Name + ":你好"));
            Assert.Contains("red dot", Do("show Canvas/stateUI/bottomUI/battleBtn"));
            Do("click Canvas/stateUI/bottomUI/battleBtn");
            Assert.DoesNotContain("red dot", Do("show Canvas/stateUI/bottomUI/battleBtn"));
        }

        [Fact]
        public void RedEnvelopeGoesToEveryClientAndGivesDiamonds()
        {
            Start();
            EnterGame();
            using var peer = Peer.Enter();
            // Both listeners are registered before the envelope is sent so neither notice is
            // missed.
            peer.Listen<HongBaoNotify>(MsgId.HongBaoNotify);
            peer.Listen<ItemChangeNotify>(MsgId.ItemChangeNotify);
            const string red = "Canvas/uiGroup/option(Clone)/redSendPage";
            Do("click Canvas/stateUI/bottomUI/optionBtn");
            Do("click Canvas/uiGroup/option(Clone)/page/hongbao");
            // Sending ten envelopes without a greeting is refused.
            Do($"click {red}/page/ten");
            Assert.True(Shows("Canvas", "请输入祝福语"));
            Do($"type {red}/page/line 恭喜发财");
            Do($"click {red}/page/ten");
            Do(Yes);
            Assert.True(Shows("Canvas", "发送成功"));
            // After sending, the top bar's diamond count reads 90.
            Assert.True(Shows("Canvas/TopUI/topUI/diamond", "\"90\""));
            Assert.True(Shows("Canvas/hongbaopool", "的10个红包\\n大佬说:恭喜发财"));

            var card = peer.Wait<HongBaoNotify>(MsgId.HongBaoNotify);
            peer.Ask<ResTakeRedProfit>(MsgId.TakeRedProfit, new ReqTakeRedProfit { Uid = card.Uid });
            // The peer's grab is paid in the currency with gameGoldId.
            Assert.Equal(ServerData.gameGoldId, peer.Wait<ItemChangeNotify>(MsgId.ItemChangeNotify).List[0].ItemId);
            Assert.Equal("已经抢过这个红包了", peer.Refusal(MsgId.TakeRedProfit, new ReqTakeRedProfit { Uid = card.Uid }));
            // The sender grabs from its own envelope too, and the diamond count goes from 90 to
            // 91.
            Do("click Canvas/hongbaopool/redCard(Clone)");
            Assert.True(Shows("Canvas/TopUI/topUI/diamond", "\"91\""));
            Assert.True(PlayerLoop.RunUntil(() => !Do("show Canvas/hongbaopool").Contains("redCard"), 5));
            // A peer without enough diamonds is refused when it asks to send 1000 envelopes.
            Assert.Equal("元宝不足", peer.Refusal(MsgId.SendRedProfit, new ReqSendRedProfit { Msg = "多", Cnt = 1000 }));
        }
    }
}
