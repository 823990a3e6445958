/*
 * Holds one cafe simulation's live numbers and the defaults they start from, and saves them to
 * PlayerPrefs. getDataFromDataSheet or getDataFromDataSheet2 fills the _default fields from the
 * game datasheet. initDefaultValues or initDefaultValues2 then copies them into the live fields,
 * which the market-share members read. saveData and loadData use the same PrefConst keys in the
 * same pairs, so a field added to one must be added to the other. _changedData must already be set
 * before either is called, since both go through its changedDataList.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using MonopolyCafe;
using MiniJSON;

public class SimVar {
    //BOOL
	public bool _patentMonopoly = false;
	public bool _ownershipMonopoly = false;
    public bool _isSimulating = false;
    public bool _isEndGame = false;
    public bool _doingInfoDialougue = false;
    public bool _hasBegan = false;
    /// <summary>
    /// _maximumProfits, _demandIncreased and _supplyIncreased are neither saved nor loaded.
    /// </summary>
    public bool _maximumProfits = false;
    
    /// <summary>
    /// Starts at 1, but loadData sets it from GetInt, which gives 0 when the key was never saved.
    /// </summary>
    public int _stage = 1;
    public string _cafeName;
    public int _turnNum;
    /// <summary>
    /// Money and the other long fields are saved as strings, since PlayerPrefs stores only int,
    /// float and string.
    /// </summary>
    public long _money;
    public int _individualSupplyOutput;
    public int _totalSupplyOutput;
    public long _cashAtStartOfYear;
    public int _individualDemand;
    public int _totalDemand;
    public int _price;
    public int _individualLabour;
    public int _totalLabour;
    public int _costPerLabour;
    public int _individualMaxLabour;
    public int _totalMaxLabour;
    public int _store;
    public int _upkeepPerStore;
    public int _consumerHappiness;
    public bool _demandIncreased = false;
    public bool _supplyIncreased = false;
    public int _labourUpkeep;
    public int _storeUpkeep;
    public int _otherCosts;
    public int _revenue;
    public int _profit;
    public long _moneyRevenue;
    public int _toSell;
    public int _totalCosts;
    public string _actionPlayed;
    /// <summary>
    /// These collections are not created here. They stay null until other code or loadData assigns
    /// them, and saveData serializes whatever they hold.
    /// </summary>
    public List<GameVar> _previousTurnData;
    public GameVar _previousData;
    public ChangedData _changedData;
    public List<int> _yearlyProfit;
    public int _totalMarketShare;
    /// <summary>
    /// Maps each competitor name to that competitor's demand; initDefaultValues fills it with a
    /// copy of _defaultCompeteDemand.
    /// </summary>
    public Dictionary<string, int> _competeDemandList;

    // Default Values
    public string _defaultCafeName;
    public int _defaultYear = 1;
    public long _defaultMoney;
    public int _defaultSupplyOutput;
    public int _defaultOutputPerLabour;
    public int _defaultLabour;
    public int _defaultMaxLabour;
    public int _defaultCostPerLabour;
    public int _defaultUpkeepPerStore;
    public int _defaultDemand;
    public Dictionary<string, int> _defaultCompeteDemand;
    public int _defaultPrice;
    public int _defaultConsumerHappiness;

    /// <summary>
    /// Only grows: initializeCompetitorKeys appends to it and nothing in this class clears it.
    /// </summary>
    public List<string> _competitorsKey = new List<string>();

    public bool doingInfoDialougue() {
        return _doingInfoDialougue;
    }

    /// <summary>
    /// Takes the larger of total demand and total supply as a share of the cached
    /// _totalMarketShare, times 100, truncated. With demand 300, supply 200 and _totalMarketShare
    /// 800, the result is 300 / 800 * 100 = 37.5, returned as 37. The cached total is not
    /// recomputed here, so refresh it with getTotalMarketShare after demand, supply or competitors
    /// change.
    /// </summary>
    public int getMarketSharePercentage
    {
        get
        {
            if (_totalDemand > _totalSupplyOutput){
                return (int)(_totalDemand / (float)_totalMarketShare * 100);
            } else {
                return  (int)(_totalSupplyOutput / (float)_totalMarketShare * 100);
            }
        }
    }

    /// <summary>
    /// Adds the player's larger of demand and supply to every competitor demand above zero; zero
    /// and negative entries are skipped. With demand 300, supply 200 and competitors {A: 500, B: 0,
    /// C: -50}, the total is 300 + 500 = 800. Needs _competeDemandList to be set.
    /// </summary>
    public int getTotalMarketShare() {
        int total = 0;
        if (_totalDemand > _totalSupplyOutput){
            total += _totalDemand;
        } else {
            total += _totalSupplyOutput;
        }
        foreach (string key in _competeDemandList.Keys) {
            if (_competeDemandList[key] > 0)
            {
                total += _competeDemandList[key];
            }
        }
        return total;
    }

    public int getMarketShare
    {
        get
        {
            // This is the same larger-of-two value that getTotalMarketShare counts for the player.
            // On a tie both sides are equal, so either branch gives the same number.
            return (_totalSupplyOutput > _totalDemand) ? _totalSupplyOutput : _totalDemand;
        }
    }

    /// <summary>
    /// Must follow getDataFromDataSheet, which sets _defaultCompeteDemand and calls
    /// LaborData.Awake. Individual and total fields start equal, the store count is 1, and
    /// start-of-year cash equals the starting money. Supply comes from LaborData.getSupply of the
    /// labour count, not from _defaultSupplyOutput. The competitor map is copied so later changes
    /// leave the defaults intact. The market-share total is computed last because it reads the
    /// values set above.
    /// </summary>
    public void initDefaultValues() {
        _cafeName = _defaultCafeName;
        _money = _defaultMoney;
        _cashAtStartOfYear = _money;
        _individualLabour = _defaultLabour;
        _totalLabour = _defaultLabour;
        _individualMaxLabour = _defaultMaxLabour;
        _totalMaxLabour = _defaultMaxLabour;
        _costPerLabour = _defaultCostPerLabour;
        _upkeepPerStore = _defaultUpkeepPerStore;
        _store = 1;
        _totalDemand = _defaultDemand;
        _individualDemand = _defaultDemand;
        _competeDemandList = new Dictionary<string, int>(_defaultCompeteDemand);
        _price = _defaultPrice;
        _totalSupplyOutput = LaborData.getSupply(_totalLabour);
        _individualSupplyOutput = LaborData.getSupply(_totalLabour);
        _consumerHappiness = _defaultConsumerHappiness;
        _totalMarketShare = this.getTotalMarketShare();
    }

    /// <summary>
    /// A smaller reset that pairs with getDataFromDataSheet2. It leaves the individual fields,
    /// price, store count, start-of-year cash and competitor map as they were, and takes supply
    /// straight from _defaultSupplyOutput.
    /// </summary>
    public void initDefaultValues2() {
        _cafeName = _defaultCafeName;
        _money = _defaultMoney;
        _totalLabour = _defaultLabour;
        _totalMaxLabour = _defaultMaxLabour;
        _costPerLabour = _defaultCostPerLabour;
        _upkeepPerStore = _defaultUpkeepPerStore;
        _totalDemand = _defaultDemand;
        _totalSupplyOutput = _defaultSupplyOutput;
        _consumerHappiness = _defaultConsumerHappiness;
    }

    /// <summary>
    /// Appends the current competitor names without clearing first, so each extra call adds the
    /// names again.
    /// </summary>
    public void initializeCompetitorKeys() {
        foreach (string compName in _competeDemandList.Keys) {
            _competitorsKey.Add(compName);
        }
    }

    /// <summary>
    /// Each row overwrites every default, so with several rows the last one wins. Sheet columns use
    /// the spelling Labor while the fields use Labour. int.Parse and long.Parse throw on text that
    /// is not a whole number. LaborData.Awake runs once, after all rows have been read.
    /// </summary>
    public void getDataFromDataSheet() {
		JObject data = DatasheetManager.getGameData();
		JArray items = (JArray)data["Sim Data"];
		foreach(JObject item in items.Children<JObject>()) {
			_defaultCafeName = item["defaultCafeName"].ToString();
			_defaultMoney = long.Parse(item["defaultMoney"].ToString());
			_defaultSupplyOutput = int.Parse(item["defaultSupplyOutput"].ToString());
			_defaultOutputPerLabour = int.Parse(item["defaultOutputPerLabor"].ToString());
			_defaultLabour = int.Parse(item["defaultLabor"].ToString());
			_defaultMaxLabour = int.Parse(item["defaultMaxLabor"].ToString());
			_defaultCostPerLabour = int.Parse(item["defaultCostPerLabor"].ToString());
			_defaultUpkeepPerStore = int.Parse(item["defaultUpkeepPerStore"].ToString());
			_defaultDemand = int.Parse(item["defaultDemand"].ToString());
			_defaultPrice = int.Parse(item["defaultPrice"].ToString());
			_defaultConsumerHappiness = int.Parse(item["defaultConsumerHappiness"].ToString());
            getDefaultCompeteDemand(item);
		}
        LaborData.Awake();
	}

    /// <summary>
    /// Reads the "Sim Data 2" array with the same columns minus defaultPrice and the competeDemand
    /// columns. It does not call LaborData.Awake, so _defaultPrice and _defaultCompeteDemand keep
    /// any earlier values.
    /// </summary>
    public void getDataFromDataSheet2() {
		JObject data = DatasheetManager.getGameData();
		JArray items = (JArray)data["Sim Data 2"];
		foreach(JObject item in items.Children<JObject>()) {
			_defaultCafeName = item["defaultCafeName"].ToString();
			_defaultMoney = long.Parse(item["defaultMoney"].ToString());
			_defaultSupplyOutput = int.Parse(item["defaultSupplyOutput"].ToString());
			_defaultOutputPerLabour = int.Parse(item["defaultOutputPerLabor"].ToString());
			_defaultLabour = int.Parse(item["defaultLabor"].ToString());
			_defaultMaxLabour = int.Parse(item["defaultMaxLabor"].ToString());
			_defaultCostPerLabour = int.Parse(item["defaultCostPerLabor"].ToString());
			_defaultUpkeepPerStore = int.Parse(item["defaultUpkeepPerStore"].ToString());
			_defaultDemand = int.Parse(item["defaultDemand"].ToString());
			_defaultConsumerHappiness = int.Parse(item["defaultConsumerHappiness"].ToString());
		}
	}

    /// <summary>
    /// Reads the columns competeDemand0, competeDemand1 and so on, each as "name#demand"; for
    /// example, "Rival#250" adds Rival with demand 250. A missing column makes the JObject indexer
    /// return null, so ToString throws NullReferenceException and the loop ends there. A gap in the
    /// numbering therefore drops every later column. A repeated name makes Dictionary.Add throw,
    /// and text without '#' fails at parts[1].
    /// </summary>
    public void getDefaultCompeteDemand(JObject item) {

        _defaultCompeteDemand = new Dictionary<string, int>();

        bool isNull = false;
        int i = 0;
        while (!isNull) {
            string dataString = string.Empty;
            try {
                string column = "competeDemand" + i;
                dataString = item[column].ToString();
            } catch (System.NullReferenceException) {
                isNull = true;
                break;
            }

            var parts = dataString.Split('#');
            int demand = int.Parse(parts[1]);
            _defaultCompeteDemand.Add(parts[0], demand);
            i++;
        }
    }

    /// <summary>
    /// Bools are stored as 1 or 0 through Convert.ToInt32. The demand, supply, labour and
    /// max-labour keys receive the total fields.
    /// </summary>
    public void saveData() {
        PlayerPrefs.SetInt (PrefConst._patentMonopolyPref, System.Convert.ToInt32 (_patentMonopoly));
        PlayerPrefs.SetInt (PrefConst._ownershipMonopolyPref, System.Convert.ToInt32 (_ownershipMonopoly));
        PlayerPrefs.SetInt (PrefConst._isSimulatingPref, System.Convert.ToInt32 (_isSimulating));
        PlayerPrefs.SetInt (PrefConst._isEndGamePref, System.Convert.ToInt32 (_isEndGame));
        PlayerPrefs.SetInt (PrefConst._doingInfoDialouguePref, System.Convert.ToInt32 (_doingInfoDialougue));
        PlayerPrefs.SetInt (PrefConst._hasBeganPref, System.Convert.ToInt32 (_hasBegan));
        PlayerPrefs.SetInt(PrefConst._stagePref, _stage);

		PlayerPrefs.SetString(PrefConst._cafeNamePref, _cafeName);
		PlayerPrefs.SetInt(PrefConst._turnNumPref, _turnNum);
		PlayerPrefs.SetString(PrefConst._moneyPref, _money.ToString());
		PlayerPrefs.SetInt(PrefConst._supplyOutputPref, _totalSupplyOutput);
		PlayerPrefs.SetString(PrefConst._cashAtStartOfYearPref, _cashAtStartOfYear.ToString());
		PlayerPrefs.SetInt(PrefConst._demandPref, _totalDemand);
		PlayerPrefs.SetInt(PrefConst._pricePref, _price);
		PlayerPrefs.SetInt(PrefConst._labourPref, _totalLabour);
		PlayerPrefs.SetInt(PrefConst._costPerLabourPref, _costPerLabour);
		PlayerPrefs.SetInt(PrefConst._maxLabourPref, _totalMaxLabour);
		PlayerPrefs.SetInt(PrefConst._storePref, _store);
		PlayerPrefs.SetInt(PrefConst._upkeepPerStorePref, _upkeepPerStore);
		PlayerPrefs.SetInt(PrefConst._consumerHappinessPref, _consumerHappiness);
        
        PlayerPrefs.SetInt(PrefConst._individualDemandPref, _individualDemand);
        PlayerPrefs.SetInt(PrefConst._individualSupplyOutputPref, _individualSupplyOutput);
        PlayerPrefs.SetInt(PrefConst._individualLabourPref, _individualLabour);
        PlayerPrefs.SetInt(PrefConst._individualMaxLabourPref, _individualMaxLabour);
        PlayerPrefs.SetInt(PrefConst._labourUpkeepPref, _labourUpkeep);
        PlayerPrefs.SetInt(PrefConst._storeUpkeepPref, _storeUpkeep);
        PlayerPrefs.SetInt(PrefConst._otherCostsPref, _otherCosts);

        PlayerPrefs.SetInt(PrefConst._revenuePref, _revenue);
        PlayerPrefs.SetInt(PrefConst._profitPref, _profit);
        PlayerPrefs.SetString(PrefConst._moneyRevenuePref, _moneyRevenue.ToString());
        PlayerPrefs.SetInt(PrefConst._toSellPref, _toSell);
        PlayerPrefs.SetInt(PrefConst._totalCostsPref, _totalCosts);
        PlayerPrefs.SetString(PrefConst._actionPlayedPref, _actionPlayed);
        PlayerPrefs.SetString(PrefConst._previousTurnDataPref, JsonConvert.SerializeObject(_previousTurnData));
        PlayerPrefs.SetString(PrefConst._previousDataPref, JsonConvert.SerializeObject(_previousData));
        // Only the changedDataList inside _changedData is stored, not the object itself.
        PlayerPrefs.SetString(PrefConst._changedDataPref, JsonConvert.SerializeObject(_changedData.changedDataList));
        PlayerPrefs.SetString(PrefConst._yearlyProfitPref, JsonConvert.SerializeObject(_yearlyProfit));
        PlayerPrefs.SetInt(PrefConst._totalMarketSharePref, _totalMarketShare);
        PlayerPrefs.SetString(PrefConst._competeDemandListPref, JsonConvert.SerializeObject(_competeDemandList));
	}

	/// <summary>
	/// Mirrors saveData key for key, so it needs a prior save. An absent int key reads as 0, and an
	/// absent money string reads as empty, which long.Parse rejects with a FormatException. Any
	/// positive stored int counts as true.
	/// </summary>
	public void loadData() {
        _patentMonopoly = PlayerPrefs.GetInt (PrefConst._patentMonopolyPref) > 0;
        _ownershipMonopoly = PlayerPrefs.GetInt (PrefConst._ownershipMonopolyPref) > 0;
        _isSimulating = PlayerPrefs.GetInt (PrefConst._isSimulatingPref) > 0;
        _isEndGame = PlayerPrefs.GetInt (PrefConst._isEndGamePref) > 0;
        _doingInfoDialougue = PlayerPrefs.GetInt (PrefConst._doingInfoDialouguePref) > 0;
        _hasBegan = PlayerPrefs.GetInt (PrefConst._hasBeganPref) > 0;
        _stage = PlayerPrefs.GetInt(PrefConst._stagePref);

        _cafeName = PlayerPrefs.GetString(PrefConst._cafeNamePref);
        _turnNum = PlayerPrefs.GetInt(PrefConst._turnNumPref);
        _money = long.Parse(PlayerPrefs.GetString(PrefConst._moneyPref));
        _totalSupplyOutput = PlayerPrefs.GetInt(PrefConst._supplyOutputPref);
        _cashAtStartOfYear = long.Parse(PlayerPrefs.GetString(PrefConst._cashAtStartOfYearPref));
        _totalDemand = PlayerPrefs.GetInt(PrefConst._demandPref);
        _price = PlayerPrefs.GetInt(PrefConst._pricePref);
        _totalLabour = PlayerPrefs.GetInt(PrefConst._labourPref);
        _costPerLabour = PlayerPrefs.GetInt(PrefConst._costPerLabourPref);
        _totalMaxLabour = PlayerPrefs.GetInt(PrefConst._maxLabourPref);
        _store = PlayerPrefs.GetInt(PrefConst._storePref);
        _upkeepPerStore = PlayerPrefs.GetInt(PrefConst._upkeepPerStorePref);
        _consumerHappiness = PlayerPrefs.GetInt(PrefConst._consumerHappinessPref);

        _individualDemand = PlayerPrefs.GetInt(PrefConst._individualDemandPref);
        _individualSupplyOutput = PlayerPrefs.GetInt(PrefConst._individualSupplyOutputPref);
        _individualLabour = PlayerPrefs.GetInt(PrefConst._individualLabourPref);
        _individualMaxLabour = PlayerPrefs.GetInt(PrefConst._individualMaxLabourPref);
        _labourUpkeep = PlayerPrefs.GetInt(PrefConst._labourUpkeepPref);
        _storeUpkeep = PlayerPrefs.GetInt(PrefConst._storeUpkeepPref);
        _otherCosts = PlayerPrefs.GetInt(PrefConst._otherCostsPref);

        _revenue = PlayerPrefs.GetInt(PrefConst._revenuePref);
        _profit = PlayerPrefs.GetInt(PrefConst._profitPref);
        _moneyRevenue = long.Parse(PlayerPrefs.GetString(PrefConst._moneyRevenuePref));
        _toSell = PlayerPrefs.GetInt(PrefConst._toSellPref);
        _totalCosts = PlayerPrefs.GetInt(PrefConst._totalCostsPref);
        _actionPlayed = PlayerPrefs.GetString(PrefConst._actionPlayedPref);
        _previousTurnData = JsonConvert.DeserializeObject<List<GameVar>>(PlayerPrefs.GetString(PrefConst._previousTurnDataPref));
        _previousData = JsonConvert.DeserializeObject<GameVar>(PlayerPrefs.GetString(PrefConst._previousDataPref));
        // Assigns into the existing _changedData, which is not created here.
        _changedData.changedDataList = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(PlayerPrefs.GetString(PrefConst._changedDataPref));
        _yearlyProfit = JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString(PrefConst._yearlyProfitPref));
        _totalMarketShare = PlayerPrefs.GetInt(PrefConst._totalMarketSharePref);
        // _competitorsKey is not restored; it still holds whatever names were added before this
        // call.
        _competeDemandList = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(PrefConst._competeDemandListPref));
	}
}
