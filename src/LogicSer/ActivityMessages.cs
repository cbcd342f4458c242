/*
 * Defines the Pk list, attack, reward and cancel messages, each bound by position to
 * ActivityReflection's descriptor. Roles are listed as PkRole entries whose equipment uses the
 * shared Equip type. An attack reply returns SpawnRole records from the battle messages, so uids
 * keep one long type from step to step.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LogicSer
{
    public sealed class ResPkList : ProtoMessage<ResPkList>
    {
        public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[3];
        public RepeatedField<PkRole> RoleList { get; } = new RepeatedField<PkRole>();
    }
    public sealed class ReqPkAttackRole : ProtoMessage<ReqPkAttackRole>
    {
        public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[4];
        /// <summary>
        /// A long like PkRole.UserId, so an id taken from ResPkList can be placed here directly,
        /// with ServerName sent alongside as text.
        /// </summary>
        public long PkRoleUid { get; set; }
        public string ServerName { get; set; } = "";
    }
    public sealed class ResPkAttackRole : ProtoMessage<ResPkAttackRole>
    {
        public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[5];
        /// <summary>
        /// Same SpawnRole shape as BattleDataNotify.RoleList; each record's Location and BattleKind
        /// may be null.
        /// </summary>
        public RepeatedField<SpawnRole> RoleData { get; } = new RepeatedField<SpawnRole>();
    }
    public sealed class ReqPkTakeReward : ProtoMessage<ReqPkTakeReward> { public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[6]; }
    public sealed class ResPkTakeReward : ProtoMessage<ResPkTakeReward>
    {
        public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[7];
        public bool Succeed { get; set; }
    }
    public sealed class ReqPkCancel : ProtoMessage<ReqPkCancel> { public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[8]; }
    public sealed class ResPkCancel : ProtoMessage<ResPkCancel>
    {
        public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[9];
        /// <summary>
        /// A list, so several ids can return in one reply, kept in order and with duplicates
        /// intact.
        /// </summary>
        public RepeatedField<long> RoleId { get; } = new RepeatedField<long>();
    }
    public sealed class PkRole : ProtoMessage<PkRole>
    {
        public override MessageDescriptor Descriptor => ActivityReflection.Descriptor.MessageTypes[10];
        public string Name { get; set; } = "";
        public long UserId { get; set; }
        public int Lv { get; set; }
        public RepeatedField<Equip> EquipList { get; } = new RepeatedField<Equip>();
    }
}
