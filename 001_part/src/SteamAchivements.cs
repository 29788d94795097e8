using UnityEngine;
using Steamworks;

/// <summary>
/// The game's side of Steam stats and achievements: adds to stats and counts the current run;
/// does nothing while Steam is not initialized.
/// </summary>
public class SteamAchivements : MonoBehaviour
{
    public static SteamAchivements Instance { get { return instance; } }
    static SteamAchivements instance = null;

    // the names are the Steam stat ids
    public enum StatId
    {
        STEAM_STATS_ID,                 // unlocked doodlers
        STAT_MATCHES,                   // matches bought
        LEVEL_TOTAL_MATCHES_GATHERED,
        NumberOfBoosterActivation,
        NumberOfDeaths,
        NumberOfDeathByFalling,
        greenBeansAmount,
        GereenBeansSoldByPlayer,
        st_boughtUpgrade,
        totalGoldBeansCollected,
        totalGreenBeansCollected
    }

    // Run counters, cleared by ResetStatsBeforeRun.
    public int numberOfMatchesInRun;
    public int numberOfHitsInRun;
    public int numberOfDeathsInRun;
    public int numberOfGreenBeansCollected;
    public int numberOfGreenBeansInLevel;
    public int numberOfGoldBeansCollected;
    public bool endOfRun;

    bool easy;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    public void AddSteamStat(StatId stat, int amount)
    {
        if (!SteamManager.Initialized)
            return;

        int value;
        SteamUserStats.GetStat(stat.ToString(), out value);
        SteamUserStats.SetStat(stat.ToString(), value + amount);
        SteamUserStats.StoreStats();
    }

    public void ResetStatsBeforeRun()
    {
        numberOfMatchesInRun = 0;
        numberOfHitsInRun = 0;
        numberOfDeathsInRun = 0;
        numberOfGreenBeansCollected = 0;
        numberOfGreenBeansInLevel = 0;
        numberOfGoldBeansCollected = 0;
        endOfRun = false;
    }

    public void SetDifficulty(bool _easy)
    {
        easy = _easy;
    }

    /// <summary>
    /// Sets the achievements that the finished run earned; before the end of a run nothing is set.
    /// </summary>
    public void CheckIfAchievementComplete()
    {
        if (!SteamManager.Initialized || !endOfRun)
            return;

        if (numberOfGreenBeansInLevel > 0 && numberOfGreenBeansCollected >= numberOfGreenBeansInLevel)
            SteamUserStats.SetAchievement("ACH_ALL_BEANS_IN_LEVEL");
        if (numberOfHitsInRun == 0)
            SteamUserStats.SetAchievement("ACH_NO_HITS");
        if (numberOfDeathsInRun == 0)
            SteamUserStats.SetAchievement("ACH_NO_DEATHS");
        if (numberOfMatchesInRun == 0)
            SteamUserStats.SetAchievement("ACH_NO_MATCHES");
        if (!easy)
            SteamUserStats.SetAchievement("ACH_HARDER_LEVEL");
        SteamUserStats.StoreStats();
    }
}
