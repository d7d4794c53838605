// Replacement for the community PlayerPrefsX script: only the bool array calls, each slot kept as '1' or '0'
// in one PlayerPrefs string.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        string stored = PlayerPrefs.GetString(key, null);
        if (stored == null) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
        return Array.ConvertAll(stored.ToCharArray(), slot => slot == '1');
    }

    public static void SetBoolArray(string key, bool[] array)
    {
        PlayerPrefs.SetString(key, new string(Array.ConvertAll(array, slot => slot ? '1' : '0')));
    }
}
