// Stand-in for the game server's mail: a role's mailbox, reading, taking attachments, deleting, and new mail (the welcome mail of a new role).
using System;
using System.Collections.Generic;
using System.Linq;
using LogicSer;
using PlanTable;

namespace GameServer
{
    public static class Mails
    {
        static Host game;

        public static void Register(Host host)
        {
            game = host;
            host.On<ReqReadMail>(MsgId.ReadMail, (c, req) =>
            {
                foreach (var mail in Find(GameLogic.Role(c), req.MailUidList.Keys)) mail.Read = true;
                return new ResReadMail();
            });
            host.On<ReqTakeRewardMail>(MsgId.TakeRewardMail, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var mails = Find(role, req.MailUidList.Keys).Where(m => !m.TakeReward && m.ItemList.Count > 0 && !Expired(m)).ToList();
                if (mails.Count == 0) throw new Refusal("没有可以领取的附件");
                var res = new ResTakeRewardMail();
                foreach (var mail in mails)
                {
                    mail.Read = mail.TakeReward = true;
                    res.MailUidList.Add(mail.MailId);
                }
                Items.Give(c, role, true, mails.SelectMany(m => m.ItemList).Select(a => World.MakeItem(a.ItemId, a.Count)).ToArray());
                return res;
            });
            host.On<ReqDeleteMail>(MsgId.DeleteMail, (c, req) =>
            {
                GameLogic.Role(c).Mails.RemoveAll(m => req.MailUidList.ContainsKey(m.MailId));
                return new ResDeleteMail();
            });
        }

        static IEnumerable<Mail> Find(RoleState role, IEnumerable<string> ids) =>
            role.Mails.Where(m => ids.Contains(m.MailId));

        /// <summary>EndTime is in Unix seconds; a mail at or past it is expired (as MailItem shows it).</summary>
        public static bool Expired(Mail mail) => mail.EndTime <= DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>Puts the mail in the role's mailbox and pushes NewMailNotify to the role's game connection when it is online
        /// (c when the role is the one on it). A mail without attachments has nothing to take: it comes taken.</summary>
        public static void Send(Conn c, RoleState to, Mail mail)
        {
            if (string.IsNullOrEmpty(mail.MailId)) mail.MailId = World.NewUid().ToString();
            if (mail.ItemList.Count == 0) mail.TakeReward = true;
            to.Mails.Add(mail);
            var notify = new NewMailNotify();
            notify.MailList.Add(mail);
            if (c != null && c.Session == to) c.Send(MsgId.NewMailNotify, notify);
            else game?.Broadcast(MsgId.NewMailNotify, notify, x => x.Session == to);
        }

        /// <summary>The mail a new role finds: the NewRoleReward rows ("itemId#count") as its attachments, for 7 days.</summary>
        public static Mail Welcome()
        {
            var mail = new Mail { Title = "欢迎来到游戏", Msg = "少侠初入江湖，这是为你准备的新手礼包，请收下。", EndTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7 * 86400 };
            foreach (var (id, count) in ConfigManager.GetInstance().GetConfigList<NewRoleReward>().Select(r => r.Reward.SplitAttribute()))
                mail.ItemList.Add(new MailAttachment { ItemId = id, Count = count });
            return mail;
        }
    }
}
