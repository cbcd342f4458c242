/*
 * Extension methods that let any value be logged to the Unity console as an error, debug line or
 * warning. Each entry is the short local time, a tab, and the arguments serialized by
 * Utils.ToJson, and all output is gated by the show flag.
 */
using System;
using UnityEngine;

public static class Log
{
    static bool show = true;

    public static void Error(this object val, params object[] error)
    {
        // With extra arguments, the value and the array are passed as two elements, so the JSON
        // holds the value followed by a nested array; with none, only the value is serialized.
        if (error.Length != 0)
        {
            Errors(val, error);
        }
        else
        {
            Errors(val);
        }
    }

    public static void Errors(params object[] error)
    {
        if (show)
        {
            UnityEngine.Debug.LogError(DateTime.Now. ToShortTimeString() + "\t" + Utils.ToJson(error));
        }
    }

    public static void Debug(this object val, params object[] error)
    {
        if (error.Length != 0)
        {
            Debugs(val, error);
        }
        else
        {
            Debugs(val);
        }
    }

    public static void Debugs(params object[] v)
    {
        if (show)
        {
            UnityEngine.Debug.Log(System.DateTime.Now.ToShortTimeString() + "\t" + Utils.ToJson(v));
        }
    }

    public static void Warning(this object val, params object[] error)
    {
        if (error.Length != 0)
        {
            Warnings(val, error);
        }
        else
        {
            Warnings(val);
        }
    }

    public static void Warnings(params object[] v)
    {
        if (show)
        {
            UnityEngine.Debug.LogWarning(DateTime.Now.ToShortTimeString() + "\t" + Utils.ToJson(v));
        }
    }

}
