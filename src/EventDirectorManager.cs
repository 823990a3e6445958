using UnityEngine;

public class EventDirectorManager : MonoBehaviour
{
    private static EventDirectorManager _selfRef;
    private EventVar _var;
    private GameObject newCard;

    public static EventDirectorManager selfRef {
        get { return _selfRef; }
    }

    public EventVar var {
        get { return _var; }
    }

    /// <summary>
    /// Clears only the three acknowledgement checks, so the disabled-card, new-card and
    /// finished-effect panels are checked again; _isShowingCardAck is left as it is.
    /// </summary>
    public void resetNewDisableCardFlags() {
        var._hasCheckedForNewCards = false;
        var._hasCheckedForDisableCards = false;
        var._hasCheckedForFinishedEffect = false;
    }

    public void Initialize()
    {
        // Once the toolbox reports initialisation complete, a second call keeps the existing
        // instance and its flags.
        if (Toolbox.Instance.completedInitialize)
        {
            return;
        }

        _selfRef = this;
        _var = new EventVar();
    }

    // Update is called once per frame
    void Update()
    {
        /** For when the user has selected stage 2 and needs to be brought to stage 2 top up page */
        if (OptionManager.stage == 2 && !var._hasStartedStage) {
            SimManager.selfRef.startWithStage2();
            var._hasStartedStage = true;
            var._hasShownObjectives = true;
        }
        /** To determine if the game Lesson has begun
         * This mainly determines if the first of the Lesson Dialouge has been shown and dismissed
         * */
        if (!var._hasBegan && SimManager.selfRef.var._stage == 1)
        {
            MainPanelManager.hideInfoPanel();
            MainPanelManager.hideAllButtons();
            SimManager.selfRef.startInfoDialougue("beginGame");
            var._hasBegan = true;
        }
        //when it begins, it is then ready for user input
        else if (var._hasBegan)
        {
            if (!DialougueManager.getIsActive() && !var._nameLediInput && SimManager.selfRef.var._stage == 1)
            {
                //mark users one time input as done
                SimManager.selfRef.startInfoDialougue("inputCafeName");
                var._nameLediInput = true;
            }
        }

        /** Check to start first stage of relevant conversation */
        if (var._nameLediInput && !var._nameLediUpdate && !DialougueManager.getIsActive() && SimManager.selfRef.var._stage == 1)
        {
            PieChartPanelManager.selfRef.updateSelfName();
            var._nameLediUpdate = true;
        }
        //startingScenario
        if (SimManager.selfRef.var._stage == 1 && !var._hasStartedStage && var._nameLediUpdate)
        {
            SimManager.selfRef.startInfoDialougue("startingScenario");
            var._hasStartedStage = true;
        }
        if (SimManager.selfRef.var._stage == 1 && var._hasStartedStage && !var._hasShownObjectives && !DialougueManager.getIsActive())
        {
            SimManager.selfRef.startInfoDialougue("showObjectives");
            var._hasShownObjectives = true;
        }
        /** Done dialouge section */

        /** Begin checking for any updates to scenario */
        //sleeps Update if we arent at the right stage to show these prompts
        if (!var._hasShownObjectives)
            return;
        //show info updates only when we are not currently doing an info dialouge happening
        if (SimManager.selfRef.var._doingInfoDialougue)
            return;

        // sleeps updates when we have not finished simulating
        if (SimManager.selfRef.var._isSimulating) {
            return;
        }

        if (var._isShowingCardAck) {
            return;
        }

        // Only one acknowledgement panel is shown per frame; the disabled-card check runs first,
        // and the new-card and finished-effect checks wait until it has set its done flag.
        if (!var._isShowingCardAck && !var._hasCheckedForDisableCards) {
            if (ActionsManager.selfRef.getDisableCardList().Count > 0) {
                // Indexes the list with the manager's current position rather than 0, so the panel
                // walks through the disabled cards one at a time as each acknowledgement advances
                // that index.
                GameObject disCard = ActionsManager.selfRef.getDisableCardList()[ActionsManager.selfRef.var._currDisCardListIx];
                DisableAckPanelManager.selfRef.informUserDisable(disCard.GetComponent<ActionPropertiesMonoB>());
                var._isShowingCardAck = true;
            } else {
                print("NOTHING");
                finishDisableCardAck();
            }
        }

        if (!var._isShowingCardAck && !var._hasCheckedForNewCards) {
            if (ActionsManager.selfRef.getNewCardList().Count > 0) {
                newCard = ActionsManager.selfRef.getNewCardList()[ActionsManager.selfRef.getCurrNewCardListIx()];
                // The flag is set before the delayed open so later frames return early instead of
                // picking the card again during the one second wait.
                var._isShowingCardAck = true;
                // Research cards first show the research-complete panel with the animator off, and
                // the new-card panel opens one second later through Invoke; other categories open
                // at once with the animator on.
                if (newCard.GetComponent<ActionPropertiesMonoB>().categoryStr.Equals("Research")) {
                    NewCardAckPanelManager.selfRef.showResearchCompletePanel(newCard.GetComponent<ActionPropertiesMonoB>());
                    NewCardAckPanelManager.selfRef.gameObject.GetComponent<Animator>().enabled = false;
                    // Invoke looks the method up by name, so renaming openNewCardAckPanel breaks
                    // this silently.
                    Invoke("openNewCardAckPanel", 1f);
                    print("invoke openNewCardAck");
                } else {
                    openNewCardAckPanel();
                    NewCardAckPanelManager.selfRef.gameObject.GetComponent<Animator>().enabled = true;
                }
            } else {
                print("NOTHING");
                finishNewCardAck();
            }
        }


        //Finished Effect Handling
        if (!var._isShowingCardAck && !var._hasCheckedForFinishedEffect) {
            // Each finished-effect acknowledgement ends by calling finishEffectFinishAck, which
            // clears _isShowingCardAck and marks the check done.
            if (DemographicManager.selfRef._effectFinishedList.Count > 0) {
                var._isShowingCardAck = true;
                DemographicManager.selfRef.startDurationEffectAck();
            } else {
                finishEffectFinishAck();
            }
        }

        // wait for the player to click on the ack panel before continuing the stuff
        if (var._isShowingCardAck) {
            return;
        }

        //check for updates on the lesson frame
        if (!SimManager.selfRef.var._doingInfoDialougue)
        {
            processUpdLessonDialougue();
        }    
        
        //check for updates on the tutorial section
        processTutUpd();

        //check for updates on the endGame summary thing
        if (!SimManager.selfRef.var._doingInfoDialougue)
        {
            processUpdEndGameSummary();
        }    
        // All three teach calls are guarded by the same check, so each one runs only while no
        // dialogue and no info dialogue is active.
        if(!DialougueManager.selfRef.dialougueIsActive() && !SimManager.selfRef.var._doingInfoDialougue){
            TutorialManager2.selfRef.teachSurveyOutside();
        }
        if(!DialougueManager.selfRef.dialougueIsActive() && !SimManager.selfRef.var._doingInfoDialougue){
            TutorialManager2.selfRef.teachNewPriceStrat();
        }
        if(!DialougueManager.selfRef.dialougueIsActive() && !SimManager.selfRef.var._doingInfoDialougue){
            TutorialManager2.selfRef.teachConsumerNotHappy();
        }
    }

