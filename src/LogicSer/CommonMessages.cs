/*
 * Defines the shared game protobuf messages, each bound by position to CommonReflection's
 * descriptor: items and equipment, skills, shop, storage, lottery, RedProfit and HongBao, guilds,
 * instances, mail and several Notify messages. Most operations are a Req type paired with a Res
 * type. Many Res types declare no fields, so only their type tells them apart. String fields start
 * empty and message fields start null. List and map fields are read-only properties created with
 * each instance, so callers fill them in place. Several ids share one type across request, reply
 * and notify, so values pass between them unchanged.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace LogicSer
{
    public sealed class Equip : ProtoMessage<Equip>
    {
        /// <summary>
        /// Index 0 of CommonReflection's MessageTypes; each index here follows the descriptor's
        /// order rather than the order classes appear, so a new class needs the index of its own
        /// entry.
        /// </summary>
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[0];
        public EquipIndex Index { get; set; }
        /// <summary>
        /// Null until assigned; the property shares its name with its type, which C# allows.
        /// </summary>
        public Item Item { get; set; }
    }
    public sealed class Package : ProtoMessage<Package>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[1];
        /// <summary>
        /// Created with the instance and cannot be replaced, so items are added or cleared in
        /// place.
        /// </summary>
        public RepeatedField<Item> Items { get; } = new RepeatedField<Item>();
    }
    public sealed class SkillInfo : ProtoMessage<SkillInfo>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[2];
        public int SkillId { get; set; }
        public int Level { get; set; }
        public long CurExp { get; set; }
    }
    public sealed class EquipSlotStrength : ProtoMessage<EquipSlotStrength>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[5];
        /// <summary>
        /// Same EquipIndex type as Equip.Index, so a strength entry and an equipped item can be
        /// matched by slot.
        /// </summary>
        public EquipIndex Index { get; set; }
        public int StrengthLevel { get; set; }
    }
    public sealed class SellBean : ProtoMessage<SellBean>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[7];
        /// <summary>
        /// Good and Price are both Item messages, so a price has the same shape as the goods; each
        /// is null until set.
        /// </summary>
        public Item Good { get; set; }
        public Item Price { get; set; }
    }
    public sealed class Mail : ProtoMessage<Mail>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[8];
        public string MailId { get; set; } = "";
        public string Title { get; set; } = "";
        public string Msg { get; set; } = "";
        /// <summary>
        /// Read and TakeReward both start false on a new Mail.
        /// </summary>
        public bool Read { get; set; }
        public bool TakeReward { get; set; }
        public long EndTime { get; set; }
        /// <summary>
        /// Attachments use MailAttachment, only an item id and a count, rather than full Item
        /// messages.
        /// </summary>
        public RepeatedField<MailAttachment> ItemList { get; } = new RepeatedField<MailAttachment>();
    }
    public sealed class MailAttachment : ProtoMessage<MailAttachment>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[9];
        public int ItemId { get; set; }
        public int Count { get; set; }
    }
    public sealed class GuildPerson : ProtoMessage<GuildPerson>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[10];
        /// <summary>
        /// Same long type as ReqGuildDelPerson.PersonUid and ReqGuildSetOfficer.PersonUid, so a
        /// member's RoleId can be sent in either request.
        /// </summary>
        public long RoleId { get; set; }
        public string Name { get; set; } = "";
        public GuildPersonType TypeOfPerson { get; set; }
        public bool Online { get; set; }
        public long LastOnlineTime { get; set; }
    }
    public sealed class GuildBaseInfo : ProtoMessage<GuildBaseInfo>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[11];
        public string GuildName { get; set; } = "";
        public string Owner { get; set; } = "";
        /// <summary>
        /// A count carried as given, separate from any member list.
        /// </summary>
        public int NumOfPerson { get; set; }
    }
    public sealed class RankBean : ProtoMessage<RankBean>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[12];
        public string Name { get; set; } = "";
        /// <summary>
        /// Val is a long, so values beyond int range fit; each entry holds only a name and this
        /// value.
        /// </summary>
        public long Val { get; set; }
    }
    public sealed class GameInstanceBigWorld : ProtoMessage<GameInstanceBigWorld>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[13];
        /// <summary>
        /// Keys are unique. The indexer overwrites an existing key and Add throws on one. Reading a
        /// missing key through the indexer throws, so use TryGetValue when a key may be absent.
        /// </summary>
        public MapField<int, int> InstanceList { get; } = new MapField<int, int>();
    }
    public sealed class ReqLogin : ProtoMessage<ReqLogin>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[14];
        public string Token { get; set; } = "";
    }
    public sealed class ResLogin : ProtoMessage<ResLogin>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[15];
        public bool IsNewHuman { get; set; }
        /// <summary>
        /// Info is null until set, and IsNewHuman defaults to false.
        /// </summary>
        public AccountInfo Info { get; set; }
    }
    public sealed class ReqCreateNewRole : ProtoMessage<ReqCreateNewRole>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[16];
        /// <summary>
        /// Defaults to an empty string, so an unset name reads as empty rather than null.
        /// </summary>
        public string Name { get; set; } = "";
    }
    public sealed class ResCreateNewRole : ProtoMessage<ResCreateNewRole> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[17]; }
    public sealed class ReqEnterGame : ProtoMessage<ReqEnterGame> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[18]; }
    public sealed class ResEnterGame : ProtoMessage<ResEnterGame> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[19]; }
    public sealed class ReqUsedItem : ProtoMessage<ReqUsedItem>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[20];
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
        /// <summary>
        /// One UseType covers every item in List; items that need different use types need separate
        /// requests.
        /// </summary>
        public int UseType { get; set; }
    }
    public sealed class ResUsedItem : ProtoMessage<ResUsedItem> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[21]; }
    public sealed class ReqEquipItem : ProtoMessage<ReqEquipItem>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[22];
        /// <summary>
        /// Names one item instance by long uid, while Type is a plain int.
        /// </summary>
        public long ItemUid { get; set; }
        public int Type { get; set; }
    }
    public sealed class ResEquipItem : ProtoMessage<ResEquipItem>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[23];
        /// <summary>
        /// Returns a single Equip, slot index plus item, rather than the whole equipment list.
        /// </summary>
        public Equip CurWearing { get; set; }
    }
    public sealed class ReqBuyShopItem : ProtoMessage<ReqBuyShopItem>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[24];
        public int CnfId { get; set; }
        /// <summary>
        /// Both are plain ints; an unset Count reads as zero, and the message itself checks neither
        /// value.
        /// </summary>
        public int Count { get; set; }
    }
    public sealed class ResBuyShopItem : ProtoMessage<ResBuyShopItem> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[25]; }
    public sealed class ReqChangeMap : ProtoMessage<ReqChangeMap>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[26];
        public int MapId { get; set; }
    }
    public sealed class ResChangeMap : ProtoMessage<ResChangeMap> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[27]; }
    public sealed class ReqOpenSkillPanel : ProtoMessage<ReqOpenSkillPanel> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[28]; }
    public sealed class ResOpenSkillPanel : ProtoMessage<ResOpenSkillPanel>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[29];
        /// <summary>
        /// Same SkillInfo shape as AttributeNotify.RoleSkills, so both lists can be read by the
        /// same code.
        /// </summary>
        public RepeatedField<SkillInfo> Info { get; } = new RepeatedField<SkillInfo>();
    }
    public sealed class ReqSetSkillOnPos : ProtoMessage<ReqSetSkillOnPos>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[30];
        public int Index { get; set; }
        public int SkillId { get; set; }
    }
    public sealed class ResSetSkillOnPos : ProtoMessage<ResSetSkillOnPos> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[31]; }
    public sealed class ReqLevelUpSkill : ProtoMessage<ReqLevelUpSkill>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[32];
        public int SkillId { get; set; }
    }
    public sealed class ResLevelUpSkill : ProtoMessage<ResLevelUpSkill> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[33]; }
    public sealed class ReqRanKList : ProtoMessage<ReqRanKList>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[34];
        /// <summary>
        /// RankType is a plain int, not an enum, so any int value can be set.
        /// </summary>
        public int RankType { get; set; }
    }
    public sealed class ResRanKList : ProtoMessage<ResRanKList>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[35];
        /// <summary>
        /// Entries keep the order in which they were added or parsed; nothing here sorts them by
        /// Val.
        /// </summary>
        public RepeatedField<RankBean> RankList { get; } = new RepeatedField<RankBean>();
    }
    public sealed class ReqCdKeyReward : ProtoMessage<ReqCdKeyReward>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[36];
        public string Key { get; set; } = "";
    }
    public sealed class ResCdKeyReward : ProtoMessage<ResCdKeyReward>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[37];
        /// <summary>
        /// Rewards come back as full Item messages, unlike mail attachments.
        /// </summary>
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
    }
    public sealed class ReqTakeItemFormStorage : ProtoMessage<ReqTakeItemFormStorage>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[38];
        /// <summary>
        /// Both storage requests name an item by a long uid, the same type as ReqEquipItem.ItemUid.
        /// </summary>
        public long ItemUid { get; set; }
    }
    public sealed class ResTakeItemFormStorage : ProtoMessage<ResTakeItemFormStorage> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[39]; }
    public sealed class ReqInsertItemToStorage : ProtoMessage<ReqInsertItemToStorage>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[40];
        public long ItemUid { get; set; }
    }
    public sealed class ResInsertItemToStorage : ProtoMessage<ResInsertItemToStorage> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[41]; }
    public sealed class ReqGetStorageData : ProtoMessage<ReqGetStorageData> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[42]; }
    public sealed class ResGetStorageData : ProtoMessage<ResGetStorageData>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[43];
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
    }
    public sealed class ReqLotteryPick : ProtoMessage<ReqLotteryPick>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[44];
        public PickType PickType { get; set; }
        /// <summary>
        /// PickType reads as its zero value and UseItem as false when not set.
        /// </summary>
        public bool UseItem { get; set; }
    }
    public sealed class ResLotteryPick : ProtoMessage<ResLotteryPick> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[45]; }
    public sealed class ReqSendRedProfit : ProtoMessage<ReqSendRedProfit>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[46];
        public string Msg { get; set; } = "";
        public int Cnt { get; set; }
    }
    public sealed class ResSendRedProfit : ProtoMessage<ResSendRedProfit> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[47]; }
    public sealed class ReqTakeRedProfit : ProtoMessage<ReqTakeRedProfit>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[48];
        /// <summary>
        /// A string uid, the same type as HongBaoNotify.Uid, so the id from a HongBaoNotify can be
        /// copied here directly.
        /// </summary>
        public string Uid { get; set; } = "";
    }
    public sealed class ResTakeRedProfit : ProtoMessage<ResTakeRedProfit> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[49]; }
    public sealed class ReqGuildPage : ProtoMessage<ReqGuildPage> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[50]; }
    public sealed class ResGuildPage : ProtoMessage<ResGuildPage>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[51];
        public string GuildName { get; set; } = "";
        public string Owner { get; set; } = "";
        public RepeatedField<GuildPerson> PersonList { get; } = new RepeatedField<GuildPerson>();
        /// <summary>
        /// Members and pending requests are two lists of the same GuildPerson type; only the list
        /// an entry sits in separates them.
        /// </summary>
        public RepeatedField<GuildPerson> RequestList { get; } = new RepeatedField<GuildPerson>();
    }
    public sealed class ReqGuildReward : ProtoMessage<ReqGuildReward> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[52]; }
    public sealed class ResGuildReward : ProtoMessage<ResGuildReward> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[53]; }
    public sealed class ReqGuildRequest : ProtoMessage<ReqGuildRequest>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[54];
        /// <summary>
        /// Guilds are named by string here and in ReqGuildCreateGuild, the same type as
        /// GuildBaseInfo.GuildName.
        /// </summary>
        public string GuildName { get; set; } = "";
    }
    public sealed class ResGuildRequest : ProtoMessage<ResGuildRequest> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[55]; }
    public sealed class ReqGuildRequestOption : ProtoMessage<ReqGuildRequestOption>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[56];
        public RepeatedField<long> UserId { get; } = new RepeatedField<long>();
        /// <summary>
        /// One Reject flag applies to every id in UserId, so accepting some and rejecting others
        /// takes two requests; an empty list carries no ids.
        /// </summary>
        public bool Reject { get; set; }
    }
    public sealed class ResGuildRequestOption : ProtoMessage<ResGuildRequestOption> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[57]; }
    public sealed class ReqGuildDelPerson : ProtoMessage<ReqGuildDelPerson>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[58];
        public long PersonUid { get; set; }
    }
    public sealed class ResGuildDelPerson : ProtoMessage<ResGuildDelPerson> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[59]; }
    public sealed class ReqGuildCreateGuild : ProtoMessage<ReqGuildCreateGuild>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[60];
        public string GuildName { get; set; } = "";
    }
    public sealed class ResGuildCreateGuild : ProtoMessage<ResGuildCreateGuild> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[61]; }
    public sealed class ReqGuildSetOfficer : ProtoMessage<ReqGuildSetOfficer>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[62];
        public long PersonUid { get; set; }
        /// <summary>
        /// Uses the same GuildPersonType as GuildPerson.TypeOfPerson.
        /// </summary>
        public GuildPersonType Tp { get; set; }
    }
    public sealed class ResGuildSetOfficer : ProtoMessage<ResGuildSetOfficer> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[63]; }
    public sealed class ReqGuildList : ProtoMessage<ReqGuildList> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[64]; }
    public sealed class ResGuildList : ProtoMessage<ResGuildList>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[65];
        /// <summary>
        /// Each entry is a GuildBaseInfo summary with name, owner and member count, not the full
        /// member list that ResGuildPage returns.
        /// </summary>
        public RepeatedField<GuildBaseInfo> List { get; } = new RepeatedField<GuildBaseInfo>();
    }
    public sealed class ReqGuildLeaveGuild : ProtoMessage<ReqGuildLeaveGuild> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[66]; }
    public sealed class ResGuildLeaveGuild : ProtoMessage<ResGuildLeaveGuild> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[67]; }
    public sealed class ReqGameInstanceLeave : ProtoMessage<ReqGameInstanceLeave> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[68]; }
    public sealed class ResGameInstanceLeave : ProtoMessage<ResGameInstanceLeave> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[69]; }
    public sealed class ReqGameInstanceData : ProtoMessage<ReqGameInstanceData> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[70]; }
    public sealed class ResGameInstanceData : ProtoMessage<ResGameInstanceData>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[71];
        /// <summary>
        /// A two-level map: the outer int key selects a GameInstanceBigWorld, whose own int-to-int
        /// map holds the entries. For example, InstanceList[k].InstanceList[j] needs both keys
        /// present, or the indexer throws KeyNotFoundException. Map values cannot be set to null.
        /// </summary>
        public MapField<int, GameInstanceBigWorld> InstanceList { get; } = new MapField<int, GameInstanceBigWorld>();
    }
    public sealed class ReqGameInstanceEnterMap : ProtoMessage<ReqGameInstanceEnterMap>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[72];
        public int CnfMapId { get; set; }
        /// <summary>
        /// CnfMapId and MId are both plain ints with no range check in this message.
        /// </summary>
        public int MId { get; set; }
    }
    public sealed class ResGameInstanceEnterMap : ProtoMessage<ResGameInstanceEnterMap> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[73]; }
    public sealed class ReqMailList : ProtoMessage<ReqMailList> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[74]; }
    public sealed class ResMailList : ProtoMessage<ResMailList>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[75];
        public RepeatedField<Mail> MailList { get; } = new RepeatedField<Mail>();
    }
    public sealed class ReqReadMail : ProtoMessage<ReqReadMail>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[76];
        /// <summary>
        /// Mail ids are map keys, so each id appears once. Setting an id again through the indexer
        /// replaces its bool, while Add throws on a repeat. The delete and take-reward requests use
        /// the same shape.
        /// </summary>
        public MapField<string, bool> MailUidList { get; } = new MapField<string, bool>();
    }
    public sealed class ResReadMail : ProtoMessage<ResReadMail> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[77]; }
    public sealed class ReqDeleteMail : ProtoMessage<ReqDeleteMail>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[78];
        public MapField<string, bool> MailUidList { get; } = new MapField<string, bool>();
    }
    public sealed class ResDeleteMail : ProtoMessage<ResDeleteMail> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[79]; }
    public sealed class ReqTakeRewardMail : ProtoMessage<ReqTakeRewardMail>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[80];
        public MapField<string, bool> MailUidList { get; } = new MapField<string, bool>();
    }
    public sealed class ResTakeRewardMail : ProtoMessage<ResTakeRewardMail>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[81];
        /// <summary>
        /// A list rather than a map, so order is kept and repeated ids are not merged as they would
        /// be in the request's map.
        /// </summary>
        public RepeatedField<string> MailUidList { get; } = new RepeatedField<string>();
    }
    public sealed class NewMailNotify : ProtoMessage<NewMailNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[82];
        /// <summary>
        /// Same Mail shape as ResMailList.MailList, so new mails can be appended to a list built
        /// from that reply.
        /// </summary>
        public RepeatedField<Mail> MailList { get; } = new RepeatedField<Mail>();
    }
    public sealed class EquipListFlashNotify : ProtoMessage<EquipListFlashNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[83];
        /// <summary>
        /// A list of Equip entries, each pairing a slot index with an item that may be null.
        /// </summary>
        public RepeatedField<Equip> List { get; } = new RepeatedField<Equip>();
    }
    public sealed class ItemChangeNotify : ProtoMessage<ItemChangeNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[84];
        public RepeatedField<Item> List { get; } = new RepeatedField<Item>();
        /// <summary>
        /// A single Show flag covers every item in List.
        /// </summary>
        public bool Show { get; set; }
    }
    public sealed class HongBaoNotify : ProtoMessage<HongBaoNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[85];
        public string Uid { get; set; } = "";
        public string SendRoleName { get; set; } = "";
        public int Count { get; set; }
        public string Msg { get; set; } = "";
    }
    public sealed class AttributeNotify : ProtoMessage<AttributeNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[86];
        /// <summary>
        /// Sum is null until set, unlike the list and scalar fields, which have non-null defaults.
        /// </summary>
        public Attribute Sum { get; set; }
        public RepeatedField<SkillInfo> RoleSkills { get; } = new RepeatedField<SkillInfo>();
        /// <summary>
        /// ExpTimeLong is an int, not a long, despite its name.
        /// </summary>
        public int ExpTimeLong { get; set; }
        public bool MonthCard { get; set; }
        /// <summary>
        /// MonthCard and MonthCardSecLeft are separate fields, and nothing in the message ties one
        /// to the other, so each is read as sent.
        /// </summary>
        public long MonthCardSecLeft { get; set; }
    }
    public sealed class GuildEnterNotify : ProtoMessage<GuildEnterNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[87];
        public string GuildName { get; set; } = "";
    }
    public sealed class GuildRequestNotify : ProtoMessage<GuildRequestNotify> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[88]; }
    public sealed class ChargeNotify : ProtoMessage<ChargeNotify>
    {
        public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[89];
        /// <summary>
        /// The property is named Item and holds a list of Item messages; the name is singular
        /// although it can hold several entries.
        /// </summary>
        public RepeatedField<Item> Item { get; } = new RepeatedField<Item>();
    }
    /// <summary>
    /// Declares no fields, so one of these carries no data beyond its type.
    /// </summary>
    public sealed class ZeroTimeInvokeNotify : ProtoMessage<ZeroTimeInvokeNotify> { public override MessageDescriptor Descriptor => CommonReflection.Descriptor.MessageTypes[90]; }
}
