/*
 * Builds Resources paths under the prefab/ and item/ folders and loads them through Load<T>.
 */
using System.Collections.Generic;
using UnityEngine;
using PlanTable;
/// <summary>
///Resources资源的加载器
/// </summary>
public static partial class ResourcesLoader
{
    static Dictionary<string, object> prefabsCache = new Dictionary<string, object>();
    public static Transform LoadPrefab(string path)
    {
        return ResourcesLoader.Load<Transform>("prefab/" + path, true);
    }
    /// <summary>
    /// 通过专属的扩展方法
    /// 获取Sprit资源对象
    /// itemId -> itemTable获取图片名 -> 获取Sprit资源对象
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static Sprite LoadItemImg(this int itemId)
    {
        // The item id selects an Item config row, whose Looks value names the sprite under item/.
        var item = itemId.GetConfigById<Item>();
		return ResourcesLoader.Load<Sprite>("item/" + item.Looks, true);
    }
    public static Transform getItemSlotPrefab() {
        // Resolves to prefab/item/itemSlot through LoadPrefab.
        return ResourcesLoader.LoadPrefab("item/itemSlot");
    }
}
