/*
 * Holds the activity protocol messages for LogicSer: a reflection holder that builds the file
 * descriptor, and message classes for a world-boss request and reply and for a PvP list request.
 * ActivityReflection's static constructor decodes the descriptor bytes and links it to the common
 * and battle descriptors. It then registers the WorldBoss enum and eleven message classes in a
 * fixed order. Each message class's Descriptor property picks its entry from that list by index,
 * so the registration order and those indices must agree. Each class then serialises, sizes,
 * merges and parses its own fields, writing only fields that differ from their defaults and
 * keeping unrecognised fields for re-emission.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LogicSer {
#region Files
/// <summary>Holder for reflection information of the activity messages</summary>
public static partial class ActivityReflection {
  #region Descriptor
  /// <summary>File descriptor for the activity messages</summary>
  public static pbr::FileDescriptor Descriptor {
    // The first read of this property runs the static constructor, so the descriptor is ready
    // before it is returned.
    get { return descriptor; }
  }
  /// <summary>
  /// Assigned once in the static constructor and never changed afterwards.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  static ActivityReflection() {
    // The descriptor arrives as Base64 text split into literals; they are joined and decoded back
    // into the serialized descriptor bytes.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
      "Cg5hY3Rpdml0eS5wcm90bxIIbG9naWNTZXIaDGNvbW1vbi5wcm90bxoMYmF0",
      "dGxlLnByb3RvIjcKFFJlcUFjdGl2aXR5V29ybGRCb3NzEh8KAnRwGAEgASgO",
      "MhMubG9naWNTZXIuV29ybGRCb3NzIhYKFFJlc0FjdGl2aXR5V29ybGRCb3Nz",
      "IhoKCVJlcVBrTGlzdBINCgVmbGFzaBgBIAEoCCIvCglSZXNQa0xpc3QSIgoI",
      "cm9sZUxpc3QYAiADKAsyEC5sb2dpY1Nlci5Qa1JvbGUiOAoPUmVxUGtBdHRh",
      "Y2tSb2xlEhEKCVBrUm9sZVVpZBgBIAEoAxISCgpzZXJ2ZXJOYW1lGAIgASgJ",
      "IjgKD1Jlc1BrQXR0YWNrUm9sZRIlCghyb2xlRGF0YRgBIAMoCzITLmxvZ2lj",
      "U2VyLlNwYXduUm9sZSIRCg9SZXFQa1Rha2VSZXdhcmQiIgoPUmVzUGtUYWtl",
      "UmV3YXJkEg8KB3N1Y2NlZWQYASABKAgiDQoLUmVxUGtDYW5jZWwiHQoLUmVz",
      "UGtDYW5jZWwSDgoGcm9sZUlkGAEgAygDIlYKBlBrUm9sZRIMCgRuYW1lGAEg",
      "ASgJEg4KBnVzZXJJZBgCIAEoAxIKCgJsdhgDIAEoBRIiCgllcXVpcExpc3QY",
      "BCADKAsyDy5sb2dpY1Nlci5FcXVpcCoqCglXb3JsZEJvc3MSCAoEVHJlZRAA",
      "EgcKA1BpZxABEgoKBkRyYWdvbhACYgZwcm90bzM="));
    // The dependency array lists descriptors this one refers to, and CommonReflection and
    // BattleReflection are initialised first by reading them here. The message entries must follow
    // the descriptor's declaration order, and each name array maps field numbers to the C#
    // properties in order, e.g. PkRole's fields 1 to 4 map to Name, UserId, Lv and EquipList.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { CommonReflection.Descriptor, BattleReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::LogicSer.WorldBoss), }, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqActivityWorldBoss), global::LogicSer.ReqActivityWorldBoss.Parser, new[]{ "Tp" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResActivityWorldBoss), global::LogicSer.ResActivityWorldBoss.Parser, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqPkList), global::LogicSer.ReqPkList.Parser, new[]{ "Flash" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResPkList), global::LogicSer.ResPkList.Parser, new[]{ "RoleList" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqPkAttackRole), global::LogicSer.ReqPkAttackRole.Parser, new[]{ "PkRoleUid", "ServerName" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResPkAttackRole), global::LogicSer.ResPkAttackRole.Parser, new[]{ "RoleData" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqPkTakeReward), global::LogicSer.ReqPkTakeReward.Parser, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResPkTakeReward), global::LogicSer.ResPkTakeReward.Parser, new[]{ "Succeed" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqPkCancel), global::LogicSer.ReqPkCancel.Parser, null, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResPkCancel), global::LogicSer.ResPkCancel.Parser, new[]{ "RoleId" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.PkRole), global::LogicSer.PkRole.Parser, new[]{ "Name", "UserId", "Lv", "EquipList" }, null, null, null),
        }));
  }
  #endregion

}
#endregion
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed partial class ReqActivityWorldBoss : pb::IMessage<ReqActivityWorldBoss> {
  /// <summary>
  /// The shared parser builds an empty ReqActivityWorldBoss and merges the incoming bytes into it.
  /// </summary>
  private static readonly pb::MessageParser<ReqActivityWorldBoss> _parser = new pb::MessageParser<ReqActivityWorldBoss>(() => new ReqActivityWorldBoss());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ReqActivityWorldBoss> Parser { get { return _parser; } }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 matches the first class registered in ActivityReflection's static constructor.
    get { return global::LogicSer.ActivityReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqActivityWorldBoss() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqActivityWorldBoss(ReqActivityWorldBoss other) : this() {
    // An enum value is copied by value, so the clone does not share state with its source.
    tp_ = other.tp_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqActivityWorldBoss Clone() {
    return new ReqActivityWorldBoss(this);
  }

  /// <summary>Field number for the "tp" field.</summary>
  public const int TpFieldNumber = 1;
  /// <summary>
  /// WorldBoss.Tree is the default here; it is never written to the wire and is what a reader sees
  /// when field 1 is absent.
  /// </summary>
  private global::LogicSer.WorldBoss tp_ = global::LogicSer.WorldBoss.Tree;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::LogicSer.WorldBoss Tp {
    get { return tp_; }
    set {
      tp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ReqActivityWorldBoss);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ReqActivityWorldBoss other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Enum values are compared directly, including values outside the named members that arrived
    // off the wire.
    if (Tp != other.Tp) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Tree is left out of the hash so that an unset Tp and an explicit Tree hash alike, as they
    // already compare equal.
    if (Tp != global::LogicSer.WorldBoss.Tree) hash ^= Tp.GetHashCode();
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
    if (Tp != global::LogicSer.WorldBoss.Tree) {
      // Tag 8 is field 1 as a varint; the enum is written as its integer value.
      output.WriteRawTag(8);
      output.WriteEnum((int) Tp);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Tp != global::LogicSer.WorldBoss.Tree) {
      // ComputeEnumSize sizes the integer as a varint, so small members cost one byte plus the
      // one-byte tag.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Tp);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ReqActivityWorldBoss other) {
    if (other == null) {
      return;
    }
    // Merging cannot set Tp back to Tree, because Tree in the source is treated as not set.
    if (other.Tp != global::LogicSer.WorldBoss.Tree) {
      Tp = other.Tp;
    }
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
          // The integer read is cast without a range check, so a number with no named WorldBoss
          // member is still stored and written back unchanged.
          Tp = (global::LogicSer.WorldBoss) input.ReadEnum();
          break;
        }
      }
    }
  }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed partial class ResActivityWorldBoss : pb::IMessage<ResActivityWorldBoss> {
  private static readonly pb::MessageParser<ResActivityWorldBoss> _parser = new pb::MessageParser<ResActivityWorldBoss>(() => new ResActivityWorldBoss());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ResActivityWorldBoss> Parser { get { return _parser; } }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1, right after ReqActivityWorldBoss in the registration order.
    get { return global::LogicSer.ActivityReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ResActivityWorldBoss() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ResActivityWorldBoss(ResActivityWorldBoss other) : this() {
    // With no declared fields, only unrecognised fields are carried over by the copy.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ResActivityWorldBoss Clone() {
    return new ResActivityWorldBoss(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ResActivityWorldBoss);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ResActivityWorldBoss other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Two instances are equal whenever they hold the same unknown fields, or neither holds any.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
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
    // An instance with no unknown fields serialises to zero bytes, which is still a valid message.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ResActivityWorldBoss other) {
    if (other == null) {
      return;
    }
    // Only unknown fields can be merged, since the class declares none of its own.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Every tag goes to the unknown set, so any bytes sent for this message are preserved
          // and re-emitted.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }
}

// 请求pvp名单
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed partial class ReqPkList : pb::IMessage<ReqPkList> {
  private static readonly pb::MessageParser<ReqPkList> _parser = new pb::MessageParser<ReqPkList>(() => new ReqPkList());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ReqPkList> Parser { get { return _parser; } }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2, the third class registered, after the two world-boss messages.
    get { return global::LogicSer.ActivityReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqPkList() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqPkList(ReqPkList other) : this() {
    // A bool is copied by value; the clone shares nothing with the source but the copied unknown
    // fields.
    flash_ = other.flash_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ReqPkList Clone() {
    return new ReqPkList(this);
  }

  /// <summary>Field number for the "flash" field.</summary>
  public const int FlashFieldNumber = 1;
  /// <summary>
  /// False by default, and false is never written, so a reader cannot tell an explicit false from
  /// an absent field.
  /// </summary>
  private bool flash_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Flash {
    get { return flash_; }
    set {
      flash_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ReqPkList);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ReqPkList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the flag first, then the unknown fields, so two requests with equal flags but
    // different unknown data are unequal.
    if (Flash != other.Flash) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Only a true flag changes the hash, keeping it consistent with default-valued instances.
    if (Flash != false) hash ^= Flash.GetHashCode();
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
    if (Flash != false) {
      // Tag 8 is field 1 with varint wire type; the bool follows as a single byte of value 1.
      output.WriteRawTag(8);
      output.WriteBool(Flash);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Flash != false) {
      // A true flag costs two bytes: the tag and the value byte; false costs nothing.
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ReqPkList other) {
    if (other == null) {
      return;
    }
    // A false Flag in the source is skipped, so merging can turn the flag on but never off.
    if (other.Flash != false) {
      Flash = other.Flash;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tag by tag until ReadTag returns 0 at the end of the input; later occurrences of field
    // 1 overwrite earlier ones.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // A repeated tag 8 simply replaces the value, so the last occurrence in the stream wins.
          Flash = input.ReadBool();
          break;
        }
      }
    }
  }
}

#endregion
}

#endregion Designer generated code
