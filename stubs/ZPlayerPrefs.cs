// Stand-in for ZPlayerPrefs, the outside script for encrypted player preferences: it does not
// encrypt, and keeps each value in the engine stand-in's PlayerPrefs under the same key.
using UnityEngine;

public static class ZPlayerPrefs
{
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
