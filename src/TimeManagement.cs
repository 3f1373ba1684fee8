using System;
using System.Globalization;
using ELVAVAN;
using UnityEngine;

/// <summary>
/// The in-game clock, on MainController's GameObject. MainController.OpenLandingPage enables it
/// when a game starts or continues. It starts on the morning of the first case mail, and it moves only
/// when the player spends time: reading in calls, stat-checked tasks, studying, fast-forward and
/// the day between two cases all go through AddMinutes. Every change is saved at once to
/// appConfig.txt, so a continued game and the backups made after a case keep the clock.
/// </summary>
public class TimeManagement : MonoBehaviour
{
    /// <summary>
    /// The start of the player's first day, after the first case mail, which TutorialController.Step0
    /// dates "03/13/2279 08:52": that mail has arrived when the tutorial starts, and a mail sent
    /// before the clock has moved is still newer than it.
    /// </summary>
    private static readonly DateTime StartDate = DateTime.ParseExact("03/13/2279 09:00", "MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);

    /// <summary>
    /// The clock is saved as the number of minutes spent since StartDate. TXTReader splits a line at
    /// every ':', so a date with "HH:mm" in it cannot be stored as a value.
    /// </summary>
    private const string SpentMinutesKey = "SpentMinutes";

    private const int MinutesPerCheck = 30;
    private const int MinutesPerLevel = 15;

    private int spentMinutes;

    /// <summary>
    /// The minutes of the last AddMinutes call. The study texts show it; for example, 135 reads
    /// "2 hours 15 minutes".
    /// </summary>
    public int last_wasted_time;

    public DateTime CurrentDate
    {
        get { return StartDate.AddMinutes(spentMinutes); }
    }

    /// <summary>
    /// Reads the saved time. A new game has no saved time and starts at StartDate.
    /// </summary>
    private void OnEnable()
    {
        spentMinutes = 0;
        last_wasted_time = 0;
        if (IOHelper.FileExists(Globals.appConfigPath, Globals.appConfigFileName))
        {
            // TryParse leaves 0 when the key is missing.
            int.TryParse(TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, SpentMinutesKey, ":"), out spentMinutes);
        }
    }

    /// <summary>
    /// Does nothing while the clock is disabled. Before the game starts the saved time has not been
    /// read, so a save at that point would overwrite it.
    /// </summary>
    public void AddMinutes(int minutes)
    {
        if (!enabled)
            return;

        spentMinutes += minutes;
        last_wasted_time = minutes;

        string value = spentMinutes.ToString(CultureInfo.InvariantCulture);
        // SetLine only rewrites a line that is already there, so the first save appends the key.
        if (IOHelper.FileExists(Globals.appConfigPath, Globals.appConfigFileName)
            && TXTReader.GetAllKeys(Globals.appConfigPath, Globals.appConfigFileName, ":").Contains(SpentMinutesKey))
        {
            TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, SpentMinutesKey, value, ":");
        }
        else
        {
            TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, SpentMinutesKey, value, ":");
        }
    }

    /// <summary>
    /// The minutes a task of this rule group takes, whether it succeeds or not. CharacterSheet rolls
    /// every check in the group, so each check costs time. A check costs 30 minutes, plus 15 for
    /// each level of difficulty. The difficulty is the minimum stat it asks for less the bonus on
    /// its roll, and it is never below 0. For example, minVal 6 with modifier -1 takes
    /// 30 + 7 * 15 = 135 minutes.
    /// </summary>
    public int BasicTaskTime(StatCheckRuleGroupEntity ruleGroup)
    {
        int minutes = 0;
        foreach (StatCheckRuleEntity rule in ruleGroup.StatChecks)
        {
            float level = Mathf.Max(0f, rule.minVal - rule.modifier);
            minutes += MinutesPerCheck + Mathf.RoundToInt(MinutesPerLevel * level);
        }
        return minutes;
    }
}
