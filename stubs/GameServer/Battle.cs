// Stand-in for the game server's battles: a role's idle main battle and the instance battles, fought on a timer and pushed as
// BattleDataNotify/RecoverNotify; the role's on-position skills cast and trained, quick-use potions, forced PK targets and the
// attacked notice.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;

namespace GameServer
{
    public static class Battle
    {
        const int TickMs = 500;
        const int WaveSize = 3, BossWave = 5, ReviveSeconds = 20, DropChance = 10, SkillTrain = 25, TrainedLevel = 3;
        static readonly Random rnd = new Random();
        static readonly Dictionary<RoleState, Conn> inGame = new Dictionary<RoleState, Conn>();
        static readonly Dictionary<RoleState, Field> mains = new Dictionary<RoleState, Field>();
        static readonly Dictionary<int, Field> instances = new Dictionary<int, Field>();
        static Timer timer;
        static int ticks;

        public class Fighter
        {
            public long Uid, Target;
            public RoleState Role;
            public Monster Monster;
            public bool Boss, Notified;
            public int Hp, MaxHp, Mp, MaxMp, Atk, Def, X, Y;
            public DateTime? DeadAt;
            public List<int[]> Heals = new List<int[]>();
            public bool Alive => DeadAt == null;
        }

        /// <summary>One battle: a role's main battle on its map, or an instance map shared by the roles in it.</summary>
        public class Field
        {
            public BattleType Tp;
            public int MapId, Grade, Waves, WaitTicks;
            public bool Pk;
            public readonly Dictionary<long, Fighter> Fighters = new Dictionary<long, Fighter>();
            public BattleDataNotify Data;
            public RecoverNotify Recover;
        }

        public static void Register(Host host)
        {
            host.OnClosed += c => { if (c.Session is RoleState r && inGame.TryGetValue(r, out var old) && old == c) Leave(r); };
            host.On<ReqBattleQuickDrug>(MsgId.BattleQuickDrug, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var item = role.Info.Package.Items.FirstOrDefault(i => i.ItemUUID == req.ItemUid && i.ItemType == EquipType.ItemTypeDrug);
                if (item == null) throw new Refusal("物品不存在");
                var field = req.Tp == BattleType.InstanceBattle ? instances.GetValueOrDefault(role.InstanceMap) : mains.GetValueOrDefault(role);
                var self = field?.Fighters.GetValueOrDefault(role.Info.UUID);
                if (self == null || !self.Alive) throw new Refusal("角色已死亡，无法使用");
                var cnf = ConfigManager.GetInstance().GetConfigById<PlanTable.Item>(item.ItemId);
                if (cnf.Shape == 0) self.Heals.Add(new[] { cnf.Ac / 5, cnf.Ac2 / 5, 5 });
                else Heal(field, self, cnf.Ac, cnf.Ac2);
                var left = item.Clone();
                left.Count--;
                Items.Take(c, role, item.Clone());
                if (left.Count > 0) Items.Give(c, role, false, left);
                Flush(field);
                return new ResBattleQuickDrug();
            });
            host.On<ReqSelectTarget>(MsgId.SelectTarget, (c, req) =>
            {
                Select(GameLogic.Role(c), req.TargetUid);
                return new ResSelectTarget();
            });
            timer ??= new Timer(_ => { lock (World.Lock) Tick(); }, null, TickMs, TickMs);   // one clock, also when `start` registers the servers again
        }

        /// <summary>The role entered the game on this connection (again after a reconnect): its battles start over.</summary>
        public static void Enter(Conn c, RoleState role)
        {
            Leave(role);
            inGame[role] = c;
            Sync(role);
        }

        static void Leave(RoleState role)
        {
            inGame.Remove(role);
            mains.Remove(role);
            foreach (var field in instances.Values) Remove(field, role.Info.UUID);
        }

        /// <summary>The role's forced target, in its instance battle when it is in one, else in its main battle.</summary>
        public static void Select(RoleState role, long targetUid)
        {
            var field = Watched(role);
            var self = Self(role);
            if (self == null || !field.Fighters.TryGetValue(targetUid, out var target) || !target.Alive || target == self) throw new Refusal("目标不在范围内");
            if (target.Role != null && !field.Pk) throw new Refusal("该地图禁止PK");
            self.Target = targetUid;
            self.Notified = false;
        }

        /// <summary>The battle a role watches: the instance one when it is in an instance, else its main battle.</summary>
        static Field Watched(RoleState role) => role.InstanceMap != 0 ? instances.GetValueOrDefault(role.InstanceMap) : mains.GetValueOrDefault(role);

