/*
 * Holds one-shot progress flags for the stage, tutorials, card checks and ending, and saves or
 * loads them as PlayerPrefs integers. Each flag in saveData is written as 1 or 0 under its own
 * PrefConst key. loadData reads the same keys back in the same order, turning any positive value
 * into true. The price, profit, _endGame and stage panel flags appear in neither method, so they
 * keep only their in-memory values and start as false in a new instance.
 */
using UnityEngine;
using System;

public class EventVar{
	/// <summary>
	/// Like every flag here, it is false in a fresh instance and reads as false when its key has
	/// never been saved.
	/// </summary>
	public bool				_hasStartedStage;

	public bool				_hasBegan;
	public bool				_hasShownObjectives;
	/// <summary>
	/// The numbered turn flags run from 3 to 9 and then from 11 to 14; saveData and loadData handle
	/// exactly these eleven, each under a key with the matching number.
	/// </summary>
	public bool				_hasTurnNum3;
	public bool				_hasTurnNum4;
	public bool				_hasTurnNum5;
	public bool				_hasTurnNum6;
	public bool				_hasTurnNum7;
	public bool				_hasTurnNum8;
	public bool				_hasTurnNum9;
	public bool				_hasTurnNum11;
	public bool				_hasTurnNum12;
	public bool				_hasTurnNum13;
	public bool				_hasTurnNum14;
	/// <summary>
	/// The flags from here through _hasMaximisedProfits are not written by saveData or read by
	/// loadData, so a load leaves whatever values they already hold.
	/// </summary>
	public bool 			_hasPriceHaggling;
	public bool				_hasPriceDiscriminating;
	public bool				_hasPriceDiscriminatingTwo;
	public bool				_has2ndDegreePD;
	public bool				_has3rdDegreeElastic;
	public bool				_has3rdDegreeInelastic;
	public bool				_hasMaximisedProfits;
	/// <summary>
	/// Saved and loaded as a pair, after the turn flags, under _nameLediInputPref and
	/// _nameLediUpdatePref.
	/// </summary>
	public bool				_nameLediInput;
	public bool				_nameLediUpdate;

	/// <summary>
	/// Each Done flag has a matching Finished flag below. Both sets of eight are persisted
	/// separately, so a load can restore one as true and the other as false.
	/// </summary>
	public bool				_hasDoneActionBtnTut;
	public bool				_hasDoneHireTut;
	public bool				_hasDoneInfoBtnTut;
	public bool				_hasDoneInfoArrowTut;
	public bool				_hasDoneAchieveTut;
	public bool				_hasDoneAchieveCloseTut;
	public bool				_hasDoneFinalTut;
	public bool				_hasDoneCoinTut;

	public bool				_hasFinishedActionBtnTut;
	public bool				_hasFinishedHireTut;
	public bool				_hasFinishedInfoBtnTut;
	public bool				_hasFinishedInfoArrowTut;
	public bool				_hasFinishedAchieveTut;
	public bool				_hasFinishedAchieveCloseTut;
	public bool				_hasFinishedFinalTut;
	public bool				_hasFinishedCoinTut;

	/// <summary>
	/// Persisted together with the three check flags that follow.
	/// </summary>
	public bool 			_isShowingCardAck;
	public bool				_hasCheckedForNewCards;
	public bool				_hasCheckedForDisableCards;
	public bool				_hasCheckedForFinishedEffect;

	/// <summary>
	/// Both are persisted; _isEnd1 is the last key that saveData writes.
	/// </summary>
	public bool				_equilibrium;
	public bool				_isEnd1;

	public bool				_endGame;
	
	/// <summary>
	/// These four, like _endGame above, are never written to or read from PlayerPrefs.
	/// </summary>
	public bool				_openedStagePreWinPanel;
	public bool				_openedStageWinPanel;
	public bool				_closedStageWinPanel;
	public bool				_endStage;
	
	/// <summary>
	/// Leaves every flag at false; there is no init, so a fresh instance is already in its starting
	/// state.
	/// </summary>
	public EventVar(){
	
	}

