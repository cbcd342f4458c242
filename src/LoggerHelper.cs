using System;
using UnityEngine;

/*UnityEngine.Debug的简单封装*/
public class LoggerHelper
{
    /// <summary>
    /// Show is false and never changes in this class, so every method here currently logs nothing.
    /// </summary>
    static bool show=false;

    /// <summary>
    /// 输出错误信息红色的
    /// </summary>
    /// <param name="error"></param>
    public static void Error(string error)
    {
        if (show)
        {
            UnityEngine.Debug.LogError(error);
        }
    }

    /// <summary>
    /// 黑色的
    /// </summary>
    /// <param name="v"></param>
    public static void Debug(string v)
    {
        if (show)
        {
            UnityEngine.Debug.Log(v);
        }
    }

    /// <summary>
    /// 异常
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="path"></param>
    public static void Except(Exception ex,string path)
    {
        if (show)
        {
            UnityEngine.Debug.LogException(ex);
            UnityEngine.Debug.Log(path);
        }
        
    }

    /// <summary>
    ///  黄色 警告 请注意
    /// </summary>
    /// <param name="v"></param>
    public static void Warning(string v)
    {
        if (show)
        {
            UnityEngine.Debug.LogWarning(v);
        }
    }
}
