/*
 * Exposes a few Utils methods as extension methods on Transform and string, so code in this
 * namespace can write content.CloseAllChild() or parent.Find<Text>("x"). Each one only forwards
 * its arguments to the Utils method of the same name.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Unity.Scripts.Service
{
    /// <summary>
    /// Utils 的扩展写法，供引用本命名空间的页面使用
    /// </summary>
    public static class UtilsExtend
    {
        public static T Find<T>(this Transform parent, string path) where T : Component
        {
            return Utils.Find<T>(parent, path);
        }

        public static void CloseAllChild(this Transform parent, bool active = false)
        {
            Utils.CloseAllChild(parent, active);
        }

        public static void ReloadViewListWithOldChild(this Transform content, ref int index, UnityAction<Transform> fill)
        {
            // index is passed on by ref, so the caller's counter advances by one per call, as in
            // Utils.
            Utils.ReloadViewListWithOldChild(content, ref index, fill);
        }

        public static void ReloadViewListWithOldChild(this Transform content, ref int index, Transform prefab, UnityAction<Transform> fill)
        {
            Utils.ReloadViewListWithOldChild(content, ref index, prefab, fill);
        }

        public static string replaceAllDigit(this string s)
        {
            return Utils.replaceAllDigit(s);
        }
    }
}
