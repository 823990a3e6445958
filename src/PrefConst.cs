/*
 * Names every PlayerPrefs key the game saves under, so that the writer and the reader of each
 * value refer to the same string. SimVar.saveData and loadData pair up keys from the first part of
 * this list, and TermsAndConditionsVar uses the last one. Only the string values are stored on the
 * device; the field names are never written. Renaming a field is therefore harmless, while
 * changing a value leaves data saved under the old text unreachable.
 */
using UnityEngine;

/// <summary>
/// The keys are static readonly fields, not const, so they are set once when the class is first
/// used and cannot be reassigned.
/// </summary>
public class PrefConst {

	/// <summary>
	/// SimVar neither reads nor writes these two keys.
	/// </summary>
	public static readonly string _usernamePref  = "usernamePref";
	public static readonly string _passwordPref  = "passwordPref";
	/// <summary>
	/// The stored text "patentPref" is shorter than the field name, so loads and saves must both go
	/// through this field rather than a typed-out string.
	/// </summary>
	public static readonly string _patentMonopolyPref  = "patentPref";
	public static readonly string _ownershipMonopolyPref  = "ownershipMonopolyPref";
	public static readonly string _isSimulatingPref  = "isSimulatingPref";
	public static readonly string _isEndGamePref = "isEndGamePref";
	public static readonly string _doingInfoDialouguePref  = "doingInfoDialouguePref";
	public static readonly string _hasBeganPref  = "hasBeganPref";
	public static readonly string _stagePref  = "stagePref";

	/// <summary>
	/// From here SimVar stores its live values. Money is kept with SetString and parsed back as a
	/// long, so this key must not be read with GetInt.
	/// </summary>
	public static readonly string _cafeNamePref = "cafeNamePref";
	public static readonly string _turnNumPref  = "turnNumPref";
	public static readonly string _moneyPref = "moneyPref";
	public static readonly string _supplyOutputPref  = "supplyOutputPref";
    /// <summary>
    /// Also holds a long written as a string.
    /// </summary>
    public static readonly string _cashAtStartOfYearPref = "cashAtStartOfYearPref";
    
    /// <summary>
    /// SimVar saves the total demand here, not the individual one, which has its own key further
    /// down.
    /// </summary>
    public static readonly string _demandPref  = "demandPref";
    public static readonly string _pricePref  = "pricePref";

    /// <summary>
    /// The labour and max-labour keys likewise hold the totals.
    /// </summary>
    public static readonly string _labourPref  = "labourPref";
    public static readonly string _costPerLabourPref  = "costPerLabourPref";
    public static readonly string _maxLabourPref  = "maxLabourPref";

    public static readonly string _storePref  = "storePref";
    public static readonly string _upkeepPerStorePref  = "upkeepPerStorePref";

    public static readonly string _consumerHappinessPref  = "consumerHappinessPref";
    public static readonly string _individualLabourPref  = "individualLabourPref";
    public static readonly string _individualMaxLabourPref = "individualMaxLabourPref";
    public static readonly string _individualDemandPref = "individualDemandPref";
    /// <summary>
    /// The stored text has no "Pref" suffix, unlike its neighbours; saved games depend on this
    /// exact text.
    /// </summary>
    public static readonly string _individualSupplyOutputPref  = "individualSupplyOutput";
    public static readonly string _labourUpkeepPref  = "labourUpkeepPref";
    public static readonly string _storeUpkeepPref  = "storeUpkeepPref";
    public static readonly string _otherCostsPref  = "otherCostsPref";

    public static readonly string _revenuePref  = "revenuePref";
    public static readonly string _profitPref  = "profitPref";
    /// <summary>
    /// Another long saved as a string.
    /// </summary>
    public static readonly string _moneyRevenuePref = "moneyRevenuePref";
    public static readonly string _toSellPref  = "toSellPref";
    public static readonly string _totalCostsPref  = "totalCostsPref";

    public static readonly string _actionPlayedPref  = "actionPlayedPref";
    /// <summary>
    /// These keys, together with the yearly profit and competitor demand keys, hold JSON text
    /// produced by JsonConvert. The total market share key is the exception and holds a plain int.
    /// </summary>
    public static readonly string _previousTurnDataPref  = "previousTurnDataPref";
    public static readonly string _previousDataPref  = "previousDataPref";
    public static readonly string _changedDataPref = "changedDataPref";
    public static readonly string _yearlyProfitPref  = "yearlyProfitPref";
    public static readonly string _totalMarketSharePref  = "totalMarketSharePref";
    public static readonly string _competeDemandListPref  = "competeDemandListPref";

    /// <summary>
    /// SimVar reads and writes none of the keys from here to the end; of the keys that follow, the
    /// classes here use only the terms key.
    /// </summary>
    public static readonly string _variableActionCountPref  = "variableActionCountPref";

	public static readonly string _allCardsListPref  = "allCardsListPref";
	public static readonly string _cardUseCountPref  = "cardUseCountPref";
    public static readonly string _researchCardsInEffectPref = "researchCardsInEffectPref";
    public static readonly string _timesResearchedPref = "timesResearchedPref";
	public static readonly string _cardsResearchCompletedInLastTurnPref  = "cardsResearchCompletedInLastTurnPref";
	public static readonly string _actionLogPref  = "actionLogPref";