    /// <summary>
    /// Also reached by name through Invoke; it uses the card stored in newCard, so newCard must not
    /// change before the delayed call.
    /// </summary>
    public void openNewCardAckPanel() {
        print("openNewCardAckPanel()");
        NewCardAckPanelManager.selfRef.informUserNew(newCard.GetComponent<ActionPropertiesMonoB>());
    }
    /// <summary>
    /// Each finish method clears the showing flag and marks its own check done, so Update moves on
    /// to the next check on the following frame.
    /// </summary>
    public void finishDisableCardAck() {
        var._isShowingCardAck = false;
        var._hasCheckedForDisableCards = true;
    }
    public void finishNewCardAck() {
        var._isShowingCardAck = false;
        var._hasCheckedForNewCards = true;
    }
    public void finishEffectFinishAck() {
        var._isShowingCardAck = false;
        var._hasCheckedForFinishedEffect = true;
    }

    /** This function processes all updates that have to do with the Tutorial part of the game. */
    void processTutUpd()
    {
        // skip updates when we have not finished simulating
        if (SimManager.selfRef.var._isSimulating)
        {
            return;
        }
        if (SimManager.selfRef.var._doingInfoDialougue)
        {
            return;
        }
        if (TutorialManager.selfRef.isInTutorial)
        {
            return;
        }
        if (SimManager.selfRef.var._stage != 1)
        {
            return;
        }

        //short initial tutorial
        if (!var._hasDoneActionBtnTut)
        {
            TutorialManager.selfRef.startTutorial(TutorialType.Action);
            var._hasDoneActionBtnTut = true;
            MainPanelManager.showAllButtons();
            MainPanelManager.showInfoPanel();
            MainPanelManager.showBtnAnim();
            return;
        }

        if (var._hasFinishedActionBtnTut
        && !var._hasDoneInfoBtnTut)
        {
            // Waits until the action panel is closed, so the info button tutorial does not appear
            // on top of it.
            if (!SimManager.selfRef.var._isSimulating && !ActionPanelManager.selfRef.ACTION_PANEL_CONTAINER.activeSelf)
            { 
                TutorialManager.selfRef.startTutorial(TutorialType.InfoBtn);
                var._hasDoneInfoBtnTut = true;
                return;
            }
        }

        if (!var._hasDoneInfoArrowTut
        && DetailPanelManager.selfRef.DETAIL_PANEL_CONTAINER.activeSelf)
        {
            TutorialManager.selfRef.startTutorial(TutorialType.InfoArrowBtn);
            var._hasDoneInfoArrowTut = true;
            return;
        }
        if (!var._hasDoneAchieveTut
        && var._hasFinishedInfoArrowTut
        && !DetailPanelManager.selfRef.DETAIL_PANEL_CONTAINER.activeSelf)
        {
            TutorialManager.selfRef.startTutorial(TutorialType.Achieve);
            var._hasDoneAchieveTut = true;
            return;
        }
        if (!var._hasDoneAchieveCloseTut
        && var._hasFinishedAchieveTut
        && AchievementPanelManager.selfRef.ACHIEVEMENT_PANEL_CONTAINER.activeSelf)
        {
            TutorialManager.selfRef.startTutorial(TutorialType.AchieveClose);
            var._hasDoneAchieveCloseTut = true;
            return;
        }        
        if (!var._hasDoneFinalTut
        && var._hasFinishedAchieveCloseTut)
        {
            TutorialManager.selfRef.startTutorial(TutorialType.FinalTut);
            var._hasDoneFinalTut = true;

            //hide guide button after a while
            Invoke("finishedFinalTut", 4f);
            return;            
        }
    }