        /// <summary>The fighter of a role in the battle it watches, or null.</summary>
        public static Fighter Self(RoleState role) => Watched(role)?.Fighters.GetValueOrDefault(role.Info.UUID);

        static void Tick()
        {
            ticks++;
            foreach (var role in inGame.Keys.ToList()) Sync(role);
            foreach (var field in mains.Values.Concat(instances.Values).ToList())
            {
                Fight(field);
                Flush(field);
            }
        }

        /// <summary>Puts the role into the battle of its map and, when it is in an instance, of that instance.</summary>
        static void Sync(RoleState role)
        {
            if (!mains.TryGetValue(role, out var main) || main.MapId != role.Info.MapId)
            {
                if (main != null) Send(role, new BattleDataNotify { BattleTp = BattleType.MainBattle, DeadRoles = { main.Fighters.Values.Where(m => m.Role == null).Select(m => new BattleRoleDead { RoleUid = m.Uid, RemoveDead = true }) } });
                mains[role] = main = new Field { Tp = BattleType.MainBattle, MapId = role.Info.MapId, Grade = role.Info.MapId - 1 };
                Join(main, role);
            }
            var inField = instances.Values.FirstOrDefault(f => f.Fighters.ContainsKey(role.Info.UUID));
            if (inField != null && inField.MapId != role.InstanceMap) Remove(inField, role.Info.UUID);
            if (role.InstanceMap != 0 && inField?.MapId != role.InstanceMap)
            {
                if (!instances.TryGetValue(role.InstanceMap, out var field))
                {
                    var cnf = ConfigManager.GetInstance().GetConfigById<Instance>(role.InstanceMap);
                    instances[role.InstanceMap] = field = new Field { Tp = BattleType.InstanceBattle, MapId = role.InstanceMap, Grade = (cnf?.EnterMinLv ?? 0) / 10, Pk = cnf?.PK ?? false };
                }
                Join(field, role);
            }
        }

        static void Join(Field field, RoleState role)
        {
            var self = new Fighter { Uid = role.Info.UUID, Role = role, X = 1 + rnd.Next(2), Y = 1 + rnd.Next(7) };
            Revive(self);
            field.Fighters[self.Uid] = self;
            var all = new BattleDataNotify { BattleTp = field.Tp };
            all.RoleList.AddRange(field.Fighters.Values.Where(f => f.Alive).Select(Spawn));
            Send(role, all);
            Data(field).RoleList.Add(Spawn(self));
        }

        static void Remove(Field field, long uid)
        {
            if (!field.Fighters.Remove(uid)) return;
            foreach (var f in field.Fighters.Values) if (f.Target == uid) f.Target = 0;
            Data(field).DeadRoles.Add(new BattleRoleDead { RoleUid = uid, RemoveDead = true });
        }

        static void Revive(Fighter self)
        {
            var a = self.Role.Info.RoleAttribute;
            self.Hp = self.MaxHp = a.HpMax;
            self.Mp = self.MaxMp = a.MpMax;
            self.DeadAt = null;
            self.Target = 0;
        }

        static SpawnRole Spawn(Fighter f) => new SpawnRole
        {
            Uid = f.Uid, Location = new Position { X = f.X, Y = f.Y }, Hp = f.Hp, MaxHp = f.MaxHp, Mp = f.Mp, MaxMp = f.MaxMp,
            CampType = f.Role == null ? CampType.Enemy : CampType.Friend,
            BattleKind = f.Role == null ? new BattleKind { RoleKind = RoleKind.RoleTypeMonster, MonId = f.Monster.Id, MainLineBoss = f.Boss }
                : new BattleKind { RoleKind = RoleKind.RoleTypePerson, RoleName = f.Role.Info.Name },
        };

        static BattleDataNotify Data(Field field) => field.Data ??= new BattleDataNotify { BattleTp = field.Tp };