    public static readonly string _availableCardListPref  = "availableCardListPref";
    public static readonly string _selectedCardListPref  = "selectedCardListPref";
    public static readonly string _defaultMaxActionCountPref  = "defaultMaxActionCountPref";
    public static readonly string _maxActionCountPref  = "maxActionCountPref";
    public static readonly string _actionCountLeftPref  = "actionCountLeftPref";
    
    /// <summary>
    /// Each of these card lists has a matching current-index key stored beside it.
    /// </summary>
    public static readonly string _newCardListPref = "newCardListPref";
    public static readonly string _currNewCardListIxPref  = "currNewCardListIxPref";
    public static readonly string _disableCardListPref  = "disableCardListPref";
    public static readonly string _currDisCardListIxPref = "currDisCardListIxPref";

    public static readonly string _assessmentHistoryListPref  = "assessmentHistoryListPref";
    public static readonly string _assessmentTurnLogPref  = "assessmentTurnLogPref";
    public static readonly string _assessmentActionWrongCountListPref  = "assessmentActionWrongCountListPref";

    public static readonly string _allAchievementListPref  = "allAchievementListPref";
    public static readonly string _pendingAchievementListPref  = "pendingAchievementListPref";
    public static readonly string _processListPref  = "processListPref";
    public static readonly string _completedListPref  = "completedListPref";
    /// <summary>
    /// The stored text keeps a leading underscore, unlike every other value in this list.
    /// </summary>
    public static readonly string _achievementSavedListPref = "_achievementSavedListPref";
		    
    public static readonly string _hasStartedStagePref = "hasStartedStagePref";
    public static readonly string _hasBeganEventPref  = "hasBeganEventPref";
    public static readonly string _hasShownObjectivesPref = "hasShownObjectivesPref";
    /// <summary>
    /// One flag per turn number: 3 to 9 and 11 to 14, with no key for turn 10.
    /// </summary>
    public static readonly string _hasTurnNum3Pref = "hasTurnNum3Pref";
    public static readonly string _hasTurnNum4Pref = "hasTurnNum4Pref";
    public static readonly string _hasTurnNum5Pref = "hasTurnNum5Pref";
    public static readonly string _hasTurnNum6Pref = "hasTurnNum6Pref";
    public static readonly string _hasTurnNum7Pref = "hasTurnNum7Pref";
    public static readonly string _hasTurnNum8Pref = "hasTurnNum8Pref";
    public static readonly string _hasTurnNum9Pref = "hasTurnNum9Pref";
    public static readonly string _hasTurnNum11Pref = "hasTurnNum11Pref";
    public static readonly string _hasTurnNum12Pref = "hasTurnNum12Pref";
    public static readonly string _hasTurnNum13Pref = "hasTurnNum13Pref";
    public static readonly string _hasTurnNum14Pref = "hasTurnNum14Pref";

    public static readonly string _nameLediInputPref  = "nameLediInputPref";
    public static readonly string _nameLediUpdatePref  = "nameLediUpdatePref";

    /// <summary>
    /// Each of these eight tutorials has a matching Finished key below, so Done and Finished are
    /// tracked separately.
    /// </summary>
    public static readonly string _hasDoneActionBtnTutPref  = "hasDoneActionBtnTutPref";
    public static readonly string _hasDoneHireTutPref  = "hasDoneHireTutPref";
    public static readonly string _hasDoneInfoBtnTutPref  = "hasDoneInfoBtnTutPref";
    public static readonly string _hasDoneInfoArrowTutPref  = "hasDoneInfoArrowTutPref";    
    public static readonly string _hasDoneAchieveTutPref  = "hasDoneAchieveTutPref";
    public static readonly string _hasDoneAchieveCloseTutPref  = "hasDoneAchieveCloseTutPref";
    public static readonly string _hasDoneFinalTutPref  = "hasDoneFinalTutPref";
    public static readonly string _hasDoneCoinTutPref = "hasDoneCoinTutPref";

    public static readonly string _hasFinishedActionBtnTutPref  = "hasFinishedActionBtnTutPref";
    public static readonly string _hasFinishedHireTutPref  = "hasFinishedHireTutPref";
    public static readonly string _hasFinishedInfoBtnTutPref  = "hasFinishedInfoBtnTutPref";
    public static readonly string _hasFinishedInfoArrowTutPref  = "hasFinishedInfoArrowTutPref";    
    public static readonly string _hasFinishedAchieveTutPref  = "hasFinishedAchieveTutPref";
    public static readonly string _hasFinishedAchieveCloseTutPref  = "hasFinishedAchieveCloseTutPref";
    public static readonly string _hasFinishedFinalTutPref  = "hasFinishedFinalTutPref";
    public static readonly string _hasFinishedCoinTutPref = "hasFinishedCoinTutPref";
    
	public static readonly string _isShowingCardAckPref = "isShowingCardAckPref";
	public static readonly string _hasCheckedForNewCardsPref = "hasCheckedForNewCardsPref";
	public static readonly string _hasCheckedForDisableCardsPref = "hasCheckedForDisableCardsPref";
	public static readonly string _hasCheckedForFinishedEffectPref = "hasCheckedForFinishedEffectPref";

	public static readonly string _equilibriumPref = "equilibriumPref";
    public static readonly string _isEnd1Pref = "isEnd1Pref";
    public static readonly string _mainStoreLvlPref = "mainStoreLvlPref";

    /// <summary>
    /// TermsAndConditionsVar saves its acceptance flag here as the int 1 or 0.
    /// </summary>
    public static readonly string _hasAcceptedTOSPref = "hasAcceptedTOSPref";
}
