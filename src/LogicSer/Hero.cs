/*
 * Defines five protobuf message classes for hero exchanges: an equip reply, a skill-list request
 * and reply, and an experience level-up request and reply. Each class writes itself with WriteTo
 * and measures its encoded length with CalculateSize. Its static parser builds an empty instance
 * that MergeFrom(CodedInputStream) then fills tag by tag. A field holding its default value (zero,
 * false or a null message) is left off the wire and is skipped when merging, so a received zero
 * cannot be told apart from an absent field. Tags a class does not recognize are kept in
 * _unknownFields and written back out, so they survive a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LogicSer {
#region Messages
/// <summary>
/// 回复英雄装备
/// </summary>
public sealed class ResHeroEquip : pb::IMessage<ResHeroEquip> {
  /// <summary>
  /// Holds any fields read from input whose tags this class does not handle. It stays null until
  /// such a field arrives, and every method here checks for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  public static pb::MessageParser<ResHeroEquip> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 8 selects this message's descriptor from the HeroReflection file descriptor. The index
    // must match the message's position there, or reflection and the JSON diagnostic output will
    // describe the wrong type.
    get { return global::LogicSer.HeroReflection.Descriptor.MessageTypes[8]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ResHeroEquip() {
  }

  /// <summary>
  /// Copy constructor: the nested Equip and Attribute are cloned so the copy does not share them
  /// with the source, and a null stays null. The bool is copied by value.
  /// </summary>
  public ResHeroEquip(ResHeroEquip other) : this() {
    curWearing_ = other.curWearing_ != null ? other.curWearing_.Clone() : null;
    takeOff_ = other.takeOff_;
    curAttribute_ = other.curAttribute_ != null ? other.curAttribute_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ResHeroEquip Clone() {
    return new ResHeroEquip(this);
  }

  /// <summary>Field number for the "curWearing" field.</summary>
  public const int CurWearingFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent: WriteTo and CalculateSize skip it, and MergeFrom creates an
  /// Equip only when the other side carries one.
  /// </summary>
  private global::LogicSer.Equip curWearing_;

  /// <summary>
  /// 当前装备
  /// </summary>
  public global::LogicSer.Equip CurWearing {
    get { return curWearing_; }
    set {
      curWearing_ = value;
    }
  }

  /// <summary>Field number for the "takeOff" field.</summary>
  public const int TakeOffFieldNumber = 2;
  /// <summary>
  /// False is the default and is never written, so during a merge a false in the source cannot
  /// overwrite a true already held here.
  /// </summary>
  private bool takeOff_;

  /// <summary>
  /// 是否是脱下
  /// </summary>
  public bool TakeOff {
    get { return takeOff_; }
    set {
      takeOff_ = value;
    }
  }

  /// <summary>Field number for the "curAttribute" field.</summary>
  public const int CurAttributeFieldNumber = 3;
  private global::LogicSer.Attribute curAttribute_;

  /// <summary>
  /// 当前属性
  /// </summary>
  public global::LogicSer.Attribute CurAttribute {
    get { return curAttribute_; }
    set {
      curAttribute_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as ResHeroEquip);
  }

  public bool Equals(ResHeroEquip other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and a null against a non-null as unequal, so absent
    // nested messages compare without throwing.
    if (!object.Equals(CurWearing, other.CurWearing)) return false;
    if (TakeOff != other.TakeOff) return false;
    if (!object.Equals(CurAttribute, other.CurAttribute)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    // The hash starts at 1 and XORs in only non-default fields. Fields at their default therefore
    // add nothing, which keeps the hash consistent with Equals.
    int hash = 1;
    if (curWearing_ != null) hash ^= CurWearing.GetHashCode();
    if (TakeOff != false) hash ^= TakeOff.GetHashCode();
    if (curAttribute_ != null) hash ^= CurAttribute.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (curWearing_ != null) {
      // 10 is field 1 shifted left by three, OR wire type 2 (length-delimited). WriteMessage then
      // writes the Equip's length prefix followed by its body.
      output.WriteRawTag(10);
      output.WriteMessage(CurWearing);
    }
    if (TakeOff != false) {
      // 16 is field 2 with wire type 0 (varint). It is reached only when TakeOff is true.
      output.WriteRawTag(16);
      output.WriteBool(TakeOff);
    }
    if (curAttribute_ != null) {
      // 26 is field 3 with wire type 2, for the nested Attribute.
      output.WriteRawTag(26);
      output.WriteMessage(CurAttribute);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (curWearing_ != null) {
      // One byte for the tag, plus ComputeMessageSize, which includes the length prefix. For
      // example, a 5-byte Equip body gives 1 + 1 + 5 = 7 bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurWearing);
    }
    if (TakeOff != false) {
      // One tag byte plus one byte for the varint-encoded true.
      size += 1 + 1;
    }
    if (curAttribute_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurAttribute);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Nested messages are merged recursively, field by field, rather than replaced. The scalar is
  /// overwritten only when the source holds a non-default value. A null source is ignored.
  /// </summary>
  public void MergeFrom(ResHeroEquip other) {
    if (other == null) {
      return;
    }
    if (other.curWearing_ != null) {
      if (curWearing_ == null) {
        CurWearing = new global::LogicSer.Equip();
      }
      CurWearing.MergeFrom(other.CurWearing);
    }
    if (other.TakeOff != false) {
      TakeOff = other.TakeOff;
    }
    if (other.curAttribute_ != null) {
      if (curAttribute_ == null) {
        CurAttribute = new global::LogicSer.Attribute();
      }
      CurAttribute.MergeFrom(other.CurAttribute);
    }
    // UnknownFieldSet.MergeFrom returns the combined set rather than changing a field in place, so
    // the result must be assigned back.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // This catches unrecognized field numbers, and also known field numbers arriving with
          // another wire type. For example, field 1 sent as a varint has tag 8, matches no case
          // and is kept as unknown.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // A repeated occurrence of field 1 merges into the existing Equip instead of replacing
          // it, because ReadMessage reads into the instance it is given.
          if (curWearing_ == null) {
            CurWearing = new global::LogicSer.Equip();
          }
          input.ReadMessage(CurWearing);
          break;
        }
        case 16: {
          // If field 2 appears more than once, the last value read wins.
          TakeOff = input.ReadBool();
          break;
        }
        case 26: {
          if (curAttribute_ == null) {
            CurAttribute = new global::LogicSer.Attribute();
          }
          input.ReadMessage(CurAttribute);
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory gives each parse a fresh empty instance for MergeFrom to fill.
  /// </summary>
  private static readonly pb::MessageParser<ResHeroEquip> _parser = new pb::MessageParser<ResHeroEquip>(() => new ResHeroEquip());
}

/// <summary>
/// 请求英雄技能列表
/// </summary>
public sealed class ReqHeroSkillList : pb::IMessage<ReqHeroSkillList> {
  /// <summary>
  /// The only state: this request declares no fields of its own.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  public static pb::MessageParser<ReqHeroSkillList> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 9 in the HeroReflection descriptor.
    get { return global::LogicSer.HeroReflection.Descriptor.MessageTypes[9]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ReqHeroSkillList() {
  }

  public ReqHeroSkillList(ReqHeroSkillList other) : this() {
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ReqHeroSkillList Clone() {
    return new ReqHeroSkillList(this);
  }

  public override bool Equals(object other) {
    return Equals(other as ReqHeroSkillList);
  }

  public bool Equals(ReqHeroSkillList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // With no declared fields, equality depends only on unknown fields. Two freshly built
    // instances are equal because both sets are null.
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes only preserved unknown fields, so a freshly built request encodes to zero bytes.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(ReqHeroSkillList other) {
    if (other == null) {
      return;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Every tag falls to the default branch, because the message has no known fields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }

  private static readonly pb::MessageParser<ReqHeroSkillList> _parser = new pb::MessageParser<ReqHeroSkillList>(() => new ReqHeroSkillList());
}

/// <summary>
/// 回复英雄技能列表
/// </summary>
public sealed class ResHeroSkillList : pb::IMessage<ResHeroSkillList> {
  private pb::UnknownFieldSet _unknownFields;

  public static pb::MessageParser<ResHeroSkillList> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 10 in the HeroReflection descriptor.
    get { return global::LogicSer.HeroReflection.Descriptor.MessageTypes[10]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ResHeroSkillList() {
  }

  public ResHeroSkillList(ResHeroSkillList other) : this() {
    // The list is copied, so adding or removing entries on one instance does not change the other.
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ResHeroSkillList Clone() {
    return new ResHeroSkillList(this);
  }

  /// <summary>Field number for the "list" field.</summary>
  public const int ListFieldNumber = 1;
  /// <summary>
  /// Codec for field 1 using tag 10, which reads each entry through SkillInfo.Parser. WriteTo,
  /// CalculateSize and MergeFrom all share it, so the tag stays consistent across them.
  /// </summary>
  private static readonly pb::FieldCodec<global::LogicSer.SkillInfo> _repeated_list_codec
      = pb::FieldCodec.ForMessage(10, global::LogicSer.SkillInfo.Parser);
  /// <summary>
  /// Readonly and never null. List has no setter, so callers change its contents in place.
  /// </summary>
  private readonly pbc::RepeatedField<global::LogicSer.SkillInfo> list_ = new pbc::RepeatedField<global::LogicSer.SkillInfo>();

  /// <summary>
  /// 技能列表
  /// </summary>
  public pbc::RepeatedField<global::LogicSer.SkillInfo> List {
    get { return list_; }
  }

  public override bool Equals(object other) {
    return Equals(other as ResHeroSkillList);
  }

  public bool Equals(ResHeroSkillList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField.Equals compares entries one by one, in order, so the same skills in a
    // different order are unequal.
    if(!list_.Equals(other.list_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    // The list's hash is always XORed in, even when the list is empty.
    hash ^= list_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    // Writes one tag-10 entry per element, and an empty list writes nothing.
    list_.WriteTo(output, _repeated_list_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    // The sum of each element's tag, length prefix and body, as produced by the codec.
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(ResHeroSkillList other) {
    if (other == null) {
      return;
    }
    // The other message's entries are appended after the existing ones, not put in their place.
    // Merging a 2-entry list into a 3-entry list gives 5 entries.
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Each tag-10 occurrence appends to the list, so entries sent across several occurrences
          // accumulate in arrival order.
          list_.AddEntriesFrom(input, _repeated_list_codec);
          break;
        }
      }
    }
  }

  private static readonly pb::MessageParser<ResHeroSkillList> _parser = new pb::MessageParser<ResHeroSkillList>(() => new ResHeroSkillList());
}

/// <summary>
/// 请求英雄经验升级
/// </summary>
public sealed class ReqHeroExpLvUp : pb::IMessage<ReqHeroExpLvUp> {
  private pb::UnknownFieldSet _unknownFields;

  public static pb::MessageParser<ReqHeroExpLvUp> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 11 in the HeroReflection descriptor.
    get { return global::LogicSer.HeroReflection.Descriptor.MessageTypes[11]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ReqHeroExpLvUp() {
  }

  public ReqHeroExpLvUp(ReqHeroExpLvUp other) : this() {
    useCount_ = other.useCount_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ReqHeroExpLvUp Clone() {
    return new ReqHeroExpLvUp(this);
  }

  /// <summary>Field number for the "useCount" field.</summary>
  public const int UseCountFieldNumber = 1;
  /// <summary>
  /// Encoded as an int32 varint. A value of 0 is never sent.
  /// </summary>
  private int useCount_;

  /// <summary>
  /// 使用次数
  /// </summary>
  public int UseCount {
    get { return useCount_; }
    set {
      useCount_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as ReqHeroExpLvUp);
  }

  public bool Equals(ReqHeroExpLvUp other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (UseCount != other.UseCount) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (UseCount != 0) hash ^= UseCount.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (UseCount != 0) {
      // 8 is field 1 with wire type 0 (varint).
      output.WriteRawTag(8);
      output.WriteInt32(UseCount);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (UseCount != 0) {
      // One tag byte plus the varint length. For example, 5 gives 1 + 1 = 2 bytes, 300 gives 1 + 2
      // = 3, and any negative value gives 1 + 10 = 11, since negative int32 values are
      // sign-extended to ten bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UseCount);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(ReqHeroExpLvUp other) {
    if (other == null) {
      return;
    }
    // A source value of 0 leaves the target unchanged, so a merge cannot reset UseCount to 0.
    if (other.UseCount != 0) {
      UseCount = other.UseCount;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UseCount = input.ReadInt32();
          break;
        }
      }
    }
  }

  private static readonly pb::MessageParser<ReqHeroExpLvUp> _parser = new pb::MessageParser<ReqHeroExpLvUp>(() => new ReqHeroExpLvUp());
}

/// <summary>
/// 回复英雄经验升级
/// </summary>
public sealed class ResHeroExpLvUp : pb::IMessage<ResHeroExpLvUp> {
  private pb::UnknownFieldSet _unknownFields;

  public static pb::MessageParser<ResHeroExpLvUp> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 12 in the HeroReflection descriptor.
    get { return global::LogicSer.HeroReflection.Descriptor.MessageTypes[12]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ResHeroExpLvUp() {
  }

  public ResHeroExpLvUp(ResHeroExpLvUp other) : this() {
    curExp_ = other.curExp_;
    maxExp_ = other.maxExp_;
    curLv_ = other.curLv_;
    // The scalars are copied by value and the nested Attribute is cloned, with null preserved.
    curAttribute_ = other.curAttribute_ != null ? other.curAttribute_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ResHeroExpLvUp Clone() {
    return new ResHeroExpLvUp(this);
  }

  /// <summary>Field number for the "curExp" field.</summary>
  public const int CurExpFieldNumber = 1;
  /// <summary>
  /// Signed 64-bit value, encoded as an int64 varint and omitted when 0.
  /// </summary>
  private long curExp_;

  /// <summary>
  /// 当前经验
  /// </summary>
  public long CurExp {
    get { return curExp_; }
    set {
      curExp_ = value;
    }
  }

  /// <summary>Field number for the "maxExp" field.</summary>
  public const int MaxExpFieldNumber = 2;
  private long maxExp_;

  /// <summary>
  /// 最大经验
  /// </summary>
  public long MaxExp {
    get { return maxExp_; }
    set {
      maxExp_ = value;
    }
  }

  /// <summary>Field number for the "curLv" field.</summary>
  public const int CurLvFieldNumber = 3;
  private int curLv_;

  /// <summary>
  /// 当前等级
  /// </summary>
  public int CurLv {
    get { return curLv_; }
    set {
      curLv_ = value;
    }
  }

  /// <summary>Field number for the "curAttribute" field.</summary>
  public const int CurAttributeFieldNumber = 4;
  private global::LogicSer.Attribute curAttribute_;

  /// <summary>
  /// 当前属性
  /// </summary>
  public global::LogicSer.Attribute CurAttribute {
    get { return curAttribute_; }
    set {
      curAttribute_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as ResHeroExpLvUp);
  }

  public bool Equals(ResHeroExpLvUp other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compared field by field, in declaration order, stopping at the first difference.
    if (CurExp != other.CurExp) return false;
    if (MaxExp != other.MaxExp) return false;
    if (CurLv != other.CurLv) return false;
    if (!object.Equals(CurAttribute, other.CurAttribute)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (CurExp != 0L) hash ^= CurExp.GetHashCode();
    if (MaxExp != 0L) hash ^= MaxExp.GetHashCode();
    if (CurLv != 0) hash ^= CurLv.GetHashCode();
    if (curAttribute_ != null) hash ^= CurAttribute.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (CurExp != 0L) {
      // Tags 8, 16 and 24 are fields 1 to 3 as varints. Tag 34 below is field 4, length-delimited.
      output.WriteRawTag(8);
      output.WriteInt64(CurExp);
    }
    if (MaxExp != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(MaxExp);
    }
    if (CurLv != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(CurLv);
    }
    if (curAttribute_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(CurAttribute);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (CurExp != 0L) {
      // For example, a CurExp of 1000 needs a 2-byte varint, so it adds 3 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(CurExp);
    }
    if (MaxExp != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxExp);
    }
    if (CurLv != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurLv);
    }
    if (curAttribute_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurAttribute);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(ResHeroExpLvUp other) {
    if (other == null) {
      return;
    }
    // Each scalar is copied only when it is nonzero in the source. A merge therefore cannot lower
    // CurExp, MaxExp or CurLv to 0.
    if (other.CurExp != 0L) {
      CurExp = other.CurExp;
    }
    if (other.MaxExp != 0L) {
      MaxExp = other.MaxExp;
    }
    if (other.CurLv != 0) {
      CurLv = other.CurLv;
    }
    if (other.curAttribute_ != null) {
      if (curAttribute_ == null) {
        CurAttribute = new global::LogicSer.Attribute();
      }
      CurAttribute.MergeFrom(other.CurAttribute);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          CurExp = input.ReadInt64();
          break;
        }
        case 16: {
          MaxExp = input.ReadInt64();
          break;
        }
        case 24: {
          CurLv = input.ReadInt32();
          break;
        }
        case 34: {
          // The Attribute is created on first sight. Later occurrences of field 4 merge into the
          // same instance.
          if (curAttribute_ == null) {
            CurAttribute = new global::LogicSer.Attribute();
          }
          input.ReadMessage(CurAttribute);
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory gives each parse of a level-up reply a fresh empty instance.
  /// </summary>
  private static readonly pb::MessageParser<ResHeroExpLvUp> _parser = new pb::MessageParser<ResHeroExpLvUp>(() => new ResHeroExpLvUp());
}

#endregion
}


#endregion Designer generated code
