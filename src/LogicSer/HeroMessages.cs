/*
 * Binds eight Hero message classes to the schema in HeroReflection by position. None of these
 * classes declares properties of its own: each takes its field list from the descriptor at its
 * index and leaves all reading and writing to ProtoMessage.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LogicSer
{
    /// <summary>
    /// Indices run 0 to 7 in declaration order. Each index must match the position of the same
    /// message in HeroReflection.Descriptor.MessageTypes, or the class is paired with another
    /// message's field list.
    /// </summary>
    public sealed class HeroInfo : ProtoMessage<HeroInfo> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[0]; }
    public sealed class ReqHeroUnlock : ProtoMessage<ReqHeroUnlock> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[1]; }
    public sealed class ResHeroUnlock : ProtoMessage<ResHeroUnlock> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[2]; }
    public sealed class ReqHeroSkillSetState : ProtoMessage<ReqHeroSkillSetState> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[3]; }
    public sealed class ResHeroSkillSetState : ProtoMessage<ResHeroSkillSetState> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[4]; }
    public sealed class ReqHeroSkillDel : ProtoMessage<ReqHeroSkillDel> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[5]; }
    public sealed class ResHeroSkillDel : ProtoMessage<ResHeroSkillDel> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[6]; }
    public sealed class ReqHeroEquip : ProtoMessage<ReqHeroEquip> { public override MessageDescriptor Descriptor => HeroReflection.Descriptor.MessageTypes[7]; }
}
