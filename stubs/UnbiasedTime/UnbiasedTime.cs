// Stand-in for the UnbiasedTime plugin (a cheat-proof clock; here the machine's clock).
using System;
using UnityEngine;

/// <summary>Now is the machine's clock; timestamps are kept in PlayerPrefs as ticks.</summary>
public class UnbiasedTime
{
    private static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get { if (instance == null) instance = new UnbiasedTime(); return instance; }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }

    public static DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long ticks;
        if (long.TryParse(PlayerPrefs.GetString(key, ""), out ticks)) return new DateTime(ticks);
        return defaultValue;
    }

    public static void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.Ticks.ToString());
    }
}