    /** This function processes all updates that have to do with the Tutorial part of the game. */
    public void startCoinTutorial()
    {
        // Runs only once the coin count is above zero, and only once per game.
        if (!var._hasDoneCoinTut && CoinManager.selfRef.getCoinCount() > 0)
        {
            TutorialManager.selfRef.startTutorial(TutorialType.CoinCollect);
            var._hasDoneCoinTut = true;

            //hide guide button after a while
            Invoke("finishedCoinTut", 3f);
            return;
        }
    }

    /** set of events to update a particular earlier tutorial, in correct order, just to be safe */
    public void finishedActionBtnTut()
    {
        var._hasFinishedActionBtnTut = true;
    }
    public void finishedHireBtnTut()
    {
        var._hasFinishedHireTut = true;
    }
    public void finishedInfoBtnTut()
    {
        var._hasFinishedInfoBtnTut = true;
    }
    public void finishedInfoArrowBtnTut()
    {
        var._hasFinishedInfoArrowTut = true;
    }
    public void finishedAchieveTut()
    {
        var._hasFinishedAchieveTut = true;
    }
    public void finishedAchieveCloseTut()
    {
        var._hasFinishedAchieveCloseTut = true;
    }
    void finishedFinalTut()
    {
        var._hasFinishedFinalTut = true;
        TutorialManager.selfRef.stopTutorial();
    }
    void finishedCoinTut()
    {
        var._hasFinishedCoinTut = true;
        TutorialManager.selfRef.stopTutorial();
    }

