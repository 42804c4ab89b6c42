/*
 * Static wrapper over PlayerPrefs that prefixes every key with mem_, so the name level is stored
 * under mem_level. When a key is absent, getters return the supplied default: an empty string, or
 * -1 for ints and floats.
 */
using UnityEngine;

public class Memory_Tool
{
    private static string pathpar = "mem_";

    public static void ClearMemory()
    { 
		// Deletes every PlayerPrefs key, including those not written through this class.
		PlayerPrefs.DeleteAll();
    }

    //清除指定数据
	public static void ClearMemory(string name)
	{
		string path = pathpar + name;
		// Missing keys are skipped, so clearing an absent name does nothing.
		if (PlayerPrefs.HasKey(path))
		{
			PlayerPrefs.DeleteKey(path);
		}
	}

    public static bool HasMemory(string name)
    {
        string path = pathpar + name;
        return PlayerPrefs.HasKey(path);
    }

    #region 加数据
    public static void SetString(string name, string value)
    {
        string path = pathpar + name;
        PlayerPrefs.SetString(path, value);
    }

    public static string GetString(string name, string defaultvalue = "")
    {
        string path = pathpar + name;
        if (PlayerPrefs.HasKey(path))
        {
            return PlayerPrefs.GetString(path);
        }
        else
        {
            return defaultvalue;
        }

    }
    public static void SetInt(string name, int value)
    {
        string path = pathpar + name;
        PlayerPrefs.SetInt(path, value);

    }
    /// <summary>
    /// With the -1 default, a stored -1 looks the same as a missing key; HasMemory tells them
    /// apart.
    /// </summary>
    public static int GetInt(string name, int defaultvalue = -1)
    {
        string path = pathpar + name;
        if (PlayerPrefs.HasKey(path))
        {
            return PlayerPrefs.GetInt(path);
        }
        else
        {
            return defaultvalue;
        }

    }

    /// <summary>
    /// 存储浮点数据
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    public static void SetFloat(string name, float value)
    {
        string path = pathpar + name;
        PlayerPrefs.SetFloat(path, value);
    }
    public static float GetFloat(string name, float defaultvalue = -1)
    {
        string path = pathpar + name;
        if (PlayerPrefs.HasKey(path))
        {
            return PlayerPrefs.GetFloat(path);
        }
        else
        {
            return defaultvalue;
        }

    }
    #endregion
}
