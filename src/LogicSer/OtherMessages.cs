/*
 * Defines the Other request and response messages and the records they carry, each bound by
 * position to OtherReflection.Descriptor.MessageTypes, with indices 0 to 52 in declaration order.
 * ProtoMessage does all encoding: it walks the descriptor's fields and reads and writes these
 * properties through field accessors. Scalar properties are left out of the bytes when they hold
 * their default. List and map properties are get-only and created once, so decoding can add into
 * them. String properties start at "" rather than null.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LogicSer
{
    /// <summary>
    /// Tp is an enum written as its int value; when that int is 0 the field is left out, since
    /// ProtoMessage compares it with the enum's 0 member. ItemUid is likewise omitted when 0, and
    /// decoding a message without it leaves 0.
    /// </summary>
    public sealed class ReqBattleQuickDrug : ProtoMessage<ReqBattleQuickDrug>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[0];
        public BattleType Tp { get; set; }
        public long ItemUid { get; set; }
    }
    public sealed class ResBattleQuickDrug : ProtoMessage<ResBattleQuickDrug> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[1]; }
    /// <summary>
    /// The two uids are encoded independently. One that is 0 is omitted and reads back as 0, so a
    /// receiver cannot tell an omitted uid from one set to 0.
    /// </summary>
    public sealed class ReqEquipCombine : ProtoMessage<ReqEquipCombine>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[2];
        public long ItemUid1 { get; set; }
        public long ItemUid2 { get; set; }
    }
    public sealed class ResEquipCombine : ProtoMessage<ResEquipCombine> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[3]; }
    public sealed class ReqWatchAd : ProtoMessage<ReqWatchAd> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[4]; }
    public sealed class ResWatchAd : ProtoMessage<ResWatchAd> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[5]; }
    /// <summary>
    /// Day is an int encoded as a varint: 7 takes one byte after the tag, while a negative day
    /// takes ten bytes because int32 values are sign-extended to 64 bits.
    /// </summary>
    public sealed class ReqSevenDayRewardTake : ProtoMessage<ReqSevenDayRewardTake>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[6];
        public int Day { get; set; }
    }
    public sealed class ResSevenDayRewardTake : ProtoMessage<ResSevenDayRewardTake> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[7]; }
    public sealed class ReqSignDay : ProtoMessage<ReqSignDay> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[8]; }
    /// <summary>
    /// A new instance starts with an empty List. Decoding appends each received element, so merging
    /// into an already filled message adds to the old elements rather than replacing them. SignDay
    /// of 0 is not sent.
    /// </summary>
    public sealed class ResSignDay : ProtoMessage<ResSignDay>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[9];
        public int SignDay { get; set; }
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
    }
    /// <summary>
    /// ItemUid is a repeated varint field, so it is packed: one tag, one length, then the values
    /// back to back. For { 1, 300 } the values take 1 + 2 = 3 bytes, so the field is tag + one
    /// length byte + 3. An empty list writes nothing at all. Decoding also accepts the unpacked
    /// form with one tag per value.
    /// </summary>
    public sealed class ReqTakePartEquipRefine : ProtoMessage<ReqTakePartEquipRefine>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[10];
        public RepeatedField<long> ItemUid { get; } = new RepeatedField<long>();
    }
    /// <summary>
    /// Succeed is written only when true, and a decoder that receives no Succeed field leaves it
    /// false.
    /// </summary>
    public sealed class ResTakePartEquipRefine : ProtoMessage<ResTakePartEquipRefine>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[11];
        public bool Succeed { get; set; }
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
    }
    public sealed class ReqEquipRefine : ProtoMessage<ReqEquipRefine>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[12];
        public long ItemUid { get; set; }
    }
    /// <summary>
    /// StarAttribute starts as null and is skipped on encoding while null; CurLv is skipped when 0.
    /// </summary>
    public sealed class ResEquipRefine : ProtoMessage<ResEquipRefine>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[13];
        public int CurLv { get; set; }
        public Attribute StarAttribute { get; set; }
    }
    public sealed class ReqStrengthEquipSlot : ProtoMessage<ReqStrengthEquipSlot>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[14];
        public EquipIndex Index { get; set; }
    }
    public sealed class ResStrengthEquipSlot : ProtoMessage<ResStrengthEquipSlot>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[15];
        public int CurLevel { get; set; }
        public EquipIndex Index { get; set; }
    }
    public sealed class ReqEquipCollectionInfo : ProtoMessage<ReqEquipCollectionInfo> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[16]; }
    /// <summary>
    /// CollectionInfo is written as one length-delimited entry per key, each holding the int key as
    /// field 1 and the EquipCollection as field 2. When two entries arrive with the same key, the
    /// later one replaces the earlier through the map indexer.
    /// </summary>
    public sealed class ResEquipCollectionInfo : ProtoMessage<ResEquipCollectionInfo>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[17];
        public MapField<int, EquipCollection> CollectionInfo { get; } = new MapField<int, EquipCollection>();
    }
    public sealed class ReqPutEquipOn : ProtoMessage<ReqPutEquipOn>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[18];
        public long ItemUid { get; set; }
        public int CnfId { get; set; }
    }
    public sealed class ResPutEquipOn : ProtoMessage<ResPutEquipOn>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[19];
        /// <summary>
        /// NewCnf is null until set and is then sent whole. A non-null but empty EquipCollection
        /// still costs a tag and a zero length byte, because message fields are not compared with a
        /// default.
        /// </summary>
        public EquipCollection NewCnf { get; set; }
    }
    /// <summary>
    /// Inside each ItemNameList entry, a false value or an empty key is left out. Decoding fills a
    /// missing key with "" and a missing value with false, so { "a": false } is sent as a key-only
    /// entry and still reads back as { "a": false }.
    /// </summary>
    public sealed class EquipCollection : ProtoMessage<EquipCollection>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[20];
        public int CnfId { get; set; }
        public MapField<string, bool> ItemNameList { get; } = new MapField<string, bool>();
    }
    public sealed class ReqOfflineReward : ProtoMessage<ReqOfflineReward> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[21]; }
    /// <summary>
    /// Long is an int sent next to the reward List; like the other ints it is omitted at 0.
    /// </summary>
    public sealed class ResOfflineReward : ProtoMessage<ResOfflineReward>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[22];
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
        public int Long { get; set; }
    }
    public sealed class ReqDailyTaskList : ProtoMessage<ReqDailyTaskList> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[23]; }
    /// <summary>
    /// DailyTasks and WeeklyTasks are separate fields of the same element type, so the list a task
    /// arrives in is what separates the two groups. WeekLeft is omitted when 0.
    /// </summary>
    public sealed class ResDailyTaskList : ProtoMessage<ResDailyTaskList>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[24];
        public RepeatedField<DailyTaskData> DailyTasks { get; } = new RepeatedField<DailyTaskData>();
        public RepeatedField<DailyTaskData> WeeklyTasks { get; } = new RepeatedField<DailyTaskData>();
        public int WeekLeft { get; set; }
    }
    /// <summary>
    /// A task with Cnt 0 and Take false encodes as CnfId alone, or as nothing when CnfId is also 0.
    /// Each element of a task list still gets its own tag, so such a task keeps its place in the
    /// list.
    /// </summary>
    public sealed class DailyTaskData : ProtoMessage<DailyTaskData>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[25];
        public int CnfId { get; set; }
        public long Cnt { get; set; }
        public bool Take { get; set; }
    }
    /// <summary>
    /// TypeOfTask is a plain int, not an enum, so any number is carried as sent.
    /// </summary>
    public sealed class ReqTakeDailyTaskReward : ProtoMessage<ReqTakeDailyTaskReward>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[26];
        public int CnfId { get; set; }
        public int TypeOfTask { get; set; }
    }
    public sealed class ResTakeDailyTaskReward : ProtoMessage<ResTakeDailyTaskReward> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[27]; }
    /// <summary>
    /// ContainMedal is written only when true, and Lv and Star only when non-zero.
    /// </summary>
    public sealed class ReqAutoGameOption : ProtoMessage<ReqAutoGameOption>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[28];
        public int Lv { get; set; }
        public int Star { get; set; }
        public bool ContainMedal { get; set; }
    }
    public sealed class ResAutoGameOption : ProtoMessage<ResAutoGameOption> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[29]; }
    public sealed class ReqShopData : ProtoMessage<ReqShopData>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[30];
        public int TownId { get; set; }
    }
    /// <summary>
    /// ShopInfo is a single string; an empty string is not sent and decodes back to "".
    /// </summary>
    public sealed class ShopData : ProtoMessage<ShopData>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[31];
        public int Id { get; set; }
        public string ShopInfo { get; set; } = "";
    }
    public sealed class ResShopData : ProtoMessage<ResShopData>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[32];
        public RepeatedField<ShopData> List { get; } = new RepeatedField<ShopData>();
    }
    public sealed class ReqTakeAchievementReward : ProtoMessage<ReqTakeAchievementReward>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[33];
        public int GId { get; set; }
    }
    public sealed class ResTakeAchievementReward : ProtoMessage<ResTakeAchievementReward>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[34];
        public bool Succeed { get; set; }
    }
    public sealed class ReqAchievementData : ProtoMessage<ReqAchievementData> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[35]; }
    public sealed class ResAchievementData : ProtoMessage<ResAchievementData>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[36];
        public Achievement Data { get; set; }
    }
    /// <summary>
    /// TakedList is a packed repeated int field. Each value costs 1 byte for 0 to 127, 2 bytes for
    /// 128 to 16383, and 10 bytes for any negative number.
    /// </summary>
    public sealed class Achievement : ProtoMessage<Achievement>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[37];
        public RepeatedField<AchievementVal> List { get; } = new RepeatedField<AchievementVal>();
        public RepeatedField<int> TakedList { get; } = new RepeatedField<int>();
    }
    /// <summary>
    /// An AchievementVal inside Achievement.List is always written with its own tag, even when
    /// Type, Val and Count are all default, because repeated message elements skip the default
    /// check.
    /// </summary>
    public sealed class AchievementVal : ProtoMessage<AchievementVal>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[38];
        public int Type { get; set; }
        public string Val { get; set; } = "";
        public long Count { get; set; }
    }
    public sealed class ReqTujianData : ProtoMessage<ReqTujianData> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[39]; }
    /// <summary>
    /// KillMap and TakeList both map strings to ints. An entry whose int is 0 keeps only its key on
    /// the wire and is restored to 0 on reading.
    /// </summary>
    public sealed class ResTujianData : ProtoMessage<ResTujianData>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[40];
        public MapField<string, int> KillMap { get; } = new MapField<string, int>();
        public MapField<string, int> TakeList { get; } = new MapField<string, int>();
    }
    public sealed class ReqTujianRewardTake : ProtoMessage<ReqTujianRewardTake>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[41];
        public string MonName { get; set; } = "";
    }
    public sealed class ResTujianRewardTake : ProtoMessage<ResTujianRewardTake>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[42];
        public bool Succeed { get; set; }
    }
    public sealed class ReqShowSellItem : ProtoMessage<ReqShowSellItem>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[43];
        public EquipType Tp { get; set; }
    }
    public sealed class ResShowSellItem : ProtoMessage<ResShowSellItem>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[44];
        public RepeatedField<SellBean> List { get; } = new RepeatedField<SellBean>();
    }
    public sealed class ReqBuyItemFromSell : ProtoMessage<ReqBuyItemFromSell>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[45];
        public string SellUid { get; set; } = "";
    }
    public sealed class ResBuyItemFromSell : ProtoMessage<ResBuyItemFromSell>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[46];
        public bool Succeed { get; set; }
    }
    /// <summary>
    /// Count, NeedItemId and NeedCnt are varints omitted at 0, so a listing with NeedCnt 0 carries
    /// no NeedCnt field at all and reads back as 0.
    /// </summary>
    public sealed class ReqPutOnItemForSell : ProtoMessage<ReqPutOnItemForSell>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[47];
        public long ItemUid { get; set; }
        public int Count { get; set; }
        public int NeedItemId { get; set; }
        public int NeedCnt { get; set; }
    }
    public sealed class ResPutOnItemForSell : ProtoMessage<ResPutOnItemForSell>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[48];
        public string Uid { get; set; } = "";
    }
    public sealed class ReqShowSelfSelling : ProtoMessage<ReqShowSelfSelling> { public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[49]; }
    public sealed class ResShowSelfSelling : ProtoMessage<ResShowSelfSelling>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[50];
        public RepeatedField<SellBean> List { get; } = new RepeatedField<SellBean>();
    }
    public sealed class ReqTakeBackSellItem : ProtoMessage<ReqTakeBackSellItem>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[51];
        public string Uid { get; set; } = "";
    }
    public sealed class ResTakeBackSellItem : ProtoMessage<ResTakeBackSellItem>
    {
        public override MessageDescriptor Descriptor => OtherReflection.Descriptor.MessageTypes[52];
        public bool Succeed { get; set; }
    }
}
