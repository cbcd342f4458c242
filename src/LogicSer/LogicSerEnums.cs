/*
 * Protobuf enums for the logic server's messages: battle and camp kinds, change operations,
 * equipment slots and item types, guild ranks, message ids, pick modes, role kinds and world
 * bosses. OriginalName keeps each member's .proto name, while the C# name drops the prefix. As in
 * any proto3 enum, a field that was never set reads back as the member with value 0, so each zero
 * member doubles as the default. The numbers, not the declaration order, are what goes on the
 * wire.
 */
using Google.Protobuf.Reflection;

namespace LogicSer
{
    public enum BattleType
    {
        /// <summary>
        /// Zero, so a message that omits the battle type is treated as the main battle.
        /// </summary>
        [OriginalName("BattleType_MainBattle")] MainBattle = 0,
        [OriginalName("BattleType_InstanceBattle")] InstanceBattle = 1,
    }

    public enum CampType
    {
        [OriginalName("Friend")] Friend = 0,
        /// <summary>
        /// This is the only negative value here. Protobuf encodes negative enum values as ten-byte
        /// varints, and an unset field reads as Friend.
        /// </summary>
        [OriginalName("Enemy")] Enemy = -1,
    }

    public enum ChangeType
    {
        /// <summary>
        /// Add is 0, so an unset change type reads as Add rather than as no change.
        /// </summary>
        [OriginalName("Add")] Add = 0,
        [OriginalName("Del")] Del = 1,
        [OriginalName("Cover")] Cover = 2,
    }

    /// <summary>
    /// Slot numbers differ from EquipType numbers. Shield is 3 here, but ItemTypeShield is 11, so
    /// casting an EquipType value straight to EquipIndex turns 11 into Medal.
    /// </summary>
    public enum EquipIndex
    {
        /// <summary>
        /// An unset slot field also reads as NoneEquip. The real slots run from 1 to 15.
        /// </summary>
        [OriginalName("NoneEquip")] NoneEquip = 0,
        [OriginalName("Cloth")] Cloth = 1,
        [OriginalName("Weapon")] Weapon = 2,
        [OriginalName("Shield")] Shield = 3,
        [OriginalName("Het")] Het = 4,
        [OriginalName("Mask")] Mask = 5,
        /// <summary>
        /// Hands and rings each have two slots here (6 and 7, 8 and 9), while EquipType has one
        /// hand value (4) and one ring value (5), so the two enums do not pair up one to one.
        /// </summary>
        [OriginalName("HandOne")] HandOne = 6,
        [OriginalName("HandTwo")] HandTwo = 7,
        [OriginalName("RingOne")] RingOne = 8,
        [OriginalName("RingTwo")] RingTwo = 9,
        [OriginalName("NeckLace")] NeckLace = 10,
        [OriginalName("Medal")] Medal = 11,
        [OriginalName("Belt")] Belt = 12,
        [OriginalName("Shoes")] Shoes = 13,
        [OriginalName("Jewel")] Jewel = 14,
        [OriginalName("Drum")] Drum = 15,
    }