    void processUpdLessonDialougue()
    {
        if (SimManager.selfRef.var._isSimulating)
        {
            return;
        }
        switch (SimManager.selfRef.var._stage)
        {
            case 1:
                processGame1Dialogue();
                break;
            case 2:
                processGame2Dialogue();
                break;
            default:
                break;
        }
    }

    void processGame1Dialogue() {
        // These branches are an else-if chain, so at most one stage 1 lesson dialogue starts per
        // call. The three monopoly routes also set _endGame.
        if (SimManager.selfRef.var._ownershipMonopoly && !var._hasTurnNum12)
        {
            SimManager.selfRef.startInfoDialougue("signExclusiveDeal");
            var._hasTurnNum12 = true;
            var._endGame = true;
        }
        else if (SimManager.selfRef.var._patentMonopoly && !var._hasTurnNum13)
        {
            SimManager.selfRef.startInfoDialougue("signPatent");
            var._hasTurnNum13 = true;
            var._endGame = true;
        }
        else if (SimManager.selfRef.var._store >= 3 && SimManager.selfRef.var.getMarketSharePercentage  >= 80 && !var._hasTurnNum14) {
            SimManager.selfRef.startInfoDialougue("marketMonopoly");
            var._hasTurnNum14 = true;
            var._endGame = true;
        }
        else if (checkEquilibrium() && !var._equilibrium)
        {
            SimManager.selfRef.startInfoDialougue("equilibrium");
            var._equilibrium = true;
        }
    }

     void processGame2Dialogue() {

        // Only the previous turn's action is checked. Each price discrimination dialogue shows
        // once, and priceDiscriminationTwo also needs the Online E-Commerce duration to have
        // ended.
        if (SimManager.selfRef.var._previousData.actionPlayed != null) {
            
            if (SimManager.selfRef.var._previousData.actionPlayed.Equals("Price Haggling") 
                        && !var._hasPriceHaggling) {
                    SimManager.selfRef.startInfoDialougue("priceHaggling");
                    var._hasPriceHaggling = true;
            } else  if (SimManager.selfRef.var._previousData.actionPlayed.Equals("Size Pricing")
                            || SimManager.selfRef.var._previousData.actionPlayed.Equals("Bulk Purchase Card")
                                || SimManager.selfRef.var._previousData.actionPlayed.Equals("Buy 2 Get 1 Free")
                                    || SimManager.selfRef.var._previousData.actionPlayed.Equals("Loyalty Card Program")) {
                if (!var._has2ndDegreePD) {
                    SimManager.selfRef.startInfoDialougue("secondDegree");
                    var._has2ndDegreePD = true;
                }
            } else if (SimManager.selfRef.var._previousData.actionPlayed == "Decrease Price in Residential Dist"
                || SimManager.selfRef.var._previousData.actionPlayed == "Student Pricing") {
                if (!var._has3rdDegreeElastic) {
                    SimManager.selfRef.startInfoDialougue("thirdDegreeElastic");
                    var._has3rdDegreeElastic = true;
                }
            } else if (SimManager.selfRef.var._previousData.actionPlayed == "Increase Price in Finance Dist"
                && !var._has3rdDegreeInelastic) {
                SimManager.selfRef.startInfoDialougue("thirdDegreeInelastic");
                var._has3rdDegreeInelastic = true;
            } else if (SimManager.selfRef.var._previousData.actionPlayed.Equals("Online E-Commerce") && !var._hasPriceDiscriminating) {
                SimManager.selfRef.startInfoDialougue("priceDiscriminationOne");
                var._hasPriceDiscriminating = true;
            } else if (var._hasPriceDiscriminating && !var._hasPriceDiscriminatingTwo 
                    && DemographicManager.selfRef.checkDurationEnd("Online E-Commerce")) {
                SimManager.selfRef.startInfoDialougue("priceDiscriminationTwo");
                var._hasPriceDiscriminatingTwo = true;
            }
        }

        // Stage 2 ends when happiness drops to 50 or below, or when 4 or more degree cards have
        // been used. Profits count as maximised only if that is true at the moment the stage ends.
        if (SimManager.selfRef.var._consumerHappiness <= 50 || ActionsManager.selfRef.getNumOfDegreeCardUsed() >= 4) {
            var._endGame = true;
            if (!var._hasMaximisedProfits && SimManager.selfRef.var._maximumProfits) {
                var._hasMaximisedProfits = true;
            }
        }
    }

