/*
 * Loads the objective definitions from the datasheet's "Objective Data" array into five fields
 * matched by id, then sets which are unlocked for the current stage. Other code reads them through
 * getObjectiveObj or asks checkCompletedObjective which one the simulation state meets. Initialize
 * must run first, since it sets selfRef and loads the data.
 */
using TGASDKDalnonexPathtoMonopoly.Event;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ObjectiveManager : MonoBehaviour
{
    public static readonly string MainObjId = "OBJ001";
    public static readonly string MarketShareId = "OBJ002";
    public static readonly string TechnologyPatId = "OBJ003";
    public static readonly string SupplyMonopolyId = "OBJ004";
    public static readonly string MaximumProfitsId = "OBJ005";

    private static ObjectiveManager _selfRef;
    public static ObjectiveManager selfRef
    {
        get { return _selfRef; }
    }

    private ObjectiveObj _mainObjective;
    private ObjectiveObj _80MarketShare;
    private ObjectiveObj _technologyPatent;
    private ObjectiveObj _supplyMonopoly;
    private ObjectiveObj _maximumProfits;

    /// <summary>
    /// Returns null for an id not among the five constants.
    /// </summary>
    public ObjectiveObj getObjectiveObj(string id)
    {
        if (id == MainObjId) { return _mainObjective; }
        if (id == MarketShareId) { return _80MarketShare; }
        if (id == TechnologyPatId) { return _technologyPatent; }
        if (id == SupplyMonopolyId) { return _supplyMonopoly; }
        if (id == MaximumProfitsId) { return _maximumProfits; }
        return null;
    }

    /// <summary>
    /// Checks in a fixed order and returns the first match: market share of 80 or more beats a
    /// patent monopoly, which beats an ownership monopoly, so with both monopolies only the patent
    /// objective comes back. Returns null when none holds.
    /// </summary>
    public ObjectiveObj checkCompletedObjective()
    {
        ObjectiveObj completed = null;

        if (SimManager.selfRef.var.getMarketSharePercentage >= 80)
        {
            completed = _80MarketShare;
        }
        else if (SimManager.selfRef.var._patentMonopoly)
        {
            completed = _technologyPatent;
        }
        else if (SimManager.selfRef.var._ownershipMonopoly)
        {
            completed = _supplyMonopoly;
        }
        return completed;
    }

    /// <summary>
    /// Rows with an unknown id are ignored and a repeated id replaces the earlier one; an id
    /// missing from the sheet leaves its field null.
    /// </summary>
    private void getDataFromDataSheet()
    {
        JObject datasheet = DatasheetManager.getGameData();

        JArray gameData = (JArray)datasheet["Objective Data"];

        foreach (JObject child in gameData.Children<JObject>())
        {
            ObjectiveObj obj = new ObjectiveObj(child);
            if (obj._id == MainObjId) { _mainObjective = obj; }
            else if (obj._id == MarketShareId) { _80MarketShare = obj; }
            else if (obj._id == TechnologyPatId) { _technologyPatent = obj; }
            else if (obj._id == SupplyMonopolyId) { _supplyMonopoly = obj; }
            else if (obj._id == MaximumProfitsId) { _maximumProfits = obj; }
        }
    }

    public void Initialize()
    {
        if (Toolbox.Instance.completedInitialize)
            return;

        _selfRef = this;

        getDataFromDataSheet();

        // Stage 2 unlocks only maximum profits and leaves the other flags as loaded, and a stage
        // other than 1 or 2 keeps the sheet values. Each objective set here must have been found
        // in the sheet, or this throws NullReferenceException.
        int stage = OptionManager.stage;
        if (stage == 1)
        {
            _mainObjective._unlocked = 1;
            _80MarketShare._unlocked = 1;
            _technologyPatent._unlocked = 0;
            _supplyMonopoly._unlocked = 0;
        }
        else if (stage == 2)
        {
            _maximumProfits._unlocked = 1;
        }
    }
}
