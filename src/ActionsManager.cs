/*
 * Builds the game's action cards as UI GameObjects from the "Action Data" sheet. It then tracks
 * which cards are available, newly unlocked, disabled, selected this turn and already taken.
 * Initialize sets the singleton and the shared ActionsVar, the research countdowns and the
 * degree-card pools, then instantiates every card. processIfAnyNewCardToAdd and
 * processIfAnyCardsToDisable refill the new and disabled lists that the index getters expose.
 * removeUsedAndDisabledCards hides the disabled cards and empties that list. Selecting a card
 * checks action points, requirements and cash before committing, and shows the choice on a pool of
 * stack buttons. Assessments send red flags through ConnectionManager and UnityAnalyticsManager.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

public class ActionsManager : MonoBehaviour
{
    private static ActionsManager _selfRef;
    public static ActionsManager selfRef
    {
        get
        {
            return _selfRef;
        }
    }

    private ActionsVar _var;
    public ActionsVar var
    {
        get
        {
            return _var;
        }
    }

    public GameObject MAIN_CARD_PREFAB;
    public GameObject ACTION_TITLE_PREFAB;
    public GameObject ACTION_COSTS_PREFAB;
    public GameObject RESEARCH_BG_PREFAB;
    public GameObject RESOURCE_BG_PREFAB;
    public GameObject MARKETING_BG_PREFAB;
    public GameObject PR_BG_PREFAB;
    public GameObject ACTION_IMG_PREFAB;

    public GameObject actionAssets;

    //D1 D2 D3 cards stuff
    private List<string> _degree1Cards;
    private List<string> _degree2Cards;
    private List<string> _degree3Cards;
    private List<string> _lockedD1Cards;
    private List<string> _lockedD2Cards;
    private List<string> _lockedD3Cards;
    private List<string> _unlockedD1Cards;
    private List<string> _unlockedD2Cards;
    private List<string> _unlockedD3Cards;
    /// <summary>
    /// Maps each degree-card name to whether takeRandDCards has unlocked it. initDegreeCards fills
    /// it with every name from the three degree lists.
    /// </summary>
    private Dictionary<string, bool> isDCardUnlockedList;

    /// <summary>
    /// Uses the indexer, so a name that is not one of the degree cards throws KeyNotFoundException.
    /// </summary>
    public bool isDCardUnlocked(string cardname)
    {
        if(isDCardUnlockedList[cardname])
        {
            return true;
        }

        return false;
    }

    public readonly string KeyDegree1Cat = "Degree1";
    public readonly string KeyDegree2Cat = "Degree2";
    public readonly string KeyDegree3Cat = "Degree3";
    private int numOfDegreeCardUsed;

    /// <summary>
    /// Reads the most recently logged action, so a use counts only if logAction has already
    /// recorded that action. Only the categories Degree1, Degree2 and Degree3 add one.
    /// </summary>
    public void checkAndRecordNumOfDegreeCardUsed()
    {
        string cat = selfRef.getLastAction().categoryStr;
        if (cat == KeyDegree1Cat || cat == KeyDegree2Cat || cat == KeyDegree3Cat)
        {
            numOfDegreeCardUsed++;
        }
    }

    public int getNumOfDegreeCardUsed()
    {
        return numOfDegreeCardUsed;
    }

    private void initDegreeCards()
    {
        _degree1Cards = new List<string>();
        _degree1Cards.Add("Price Haggling");
        _degree1Cards.Add("Online E-Commerce");
        
        _degree2Cards = new List<string>();
        _degree2Cards.Add("Size Pricing");
        _degree2Cards.Add("Bulk Purchase Card");
        _degree2Cards.Add("Buy 2 Get 1 Free");
        _degree2Cards.Add("Loyalty Card Program");

        _degree3Cards = new List<string>();
        _degree3Cards.Add("Peak and Off-Peak Hour Price");
        _degree3Cards.Add("Student Pricing");
        _degree3Cards.Add("Increase Price in Finance Dist");
        _degree3Cards.Add("Decrease Price in Residential Dist");

        // The locked lists start as full copies of each degree list and the unlocked lists start
        // empty, so every degree card begins locked.
        _lockedD1Cards = new List<string>(_degree1Cards);
        _lockedD2Cards = new List<string>(_degree2Cards);
        _lockedD3Cards = new List<string>(_degree3Cards);
        _unlockedD1Cards = new List<string>();
        _unlockedD2Cards = new List<string>();
        _unlockedD3Cards = new List<string>();

        // Every name is still in its locked list at this point, so the three loops below store
        // false for all ten cards. A name repeated across degrees would make Add throw.
        isDCardUnlockedList = new Dictionary<string, bool>();
        for (int i = 0; i < _degree1Cards.Count; i++)
        {
            string cardName = _degree1Cards[i];
            if (!_lockedD1Cards.Contains(cardName))
            {
                isDCardUnlockedList.Add(cardName, true);
            }
            else
            {
                isDCardUnlockedList.Add(cardName, false);
            }
        }

        for (int i = 0; i < _degree2Cards.Count; i++)
        {
            string cardName = _degree2Cards[i];
            if (!_lockedD2Cards.Contains(cardName))
            {
                isDCardUnlockedList.Add(cardName, true);
            }
            else
            {
                isDCardUnlockedList.Add(cardName, false);
            }
        }

        for (int i = 0; i < _degree3Cards.Count; i++)
        {
            string cardName = _degree3Cards[i];
            if (!_lockedD3Cards.Contains(cardName))
            {
                isDCardUnlockedList.Add(cardName, true);
            }
            else
            {
                isDCardUnlockedList.Add(cardName, false);
            }
        }
     
    }


    /// <summary>
    /// Any degree other than 1 or 2 uses the degree-3 pools.
    /// </summary>
    public List<string> takeRandDCards(int degree, int numOfCards)
    {
        List<string> lockedCards; List<string> unlockedCards;
        if (degree == 1)
        {
            lockedCards = _lockedD1Cards;
            unlockedCards = _unlockedD1Cards;
        }
        else if (degree == 2)
        {
            lockedCards = _lockedD2Cards;
            unlockedCards = _unlockedD2Cards;
        }
        else
        {
            lockedCards = _lockedD3Cards;
            unlockedCards = _unlockedD3Cards;
        }

        List<string> picked = new List<string>();

        // The loop stops at the number of still-locked cards, so asking for more cards than remain
        // returns all of them. This bound also guarantees the retry loop below always has an
        // unpicked card to find. For example, with 4 locked cards and numOfCards 6, exactly 4
        // distinct cards come back.
        for (int i = 0; i < numOfCards && i < lockedCards.Count; i++)
        {
            string card = string.Empty;
            // Draws with replacement from the whole locked list and retries until the draw hits a
            // card not already picked in this call.
            do
            {
                int randIx = UnityEngine.Random.Range(0, lockedCards.Count);
                card = lockedCards[randIx];
            } while (picked.Contains(card));

            picked.Add(card);
        }

        // Cards move from locked to unlocked only after all drawing is done, so the random range
        // above covers the full locked list. A later call therefore never returns a card already
        // unlocked.
        for (int i = 0; i < picked.Count; i++)
        {
            lockedCards.Remove(picked[i]);

            //also add to list to say it has been unlock
            unlockedCards.Add(picked[i]);
            isDCardUnlockedList[picked[i]] = true;
        }

        return picked;
    }

    //RESEARCH STUFF
    /*
    Research Cards: Those cards require a specific number of turn until the
    research is complete and the effect are applied.
    */
    public bool getIsCardAResearchCard(string aname)
    {
        // Only an action named exactly "Research" counts, and the comparison is case-sensitive.
        if (aname.Equals("Research"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The duration is a number of turns that processResearchCardsPerTurn counts down.
    /// Dictionary.Add throws ArgumentException if the card is already in research.
    /// </summary>
    public void addCardToResearch(string aname, int duration)
    {
        _var._researchCardsInEffect.Add(aname, duration);
    }

    /// <summary>
    /// True while the card has a countdown entry. The entry is removed on the call where its count
    /// reaches zero.
    /// </summary>
    public bool checkIfCardIsInResearch(string aname)
    {
        int duration;
        bool isInResearch = _var._researchCardsInEffect.TryGetValue(aname, out duration);
        if (isInResearch)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each call is one turn. It empties the list of cards finished last time, lowers every
    /// countdown by one, and moves any that reach zero or below into that list. For example, a card
    /// added with duration 2 has 1 left after the first call; on the second call it reaches 0,
    /// leaves research, and its times-researched count rises by one.
    /// </summary>
    public void processResearchCardsPerTurn()
    {
        _var._cardsResearchCompletedInLastTurn.Clear();

        List<string> removeList = new List<string>();
        // Keys are copied first because writing to the dictionary while enumerating its Keys would
        // invalidate the enumerator.
        List<string> keyList = new List<string>();
        foreach (string aname in _var._researchCardsInEffect.Keys)
        {
            keyList.Add(aname);
        }

        for (int i = 0; i < keyList.Count; i++)
        {
            _var._researchCardsInEffect[keyList[i]]--;
            if (_var._researchCardsInEffect[keyList[i]] <= 0)
            {
                removeList.Add(keyList[i]);

                _var._cardsResearchCompletedInLastTurn.Add(keyList[i]);
            }
        }

        // Removal waits until the countdown loop has finished, for the same enumeration reason.
        foreach (string aname in removeList)
        {
            _var._researchCardsInEffect.Remove(aname);
            addTimesResearched(aname);
        }

        removeList.Clear();
    }

    /// <summary>
    /// The first completion of an id stores 1, and each later completion adds one.
    /// </summary>
    private void addTimesResearched(string id)
    {
        int timesResearched;
        bool found = _var._timesResearched.TryGetValue(id, out timesResearched);
        if (found)
        {
            _var._timesResearched[id]++;
        }
        else
        {
            _var._timesResearched.Add(id, 1);
        }
    }

    private void initResearchCardsInEffect()
    {
        _var._researchCardsInEffect = new Dictionary<string, int>();
        _var._timesResearched = new Dictionary<string, int>();
        _var._cardsResearchCompletedInLastTurn = new List<string>();
    }

    private void destroyResearchCardsInEffect()
    {
        _var._researchCardsInEffect.Clear();
        _var._researchCardsInEffect = null;
        _var._timesResearched.Clear();
        _var._timesResearched = null;
        _var._cardsResearchCompletedInLastTurn.Clear();
        _var._cardsResearchCompletedInLastTurn = null;
    }

    /// <summary>
    /// Appends in order, so the last entry is what getLastAction returns. print writes to the Unity
    /// console.
    /// </summary>
    public void logAction(ActionPropertiesMonoB prop)
    {
        print("LOGGING ACTION");
        _var._actionLog.Add(prop);
        print(_var._actionLog.Count);
    }

    public List<ActionPropertiesMonoB> getActionLog()
    {
        return _var._actionLog;
    }

    /// <summary>
    /// Returns null when nothing has been logged yet.
    /// </summary>
    public ActionPropertiesMonoB getLastAction()
    {
        if (_var._actionLog.Count == 0)
        {
            return null;
        }

        return _var._actionLog[_var._actionLog.Count - 1];
    }

    public int getNumberOfActionsTaken()
    {
        return _var._actionLog.Count;
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by a caller alter the selection state
    /// directly.
    /// </summary>
    public List<ActionPropertiesMonoB> getSelectedCardList()
    {
        return _var._selectedCardList;
    }

    public int getActionCountLeft()
    {
        return _var._actionCountLeft;
    }

    public int getCurrNewCardListIx()
    {
        return _var._currNewCardListIx;
    }

    public void increCurrNewCardListIx()
    {
        _var._currNewCardListIx++;
    }

    public List<GameObject> getNewCardList()
    {
        return _var._newCardList;
    }

    public List<GameObject> getDisableCardList()
    {
        return _var._disableCardList;
    }

    public void increCurrDisableCardListIx()
    {
        _var._currDisCardListIx++;
    }

    /// <summary>
    /// Returns 0 when the action is judged right or has no rule. Otherwise it returns how many
    /// times this action has now been judged wrong, starting at 1. Stage 1 judges Flyers and Hire
    /// against the simulated supply and demand. Every other stage judges three specific cards as
    /// always wrong.
    /// </summary>
    public int returnActionAssessment(string actName)
    {
        bool isAssessWrong = false;
        // An action without a rule of its own keeps id "-1" and is still reported, with "true".
        string redFlagId = "-1";

        if (SimManager.selfRef.var._stage == 1)
        {
            if (actName.Equals("Flyers"))
            {
                redFlagId = "0";
                // Flyers counts as wrong when total supply output is below total demand.
                if (SimManager.selfRef.var._totalSupplyOutput < SimManager.selfRef.var._totalDemand)
                {
                    isAssessWrong = true;
                }
            }
            else if (actName.Equals("Hire"))
            {
                redFlagId = "1";
                // The indexer needs the Buzzer card to have been loaded. A count above zero means
                // increaseCardUseCount has recorded at least one use of it.
                int count = _var._cardUseCount["Buzzer Self Served Tech"];
                if (count > 0 && SimManager.selfRef.var._totalSupplyOutput > 11500)
                {
                    isAssessWrong = true;
                }
            }
        }
        
        else 
        {
            // In every stage other than 1, these three cards are judged wrong whenever they are
            // assessed.
            if (actName.Equals("Price Haggling"))
            {
                redFlagId = "0";
                isAssessWrong = true;
            }
            else if (actName.Equals("Online E-Commerce"))
            {
                redFlagId = "1";
                isAssessWrong = true;
            }
            else if (actName.Equals("Increase Price in Finance Dist"))
            {
                redFlagId = "2";
                isAssessWrong = true;
            }
        }

        if(isAssessWrong)
        {
            ActionPropertiesMonoB temp = _var._allCardsList[actName].GetComponent<ActionPropertiesMonoB>();

            // The turn number of each wrong assessment is logged, and the red flag is sent with
            // "false".
            _var._assessmentTurnLog.Add(SimManager.selfRef.var._turnNum);
            ConnectionManager.instance.sendRedFlag(GameSettingsManager.username, redFlagId, "false");
            UnityAnalyticsManager.CaptureRedFlags(redFlagId, SimManager.selfRef.var._turnNum, "false");
            int count;
            // The count is updated by removing the entry and adding it back. For example, a second
            // wrong Flyers finds 1, stores 2 and returns 2.
            if (_var._assessmentActionWrongCountList.TryGetValue(actName, out count))
            {
                _var._assessmentActionWrongCountList.Remove(actName);
                _var._assessmentActionWrongCountList.Add(actName, (++count));

                return count;
            }

            _var._assessmentActionWrongCountList.Add(actName, 1);

            return 1;
        }

        // Right answers and actions without a rule send their red flag id with "true".
        ConnectionManager.instance.sendRedFlag(GameSettingsManager.username, redFlagId, "true");
        UnityAnalyticsManager.CaptureRedFlags(redFlagId, SimManager.selfRef.var._turnNum, "true");


        return 0;
    }

    /// <summary>
    /// Maps exact, case-sensitive action names to four-digit ids after the "CARDBTN" prefix. For
    /// example, "Flyers" gives "CARDBTN0009", and a name not in the list gives just "CARDBTN".
    /// </summary>
    private string getButtonID(string actionName)
    {
        string id = string.Empty;

        if (actionName.Equals("Do Nothing")) { id = "0000"; }
        else if (actionName.Equals("Hire")) { id = "0001"; }
        else if (actionName.Equals("Expand Store")) { id = "0002"; }
        else if (actionName.Equals("Open New Store")) { id = "0003"; }
        else if (actionName.Equals("Fire")) { id = "0004"; }
        else if (actionName.Equals("Research")) { id = "0005"; }
        else if (actionName.Equals("Buzzer Self Served Tech")) { id = "0006"; }
        else if (actionName.Equals("Automated Instant Coffee Machine")) { id = "0007"; }
        else if (actionName.Equals("Patented Taurine Infused Coffee Beans")) { id = "0008"; }
        else if (actionName.Equals("Flyers")) { id = "0009"; }
        else if (actionName.Equals("Price Reduction")) { id = "0010"; }
        else if (actionName.Equals("TV Ads")) { id = "0011"; }
        else if (actionName.Equals("Negotiate")) { id = "0012"; }
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 1")) { id = "0013"; }
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 2")) { id = "0014"; }
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 3")) { id = "0015"; }
        else if (actionName.Equals("Sign Exclusive Coffee Beans Supply")) { id = "0016"; }
        else if (actionName.Equals("Survey on Population Demographic")) { id = "0017"; }
        else if (actionName.Equals("Survey on Consumption Behavior")) { id = "0018"; }
        else if (actionName.Equals("Survey on Customer Statistics")) { id = "0019"; }
        else if (actionName.Equals("Price Haggling")) { id = "0020"; }
        else if (actionName.Equals("Aunctioning of Limited Edition Coffee")) { id = "0021"; }
        else if (actionName.Equals("Buy 1 get 1 Free")) { id = "0022"; }
        else if (actionName.Equals("Loyalty Card Program")) { id = "0023"; }
        else if (actionName.Equals("Peak and Off-Peak Hour Price")) { id = "0024"; }
        else if (actionName.Equals("Student Pricing")) { id = "0025"; }


        return "CARDBTN" + id;
    }

    /// <summary>
    /// Creates one card GameObject for each sheet row. The card is given its button id, background,
    /// title, cost text and image, and is then registered by action name.
    /// </summary>
    private void getDataFromDataSheet()
    {
        JObject datasheet = DatasheetManager.getGameData();

        JArray actionList = (JArray)datasheet["Action Data"];
        foreach (JObject row in actionList.Children<JObject>())
        {
            GameObject newCard = Instantiate(MAIN_CARD_PREFAB);
            ActionPropertiesMonoB propTemp = newCard.GetComponent<ActionPropertiesMonoB>();
            propTemp.initAction(row);

            newCard.name = (propTemp.actionName + " Card");

            CardButtonController cardButton = newCard.GetComponent<CardButtonController>();
            cardButton.buttonId = getButtonID(propTemp.actionName);

            
            // The category chooses the background prefab. Any category other than the four listed
            // falls back to the research background.
            GameObject cardBG = null;
            if (propTemp.categoryStr.Equals("Research"))
            {
                cardBG = Instantiate(RESEARCH_BG_PREFAB);
            }
            else if (propTemp.categoryStr.Equals("Resource"))
            {   
                cardBG = Instantiate(RESOURCE_BG_PREFAB);
            }
            else if (propTemp.categoryStr.Equals("Marketing"))
            {
                cardBG = Instantiate(MARKETING_BG_PREFAB);
            }
            else if (propTemp.categoryStr.Equals("PR"))
            {
                cardBG = Instantiate(PR_BG_PREFAB);
            }
            else 
            {
                cardBG = Instantiate(RESEARCH_BG_PREFAB);
            }
            
            GameObject cardTitle = Instantiate(ACTION_TITLE_PREFAB);
            string engTitle = propTemp.actionName;
            cardTitle.GetComponent<ActionTitleObj>().ACTION_TITLE_TEXT.GetComponent<UnityEngine.UI.Text>().text = engTitle.ToUpper();
            GameObject cardCosts = Instantiate(ACTION_COSTS_PREFAB);
            // The cost label shows totalMoneyCost as plain text.
            cardCosts.GetComponent<ActionCostsObj>().ACTION_COSTS_TEXT.GetComponent<UnityEngine.UI.Text>().text = "" + propTemp.totalMoneyCost;

            GameObject cardImg = Instantiate(ACTION_IMG_PREFAB);

            // The image's pivot and sprite come from caches keyed by action name. SetNativeSize
            // then sizes the image to its sprite.
            cardImg.GetComponent<RectTransform>().pivot = ActionPivotCache.selfRef.getPivot(propTemp.actionName);
            
            cardImg.GetComponent<UnityEngine.UI.Image>().sprite = ActionSpriteCache.selfRef.getSprite(propTemp.actionName);
            cardImg.GetComponent<UnityEngine.UI.Image>().SetNativeSize();

            ActionAssetObj assetTemp = newCard.GetComponent<ActionAssetObj>();

            // The parenting order sets the sibling order: background, then image, title and costs.
            // Unity UI draws later siblings on top. Passing false keeps each prefab's local layout
            // relative to the card.
            cardBG.transform.SetParent(newCard.transform, false);
            cardImg.transform.SetParent(newCard.transform, false);
            cardTitle.transform.SetParent(newCard.transform, false);
            cardCosts.transform.SetParent(newCard.transform, false);
            newCard.transform.SetParent(actionAssets.transform, false);

            // The offsets are added after parenting, so they move the title and costs relative to
            // the card.
            RectTransform titleRectTrans = cardTitle.GetComponent<RectTransform>();
            titleRectTrans.localPosition += assetTemp.actionTitleOffset;

            RectTransform costsRectTrans = cardCosts.GetComponent<RectTransform>();
            costsRectTrans.localPosition += assetTemp.actionCostsOffset;

            assetTemp.actionTitleMainObj = cardTitle;
            assetTemp.actionCostsMainObj = cardCosts;
            assetTemp.actionImgObj = cardImg;
            assetTemp.actionBGObj = cardBG;

            // Action names are dictionary keys, so a duplicate name in the sheet makes Add throw.
            // Every card's use count starts at 0.
            _var._allCardsList.Add(propTemp.actionName, newCard);
            _var._cardUseCount.Add(propTemp.actionName, 0);
        }
        
    }

    /// <summary>
    /// Only the first selected card is reported.
    /// </summary>
    public string getSelectedCardName()
    {
        if (_var._selectedCardList.Count > 0)
        {
            return _var._selectedCardList[0].actionName;
        }

        return string.Empty;
    }

    /// <summary>
    /// Resets the index and the list first, so the new-card list holds only the cards unlocked by
    /// this call.
    /// </summary>
    public void processIfAnyNewCardToAdd()
    {
        _var._currNewCardListIx = 0;
        _var._newCardList.Clear();
        checkIfListHasNewCardToAdd();
    }

    /// <summary>
    /// Checks run in a fixed order: action points, then requirement, then cash. Any failure opens a
    /// message and returns its code, 91, 4321 or 1234, before points are deducted. Only after all
    /// three pass are points taken, the card selected and shown on a stack button, and 0 returned.
    /// When variable action count is off, each card costs 1 point. For example, with 2 points left,
    /// a card needing 3 gives -1 and returns 91.
    /// </summary>
    public int addSelectCard(ActionPropertiesMonoB card)
    {
        int count = 1;
        if (_var._variableActionCount)
        {
            count = card.actionCount;
        }

        int countLeft = _var._actionCountLeft - count;
        if (countLeft < 0)
        {
            MainPanelManager.openAckUnuseable("You have used up your action points!");
            return 91; //error code for not enough action points to do more action
        }

        bool isMet = card.checkRequirement();
        if (!isMet)
        {
            MainPanelManager.openAckUnuseable(card.unuseableAckStr);
            return 4321; //error code for not meeting the requirement
        }

        if (card.actionName == "Hire")
        { 
            // Hire's extra cost is moneyCost times the store count minus one, set before the cash
            // check. For example, moneyCost 500 with 3 stores adds 1000, while a single store adds
            // nothing.
            card.additionalCost = card.moneyCost* (StoreManager.selfRef.getStoreCount()-1);
        }

        bool hasEnough = card.checkOrApplyCost(true);
        if (!hasEnough)
        {
            MainPanelManager.openAckUnuseable("You do not have the required cash to do this action!");
            return 1234; //the assumed error code for not enough money
        }

        _var._actionCountLeft = countLeft;
        _var._selectedCardList.Add(card);
        addToActionStack(card);

        return 0;
    }

    /// <summary>
    /// Static, and works on the static button pool. It fills the first inactive button; if every
    /// button is active, nothing is shown.
    /// </summary>
    static void addToActionStack(ActionPropertiesMonoB props)
    {
        for (int i = 0; i < _actionStackBtn.Count; i++ )
        {
            if (!_actionStackBtn[i].activeInHierarchy)
            {
                _actionStackBtn[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = props.actionName;
                _actionStackBtn[i].GetComponent<CardStackButtonController>().setCardRef(props);
                _actionStackBtn[i].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Refunds points by the same rule addSelectCard used, and returns whether the card was in the
    /// selected list.
    /// </summary>
    public bool removeSelectCard(ActionPropertiesMonoB card)
    {
        int count = 1;
        if (_var._variableActionCount)
        {
            count = card.actionCount;
        }

        _var._actionCountLeft += count;
        return _var._selectedCardList.Remove(card);
    }

    /// <summary>
    /// Restores the full action points, clears the selection, and blanks and hides every stack
    /// button.
    /// </summary>
    public void removeAllSelectedCard()
    {
        _var._actionCountLeft = _var._maxActionCount;
        _var._selectedCardList.Clear();
        for (int i = 0; i < _actionStackBtn.Count; i++)
        {
            _actionStackBtn[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            _actionStackBtn[i].SetActive(false);
        }
    }


    /// <summary>
    /// The dictionaries must exist before getDataFromDataSheet adds to them. The available list is
    /// built only after every card exists.
    /// </summary>
    private void populateCardList()
    {
        _var._allCardsList = new Dictionary<string, GameObject>();
        _var._cardUseCount = new Dictionary<string, int>();
        getDataFromDataSheet();

        _var._availableCardList = new List<GameObject>();
        initAvailableCardList();
    }

    private void depopulateCardList()
    {
        _var._allCardsList.Clear();
        _var._allCardsList = null;
        _var._cardUseCount.Clear();
        _var._cardUseCount = null;
        _var._availableCardList.Clear();
        _var._availableCardList = null;
    }

    /// <summary>
    /// Works like the parameterless overload below, but over a given list instead of every loaded
    /// card.
    /// </summary>
    private void initAvailableCardList(ref List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            bool unlock = list[i].GetComponent<ActionPropertiesMonoB>().checkUnlock();

            if (unlock)
            {
                list[i].GetComponent<ActionPropertiesMonoB>().alreadyAdded = true;
                _var._availableCardList.Add(list[i]);
            }
        }
    }

    /// <summary>
    /// Cards already unlocked at load are marked alreadyAdded but are not put in the new-card list,
    /// so they are never reported as newly unlocked.
    /// </summary>
    private void initAvailableCardList()
    {
        foreach (KeyValuePair<string, GameObject> pair in _var._allCardsList)
        {
            GameObject card = pair.Value;

            bool unlock = card.GetComponent<ActionPropertiesMonoB>().checkUnlock();

            if (unlock)
            {
                card.GetComponent<ActionPropertiesMonoB>().alreadyAdded = true;
                _var._availableCardList.Add(card);
            }
        }
    }

    /// <summary>
    /// Unlike initAvailableCardList, this skips checkUnlock and takes the given names as they are,
    /// marking each card as already added.
    /// </summary>
    private void reloadAvailableCardList(List<string> cardNames)
    {
        foreach (KeyValuePair<string, GameObject> pair in _var._allCardsList)
        {
            if (cardNames.Contains(pair.Key))
            {
                pair.Value.GetComponent<ActionPropertiesMonoB>().alreadyAdded = true;
                _var._availableCardList.Add(pair.Value);
            }
        }
    }

    /// <summary>
    /// Matches are collected first and removed in a second pass, so the list is not changed while
    /// it is being indexed. This only drops cards from the available list and does not queue them
    /// in the disable list.
    /// </summary>
    public void removeDisabledAvailableCardList()
    {
        List<GameObject> remove = new List<GameObject>();
        for (int i = 0; i < _var._availableCardList.Count; i++)
        {
            ActionPropertiesMonoB props = _var._availableCardList[i].GetComponent<ActionPropertiesMonoB>();
            if (props.checkDisable())
            {
                remove.Add(props.gameObject);
            }
        }

        for (int i = 0; i < remove.Count; i++)
        {
            _var._availableCardList.Remove(remove[i]);
        }
    }

    //Also process currently unlocked cards and append it to a list to be used by a HUD element to tell the player what cards have been unlocked
    private void checkIfListHasNewCardToAdd(ref List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<ActionPropertiesMonoB>().alreadyAdded)
            {
                continue;
            }

            bool unlock = list[i].GetComponent<ActionPropertiesMonoB>().checkUnlock();

            if (unlock)
            {
                list[i].GetComponent<ActionPropertiesMonoB>().alreadyAdded = true;
                _var._availableCardList.Add(list[i]);
                _var._newCardList.Add(list[i]);
            }
        }
    }
    //Also process currently unlocked cards and append it to a list to be used by a HUD element to tell the player what cards have been unlocked
    private void checkIfListHasNewCardToAdd()
    {
        foreach (KeyValuePair<string, GameObject> pair in _var._allCardsList)
        {
            GameObject card = pair.Value;

            if (card.GetComponent<ActionPropertiesMonoB>().alreadyAdded)
            {
                continue;
            }

            bool unlock = card.GetComponent<ActionPropertiesMonoB>().checkUnlock();

            if (unlock)
            {
                card.GetComponent<ActionPropertiesMonoB>().alreadyAdded = true;
                _var._availableCardList.Add(card);
                _var._newCardList.Add(card);
            }
        }
    }

    /// <summary>
    /// Cards already flagged as disabled are skipped. Any others that pass checkDisable are
    /// disabled and queued in the list read by getDisableCardList and removeUsedAndDisabledCards.
    /// They stay in the available list.
    /// </summary>
    private void checkIfAnyCardsToDisable()
    {
        for (int i = 0; i < _var._availableCardList.Count; i++)
        {
            GameObject card = _var._availableCardList[i];

            if (card.GetComponent<ActionPropertiesMonoB>().alreadyDisabled)
            {
                continue;
            }

            bool disable = card.GetComponent<ActionPropertiesMonoB>().checkDisable();

            if (disable)
            {
                card.GetComponent<ActionPropertiesMonoB>().disableCard();
                _var._disableCardList.Add(card);
            }
        }
    }

    public void resetNewCardList()
    {
        _var._currNewCardListIx = 0;
        _var._newCardList.Clear();
    }

    /// <summary>
    /// Deactivates each queued card that is still flagged as disabled, then empties the queue.
    /// </summary>
    public void removeUsedAndDisabledCards()
    {
        for (int i = 0; i < _var._disableCardList.Count; i++)
        {
            GameObject card = _var._disableCardList[i];
            if (card.GetComponent<ActionPropertiesMonoB>().alreadyDisabled)
            {
                card.SetActive(false);
            }
        }

        _var._disableCardList.Clear();
    }

    /// <summary>
    /// Only the index is reset here. Cards queued earlier stay in the disable list until
    /// removeUsedAndDisabledCards runs.
    /// </summary>
    public void processIfAnyCardsToDisable()
    {
        _var._currDisCardListIx = 0;
        checkIfAnyCardsToDisable();
    }

    public void increaseCardUseCount(string cardName)
    {
        // The indexer throws KeyNotFoundException for a name that was not loaded from the sheet.
        _var._cardUseCount[cardName]++;
    }

    /// <summary>
    /// Searches only the cards added by the latest processIfAnyNewCardToAdd call, matching by exact
    /// name.
    /// </summary>
    public bool getIfCardIsJustNewlyUnlocked(string name)
    {
        for (int i = 0; i < _var._newCardList.Count; i++)
        {
            ActionPropertiesMonoB props = _var._newCardList[i].GetComponent<ActionPropertiesMonoB>();
            if (props.actionName.Equals(name))
            {
                return true;
            }
        }
        

        return false;
    }

    public bool getIfCardIsJustDisabled(string name)
    {
        for (int i = 0; i < _var._disableCardList.Count; i++)
        {
            ActionPropertiesMonoB props = _var._disableCardList[i].GetComponent<ActionPropertiesMonoB>();
            if (props.actionName.Equals(name))
            {
                return true;
            }
        }

        return false;
    }


    public bool isPreviousActionOfCat(string cat)
    {
        // Compares the category of the most recently logged action.
        ActionPropertiesMonoB actProps = selfRef.getLastAction();

        if (actProps.categoryStr == cat)
        {
            return true;
        }

        return false;
    }

    public void Initialize()
    {
        // Returns early, leaving existing state untouched, once Toolbox reports initialization is
        // complete.
        if (Toolbox.Instance.completedInitialize)
        {
            return;
        }

        _selfRef = this;
        // ActionsVar must exist before the research, degree-card and card setup below, because
        // they all write into it.
        _var = new ActionsVar();
        _var.init();
        initResearchCardsInEffect();
        initDegreeCards();

        populateCardList();

        // Copies the inspector array into the static list used by addToActionStack and
        // removeAllSelectedCard.
        _actionStackBtn = new List<GameObject>();
        for (int i = 0; i < actionStackBtn.Length; i++)
        {
            _actionStackBtn.Add(actionStackBtn[i]);
        }
    }

    void OnDestroy()
    {
        // Empties the collections and then sets them to null.
        destroyResearchCardsInEffect();

        depopulateCardList();

        _actionStackBtn.Clear();
        _actionStackBtn = null;
    }

    public GameObject actionStack;
    public GameObject[] actionStackBtn;
    /// <summary>
    /// Static so that the static addToActionStack can reach it. Every Initialize that runs replaces
    /// it.
    /// </summary>
    private static List<GameObject> _actionStackBtn;
}