    /** This function processes actions from the Lesson Frame */
    void processUpdLessonDialougue_backup()
    {
        if (SimManager.selfRef.var._isSimulating)
        {
            return;
        }
            //turnNum3 2 Hire
            if (ActionsManager.selfRef.var._cardUseCount["Hire"] == 1 && !var._hasTurnNum3)
            {
                SimManager.selfRef.startInfoDialougue("supplyIsUp");
                var._hasTurnNum3 = true;
            }
            //turnNum4 2 Fire
            else if (ActionsManager.selfRef.var._cardUseCount["Fire"] == 1 && !var._hasTurnNum4)
            {
                SimManager.selfRef.startInfoDialougue("supplyIsDown");
                var._hasTurnNum4 = true;
        }
            //turnNum5 2 Promote
            else if (ActionsManager.selfRef.var._cardUseCount["Promote"] == 1 && !var._hasTurnNum5)
            {
                SimManager.selfRef.startInfoDialougue("demandIsUp");
                var._hasTurnNum5 = true;
            }
            //turnNum6 2 Expand Store
            else if (ActionsManager.selfRef.var._cardUseCount["Expand Store"] == 1 && !var._hasTurnNum6)
            {
                SimManager.selfRef.startInfoDialougue("expandStore");
                var._hasTurnNum6 = true;
            }
            //turnNum7 2 Research
            else if (ActionsManager.selfRef.var._cardUseCount["Research"] == 1 && !var._hasTurnNum7)
            {
                SimManager.selfRef.startInfoDialougue("researchStart");
                var._hasTurnNum7 = true;
            }
            //turnNum8 2 Buzzer Self Served Tech
            else if (ActionsManager.selfRef.getIfCardIsJustNewlyUnlocked("Buzzer Self Served Tech")
                    && !var._hasTurnNum8)
            {
                SimManager.selfRef.startInfoDialougue("buzzerTechUnlock");
                var._hasTurnNum8 = true;
            }
            //turnNum9 2 Automated Instant Coffee Machine
            else if (ActionsManager.selfRef.getIfCardIsJustNewlyUnlocked("Automated Instant Coffee Machine")
                    && !var._hasTurnNum9)
            {
                SimManager.selfRef.startInfoDialougue("autoCoffeeUnlock");
                var._hasTurnNum9 = true;
            }
            //turnNum10 did not give in introduction packet

            //turnNum11 2 Negotiate Deal
            else if (ActionsManager.selfRef.var._cardUseCount["Negotiate"] == 1 && !var._hasTurnNum11)
            {
                SimManager.selfRef.startInfoDialougue("negotiateDeal");
                var._hasTurnNum11 = true;
            }
            //turnNum12 2 Signed Exclusive Deal
            else if(SimManager.selfRef.var._ownershipMonopoly && !var._hasTurnNum12)
            {
                SimManager.selfRef.startInfoDialougue("signExclusiveDeal");
                var._hasTurnNum12 = true;
            }
            //turnNum13 2 Signed Patent
            else if(SimManager.selfRef.var._patentMonopoly && !var._hasTurnNum13)
            {
                SimManager.selfRef.startInfoDialougue("signPatent");
                var._hasTurnNum13 = true;
            }
            //turnNum14 2 Monopolize Market Segments
            else if(SimManager.selfRef.var._store>=3 && !var._hasTurnNum14)
            {
                SimManager.selfRef.startInfoDialougue("marketMonopoly");
                var._hasTurnNum14 = true;
            } else if(checkEquilibrium() && !var._equilibrium) {
                SimManager.selfRef.startInfoDialougue("equilibrium");
                var._equilibrium = true;
            }
    }

