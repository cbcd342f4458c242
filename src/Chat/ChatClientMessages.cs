/*
 * Defines the chat message shapes as protobuf messages, each bound by position to an entry of
 * ChatClientReflection's descriptor. Only ReqChat and ResChat carry fields. Their strings start as
 * empty strings, so a new instance never holds null there. The other five types declare no fields,
 * so only their type tells them apart.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Chat
{
    public sealed class ReqChat : ProtoMessage<ReqChat>
    {
        /// <summary>
        /// The index must equal this message's position in the descriptor's MessageTypes; a wrong
        /// number binds the class to another message's metadata.
        /// </summary>
        public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[0];
        public int Kind { get; set; }
        public string Msg { get; set; } = "";
    }
    public sealed class ResChat : ProtoMessage<ResChat>
    {
        public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[1];
        public string SelfName { get; set; } = "";
        public string Msg { get; set; } = "";
        public long Time { get; set; }
    }
    public sealed class ReqChangeTroop : ProtoMessage<ReqChangeTroop> { public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[2]; }
    public sealed class ResChangeTroop : ProtoMessage<ResChangeTroop> { public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[3]; }
    public sealed class ReqPlayerOnlineState : ProtoMessage<ReqPlayerOnlineState> { public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[4]; }
    public sealed class ResPlayerOnlineState : ProtoMessage<ResPlayerOnlineState> { public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[5]; }
    public sealed class PlayerOnlineStateNotify : ProtoMessage<PlayerOnlineStateNotify> { public override MessageDescriptor Descriptor => ChatClientReflection.Descriptor.MessageTypes[6]; }
}