        static void Fight(Field field)
        {
            var persons = field.Fighters.Values.Where(f => f.Role != null).ToList();
            foreach (var p in persons.Where(p => !p.Alive && field.Tp == BattleType.MainBattle && (DateTime.UtcNow - p.DeadAt.Value).TotalSeconds >= ReviveSeconds))
            {
                Revive(p);
                Data(field).RoleList.Add(Spawn(p));
            }
            var living = persons.Where(p => p.Alive).ToList();
            if (living.Count == 0) return;
            if (!field.Fighters.Values.Any(f => f.Role == null) && ++field.WaitTicks > 2)
            {
                field.WaitTicks = 0;
                Wave(field);
            }
            foreach (var p in living)
            {
                if (!p.Alive) continue;
                if (!field.Fighters.TryGetValue(p.Target, out var target) || !target.Alive)
                    target = field.Fighters.Values.FirstOrDefault(f => f.Role == null && f.Alive);
                if (target != null) Attack(field, p, target);
            }
            foreach (var m in field.Fighters.Values.Where(f => f.Role == null && f.Alive).ToList())
            {
                var targets = field.Fighters.Values.Where(f => f.Role != null && f.Alive).ToList();
                if (targets.Count == 0) break;
                Attack(field, m, targets[rnd.Next(targets.Count)]);
            }
            if (ticks % 2 == 0)
                foreach (var p in field.Fighters.Values.Where(f => f.Role != null && f.Alive))
                {
                    int hp = Math.Max(1, p.MaxHp / 50), mp = Math.Max(1, p.MaxMp / 50);
                    foreach (var h in p.Heals) { hp += h[0]; mp += h[1]; h[2]--; }
                    p.Heals.RemoveAll(h => h[2] <= 0);
                    Heal(field, p, hp, mp);
                }
        }

        /// <summary>The monsters of the map's grade (Monster.MonLevel: map n has grade n-1, an instance EnterMinLv/10), every BossWave-th wave the next grade's boss alone.</summary>
        static void Wave(Field field)
        {
            var rows = ConfigManager.GetInstance().GetConfigList<Monster>();
            bool boss = ++field.Waves % BossWave == 0;
            var pick = rows.Where(m => m.MonLevel == field.Grade + (boss ? 1 : 0)).ToList();
            if (pick.Count == 0) pick = boss ? rows.OrderByDescending(m => m.MonLevel).Take(1).ToList() : rows.ToList();
            for (int i = 0; i < (boss ? 1 : WaveSize); i++)
            {
                var cnf = pick[rnd.Next(pick.Count)];
                int lv = cnf.MonLevel + 1;
                var m = new Fighter { Uid = World.NewUid(), Monster = cnf, Boss = boss && field.Tp == BattleType.MainBattle, Atk = 3 * lv, Def = lv - 1, X = 4 + rnd.Next(4), Y = 1 + rnd.Next(7) };
                m.Hp = m.MaxHp = 20 * lv * (boss ? 2 : 1);
                field.Fighters[m.Uid] = m;
                Data(field).RoleList.Add(Spawn(m));
            }
        }

        static void Attack(Field field, Fighter self, Fighter target)
        {
            int dmg, mp = self.Mp;
            bool crit = false;
            var skill = ConfigManager.GetInstance().GetConfigById<Magic>(1);
            if (self.Role != null)
            {
                var a = self.Role.Info.RoleAttribute;
                skill = Cast(self) ?? skill;
                dmg = rnd.Next(a.AtkMin, a.AtkMax + 1) * rnd.Next(skill.Power, skill.Power + skill.FixPower + 1) / 100 * (100 + a.DmgIncr) / 100;
                if (crit = rnd.Next(100) < a.Critical) dmg = dmg * (150 + a.CriticalDmg) / 100;
            }
            else dmg = self.Atk;
            if (target.Role != null)
            {
                var d = target.Role.Info.RoleAttribute;
                dmg = (dmg - rnd.Next(d.DefMin, d.DefMax + 1)) * (100 - d.DmgDesc) / 100;
            }
            else dmg -= target.Def;
            dmg = Math.Clamp(dmg, 0, target.Hp);
            target.Hp -= dmg;
            var hit = new BattleDamage { Uid = target.Uid, Dmg = dmg, Critical = crit, HpCur = target.Hp };
            Data(field).ListOfDmg.Add(new BattleAttack { Attacker = self.Uid, UseSkill = skill.Id, CostMp = mp - self.Mp, MaxHp = self.MaxHp, AttackerMp = self.Mp, TargetDmg = { hit } });
            if (self.Role != null && target.Role != null && !self.Notified)
            {
                self.Notified = true;
                if (inGame.TryGetValue(target.Role, out var c)) c?.Send(MsgId.BeingAtkNotify, new BeingAtkNotify { AttackerUid = self.Uid, Attacker = self.Role.Info.Name });
            }
            if (target.Hp > 0) return;
            var dead = new BattleRoleDead { RoleUid = target.Uid, Belong = self.Uid };
            hit.DeadRole.Add(dead);
            if (target.Role != null)
            {
                target.DeadAt = DateTime.UtcNow;
                target.Heals.Clear();
                foreach (var f in field.Fighters.Values) if (f.Target == target.Uid) f.Target = 0;
                // the client shows every other camp back at full health when its own role dies in the main battle
                if (field.Tp == BattleType.MainBattle)
                    foreach (var m in field.Fighters.Values.Where(f => f.Role == null)) m.Hp = m.MaxHp;
                return;
            }
            field.Fighters.Remove(target.Uid);
            if (self.Role == null) return;
            var role = self.Role;
            role.Kills[target.Monster.Id] = role.Kills.GetValueOrDefault(target.Monster.Id) + 1;
            if (target.Boss && role.Info.UnlockMap < role.Info.MapId) role.Info.UnlockMap = role.Info.MapId;
            dead.ItemList.AddRange(Drops(role, target));
            // the client adds BattleRoleDead.ItemList to its package itself (BattleInstance.DropFunc): no ItemChangeNotify
            Items.Give(null, role, false, dead.ItemList.ToArray());
        }