    /// <summary>
    /// cardName is the name of the card just played; only the first matching unseen lesson dialogue
    /// starts.
    /// </summary>
    public void processCardLessonDialougue(string cardName) {
            /** depending on which card was used, this serves to move the lesson prompts forward conditionally
             * this function is executed at the start of the next action gather phase, only is card was 
             * played in the since action phase */
            //turnNum3 2 Hire
            if (cardName.Equals("Hire") && !var._hasTurnNum3) {
                SimManager.selfRef.startInfoDialougue("supplyIsUp");
                var._hasTurnNum3 = true;
            }
            //turnNum4 2 Fire
            else if (cardName.Equals("Fire") && !var._hasTurnNum4)
            {
                SimManager.selfRef.startInfoDialougue("supplyIsDown");
                var._hasTurnNum4 = true;
        }
            //turnNum5 2 Promote
            else if (cardName.Equals("Promote") && !var._hasTurnNum5)
            {
                SimManager.selfRef.startInfoDialougue("demandIsUp");
                var._hasTurnNum5 = true;
            }
            //turnNum6 2 Expand Store
            else if (cardName.Equals("Expand Store") && !var._hasTurnNum6)
            {
                SimManager.selfRef.startInfoDialougue("expandStore");
                var._hasTurnNum6 = true;
            }
            //turnNum7 2 Research
            else if (cardName.Equals("Research") && !var._hasTurnNum7)
            {
                SimManager.selfRef.startInfoDialougue("researchStart");
                var._hasTurnNum7 = true;
            }
            //turnNum8 2 Buzzer Self Served Tech
            else if (cardName.Equals("Buzzer Self Served Tech")
                    && !var._hasTurnNum8)
            {
                SimManager.selfRef.startInfoDialougue("buzzerTechUnlock");
                var._hasTurnNum8 = true;
            }
            //turnNum9 2 Automated Instant Coffee Machine
            else if (cardName.Equals( "Automated Instant Coffee Machine")
                    && !var._hasTurnNum9)
            {
                SimManager.selfRef.startInfoDialougue("autoCoffeeUnlock");
                var._hasTurnNum9 = true;
            }
            //turnNum10 did not give in introduction packet

            //turnNum11 2 Negotiate Deal
            else if (cardName.Equals("Negotiate") && !var._hasTurnNum11)
            {
                SimManager.selfRef.startInfoDialougue("negotiateDeal");
                var._hasTurnNum11 = true;
            }
    }

