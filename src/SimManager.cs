/*
 * Runs the turn-by-turn business simulation: it holds the shared SimVar state, works out each
 * quarter's sales, costs and profit, keeps per-turn snapshots for reports, and drives a turn as an
 * ordered list of steps. preExecution starts the run, and each EXE step either calls
 * continueExecution at once or opens a panel, dialogue or feedback and waits for a public callback
 * such as doneWithSalesPanel or turnFBHasClosed to call it; finishExecution restores input and
 * saves once the index passes the end of the list. Stage 1 prices sales from labour, stores and
 * demand, while stage 2 takes revenue from DemographicManager and adds survey, price-regulation
 * and winning-coin checks. Initialize must run first, since it sets the static selfRef, creates
 * the state and builds the step list; the static end-of-stage methods report analytics and then
 * load a scene, after an ad for guest players.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MonopolyCafe;
using TGASDKDalnonexPathtoMonopoly.Event;
using UnityEngine.SceneManagement;

using Newtonsoft.Json;

/// <summary>
/// Game simulation 
/// </summary>
[DisallowMultipleComponent]

public class SimManager : MonoBehaviour
{
        /// <summary>
        /// Set only in Initialize; the static end-of-stage methods reach this instance's ad-close
        /// callbacks through it.
        /// </summary>
        static SimManager _selfRef;//A static reference for SimManager
        /// <summary>
        /// Simulation state such as money, turn, stage, labour, demand and snapshots lives here;
        /// Initialize recreates it, and every calculation below reads and writes it through the var
        /// property.
        /// </summary>
        SimVar _var;//Reference to the SimulationVariables

        /// <summary>
        /// Looked up by the "OptionObj" tag during Initialize.
        /// </summary>
        static GameObject optionObj;

        /// <summary>
        /// Assigned in the Inspector; gainMoney replays its Animator to scale the cash text.
        /// </summary>
        public GameObject CashAmtText;

        /// <summary>
        /// Position in the selected card list during the card feedback loop: EXE1 resets it to 0
        /// and continueFeedback advances it once per finished feedback. It is static so
        /// getCurrSelActionIndex can expose it without an instance.
        /// </summary>
        static int currSelActionIndex;

        /// <summary>
        /// Shape of every turn step: no arguments, and each step passes control on by calling
        /// continueExecution itself, either at once or from a later UI callback.
        /// </summary>
        delegate void ExecuteFunc();
        /// <summary>
        /// Built by initExecute; the order of its entries is the order in which the steps of a turn
        /// run.
        /// </summary>
        List<ExecuteFunc> executionList;
        /// <summary>
        /// Index of the step now running; startExecution sets it to 0 and continueExecution moves
        /// it on by one.
        /// </summary>
        int executeIx;



        //====SIM_MANAGER_INTERNAL/DATA_MEMBER_VARIABLES====-------------------------------------------
        //Here are all the variables that are used in this script an be called/modified
        /* ====Simulation Values=================================================================*/
        protected SimManager() { }//Initialise this class

        /// <summary>
        /// To get the reference of SimManager
        /// </summary>                               
        /// <returns> SimManager selfRef </returns>
        public static SimManager selfRef
        {
            get { return _selfRef; }
        }

        /// <summary>
        /// To get the reference of the SimVariables
        /// </summary>                               
        /// <returns> SimVar SimVarRef </returns>
        public SimVar var
        {
            get { return _var; }
        }

        /// <summary>
        /// To reset a few game flags
        /// </summary>                               
        /// <returns> void </returns>
        public void resetGameFlags()
        {
            // Clears the monopoly and end-game flags; OnDestroy calls this after releasing the
            // lists.
            var._patentMonopoly = false;
            var._ownershipMonopoly = false;
            var._isEndGame = false;
        }

        /// <summary>
        /// Returns the Quarter for the year depeneding on turn number
        /// </summary>                               
        /// <returns> int yearQuarter </returns>
        public int yearQuarter
        {
            get
            {
                // Turn numbers map to quarters 1 to 4 by remainder, with a remainder of 0 meaning
                // the fourth quarter: turn 5 gives 5 % 4 = 1, so quarter 1, and turn 8 gives 0,
                // reported as quarter 4.
                int quarter = var._turnNum % 4;
                if (quarter == 0) quarter = 4;
                return quarter;
            }
        }

        /// <summary>
        /// Returns the Year depeneding on turn number
        /// </summary>                               
        /// <returns> int year </returns>
        public int year
        {
            get
            {
                // Years count from 0, and a year ends on its fourth-quarter turn, so an exact
                // multiple of 4 still belongs to the year before. Turn 5 gives 1.25, above its
                // whole part 1, so year 1; turn 8 gives exactly 2.0, so 2 - 1 = year 1; turn 4
                // gives year 0.
                float years = var._turnNum / 4f;
                int wholeYears = (int)years;
                int res;
                if (years > wholeYears) res = wholeYears;
                else res = wholeYears - 1;
                // Turn 0 would give 0 - 1 = -1; the clamp keeps the first year at 0.
                if (res < 0) res = 0;
                return res;
            }
        }

        /// <summary>
        /// Calculates the current full year =  simulation year + Default year
        /// </summary>                               
        /// <returns> int fullYear </returns>
        public int fullYear
        {
            get
            {
                // Offsets the zero-based simulation year by _defaultYear, so turns 1 to 4 show
                // _defaultYear itself. EXE4 compares this value against Constants.gameOverYear.
                return year + var._defaultYear;
            }
        }

        /// <summary>
        /// Get the variables of the previous data some time before
        /// </summary>                               
        /// <returns> GameVars variables of some turn ago </returns>
        public GameVar getDataFrom(int turnsAgo)
        {
            // turnsAgo 0 is the newest snapshot. Indexes before the start clamp to the oldest one:
            // with 3 snapshots, turnsAgo 3 gives 3 - 1 - 3 = -1, which is read as index 0. The
            // list must hold at least one snapshot.
            int index = var._previousTurnData.Count - 1 - turnsAgo;
            if (index < 0) index = 0;
            return var._previousTurnData[index];
        }

        /// <summary>
        /// Appends the current _previousData to the history list, creating the list first if
        /// needed. Call storePreviousData beforehand so the entry holds this turn's figures.
        /// </summary>
        private void savePreviousData()
        {
            if (var._previousTurnData == null) var._previousTurnData = new List<GameVar>();
            var._previousTurnData.Add(var._previousData);
        }

        /// <summary>
        /// Copies the live turn figures into _previousData field by field. calculateMarketShare
        /// compares new totals against these values, and EXE2 feeds them to _changedData. For that
        /// reason the copy is taken after the turn's calculations in EXE3point54, and once before
        /// any card plays on turn 1 in EXE1. _otherCosts is stored under actionCosts.
        /// </summary>
        private void storePreviousData()
        {
            var._previousData.money = var._money;
            var._previousData.cashAtStartOfYear = var._cashAtStartOfYear;
            var._previousData.individualSupplyOutput = var._individualSupplyOutput; var._previousData.totalSupplyOutput = var._totalSupplyOutput;
            var._previousData.individualDemand = var._individualDemand; var._previousData.totalDemand = var._totalDemand;
            // The competitor demand dictionary is copied entry by entry rather than referenced, so
            // later changes to _competeDemandList, such as calculateMarketShare's decrement, leave
            // _previousData.competeDemandList unchanged until the next call.
            storePreviousCompeteDemandList(ref var._previousData.competeDemandList, ref var._competeDemandList);

            var._previousData.price = var._price;

            var._previousData.individualLabour = var._individualLabour; var._previousData.totalLabour = var._totalLabour;
            var._previousData.costPerLabour = var._costPerLabour;
            var._previousData.individualMaxLabour = var._individualMaxLabour; var._previousData.totalMaxLabour = var._totalMaxLabour;

            var._previousData.store = var._store; var._previousData.upkeepPerStore = var._upkeepPerStore;
            var._previousData.consumerHappiness = var._consumerHappiness;
            var._previousData.labourUpkeep = var._labourUpkeep; var._previousData.storeUpkeep = var._storeUpkeep;
            var._previousData.actionCosts = var._otherCosts;
            var._previousData.totalCosts = var._totalCosts;
            var._previousData.revenue = var._revenue;
            var._previousData.profit = var._profit;
            var._previousData.actionPlayed = var._actionPlayed;

            var._previousData.turnNum = var._turnNum;
        }

        /// <summary>
        /// Both parameters are ref so a null target can be replaced by a new dictionary that the
        /// caller's field then holds. An existing target is cleared before refilling, so keys
        /// missing from the source do not linger.
        /// </summary>
        private void storePreviousCompeteDemandList(ref Dictionary<string, int> prevdict, ref Dictionary<string, int> newdict)
        {
            if (prevdict == null) prevdict = new Dictionary<string, int>();
            else prevdict.Clear();

            foreach (string key in newdict.Keys)
            {
                prevdict.Add(key, newdict[key]);
            }
        }

        /// <summary>
        /// Get the number of yearly profits that are logged from the start of the game, used to check what is currently logged in
        /// </summary>                               
        /// <returns> int numberOfYearlyProfitsLogged </returns>
        public int getNumOfYearlyProfitsLogged()
        {
            // Grows by one entry per completed year; EXE3point7 adds the entry on fourth-quarter
            // turns.
            return var._yearlyProfit.Count;
        }

        /// <summary>
        /// Get profit of the year some year before, used to check the graphs
        /// </summary>                               
        /// <returns> int yearlyProfit </returns>
        public int getYearlyProfit(int turnsAgo)
        {
            // Clamps like getDataFrom: turnsAgo 0 is the latest year, and requests further back
            // than the first year return the first year. With 2 entries, turnsAgo 5 gives index 0.
            int index = var._yearlyProfit.Count - 1 - turnsAgo;
            if (index < 0) index = 0;
            return var._yearlyProfit[index];
        }

        /// <summary>
        /// Calculates the total profit of the current calendar year
        /// </summary>                               
        /// <returns> int total profit </returns>
        public int calCurrCalYearProfit()
        {
            int res;

            // Sums the profit of the four newest snapshots, read through selfRef. EXE3point7 calls
            // this on a fourth-quarter turn after EXE3point54 has saved that turn, so offsets 3 to
            // 0 are quarters 1 to 4. At turn 4 the history holds the turn 1 baseline plus turns 1
            // to 4, and the last four entries are the four quarters. With fewer than four
            // snapshots the clamp counts the oldest more than once; with two, index 0 is summed
            // three times.
            int q1profit = selfRef.getDataFrom(3).profit;
            int q2profit = selfRef.getDataFrom(2).profit;
            int q3profit = selfRef.getDataFrom(1).profit;
            int q4profit = selfRef.getDataFrom(0).profit;

            res = q1profit + q2profit + q3profit + q4profit;

            return res;
        }

        /// <summary>
        /// Lets other code learn which selected card the feedback loop is on.
        /// </summary>
        public static int getCurrSelActionIndex()
        {
            return currSelActionIndex;
        }

        /// <summary>
        /// Updates stage 1 demand and supply before the profit sums. A "Do Nothing" card only
        /// clears the increase flags and keeps last turn's totals. Otherwise, supply per store
        /// comes from labour via LaborData, totals scale by store count, and the larger change
        /// against the last snapshot is taken from one competitor's demand.
        /// </summary>
        private void calculateMarketShare()
        {
            if (ActionsManager.selfRef.getSelectedCardName() == "Do Nothing")
            {
                var._demandIncreased = false;
                var._supplyIncreased = false;
                return;
            }

            //Extra variables
            //calculate totalSupply & totalDemand & totalLabour
            var._individualSupplyOutput = LaborData.getSupply(var._individualLabour);
            // Totals are the per-store values multiplied by the store count from StoreManager, so
            // every store counts the same labour, supply and demand.
            var._totalSupplyOutput = var._individualSupplyOutput * StoreManager.selfRef.getStoreCount();
            var._totalLabour = var._individualLabour * StoreManager.selfRef.getStoreCount();
            var._totalMaxLabour = var._individualMaxLabour * StoreManager.selfRef.getStoreCount();
            //Compare previous data and new data

            var._totalDemand = var._individualDemand * StoreManager.selfRef.getStoreCount();
            var._totalSupplyOutput = var._individualSupplyOutput * StoreManager.selfRef.getStoreCount();


            // Changes are measured against _previousData, which still holds last turn's figures
            // because the new snapshot is taken later, in EXE3point54.
            int demandVariance = var._totalDemand - var._previousData.totalDemand;
            int supplyVariance = var._totalSupplyOutput - var._previousData.totalSupplyOutput;
            int maxVariance = 0;

            //Which one is bigger?
            if (demandVariance > 0) var._demandIncreased = true;
            // These flags are set only to true, and only when the change is positive; within this
            // method, only the "Do Nothing" path sets them false.
            if (supplyVariance > 0) var._supplyIncreased = true;

            // The larger change wins: demand up 30 and supply up 20 takes 30 from a competitor. If
            // both fell, the value is negative and the competitor's demand grows instead.
            if (demandVariance > supplyVariance)
            {
                maxVariance = demandVariance;
            }
            else
            {
                maxVariance = supplyVariance;
            }

            // Random.Range with int arguments excludes the upper bound, so the index falls in 0 to
            // Count - 1 of the competitor keys filled by initializeCompetitorKeys.
            int randomSelect = UnityEngine.Random.Range(0, var._competitorsKey.Count);
            string randomKey = var._competitorsKey[randomSelect];

            var._competeDemandList[randomKey] -= maxVariance;

            // Recomputed after the competitor change, so the share includes it.
            var._totalMarketShare = var.getTotalMarketShare();
        }

        /// <summary>
        /// Maps a dialogue id to the matching DialougueManager opener using an exact,
        /// case-sensitive comparison. _doingInfoDialougue is raised first and stays raised until
        /// one of the finished callbacks below clears it. An id that matches no branch opens
        /// nothing but still raises the flag.
        /// </summary>
        public void startInfoDialougue(string id)
        {
            var._doingInfoDialougue = true;
            if (id.Equals("beginGame"))
            {
                DialougueManager.openBeginGameDialougue();
            }
            else if (id.Equals("stage2intro"))
            {
                DialougueManager.introStage2();
            }
            else if (id.Equals("priceRegulation"))
            {
                DialougueManager.priceRegulation();
            }
            else if (id.Equals("supplyIsUp"))
            {
                DialougueManager.supplyIsUp();
            }
            else if (id.Equals("supplyIsDown"))
            {
                DialougueManager.supplyIsDown();
            }
            else if (id.Equals("demandIsUp"))
            {
                DialougueManager.demandIsUp();
            }
            else if (id.Equals("inputCafeName"))
            {
                DialougueManager.inputCafeName();
            }
            else if (id.Equals("startingScenario"))
            {
                DialougueManager.startingScenario();
            }
            else if (id.Equals("equilibrium"))
            {
                DialougueManager.equilibrium();
            }
            else if (id.Equals("expandStore"))
            {
                DialougueManager.expandStore();
            }
            else if (id.Equals("researchStart"))
            {
                DialougueManager.researchStart();
            }
            else if (id.Equals("buzzerTechUnlock"))
            {
                DialougueManager.buzzerTechUnlock();
            }
            else if (id.Equals("autoCoffeeUnlock"))
            {
                DialougueManager.autoCoffeeUnlock();
            }
            else if (id.Equals("negotiateDeal"))
            {
                DialougueManager.negotiateDeal();
            }
            else if (id.Equals("loweredPrice"))
            {
                DialougueManager.loweredPrice();
            }
            else if (id.Equals("signExclusiveDeal"))
            {
                DialougueManager.signExclusiveDeal();
            }
            else if (id.Equals("signPatent"))
            {
                DialougueManager.signPatent();
            }
            else if (id.Equals("marketMonopoly"))
            {
                DialougueManager.marketMonopoly();
            }
            else if (id.Equals("preWinExclusiveDeal"))
            {
                DialougueManager.preWinExclusiveDeal();
            }
            else if (id.Equals("preWinPatent"))
            {
                DialougueManager.preWinPatent();
            }
            else if (id.Equals("preWinMonopoly"))
            {
                DialougueManager.preWinMonopoly();
            }
            else if (id.Equals("endStage1"))
            {
                DialougueManager.endStage1();
            }
            else if (id.Equals("endStage2Win"))
            {
                DialougueManager.endStage2Win();
            }
            else if (id.Equals("endStage2Lose"))
            {
                DialougueManager.endStage2Lose();
            }
            else if (id.Equals("promoteWrong1"))
            {
                DialougueManager.promoteWrong1();
            }
            else if (id.Equals("promoteWrong2"))
            {
                DialougueManager.promoteWrong2();
            }
            else if (id.Equals("hireWrong1"))
            {
                DialougueManager.hireWrong1();
            }
            else if (id.Equals("hireWrong2"))
            {
                DialougueManager.hireWrong2();
            }
            else if (id.Equals("haggleWrong1"))
            {
                DialougueManager.haggleWrong1();
            }
            else if (id.Equals("haggleWrong2"))
            {
                DialougueManager.haggleWrong2();
            }
            else if (id.Equals("onlineWrong1"))
            {
                DialougueManager.onlineWrong1();
            }
            else if (id.Equals("onlineWrong2"))
            {
                DialougueManager.onlineWrong2();
            }
            else if (id.Equals("increPriceWrong"))
            {
                DialougueManager.increPriceWrong();
            }
            else if (id.Equals("showObjectives"))
            {
                DialougueManager.showObjectives();
            }
            else if (id.Equals("priceHaggling"))
            {
                DialougueManager.priceHaggling();
            }
            else if (id.Equals("priceDiscriminationOne"))
            {
                DialougueManager.priceDiscriminationOne();
            }
            else if (id.Equals("priceDiscriminationTwo"))
            {
                DialougueManager.priceDiscriminationTwo();
            }
            else if (id.Equals("secondDegree"))
            {
                DialougueManager.secondDegree();
            }
            else if (id.Equals("thirdDegreeElastic"))
            {
                DialougueManager.thirdDegreeElastic();
            }
            else if (id.Equals("thirdDegreeInelastic"))
            {
                DialougueManager.thirdDegreeInelastic();
            }
        }

        /// <summary>
        /// Clears the dialogue flag only; the turn run is not resumed.
        /// </summary>
        public void finishedInfoDialougue()
        {
            var._doingInfoDialougue = false;
        }

        /// <summary>
        /// For dialogues opened during a turn run: clears the flag and moves the run to its next
        /// step.
        /// </summary>
        public void finishedExeInfoDialougue()
        {
            var._doingInfoDialougue = false;
            continueExecution();
        }

        /// <summary>
        /// Clears the flag and tells the active feedback object that its hint has ended.
        /// </summary>
        public void finishedHintDialougue()
        {
            var._doingInfoDialougue = false;
            FeedbackObj.activeFeedbackObj.hintIsDone();
        }

        /// <summary>
        /// Builds the ordered turn: card effects and feedback, stage 2 survey, profit calculation,
        /// sales panel, sales feedback, quarterly snapshot and report, year-end panel, year
        /// diagrams, turn advance, stage checks, then achievements.
        /// </summary>
        void initExecute()
        {
            executionList = new List<ExecuteFunc>();
            ExecuteFunc execute1 = new ExecuteFunc(EXE1);
            ExecuteFunc execute1point9 = new ExecuteFunc(EXE1point9);
            ExecuteFunc execute2 = new ExecuteFunc(EXE2);
            ExecuteFunc execute3 = new ExecuteFunc(EXE3);
            ExecuteFunc execute3point1 = new ExecuteFunc(EXE3point1);
            ExecuteFunc execute3point5 = new ExecuteFunc(EXE3point5);
            ExecuteFunc execute3point54 = new ExecuteFunc(EXE3point54);
            ExecuteFunc execute3point55 = new ExecuteFunc(EXE3point55);
            ExecuteFunc execute3point6 = new ExecuteFunc(EXE3point6);
            ExecuteFunc execute3point7 = new ExecuteFunc(EXE3point7);
            ExecuteFunc execute3point8 = new ExecuteFunc(EXE3point8);
            ExecuteFunc execute4 = new ExecuteFunc(EXE4);
            ExecuteFunc execute5 = new ExecuteFunc(EXE5);
            ExecuteFunc execute5point1 = new ExecuteFunc(EXE5point1);
            executionList.Add(execute1);
            executionList.Add(execute1point9);
            executionList.Add(execute2);
            executionList.Add(execute3);
            executionList.Add(execute3point1);
            executionList.Add(execute3point5);
            executionList.Add(execute3point54);
            executionList.Add(execute3point6);
            executionList.Add(execute3point7);
            executionList.Add(execute3point8);
            executionList.Add(execute4);
            executionList.Add(execute5);
            executionList.Add(execute5point1);
            // Resetting here means a fresh list starts from its first step.
            executeIx = 0;
        }

        /// <summary>
        /// Called from OnDestroy; afterwards executionList is null, so no step can run until
        /// initExecute builds the list again.
        /// </summary>
        void destroyExecute()
        {
            executionList.Clear();
            executionList = null;
        }

        /// <summary>
        /// Check if the player has met the requirements to play a card
        /// </summary>                               
        /// <returns> int 
        ///     0 for met all requirement
        ///     1 for not met the money 
        ///     2 for not met the supply 
        ///     3 for not met the requirements (e.g. research)</returns>
        public int checkIfMeetRequirement(ActionPropertiesMonoB card)
        {
            // Checks run in order and the first failure wins: money, then labour room, then the
            // card's own requirement. With money 500 against a cost of 600, the result is -100 and
            // the method returns 1.
            long financeCheck = var._money - card.moneyCost;

            // Playing a card needs room for one more labourer. With _totalLabour 9 and
            // _totalMaxLabour 10, the check value is 10, which is not above 10, so it passes; at
            // 10 labour, 11 > 10 returns 2.
            int totalLabourCheck = 1 + var._totalLabour;
            if (financeCheck < 0) { return 1; }
            else if (totalLabourCheck > var._totalMaxLabour) { return 2; }
            else if (!card.checkRequirement())
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// Money of exactly 0 does not lose; only a negative balance calls ackLose with the reason
        /// "money".
        /// </summary>
        bool checkLoseConditions()
        {
            if (var._money < 0)
            {
                MainPanelManager.ackLose("money");
                return true;
            }
            return false;
        }

        bool checkAdvanceStageConditions()
        {
            bool advanceStage = false;
            if (var._stage == 1)
            {
            }
            if (advanceStage)
            {
                var._isEndGame = true;
            }
            return advanceStage;
        }

        /// <summary>
        /// Moves a running game into stage 2 partway through a turn. UI and card lists are rebuilt
        /// first, then the stage 2 sheet data loads before its defaults apply. Finally the intro
        /// dialogue opens and the run moves to its next step.
        /// </summary>
        void advanceStage2()
        {
            MainPanelManager.enableStage2UI();
            var._stage = 2;
            ActionsManager.selfRef.removeDisabledAvailableCardList();
            ActionsManager.selfRef.processIfAnyNewCardToAdd();
            MainPanelManager.reinitActionPanel();
            DetailPanelManager.deactvAllAvailDetailPanel();
            MainPanelManager.startupDetailPanel();
            DetailPanelManager.initAvailableDetailList();
            var.getDataFromDataSheet2();
            var.initDefaultValues2();
            startInfoDialougue("stage2intro");
            continueExecution();
        }

        /// <summary>
        /// Enters stage 2 directly rather than from a turn run, so no step is continued. Unlike
        /// advanceStage2, it also clears the new-card list and refreshes the money panel. It opens
        /// dialogue "I0101" through startDLog instead of the stage2intro info dialogue.
        /// </summary>
        public void startWithStage2()
        {
            var._stage = 2;
            ActionsManager.selfRef.removeDisabledAvailableCardList();
            ActionsManager.selfRef.processIfAnyNewCardToAdd();
            ActionsManager.selfRef.resetNewCardList();
            MainPanelManager.reinitActionPanel();
            var.getDataFromDataSheet2();
            var.initDefaultValues2();
            MainPanelManager.enableStage2UI();
            MainPanelManager.updateMoneyInfoPanel();
            DialougueManager.selfRef.startDLog("I0101", true, true);
        }

        /// <summary>
        /// Stage 2 regulation trigger: happiness at or below 50 (50 itself counts), or four or more
        /// degree cards used. Stage 1 never triggers it.
        /// </summary>
        bool checkPriceRegulation()
        {
            if (var._stage != 2) return false;
            if (var._consumerHappiness <= 50) return true;
            if (ActionsManager.selfRef.getNumOfDegreeCardUsed() >= 4) return true;
            return false;
        }

    /// <summary>
    /// End-of-stage hand-off: marks the game done for the user, serializes the action-per-turn and
    /// achievement logs to JSON with Newtonsoft.Json, sends both, then leaves the scene. Guests see
    /// an ad first, and its close callback on selfRef loads the scene, so selfRef must be set;
    /// other players load the scene at once. This variant ends at scene index 0.
    /// </summary>
    public static void endOfStage1()
    {
        print("END STAGE 1");
        ConnectionManager.instance.sendGameStatus(MonopolyCafe.Constants.keyGameStatDone, GameSettingsManager.username);
        string actionPerTurn = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.actionPerTurnLog);
        string achievementLogUserData = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.achievementCompletion);
        ConnectionManager.instance.sendLogUserData(GameSettingsManager.username, actionPerTurn, achievementLogUserData);
        if(OptionManager._signInGuest)
            AdManager.selfRef.showAd(selfRef.onAdCloseToQuit);
        else
            SceneManager.LoadScene(0);

    }
    

    /// <summary>
    /// Same reporting and hand-off as endOfStage1, ending at scene index 0.
    /// </summary>
    public static void endOfStage2()
    {
        print("END STAGE 2");
        ConnectionManager.instance.sendGameStatus(MonopolyCafe.Constants.keyGameStatDone, GameSettingsManager.username);
        string actionPerTurn = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.actionPerTurnLog);
        string achievementLogUserData = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.achievementCompletion);
        ConnectionManager.instance.sendLogUserData(GameSettingsManager.username, actionPerTurn, achievementLogUserData);
        if (OptionManager._signInGuest)
            AdManager.selfRef.showAd(selfRef.onAdCloseToQuit);
        else
            SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Same reporting as endOfStage1, but continues to scene index 1, through onAdCloseToCont for
    /// guests.
    /// </summary>
    public static void endOfStage1Cont()
    {
        print("END STAGE 1 CONT");
        ConnectionManager.instance.sendGameStatus(MonopolyCafe.Constants.keyGameStatDone, GameSettingsManager.username);
        string actionPerTurn = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.actionPerTurnLog);
        string achievementLogUserData = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.achievementCompletion);
        ConnectionManager.instance.sendLogUserData(GameSettingsManager.username, actionPerTurn, achievementLogUserData);
        if (OptionManager._signInGuest)
            AdManager.selfRef.showAd(selfRef.onAdCloseToCont);
        else
            SceneManager.LoadScene(1);

    }
    

    /// <summary>
    /// Same reporting and hand-off as endOfStage1Cont, continuing to scene index 1.
    /// </summary>
    public static void endOfStage2Cont()
    {
        print("END STAGE 2 CONT");
        ConnectionManager.instance.sendGameStatus(MonopolyCafe.Constants.keyGameStatDone, GameSettingsManager.username);
        string actionPerTurn = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.actionPerTurnLog);
        string achievementLogUserData = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.achievementCompletion);
        ConnectionManager.instance.sendLogUserData(GameSettingsManager.username, actionPerTurn, achievementLogUserData);
        if (OptionManager._signInGuest)
            AdManager.selfRef.showAd(selfRef.onAdCloseToCont);
        else
            SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Ad-close callback in the (sender, EventArgs) handler shape; loads scene index 0.
    /// </summary>
    public void onAdCloseToQuit(object sender, System.EventArgs args)
    {
            
            SceneManager.LoadScene(0);
        
    }
    /// <summary>
    /// Ad-close callback in the same shape; loads scene index 1.
    /// </summary>
    public void onAdCloseToCont(object sender, System.EventArgs args)
    {

           SceneManager.LoadScene(1);

    }


        /// <summary>
        /// Applies a played card: its effects run, then checkOrApplyCost, then ActionsManager
        /// counts one more use under the card's name. The category checks in EXE1 and the card
        /// count in EXE3point7 read that count.
        /// </summary>
        static void applyPlayedCardEffect(ActionPropertiesMonoB card)
        {
            card.effects();
            card.checkOrApplyCost(false);
            ActionsManager.selfRef.increaseCardUseCount(card.actionName);
        }

        /// <summary>
        /// Preparation before calculation
        /// </summary>
        public void preExecution()
        {
            // Hides the panels and button animation for the run; finishExecution shows them again.
            MainPanelManager.closeAllPanels();
            MainPanelManager.hideBtnAnim();

            // _isSimulating and the disabled camera panning mark a run in progress; only
            // finishExecution undoes them.
            var._isSimulating = true;
            InputManager.enableCameraPanning = false;
            StartCoroutine(startExecution());
        }

        IEnumerator startExecution()
        {
            // Waits a quarter second, then starts the run at step 0; every later step is reached
            // only through continueExecution.
            yield return new WaitForSeconds(0.25f);
            executeIx = 0;
            executionList[executeIx]();
            StopCoroutine(startExecution());
        }

        /// <summary>
        /// Every step ends by calling this, either at once or from a UI callback. Once the index
        /// passes the last step, it calls finishExecution instead of a step.
        /// </summary>
        void continueExecution()
        {
            executeIx++;
            if (executeIx >= executionList.Count)
            {
                finishExecution();
                return;
            }
            executionList[executeIx]();
        }

        /// <summary>
        /// First step: resets the card loop, takes the baseline snapshot on turn 1, records cash at
        /// the start of a year, runs per-turn research and stage 2 duration effects, then applies
        /// the first selected card and opens its feedback. The run then waits for
        /// feedbackForActionIsDone, which steps through the remaining cards via continueFeedback.
        /// </summary>
        void EXE1()
        {
            currSelActionIndex = 0;
            // Turn 1 has no earlier snapshot, so one is taken before any card changes the figures;
            // calculateMarketShare and getDataFrom need this baseline.
            if (var._turnNum == 1)
            {
                storePreviousData();
                savePreviousData();
            }
            // Quarter 1 turns (1, 5, 9, and so on) record the money the year starts with.
            if (yearQuarter == 1)
            {
                var._cashAtStartOfYear = var._money;
            }

            ActionsManager.selfRef.processResearchCardsPerTurn();
            // Durations are updated first, then ended effects are checked, and after-effects are
            // applied last.
            if (var._stage == 2)
            {
                DemographicManager.selfRef.updateDurationEffectDuration();
                DemographicManager.selfRef.checkDurationEnd();
                DemographicManager.selfRef.applyDurationAfterEffect();
            }

            List<ActionPropertiesMonoB> list = ActionsManager.selfRef.getSelectedCardList();
            // With no selected card, the step passes straight on and skips the card, category and
            // feedback work.
            if (list.Count > 0)
            {
                applyPlayedCardEffect(list[currSelActionIndex]);
                ActionsManager.selfRef.logAction(list[currSelActionIndex]);

                // Each category flag starts true and turns false as soon as one card in that
                // category has a use count of 0 or less. A category is therefore reported only
                // when every one of its cards has been played, and a category with no cards stays
                // true. The reports repeat on every turn with a played card while the condition
                // holds.
                bool resourceLvl3 = true;
                bool researchLvl3 = true;
                bool marketingLvl3 = true;
                bool prLvl3 = true;

                foreach (string key in ActionsManager.selfRef.var._allCardsList.Keys)
                {
                ActionPropertiesMonoB currCard = ActionsManager.selfRef.var._allCardsList[key].GetComponent<ActionPropertiesMonoB>();

                if(string.Equals(currCard.categoryStr, "Resource"))
                {
                    // _cardUseCount must hold an entry for every key of _allCardsList.
                    if(ActionsManager.selfRef.var._cardUseCount[key] <= 0)
                        resourceLvl3 = false;
                }
                else if(string.Equals(currCard.categoryStr, "Research"))
                {
                    if(ActionsManager.selfRef.var._cardUseCount[key] <= 0)
                        researchLvl3 = false;
                }
                else if(string.Equals(currCard.categoryStr, "Marketing"))
                {
                    if(ActionsManager.selfRef.var._cardUseCount[key] <= 0)
                        marketingLvl3 = false;
                }
                else if(string.Equals(currCard.categoryStr, "PR"))
                {
                    if(ActionsManager.selfRef.var._cardUseCount[key] <= 0)
                        prLvl3 = false;
                }

                }

                if(resourceLvl3)
                    CategoryCompleted.Send("Resource");
                if(researchLvl3)
                    CategoryCompleted.Send("Research");
                if(marketingLvl3)
                    CategoryCompleted.Send("Marketing");
                if(prLvl3)
                    CategoryCompleted.Send("PR");
            }
            else
            {
                continueExecution();
                return;
            }
            ResearchCounterHandler.updateCounterText();
        // Logs the latest action to both analytics managers, tagged with the current turn number.
        Analytics.AnalyticsManager.instance.logAction(ActionsManager.selfRef.getLastAction().actionId);
        UnityAnalyticsManager.CaptureAction(ActionsManager.selfRef.getLastAction().actionName, selfRef.var._turnNum);
            // Opens feedback for the first card; the run pauses until feedbackForActionIsDone.
            FeedbackData.activateFeedBackObj(list[currSelActionIndex].actionName);
        }

        /// <summary>
        /// Moves the card loop on. With two selected cards, closing the first feedback applies card
        /// index 1 and opens its feedback. Closing the second finds index 2 past the end and
        /// resumes the turn run.
        /// </summary>
        void continueFeedback()
        {
            List<ActionPropertiesMonoB> list = ActionsManager.selfRef.getSelectedCardList();

            currSelActionIndex++;
            if (currSelActionIndex >= list.Count)
            {
                continueExecution();
                return;
            }
            applyPlayedCardEffect(list[currSelActionIndex]);
            ActionsManager.selfRef.logAction(list[currSelActionIndex]);
            FeedbackData.activateFeedBackObj(list[currSelActionIndex].actionName);
        }

        /// <summary>
        /// Stage 2 only: when DemographicManager reports a finished survey, the survey panel opens
        /// and the run waits for finishSurvey; otherwise the step passes on.
        /// </summary>
        void EXE1point9()
        {
            if (_var._stage != 2)
            {
                continueExecution();
                return;
            }
            if (DemographicManager.selfRef.getDoneSurvey())
            {
                SurveyPanelManager.selfRef.MAIN_CONTAINER.SetActive(true);
                DemographicManager.selfRef.finishSurvey();
            }
            else
            {
                continueExecution();
            }
        }

        /// <summary>
        /// Survey panel callback; resumes the run at its next step.
        /// </summary>
        public void finishSurvey()
        {
            continueExecution();
        }

        /// <summary>
        /// Works out the turn's money with the stage's own formula, records the change against the
        /// last snapshot, and stops on a loss. Otherwise it updates which cards are disabled or
        /// newly available and passes on.
        /// </summary>
        void EXE2()
        {
            if (var._stage == 1)
            {
                finalCalculations();
            }
            else if (var._stage == 2)
            {
                finalCalculations2();
                DemographicManager.selfRef.updateDurationEffectCurrData();
            }
            // _previousData still holds last turn's figures here, since the new snapshot is taken
            // later, in EXE3point54.
            var._changedData.setUpData(var._previousData);

            // On a loss the logs are sent and continueExecution is not called, so the later steps
            // and finishExecution do not run for this turn.
            if (checkLoseConditions())
            {
                string actionPerTurn = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.actionPerTurnLog);
                string achievementLogUserData = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.achievementCompletion);
                ConnectionManager.instance.sendLogUserData(GameSettingsManager.username, actionPerTurn, achievementLogUserData);
                return;
            }
            // Disabling runs before adding; then the event director's flags for new or disabled
            // cards are reset.
            ActionsManager.selfRef.processIfAnyCardsToDisable();
            ActionsManager.selfRef.processIfAnyNewCardToAdd();
            EventDirectorManager.selfRef.resetNewDisableCardFlags();
            continueExecution();
        }

        /// <summary>
        /// Pans the main camera to the first store over 0.4 seconds with LeanTween. EXE3After is
        /// scheduled after the same delay, so the sales display starts when the pan ends.
        /// </summary>
        void EXE3()
        {
            float panDuration = 0.4f;
            Vector2 firstStorePosition = StoreManager.selfRef.getStore(0).transform.position;
            LeanTween.moveX(Camera.main.gameObject, firstStorePosition.x, panDuration);
            LeanTween.moveY(Camera.main.gameObject, firstStorePosition.y, panDuration);

            // Invoke finds the method by its name string, so renaming EXE3After breaks this call.
            Invoke("EXE3After", panDuration);
        }
        /// <summary>
        /// Clears the selected cards and shows the sales coins, civilians and money panel; the run
        /// waits for doneWithSalesPanel.
        /// </summary>
        void EXE3After()
        {
            MainPanelManager.reinitActionPanel();
            ActionsManager.selfRef.removeAllSelectedCard();
            MainPanelManager.showMoneyPanel();
            CoinManager.selfRef.initSalesCoins();
            CivilianManager.selfRef.showCivSales();
            StoreManager.selfRef.calculateStoreValues();
            if (var._stage == 2) MainPanelManager.updateHappinessRating();
        }

        /// <summary>
        /// Sales panel callback; resumes the run at its next step.
        /// </summary>
        public void doneWithSalesPanel() { continueExecution(); }

        /// <summary>
        /// Stage 1 economics. Example: 10 labour at 50 costs 500, and 2 stores at 300 cost 600.
        /// Supply 120 against demand 100 sells 100 units; at a price of 20 that is 2000 revenue,
        /// and 900 profit is added to money.
        /// </summary>
        void finalCalculations()
        {
            calculateMarketShare();
            long preCash = var._money;
            var._labourUpkeep = var._totalLabour * var._costPerLabour;
            var._storeUpkeep = var._store * var._upkeepPerStore;
            // Sales are capped by whichever of supply and demand is smaller.
            var._toSell = var._totalSupplyOutput;
            if (var._totalSupplyOutput > var._totalDemand)
            {
                var._toSell = var._totalDemand;
            }
            var._revenue = var._toSell * var._price;
            var._profit = var._revenue - var._labourUpkeep - var._storeUpkeep;

            // Money takes the profit before the action cost is subtracted below, so that cost
            // changes only the reported _profit and _totalCosts here: a 200 cost reports 700
            // profit.
            var._money += var._profit;
            // Without any action taken, _otherCosts, _actionPlayed and _totalCosts keep their
            // earlier values.
            if (ActionsManager.selfRef.getNumberOfActionsTaken() != 0)
            {
                var._otherCosts = (int)ActionsManager.selfRef.getLastAction().totalMoneyCost;
                // With 1000 cash before, 2000 revenue and a 200 cost, _moneyRevenue is 3200.
                var._moneyRevenue = preCash + var._revenue + var._otherCosts;
                var._profit -= (int)ActionsManager.selfRef.getLastAction().totalMoneyCost;
                var._actionPlayed = ActionsManager.selfRef.getLastAction().actionName;
                var._totalCosts = var._labourUpkeep + var._storeUpkeep + var._otherCosts;
            }
            
        }

        /// <summary>
        /// Restarts the cash text's "CashTextScaleUp" state from the beginning. Layer -1 lets the
        /// Animator pick the layer that holds that state, and time 0 replays it even if it is
        /// already playing. Enabling the Animator first makes sure it runs.
        /// </summary>
        public void gainMoney()
        {
            CashAmtText.gameObject.GetComponent<Animator>().enabled = true;       
            CashAmtText.GetComponent<Animator>().Play("CashTextScaleUp", -1, 0f);
        }

        /// <summary>
        /// Stage 2 economics: DemographicManager returns revenue across all groups and sets _toSell
        /// through the out argument, and profit starts equal to revenue with no upkeep taken off.
        /// The action cost handling matches finalCalculations. _totalCosts uses the _labourUpkeep
        /// and _storeUpkeep values already held, since this method does not recompute them.
        /// </summary>
        void finalCalculations2()
        {
            long preCash = var._money;
            var._revenue = DemographicManager.selfRef.calculateRevenueForAll(out var._toSell);
            var._profit = var._revenue;

            var._money += var._profit;
            if (ActionsManager.selfRef.getNumberOfActionsTaken() != 0)
            {
                var._otherCosts = (int)ActionsManager.selfRef.getLastAction().totalMoneyCost;
                var._moneyRevenue = preCash + var._revenue + var._otherCosts;
                var._profit -= (int)ActionsManager.selfRef.getLastAction().totalMoneyCost;
                var._actionPlayed = ActionsManager.selfRef.getLastAction().actionName;
                var._totalCosts = var._labourUpkeep + var._storeUpkeep + var._otherCosts;
            }
        }

        /// <summary>
        /// Stage 2 closes its own UI before the sales feedback opens; the run waits for
        /// doneWithSalesFeedback.
        /// </summary>
        void EXE3point1()
        {
            switch (var._stage)
            {
                case 1:
                    break;
                case 2:
                    MainPanelManager.closeAllStage2UI();
                    break;
            }
            SalesFeedbackManager2.selfRef.showSalesFeedback(var._stage);
        }

        /// <summary>
        /// Sales feedback callback; resumes the run at its next step.
        /// </summary>
        public void doneWithSalesFeedback() { continueExecution(); }

        /// <summary>
        /// Passes straight on to the next step.
        /// </summary>
        void EXE3point5()
        {
            continueExecution();
        }

        /// <summary>
        /// Revenue feedback callback; resumes the run at its next step.
        /// </summary>
        public void doneWithRevenueFeedback() { continueExecution(); }

        /// <summary>
        /// Saves this turn's snapshot after the profit calculation, so the history and
        /// _previousData now hold the finished turn. Stage 1 also opens the quarterly report and
        /// waits for quarterPanelHasClosed. Stage 2 records degree card use and passes on at once.
        /// </summary>
        void EXE3point54()
        {
            switch (var._stage)
            {
                case 1:
                    MainPanelManager.openQuarterlyReportPanel();
                    storePreviousData();
                    savePreviousData();
                    break;
                case 2:
                    storePreviousData();
                    savePreviousData();
                    ActionsManager.selfRef.checkAndRecordNumOfDegreeCardUsed();
                    continueExecution();
                    break;
            }
        }

        void EXE3point55()
        {
            MainPanelManager.openProfitStatePanel();
        }

        /// <summary>
        /// Passes straight on to the next step.
        /// </summary>
        void EXE3point6()
        {
            continueExecution();
        }

        public void quarterPanelHasClosed() { continueExecution(); }
        public void profitStatePanelHasClosed() { continueExecution(); }





        /// <summary>
        /// Year-end step, acting on fourth-quarter turns. Stage 1 adds the year's profit, builds
        /// the yearly summary before opening its panel, and sends a CompleteOneYear event with the
        /// number of distinct cards used, the year and the total red flags. Stage 2 refreshes
        /// historical info every turn but opens the panel only at year end. At year end the run
        /// waits for yearlySummaryPanelHasClosed; other turns pass on.
        /// </summary>
        void EXE3point7()
        {
            if (selfRef.var._stage == 1)
            {
                if (yearQuarter == 4)
                {
                    //find year profit
                    int yearTotalProfit = calCurrCalYearProfit();
                    var._yearlyProfit.Add(yearTotalProfit);

                    //Captures total achievement completion before the year is over
                    HistoricalPanelManager.selfRef.calYearlySummary();
                    HistoricalPanelManager.selfRef.openHistoricalPanel();

                // Red flags are summed over every flag type counted by analytics.
                int numOfRedFlags = 0;
                foreach (string key in Analytics.AnalyticsManager.instance.redFlagsCount.Keys)
                {
                    numOfRedFlags += Analytics.AnalyticsManager.instance.redFlagsCount[key];
                }

                // Counts cards used at least once, not total plays: a card played three times adds
                // 1.
                int numOfCardUsed = 0;
                foreach (string key in ActionsManager.selfRef.var._cardUseCount.Keys)
                {
                    if (ActionsManager.selfRef.var._cardUseCount[key] > 0) numOfCardUsed += 1;
                }

                // EXE4 has not yet advanced the turn, so at turn 8 the year sent is 1, the second
                // year.
                CompleteOneYear.Send(numOfCardUsed, selfRef.year, numOfRedFlags);
                }
                else
                {
                    continueExecution();
                }
            }
            else if (selfRef.var._stage == 2)
            {
                HistoricalPanelManager.selfRef.calHistoricalPanelInfo();
                if (yearQuarter == 4)
                {
                    int yearTotalProfit = calCurrCalYearProfit();
                    var._yearlyProfit.Add(yearTotalProfit);
                    HistoricalPanelManager.selfRef.openHistoricalPanel();
                }
                else
                {
                    continueExecution();
                }
            }

        }

        /// <summary>
        /// Year-end panel callback; resumes the run at its next step.
        /// </summary>
        public void yearlySummaryPanelHasClosed() { continueExecution(); }

        /// <summary>
        /// Stage 1 year-end verdict on profit: average cost per unit is _totalCosts divided by
        /// _totalSupplyOutput, compared with the price. Costs of 1800 over 120 units give 15, below
        /// a price of 20, so the verdict is "supernormal". An average above the price gives
        /// "subnormal", and only an exact float match gives "normal". The diagrams dialogue then
        /// opens with the market share and verdict, and the step does not continue the run itself;
        /// other quarters and stages pass on.
        /// </summary>
        void EXE3point8()
        {
            switch (var._stage)
            {
                case 1:
                    if (yearQuarter == 4)
                    {
                        int marketSharePercentage = var.getMarketSharePercentage;
                        float cost = (float)var._totalCosts / var._totalSupplyOutput;
                        string maxProfit = string.Empty;
                        if (cost == var._price)
                        {
                            maxProfit = "normal";
                        }
                        else if (cost > var._price)
                        {
                            maxProfit = "subnormal";
                        }
                        else
                        {
                            maxProfit = "supernormal";
                        }
                        bool playStraightAway = false;
                        DialougueManager.yearSummaryDiagrams(marketSharePercentage, maxProfit, playStraightAway);
                    }
                    else
                    {
                        continueExecution();
                    }
                    break;
                default:
                    continueExecution();
                    break;
            }
        }

        /// <summary>
        /// Advances the turn only after all reports, so every earlier step used the finished turn's
        /// number.
        /// </summary>
        void EXE4()
        {
            var._turnNum++;


            switch (var._stage)
            {
                case 1:
                    // fullYear uses the new turn number. Once the advanced turn falls in
                    // Constants.gameOverYear or later, the logs are sent, ackLose is called with
                    // an empty reason, and the run stops without continuing.
                    if (fullYear >= Constants.gameOverYear)
                    {
                        string actionPerTurn = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.actionPerTurnLog);
                        string achievementLogUserData = JsonConvert.SerializeObject(Analytics.AnalyticsManager.instance.achievementCompletion);
                        ConnectionManager.instance.sendLogUserData(GameSettingsManager.username, actionPerTurn, achievementLogUserData);

                        MainPanelManager.ackLose(string.Empty);
                        return;
                    }
                    break;
                case 2:
                    // Stage 2 sets _maximumProfits once money reaches Constants.winningCoins;
                    // nothing here clears the flag.
                    if (var._money >= Constants.winningCoins) var._maximumProfits = true;
                    break;
            }
            // Shows the turn feedback; the run waits for turnFBHasClosed.
            MainPanelManager.updateTurnInfoPanel();
            MainPanelManager.displayTurnFB();
        }

        /// <summary>
        /// In stage 2, price regulation causes a loss unless maximum profits were reached: the
        /// regulation dialogue and lose panel open, and the run still moves on. Otherwise, a
        /// passing advance check opens the stage 2 intro and leaves the run waiting for a dialogue
        /// callback; if the check fails, the step passes on.
        /// </summary>
        void EXE5()
        {
            if (var._stage == 2 && checkPriceRegulation() && !var._maximumProfits)
            {
                selfRef.startInfoDialougue("priceRegulation");
                WinLoseGameManager.selfRef.showLoseGamePanelStage2();
                continueExecution();
                return;
            }
            if (checkAdvanceStageConditions())
            {
                startInfoDialougue("stage2intro");
            }
            else
            {
                    continueExecution();
            }
        }

        /// <summary>
        /// Last step: each newly completed achievement is logged to both analytics managers and
        /// sent as an unlock event, then the achievement panels process them. The new-completed
        /// list is read before finishProcessList runs. The run waits for finishAchievementFeedback,
        /// after which continueExecution finds no more steps and calls finishExecution.
        /// </summary>
        void EXE5point1()
        {
            AchievementManager.selfRef.checkForAchievements();
            List<string> list = AchievementManager.selfRef.getNewCompletedList();
            for (int i = 0; i < list.Count; i++)
            {
                Analytics.AnalyticsManager.instance.logAchievement(list[i]);

                UnityAnalyticsManager.CaptureAchievement(list[i], selfRef.var._turnNum);
                TGASDKDalnonexPathtoMonopoly.Event.AchievementUnlocked.Send(list[i]);
            }

            AchievementPanelManager.selfRef.processAchievements();
            AchievementManager.selfRef.finishProcessList();
            AchievementManager.selfRef.checkForRevealed();
            AchievementPanelManager.selfRef.reinitAchievementPanel();
            AchievementPanelManager.selfRef.processToComplete();
        }

        public void finishAchievementFeedback()
        {
            continueExecution();
        }

        /// <summary>
        /// Ends a turn run: restores the buttons, info panel and stage 2 UI, finalises the research
        /// counter, clears _isSimulating, re-enables camera panning and saves the game through
        /// Toolbox.
        /// </summary>
        void finishExecution()
        {
            MainPanelManager.showAllButtons();
            MainPanelManager.showInfoPanel();
            MainPanelManager.showBtnAnim();
            if (var._stage == 2)
            {
                MainPanelManager.openAllStage2UI();
            }
            ResearchCounterHandler.finaliseResearchCounter();
            var._isSimulating = false;
            InputManager.enableCameraPanning = true;

            Toolbox.Instance.saveData();
        }

        /// <summary>
        /// Feedback close for one played card; advances the card loop, not the step list.
        /// </summary>
        public void feedbackForActionIsDone()
        {
            continueFeedback();
        }

        /// <summary>
        /// Callback that resumes the run at its next step.
        /// </summary>
        public void noMoreNewCards()
        {
            continueExecution();
        }

        public void summaryPanelHasClosed()
        {
            continueExecution();
        }

        /// <summary>
        /// Closing the turn feedback opened in EXE4 resumes the run at the following step.
        /// </summary>
        public void turnFBHasClosed()
        {
            continueExecution();
        }

        /// <summary>
        /// Initialize/prepare all the settings and variables needed at the beginning of the game
        /// </summary>
        /// 
        public void Initialize()
        {
            // When Toolbox already reports a completed initialize, this returns before any
            // assignment, including _selfRef.
            if (Toolbox.Instance.completedInitialize)
                return;
    
            // Set first, so selfRef is available to everything that runs later.
            _selfRef = this;
           
            Analytics.AnalyticsManager.instance.logSessionStart();
            print("HI");
            optionObj = GameObject.FindGameObjectWithTag("OptionObj");
            // Fresh state for a new game starting at turn 1 in stage 1. The data sheet is read
            // before the defaults are applied, and the competitor keys must exist before
            // calculateMarketShare picks one.
            _var = new SimVar();
            if (var._previousTurnData == null) var._previousTurnData = new List<GameVar>();
            if (var._yearlyProfit == null) var._yearlyProfit = new List<int>();
            var._turnNum = 1;
            var._stage = 1;
            var.getDataFromDataSheet();
            var.initDefaultValues();
            var.initializeCompetitorKeys();
            var._changedData = new ChangedData();
            var._doingInfoDialougue = false;
            var._hasBegan = false;
            var._isEndGame = false;

            TGASDK.TGA.UpdateUserState("In Game");
            // Built last, so preExecution has a step list to start.
            initExecute();
        }

        /// <summary>
        /// Releases the history, yearly profit and default competitor demand data, LaborData and
        /// the step list, then clears the game flags.
        /// </summary>
        void OnDestroy()
        {
            var._previousTurnData.Clear();
            var._previousTurnData = null;
            var._yearlyProfit.Clear();
            var._yearlyProfit = null;
            LaborData.Destroy();

            var._defaultCompeteDemand.Clear();
            var._defaultCompeteDemand = null;
            var._changedData = null;

            destroyExecute();
            resetGameFlags();
        }

        private void Update()
        {
            // Feeds each frame's elapsed time to the analytics session timer.
            Analytics.AnalyticsManager.instance.updateTimer(Time.deltaTime);
        }
}
