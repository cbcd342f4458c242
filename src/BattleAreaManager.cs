using System.Collections.Generic;
using LogicSer;

/// <summary>
/// The battle screens by type; each BattleInstance registers itself in Awake.
/// </summary>
public static class BattleAreaManager
{
    static readonly Dictionary<BattleType, BattleInstance> battles = new Dictionary<BattleType, BattleInstance>();

    public static void SetBattle(BattleType tp, BattleInstance battle)
    {
        battles[tp] = battle;
    }

    public static BattleInstance GetBattle(BattleType tp)
    {
        battles.TryGetValue(tp, out var b);
        return b;
    }
}
