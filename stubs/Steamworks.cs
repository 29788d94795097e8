// Stand-in for Steamworks.NET (SteamManager, SteamUtils, SteamUserStats): a plain stand-in; Steam's presence and UI language come
// from environment variables, stats and achievements are kept in memory.
using System;
using System.Collections.Generic;

public static class SteamManager
{
    // STEAM_RUNNING unset means Steam runs; "0" or "false" means it does not.
    public static bool Initialized
    {
        get
        {
            var v = Environment.GetEnvironmentVariable("STEAM_RUNNING");
            return v == null || (v != "0" && !v.Equals("false", StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Steamworks
{
    public static class SteamUtils
    {
        public static string GetSteamUILanguage() => Environment.GetEnvironmentVariable("STEAM_UI_LANGUAGE") ?? "english";
    }

    // Every call fails (false) while Steam is not running; a stat never set reads 0.
    public static class SteamUserStats
    {
        // Host read-back: what the game has set, and how often it stored.
        public static readonly Dictionary<string, int> IntStats = new Dictionary<string, int>();
        public static readonly Dictionary<string, float> FloatStats = new Dictionary<string, float>();
        public static readonly Dictionary<string, bool> Achievements = new Dictionary<string, bool>();
        public static int StoreCount;

        public static bool SetStat(string pchName, int nData) { if (!SteamManager.Initialized) return false; IntStats[pchName] = nData; return true; }
        public static bool SetStat(string pchName, float fData) { if (!SteamManager.Initialized) return false; FloatStats[pchName] = fData; return true; }
        public static bool GetStat(string pchName, out int pData) { IntStats.TryGetValue(pchName, out pData); return SteamManager.Initialized; }
        public static bool GetStat(string pchName, out float pData) { FloatStats.TryGetValue(pchName, out pData); return SteamManager.Initialized; }
        public static bool SetAchievement(string pchName) { if (!SteamManager.Initialized) return false; Achievements[pchName] = true; return true; }
        public static bool StoreStats() { if (!SteamManager.Initialized) return false; StoreCount++; return true; }
    }
}
