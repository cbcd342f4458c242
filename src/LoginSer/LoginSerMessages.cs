/*
 * Defines the login server messages, each bound by position to
 * LoginSerReflection.Descriptor.MessageTypes with indices 0 to 10 in declaration order, and
 * encoded by ProtoMessage. Requests carry account details as string fields, and responses return
 * server lists or connection details. Strings start at "" and, like numbers at 0 and bools at
 * false, are left out of the encoded bytes.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LoginSer
{
    /// <summary>
    /// Version is an int. When it is 0 it is not sent, and the receiver reads 0 either way.
    /// </summary>
    public sealed class ReqLoginToSer : ProtoMessage<ReqLoginToSer>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[0];
        public string Account { get; set; } = "";
        public string Pwd { get; set; } = "";
        public int Version { get; set; }
    }
    public sealed class ResLoginToSer : ProtoMessage<ResLoginToSer>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[1];
        public RepeatedField<ServerBean> ServerList { get; } = new RepeatedField<ServerBean>();
    }
    /// <summary>
    /// Last is written only when true. State is carried as a plain int, so any number passes
    /// through as sent.
    /// </summary>
    public sealed class ServerBean : ProtoMessage<ServerBean>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[2];
        public string Uid { get; set; } = "";
        public string Name { get; set; } = "";
        public int State { get; set; }
        public bool Last { get; set; }
    }
    public sealed class ReqChooseGameSer : ProtoMessage<ReqChooseGameSer>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[3];
        public string ChooseUid { get; set; } = "";
    }
    /// <summary>
    /// Port and ChatPort are ints omitted at 0, so a port that was never set reads back as 0 rather
    /// than causing a decoding error.
    /// </summary>
    public sealed class ResChooseGameSer : ProtoMessage<ResChooseGameSer>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[4];
        public string Token { get; set; } = "";
        public string Addr { get; set; } = "";
        public int Port { get; set; }
        public string ChatAddr { get; set; } = "";
        public int ChatPort { get; set; }
    }
    public sealed class ReqRegisterNewUser : ProtoMessage<ReqRegisterNewUser>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[5];
        public string Account { get; set; } = "";
        public string Pwd { get; set; } = "";
        public string Platform { get; set; } = "";
        public string DeviceId { get; set; } = "";
    }
    public sealed class ResRegisterNewUser : ProtoMessage<ResRegisterNewUser> { public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[6]; }
    public sealed class ReqChangePwd : ProtoMessage<ReqChangePwd>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[7];
        public string Account { get; set; } = "";
        public string OldPwd { get; set; } = "";
        public string NewPwd { get; set; } = "";
    }
    public sealed class ResChangePwd : ProtoMessage<ResChangePwd> { public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[8]; }
    public sealed class ReqBulletin : ProtoMessage<ReqBulletin> { public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[9]; }
    /// <summary>
    /// Line is a single string; an empty bulletin adds no bytes for this field.
    /// </summary>
    public sealed class ResBulletin : ProtoMessage<ResBulletin>
    {
        public override MessageDescriptor Descriptor => LoginSerReflection.Descriptor.MessageTypes[10];
        public string Line { get; set; } = "";
    }
}
