/// <summary>
/// Gives each JSON data table a fixed number from 0 to 27 with no gaps. The values are written out,
/// so reordering the names changes no number.
/// </summary>
public enum JsonType
{
    Achieve = 0,
    Buff = 1,
    EquipShow = 2,
    EquipSlotStrength = 3,
    EquipSuper = 4,
    GameTown = 5,
    Global = 6,
    GroceryStore = 7,
    Instance = 8,
    Item = 9,
    ItemDesc = 10,
    Itemprogram = 11,
    Kejin = 12,
    Lottery = 13,
    LvCnf = 14,
    Magic = 15,
    MagicLevelUp = 16,
    MapInfo = 17,
    MaskWord = 18,
    Monster = 19,
    NewRoleReward = 20,
    RedProfit = 21,
    Sevenday = 22,
    Sign = 23,
    Synthesis = 24,
    SystemUnlock = 25,
    Task = 26,
    TujianShow = 27,
}
