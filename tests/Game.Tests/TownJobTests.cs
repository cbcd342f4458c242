/*
 * These tests drive the client UI through "click" and "show" commands on object paths, then check
 * both the client's ServerData copy and the server's role. Every test first calls InTown, which
 * starts the scene, enters the game, captures the new server role into the shared static field and
 * opens the first town. Answer waits for a tip window with the given text and presses its button.
 * Server and the explicit locks hold World.Lock around every read or write of server state. Some
 * tests change the same value on both the server role and the client copy so that client-side
 * checks and server-side checks agree.
 */
using System;
using System.Linq;
using GameServer;
using LogicSer;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
    public class TownJobTests
    {
        /// <summary>
        /// Paths are built by concatenation, so renaming an object near the root, such as town,
        /// moves every path derived from it.
        /// </summary>
        const string Map = "Canvas/uiGroup/mapPage(Clone)", Town = Map + "/town", Tabs = Town + "/btnGroup/Viewport/Content",
            Box = Town + "/contentView/MailBoxPage", Mails = Box + "/MailBox/Viewport/Content", Smith = Town + "/contentView/strength",
            Storage = Town + "/contentView/storagePage", Card = "Canvas/itemShow(Clone)/view/Viewport/Content/cell/btnGroup";

        /// <summary>
        /// Overwritten by each test's InTown, so a test that skips InTown would see another test's
        /// role.
        /// </summary>
        static GameServer.RoleState role;

        /// <summary>A new role in the game, in the town 比奇城.</summary>
        static void InTown()
        {
            Start();
            var account = EnterGame();
            // Roles are named "侠" plus the account, and Single throws unless exactly one role
            // matches; the lock keeps the server from changing World.Roles during the search.
            lock (World.Lock) role = World.Roles.Single(r => r.Info.Name == "侠" + account);
            Do("click Canvas/stateUI/bottomUI/mapBtn");
            Do($"click {Map}/mapPage/mainTown/view/Content/row");
            // Waiting for the welcome mail's title means the mailbox has loaded before the test
            // goes on.
            Assert.True(Shows(Mails, "欢迎来到游戏"));
        }

        /// <summary>The tip window that shows text: clicks its button (confirm, or yes when asked).</summary>
        static void Answer(string text, string button = "confirmBtn")
        {
            string tip = null;
            // Probes tip windows #0 to #3 on each poll; the lambda stores the first match in tip,
            // so after RunUntil it holds that window's path, and the assertion reports the sought
            // text on failure.
            Assert.True(PlayerLoop.RunUntil(() => (tip = Enumerable.Range(0, 4).Select(k => "Canvas/tipPage(Clone)#" + k)
                .FirstOrDefault(t => Do("show " + t).Contains(text))) != null, 5), text);
            Do($"click {tip}/window/{button}");
        }

        static void TakeWelcomeMail()
        {
            // Tests call this so the welcome mail's attachments are already in the package before
            // they open a tab.
            Do($"click {Mails}/mail");
            Do($"click {Box}/MailPage/GetAppend");
            Answer("黑铁矿石");
            Do($"click {Box}/MailPage/Close");
        }

        /// <summary>
        /// Exceptions thrown by assertions inside change still release the lock, because lock exits
        /// in a finally block.
        /// </summary>
        static void Server(Action change) { lock (World.Lock) change(); }

        /// <summary>Whether the first town's row carries a lit red dot (the map page is hidden while in the town).</summary>
        static bool TownDot()
        {
            // The path is relative to the UIManager's transform, so it omits the "Canvas/" prefix
            // that Map carries.
            var row = UIManager.GetInstance().transform.Find("uiGroup/mapPage(Clone)/mapPage/mainTown/view/Content/row");
            // activeSelf is used rather than activeInHierarchy, so the hidden page does not turn a
            // lit dot off.
            return Enumerable.Range(0, row.childCount).Select(row.GetChild).Any(c => c.name == "red dot" && c.gameObject.activeSelf);
        }

        /// <summary>
        /// True when any line of the show output, trimmed, is exactly "on".
        /// </summary>
        static bool Marked(string path) => Do("show " + path).Split('\n').Any(l => l.Trim() == "on");

        [Fact]
        public void ChangeTheIdleMap()
        {
            InTown();
            Do($"click {Town}/back");
            var maps = Map + "/mapPage/outSide/view/Content";
            Do($"click {maps}/map(Clone)");
            Assert.True(Shows("Canvas/floatMsg(Clone)", "需要击败上一关BOSS"));

            // The unlock is set on both the server role and the client copy, so the client lets
            // the click through and the server accepts the change.
            Server(() => role.Info.UnlockMap = 1);
            ServerData.GetRoleData().UnlockMap = 1;
            Do($"click {maps}/map(Clone)");
            Answer("确定切换挂机地图至银杏山谷吗", "yesBtn");
            Assert.True(Shows("Canvas/stateUI/bottomUI", "battleBtn toggle=on"));
            Assert.Equal(2, ServerData.CurMap());
            Server(() => Assert.Equal(2, role.Info.MapId));
            Do("click Canvas/stateUI/bottomUI/mapBtn");
            // On reopening the map, the toggle moves to the cloned row and off the original row.
            Assert.True(PlayerLoop.RunUntil(() => Marked(maps + "/map(Clone)") && !Marked(maps + "/map"), 5));

            // Sends the request directly, skipping the UI check; the server refuses and the role
            // stays on map 2.
            LogicService.GetInstance().ChangeMap(req => req.MapId = 3, res => { });
            Answer("需要击败上一关BOSS");
            Server(() => Assert.Equal(2, role.Info.MapId));
        }

        [Fact]
        public void TownsOpenTheirTabs()
        {
            InTown();
            var tabs = Do("show " + Tabs);
            Assert.True(new[] { "驿站", "商店", "仓库", "铁匠铺" }.All(tabs.Contains));
            Do($"click {Town}/back");
            Do($"click {Map}/mapPage/mainTown/view/Content/row(Clone)");
            // The second town is gated by level 30.
            Assert.True(Shows("Canvas/floatMsg(Clone)", "等级不足 30"));

            // Only the client copy's level is raised, and that is enough for this click to open
            // the town.
            ServerData.GetRoleData().Level = 30;
            Do($"click {Map}/mapPage/mainTown/view/Content/row(Clone)");
            tabs = Do("show " + Tabs);
            Assert.Contains("仓库", tabs);
            // The second town has storage but no blacksmith.
            Assert.DoesNotContain("铁匠铺", tabs);
        }

        [Fact]
        public void MailboxReadsTakesAndDeletes()
        {
            InTown();
            Do($"click {Mails}/mail");
            Assert.True(Shows(Box + "/MailPage", "金创药(小量)"));
            // Polled because the read flag is set only when the reply arrives.
            Assert.True(PlayerLoop.RunUntil(() => ServerData.mailBox[0].Read, 5));
            Do($"click {Box}/MailPage/GetAppend");
            Answer("恭喜获得");
            Assert.True(Shows(Mails, "已领取"));
            Server(() => Assert.Equal(5, role.Info.Package.Items.Single(i => i.ItemId == 10).Count));
            Do($"click {Box}/MailPage/Close");

            // EndTime is in Unix seconds, one hour ahead, so the mail is not expired.
            var gift = new Mail { Title = "补偿", Msg = "停服补偿", EndTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600 };
            gift.ItemList.Add(new MailAttachment { ItemId = 30, Count = 3 });
            Server(() => GameServer.Mails.Send(null, role, gift));
            Assert.True(Shows(Mails, "补偿 <color=#4C8DAE>待领取</color>"));
            Assert.Contains("red dot", Do("show Canvas/stateUI/bottomUI/mapBtn"));
            Do($"click {Box}/GetAll");
            Answer("黑铁矿石");
            Assert.True(Shows(Mails, "补偿 <color=#67AD2E>已领取</color>"));
            // Count 5 is the gift's 3 plus the 2 of item 30 already taken from the welcome mail.
            Server(() => Assert.Equal(5, role.Info.Package.Items.Single(i => i.ItemId == 30).Count));

            Do($"click {Box}/DeleteReaded");
            Assert.True(PlayerLoop.RunUntil(() => !Do("show " + Mails).Contains("补偿"), 5));
            Assert.DoesNotContain("欢迎来到游戏", Do("show " + Mails));
            // DeleteReaded removed both mails, which were read and taken, so the server's list
            // must be empty.
            Assert.True(PlayerLoop.RunUntil(() => { lock (World.Lock) return role.Mails.Count == 0; }, 5));
        }

        [Fact]
        public void ShopSellsForGold()
        {
            InTown();
            Do($"click {Tabs}/tab(Clone)");
            var goods = Town + "/contentView/shopList/view/con";
            Assert.True(Shows(goods, "黑铁矿石"));
            // #1 selects the second good in the list.
            Do($"click {goods}/good(Clone)#1");
            // the card shows the goods' count (1), not the price (100)
            Assert.Contains("count text=\"\"", Do("show Canvas/itemShow(Clone)/view/Viewport/Content/cell/itemBg"));
            Do($"click {Card}/btn(Clone)");
            Answer("恭喜获得");
            Assert.True(Shows("Canvas/TopUI/topUI/gold", "\"500\""));
            Server(() => Assert.Equal(5, role.Info.Package.Items.Single(i => i.ItemId == 30).Count));

            Do($"click {goods}/good(Clone)#1");
            Do($"click {Card}/btn(Clone)#1");
            // bought again before the reply
            Do($"click {goods}/good(Clone)#1");
            Assert.DoesNotContain("error", Do($"click {Card}/btn(Clone)#1"));
            Answer("金币不足");
            // The server refused the second purchase, so its gold count stays at 500.
            Server(() => Assert.Equal(500, Items.Count(role, ServerData.gameCoinId)));
        }

        [Fact]
        public void StorageTakesAndGivesBack()
        {
            InTown();
            TakeWelcomeMail();
            Do($"click {Tabs}/tab(Clone)#1");
            Assert.True(Shows(Storage + "/package/Viewport/Content/cell", "木剑"));
            Do($"click {Storage}/package/Viewport/Content/cell/itemSlot(Clone)");
            Assert.True(Shows(Storage + "/storage/Viewport/Content/cell", "木剑"));
            Assert.DoesNotContain("木剑", Do($"show {Storage}/package/Viewport/Content/cell"));
            // The server's storage now holds exactly one entry, item 20.
            Server(() => Assert.Equal(20, role.Storage.Single().ItemId));

            Do($"click {Storage}/storage/Viewport/Content/cell/itemSlot(Clone)");
            Assert.True(Shows(Storage + "/package/Viewport/Content/cell", "木剑"));
            Assert.DoesNotContain("木剑", Do($"show {Storage}/storage/Viewport/Content/cell"));
            Server(() => Assert.Empty(role.Storage));
        }

        [Fact]
        public void StorageStacksWhatThePackageStacks()
        {
            InTown();
            Item scroll = null;
            // The first pass gives 1 of item 13 and the second gives 2, so the storage stack grows
            // from 1 to 3.
            for (int i = 1; i <= 2; i++)
            {
                Server(() => Items.Give(null, role, false, World.MakeItem(13, i)));
                // A clone taken under the lock gives the request a snapshot of the package entry.
                Server(() => scroll = role.Info.Package.Items.Single(p => p.ItemId == 13).Clone());
                // The request goes straight over the network, and the reply handler applies the
                // insert to the client's storage.
                LogicService.GetInstance().net.SendAndListen<ReqInsertItemToStorage, ResInsertItemToStorage>(MsgId.InsertItemToStorage,
                    req => req.ItemUid = scroll.ItemUUID, res => ServerData.InsertToStorage(scroll));
                Assert.True(PlayerLoop.RunUntil(() => ServerData.GetStorage().Any(s => s.ItemId == 13 && s.Count == (i == 1 ? 1 : 3)), 5));
            }
            var kept = ServerData.GetStorage().Single(s => s.ItemId == 13);
            // The merged stack keeps the first entry's UUID, with count 3.
            Server(() => Assert.Equal((kept.ItemUUID, 3L), (role.Storage.Single().ItemUUID, role.Storage.Single().Count)));

            Do($"click {Tabs}/tab(Clone)#1");
            Do($"click {Storage}/storage/Viewport/Content/cell/itemSlot(Clone)");
            // Taking the stack out removes that entry and puts all 3 in the package.
            Assert.True(PlayerLoop.RunUntil(() => !ServerData.GetStorage().Contains(kept), 5));
            Assert.Equal(3, ServerData.GetRoleData().Package.Items.Single(p => p.ItemId == 13).Count);
            Server(() => Assert.Empty(role.Storage));
        }

        [Fact]
        public void BlacksmithStrengthensASlot()
        {
            InTown();
            TakeWelcomeMail();
            Do($"click {Tabs}/tab(Clone)#2");
            // Without a selected slot, the button only shows a float message.
            Do($"click {Smith}/strengthBtn");
            Assert.True(Shows("Canvas/floatMsg(Clone)", "请先选择格子"));
            Do($"click {Smith}/weapon");
            Assert.Contains("需求金币数1000", Do("show " + Smith));
            Do($"click {Smith}/strengthBtn");
            Assert.True(Shows(Smith + "/weapon", "+1"));
            // Gold falls from 1000 to 0, and one item 30 is consumed, so the count goes from 2 to
            // 1.
            Assert.True(Shows("Canvas/TopUI/topUI/gold", "\"0\""));
            Assert.True(PlayerLoop.RunUntil(() => ServerData.GetRoleData().Package.Items.Single(p => p.ItemId == 30).Count == 1, 5));
            Assert.Contains("部位全属性增加1%", Do("show " + Smith));
            // A +1 weapon gives attack 6 to 11.
            Server(() => Assert.Equal((6, 11), (role.Info.RoleAttribute.AtkMin, role.Info.RoleAttribute.AtkMax)));

            // The server has a single slot, while the client copy is searched by the weapon index.
            Server(() => role.Info.SlotList.Single().StrengthLevel = 10);
            ServerData.GetRoleData().SlotList.Single(s => s.Index == EquipIndex.Weapon).StrengthLevel = 10;
            Do($"click {Smith}/weapon");
            Do($"click {Smith}/strengthBtn");
            Answer("已强化到最高等级");
        }

        [Fact]
        public void MailStatesDecideTheRedDotsAndExpiry()
        {
            InTown();
            Assert.True(ServerData.HaveNotTakeMail());
            TakeWelcomeMail();
            Assert.True(Shows(Mails, "已领取"));
            Assert.False(ServerData.HaveNotTakeMail());

            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var note = new Mail { Title = "公告", Msg = "维护通知", EndTime = now + 3600 };
            // EndTime one second in the past makes this mail expired.
            var old = new Mail { Title = "旧礼包", Msg = "过期的礼包", EndTime = now - 1 };
            old.ItemList.Add(new MailAttachment { ItemId = 30, Count = 1 });
            Server(() => { GameServer.Mails.Send(null, role, note); GameServer.Mails.Send(null, role, old); });
            Assert.True(Shows(Mails, "旧礼包 <color=#C33535>已过期</color>"));
            // The expired mail still has untaken attachments, so the check is true again.
            Assert.True(ServerData.HaveNotTakeMail());
            Do($"click {Mails}/mail(Clone)");
            Assert.True(Shows(Box + "/MailPage", "维护通知"));
            Assert.True(PlayerLoop.RunUntil(() => ServerData.FindMail(note.MailId).Read, 5));
            // The note has no attachments, so it counts as taken once it is read.
            Assert.True(ServerData.FindMail(note.MailId).TakeReward);
            // The dot stays lit while the expired mail remains untaken.
            Assert.True(TownDot());
            Do($"click {Box}/MailPage/Close");

            Do($"click {Mails}/mail(Clone)#1");
            Assert.True(Shows(Box + "/MailPage", "过期的礼包"));
            // Expired mails show neither the take button nor other items.
            Assert.DoesNotContain("GetAppend", Do($"show {Box}/MailPage"));
            Assert.DoesNotContain("木剑", Do($"show {Box}/MailPage"));
            // Requested directly; the server refuses, and item 30 stays at the 2 from the welcome
            // mail.
            LogicService.GetInstance().TakeMailReward(res => { }, old.MailId);
            Answer("没有可以领取的附件");
            Server(() => Assert.Equal(2, Items.Count(role, 30)));

            Assert.True(ServerData.HaveNotTakeMail());
            Do($"click {Box}/DeleteReaded");
            // DeleteReaded also removes the expired mail, which leaves the box empty, clears the
            // flag and turns the dot off.
            Assert.True(PlayerLoop.RunUntil(() => ServerData.mailBox.Count == 0, 5));
            Assert.False(ServerData.HaveNotTakeMail());
            Assert.False(TownDot());
        }
    }
}
