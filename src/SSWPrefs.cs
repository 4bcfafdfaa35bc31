/*
 * Namespaces PlayerPrefs entries by an app id. Each typed get, set and DeleteKey call prefixes the
 * key with sswAppid and an underscore, so "coin" under id A is stored as "A_coin". Init sets that
 * id and a static flag. Until Init runs, every other call logs an error and does nothing or
 * returns 0, 0.0f or an empty string. The state is static, so the most recent Init decides the
 * prefix for all callers.
 */
using UnityEngine;
public class SSWPrefs
{
    private static bool hasInited = false;
    public static string sswAppid = "10000";
    public static void Init(string sswAppid)
    {
        SSWPrefs.sswAppid = sswAppid;
        hasInited = true;
    }
    private static bool checkInit()
    {
        if (!hasInited)
        {
            Debug.LogError("请先初始化随身玩id,在使用SSWPrefs之前先调用SSWPrefs.Init(\"sswappid\")");
            return false;
        }
        return true;
    }
    public static void SetInt(string key, int value)
    {
        if (!checkInit())
        {
            return;
        }
        PlayerPrefs.SetInt(sswAppid + "_" + key, value);
    }
    public static void SetFloat(string key, float value)
    {
        if (!checkInit())
        {
            return;
        }
        PlayerPrefs.SetFloat(sswAppid + "_" + key, value);
    }
    public static void SetString(string key, string value)
    {
        if (!checkInit())
        {
            return;
        }
        PlayerPrefs.SetString(sswAppid + "_" + key, value);
    }
    public static int GetInt(string key, int defaultValue)
    {
        if (!checkInit())
        {
            return 0;
        }
        // Unlike the one-argument overload, this returns defaultValue for a missing key. Before
        // Init, both overloads return 0, whatever defaultValue is.
        return PlayerPrefs.GetInt(sswAppid + "_" + key, defaultValue);
    }
    public static int GetInt(string key)
    {
        if (!checkInit())
        {
            return 0;
        }
        return PlayerPrefs.GetInt(sswAppid + "_" + key);
    }
    public static float GetFloat(string key, float defaultValue)
    {
        if (!checkInit())
        {
            return 0.0f;
        }
        return PlayerPrefs.GetFloat(sswAppid + "_" + key, defaultValue);
    }
    public static float GetFloat(string key)
    {
        if (!checkInit())
        {
            return 0.0f;
        }
        return PlayerPrefs.GetFloat(sswAppid + "_" + key);
    }
    public static string GetString(string key, string defaultValue)
    {
        if (!checkInit())
        {
            return string.Empty;
        }
        return PlayerPrefs.GetString(sswAppid + "_" + key, defaultValue);
    }
    public static string getString(string key)
    {
        if (!checkInit())
        {
            return string.Empty;
        }
        return PlayerPrefs.GetString(sswAppid + "_" + key);
    }
    public static void DeleteKey(string key)
    {
        if (!checkInit())
        {
            return;
        }
        PlayerPrefs.DeleteKey(sswAppid + "_" + key);
    }
    public static void DeleteAll()
    {
        if (!checkInit())
        {
            return;
        }
        // This removes every PlayerPrefs entry, not just those under the current prefix.
        PlayerPrefs.DeleteAll();
    }
    public static void Save()
    {
        if (!checkInit())
        {
            return;
        }
        PlayerPrefs.Save();
    }
}
