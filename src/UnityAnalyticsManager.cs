/*
 * Holds the event and parameter names for action, achievement and red-flag analytics, with one
 * capture method for each kind. All three capture methods have empty bodies, so calling them
 * records nothing and the name constants serve only as data here.
 */
using UnityEngine;

public static class UnityAnalyticsManager
{
    public static readonly string ActionEventName = "actionDoneEv";
    public static readonly string AchieveEventName = "achieveEv";
    public static readonly string RedFlagEventName = "redFlagEv";

    public static readonly string TurnPrefix = "Turn_";
    public static readonly string ActionNameParm = "actionName";
    public static readonly string ActionTurnParm = "actionTurn";

    public static readonly string AchieveNameParm = "achieveName";
    public static readonly string AchieveTurnParm = "achieveTurn";

    public static readonly string RedFlagNameParm = "redFlagName";
    public static readonly string RedFlagTurnParm = "redFlagTurnNum";
    public static readonly string RedFlagStatParm = "redFlagStat";

    public static void CaptureAction(string actname, int turnNo)
    {
    }

    public static void CaptureAchievement(string achieveName, int turnNo)
    {
    }

    public static void CaptureRedFlags(string flagName, int turnNo, string stat)
    {
    }
}
