/*
 * Defines two Protocol Buffers message classes. ReqAssignToServer carries one string.
 * ResAssignToServer carries a bool, a 64-bit integer and a repeated list of ResChat messages. Each
 * class is read through its static Parser, which creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize skip every field left at its default, so
 * the two must stay in step: a size that differs from the bytes written breaks the length prefixes
 * of enclosing messages. Unrecognised tags are kept in _unknownFields and written back out, so a
 * message survives a round trip even when it holds fields this code does not know.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Chat {
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed partial class ReqAssignToServer : pb::IMessage<ReqAssignToServer> {
  /// <summary>
  /// One parser per class, shared by every caller; its factory lambda supplies the empty instance
  /// that parsing merges into.
  /// </summary>
  private static readonly pb::MessageParser<ReqAssignToServer> _parser = new pb::MessageParser<ReqAssignToServer>(() => new ReqAssignToServer());
  /// <summary>
  /// Null until an unrecognised field is read or merged in; every method below checks for null
  /// before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ReqAssignToServer> Parser { get { return _parser; } }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Entry 7 of the message list held by ChatClientReflection.Descriptor; the index must match
    // this message's position in that descriptor.
    get { return global::Chat.ChatClientReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqAssignToServer() {
    // OnConstruction has no body in this class, and by C# rules the call is dropped unless one is
    // declared; the copy constructor reaches it too through this().
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqAssignToServer(ReqAssignToServer other) : this() {
    // Strings are immutable, so sharing the reference gives an independent copy.
    userId_ = other.userId_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqAssignToServer Clone() {
    return new ReqAssignToServer(this);
  }

  /// <summary>Field number for the "userId" field.</summary>
  public const int UserIdFieldNumber = 1;
  private string userId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string UserId {
    get { return userId_; }
    set {
      // A null value throws ArgumentNullException here, so UserId is never null and the Length
      // checks below need no null test.
      userId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ReqAssignToServer);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ReqAssignToServer other) {
    // Any non-ReqAssignToServer argument also lands here as null through the 'as' cast in
    // Equals(object), so comparing with another type returns false.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (UserId != other.UserId) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Hash starts at 1 and XORs in only non-default fields, so an empty message and one with
    // UserId "" hash alike, which matches Equals.
    if (UserId.Length != 0) hash ^= UserId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (UserId.Length != 0) {
      // Tag 10 is field 1 shifted left three bits with wire type 2 (length-delimited); an empty
      // string is not written at all and reads back as "".
      output.WriteRawTag(10);
      output.WriteString(UserId);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (UserId.Length != 0) {
      // One tag byte plus a length prefix plus UTF-8 bytes: UserId "abc" gives 1 + (1 + 3) = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UserId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ReqAssignToServer other) {
    if (other == null) {
      return;
    }
    // An empty string in other is treated as absent, so merging can never clear a UserId already
    // set.
    if (other.UserId.Length != 0) {
      UserId = other.UserId;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; the message has no
    // terminator of its own.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags this class does not know, including field 1 sent with a different wire type, are
          // kept rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          UserId = input.ReadString();
          break;
        }
      }
    }
  }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed partial class ResAssignToServer : pb::IMessage<ResAssignToServer> {
  private static readonly pb::MessageParser<ResAssignToServer> _parser = new pb::MessageParser<ResAssignToServer>(() => new ResAssignToServer());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ResAssignToServer> Parser { get { return _parser; } }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Entry 8 of ChatClientReflection's message list, the slot after ReqAssignToServer.
    get { return global::Chat.ChatClientReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ResAssignToServer() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ResAssignToServer(ResAssignToServer other) : this() {
    succeed_ = other.succeed_;
    serverTime_ = other.serverTime_;
    // The list is cloned so that adding to or removing from the copy's HistoryChat leaves the
    // source's list unchanged.
    historyChat_ = other.historyChat_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ResAssignToServer Clone() {
    return new ResAssignToServer(this);
  }

  /// <summary>Field number for the "succeed" field.</summary>
  public const int SucceedFieldNumber = 1;
  private bool succeed_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Succeed {
    get { return succeed_; }
    set {
      succeed_ = value;
    }
  }

  /// <summary>Field number for the "serverTime" field.</summary>
  public const int ServerTimeFieldNumber = 2;
  private long serverTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long ServerTime {
    get { return serverTime_; }
    set {
      serverTime_ = value;
    }
  }

  /// <summary>Field number for the "historyChat" field.</summary>
  public const int HistoryChatFieldNumber = 3;
  /// <summary>
  /// Tag 26 is field 3 with wire type 2; each ResChat element is written as its own tagged,
  /// length-prefixed record.
  /// </summary>
  private static readonly pb::FieldCodec<global::Chat.ResChat> _repeated_historyChat_codec
      = pb::FieldCodec.ForMessage(26, global::Chat.ResChat.Parser);
  /// <summary>
  /// Readonly with a getter only: callers change the history by editing this list in place, never
  /// by replacing it.
  /// </summary>
  private readonly pbc::RepeatedField<global::Chat.ResChat> historyChat_ = new pbc::RepeatedField<global::Chat.ResChat>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::Chat.ResChat> HistoryChat {
    get { return historyChat_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ResAssignToServer);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ResAssignToServer other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Succeed != other.Succeed) return false;
    if (ServerTime != other.ServerTime) return false;
    // List equality compares element by element in order, so the same chats in a different order
    // are unequal.
    if(!historyChat_.Equals(other.historyChat_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // False and 0 are skipped so that hashing agrees with messages whose fields were never set.
    if (Succeed != false) hash ^= Succeed.GetHashCode();
    if (ServerTime != 0L) hash ^= ServerTime.GetHashCode();
    hash ^= historyChat_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Succeed != false) {
      // Tag 8 is field 1 as a varint; a false Succeed is omitted and decodes back to false.
      output.WriteRawTag(8);
      output.WriteBool(Succeed);
    }
    if (ServerTime != 0L) {
      // Tag 16 is field 2 as a varint; negative values take the full ten varint bytes.
      output.WriteRawTag(16);
      output.WriteInt64(ServerTime);
    }
    // An empty list writes nothing, so an empty history and an absent one look the same on the
    // wire.
    historyChat_.WriteTo(output, _repeated_historyChat_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Succeed != false) {
      // One tag byte plus one byte for the bool value.
      size += 1 + 1;
    }
    if (ServerTime != 0L) {
      // For example ServerTime 300 needs a two-byte varint, giving 1 + 2 = 3.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ServerTime);
    }
    size += historyChat_.CalculateSize(_repeated_historyChat_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ResAssignToServer other) {
    if (other == null) {
      return;
    }
    if (other.Succeed != false) {
      Succeed = other.Succeed;
    }
    if (other.ServerTime != 0L) {
      ServerTime = other.ServerTime;
    }
    // Repeated entries are appended, never replaced, so merging the same message twice doubles the
    // history.
    historyChat_.Add(other.historyChat_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Succeed = input.ReadBool();
          break;
        }
        case 16: {
          ServerTime = input.ReadInt64();
          break;
        }
        case 26: {
          // Each occurrence of tag 26 adds one element, so history entries may arrive spread
          // across the stream.
          historyChat_.AddEntriesFrom(input, _repeated_historyChat_codec);
          break;
        }
      }
    }
  }
}

#endregion
}
