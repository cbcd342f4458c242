#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LogicSer {

  /// <summary>Holder for reflection information generated from other.proto</summary>
  public static partial class OtherReflection {
    #region Descriptor
    /// <summary>File descriptor for other.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field that the static constructor fills. C# runs that constructor before the
      // first access to any static member, so an ordinary call gets the fully built descriptor. If
      // the constructor threw, this getter does not return null. Instead, every access throws
      // TypeInitializationException, wrapping the original error, for the rest of the application
      // domain.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, as the last step of the static constructor, and only read afterwards
    /// through Descriptor. It holds the parsed and linked descriptor, not the raw bytes. The
    /// decoded byte array lives only in a local of the constructor, so nothing else can reach or
    /// alter the input the descriptor was built from.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain, and its two steps must stay in this order: decode the
    /// bytes, then build the descriptor. The dependency array reads CommonReflection.Descriptor and
    /// EnumReflection.Descriptor, which triggers their own static constructors first. This means
    /// both are complete before this file links against them. Any exception escapes the constructor
    /// and leaves the class unusable. This includes malformed Base64, a descriptor that fails
    /// validation, or a type table that does not line up with the descriptor.
    /// </summary>
    static OtherReflection() {
      // The Base64 text is split into fragments only to keep lines short. string.Concat joins them
      // back in order, and Convert.FromBase64String turns the result into the serialized
      // descriptor bytes. Editing, reordering or dropping a fragment changes those bytes. If the
      // result is no longer valid Base64, a FormatException is thrown here. If it is still valid
      // but altered, parsing or cross-linking fails later. These bytes define field numbers and
      // types, so the type table below has to be changed together with them, never on its own.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgtvdGhlci5wcm90bxIIbG9naWNTZXIaDGNvbW1vbi5wcm90bxoKZW51bS5w",
            "cm90byJHChJSZXFCYXR0bGVRdWlja0RydWcSIAoCdHAYASABKA4yFC5sb2dp",
            "Y1Nlci5CYXR0bGVUeXBlEg8KB2l0ZW1VaWQYAiABKAMiFAoSUmVzQmF0dGxl",
            "UXVpY2tEcnVnIjUKD1JlcUVxdWlwQ29tYmluZRIQCghpdGVtVWlkMRgBIAEo",
            "AxIQCghpdGVtVWlkMhgCIAEoAyIRCg9SZXNFcXVpcENvbWJpbmUiDAoKUmVx",
            "V2F0Y2hBZCIMCgpSZXNXYXRjaEFkIiQKFVJlcVNldmVuRGF5UmV3YXJkVGFr",
            "ZRILCgNkYXkYASABKAUiFwoVUmVzU2V2ZW5EYXlSZXdhcmRUYWtlIgwKClJl",
            "cVNpZ25EYXkiOwoKUmVzU2lnbkRheRIPCgdzaWduRGF5GAEgASgFEhwKBGxp",
            "c3QYAiADKAsyDi5sb2dpY1Nlci5JdGVtIikKFlJlcVRha2VQYXJ0RXF1aXBS",
            "ZWZpbmUSDwoHaXRlbVVpZBgBIAMoAyJHChZSZXNUYWtlUGFydEVxdWlwUmVm",
            "aW5lEg8KB3N1Y2NlZWQYASABKAgSHAoEbGlzdBgCIAMoCzIOLmxvZ2ljU2Vy",
            "Lkl0ZW0iIQoOUmVxRXF1aXBSZWZpbmUSDwoHaXRlbVVpZBgBIAEoAyJLCg5S",
            "ZXNFcXVpcFJlZmluZRINCgVjdXJMdhgBIAEoBRIqCg1zdGFyQXR0cmlidXRl",
            "GAIgASgLMhMubG9naWNTZXIuQXR0cmlidXRlIjsKFFJlcVN0cmVuZ3RoRXF1",
            "aXBTbG90EiMKBWluZGV4GAEgASgOMhQubG9naWNTZXIuRXF1aXBJbmRleCJN",
            "ChRSZXNTdHJlbmd0aEVxdWlwU2xvdBIQCghjdXJMZXZlbBgBIAEoBRIjCgVp",
            "bmRleBgCIAEoDjIULmxvZ2ljU2VyLkVxdWlwSW5kZXgiGAoWUmVxRXF1aXBD",
            "b2xsZWN0aW9uSW5mbyK4AQoWUmVzRXF1aXBDb2xsZWN0aW9uSW5mbxJMCg5j",
            "b2xsZWN0aW9uSW5mbxgBIAMoCzI0LmxvZ2ljU2VyLlJlc0VxdWlwQ29sbGVj",
            "dGlvbkluZm8uQ29sbGVjdGlvbkluZm9FbnRyeRpQChNDb2xsZWN0aW9uSW5m",
            "b0VudHJ5EgsKA2tleRgBIAEoBRIoCgV2YWx1ZRgCIAEoCzIZLmxvZ2ljU2Vy",
            "LkVxdWlwQ29sbGVjdGlvbjoCOAEiLwoNUmVxUHV0RXF1aXBPbhIPCgdpdGVt",
            "VWlkGAEgASgDEg0KBWNuZklkGAIgASgFIjoKDVJlc1B1dEVxdWlwT24SKQoG",
            "bmV3Q25mGAEgASgLMhkubG9naWNTZXIuRXF1aXBDb2xsZWN0aW9uIpgBCg9F",
            "cXVpcENvbGxlY3Rpb24SDQoFY25mSWQYASABKAUSQQoMaXRlbU5hbWVMaXN0",
            "GAIgAygLMisubG9naWNTZXIuRXF1aXBDb2xsZWN0aW9uLkl0ZW1OYW1lTGlz",
            "dEVudHJ5GjMKEUl0ZW1OYW1lTGlzdEVudHJ5EgsKA2tleRgBIAEoCRINCgV2",
            "YWx1ZRgCIAEoCDoCOAEiEgoQUmVxT2ZmbGluZVJld2FyZCI+ChBSZXNPZmZs",
            "aW5lUmV3YXJkEhwKBGxpc3QYASADKAsyDi5sb2dpY1Nlci5JdGVtEgwKBGxv",
            "bmcYAiABKAUiEgoQUmVxRGFpbHlUYXNrTGlzdCJ/ChBSZXNEYWlseVRhc2tM",
            "aXN0EisKCmRhaWx5VGFza3MYASADKAsyFy5sb2dpY1Nlci5EYWlseVRhc2tE",
            "YXRhEiwKC3dlZWtseVRhc2tzGAIgAygLMhcubG9naWNTZXIuRGFpbHlUYXNr",
            "RGF0YRIQCgh3ZWVrTGVmdBgDIAEoBSI5Cg1EYWlseVRhc2tEYXRhEg0KBWNu",
            "ZklkGAEgASgFEgsKA2NudBgCIAEoAxIMCgR0YWtlGAMgASgIIjsKFlJlcVRh",
            "a2VEYWlseVRhc2tSZXdhcmQSDQoFY25mSWQYASABKAUSEgoKdHlwZU9mVGFz",
            "axgCIAEoBSIYChZSZXNUYWtlRGFpbHlUYXNrUmV3YXJkIkMKEVJlcUF1dG9H",
            "YW1lT3B0aW9uEgoKAmx2GAEgASgFEgwKBHN0YXIYAiABKAUSFAoMY29udGFp",
            "bk1lZGFsGAMgASgIIhMKEVJlc0F1dG9HYW1lT3B0aW9uIh0KC1JlcVNob3BE",
            "YXRhEg4KBnRvd25JZBgBIAEoBSIoCghTaG9wRGF0YRIKCgJpZBgBIAEoBRIQ",
            "CghzaG9wSW5mbxgCIAEoCSIvCgtSZXNTaG9wRGF0YRIgCgRsaXN0GAEgAygL",
            "MhIubG9naWNTZXIuU2hvcERhdGEiJwoYUmVxVGFrZUFjaGlldmVtZW50UmV3",
            "YXJkEgsKA2dJZBgBIAEoBSIrChhSZXNUYWtlQWNoaWV2ZW1lbnRSZXdhcmQS",
            "DwoHc3VjY2VlZBgBIAEoCCIUChJSZXFBY2hpZXZlbWVudERhdGEiOQoSUmVz",
            "QWNoaWV2ZW1lbnREYXRhEiMKBGRhdGEYASABKAsyFS5sb2dpY1Nlci5BY2hp",
            "ZXZlbWVudCJICgtBY2hpZXZlbWVudBImCgRsaXN0GAEgAygLMhgubG9naWNT",
            "ZXIuQWNoaWV2ZW1lbnRWYWwSEQoJVGFrZWRMaXN0GAIgAygFIjoKDkFjaGll",
            "dmVtZW50VmFsEgwKBHR5cGUYASABKAUSCwoDdmFsGAIgASgJEg0KBWNvdW50",
            "GAMgASgDIg8KDVJlcVR1amlhbkRhdGEi4AEKDVJlc1R1amlhbkRhdGESNQoH",
            "a2lsbE1hcBgBIAMoCzIkLmxvZ2ljU2VyLlJlc1R1amlhbkRhdGEuS2lsbE1h",
            "cEVudHJ5EjcKCHRha2VMaXN0GAIgAygLMiUubG9naWNTZXIuUmVzVHVqaWFu",
            "RGF0YS5UYWtlTGlzdEVudHJ5Gi4KDEtpbGxNYXBFbnRyeRILCgNrZXkYASAB",
            "KAkSDQoFdmFsdWUYAiABKAU6AjgBGi8KDVRha2VMaXN0RW50cnkSCwoDa2V5",
            "GAEgASgJEg0KBXZhbHVlGAIgASgFOgI4ASImChNSZXFUdWppYW5SZXdhcmRU",
            "YWtlEg8KB21vbk5hbWUYASABKAkiJgoTUmVzVHVqaWFuUmV3YXJkVGFrZRIP",
            "CgdzdWNjZWVkGAEgASgIIjIKD1JlcVNob3dTZWxsSXRlbRIfCgJ0cBgBIAEo",
            "DjITLmxvZ2ljU2VyLkVxdWlwVHlwZSIzCg9SZXNTaG93U2VsbEl0ZW0SIAoE",
            "bGlzdBgBIAMoCzISLmxvZ2ljU2VyLlNlbGxCZWFuIiUKElJlcUJ1eUl0ZW1G",
            "cm9tU2VsbBIPCgdzZWxsVWlkGAEgASgJIiUKElJlc0J1eUl0ZW1Gcm9tU2Vs",
            "bBIPCgdzdWNjZWVkGAEgASgIIloKE1JlcVB1dE9uSXRlbUZvclNlbGwSDwoH",
            "aXRlbVVpZBgBIAEoAxINCgVjb3VudBgCIAEoBRISCgpuZWVkSXRlbUlkGAMg",
            "ASgFEg8KB25lZWRDbnQYBCABKAUiIgoTUmVzUHV0T25JdGVtRm9yU2VsbBIL",
            "CgN1aWQYASABKAkiFAoSUmVxU2hvd1NlbGZTZWxsaW5nIjYKElJlc1Nob3dT",
            "ZWxmU2VsbGluZxIgCgRsaXN0GAEgAygLMhIubG9naWNTZXIuU2VsbEJlYW4i",
            "IgoTUmVxVGFrZUJhY2tTZWxsSXRlbRILCgN1aWQYASABKAkiJgoTUmVzVGFr",
            "ZUJhY2tTZWxsSXRlbRIPCgdzdWNjZWVkGAEgASgIYgZwcm90bzM="));
      // FromGeneratedCode parses the bytes and resolves cross-file references through the
      // dependency array, which must list the files the descriptor imports, in import order. It
      // then pairs each described message with a GeneratedClrTypeInfo entry by position. The outer
      // entry's null means no file-level enums. Each inner entry gives the C# type, its Parser and
      // its property names in field order, then oneof names, nested enums and nested types. Null
      // there means none, so ReqWatchAd has no fields. Map fields get one null nested slot each,
      // which is why ResTujianData, with KillMap and TakeList, has two.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::LogicSer.CommonReflection.Descriptor, global::LogicSer.EnumReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqBattleQuickDrug), global::LogicSer.ReqBattleQuickDrug.Parser, new[]{ "Tp", "ItemUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResBattleQuickDrug), global::LogicSer.ResBattleQuickDrug.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqEquipCombine), global::LogicSer.ReqEquipCombine.Parser, new[]{ "ItemUid1", "ItemUid2" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResEquipCombine), global::LogicSer.ResEquipCombine.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqWatchAd), global::LogicSer.ReqWatchAd.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResWatchAd), global::LogicSer.ResWatchAd.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqSevenDayRewardTake), global::LogicSer.ReqSevenDayRewardTake.Parser, new[]{ "Day" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResSevenDayRewardTake), global::LogicSer.ResSevenDayRewardTake.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqSignDay), global::LogicSer.ReqSignDay.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResSignDay), global::LogicSer.ResSignDay.Parser, new[]{ "SignDay", "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqTakePartEquipRefine), global::LogicSer.ReqTakePartEquipRefine.Parser, new[]{ "ItemUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResTakePartEquipRefine), global::LogicSer.ResTakePartEquipRefine.Parser, new[]{ "Succeed", "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqEquipRefine), global::LogicSer.ReqEquipRefine.Parser, new[]{ "ItemUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResEquipRefine), global::LogicSer.ResEquipRefine.Parser, new[]{ "CurLv", "StarAttribute" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqStrengthEquipSlot), global::LogicSer.ReqStrengthEquipSlot.Parser, new[]{ "Index" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResStrengthEquipSlot), global::LogicSer.ResStrengthEquipSlot.Parser, new[]{ "CurLevel", "Index" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqEquipCollectionInfo), global::LogicSer.ReqEquipCollectionInfo.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResEquipCollectionInfo), global::LogicSer.ResEquipCollectionInfo.Parser, new[]{ "CollectionInfo" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqPutEquipOn), global::LogicSer.ReqPutEquipOn.Parser, new[]{ "ItemUid", "CnfId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResPutEquipOn), global::LogicSer.ResPutEquipOn.Parser, new[]{ "NewCnf" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.EquipCollection), global::LogicSer.EquipCollection.Parser, new[]{ "CnfId", "ItemNameList" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqOfflineReward), global::LogicSer.ReqOfflineReward.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResOfflineReward), global::LogicSer.ResOfflineReward.Parser, new[]{ "List", "Long" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqDailyTaskList), global::LogicSer.ReqDailyTaskList.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResDailyTaskList), global::LogicSer.ResDailyTaskList.Parser, new[]{ "DailyTasks", "WeeklyTasks", "WeekLeft" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.DailyTaskData), global::LogicSer.DailyTaskData.Parser, new[]{ "CnfId", "Cnt", "Take" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqTakeDailyTaskReward), global::LogicSer.ReqTakeDailyTaskReward.Parser, new[]{ "CnfId", "TypeOfTask" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResTakeDailyTaskReward), global::LogicSer.ResTakeDailyTaskReward.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqAutoGameOption), global::LogicSer.ReqAutoGameOption.Parser, new[]{ "Lv", "Star", "ContainMedal" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResAutoGameOption), global::LogicSer.ResAutoGameOption.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqShopData), global::LogicSer.ReqShopData.Parser, new[]{ "TownId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ShopData), global::LogicSer.ShopData.Parser, new[]{ "Id", "ShopInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResShopData), global::LogicSer.ResShopData.Parser, new[]{ "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqTakeAchievementReward), global::LogicSer.ReqTakeAchievementReward.Parser, new[]{ "GId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResTakeAchievementReward), global::LogicSer.ResTakeAchievementReward.Parser, new[]{ "Succeed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqAchievementData), global::LogicSer.ReqAchievementData.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResAchievementData), global::LogicSer.ResAchievementData.Parser, new[]{ "Data" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.Achievement), global::LogicSer.Achievement.Parser, new[]{ "List", "TakedList" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.AchievementVal), global::LogicSer.AchievementVal.Parser, new[]{ "Type", "Val", "Count" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqTujianData), global::LogicSer.ReqTujianData.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResTujianData), global::LogicSer.ResTujianData.Parser, new[]{ "KillMap", "TakeList" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqTujianRewardTake), global::LogicSer.ReqTujianRewardTake.Parser, new[]{ "MonName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResTujianRewardTake), global::LogicSer.ResTujianRewardTake.Parser, new[]{ "Succeed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqShowSellItem), global::LogicSer.ReqShowSellItem.Parser, new[]{ "Tp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResShowSellItem), global::LogicSer.ResShowSellItem.Parser, new[]{ "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqBuyItemFromSell), global::LogicSer.ReqBuyItemFromSell.Parser, new[]{ "SellUid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResBuyItemFromSell), global::LogicSer.ResBuyItemFromSell.Parser, new[]{ "Succeed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqPutOnItemForSell), global::LogicSer.ReqPutOnItemForSell.Parser, new[]{ "ItemUid", "Count", "NeedItemId", "NeedCnt" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResPutOnItemForSell), global::LogicSer.ResPutOnItemForSell.Parser, new[]{ "Uid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqShowSelfSelling), global::LogicSer.ReqShowSelfSelling.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResShowSelfSelling), global::LogicSer.ResShowSelfSelling.Parser, new[]{ "List" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ReqTakeBackSellItem), global::LogicSer.ReqTakeBackSellItem.Parser, new[]{ "Uid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LogicSer.ResTakeBackSellItem), global::LogicSer.ResTakeBackSellItem.Parser, new[]{ "Succeed" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
