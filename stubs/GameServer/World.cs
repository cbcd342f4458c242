// Stand-in for the game's servers: the state they keep, in memory only.
using System;
using System.Collections.Generic;
using LogicSer;

namespace GameServer
{
    public class Account
    {
        public string Name, Pwd, LastServer;
    }

    public class RoleState
    {
        public string Account, Server;
        public AccountInfo Info;
        public List<Item> Storage = new List<Item>();
        public List<Mail> Mails = new List<Mail>();
        public Dictionary<int, LogicSer.EquipCollection> Collections = new Dictionary<int, LogicSer.EquipCollection>();
        public DateTime? LeftAt;
        /// <summary>Monsters the role killed, by monster id: the battle adds to it; tasks, achievements and the tujian read it.</summary>
        public Dictionary<int, int> Kills = new Dictionary<int, int>();
        /// <summary>The instance map the role is in (0: none): besides the main battle, the battle fights there as BattleType.InstanceBattle.</summary>
        public int InstanceMap;
        /// <summary>The CD keys the role has used: each gives its items once a role.</summary>
        public HashSet<string> UsedCdKeys = new HashSet<string>();
        /// <summary>Set by the GM's ban-login command: the game server refuses the role's login until then.</summary>
        public DateTime BanLoginUntil;
        /// <summary>The day the role last took its guild's reward.</summary>
        public DateTime GuildRewardDay;
        /// <summary>The UTC date of the last sign-in (Info.SignDay counts the days signed).</summary>
        public DateTime? SignedOn;
        /// <summary>Tasks whose reward is taken: task id → the day (daily) or week (weekly) it was taken in.</summary>
        public Dictionary<int, int> TasksTaken = new Dictionary<int, int>();
        /// <summary>Achievement ids whose reward is taken.</summary>
        public List<int> AchievementsTaken = new List<int>();
        /// <summary>Tujian rewards taken: MonName → RewardNeed of the last tier taken.</summary>
        public Dictionary<string, int> TujianTaken = new Dictionary<string, int>();
        /// <summary>The map of the instance world InstanceMap the role is in (the key ReqGameInstanceEnterMap names).</summary>
        public int InstanceMId;
        /// <summary>When the role last left an instance (ms), for the 5 s before it may enter again.</summary>
        public long InstanceLeftAt;
    }

    public static class World
    {
        public static readonly object Lock = new object();
        public static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public static readonly Dictionary<string, (string account, string server)> Tokens = new Dictionary<string, (string, string)>();
        public static readonly List<RoleState> Roles = new List<RoleState>();
        public static readonly List<Chat.ResChat> ChatHistory = new List<Chat.ResChat>();
        static long lastUid = 10000;

        public static long NewUid() => ++lastUid;
        public static long NowMills() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static Item MakeItem(int itemId, long count)
        {
            return new Item { ItemUUID = NewUid(), ItemId = itemId, Count = count, ItemType = ItemShow.GetItemType(itemId) };
        }

        public static RoleState FindRole(string account, string server) => Roles.Find(r => r.Account == account && r.Server == server);
    }
}