    /// <summary>
    /// After _endGame is set, each later pass moves one step forward: pre-win dialogue, then
    /// end-of-stage dialogue, then the summary panel, then the stage end. Each step waits until no
    /// info dialogue is running.
    /// </summary>
    void processUpdEndGameSummary(){
        //skip if currently simulating
        if(SimManager.selfRef.var._isSimulating)
            return;
        //skip if currently doing dialouge
        if(SimManager.selfRef.var._doingInfoDialougue)
            return;

        //check if endgame is reached (also triggered at the previous few of the lesson)
        if (var._endGame)
        {
            //Pre End summary update (section that updates the summary at scene between lesson ending, and the overall game result)

            /** previously the pre WinLose system was envisioned to be more of a summary of the overall game, with some free flexibility
            for the dialouges, however, after development the manager requires the summary to be very condensed, with very strict reqs.
            Hence the dialouge provided at the time of the win is meant to be replicated at the pre win.*/
            //check if opened stagePreWinLoseGamePanel yet
            if (!var._openedStagePreWinPanel)
            {
                switch (SimManager.selfRef.var._stage)
                {
                    case 1:
                        if (var._hasTurnNum12)
                        {
                            //signed exclusive deal
                            SimManager.selfRef.startInfoDialougue("preWinExclusiveDeal");
                        }
                        else if (var._hasTurnNum13)
                        {
                            //signed patent
                            SimManager.selfRef.startInfoDialougue("preWinPatent");
                        }
                        else if (var._hasTurnNum14)
                        {
                            //market monopoly
                            SimManager.selfRef.startInfoDialougue("preWinMonopoly");
                        }
                        break;
                    case 2:
                        // At stage 2 with maximised profits, no pre-win dialogue starts, but the
                        // step is still marked done.
                        if (SimManager.selfRef.var._maximumProfits) {
                            //maxProfits but stats are negative
                        } else {
                            SimManager.selfRef.startInfoDialougue("priceRegulation");
                        }
                        break;
                    default:
                        break;
                }
                var._openedStagePreWinPanel = true;
            }
            //Post End summary update (section that updates the summary at scene between lesson ending, and the overall game result)
            else if (!var._openedStageWinPanel)
            {
                switch (SimManager.selfRef.var._stage)
                {
                    case 1:
                        SimManager.selfRef.startInfoDialougue("endStage1");
                        break;
                    case 2:
                        if (var._hasMaximisedProfits) {
                            SimManager.selfRef.startInfoDialougue("endStage2Win");
                        } else {
                            SimManager.selfRef.startInfoDialougue("endStage2Lose");
                        }
                        break;
                    default:
                        break;
                }
                var._openedStageWinPanel = true;
            }
            //Show endgame summary
            else if (!var._closedStageWinPanel && var._openedStageWinPanel)
            {
                //call to bring up the end game lesson summary
                switch (SimManager.selfRef.var._stage)
                {
                    case 1:
                        WinLoseGameManager.selfRef.showWinGamePanel(1);
                        break;
                    case 2:
                        if (var._hasMaximisedProfits) {
                            WinLoseGameManager.selfRef.showWinGamePanel(SimManager.selfRef.var._stage);
                        }
                        break;
                    default:
                        break;
                }
            } else {
                //to bring up stage 2 if stage 1
                switch (SimManager.selfRef.var._stage)
                {
                    case 1:
                        SimManager.endOfStage1();
                        break;
                    case 2:
                        SimManager.endOfStage2();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    
    /// <summary>
    /// Equilibrium means demand exactly equals supply output, for example 120 and 120; 119 against
    /// 120 does not count.
    /// </summary>
    bool checkEquilibrium()
    {
        if (SimManager.selfRef.var._totalDemand == SimManager.selfRef.var._totalSupplyOutput)
        {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Not every flag is cleared: the tutorial, card-check and end-game flags keep their values.
    /// </summary>
    void resetVars()
    {
        var._hasStartedStage = false;
        var._hasBegan = false;
        var._hasTurnNum3 = false;
        var._hasTurnNum4 = false;
        var._hasTurnNum5 = false;
        var._hasTurnNum6 = false;
        var._hasTurnNum7 = false;
        var._hasTurnNum8 = false;
        var._hasTurnNum9 = false;
        var._hasTurnNum11 = false;
        var._hasTurnNum12 = false;
        var._hasTurnNum13 = false;
        var._hasTurnNum14 = false;
        var._nameLediInput = false;
        var._nameLediUpdate = false;
        var._equilibrium = false;
        var._isEnd1 = false;
    }
}