        /// <summary>The role's first on-position damage skill (SkillType and EffectType 1) that its MP pays for, with the MP spent and
        /// the skill trained: SkillTrain a cast, and at its level's LvTrain entry a level, up to TrainedLevel (the level-up request
        /// takes it on from there). Null when none is cast.</summary>
        static Magic Cast(Fighter self)
        {
            var info = self.Role.Info;
            foreach (var pos in info.OnPosSkill.OrderBy(p => p.Key))
            {
                var cnf = ConfigManager.GetInstance().GetConfigById<Magic>(pos.Value);
                var skill = info.SkillList.FirstOrDefault(s => s.SkillId == pos.Value);
                if (cnf == null || skill == null || cnf.SkillType != 1 || cnf.EffectType != 1 || cnf.CostMp > self.Mp) continue;
                self.Mp -= cnf.CostMp;
                if (skill.Level < TrainedLevel && (skill.CurExp += SkillTrain) >= long.Parse(cnf.LvTrain.Split('#')[skill.Level]))
                {
                    skill.CurExp = 0;
                    skill.Level++;
                }
                return cnf;
            }
            return null;
        }

        /// <summary>Gold 10 and experience 20 a monster level (ExpUp in percent, a boss five times), one drop in DropChance a potion of the Item table.</summary>
        static IEnumerable<Item> Drops(RoleState role, Fighter monster)
        {
            int lv = (monster.Monster.MonLevel + 1) * (monster.Boss ? 5 : 1);
            yield return World.MakeItem(ServerData.gameCoinId, 10 * lv);
            yield return World.MakeItem(ServerData.gameExpId, 20L * lv * (100 + role.Info.RoleAttribute.ExpUp) / 100);
            if (rnd.Next(DropChance) != 0) yield break;
            var drugs = ConfigManager.GetInstance().GetConfigList<PlanTable.Item>().Where(i => ItemShow.GetItemType(i.Id) == EquipType.ItemTypeDrug).ToList();
            if (drugs.Count > 0) yield return World.MakeItem(drugs[rnd.Next(drugs.Count)].Id, 1);
        }

        static void Heal(Field field, Fighter f, int hp, int mp)
        {
            hp = Math.Min(hp, f.MaxHp - f.Hp);
            mp = Math.Min(mp, f.MaxMp - f.Mp);
            if (hp <= 0 && mp <= 0) return;
            f.Hp += Math.Max(hp, 0);
            f.Mp += Math.Max(mp, 0);
            field.Recover ??= new RecoverNotify { BattleTp = field.Tp };
            field.Recover.MsgList.Add(new RecoverInfo { Uid = f.Uid, Hp = Math.Max(hp, 0), CurHp = f.Hp, Mp = Math.Max(mp, 0), CurMp = f.Mp });
        }

        /// <summary>Pushes what happened in the field since the last push to the roles that watch it.</summary>
        static void Flush(Field field)
        {
            var viewers = field.Fighters.Values.Where(f => f.Role != null).Select(f => f.Role).ToList();
            if (field.Data != null) foreach (var r in viewers) Send(r, field.Data);
            if (field.Recover != null) foreach (var r in viewers) Send(r, field.Recover);
            field.Data = null;
            field.Recover = null;
        }

        static void Send(RoleState role, Google.Protobuf.IMessage msg)
        {
            if (inGame.TryGetValue(role, out var c))
                c?.Send(msg is RecoverNotify ? MsgId.RecoverNotify : MsgId.BattleDataNotify, msg);
        }
    }
}
