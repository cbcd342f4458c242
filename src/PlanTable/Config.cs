using System.Collections.Generic;

namespace PlanTable
{
	/// <summary>
	/// One row class per JsonType table; only the fields the code reads. Lists hold "a#b" strings.
	/// </summary>
	public class Achieve : ConfigBase { public int Group; public string Type; public string AchieveName; public List<string> RewardItem; public List<string> RewardAttribute; public string CompleteDesc; public int Count; }
	public class Buff : ConfigBase { public string effectId; }
	public class EquipShow : ConfigBase { public int LevelNeed; public List<string> Reward0; public List<string> Reward; public List<string> EquipNeeds; }
	public class EquipSlotStrength : ConfigBase { public string Item; public long NeedGold; public List<string> RewardAttribute; public int Attribute; }
	public class EquipSuper : ConfigBase { }
	public class GameTown : ConfigBase { public int level; public string Name; public bool Storage; public bool CanStrength; }
	public class Global : ConfigBase { public string LotterGoodNeed; public string LotterNeed; }
	public class GroceryStore : ConfigBase { public int TownId; public string ShopInfo; }
	public class Instance : ConfigBase { public string Name; public int EnterMinLv; public bool PK; public List<string> EnterNeed; public int EnterTimeLimit; }
	public class Item : ConfigBase
	{
		public string Name; public string Looks; public int NeedLevel; public int Price; public int Shape; public int StdMode;
		public int Ac; public int Ac2; public int Dc; public int Dc2; public int Hp; public int Mp; public int DurMax;
	}
	public class ItemDesc : ConfigBase { public string Name; public string Desc; }
	public class Itemprogram : ConfigBase { }
	public class Kejin : ConfigBase { }
	public class Lottery : ConfigBase { }
	public class LvCnf : ConfigBase { public long upNeed; }
	public class Magic : ConfigBase
	{
		public string MagName; public string HitEffect; public string Atfirst; public string FlyEffect; public string CastRangeEffect; public string Sound;
		public string LvTrain; public int CostMp; public int SkillType; public int EffectType; public int Power; public int FixPower; public string Info;
	}
	public class MagicLevelUp : ConfigBase { public int SkillId; public int SkillLevel; public List<string> LevelUpNeed; }
	public class MapInfo : ConfigBase { public string MapName; }
	public class MaskWord : ConfigBase { public string Words; }
	public class Monster : ConfigBase { public string Name; public int MonLevel; public string MoSound; public string DcSound; public string AtkSound; }
	public class NewRoleReward : ConfigBase { public string Reward; }
	public class RedProfit : ConfigBase { }
	public class Sevenday : ConfigBase { public string Reward; }
	public class Sign : ConfigBase { public string Reward; }
	public class Synthesis : ConfigBase { public int Deduct; public int Reward; }
	public class SystemUnlock : ConfigBase { public int OpenCross; public string UnlockDesc; public string name; }
	public class Task : ConfigBase { public int TaskType; public string TaskDes; public List<string> RewardItem; public long RequireCount; }
	public class TujianShow : ConfigBase { public string MonName; public int RewardNeed; public string ShowName; public List<string> Reward; public List<string> RewardAttribute; }
}
