/*
 * Defines shared protobuf messages bound by position to CommonProtocolReflection's descriptor: an
 * error record with code, level and text, and a command carrying a list of value-and-count pairs.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace CommonProtocol
{
    public sealed class ErrorCode : ProtoMessage<ErrorCode>
    {
        public override MessageDescriptor Descriptor => CommonProtocolReflection.Descriptor.MessageTypes[0];
        public int RpcCode { get; set; }
        public int Level { get; set; }
        public string Info { get; set; } = "";
    }
    public sealed class GMControl : ProtoMessage<GMControl>
    {
        public override MessageDescriptor Descriptor => CommonProtocolReflection.Descriptor.MessageTypes[1];
        public int GmCommand { get; set; }
        /// <summary>
        /// Inside namespace CommonProtocol the name Object means the message declared below, not
        /// System.Object, so this read-only list holds only Value and Count pairs and is filled in
        /// place.
        /// </summary>
        public RepeatedField<Object> Value { get; } = new RepeatedField<Object>();
    }
    public sealed class Object : ProtoMessage<Object>
    {
        public override MessageDescriptor Descriptor => CommonProtocolReflection.Descriptor.MessageTypes[2];
        public string Value { get; set; } = "";
        public int Count { get; set; }
    }
    public sealed class ResGMControl : ProtoMessage<ResGMControl> { public override MessageDescriptor Descriptor => CommonProtocolReflection.Descriptor.MessageTypes[3]; }
}
