/*
 * Loads assets from Unity's Resources by path, optionally keeping them in prefabsCache under the
 * path alone, so single assets and arrays share one cache. The callback forms call back at once,
 * and the array loader can reorder its result by SrcBean's sort before caching it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static partial class ResourcesLoader
{
    public static T Load<T>(string path, bool cache = false) where T : Object
    {
        // A cached entry of another type, or one that now compares equal to null, falls through to
        // a fresh load.
        if (cache && prefabsCache.TryGetValue(path, out var o) && o is T t && t != null)
            return t;
        var res = Resources.Load<T>(path);
        if (cache && res != null)
            prefabsCache[path] = res;
        return res;
    }

    /// <summary>
    /// Calls back at once (null when nothing loads); ConfigManager.Init relies on that.
    /// </summary>
    public static void Load<T>(string path, UnityAction<T> callback, bool cache = false) where T : Object
    {
        callback?.Invoke(Load<T>(path, cache));
    }

    /// <summary>
    /// False, without calling back, when nothing loads.
    /// </summary>
    public static bool LoadAll<T>(string path, UnityAction<T[]> callback, bool cache = false) where T : Object
    {
        var res = LoadAll<T>(path, cache, false);
        if (res == null || res.Length == 0)
            return false;
        callback?.Invoke(res);
        return true;
    }

    /// <summary>
    /// sortByNameNumber orders the assets by the number in their names (SrcBean).
    /// </summary>
    public static T[] LoadAll<T>(string path, bool cache, bool sortByNameNumber) where T : Object
    {
        // A cached array comes back as cached, whatever sortByNameNumber is now.
        if (cache && prefabsCache.TryGetValue(path, out var o) && o is T[] c)
            return c;
        var res = Resources.LoadAll<T>(path);
        if (sortByNameNumber && res != null)
        {
            var beans = new List<SrcBean>();
            foreach (var r in res)
                beans.Add(SrcBean.ReadOne(r));
            beans.Sort();
            for (int i = 0; i < beans.Count; i++)
            {
                // The sorted beans write their objects back into the same array, in place.
                res[i] = (T)beans[i].obj;
                beans[i].Return();
            }
        }
        // Empty results are not cached, so a later call loads again.
        if (cache && res != null && res.Length > 0)
            prefabsCache[path] = res;
        return res;
    }
}