    public enum EquipType
    {
        /// <summary>
        /// The zero member is a real item type, so an unset item type field cannot be told apart
        /// from ItemTypeClothWoman.
        /// </summary>
        [OriginalName("ItemType_CLOTH_WOMAN")] ItemTypeClothWoman = 0,
        [OriginalName("ItemType_CLOTH_MAN")] ItemTypeClothMan = 1,
        [OriginalName("ItemType_WEAPON")] ItemTypeWeapon = 2,
        [OriginalName("ItemType_HET")] ItemTypeHet = 3,
        [OriginalName("ItemType_HAND")] ItemTypeHand = 4,
        [OriginalName("ItemType_RING")] ItemTypeRing = 5,
        [OriginalName("ItemType_NECKLACE")] ItemTypeNecklace = 6,
        [OriginalName("ItemType_MEDAL")] ItemTypeMedal = 7,
        [OriginalName("ItemType_BELT")] ItemTypeBelt = 8,
        [OriginalName("ItemType_SHOES")] ItemTypeShoes = 9,
        [OriginalName("ItemType_JEWEL")] ItemTypeJewel = 10,
        [OriginalName("ItemType_SHIELD")] ItemTypeShield = 11,
        [OriginalName("ItemType_MASK")] ItemTypeMask = 12,
        /// <summary>
        /// EquipIndex has no member named for HorseMedal, RecoverRock, Drug, Book, Scroll or
        /// ExpBall.
        /// </summary>
        [OriginalName("ItemType_HorseMedal")] ItemTypeHorseMedal = 13,
        [OriginalName("ItemType_Drum")] ItemTypeDrum = 14,
        [OriginalName("ItemType_RecoverRock")] ItemTypeRecoverRock = 15,
        [OriginalName("ItemType_DRUG")] ItemTypeDrug = 16,
        [OriginalName("ItemType_BOOK")] ItemTypeBook = 17,
        [OriginalName("ItemType_SCROLL")] ItemTypeScroll = 18,
        [OriginalName("ItemType_ExpBall")] ItemTypeExpBall = 19,
        /// <summary>
        /// This breaks the run that ends at 19, and 20 to 998 are unassigned, so a range check such
        /// as value &lt;= 19 leaves this member out.
        /// </summary>
        [OriginalName("ItemType_RUBBISH")] ItemTypeRubbish = 999,
    }

    public enum GuildPersonType
    {
        /// <summary>
        /// Member is 0, so an unset rank reads as an ordinary member.
        /// </summary>
        [OriginalName("Member")] Member = 0,
        [OriginalName("Officer")] Officer = 1,
        [OriginalName("Guilder_Fu")] GuilderFu = 2,
        [OriginalName("Guilder_Plus")] GuilderPlus = 3,
    }

