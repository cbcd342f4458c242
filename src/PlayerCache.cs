/*
 * Extension methods on string keys that save values to PlayerPrefs as JSON and read them back.
 * StoreInUnity wraps the value in a SaveBean and writes that bean's JSON. RestoreInUnity decodes
 * the bean and returns Data directly when it already has the requested type. Otherwise it converts
 * Data's text for a fixed set of numeric types and their arrays, and falls back to default.
 */
using System;
using UnityEngine;

/// <summary>
/// 拓展方法 Unity自带的缓存方法的扩充 使用JsonUtil
/// </summary>
public static class PlayerCache
{
    public static void RemoveKey(this string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static bool HasKey(this string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    /// <summary>
    /// The wrapper gives the JSON a Data field, even when the stored value is a bare number.
    /// </summary>
    [Serializable]
    private class SaveBean
    {
        public object Data;
    }


    public static void StoreInUnity(this string key, object value)
    {
        // Overwrites whatever was stored under the key before.
        PlayerPrefs.SetString(key, new SaveBean() { Data = value }.ToJson());
    }

    /// <summary>
    /// These cached Type objects are compared with typeof(T) to pick a conversion.
    /// </summary>
    private static Type typeInt = typeof(int);
    private static Type typeIntArray = typeof(int[]);

    private static Type typeLong = typeof(long);
    private static Type typeLongArray = typeof(long[]);

    private static Type typeFloat = typeof(float);
    private static Type typeFloatArray = typeof(float[]);

    private static Type typeDouble = typeof(double);
    private static Type typeDoubleArray = typeof(double[]);

    private static Type typeByte = typeof(byte);
    private static Type typeByteArray = typeof(byte[]);


    /// <summary>
    /// 从缓存中读取数据 没有时返回默认值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <returns></returns>
    public static T RestoreInUnity<T>(this string key)
    {
        if (!key.HasKey())
        {
            // A missing key returns default: 0 for numeric types and null for arrays and other
            // reference types.
            return default(T);
        }

        SaveBean bean = PlayerPrefs.GetString(key).DecodeJson<SaveBean>();

        //基础  直接
        if (bean.Data is T)
        {
            // An exact type match is returned without any conversion.
            return (T)bean.Data;
        }
        else if (bean.Data != null)
        {

            #region 基础
            if (typeInt == typeof(T))
            {
                // If Data decoded as a long 5 but int is requested, its text "5" parses to 5; text
                // that fails to parse gives 0, because the TryParse result is ignored.
                int.TryParse(bean.Data.ToString(), out int value);
                return (T)(object)value;
            }
            if (typeLong == typeof(T))
            {
                long.TryParse(bean.Data.ToString(), out long value);
                return (T)(object)value;
            }
            if (typeByte == typeof(T))
            {
                byte.TryParse(bean.Data.ToString(), out byte value);
                return (T)(object)value;
            }
            if (typeFloat == typeof(T))
            {
                float.TryParse(bean.Data.ToString(), out float value);
                return (T)(object)value;
            }
            if (typeDouble == typeof(T))
            {
                double.TryParse(bean.Data.ToString(), out double value);
                return (T)(object)value;
            }
            #endregion

            #region 数组
            if (typeDoubleArray == typeof(T))
            {
                // Array types decode Data's string form again with DecodeJson; for example, text
                // "[1,2]" yields a two-element array.
                double[] value = bean.Data.ToString().DecodeJson<double[]>();
                return (T)(object)value;
            }
            if (typeLongArray == typeof(T))
            {
                long[] value = bean.Data.ToString().DecodeJson<long[]>();
                return (T)(object)value;
            }
            if (typeIntArray == typeof(T))
            {
                int[] value = bean.Data.ToString().DecodeJson<int[]>();
                return (T)(object)value;
            }
            if (typeFloatArray == typeof(T))
            {
                float[] value = bean.Data.ToString().DecodeJson<float[]>();
                return (T)(object)value;
            }
            if (typeByteArray == typeof(T))
            {
                byte[] value = bean.Data.ToString().DecodeJson<byte[]>();
                return (T)(object)value;
            }
            #endregion

        }
        // Any other type that is not already T, and a null value, come back as default.
        return default(T);
    }
}
