/*
 * Wraps the config manager: an int extension fetches a config by id, and JSON decoding of a config
 * array logs any exception and returns null.
 */
using System;
using Newtonsoft.Json;
using PlanTable;

public static class extendOfConfig
{
    public static T GetConfigById<T>(this int id) where T : ConfigBase
    {
        return ConfigManager.GetInstance().GetConfigById<T>(id);
    }
    
    public static ConfigBase[] DecodeJson(Type type, string json)
    {
        try
        {
            // The as cast also returns null, without throwing, when the result is not a ConfigBase
            // array.
            return JsonConvert.DeserializeObject(json, type) as ConfigBase[];
        }
        catch (Exception e)
        {
            Log.Error(e);
            return null;
        }
    }
}
