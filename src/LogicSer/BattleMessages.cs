/*
 * Defines the battle protobuf messages, bound by position to BattleReflection's descriptor. A
 * BattleDataNotify bundles spawned roles, deaths, attacks and movement for one BattleType. Each
 * BattleAttack lists per-target BattleDamage records, and these can themselves carry buffs and
 * deaths. SpawnRole.Uid, BattleDamage.Uid, BattleAttack.Attacker, RecoverInfo.Uid,
 * BattleRoleDead.RoleUid and the RoleMoving keys are all longs, so one long-keyed lookup can index
 * any of them.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LogicSer
{
    public sealed class Position : ProtoMessage<Position>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[0];
        public int X { get; set; }
        public int Y { get; set; }
    }
    public sealed class BattleKind : ProtoMessage<BattleKind>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[1];
        /// <summary>
        /// Reads as the enum's zero value when unset, as every enum field in these messages does.
        /// </summary>
        public RoleKind RoleKind { get; set; }
        public string RoleName { get; set; } = "";
        public int MonId { get; set; }
        public string SummonPersonName { get; set; } = "";
        public bool Red { get; set; }
        public bool CloneRole { get; set; }
        /// <summary>
        /// A string here, while BattleRoleDead.Belong is a long; the two are not interchangeable.
        /// </summary>
        public string Belong { get; set; } = "";
        public bool MainLineBoss { get; set; }
    }
    public sealed class SpawnRole : ProtoMessage<SpawnRole>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[2];
        public long Uid { get; set; }
        /// <summary>
        /// Message-typed fields start as null, so check Location and BattleKind before
        /// dereferencing them; the int fields start at 0.
        /// </summary>
        public Position Location { get; set; }
        public BattleKind BattleKind { get; set; }
        public int Hp { get; set; }
        public int MaxHp { get; set; }
        public int Mp { get; set; }
        public int MaxMp { get; set; }
        public CampType CampType { get; set; }
    }
    public sealed class BuffInfo : ProtoMessage<BuffInfo>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[3];
        public int Id { get; set; }
        public int DmgPer { get; set; }
        /// <summary>
        /// Long is an ordinary int property, not the long type.
        /// </summary>
        public int Long { get; set; }
    }
    public sealed class BattleDamage : ProtoMessage<BattleDamage>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[4];
        public long Uid { get; set; }
        public int Dmg { get; set; }
        public int Cure { get; set; }
        public bool Critical { get; set; }
        public int HpCur { get; set; }
        public RepeatedField<BuffInfo> EffectBuff { get; } = new RepeatedField<BuffInfo>();
        /// <summary>
        /// Deaths can arrive inside a damage entry as well as in BattleDataNotify.DeadRoles, so
        /// collecting every death from a notify means scanning both places.
        /// </summary>
        public RepeatedField<BattleRoleDead> DeadRole { get; } = new RepeatedField<BattleRoleDead>();
    }
    public sealed class BattleRoleDead : ProtoMessage<BattleRoleDead>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[5];
        public long RoleUid { get; set; }
        public long Belong { get; set; }
        public RepeatedField<Item> ItemList { get; } = new RepeatedField<Item>();
        public bool RemoveDead { get; set; }
    }
    public sealed class BattleAttack : ProtoMessage<BattleAttack>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[6];
        public long Attacker { get; set; }
        public int UseSkill { get; set; }
        public int CostMp { get; set; }
        public int AttackerMp { get; set; }
        public int MaxHp { get; set; }
        public RepeatedField<BattleDamage> TargetDmg { get; } = new RepeatedField<BattleDamage>();
        /// <summary>
        /// A single entry kept apart from TargetDmg and null when unset; code that iterates only
        /// TargetDmg will not see it.
        /// </summary>
        public BattleDamage BuffDmg { get; set; }
    }
    public sealed class RecoverInfo : ProtoMessage<RecoverInfo>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[7];
        public long Uid { get; set; }
        public int Hp { get; set; }
        public int CurHp { get; set; }
        public int Mp { get; set; }
        public int CurMp { get; set; }
    }
    public sealed class BattleDataNotify : ProtoMessage<BattleDataNotify>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[8];
        /// <summary>
        /// Same BattleType as BattleAreaManager's key, so BattleAreaManager.GetBattle(BattleTp)
        /// returns the registered BattleInstance, or null when none has registered for that type.
        /// </summary>
        public BattleType BattleTp { get; set; }
        public RepeatedField<SpawnRole> RoleList { get; } = new RepeatedField<SpawnRole>();
        public RepeatedField<BattleRoleDead> DeadRoles { get; } = new RepeatedField<BattleRoleDead>();
        public RepeatedField<BattleAttack> ListOfDmg { get; } = new RepeatedField<BattleAttack>();
        /// <summary>
        /// Keyed by uid, so each role has at most one position per notify; a missing key means no
        /// move entry for that role.
        /// </summary>
        public MapField<long, Position> RoleMoving { get; } = new MapField<long, Position>();
    }
    public sealed class RecoverNotify : ProtoMessage<RecoverNotify>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[9];
        /// <summary>
        /// Also carries a BattleType, so it can be routed to a battle screen the same way as
        /// BattleDataNotify.
        /// </summary>
        public BattleType BattleTp { get; set; }
        public RepeatedField<RecoverInfo> MsgList { get; } = new RepeatedField<RecoverInfo>();
    }
    public sealed class BeingAtkNotify : ProtoMessage<BeingAtkNotify>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[10];
        public long AttackerUid { get; set; }
        public string Attacker { get; set; } = "";
    }
    public sealed class BeingKilledNotify : ProtoMessage<BeingKilledNotify>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[11];
        public string Killer { get; set; } = "";
        /// <summary>
        /// Equipment and items come in two lists of different types: Equip entries with their slot
        /// index, and plain Item entries.
        /// </summary>
        public RepeatedField<Equip> List { get; } = new RepeatedField<Equip>();
        public RepeatedField<Item> ItemList { get; } = new RepeatedField<Item>();
    }
    public sealed class KilledPersonNotify : ProtoMessage<KilledPersonNotify>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[12];
        public string DeadRole { get; set; } = "";
        public RepeatedField<Item> ItemList { get; } = new RepeatedField<Item>();
    }
    public sealed class ReqSelectTarget : ProtoMessage<ReqSelectTarget>
    {
        public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[13];
        /// <summary>
        /// Same long type as SpawnRole.Uid, so a spawned role's uid can be sent as it is.
        /// </summary>
        public long TargetUid { get; set; }
    }
    public sealed class ResSelectTarget : ProtoMessage<ResSelectTarget> { public override MessageDescriptor Descriptor => BattleReflection.Descriptor.MessageTypes[14]; }
}
