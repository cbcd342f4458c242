/*
 * Defines two protobuf messages: Item, which carries a change type, ItemUUID, count, item id,
 * star, strength level, equip type and an optional nested Attribute, and Attribute, which holds
 * fourteen 32-bit stat values. Each message turns itself into wire bytes through CalculateSize and
 * WriteTo, and rebuilds itself through MergeFrom(CodedInputStream), usually driven by its static
 * Parser. A field holding zero, or the enum value the code treats as default, is left off the wire
 * and skipped by MergeFrom(other), so a default value and an absent field cannot be told apart.
 * Unrecognised tags are kept in _unknownFields and written back out. Item's Clone, Equals and hash
 * code also reach into its nested Attribute.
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
  /// Item has eight fields, numbered 1 to 5 and 7 to 9. No case here reads or writes field number
  /// 6, so a tag for it lands in _unknownFields like any other unknown field.
  /// </summary>
  public sealed class Item : pb::IMessage<Item>
  {
    /// <summary>
    /// A shared parser whose factory delegate builds a fresh Item for each parse, so parsed
    /// messages never share state through it.
    /// </summary>
    private static readonly pb::MessageParser<Item> _parser = new pb::MessageParser<Item>(() => new Item());
    /// <summary>
    /// Holds fields whose tags this type does not recognise. It stays null until
    /// MergeFrom(CodedInputStream) meets one. After that it is cloned, compared, hashed, sized and
    /// written along with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "changeType" field.</summary>
    public const int ChangeTypeFieldNumber = 1;
    /// <summary>
    /// Starts at ChangeType.Add, which every method here treats as the default: it is never
    /// written, never copied by MergeFrom(Item) and adds nothing to the hash.
    /// </summary>
    private global::LogicSer.ChangeType changeType_ = global::LogicSer.ChangeType.Add;

    /// <summary>Field number for the "itemUUID" field.</summary>
    public const int ItemUUIDFieldNumber = 2;
    /// <summary>
    /// An int64 written as a varint; a negative value always takes ten bytes on the wire.
    /// </summary>
    private long itemUUID_;

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 3;
    private long count_;

    /// <summary>Field number for the "itemId" field.</summary>
    public const int ItemIdFieldNumber = 4;
    private int itemId_;

    /// <summary>Field number for the "star" field.</summary>
    public const int StarFieldNumber = 5;
    private int star_;

    /// <summary>Field number for the "attributeSuper" field.</summary>
    public const int AttributeSuperFieldNumber = 7;
    /// <summary>
    /// Null means absent. Unlike the scalar fields, a set but empty Attribute is still written, as
    /// tag 58 followed by a zero length byte, because only null is checked.
    /// </summary>
    private global::LogicSer.Attribute attributeSuper_;

    /// <summary>Field number for the "strengthLevel" field.</summary>
    public const int StrengthLevelFieldNumber = 8;
    private int strengthLevel_;

    /// <summary>Field number for the "itemType" field.</summary>
    public const int ItemTypeFieldNumber = 9;
    /// <summary>
    /// ItemTypeClothWoman plays the same default role here that ChangeType.Add plays for
    /// changeType_.
    /// </summary>
    private global::LogicSer.EquipType itemType_ = global::LogicSer.EquipType.ItemTypeClothWoman;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Item> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position 3 in CommonReflection's message list. The index stays
      // right only while that list keeps its order.
      get { return global::LogicSer.CommonReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Item() {
    }

    /// <summary>
    /// Makes a deep copy. Scalars and enums are copied by value, AttributeSuper is cloned rather
    /// than shared, and the unknown-field set is cloned too.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Item(Item other) : this() {
      changeType_ = other.changeType_;
      itemUUID_ = other.itemUUID_;
      count_ = other.count_;
      itemId_ = other.itemId_;
      star_ = other.star_;
      // Cloning the nested message keeps later edits to the copy's Attribute from reaching the
      // original.
      attributeSuper_ = other.attributeSuper_ != null ? other.attributeSuper_.Clone() : null;
      strengthLevel_ = other.strengthLevel_;
      itemType_ = other.itemType_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Item Clone() {
      return new Item(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::LogicSer.ChangeType ChangeType {
      get { return changeType_; }
      set {
        changeType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ItemUUID {
      get { return itemUUID_; }
      set {
        itemUUID_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemId {
      get { return itemId_; }
      set {
        itemId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::LogicSer.Attribute AttributeSuper {
      get { return attributeSuper_; }
      set {
        // There is no null check: assigning null makes the field absent again. Unlike the copy
        // constructor, this setter stores the given object as is, so later changes to that object
        // show through.
        attributeSuper_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StrengthLevel {
      get { return strengthLevel_; }
      set {
        strengthLevel_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::LogicSer.EquipType ItemType {
      get { return itemType_; }
      set {
        itemType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Item);
    }

    /// <summary>
    /// Compares the fields in declaration order, then the unknown fields, and returns false at the
    /// first difference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Item other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ChangeType != other.ChangeType) return false;
      if (ItemUUID != other.ItemUUID) return false;
      if (Count != other.Count) return false;
      if (ItemId != other.ItemId) return false;
      if (Star != other.Star) return false;
      // object.Equals treats two nulls as equal and a null and a non-null as unequal. When both
      // sides are set, it hands off to Attribute.Equals(object).
      if (!object.Equals(AttributeSuper, other.AttributeSuper)) return false;
      if (StrengthLevel != other.StrengthLevel) return false;
      if (ItemType != other.ItemType) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field holding a non-default value, so equal Items
      // always hash alike. A default field contributes nothing, matching its absence from the
      // wire.
      int hash = 1;
      if (ChangeType != global::LogicSer.ChangeType.Add) hash ^= ChangeType.GetHashCode();
      if (ItemUUID != 0L) hash ^= ItemUUID.GetHashCode();
      if (Count != 0L) hash ^= Count.GetHashCode();
      if (ItemId != 0) hash ^= ItemId.GetHashCode();
      if (Star != 0) hash ^= Star.GetHashCode();
      if (attributeSuper_ != null) hash ^= AttributeSuper.GetHashCode();
      if (StrengthLevel != 0) hash ^= StrengthLevel.GetHashCode();
      if (ItemType != global::LogicSer.EquipType.ItemTypeClothWoman) hash ^= ItemType.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ChangeType != global::LogicSer.ChangeType.Add) {
        output.WriteRawTag(8);
        output.WriteEnum((int) ChangeType);
      }
      if (ItemUUID != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(ItemUUID);
      }
      if (Count != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Count);
      }
      if (ItemId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ItemId);
      }
      if (Star != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Star);
      }
      if (attributeSuper_ != null) {
        output.WriteRawTag(58);
        // WriteMessage puts the nested length before the nested bytes. That length comes from
        // Attribute.CalculateSize, so the two methods must agree.
        output.WriteMessage(AttributeSuper);
      }
      if (StrengthLevel != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(StrengthLevel);
      }
      if (ItemType != global::LogicSer.EquipType.ItemTypeClothWoman) {
        output.WriteRawTag(72);
        output.WriteEnum((int) ItemType);
      }
      // Unknown fields are appended after every known field.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ChangeType != global::LogicSer.ChangeType.Add) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChangeType);
      }
      if (ItemUUID != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ItemUUID);
      }
      if (Count != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Count);
      }
      if (ItemId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemId);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (attributeSuper_ != null) {
        // ComputeMessageSize counts the length prefix plus the nested size. An Attribute holding
        // only HpMax = 5 is 2 bytes, so this line adds 1 + 1 + 2 = 4.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AttributeSuper);
      }
      if (StrengthLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrengthLevel);
      }
      if (ItemType != global::LogicSer.EquipType.ItemTypeClothWoman) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ItemType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Item other) {
      if (other == null) {
        return;
      }
      if (other.ChangeType != global::LogicSer.ChangeType.Add) {
        ChangeType = other.ChangeType;
      }
      if (other.ItemUUID != 0L) {
        ItemUUID = other.ItemUUID;
      }
      if (other.Count != 0L) {
        Count = other.Count;
      }
      if (other.ItemId != 0) {
        ItemId = other.ItemId;
      }
      if (other.Star != 0) {
        Star = other.Star;
      }
      if (other.attributeSuper_ != null) {
        // If no Attribute is present yet, a new one is created and other's values are merged into
        // it, so this Item never shares other's object. If both are present, the nested fields
        // merge one by one under the same non-zero rule.
        if (attributeSuper_ == null) {
          AttributeSuper = new global::LogicSer.Attribute();
        }
        AttributeSuper.MergeFrom(other.AttributeSuper);
      }
      if (other.StrengthLevel != 0) {
        StrengthLevel = other.StrengthLevel;
      }
      if (other.ItemType != global::LogicSer.EquipType.ItemTypeClothWoman) {
        ItemType = other.ItemType;
      }
      // Other's unknown fields are added to this Item's set rather than replacing it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Stores the whole unknown field, so it survives a later WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Assigns the backing field directly. An enum number not listed in ChangeType is kept
            // as that number.
            changeType_ = (global::LogicSer.ChangeType) input.ReadEnum();
            break;
          }
          case 16: {
            ItemUUID = input.ReadInt64();
            break;
          }
          case 24: {
            Count = input.ReadInt64();
            break;
          }
          case 32: {
            ItemId = input.ReadInt32();
            break;
          }
          case 40: {
            Star = input.ReadInt32();
            break;
          }
          case 58: {
            // Reuses an Attribute that is already present, so repeated tag-58 entries, or one left
            // by an earlier merge, are combined rather than replaced.
            if (attributeSuper_ == null) {
              AttributeSuper = new global::LogicSer.Attribute();
            }
            // ReadMessage reads the length prefix and limits reading to that many bytes. The
            // nested MergeFrom therefore stops at the Attribute's end, not at the end of the outer
            // message.
            input.ReadMessage(AttributeSuper);
            break;
          }
          case 64: {
            StrengthLevel = input.ReadInt32();
            break;
          }
          case 72: {
            // As with changeType_, any enum number read from the wire is kept even if EquipType
            // does not name it.
            itemType_ = (global::LogicSer.EquipType) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds fourteen int32 fields numbered 1 to 14, each written as a varint under the tag field
  /// number × 8. Tags run from 8 for HpMax to 112 for ExpUp, and zero means absent for every field.
  /// </summary>
  public sealed class Attribute : pb::IMessage<Attribute>
  {
    /// <summary>
    /// The factory gives each parse its own fresh Attribute.
    /// </summary>
    private static readonly pb::MessageParser<Attribute> _parser = new pb::MessageParser<Attribute>(() => new Attribute());
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "hpMax" field.</summary>
    public const int HpMaxFieldNumber = 1;
    /// <summary>
    /// Every stat below defaults to zero. A zero value is never written, never copied by
    /// MergeFrom(Attribute) and adds nothing to the hash.
    /// </summary>
    private int hpMax_;

    /// <summary>Field number for the "mpMax" field.</summary>
    public const int MpMaxFieldNumber = 2;
    private int mpMax_;

    /// <summary>Field number for the "atkMin" field.</summary>
    public const int AtkMinFieldNumber = 3;
    private int atkMin_;

    /// <summary>Field number for the "atkMax" field.</summary>
    public const int AtkMaxFieldNumber = 4;
    private int atkMax_;

    /// <summary>Field number for the "defMin" field.</summary>
    public const int DefMinFieldNumber = 5;
    private int defMin_;

    /// <summary>Field number for the "defMax" field.</summary>
    public const int DefMaxFieldNumber = 6;
    private int defMax_;

    /// <summary>Field number for the "dmgIncr" field.</summary>
    public const int DmgIncrFieldNumber = 7;
    private int dmgIncr_;

    /// <summary>Field number for the "dmgDesc" field.</summary>
    public const int DmgDescFieldNumber = 8;
    private int dmgDesc_;

    /// <summary>Field number for the "critical" field.</summary>
    public const int CriticalFieldNumber = 9;
    private int critical_;

    /// <summary>Field number for the "criticalDmg" field.</summary>
    public const int CriticalDmgFieldNumber = 10;
    private int criticalDmg_;

    /// <summary>Field number for the "hit" field.</summary>
    public const int HitFieldNumber = 11;
    private int hit_;

    /// <summary>Field number for the "luck" field.</summary>
    public const int LuckFieldNumber = 12;
    private int luck_;

    /// <summary>Field number for the "atkSpeed" field.</summary>
    public const int AtkSpeedFieldNumber = 13;
    private int atkSpeed_;

    /// <summary>Field number for the "expUp" field.</summary>
    public const int ExpUpFieldNumber = 14;
    private int expUp_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Attribute> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 4 in CommonReflection's message list must stay this type's slot for the
      // descriptor to match.
      get { return global::LogicSer.CommonReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Attribute() {
    }

    /// <summary>
    /// Every known field is an int, so copying them yields an independent copy; only the
    /// unknown-field set needs its own clone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Attribute(Attribute other) : this() {
      hpMax_ = other.hpMax_;
      mpMax_ = other.mpMax_;
      atkMin_ = other.atkMin_;
      atkMax_ = other.atkMax_;
      defMin_ = other.defMin_;
      defMax_ = other.defMax_;
      dmgIncr_ = other.dmgIncr_;
      dmgDesc_ = other.dmgDesc_;
      critical_ = other.critical_;
      criticalDmg_ = other.criticalDmg_;
      hit_ = other.hit_;
      luck_ = other.luck_;
      atkSpeed_ = other.atkSpeed_;
      expUp_ = other.expUp_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Attribute Clone() {
      return new Attribute(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HpMax {
      get { return hpMax_; }
      set {
        hpMax_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MpMax {
      get { return mpMax_; }
      set {
        mpMax_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AtkMin {
      get { return atkMin_; }
      set {
        atkMin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AtkMax {
      get { return atkMax_; }
      set {
        atkMax_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefMin {
      get { return defMin_; }
      set {
        defMin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefMax {
      get { return defMax_; }
      set {
        defMax_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DmgIncr {
      get { return dmgIncr_; }
      set {
        dmgIncr_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DmgDesc {
      get { return dmgDesc_; }
      set {
        dmgDesc_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Critical {
      get { return critical_; }
      set {
        critical_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CriticalDmg {
      get { return criticalDmg_; }
      set {
        criticalDmg_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Hit {
      get { return hit_; }
      set {
        hit_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Luck {
      get { return luck_; }
      set {
        luck_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AtkSpeed {
      get { return atkSpeed_; }
      set {
        atkSpeed_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ExpUp {
      get { return expUp_; }
      set {
        expUp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Attribute);
    }

    /// <summary>
    /// Compares all fourteen stats in field order, then the unknown fields. Reference equality
    /// short-cuts to true, and null gives false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Attribute other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (HpMax != other.HpMax) return false;
      if (MpMax != other.MpMax) return false;
      if (AtkMin != other.AtkMin) return false;
      if (AtkMax != other.AtkMax) return false;
      if (DefMin != other.DefMin) return false;
      if (DefMax != other.DefMax) return false;
      if (DmgIncr != other.DmgIncr) return false;
      if (DmgDesc != other.DmgDesc) return false;
      if (Critical != other.Critical) return false;
      if (CriticalDmg != other.CriticalDmg) return false;
      if (Hit != other.Hit) return false;
      if (Luck != other.Luck) return false;
      if (AtkSpeed != other.AtkSpeed) return false;
      if (ExpUp != other.ExpUp) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the non-zero stats into a seed of 1, so an all-zero Attribute with no unknown fields
      // hashes to 1.
      int hash = 1;
      if (HpMax != 0) hash ^= HpMax.GetHashCode();
      if (MpMax != 0) hash ^= MpMax.GetHashCode();
      if (AtkMin != 0) hash ^= AtkMin.GetHashCode();
      if (AtkMax != 0) hash ^= AtkMax.GetHashCode();
      if (DefMin != 0) hash ^= DefMin.GetHashCode();
      if (DefMax != 0) hash ^= DefMax.GetHashCode();
      if (DmgIncr != 0) hash ^= DmgIncr.GetHashCode();
      if (DmgDesc != 0) hash ^= DmgDesc.GetHashCode();
      if (Critical != 0) hash ^= Critical.GetHashCode();
      if (CriticalDmg != 0) hash ^= CriticalDmg.GetHashCode();
      if (Hit != 0) hash ^= Hit.GetHashCode();
      if (Luck != 0) hash ^= Luck.GetHashCode();
      if (AtkSpeed != 0) hash ^= AtkSpeed.GetHashCode();
      if (ExpUp != 0) hash ^= ExpUp.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (HpMax != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(HpMax);
      }
      if (MpMax != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MpMax);
      }
      if (AtkMin != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AtkMin);
      }
      if (AtkMax != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(AtkMax);
      }
      if (DefMin != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(DefMin);
      }
      if (DefMax != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(DefMax);
      }
      if (DmgIncr != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(DmgIncr);
      }
      if (DmgDesc != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(DmgDesc);
      }
      if (Critical != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(Critical);
      }
      if (CriticalDmg != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(CriticalDmg);
      }
      if (Hit != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(Hit);
      }
      if (Luck != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(Luck);
      }
      if (AtkSpeed != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(AtkSpeed);
      }
      if (ExpUp != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(ExpUp);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (HpMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HpMax);
      }
      if (MpMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MpMax);
      }
      if (AtkMin != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AtkMin);
      }
      if (AtkMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AtkMax);
      }
      if (DefMin != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefMin);
      }
      if (DefMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefMax);
      }
      if (DmgIncr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DmgIncr);
      }
      if (DmgDesc != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DmgDesc);
      }
      if (Critical != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Critical);
      }
      if (CriticalDmg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CriticalDmg);
      }
      if (Hit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Hit);
      }
      if (Luck != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Luck);
      }
      if (AtkSpeed != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AtkSpeed);
      }
      if (ExpUp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExpUp);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Attribute other) {
      if (other == null) {
        return;
      }
      if (other.HpMax != 0) {
        HpMax = other.HpMax;
      }
      if (other.MpMax != 0) {
        MpMax = other.MpMax;
      }
      if (other.AtkMin != 0) {
        AtkMin = other.AtkMin;
      }
      if (other.AtkMax != 0) {
        AtkMax = other.AtkMax;
      }
      if (other.DefMin != 0) {
        DefMin = other.DefMin;
      }
      if (other.DefMax != 0) {
        DefMax = other.DefMax;
      }
      if (other.DmgIncr != 0) {
        DmgIncr = other.DmgIncr;
      }
      if (other.DmgDesc != 0) {
        DmgDesc = other.DmgDesc;
      }
      if (other.Critical != 0) {
        Critical = other.Critical;
      }
      if (other.CriticalDmg != 0) {
        CriticalDmg = other.CriticalDmg;
      }
      if (other.Hit != 0) {
        Hit = other.Hit;
      }
      if (other.Luck != 0) {
        Luck = other.Luck;
      }
      if (other.AtkSpeed != 0) {
        AtkSpeed = other.AtkSpeed;
      }
      if (other.ExpUp != 0) {
        ExpUp = other.ExpUp;
      }
      // Other's unknown fields are combined into this Attribute's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag with an unknown field number or wire type is stored whole instead of being
            // dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            HpMax = input.ReadInt32();
            break;
          }
          case 16: {
            MpMax = input.ReadInt32();
            break;
          }
          case 24: {
            AtkMin = input.ReadInt32();
            break;
          }
          case 32: {
            AtkMax = input.ReadInt32();
            break;
          }
          case 40: {
            DefMin = input.ReadInt32();
            break;
          }
          case 48: {
            DefMax = input.ReadInt32();
            break;
          }
          case 56: {
            DmgIncr = input.ReadInt32();
            break;
          }
          case 64: {
            DmgDesc = input.ReadInt32();
            break;
          }
          case 72: {
            Critical = input.ReadInt32();
            break;
          }
          case 80: {
            CriticalDmg = input.ReadInt32();
            break;
          }
          case 88: {
            Hit = input.ReadInt32();
            break;
          }
          case 96: {
            Luck = input.ReadInt32();
            break;
          }
          case 104: {
            AtkSpeed = input.ReadInt32();
            break;
          }
          case 112: {
            // Tag 112 is 14 << 3 | 0, the highest field number this type reads. Any higher field
            // goes to the default branch.
            ExpUp = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