	/// <summary>
	/// Writes each value through Convert.ToInt32, which turns true into 1 and false into 0;
	/// PlayerPrefs.Save is not called here.
	/// </summary>
	public void saveData(){
		PlayerPrefs.SetInt(PrefConst._hasStartedStagePref, Convert.ToInt32(_hasStartedStage));
		PlayerPrefs.SetInt(PrefConst._hasBeganEventPref, Convert.ToInt32(_hasBegan));
		PlayerPrefs.SetInt(PrefConst._hasShownObjectivesPref, Convert.ToInt32(_hasShownObjectives));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum3Pref, Convert.ToInt32(_hasTurnNum3));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum4Pref, Convert.ToInt32(_hasTurnNum4));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum5Pref, Convert.ToInt32(_hasTurnNum5));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum6Pref, Convert.ToInt32(_hasTurnNum6));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum7Pref, Convert.ToInt32(_hasTurnNum7));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum8Pref, Convert.ToInt32(_hasTurnNum8));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum9Pref, Convert.ToInt32(_hasTurnNum9));
		// The turn key sequence skips 10, matching the field list.
		PlayerPrefs.SetInt(PrefConst._hasTurnNum11Pref, Convert.ToInt32(_hasTurnNum11));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum12Pref, Convert.ToInt32(_hasTurnNum12));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum13Pref, Convert.ToInt32(_hasTurnNum13));
		PlayerPrefs.SetInt(PrefConst._hasTurnNum14Pref, Convert.ToInt32(_hasTurnNum14));
		PlayerPrefs.SetInt(PrefConst._nameLediInputPref, Convert.ToInt32(_nameLediInput));
		PlayerPrefs.SetInt(PrefConst._nameLediUpdatePref, Convert.ToInt32(_nameLediUpdate));
		// The eight Done keys are written first, then the eight Finished keys, in the same order
		// as the fields.
		PlayerPrefs.SetInt(PrefConst._hasDoneActionBtnTutPref, Convert.ToInt32(_hasDoneActionBtnTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneHireTutPref, Convert.ToInt32(_hasDoneHireTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneInfoBtnTutPref, Convert.ToInt32(_hasDoneInfoBtnTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneInfoArrowTutPref, Convert.ToInt32(_hasDoneInfoArrowTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneAchieveTutPref, Convert.ToInt32(_hasDoneAchieveTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneAchieveCloseTutPref, Convert.ToInt32(_hasDoneAchieveCloseTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneFinalTutPref, Convert.ToInt32(_hasDoneFinalTut));
		PlayerPrefs.SetInt(PrefConst._hasDoneCoinTutPref, Convert.ToInt32(_hasDoneCoinTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedActionBtnTutPref, Convert.ToInt32(_hasFinishedActionBtnTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedHireTutPref, Convert.ToInt32(_hasFinishedHireTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedInfoBtnTutPref, Convert.ToInt32(_hasFinishedInfoBtnTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedInfoArrowTutPref, Convert.ToInt32(_hasFinishedInfoArrowTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedAchieveTutPref, Convert.ToInt32(_hasFinishedAchieveTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedAchieveCloseTutPref, Convert.ToInt32(_hasFinishedAchieveCloseTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedFinalTutPref, Convert.ToInt32(_hasFinishedFinalTut));
		PlayerPrefs.SetInt(PrefConst._hasFinishedCoinTutPref, Convert.ToInt32(_hasFinishedCoinTut));
		// Card acknowledgement and the three card-check flags are stored as 0 or 1, like the
		// tutorial flags.
		PlayerPrefs.SetInt(PrefConst._isShowingCardAckPref, Convert.ToInt32(_isShowingCardAck));
		PlayerPrefs.SetInt(PrefConst._hasCheckedForNewCardsPref, Convert.ToInt32(_hasCheckedForNewCards));
		PlayerPrefs.SetInt(PrefConst._hasCheckedForDisableCardsPref, Convert.ToInt32(_hasCheckedForDisableCards));
		PlayerPrefs.SetInt(PrefConst._hasCheckedForFinishedEffectPref, Convert.ToInt32(_hasCheckedForFinishedEffect));
		PlayerPrefs.SetInt(PrefConst._equilibriumPref, Convert.ToInt32(_equilibrium));
		PlayerPrefs.SetInt(PrefConst._isEnd1Pref, Convert.ToInt32(_isEnd1));
	}

	/// <summary>
	/// Overwrites each persisted flag with its stored value. A key that was never saved reads as 0
	/// through GetInt's default, so the flag becomes false rather than keeping its previous value.
	/// </summary>
	public void loadData(){
		// Tested with >0 rather than ==1, so any positive stored integer counts as true, for
		// example the 1 from Convert.ToInt32(true).
		_hasStartedStage = PlayerPrefs.GetInt(PrefConst._hasStartedStagePref)>0;
		_hasBegan = PlayerPrefs.GetInt(PrefConst._hasBeganEventPref)>0;
		_hasShownObjectives = PlayerPrefs.GetInt(PrefConst._hasShownObjectivesPref)>0;
		_hasTurnNum3 = PlayerPrefs.GetInt(PrefConst._hasTurnNum3Pref)>0;
		_hasTurnNum4 = PlayerPrefs.GetInt(PrefConst._hasTurnNum4Pref)>0;
		_hasTurnNum5 = PlayerPrefs.GetInt(PrefConst._hasTurnNum5Pref)>0;
		_hasTurnNum6 = PlayerPrefs.GetInt(PrefConst._hasTurnNum6Pref)>0;
		_hasTurnNum7 = PlayerPrefs.GetInt(PrefConst._hasTurnNum7Pref)>0;
		_hasTurnNum8 = PlayerPrefs.GetInt(PrefConst._hasTurnNum8Pref)>0;
		_hasTurnNum9 = PlayerPrefs.GetInt(PrefConst._hasTurnNum9Pref)>0;
		_hasTurnNum11 = PlayerPrefs.GetInt(PrefConst._hasTurnNum11Pref)>0;
		_hasTurnNum12 = PlayerPrefs.GetInt(PrefConst._hasTurnNum12Pref)>0;
		_hasTurnNum13 = PlayerPrefs.GetInt(PrefConst._hasTurnNum13Pref)>0;
		_hasTurnNum14 = PlayerPrefs.GetInt(PrefConst._hasTurnNum14Pref)>0;
		_nameLediInput = PlayerPrefs.GetInt(PrefConst._nameLediInputPref)>0;
		_nameLediUpdate = PlayerPrefs.GetInt(PrefConst._nameLediUpdatePref)>0;
		// The Done flags load before the Finished flags, in the order saveData wrote them; the
		// order has no effect because each key is read on its own.
		_hasDoneActionBtnTut = PlayerPrefs.GetInt(PrefConst._hasDoneActionBtnTutPref)>0;
		_hasDoneHireTut = PlayerPrefs.GetInt(PrefConst._hasDoneHireTutPref)>0;
		_hasDoneInfoBtnTut = PlayerPrefs.GetInt(PrefConst._hasDoneInfoBtnTutPref)>0;
		_hasDoneInfoArrowTut = PlayerPrefs.GetInt(PrefConst._hasDoneInfoArrowTutPref)>0;
		_hasDoneAchieveTut = PlayerPrefs.GetInt(PrefConst._hasDoneAchieveTutPref)>0;
		_hasDoneAchieveCloseTut = PlayerPrefs.GetInt(PrefConst._hasDoneAchieveCloseTutPref)>0;
		_hasDoneFinalTut = PlayerPrefs.GetInt(PrefConst._hasDoneFinalTutPref)>0;
		_hasDoneCoinTut = PlayerPrefs.GetInt(PrefConst._hasDoneCoinTutPref)>0;
		_hasFinishedActionBtnTut = PlayerPrefs.GetInt(PrefConst._hasFinishedActionBtnTutPref)>0;
		_hasFinishedHireTut = PlayerPrefs.GetInt(PrefConst._hasFinishedHireTutPref)>0;
		_hasFinishedInfoBtnTut = PlayerPrefs.GetInt(PrefConst._hasFinishedInfoBtnTutPref)>0;
		_hasFinishedInfoArrowTut = PlayerPrefs.GetInt(PrefConst._hasFinishedInfoArrowTutPref)>0;
		_hasFinishedAchieveTut = PlayerPrefs.GetInt(PrefConst._hasFinishedAchieveTutPref)>0;
		_hasFinishedAchieveCloseTut = PlayerPrefs.GetInt(PrefConst._hasFinishedAchieveCloseTutPref)>0;
		_hasFinishedFinalTut = PlayerPrefs.GetInt(PrefConst._hasFinishedFinalTutPref)>0;
		_hasFinishedCoinTut = PlayerPrefs.GetInt(PrefConst._hasFinishedCoinTutPref)>0;
		// The last block restores the card-check and ending flags; _endGame and the stage panel
		// flags are left unchanged by a load.
		_isShowingCardAck = PlayerPrefs.GetInt(PrefConst._isShowingCardAckPref)>0;
		_hasCheckedForNewCards = PlayerPrefs.GetInt(PrefConst._hasCheckedForNewCardsPref)>0;
		_hasCheckedForDisableCards = PlayerPrefs.GetInt(PrefConst._hasCheckedForDisableCardsPref)>0;
		_hasCheckedForFinishedEffect = PlayerPrefs.GetInt(PrefConst._hasCheckedForFinishedEffectPref)>0;
		_equilibrium = PlayerPrefs.GetInt(PrefConst._equilibriumPref)>0;
		_isEnd1 = PlayerPrefs.GetInt(PrefConst._isEnd1Pref)>0;
	}
}
