/*
 * Loads every JsonType table into one lazily created shared ConfigManager, stored by type and then
 * by Id, and builds lookup indexes from those tables. GetInstance creates the instance and runs
 * Init. Init asks ResourcesLoader for each "config/<type>.json" text asset, and its callback
 * passes the text to LoadConfig. After that loop, Init fills the name, synthesis and skill-level
 * maps through GetConfigList, so those maps hold only tables that are already in ConfigDic when
 * Init reaches them. Lookups return null or 0 on a miss rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

namespace PlanTable
{
public class ConfigManager
{
    /// <summary>
    /// Maps a Synthesis Deduct id to its Reward id; a later row with the same Deduct overwrites an
    /// earlier one.
    /// </summary>
    private readonly Dictionary<int, int> combineMap = new Dictionary<int, int>();
    public Dictionary<JsonType, Dictionary<int, ConfigBase>> ConfigDic = new Dictionary<JsonType, Dictionary<int, ConfigBase>>();

    private readonly Dictionary<int, List<MagicLevelUp>> skillLevelGroupMap = new Dictionary<int, List<MagicLevelUp>>();
    private static ConfigManager instance;
    private static readonly Dictionary<string, string> itemDescMap = new Dictionary<string, string>();
    private static readonly Dictionary<string, Item> ItemNameMap = new Dictionary<string, Item>();
    private static readonly Dictionary<string, Monster> monsterMap = new Dictionary<string, Monster>();


    public static ConfigManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ConfigManager();
            Log.Error("load config");
            instance.Init();
        }

        return instance;
    }

    public static T ChangeTo<T>(string str)
    {
        return (T) Convert.ChangeType(str, typeof(T));
    }

    public void LoadConfig(Type configType, string json)
    {
		// The class name must match a JsonType member name exactly, or the conversion cannot find
		// the key.
		JsonType jsonType = Utils.StringConvertToEnum<JsonType>(configType.Name);
        // A type that is already loaded is skipped, so calling this again never replaces its
        // table.
        if (ConfigDic.ContainsKey(jsonType))
        {
            return;
        }

        var table = new Dictionary<int, ConfigBase>();
        // The table is registered before decoding, so if DecodeJson throws, the empty table stays
        // and later calls skip this type.
        ConfigDic[jsonType] = table;

        var arr = extendOfConfig.DecodeJson(configType.MakeArrayType(), json);

        foreach (var item in arr)
        {
            // A duplicate Id is only logged, and the later row replaces the earlier one in the
            // table.
            if (table.ContainsKey(item.Id))
            {
                Debug.LogError(jsonType + "存在相同的ID ->" + item.Id);
            }

            table[item.Id] = item;
        }
    }

    public void Init()
    {
        foreach (JsonType jsonType in Enum.GetValues(typeof(JsonType)))
        {
            if (ConfigDic.ContainsKey(jsonType))
            {
                // This returns from Init entirely, not just from this iteration, so the
                // index-building below is skipped once any type is already loaded.
                return;
            }

            try
            {
                ResourcesLoader.Load<TextAsset>("config/" + jsonType + ".json",new UnityAction<TextAsset>((text)=>{
                    // Each JsonType member must name a class in the PlanTable namespace for
                    // Type.GetType to resolve it.
                    LoadConfig(Type.GetType("PlanTable." + jsonType), text.text);
				}),true);
            }
            catch (Exception e)
            {
                Debug.LogError(jsonType + ".json.txt配置载入失败" + e);
            }
        }

        foreach (var item in GetConfigList<Item>())
        {
            ItemNameMap[item.Name] = item;
        }

        foreach (var item in GetConfigList<Monster>())
        {
            monsterMap[item.Name] = item;
        }

        foreach (var item in GetConfigList<ItemDesc>())
        {
            // Backslashes are stripped from each description before it is stored.
            itemDescMap[item.Name] = item.Desc.Replace("\\", "");
        }

        foreach (var item in GetConfigList<Synthesis>())
        {
            //item.Deduct => item.Reward
            combineMap[item.Deduct] = item.Reward;
        }

        foreach (var skill in GetConfigList<MagicLevelUp>())
        {
            // Rows are grouped by SkillId and kept in the order GetConfigList yields them.
            if (skillLevelGroupMap.TryGetValue(skill.SkillId,out var v))
            {
                v.Add(skill);
            }
            else
            {
                v = new List<MagicLevelUp>();
                v.Add(skill);
                skillLevelGroupMap[skill.SkillId] = v;
            }
        }

        checkCnf();
    }

    public int GetCombineCnf(int equipId)
    {
        // An equipId with no recipe leaves id at its default, so the caller gets 0.
        combineMap.TryGetValue(equipId, out int id);
        return id;
    }

    void checkCnf()
    {
    }

    public MagicLevelUp GetSkillLevelUpCnfByIdAndLv(int id,int level)
    {
        if(skillLevelGroupMap.TryGetValue(id,out var v))
        {
            // The scan is linear and returns the first row whose SkillLevel equals level.
            foreach(var c in  v)
            {
                if(c.SkillLevel == level)
                {
                    return c;
                }
            }
        }
        return null;
    }

    public string GetItemDescByItemName(string name)
    {
        itemDescMap.TryGetValue(name, out string desc);
        return desc;
    }

    public Item GetItemCnfByName(string name)
    {
        ItemNameMap.TryGetValue(name, out Item item);
        return item;
    }

    public Monster GetMonsterByName(string name)
    {
        monsterMap.TryGetValue(name, out Monster monster);
        return monster;
    }

    public T GetConfigById<T>(int id) where T : ConfigBase
    {
        var jsonType = Utils.StringConvertToEnum<JsonType>(typeof(T).Name);
        if (ConfigDic.ContainsKey(jsonType))
        {
            // A missing Id logs an error and returns null, while a table that was never loaded
            // returns null without logging.
            if (ConfigDic[jsonType].ContainsKey(id))
                return ConfigDic[jsonType][id] as T;
            LoggerHelper.Error("没有该配置 T:" + typeof(T).Name + "  ID" + id);
        }

        return null;
    }

    public List<T> GetConfigList<T>() where T : ConfigBase
    {
        var list = new List<T>();
        var jsonType = Utils.StringConvertToEnum<JsonType>(typeof(T).Name);
        if (ConfigDic.ContainsKey(jsonType))
        {
            foreach (var item in ConfigDic[jsonType])
            {
                list.Add(item.Value as T);
            }
        }

        return list;
    }
}
}
