#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LogicSer {

  /// <summary>
  /// 账户信息
  /// </summary>
  public sealed class AccountInfo : pb::IMessage<AccountInfo> {
    /// <summary>
    /// Shared, stateless parser whose factory returns a fresh empty AccountInfo, which the parse
    /// calls then fill through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<AccountInfo> _parser = new pb::MessageParser<AccountInfo>(() => new AccountInfo());
    /// <summary>
    /// Tags this class doesn't handle are stored here during parsing and written back out by
    /// WriteTo, so a round trip keeps fields this schema lacks. It stays null until the first such
    /// tag arrives, which is why WriteTo, CalculateSize and GetHashCode test it before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AccountInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's schema by its position in CommonReflection's file descriptor. The
      // index has to match where AccountInfo sits in that file, or reflection and JSON formatting
      // will describe the wrong message.
      get { return global::LogicSer.CommonReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation, so code holding only an IMessage gets the same static
      // descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Starts as an empty message: numbers are zero, flags false, strings empty, sub-messages null
    /// and collections empty. Parsing begins from this state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AccountInfo() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Scalars and strings are assigned directly, since strings are
    /// immutable. The repeated fields, the map and the two sub-messages are cloned, so the copy
    /// owns its collections and edits to either message stay separate.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AccountInfo(AccountInfo other) : this() {
      uUID_ = other.uUID_;
      level_ = other.level_;
      sdkName_ = other.sdkName_;
      unlockMap_ = other.unlockMap_;
      name_ = other.name_;
      mapId_ = other.mapId_;
      equip_ = other.equip_.Clone();
      // A null sub-message stays null in the copy rather than becoming an empty instance, so
      // WriteTo and Equals still treat it as absent.
      package_ = other.package_ != null ? other.package_.Clone() : null;
      sevenDayTaked_ = other.sevenDayTaked_.Clone();
      serverTime_ = other.serverTime_;
      slotList_ = other.slotList_.Clone();
      curExp_ = other.curExp_;
      roleAttribute_ = other.roleAttribute_ != null ? other.roleAttribute_.Clone() : null;
      leftDoubleTime_ = other.leftDoubleTime_;
      descSkill_ = other.descSkill_.Clone();
      monthCardUser_ = other.monthCardUser_;
      monthCardSecLeft_ = other.monthCardSecLeft_;
      guildName_ = other.guildName_;
      skillList_ = other.skillList_.Clone();
      onPosSkill_ = other.onPosSkill_.Clone();
      chargeAddr_ = other.chargeAddr_;
      signDay_ = other.signDay_;
      rankBtn_ = other.rankBtn_;
      offlineTimeSec_ = other.offlineTimeSec_;
      leftGoldAdTimes_ = other.leftGoldAdTimes_;
      // Unknown fields are copied too, so a cloned message re-serialises the extra tags it was
      // parsed with.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns an independent copy through the copy constructor; see there for which parts are
    /// cloned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AccountInfo Clone() {
      return new AccountInfo(this);
    }

    /// <summary>Field number for the "UUID" field.</summary>
    public const int UUIDFieldNumber = 1;
    /// <summary>
    /// Field 1, an int64 varint whose wire tag is 8, that is (1 &lt;&lt; 3) | 0. Zero is the
    /// default and is never written.
    /// </summary>
    private long uUID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long UUID {
      get { return uUID_; }
      set {
        uUID_ = value;
      }
    }

    /// <summary>Field number for the "Level" field.</summary>
    public const int LevelFieldNumber = 2;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "SdkName" field.</summary>
    public const int SdkNameFieldNumber = 3;
    private string sdkName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SdkName {
      get { return sdkName_; }
      set {
        // Throws ArgumentNullException on null, so SdkName always holds a string and the Length
        // checks in WriteTo, CalculateSize and GetHashCode never see null. Use an empty string to
        // clear it.
        sdkName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UnlockMap" field.</summary>
    public const int UnlockMapFieldNumber = 4;
    private int unlockMap_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int UnlockMap {
      get { return unlockMap_; }
      set {
        unlockMap_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 5;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // Same null rule as SdkName.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapId" field.</summary>
    public const int MapIdFieldNumber = 6;
    private int mapId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapId {
      get { return mapId_; }
      set {
        mapId_ = value;
      }
    }

    /// <summary>Field number for the "Equip" field.</summary>
    public const int EquipFieldNumber = 7;
    /// <summary>
    /// Codec for the repeated Equip messages. 58 is field 7 with wire type 2, (7 &lt;&lt; 3) | 2,
    /// and each element is written as its own length-delimited entry under that tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::LogicSer.Equip> _repeated_equip_codec
        = pb::FieldCodec.ForMessage(58, global::LogicSer.Equip.Parser);
    /// <summary>
    /// Readonly and exposed without a setter: callers edit the list in place, and it stays the
    /// instance that the codecs, Clone and Equals work on.
    /// </summary>
    private readonly pbc::RepeatedField<global::LogicSer.Equip> equip_ = new pbc::RepeatedField<global::LogicSer.Equip>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::LogicSer.Equip> Equip {
      get { return equip_; }
    }

    /// <summary>Field number for the "Package" field.</summary>
    public const int PackageFieldNumber = 8;
    /// <summary>
    /// Null means the Package field is absent, so WriteTo, CalculateSize and GetHashCode skip it.
    /// Both MergeFrom overloads create an empty Package before merging into it.
    /// </summary>
    private global::LogicSer.Package package_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::LogicSer.Package Package {
      get { return package_; }
      set {
        package_ = value;
      }
    }

    /// <summary>Field number for the "SevenDayTaked" field.</summary>
    public const int SevenDayTakedFieldNumber = 9;
    /// <summary>
    /// 74 is field 9 with wire type 2, (9 &lt;&lt; 3) | 2, so this int list is written packed: one
    /// tag, a byte length, then every value as a varint. The parser also accepts tag 72 for values
    /// sent one at a time.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_sevenDayTaked_codec
        = pb::FieldCodec.ForInt32(74);
    /// <summary>
    /// Holds ints in arrival order; both MergeFrom overloads append to it rather than replace it.
    /// </summary>
    private readonly pbc::RepeatedField<int> sevenDayTaked_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SevenDayTaked {
      get { return sevenDayTaked_; }
    }

    /// <summary>Field number for the "ServerTime" field.</summary>
    public const int ServerTimeFieldNumber = 10;
    private long serverTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ServerTime {
      get { return serverTime_; }
      set {
        serverTime_ = value;
      }
    }

    /// <summary>Field number for the "SlotList" field.</summary>
    public const int SlotListFieldNumber = 11;
    /// <summary>
    /// 90 is (11 &lt;&lt; 3) | 2, the length-delimited tag placed before each EquipSlotStrength
    /// element.
    /// </summary>
    private static readonly pb::FieldCodec<global::LogicSer.EquipSlotStrength> _repeated_slotList_codec
        = pb::FieldCodec.ForMessage(90, global::LogicSer.EquipSlotStrength.Parser);
    private readonly pbc::RepeatedField<global::LogicSer.EquipSlotStrength> slotList_ = new pbc::RepeatedField<global::LogicSer.EquipSlotStrength>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::LogicSer.EquipSlotStrength> SlotList {
      get { return slotList_; }
    }

    /// <summary>Field number for the "CurExp" field.</summary>
    public const int CurExpFieldNumber = 12;
    private long curExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CurExp {
      get { return curExp_; }
      set {
        curExp_ = value;
      }
    }

    /// <summary>Field number for the "RoleAttribute" field.</summary>
    public const int RoleAttributeFieldNumber = 13;
    /// <summary>
    /// Nested Attribute message; null means absent, handled the same way as package_.
    /// </summary>
    private global::LogicSer.Attribute roleAttribute_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::LogicSer.Attribute RoleAttribute {
      get { return roleAttribute_; }
      set {
        roleAttribute_ = value;
      }
    }

    /// <summary>Field number for the "LeftDoubleTime" field.</summary>
    public const int LeftDoubleTimeFieldNumber = 14;
    private long leftDoubleTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LeftDoubleTime {
      get { return leftDoubleTime_; }
      set {
        leftDoubleTime_ = value;
      }
    }

    /// <summary>Field number for the "DescSkill" field.</summary>
    public const int DescSkillFieldNumber = 16;
    /// <summary>
    /// 130 is (16 &lt;&lt; 3) | 2. From field 16 on the tag no longer fits in seven bits, so it
    /// takes two varint bytes on the wire, 130 then 1. The list is packed like sevenDayTaked_, and
    /// tag 128 is accepted for unpacked values.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_descSkill_codec
        = pb::FieldCodec.ForInt32(130);
    private readonly pbc::RepeatedField<int> descSkill_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> DescSkill {
      get { return descSkill_; }
    }

    /// <summary>Field number for the "MonthCardUser" field.</summary>
    public const int MonthCardUserFieldNumber = 17;
    /// <summary>
    /// Written only when true, as tag bytes 136, 1 followed by a single value byte, which is why
    /// CalculateSize counts 2 + 1.
    /// </summary>
    private bool monthCardUser_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MonthCardUser {
      get { return monthCardUser_; }
      set {
        monthCardUser_ = value;
      }
    }

    /// <summary>Field number for the "MonthCardSecLeft" field.</summary>
    public const int MonthCardSecLeftFieldNumber = 18;
    private long monthCardSecLeft_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MonthCardSecLeft {
      get { return monthCardSecLeft_; }
      set {
        monthCardSecLeft_ = value;
      }
    }

    /// <summary>Field number for the "GuildName" field.</summary>
    public const int GuildNameFieldNumber = 19;
    private string guildName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GuildName {
      get { return guildName_; }
      set {
        // Same null rule as SdkName.
        guildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SkillList" field.</summary>
    public const int SkillListFieldNumber = 21;
    /// <summary>
    /// 170 is (21 &lt;&lt; 3) | 2, the tag placed before each SkillInfo element.
    /// </summary>
    private static readonly pb::FieldCodec<global::LogicSer.SkillInfo> _repeated_skillList_codec
        = pb::FieldCodec.ForMessage(170, global::LogicSer.SkillInfo.Parser);
    private readonly pbc::RepeatedField<global::LogicSer.SkillInfo> skillList_ = new pbc::RepeatedField<global::LogicSer.SkillInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::LogicSer.SkillInfo> SkillList {
      get { return skillList_; }
    }

    /// <summary>Field number for the "OnPosSkill" field.</summary>
    public const int OnPosSkillFieldNumber = 22;
    /// <summary>
    /// Each map entry is a small nested record tagged 178, (22 &lt;&lt; 3) | 2. The key sits under
    /// tag 8 (field 1) and the value under tag 16 (field 2), both as int32 varints.
    /// </summary>
    private static readonly pbc::MapField<int, int>.Codec _map_onPosSkill_codec
        = new pbc::MapField<int, int>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForInt32(16), 178);
    /// <summary>
    /// Readonly like the repeated fields; WriteTo emits its entries one record at a time.
    /// </summary>
    private readonly pbc::MapField<int, int> onPosSkill_ = new pbc::MapField<int, int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, int> OnPosSkill {
      get { return onPosSkill_; }
    }

    /// <summary>Field number for the "ChargeAddr" field.</summary>
    public const int ChargeAddrFieldNumber = 23;
    private string chargeAddr_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ChargeAddr {
      get { return chargeAddr_; }
      set {
        // Same null rule as SdkName.
        chargeAddr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SignDay" field.</summary>
    public const int SignDayFieldNumber = 24;
    private int signDay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SignDay {
      get { return signDay_; }
      set {
        signDay_ = value;
      }
    }

    /// <summary>Field number for the "RankBtn" field.</summary>
    public const int RankBtnFieldNumber = 25;
    private bool rankBtn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool RankBtn {
      get { return rankBtn_; }
      set {
        rankBtn_ = value;
      }
    }

    /// <summary>Field number for the "OfflineTimeSec" field.</summary>
    public const int OfflineTimeSecFieldNumber = 26;
    private int offlineTimeSec_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OfflineTimeSec {
      get { return offlineTimeSec_; }
      set {
        offlineTimeSec_ = value;
      }
    }

    /// <summary>Field number for the "LeftGoldAdTimes" field.</summary>
    public const int LeftGoldAdTimesFieldNumber = 27;
    private int leftGoldAdTimes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LeftGoldAdTimes {
      get { return leftGoldAdTimes_; }
      set {
        leftGoldAdTimes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any object that isn't an AccountInfo, and null, into null, which the
      // typed overload reports as unequal.
      return Equals(other as AccountInfo);
    }

    /// <summary>
    /// Compares field by field in declaration order and returns at the first difference. Repeated
    /// fields compare element by element in order, the map compares by its entries, and
    /// sub-messages go through object.Equals so two nulls count as equal. Unknown fields must match
    /// too, so two messages parsed from data with different extra tags are not equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AccountInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (UUID != other.UUID) return false;
      if (Level != other.Level) return false;
      if (SdkName != other.SdkName) return false;
      if (UnlockMap != other.UnlockMap) return false;
      if (Name != other.Name) return false;
      if (MapId != other.MapId) return false;
      if(!equip_.Equals(other.equip_)) return false;
      if (!object.Equals(Package, other.Package)) return false;
      if(!sevenDayTaked_.Equals(other.sevenDayTaked_)) return false;
      if (ServerTime != other.ServerTime) return false;
      if(!slotList_.Equals(other.slotList_)) return false;
      if (CurExp != other.CurExp) return false;
      if (!object.Equals(RoleAttribute, other.RoleAttribute)) return false;
      if (LeftDoubleTime != other.LeftDoubleTime) return false;
      if(!descSkill_.Equals(other.descSkill_)) return false;
      if (MonthCardUser != other.MonthCardUser) return false;
      if (MonthCardSecLeft != other.MonthCardSecLeft) return false;
      if (GuildName != other.GuildName) return false;
      if(!skillList_.Equals(other.skillList_)) return false;
      if (!OnPosSkill.Equals(other.OnPosSkill)) return false;
      if (ChargeAddr != other.ChargeAddr) return false;
      if (SignDay != other.SignDay) return false;
      if (RankBtn != other.RankBtn) return false;
      if (OfflineTimeSec != other.OfflineTimeSec) return false;
      if (LeftGoldAdTimes != other.LeftGoldAdTimes) return false;
      // Static object.Equals copes with either side being null, so when neither message saw
      // unknown fields they count as a match.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each scalar that differs from its default and of each
    /// non-null sub-message. Fields at their default leave the hash untouched, matching how WriteTo
    /// omits them. Collections are mixed in unconditionally. Every input here is also checked by
    /// Equals, so equal messages give equal hashes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (UUID != 0L) hash ^= UUID.GetHashCode();
      if (Level != 0) hash ^= Level.GetHashCode();
      // Strings are tested by Length, which relies on the setters never storing null.
      if (SdkName.Length != 0) hash ^= SdkName.GetHashCode();
      if (UnlockMap != 0) hash ^= UnlockMap.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (MapId != 0) hash ^= MapId.GetHashCode();
      hash ^= equip_.GetHashCode();
      if (package_ != null) hash ^= Package.GetHashCode();
      hash ^= sevenDayTaked_.GetHashCode();
      if (ServerTime != 0L) hash ^= ServerTime.GetHashCode();
      hash ^= slotList_.GetHashCode();
      if (CurExp != 0L) hash ^= CurExp.GetHashCode();
      if (roleAttribute_ != null) hash ^= RoleAttribute.GetHashCode();
      if (LeftDoubleTime != 0L) hash ^= LeftDoubleTime.GetHashCode();
      hash ^= descSkill_.GetHashCode();
      if (MonthCardUser != false) hash ^= MonthCardUser.GetHashCode();
      if (MonthCardSecLeft != 0L) hash ^= MonthCardSecLeft.GetHashCode();
      if (GuildName.Length != 0) hash ^= GuildName.GetHashCode();
      hash ^= skillList_.GetHashCode();
      hash ^= OnPosSkill.GetHashCode();
      if (ChargeAddr.Length != 0) hash ^= ChargeAddr.GetHashCode();
      if (SignDay != 0) hash ^= SignDay.GetHashCode();
      if (RankBtn != false) hash ^= RankBtn.GetHashCode();
      if (OfflineTimeSec != 0) hash ^= OfflineTimeSec.GetHashCode();
      if (LeftGoldAdTimes != 0) hash ^= LeftGoldAdTimes.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message through the JSON formatter's diagnostic mode, for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order. Each scalar is a fixed tag followed by its
    /// value and is written only when it isn't at its default, so a message with every field at
    /// default and no unknown fields writes zero bytes. Any change here must be mirrored in
    /// CalculateSize, because the library sizes buffers and nested length prefixes from it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (UUID != 0L) {
        // Tag 8 is (1 << 3) | 0: field 1, varint.
        output.WriteRawTag(8);
        output.WriteInt64(UUID);
      }
      if (Level != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Level);
      }
      if (SdkName.Length != 0) {
        // 26 is (3 << 3) | 2: field 3, length-delimited, so WriteString emits the UTF-8 byte count
        // and then the bytes.
        output.WriteRawTag(26);
        output.WriteString(SdkName);
      }
      if (UnlockMap != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(UnlockMap);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Name);
      }
      if (MapId != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(MapId);
      }
      // Writes nothing for an empty list; otherwise it writes one tagged, length-prefixed entry
      // per Equip.
      equip_.WriteTo(output, _repeated_equip_codec);
      if (package_ != null) {
        // 66 is (8 << 3) | 2; WriteMessage puts the nested Package's size in front of its bytes.
        output.WriteRawTag(66);
        output.WriteMessage(Package);
      }
      sevenDayTaked_.WriteTo(output, _repeated_sevenDayTaked_codec);
      if (ServerTime != 0L) {
        output.WriteRawTag(80);
        output.WriteInt64(ServerTime);
      }
      slotList_.WriteTo(output, _repeated_slotList_codec);
      if (CurExp != 0L) {
        output.WriteRawTag(96);
        output.WriteInt64(CurExp);
      }
      if (roleAttribute_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(RoleAttribute);
      }
      if (LeftDoubleTime != 0L) {
        output.WriteRawTag(112);
        output.WriteInt64(LeftDoubleTime);
      }
      descSkill_.WriteTo(output, _repeated_descSkill_codec);
      if (MonthCardUser != false) {
        // Field 17 gives tag (17 << 3) | 0 = 136, which needs two varint bytes. The first byte,
        // 136, holds the low seven bits (8) with the continuation bit set, and the second byte, 1,
        // holds the rest.
        output.WriteRawTag(136, 1);
        output.WriteBool(MonthCardUser);
      }
      if (MonthCardSecLeft != 0L) {
        output.WriteRawTag(144, 1);
        output.WriteInt64(MonthCardSecLeft);
      }
      if (GuildName.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(GuildName);
      }
      skillList_.WriteTo(output, _repeated_skillList_codec);
      // Each map entry goes out as its own tag-178 record holding one key and one value.
      onPosSkill_.WriteTo(output, _map_onPosSkill_codec);
      if (ChargeAddr.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(ChargeAddr);
      }
      if (SignDay != 0) {
        output.WriteRawTag(192, 1);
        output.WriteInt32(SignDay);
      }
      if (RankBtn != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(RankBtn);
      }
      if (OfflineTimeSec != 0) {
        output.WriteRawTag(208, 1);
        // int32 values are sign-extended to 64 bits on the wire, so a negative value here costs
        // ten bytes.
        output.WriteInt32(OfflineTimeSec);
      }
      if (LeftGoldAdTimes != 0) {
        output.WriteRawTag(216, 1);
        output.WriteInt32(LeftGoldAdTimes);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known ones, whatever position they held in the
        // parsed input.
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must return exactly the number of bytes WriteTo produces. Each present scalar costs its tag
    /// length plus its value: 1 tag byte for fields 1 to 15 and 2 for fields 16 and up. For
    /// example, Level = 300 adds 1 + 2 = 3, since 300 needs two varint bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (UUID != 0L) {
        // ComputeInt64Size counts varint bytes; a negative value takes the full ten.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(UUID);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (SdkName.Length != 0) {
        // ComputeStringSize includes the length prefix as well as the UTF-8 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SdkName);
      }
      if (UnlockMap != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(UnlockMap);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (MapId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapId);
      }
      // Repeated fields size themselves including their own tags and any packed length, so no tag
      // byte is added here.
      size += equip_.CalculateSize(_repeated_equip_codec);
      if (package_ != null) {
        // ComputeMessageSize includes the nested message's length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Package);
      }
      size += sevenDayTaked_.CalculateSize(_repeated_sevenDayTaked_codec);
      if (ServerTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ServerTime);
      }
      size += slotList_.CalculateSize(_repeated_slotList_codec);
      if (CurExp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CurExp);
      }
      if (roleAttribute_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoleAttribute);
      }
      if (LeftDoubleTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LeftDoubleTime);
      }
      size += descSkill_.CalculateSize(_repeated_descSkill_codec);
      if (MonthCardUser != false) {
        // Two tag bytes for field 17 plus one byte for the bool value.
        size += 2 + 1;
      }
      if (MonthCardSecLeft != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MonthCardSecLeft);
      }
      if (GuildName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(GuildName);
      }
      size += skillList_.CalculateSize(_repeated_skillList_codec);
      // Covers the tag, length and key/value bytes of every map entry.
      size += onPosSkill_.CalculateSize(_map_onPosSkill_codec);
      if (ChargeAddr.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ChargeAddr);
      }
      if (SignDay != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SignDay);
      }
      if (RankBtn != false) {
        size += 2 + 1;
      }
      if (OfflineTimeSec != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(OfflineTimeSec);
      }
      if (LeftGoldAdTimes != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(LeftGoldAdTimes);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges another message into this one. A scalar or string is copied only when the other side
    /// holds a non-default value, so a zero or empty string there never overwrites a value here.
    /// Repeated fields and the map take the other side's elements, and sub-messages merge
    /// recursively. Passing null does nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AccountInfo other) {
      if (other == null) {
        return;
      }
      if (other.UUID != 0L) {
        UUID = other.UUID;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      if (other.SdkName.Length != 0) {
        SdkName = other.SdkName;
      }
      if (other.UnlockMap != 0) {
        UnlockMap = other.UnlockMap;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.MapId != 0) {
        MapId = other.MapId;
      }
      // Appends rather than replaces, so merging the same message twice doubles the list.
      equip_.Add(other.equip_);
      if (other.package_ != null) {
        // Creates an empty target first, because calling MergeFrom on a null field would throw.
        if (package_ == null) {
          Package = new global::LogicSer.Package();
        }
        Package.MergeFrom(other.Package);
      }
      sevenDayTaked_.Add(other.sevenDayTaked_);
      if (other.ServerTime != 0L) {
        ServerTime = other.ServerTime;
      }
      slotList_.Add(other.slotList_);
      if (other.CurExp != 0L) {
        CurExp = other.CurExp;
      }
      if (other.roleAttribute_ != null) {
        if (roleAttribute_ == null) {
          RoleAttribute = new global::LogicSer.Attribute();
        }
        RoleAttribute.MergeFrom(other.RoleAttribute);
      }
      if (other.LeftDoubleTime != 0L) {
        LeftDoubleTime = other.LeftDoubleTime;
      }
      descSkill_.Add(other.descSkill_);
      if (other.MonthCardUser != false) {
        MonthCardUser = other.MonthCardUser;
      }
      if (other.MonthCardSecLeft != 0L) {
        MonthCardSecLeft = other.MonthCardSecLeft;
      }
      if (other.GuildName.Length != 0) {
        GuildName = other.GuildName;
      }
      skillList_.Add(other.skillList_);
      onPosSkill_.Add(other.onPosSkill_);
      if (other.ChargeAddr.Length != 0) {
        ChargeAddr = other.ChargeAddr;
      }
      if (other.SignDay != 0) {
        SignDay = other.SignDay;
      }
      if (other.RankBtn != false) {
        RankBtn = other.RankBtn;
      }
      if (other.OfflineTimeSec != 0) {
        OfflineTimeSec = other.OfflineTimeSec;
      }
      if (other.LeftGoldAdTimes != 0) {
        LeftGoldAdTimes = other.LeftGoldAdTimes;
      }
      // Combines the unknown fields of both messages and stores the result back, since the set may
      // be created by this call.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    /// nested message. Scalar cases assign whatever they read, even zero, so within one stream the
    /// last occurrence of a field wins. Repeated cases append, and message cases merge into any
    /// existing instance. It merges into the current state, so call it on a fresh instance to parse
    /// rather than update.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are kept rather than dropped, so WriteTo can pass them on. This
            // includes a known field number arriving with an unexpected wire type, since the
            // switch matches the whole tag.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            UUID = input.ReadInt64();
            break;
          }
          case 16: {
            Level = input.ReadInt32();
            break;
          }
          case 26: {
            SdkName = input.ReadString();
            break;
          }
          case 32: {
            UnlockMap = input.ReadInt32();
            break;
          }
          case 42: {
            Name = input.ReadString();
            break;
          }
          case 48: {
            MapId = input.ReadInt32();
            break;
          }
          case 58: {
            equip_.AddEntriesFrom(input, _repeated_equip_codec);
            break;
          }
          case 66: {
            // Repeated occurrences of field 8 merge into the same Package instead of replacing it.
            if (package_ == null) {
              Package = new global::LogicSer.Package();
            }
            input.ReadMessage(Package);
            break;
          }
          // 72 is field 9 as an unpacked varint and 74 is the packed form. AddEntriesFrom checks
          // which one it got, so either encoding parses.
          case 74:
          case 72: {
            sevenDayTaked_.AddEntriesFrom(input, _repeated_sevenDayTaked_codec);
            break;
          }
          case 80: {
            ServerTime = input.ReadInt64();
            break;
          }
          case 90: {
            slotList_.AddEntriesFrom(input, _repeated_slotList_codec);
            break;
          }
          case 96: {
            CurExp = input.ReadInt64();
            break;
          }
          case 106: {
            if (roleAttribute_ == null) {
              RoleAttribute = new global::LogicSer.Attribute();
            }
            input.ReadMessage(RoleAttribute);
            break;
          }
          case 112: {
            LeftDoubleTime = input.ReadInt64();
            break;
          }
          // Same pairing for field 16: 128 unpacked, 130 packed.
          case 130:
          case 128: {
            descSkill_.AddEntriesFrom(input, _repeated_descSkill_codec);
            break;
          }
          // ReadTag decodes the two bytes 136, 1 back into the single number 136, so the case uses
          // the decoded tag rather than the raw bytes WriteTo emitted.
          case 136: {
            MonthCardUser = input.ReadBool();
            break;
          }
          case 144: {
            MonthCardSecLeft = input.ReadInt64();
            break;
          }
          case 154: {
            GuildName = input.ReadString();
            break;
          }
          case 170: {
            skillList_.AddEntriesFrom(input, _repeated_skillList_codec);
            break;
          }
          // Each tag-178 record holds one key/value pair, which is added to onPosSkill_.
          case 178: {
            onPosSkill_.AddEntriesFrom(input, _map_onPosSkill_codec);
            break;
          }
          case 186: {
            ChargeAddr = input.ReadString();
            break;
          }
          case 192: {
            SignDay = input.ReadInt32();
            break;
          }
          case 200: {
            RankBtn = input.ReadBool();
            break;
          }
          case 208: {
            OfflineTimeSec = input.ReadInt32();
            break;
          }
          case 216: {
            LeftGoldAdTimes = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
