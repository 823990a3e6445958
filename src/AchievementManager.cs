/*
 * Loads achievement definitions from the game datasheet and tracks each one through pending, in
 * process and completed lists kept in the shared AchieveVar. Initialize sets the singleton and
 * reads either the "Achievement Data" or the "Achievement Data 2" sheet, depending on
 * OptionManager.stage. It then marks achievements revealed by "Default" as pending.
 * checkForAchievements runs every achievement's own processing and records which ones changed.
 * getNewCompletedList reads that record without changing it, and finishProcessList finishes the
 * completed ones and moves them out of pending. checkForRevealed adds achievements to pending once
 * their reveal check passes.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System;

public class AchievementManager : MonoBehaviour
{
    private static AchievementManager _selfRef;
    public static AchievementManager selfRef
    {
        get
        {
            return _selfRef;
        }
    }

    private AchieveVar _var;
    public AchieveVar var
    {
        get
        {
            return _var;
        }
    }

    /// <summary>
    /// This uses the dictionary indexer, so an id that was not loaded from the datasheet throws
    /// KeyNotFoundException.
    /// </summary>
    public AchievementObj getAchievementObj(string id)
    {

        return _var._allAchievementList[id];
    }

    /// <summary>
    /// An index at or past the end returns string.Empty instead of throwing. For example, with 3
    /// pending ids, index 3 gives string.Empty.
    /// </summary>
    public string getPendingIdAt(int index)
    {
        if (index >= _var._pendingAchievementList.Count)
        {
            return string.Empty;
        }

        return _var._pendingAchievementList[index];
    }

    public int getPendingCount()
    {
        return _var._pendingAchievementList.Count;
    }

    public string getAchieveLongDesc(string id)
    {
        return getAchievementObj(id).longDesc;
    }

    public string getAchieveHint(string id)
    {
        return getAchievementObj(id).hint;
    }

    public string getAchieveReward(string id)
    {
        return getAchievementObj(id).reward;
    }

    /// <summary>
    /// Reads only the process list built by the last checkForAchievements call and changes nothing.
    /// finishProcessList applies the same reduceAndComplete test and then finishes those
    /// achievements.
    /// </summary>
    public List<string> getNewCompletedList()
    {
        List<string> ret = new List<string>();
        for (int i = 0; i < _var._processList.Count; i++)
        {
            AchievementObj achievement = _var._allAchievementList[_var._processList[i]];
            if (achievement.achieveStatus == AchievementObj.AchieveStat.reduceAndComplete)
            {
                ret.Add(achievement.id);
            }
        }

        return ret;
    }

    /// <summary>
    /// Each row becomes one AchievementObj keyed by its id, plus a saved-state object built from
    /// it. A duplicate id in the sheet makes Dictionary.Add throw.
    /// </summary>
    private void getDataFromDataSheet()
    {
        JObject datasheet = DatasheetManager.getGameData();

        JArray achievementRows = (JArray)datasheet["Achievement Data"];
        foreach (JObject row in achievementRows.Children<JObject>())
        {
            AchievementObj achievement = new AchievementObj(row);

            _var._allAchievementList.Add(achievement.id, achievement);

            AchievementSavedObj savedAchievement = new AchievementSavedObj();
            savedAchievement.saveData(achievement);
            _var._achievementSavedList.Add(savedAchievement);
        }
    }

    /// <summary>
    /// Identical to getDataFromDataSheet except that it reads the "Achievement Data 2" sheet, which
    /// Initialize chooses when OptionManager.stage is 2.
    /// </summary>
    private void getDataFromDataSheet2()
    {
        JObject datasheet = DatasheetManager.getGameData();

        JArray achievementRows = (JArray)datasheet["Achievement Data 2"];
        foreach (JObject row in achievementRows.Children<JObject>())
        {
            AchievementObj achievement = new AchievementObj(row);

            _var._allAchievementList.Add(achievement.id, achievement);

            AchievementSavedObj savedAchievement = new AchievementSavedObj();
            savedAchievement.saveData(achievement);
            _var._achievementSavedList.Add(savedAchievement);
        }
    }

    private void startUpLists()
    {
        foreach (string id in _var._allAchievementList.Keys)
        {
            AchievementObj achievement = _var._allAchievementList[id];
            // An achievement starts pending only when its reveal list is exactly the one entry
            // "Default". setIsAdded stops checkForRevealed from adding it again.
            if (achievement.revealedByIdList.Count == 1 && achievement.revealedByIdList[0].Equals("Default"))
            {
                _var._pendingAchievementList.Add(id);
                achievement.setIsAdded(true);
            }
        }
    }

    /// <summary>
    /// Clears the process list before each pass. An achievement whose processing returns na or
    /// complete is left out, so the list holds only those whose status changed in this pass.
    /// </summary>
    public void checkForAchievements()
    {
        _var._processList.Clear();

        foreach (string id in _var._allAchievementList.Keys)
        {
            AchievementObj achievement = _var._allAchievementList[id];
            AchievementObj.AchieveStat status = achievement.processAchievement();

            if (status != AchievementObj.AchieveStat.na && status != AchievementObj.AchieveStat.complete)
            {
                _var._processList.Add(achievement.id);
            }
        }
    }

    /// <summary>
    /// Completed ids are gathered before the lists are changed. The second loop then records each
    /// one as completed and removes it from pending if it is there.
    /// </summary>
    public void finishProcessList()
    {
        List<string> completed = new List<string>();
        for (int i = 0; i < _var._processList.Count; i++)
        {
            AchievementObj achievement = _var._allAchievementList[_var._processList[i]];
            if (achievement.achieveStatus == AchievementObj.AchieveStat.reduceAndComplete)
            {
                completed.Add(_var._processList[i]);
                achievement.finishAchievement();
            }
        }

        for (int i = 0; i < completed.Count; i++)
        {
            _var._completedList.Add(completed[i]);

            if (_var._pendingAchievementList.Contains(completed[i]))
            {
                _var._pendingAchievementList.Remove(completed[i]);
            }
        }
    }

    public void checkForRevealed()
    {
        foreach (string id in _var._allAchievementList.Keys)
        {
            AchievementObj achievement = _var._allAchievementList[id];

            // Achievements already pending, from startUpLists or an earlier call, are skipped, so
            // no id enters the pending list twice.
            if(achievement.isAdded)
            {
                continue;
            }

            if (achievement.checkIfRevealed())
            {
                _var._pendingAchievementList.Add(achievement.id);
                achievement.setIsAdded(true);
            }
        }
    }

    public void Initialize()
    {
        // The singleton and a fresh AchieveVar must exist before loading, because both sheet
        // loaders and startUpLists write into _var.
        _selfRef = this;
        _var = new AchieveVar();
        _var.init();

        
        if (OptionManager.stage != 2)
        {
            getDataFromDataSheet();
        }
        else
        {
            getDataFromDataSheet2();
        }
        

        startUpLists();
    }
}
