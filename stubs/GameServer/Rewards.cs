// Stand-in for the game server: daily sign-in, the seven-day rewards, daily and weekly tasks, achievements and the tujian (monster collection).
using System;
using System.Collections.Generic;
using System.Linq;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;

namespace GameServer
{
    public static class Rewards
    {
        public static void Register(Host host)
        {
            host.On<ReqSignDay>(MsgId.SignDay, (c, req) =>
            {
                var role = GameLogic.Role(c);
                if (role.SignedOn == DateTime.UtcNow.Date) throw new Refusal("今日已签到");
                var cnf = ConfigManager.GetInstance().GetConfigById<Sign>(role.Info.SignDay + 1) ?? throw new Refusal("签到奖励已全部领取");
                var res = new ResSignDay { SignDay = ++role.Info.SignDay };
                res.List.AddRange(Items.Parse(cnf.Reward));
                role.SignedOn = DateTime.UtcNow.Date;
                // The client adds the sign-in reward itself: no ItemChangeNotify.
                Items.Give(null, role, false, res.List.Select(i => i.Clone()).ToArray());
                return res;
            });
            host.On<ReqSevenDayRewardTake>(MsgId.SevenDayRewardTake, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var cnf = ConfigManager.GetInstance().GetConfigById<Sevenday>(req.Day) ?? throw new Refusal("没有该天的奖励");
                if (role.Info.SevenDayTaked.Contains(req.Day)) throw new Refusal("该天奖励已领取");
                role.Info.SevenDayTaked.Add(req.Day);
                Items.Give(c, role, true, Items.Parse(cnf.Reward));
                return new ResSevenDayRewardTake();
            });
            host.On<ReqDailyTaskList>(MsgId.DailyTaskList, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var res = new ResDailyTaskList { WeekLeft = WeekLeft() };
                foreach (var cnf in ConfigManager.GetInstance().GetConfigList<Task>())
                {
                    var data = new DailyTaskData { CnfId = cnf.Id, Cnt = Kills(role, ""), Take = role.TasksTaken.TryGetValue(cnf.Id, out var p) && p == Period(cnf) };
                    (cnf.TaskType == 1 ? res.DailyTasks : res.WeeklyTasks).Add(data);
                }
                return res;
            });
            host.On<ReqTakeDailyTaskReward>(MsgId.TakeDailyTaskReward, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var cnf = ConfigManager.GetInstance().GetConfigById<Task>(req.CnfId) ?? throw new Refusal("任务不存在");
                if (Kills(role, "") < cnf.RequireCount) throw new Refusal("任务未完成");
                if (role.TasksTaken.TryGetValue(cnf.Id, out var p) && p == Period(cnf)) throw new Refusal("奖励已领取");
                role.TasksTaken[cnf.Id] = Period(cnf);
                Items.Give(c, role, true, cnf.RewardItem.SelectMany(Items.Parse).ToArray());
                return new ResTakeDailyTaskReward();
            });
            host.On<ReqAchievementData>(MsgId.AchievementData, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var data = new Achievement();
                data.TakedList.AddRange(role.AchievementsTaken);
                foreach (var type in ConfigManager.GetInstance().GetConfigList<Achieve>().Select(a => a.Type).Distinct())
                {
                    var tv = type.Split('#');
                    data.List.Add(new AchievementVal { Type = int.Parse(tv[0]), Val = tv.Length > 1 ? tv[1] : "", Count = Count(role, type) });
                }
                return new ResAchievementData { Data = data };
            });
            host.On<ReqTakeAchievementReward>(MsgId.TakeAchievementReward, (c, req) =>
            {
                var role = GameLogic.Role(c);
                // The client claims by group: the group's first achievement not yet taken.
                var cnf = ConfigManager.GetInstance().GetConfigList<Achieve>().FirstOrDefault(a => a.Group == req.GId && !role.AchievementsTaken.Contains(a.Id))
                          ?? throw new Refusal("该成就已全部领取");
                if (Count(role, cnf.Type) < cnf.Count) throw new Refusal("成就未达成");
                role.AchievementsTaken.Add(cnf.Id);
                Items.Give(c, role, true, cnf.RewardItem.SelectMany(Items.Parse).ToArray());
                AddAttributes(c, role, cnf.RewardAttribute);
                return new ResTakeAchievementReward { Succeed = true };
            });
            host.On<ReqTujianData>(MsgId.TujianData, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var res = new ResTujianData();
                foreach (var mon in ConfigManager.GetInstance().GetConfigList<TujianShow>().Select(t => t.MonName).Distinct())
                    res.KillMap[mon] = (int)Kills(role, mon);
                res.TakeList.Add(role.TujianTaken);
                return res;
            });
            host.On<ReqTujianRewardTake>(MsgId.TujianRewardTake, (c, req) =>
            {
                var role = GameLogic.Role(c);
                role.TujianTaken.TryGetValue(req.MonName, out var taken);
                // The next tier is the first one above the RewardNeed of the last one taken, as TujianSlot shows it.
                var cnf = ConfigManager.GetInstance().GetConfigList<TujianShow>().FirstOrDefault(t => t.MonName == req.MonName && t.RewardNeed > taken)
                          ?? throw new Refusal("奖励已领完");
                if (Kills(role, req.MonName) < cnf.RewardNeed) throw new Refusal("击杀数不足");
                role.TujianTaken[req.MonName] = cnf.RewardNeed;
                Items.Give(c, role, true, Items.ByName(cnf.Reward));
                AddAttributes(c, role, cnf.RewardAttribute);
                return new ResTujianRewardTake { Succeed = true };
            });
        }

        /// <summary>Kills of one monster (its id), or of all when monster is "".</summary>
        static long Kills(RoleState role, string monster) =>
            monster == "" ? role.Kills.Values.Sum() : role.Kills.GetValueOrDefault(int.Parse(monster));

        /// <summary>An achievement's count by its Type "type" or "type#val": type 1 counts kills (of the monster val, or of all).</summary>
        static long Count(RoleState role, string type)
        {
            var tv = type.Split('#');
            return tv[0] == "1" ? Kills(role, tv.Length > 1 ? tv[1] : "") : 0;
        }

        static void AddAttributes(Conn c, RoleState role, List<string> attrs)
        {
            if (attrs == null || attrs.Count == 0) return;
            foreach (var a in attrs.Select(a => a.Split('#'))) role.Info.RoleAttribute.Add(int.Parse(a[0]), int.Parse(a[1]));
            Items.NotifyAttributes(c, role);
        }

        static int Day() => (int)DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalDays;

        /// <summary>Weeks start on Monday (1970-01-01 was a Thursday).</summary>
        static int Week() => (Day() + 3) / 7;

        static int WeekLeft() => (int)(DateTime.UnixEpoch.AddDays(Week() * 7L + 4) - DateTime.UtcNow).TotalSeconds;

        /// <summary>The day (daily task, TaskType 1) or week (weekly) a task's reward is taken in.</summary>
        static int Period(Task cnf) => cnf.TaskType == 1 ? Day() : Week();
    }
}