    /// <summary>
    /// Ids run from 2000 to 2091 with gaps, notify ids from 3001 to 3015, and the mail ids sit
    /// apart at 600 to 603 and 1699. LoginSer.MsgId reuses 2000 to 2004, so a number only means
    /// something together with the enum it comes from.
    /// </summary>
    public enum MsgId
    {
        [OriginalName("MsgId_All")] All = 0,
        [OriginalName("MsgId_Login")] Login = 2000,
        [OriginalName("MsgId_CreateNewRole")] CreateNewRole = 2001,
        [OriginalName("MsgId_EnterGame")] EnterGame = 2002,
        [OriginalName("MsgId_EnterTown")] EnterTown = 2003,
        [OriginalName("MsgId_UsedItem")] UsedItem = 2004,
        [OriginalName("MsgId_EquipItem")] EquipItem = 2005,
        [OriginalName("MsgId_ShopData")] ShopData = 2006,
        [OriginalName("MsgId_BuyShopItem")] BuyShopItem = 2007,
        [OriginalName("MsgId_ChangeMap")] ChangeMap = 2008,
        [OriginalName("MsgId_OpenSkillPanel")] OpenSkillPanel = 2009,
        [OriginalName("MsgId_SetSkillOnPos")] SetSkillOnPos = 2010,
        [OriginalName("MsgId_DelSkill")] DelSkill = 2011,
        /// <summary>
        /// The C# name keeps the capital K from the proto name, so code must spell it RanKlist.
        /// </summary>
        [OriginalName("MsgId_RanKList")] RanKlist = 2012,
        [OriginalName("MsgId_CdKeyReward")] CdKeyReward = 2013,
        [OriginalName("MsgId_TakeItemFormStorage")] TakeItemFormStorage = 2014,
        [OriginalName("MsgId_InsertItemToStorage")] InsertItemToStorage = 2015,
        [OriginalName("MsgId_GetStorageData")] GetStorageData = 2016,
        [OriginalName("MsgId_StrengthEquipSlot")] StrengthEquipSlot = 2017,
        [OriginalName("MsgId_LotteryPick")] LotteryPick = 2018,
        [OriginalName("MsgId_LevelUpSkill")] LevelUpSkill = 2019,
        [OriginalName("MsgId_ShowSellItem")] ShowSellItem = 2020,
        [OriginalName("MsgId_BuyItemFromSell")] BuyItemFromSell = 2021,
        [OriginalName("MsgId_PutOnItemForSell")] PutOnItemForSell = 2022,
        [OriginalName("MsgId_ShowSelfSelling")] ShowSelfSelling = 2023,
        [OriginalName("MsgId_TakeBackSellItem")] TakeBackSellItem = 2024,
        [OriginalName("MsgId_TujianData")] TujianData = 2025,
        [OriginalName("MsgId_TujianRewardTake")] TujianRewardTake = 2026,
        [OriginalName("MsgId_AchievementData")] AchievementData = 2027,
        [OriginalName("MsgId_TakeAchievementReward")] TakeAchievementReward = 2028,
        [OriginalName("MsgId_SendRedProfit")] SendRedProfit = 2029,
        [OriginalName("MsgId_TakeRedProfit")] TakeRedProfit = 2030,
        [OriginalName("MsgId_GuildPage")] GuildPage = 2031,
        [OriginalName("MsgId_GuildReward")] GuildReward = 2032,
        [OriginalName("MsgId_GuildRequest")] GuildRequest = 2033,
        [OriginalName("MsgId_GuildRequestOption")] GuildRequestOption = 2034,
        [OriginalName("MsgId_GuildDelPerson")] GuildDelPerson = 2035,
        [OriginalName("MsgId_GuildBoss")] GuildBoss = 2036,
        [OriginalName("MsgId_GuildCreateGuild")] GuildCreateGuild = 2037,
        [OriginalName("MsgId_GuildSetOfficer")] GuildSetOfficer = 2038,
        [OriginalName("MsgId_GuildList")] GuildList = 2039,
        [OriginalName("MsgId_GuildLeaveGuild")] GuildLeaveGuild = 2040,
        [OriginalName("MsgId_EquipCombine")] EquipCombine = 2041,
        /// <summary>
        /// Jumps from 2041 to 2050, and 2042 to 2049 are unassigned.
        /// </summary>
        [OriginalName("MsgId_SelectTarget")] SelectTarget = 2050,
        [OriginalName("MsgId_HeroEquip")] HeroEquip = 2051,
        [OriginalName("MsgId_HeroExpLvUp")] HeroExpLvUp = 2052,
        [OriginalName("MsgId_HeroUnlock")] HeroUnlock = 2053,
        [OriginalName("MsgId_HeroSkillList")] HeroSkillList = 2054,
        [OriginalName("MsgId_HeroSkillSetState")] HeroSkillSetState = 2055,
        [OriginalName("MsgId_HeroSkillDel")] HeroSkillDel = 2056,
        /// <summary>
        /// 2057 to 2059 are unassigned.
        /// </summary>
        [OriginalName("MsgId_PkList")] PkList = 2060,
        [OriginalName("MsgId_PkAttackRole")] PkAttackRole = 2061,
        [OriginalName("MsgId_PkTakeReward")] PkTakeReward = 2062,
        [OriginalName("MsgId_PkCancel")] PkCancel = 2063,
        /// <summary>
        /// 2064 to 2069 are unassigned, and 2071 to 2074 are also skipped before AutoGameOption.
        /// </summary>
        [OriginalName("MsgId_ChargeToken")] ChargeToken = 2070,
        [OriginalName("MsgId_AutoGameOption")] AutoGameOption = 2075,
        [OriginalName("MsgId_OfflineReward")] OfflineReward = 2076,
        [OriginalName("MsgId_DailyTaskList")] DailyTaskList = 2077,
        [OriginalName("MsgId_TakeDailyTaskReward")] TakeDailyTaskReward = 2078,
        [OriginalName("MsgId_MonDeadDrop")] MonDeadDrop = 2079,
        /// <summary>
        /// Declared before GameInstanceLeave even though its value is one higher. Only the numbers
        /// matter for encoding, not the order.
        /// </summary>
        [OriginalName("MsgId_GameInstanceData")] GameInstanceData = 2081,
        [OriginalName("MsgId_GameInstanceLeave")] GameInstanceLeave = 2080,
        [OriginalName("MsgId_GameInstanceEnterMap")] GameInstanceEnterMap = 2082,
        /// <summary>
        /// 2083 is unassigned.
        /// </summary>
        [OriginalName("MsgId_SignDay")] SignDay = 2084,
        [OriginalName("MsgId_SevenDayRewardTake")] SevenDayRewardTake = 2085,
        [OriginalName("MsgId_EquipCollectionInfo")] EquipCollectionInfo = 2086,
        [OriginalName("MsgId_PutEquipOn")] PutEquipOn = 2087,
        [OriginalName("MsgId_EquipRefine")] EquipRefine = 2088,
        [OriginalName("MsgId_TakePartEquipRefine")] TakePartEquipRefine = 2089,
        [OriginalName("MsgId_WatchAd")] WatchAd = 2090,
        [OriginalName("MsgId_BattleQuickDrug")] BattleQuickDrug = 2091,
        /// <summary>
        /// Notify ids start at 3001. 3004 and 3005 are unassigned further down.
        /// </summary>
        [OriginalName("MsgId_BeingAtkNotify")] BeingAtkNotify = 3001,
        [OriginalName("MsgId_EquipListFlashNotify")] EquipListFlashNotify = 3002,
        [OriginalName("MsgId_ItemChangeNotify")] ItemChangeNotify = 3003,
        [OriginalName("MsgId_HongBaoNotify")] HongBaoNotify = 3006,
        [OriginalName("MsgId_AttributeNotify")] AttributeNotify = 3007,
        [OriginalName("MsgId_GuildEnterNotify")] GuildEnterNotify = 3008,
        [OriginalName("MsgId_GuildRequestNotify")] GuildRequestNotify = 3009,
        [OriginalName("MsgId_ChargeNotify")] ChargeNotify = 3010,
        [OriginalName("MsgId_BattleDataNotify")] BattleDataNotify = 3011,
        [OriginalName("MsgId_RecoverNotify")] RecoverNotify = 3012,
        [OriginalName("MsgId_ZeroTimeInvokeNotify")] ZeroTimeInvokeNotify = 3013,
        [OriginalName("MsgId_BeingKilledNotify")] BeingKilledNotify = 3014,
        [OriginalName("MsgId_KilledPersonNotify")] KilledPersonNotify = 3015,
        /// <summary>
        /// Listed after the notifies, but these are the lowest ids in this enum, and Chat.MsgId
        /// carries on at 604.
        /// </summary>
        [OriginalName("MsgId_MailList")] MailList = 600,
        [OriginalName("MsgId_ReadMail")] ReadMail = 601,
        [OriginalName("MsgId_DeleteMail")] DeleteMail = 602,
        [OriginalName("MsgId_TakeRewardMail")] TakeRewardMail = 603,
        /// <summary>
        /// One below Chat.MsgId.PlayerOnlineStateNotify, which is 1700.
        /// </summary>
        [OriginalName("MsgId_NewMailNotify")] NewMailNotify = 1699,
    }

    /// <summary>
    /// None is 0, so an unset pick type means no pick. Single picks take odd values and ten picks
    /// even ones: gold is 1 and 2, diamond is 3 and 4.
    /// </summary>
    public enum PickType
    {
        [OriginalName("None")] None = 0,
        [OriginalName("GoldSinglePick")] GoldSinglePick = 1,
        [OriginalName("GoldTenPick")] GoldTenPick = 2,
        [OriginalName("DiamondSinglePick")] DiamondSinglePick = 3,
        [OriginalName("DiamondTenPick")] DiamondTenPick = 4,
    }

    public enum RoleKind
    {
        /// <summary>
        /// Zero, so an unset role kind reads as a person.
        /// </summary>
        [OriginalName("RoleType_Person")] RoleTypePerson = 0,
        [OriginalName("RoleType_Monster")] RoleTypeMonster = 1,
    }

    public enum WorldBoss
    {
        /// <summary>
        /// Tree is 0, so an unset boss field reads as Tree rather than as no boss.
        /// </summary>
        [OriginalName("Tree")] Tree = 0,
        [OriginalName("Pig")] Pig = 1,
        [OriginalName("Dragon")] Dragon = 2,
    }
}
