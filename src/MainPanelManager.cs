/*
 * Gives the rest of the game static access to its user interface. Initialize copies the objects
 * assigned in the inspector into private static fields and sets selfRef, and the static methods
 * then open and close panels, show feedback and drive the happiness bar. Panels listed in panelObj
 * are tracked by type in panelList and isPanelOpen, and openPanel, closePanel and closeAllPanels
 * keep numOfOpenPanels in step with those flags. Several close methods notify SimManager after
 * hiding their panel. Initialize must run before Start and before any static call, since most of
 * them read fields it fills.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using TGASDKDalnonexPathtoMonopoly.Event;

public class MainPanelManager : MonoBehaviour
{
    /// <summary>
    /// Keys for panelList, isPanelOpen and closeOtherPanelsOnOpen; each PanelManager in panelObj
    /// reports one of these as its panelType.
    /// </summary>
    public enum PanelType
    {
        action,
        summary,
        simulate,
        info,
        cardInfo
    }

    public GameObject MainPanelManagerSelf;
    public static GameObject mainPanelManagerSelf;

    public GameObject cardInfoObj;
    /// <summary>
    /// Like the other private statics paired with a public field, this is filled from the inspector
    /// field in Initialize so static methods can reach it.
    /// </summary>
    private static GameObject _cardInfoObj;

    public GameObject[] panelObj;

    /// <summary>
    /// Read once by init into closeOtherPanelsOnOpen; when a type's flag is true, opening that
    /// panel first closes every tracked panel. Changing these after Initialize has no effect.
    /// </summary>
    public bool closeOtherPanelsOnOpenAction;
    public bool closeOtherPanelsOnOpenSummary;
    public bool closeOtherPanelsOnOpenSimulate;
    public bool closeOtherPanelsOnOpenInfo = false;
    public bool closeOtherPanelsOnOpenCardInfo = false;


    /// <summary>
    /// Saved state of the achievement main panel, set in Initialize and by hideAchievementPanel and
    /// used by showAchievementPanel to restore it.
    /// </summary>
    public bool isAchievementPanelActive = false;
    public bool isResearchCounterActive = false;

    /// <summary>
    /// closeOtherPanelsOnOpen holds an entry for all five types, while panelList and isPanelOpen
    /// only hold the types found in panelObj, so opening or closing a type missing from panelObj
    /// throws KeyNotFoundException.
    /// </summary>
    protected static Dictionary<PanelType, bool> closeOtherPanelsOnOpen;
    protected static Dictionary<PanelType, PanelManager> panelList;
    protected static Dictionary<PanelType, bool> isPanelOpen;

    public GameObject stage2AckObj;
    private static GameObject _stage2AckObj;

    /// <summary>
    /// Set by Initialize and null until then; the coroutine starters and the feedback methods reach
    /// instance members through it.
    /// </summary>
    private static MainPanelManager _selfRef;
    public static MainPanelManager selfRef
    {
        get { return _selfRef; }
    }

    public GameObject NEW_CARD_ACK_MAIN_OBJ;
    public UnityEngine.UI.Text NEW_CARD_CARD_NAME_TEXT;
    public UnityEngine.UI.Text NEW_CARD_ACK_TEXT;
    public GameObject NEW_CARD_CARD_POS_OBJ;

    public GameObject DISABLE_CARD_ACK_MAIN_OBJ;
    public UnityEngine.UI.Text DISABLE_CARD_CARD_NAME_TEXT;
    public UnityEngine.UI.Text DISABLE_CARD_ACK_TEXT;
    public GameObject DISABLE_CARD_CARD_POS_OBJ;


    public GameObject marketSharePanel;
    private static GameObject _marketSharePanel;

    public GameObject actionCountText;
    private static GameObject _actionCountText;

    public GameObject loseGamePanel;
    private static GameObject _loseGamePanel;

    public GameObject ackUnuseable;
    private static GameObject _ackUnuseable;

    /// <summary>
    /// The message is filled through setUp before the object is activated, so the text is in place
    /// when it appears.
    /// </summary>
    public static void openAckUnuseable(string ack)
    {
        _ackUnuseable.GetComponent<AckUnuseable>().setUp(ack);
        _ackUnuseable.SetActive(true);
    }

    /// <summary>
    /// Counts the panels open: opening one already open or closing one not open leaves it as it is.
    /// </summary>
    private static int _numOfOpenPanels = 0;
    public static int numOfOpenPanels
    {
        get { return _numOfOpenPanels; }
    }

    public GameObject summaryBtn;
    private static GameObject _summaryBtn;

    public GameObject achievementBtn;
    private static GameObject _achievementBtn;

    public GameObject settingsBtn;
    private static GameObject _settingsBtn;

    public GameObject achievementPanel;
    private static GameObject _achievementPanel;

    public GameObject actionBtn;
    private static GameObject _actionBtn;

    public GameObject executeBtn;
    private static GameObject _executeBtn;

    public GameObject researchCounter;
    private static GameObject _researchCounter;

    public GameObject cashPanel;
    private static GameObject _cashPanel;

    public GameObject yearPanel;
    private static GameObject _yearPanel;

    public GameObject objectivePanel;
    private static GameObject _objectivePanel;

    public GameObject happinessPanel;
    private static GameObject _happinessPanel;

    public GameObject TURN_FB_MAIN_OBJ;
    public UnityEngine.UI.Text TURN_FB_YEAR_TEXT;
    public UnityEngine.UI.Text TURN_FB_QUARTER_TEXT;

    public GameObject actionPanel;
    private static GameObject _actionPanel;
    private static ActionPanelManager _actionPanelManager;

    public GameObject mainDetailPanel;
    private static GameObject _mainDetailPanel;

    public GameObject SALES_PANEL_MANAGER_CONTAINER_OBJ;

    /// <summary>
    /// Caches the ActionPanelManager; pressActionButton and closeAllPanels show and hide the parent
    /// of this object, not the object itself.
    /// </summary>
    private void initActionPanelThings()
    {
        _actionPanel = actionPanel;
        _actionPanelManager = _actionPanel.GetComponent<ActionPanelManager>();
    }

    public static void openActionInfoPanel(GameObject c)
    {
        ActionInfoDetailPanelManager.selfRef.openActionInfoPanel(c);

    }

    public static void closeActionInfoPanel()
    {
        ActionInfoDetailPanelManager.selfRef.closeActionInfoPanel();
    }

    /// <summary>
    /// Reads activeSelf of the detail panel's parent, so it is true even when an ancestor above
    /// that parent is inactive.
    /// </summary>
    public static bool getIsDetailPanelActive()
    {
        return _mainDetailPanel.transform.parent.gameObject.activeSelf;
    }

    private void initDetailPanelThings()
    {
        _mainDetailPanel = mainDetailPanel;
    }

    public static void pressDetailsButton()
    {
        _mainDetailPanel.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turning the parent on and straight off leaves it hidden, but in Unity the first activation
    /// runs Awake and OnEnable on components beneath it that had not been active yet.
    /// </summary>
    public static void startupDetailPanel()
    {
        _mainDetailPanel.transform.parent.gameObject.SetActive(true);
        _mainDetailPanel.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// The detail parent is activated first because a child cannot become active in the hierarchy
    /// under an inactive parent; the market share panel is toggled on and off to run its
    /// first-activation callbacks, and both end hidden.
    /// </summary>
    public static void startUpPie()
    {
        _mainDetailPanel.transform.parent.gameObject.SetActive(true);
        MarketSharePanelManager.selfRef.gameObject.SetActive(true);
        MarketSharePanelManager.selfRef.gameObject.SetActive(false);
        _mainDetailPanel.transform.parent.gameObject.SetActive(false);
    }

    public static void showRevenueFeedback()
    {
        RevenueFeedback.startRevenueFeedback();
    }

    public static void openProfitStatePanel()
    {
        ProfitStatePanelManager.selfRef.startProfitStatePanel();
    }

    /// <summary>
    /// The panel is stopped before SimManager is notified, so SimManager's handler runs with the
    /// panel already stopped.
    /// </summary>
    public static void closeProfitStatePanel()
    {
        ProfitStatePanelManager.selfRef.stopProfitStatePanel();
        SimManager.selfRef.profitStatePanelHasClosed();
    }

    public static void openQuarterlyReportPanel()
    {
        QuarterlyReportPanelManager.selfRef.startQuarterlyReportPanel();
    }

    /// <summary>
    /// Same order as closeProfitStatePanel: stop the panel, then notify SimManager.
    /// </summary>
    public static void closeQuarterlyReportPanel()
    {
        QuarterlyReportPanelManager.selfRef.stopQuarterlyReportPanel();
        SimManager.selfRef.quarterPanelHasClosed();
    }

    public void openSalesPanel()
    {
        SALES_PANEL_MANAGER_CONTAINER_OBJ.SetActive(true);
    }

    public void closeSalesPanel()
    {
        SALES_PANEL_MANAGER_CONTAINER_OBJ.SetActive(false);
    }



    public GameObject happinessRatingPanel;
    private static GameObject _happinessRatingPanel;

    /// <summary>
    /// Both sliders hold happiness / 100; during an update one moves first and the other catches up
    /// after flashingDelay, so for a time they show the old and the new value.
    /// </summary>
    public Slider happinessBarForeground;
    private static Slider _happinessBarForeground;

    public Slider happinessBarBackground;
    private static Slider _happinessBarBackground;

    public Image happinessBarImage;
    private static Image _happinessBarImage;

    public Sprite[] happinessFaces;
    private static Sprite[] _happinessFaces;

    /// <summary>
    /// Its startAnim flag is turned on between the two bar phases and off once the background
    /// slider reaches its target.
    /// </summary>
    public FlashingEffect flashEffect;
    private static FlashingEffect _flashEffect;

    public float flashingDelay;

    public Text happinessText;
    private static Text _happinessText;

    /// <summary>
    /// animationSpeed * deltaTime is both the first Lerp fraction and the step added each frame;
    /// each bar phase runs until that timer reaches animationDuration.
    /// </summary>
    public float animationSpeed;
    public float animationDuration;

    /// <summary>
    /// Satisfaction is 0 to 100 and the face index is (happiness - happinessRange) * faces /
    /// happinessRange, kept within the sprite array: with 5 faces and a range of 20, happiness 60
    /// gives ceil(40 * 0.25) = 10, which takes the last face.
    /// </summary>
    public float happinessRange;
    /// <summary>
    /// Faces per happiness point, happinessFaces.Length / happinessRange, set in initStage2UI; it
    /// is an instance field, so the face coroutines must run on the initialized instance, which
    /// they do through selfRef.
    /// </summary>
    private float animFrameScale;

    public Image currentFace;
    private static Image _currentFace;
    /// <summary>
    /// Index of the face now shown; it is shared between runs, so each face animation starts from
    /// where the last one stopped, even if that run was cut short.
    /// </summary>
    private static int currentFaceIx;
    /// <summary>
    /// Handles of the running bar and face coroutines, kept so the next update can stop them.
    /// </summary>
    private static Coroutine _barEffect, _faceEffect;

    /// <summary>
    /// District last passed to openDemographicPanel.
    /// </summary>
    public static DemographicManager.DistrictName currDemoPanelDistrict;

    /// <summary>
    /// Chooses the figure per age group in openDemographicPanel: agegrp gives population, custage
    /// gives customers, and every other mode gives coffeeSold.
    /// </summary>
    public enum DemoPanelMode
    {
        agegrp,
        custage,
        timeage,
        consumptage,
        custageloyal
    }
    public GameObject demographicPanel;
    private static GameObject _demographicPanel;

    /// <summary>
    /// Mode last opened, reused by goToNextPageInPanel.
    /// </summary>
    private static DemoPanelMode currMode = DemoPanelMode.agegrp;

    /// <summary>
    /// Reads SimManager.selfRef, so SimManager must be set up first. The starting face uses the
    /// same formula as the face coroutines but clamped on both sides: with 5 faces and
    /// happinessRange 20 the scale is 0.25, and happiness 30 gives ceil(10 * 0.25) = 3.
    /// </summary>
    private void initStage2UI()
    {
        _happinessRatingPanel = happinessRatingPanel;
        _happinessBarForeground = happinessBarForeground;
        _happinessBarBackground = happinessBarBackground;
        _flashEffect = flashEffect;
        _happinessText = happinessText;
        _happinessBarImage = happinessBarImage;
        _happinessFaces = happinessFaces;
        _currentFace = currentFace;


        animFrameScale = happinessFaces.Length / happinessRange;

        currentFaceIx = Mathf.Clamp(
            Mathf.CeilToInt(
                (SimManager.selfRef.var._consumerHappiness - happinessRange) * animFrameScale),
            0, happinessFaces.Length - 1);
    }

    /// <summary>
    /// Turns the percentage into the sliders' 0 to 1 scale and picks the falling or rising
    /// animation by comparing it with the foreground slider; an unchanged value takes the falling
    /// path, whose lerps then leave the bar where it is.
    /// </summary>
    public static void updateHappinessRating()
    {
        float newValue = SimManager.selfRef.var._consumerHappiness * 0.01f;

        // The runs of an earlier update are stopped, so they do not go on beside the new ones.
        if (_barEffect != null) selfRef.StopCoroutine(_barEffect);
        if (_faceEffect != null) selfRef.StopCoroutine(_faceEffect);

        if (_happinessBarForeground.value >= newValue)
        {
            _barEffect = selfRef.StartCoroutine(selfRef.barReductionEffect(newValue));
            _faceEffect = selfRef.StartCoroutine(selfRef.faceReductionEffect(newValue));
        }
        else
        {
            _barEffect = selfRef.StartCoroutine(selfRef.barAdditionEffect(newValue));
            _faceEffect = selfRef.StartCoroutine(selfRef.faceAdditionEffect(newValue));
        }
    }

    /// <summary>
    /// Steps currentFaceIx down one face per frame until it reaches the target; only the low end is
    /// clamped, since the loop never runs when the target is above the current face. With scale
    /// 0.25 and range 20, finalHappiness 0.1 gives ceil(-2.5) = -2, clamped to 0.
    /// </summary>
    private IEnumerator faceReductionEffect(float finalHappiness)
    {
        int finalFaceIx = Mathf.CeilToInt((finalHappiness * 100f - happinessRange) * animFrameScale);
        if (finalFaceIx < 0)
        {
            finalFaceIx = 0;
        }

        while (currentFaceIx > finalFaceIx)
        {
            currentFaceIx--;
            _currentFace.sprite = happinessFaces[currentFaceIx];
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Mirror of faceReductionEffect: steps up one face per frame and clamps the target to the last
    /// sprite. With scale 0.25 and range 20, finalHappiness 0.32 gives ceil(3) = 3, so a face at
    /// index 1 takes two frames to get there.
    /// </summary>
    private IEnumerator faceAdditionEffect(float finalHappiness)
    {
        int finalFaceIx = Mathf.CeilToInt((finalHappiness * 100f - happinessRange) * animFrameScale);
        if (finalFaceIx > happinessFaces.Length - 1)
        {
            finalFaceIx = happinessFaces.Length - 1;
        }

        while (currentFaceIx < finalFaceIx)
        {
            currentFaceIx++;
            _currentFace.sprite = happinessFaces[currentFaceIx];
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// The foreground slider and the text drop first, then the flash starts, and after
    /// flashingDelay the background follows. Mathf.Lerp clamps its fraction to 0..1 and each step
    /// starts from the current value: with a step of 0.1, a bar at 0.8 heading to 0.5 goes to 0.77,
    /// then 0.716, and sits on the target once the timer passes 1, if animationDuration exceeds 1.
    /// </summary>
    private IEnumerator barReductionEffect(float finalHappiness)
    {
        float foregroundTimer = animationSpeed * Time.deltaTime;
        float backgroundTimer = foregroundTimer;

        // Hue 0 at full saturation and value, red, marks a fall.
        happinessBarImage.color = Color.HSVToRGB(0f, 1f, 1f);

        while (foregroundTimer < animationDuration)
        {
            _happinessBarForeground.value = Mathf.Lerp(
                _happinessBarForeground.value, finalHappiness, foregroundTimer);

            // The label follows the foreground slider rounded up, so 0.716 shows as 72%.
            _happinessText.text =
                Mathf.CeilToInt(_happinessBarForeground.value * 100) + "%";

            foregroundTimer += animationSpeed * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        _flashEffect.startAnim = true;
        yield return new WaitForSeconds(flashingDelay);

        while (backgroundTimer < animationDuration)
        {
            _happinessBarBackground.value = Mathf.Lerp(
                _happinessBarBackground.value, finalHappiness, backgroundTimer);

            // Switches the flash off when the background slider holds exactly the target value.
            if (_happinessBarBackground.value == finalHappiness)
            {
                _flashEffect.startAnim = false;
            }

            backgroundTimer += animationSpeed * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Reverse order of barReductionEffect: the background slider rises first, then after the flash
    /// and flashingDelay the foreground slider and the text follow, with the same eased lerp and
    /// timer.
    /// </summary>
    private IEnumerator barAdditionEffect(float finalHappiness)
    {
        float foregroundTimer = animationSpeed * Time.deltaTime;
        float backgroundTimer = foregroundTimer;

        // Hue 0.3725 marks a rise, against hue 0 for a fall.
        _happinessBarImage.color = Color.HSVToRGB(0.3725f, 1f, 1f);

        while (backgroundTimer < animationDuration)
        {
            _happinessBarBackground.value = Mathf.Lerp(
                _happinessBarBackground.value, finalHappiness, backgroundTimer);

            if (_happinessBarBackground.value == finalHappiness)
            {
                _flashEffect.startAnim = false;
            }

            backgroundTimer += animationSpeed * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        _flashEffect.startAnim = true;
        yield return new WaitForSeconds(flashingDelay);

        while (foregroundTimer < animationDuration)
        {
            // Cleared on every foreground step, so the flash lasts only through flashingDelay.
            _flashEffect.startAnim = false;
            _happinessBarForeground.value = Mathf.Lerp(
                _happinessBarForeground.value, finalHappiness, foregroundTimer);

            _happinessText.text =
                Mathf.CeilToInt(_happinessBarForeground.value * 100) + "%";

            foregroundTimer += animationSpeed * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public static void openAllStage2UI()
    {
        _happinessRatingPanel.SetActive(true);
    }

    public static void closeAllStage2UI()
    {
        _happinessRatingPanel.SetActive(false);
    }

    /// <summary>
    /// Sets both sliders straight to the current value with no animation, so they start equal, then
    /// shows the panel; this text is the raw value, not the rounded-up text the bar coroutines
    /// write.
    /// </summary>
    public static void enableStage2UI()
    {
        _happinessBarForeground.value = SimManager.selfRef.var._consumerHappiness * 0.01f;
        _happinessBarBackground.value = _happinessBarForeground.value;
        _happinessText.text = SimManager.selfRef.var._consumerHappiness + "%";

        openAllStage2UI();
    }

    /// <summary>
    /// Clears the grid first so texts from the last view go back to the pool, then records mode and
    /// district for goToNextPageInPanel.
    /// </summary>
    public static void openDemographicPanel(DemoPanelMode mode,DemographicManager.DistrictName district)
    {
        clearDemographicPanel();
        currMode = mode;
        currDemoPanelDistrict = district;

        // One row per age group, summed over the groups of the district, or of every district for none.
        Dictionary<string, int> table = new Dictionary<string, int>();
        foreach (DemographicObj group in DemographicManager.selfRef.demoList)
        {
            // A district is matched by comparing the enum's name with the group's district string.
            if (district != DemographicManager.DistrictName.none && group.district != district.ToString())
                continue;
            int value;
            if (mode == DemoPanelMode.agegrp)
                value = group.population;
            else if (mode == DemoPanelMode.custage)
                value = group.customers;
            else
                value = group.coffeeSold;
            // TryGetValue leaves sum at 0 for a new age group, so two groups "young" of 100 and 50
            // give one row of 150.
            int sum;
            table.TryGetValue(group.ageGroup, out sum);
            table[group.ageGroup] = sum + value;
        }

        // Each row takes two texts from Textpool into Grid: the label, then the figure.
        Transform textpool = _demographicPanel.transform.Find("Textpool");
        Transform grid = _demographicPanel.transform.Find("Grid");
        foreach (KeyValuePair<string, int> row in table)
        {
            foreach (string cell in new string[] { row.Key, row.Value.ToString() })
            {
                // GetChild(0) takes the first text left in Textpool, because each text moved into
                // Grid leaves the pool; Textpool needs two texts per row, or GetChild throws.
                Transform text = textpool.GetChild(0);
                text.GetComponent<Text>().text = cell;
                text.SetParent(grid, false);
            }
        }
    }

    /// <summary>
    /// Children are copied into a list first because reparenting them while enumerating grid would
    /// change the collection under the loop; each text is blanked before it goes back, so a reused
    /// text shows nothing stale.
    /// </summary>
    public static void clearDemographicPanel()
    {
        Transform textpool = _demographicPanel.transform.Find("Textpool");
        Transform grid = _demographicPanel.transform.Find("Grid");

        List<Transform> gridChildren = new List<Transform>();

        foreach (Transform child in grid)
        {
            gridChildren.Add(child);
        }

        for(int i = 0;i<gridChildren.Count;i++)
        {
            gridChildren[i].GetComponent<Text>().text = string.Empty;
            gridChildren[i].SetParent(textpool, false);
        }
    }

    /// <summary>
    /// Reopens with the stored mode for a new district; openDemographicPanel clears again, so the
    /// second clear finds the grid already empty.
    /// </summary>
    public static void goToNextPageInPanel(DemographicManager.DistrictName district)
    {
        clearDemographicPanel();
        openDemographicPanel(currMode, district);
    }




    public static void openYearlySummaryPanelManager()
    {
        YearlySummaryPanelManager.openYearlySummaryPanel();
    }

    /// <summary>
    /// Closes the summary, notifies SimManager, then closes the historical panel, in that order.
    /// </summary>
    public static void closeYearlySummaryPanelManager()
    {
        YearlySummaryPanelManager.closeYearlySummaryPanel();
        SimManager.selfRef.yearlySummaryPanelHasClosed();
        HistoricalPanelManager.selfRef.closeHistoricalPanel();
    }

    /// <summary>
    /// Builds the panel tables from panelObj; an entry without a PanelManager throws, and two
    /// panels with the same panelType make Dictionary.Add throw ArgumentException.
    /// </summary>
    private void init()
    {
        _cardInfoObj = cardInfoObj;
        panelList = new Dictionary<PanelType, PanelManager>();
        isPanelOpen = new Dictionary<PanelType, bool>();


        foreach (GameObject panel in panelObj)
        {
            PanelType pt = panel.GetComponent<PanelManager>().panelType;
            panelList.Add(pt, panel.GetComponent<PanelManager>());
            isPanelOpen.Add(pt, false);
        }

        closeOtherPanelsOnOpen = new Dictionary<PanelType, bool>();

        closeOtherPanelsOnOpen.Add(PanelType.action, closeOtherPanelsOnOpenAction);
        closeOtherPanelsOnOpen.Add(PanelType.summary, closeOtherPanelsOnOpenSummary);
        closeOtherPanelsOnOpen.Add(PanelType.simulate, closeOtherPanelsOnOpenSimulate);
        closeOtherPanelsOnOpen.Add(PanelType.info, closeOtherPanelsOnOpenInfo);
        closeOtherPanelsOnOpen.Add(PanelType.cardInfo, closeOtherPanelsOnOpenCardInfo);

    }

    /// <summary>
    /// Does nothing once Toolbox reports initialization complete, so the statics keep the objects
    /// from the first call. init must fill panelList before Start reads it, and initStage2UI needs
    /// SimManager.selfRef.
    /// </summary>
    public void Initialize()
    {
        if (Toolbox.Instance.completedInitialize)
            return;

        _selfRef = this;

        init();

        _stage2AckObj = stage2AckObj;

        initActionPanelThings();

        initDetailPanelThings();

        _actionCountText = actionCountText;
        _actionBtn = actionBtn;
        _executeBtn = executeBtn;
        _summaryBtn = summaryBtn;
        _achievementBtn = achievementBtn;
        _settingsBtn = settingsBtn;
        _achievementPanel = achievementPanel;

        _loseGamePanel = loseGamePanel;
        _marketSharePanel = marketSharePanel;

        _cashPanel = cashPanel;
        _yearPanel = yearPanel;
        _objectivePanel = objectivePanel;
        _happinessPanel = happinessPanel;

        _ackUnuseable = ackUnuseable;
        _researchCounter = researchCounter;

        _demographicPanel = demographicPanel;

        mainPanelManagerSelf = MainPanelManagerSelf;

        // Records whether the achievement main panel starts visible so showAchievementPanel can
        // restore it.
        isAchievementPanelActive = achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_PANEL_MAIN.activeSelf;

        initStage2UI();

        if (OptionManager.stage == 1)
        {
            _happinessPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Plays named Animator states; each name must match a state on that object's controller, and
    /// this changes only the animation, not whether the objects are active.
    /// </summary>
    public static void hideBtnAnim()
    {
        _actionBtn.GetComponent<Animator>().Play("ActionBtnHide");
        _summaryBtn.GetComponent<Animator>().Play("SummaryBtnHide");
        _achievementBtn.GetComponent<Animator>().Play("AchievementBtnHide");
        _settingsBtn.GetComponent<Animator>().Play("SettingBtnHide");
        _objectivePanel.GetComponent<Animator>().Play("ObjectivePanelHide");
        _yearPanel.GetComponent<Animator>().Play("YearInfoHide");
        _happinessPanel.GetComponent<Animator>().Play("HappinessPanelHide");
    }

    public static void showBtnAnim()
    {
        _actionBtn.GetComponent<Animator>().Play("ActionBtnAppear");
        _summaryBtn.GetComponent<Animator>().Play("SummaryBtnAppear");
        _achievementBtn.GetComponent<Animator>().Play("AchievementBtnAppear");
        _settingsBtn.GetComponent<Animator>().Play("SettingBtnAppear");
        _objectivePanel.GetComponent<Animator>().Play("ObjectivePanelAppear");
        _yearPanel.GetComponent<Animator>().Play("YearInfoAppear");
        _happinessPanel.GetComponent<Animator>().Play("HappinessPanelAppear");
    }

    public static void hideSideBtn()
    {
        _summaryBtn.SetActive(false);
        _achievementBtn.SetActive(false);
        _settingsBtn.SetActive(false);
    }

    public static void showSideBtn()
    {
        _summaryBtn.SetActive(true);
        _achievementBtn.SetActive(true);
        _settingsBtn.SetActive(true);
    }

    public static void hideBtmBtn()
    {
        _executeBtn.SetActive(false);
        _actionBtn.SetActive(false);
    }

    /// <summary>
    /// Only the action button is reactivated; the execute button that hideBtmBtn turns off is left
    /// as it is.
    /// </summary>
    public static void showBtmBtn()
    {
        _actionBtn.SetActive(true);
    }

    /// <summary>
    /// Saves the main panel's state before hiding it, and showAchievementPanel restores from that
    /// save; a second hide in a row saves false, so the panel stays hidden after show. The
    /// objective object is hidden by both hide and show.
    /// </summary>
    public static void hideAchievementPanel()
    {
        selfRef.isAchievementPanelActive = _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_PANEL_MAIN.activeSelf;
        _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_PANEL_MAIN.SetActive(false);
        _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_MAIN_OBJECTIVE.SetActive(false);
        _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_PANEL_BTN.SetActive(false);
    }

    public static void showAchievementPanel()
    {
        _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_PANEL_MAIN.SetActive(selfRef.isAchievementPanelActive);
        _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_MAIN_OBJECTIVE.SetActive(false);
        _achievementPanel.GetComponent<AchievementPanelManager>().ACHIEVEMENT_PANEL_BTN.SetActive(true);
    }

    public static void hideAllButtons()
    {
        hideSideBtn();
        hideBtmBtn();
        hideAchievementPanel();
    }

    public static void showAllButtons()
    {
        showSideBtn();
        showBtmBtn();
        showAchievementPanel();
    }

    /// <summary>
    /// With the type's flag set, closeAllPanels runs first and resets the count to 0 before this
    /// panel is counted. The count grows only if the panel was not already open, so opening summary
    /// twice without a close gives 1.
    /// </summary>
    protected static void openPanel(PanelType pt)
    {
        if (closeOtherPanelsOnOpen[pt])
        {
            closeAllPanels();
        }
        panelList[pt].openPanel();
        if (!isPanelOpen[pt])
            ++_numOfOpenPanels;
        isPanelOpen[pt] = true;
    }

    /// <summary>
    /// The PanelManager's closePanel runs even for a panel already closed; only the count and the
    /// flag check the previous state.
    /// </summary>
    protected static void closePanel(PanelType pt)
    {
        panelList[pt].closePanel();
        if (isPanelOpen[pt])
            --_numOfOpenPanels;
        isPanelOpen[pt] = false;
    }

    /// <summary>
    /// The info panel's PanelManager must be an InfoPanelManager, or the cast throws
    /// InvalidCastException; the same holds for each info method below.
    /// </summary>
    public static void hideInfoPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.hideTurnPanel();
        pm.hideMoneyPanel();
    }

    public static void showInfoPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.showMoneyPanel();
        pm.showTurnPanel();
    }

    /// <summary>
    /// Calls closePanel only on panels flagged open but clears every flag and sets the count to 0.
    /// It also hides the parents of the detail and action panels, which are shown outside openPanel
    /// and never counted.
    /// </summary>
    public static void closeAllPanels()
    {
        foreach (var entry in panelList)
        {
            if (isPanelOpen[entry.Key])
            {
                entry.Value.closePanel();
            }
            isPanelOpen[entry.Key] = false;
        }

        _numOfOpenPanels = 0;

        _mainDetailPanel.transform.parent.gameObject.SetActive(false);
        _actionPanel.transform.parent.gameObject.SetActive(false);
    }

    protected static GameObject getPanelObject(PanelType pt)
    {
        return panelList[pt].gameObject;
    }

    /// <summary>
    /// Shows the action panel's parent directly, bypassing openPanel, so it neither closes other
    /// panels nor changes numOfOpenPanels.
    /// </summary>
    public static void pressActionButton()
    {
        _actionPanel.transform.parent.gameObject.SetActive(true);
    }

    public static void pressSummaryButton()
    {
        openPanel(PanelType.summary);
    }

    /// <summary>
    /// Every panel is closed before SimManager.preExecution runs.
    /// </summary>
    public static void pressExecuteButton()
    {
        closeAllPanels();

        SimManager.selfRef.preExecution();
    }

    /// <summary>
    /// Stage 2 hands the lose screen to WinLoseGameManager; any other stage shows loseGamePanel
    /// here and sends a GameOver event with SimManager's year.
    /// </summary>
    public static void ackLose(string cond)
    {
        if (OptionManager.stage == 2)
        {
            WinLoseGameManager.selfRef.showLoseGamePanelStage2();
        }
        else
        {
            _loseGamePanel.SetActive(true);
            GameOver.Send(SimManager.selfRef.year);
        }

    }

    public static void updateInfoPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.updateTurn();
        pm.updateMoney();
    }

    public static void updateMoneyInfoPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.updateMoney();
    }

    public static void addMoneyInfoPanel(int money)
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.addMoney(money);
    }

    public static void addMoneyToCurrentInfoPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.addMoneyToCurrent();
    }

    public static void addMoneyToAmtInfoPanel(long amt)
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.addMoneyToAmt(amt);
    }

    public static void updateTurnInfoPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.updateTurn();
    }

    public static void showMoneyPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.showMoneyPanel();
    }

    public static void hideMoneyPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.hideMoneyPanel();
    }

    public static void showTurnPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.showTurnPanel();
    }

    public static void hideTurnPanel()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.hideTurnPanel();
    }

    public static void reinitActionPanel()
    {
        ActionPanelManager apm = _actionPanel.GetComponent<ActionPanelManager>();
        apm.reinitActionPanel();
    }

    public static void reSetUpSummaryPanel()
    {
        SummaryPanelManager spm =
            (SummaryPanelManager)panelList[PanelType.summary];

    }

    /// <summary>
    /// Returns without showing anything for null props. Research cards get an extra heading line,
    /// the name is shown in upper case, and the message is split over lines with '\n'.
    /// </summary>
    public static void informUserNew(ActionPropertiesMonoB props)
    {
        if (props == null)
        {
            return;
        }

        selfRef.NEW_CARD_ACK_MAIN_OBJ.SetActive(true);

        string title = string.Empty;
        if (props.categoryStr.Equals("Research"))
        {
            title = "RESEARCH COMPLETE!" + '\n';
        }

        string cardName = props.actionName;
        selfRef.NEW_CARD_CARD_NAME_TEXT.text = cardName.ToUpper();
        selfRef.NEW_CARD_ACK_TEXT.text = title + "IS NOW" + '\n' + "AVAILABLE!";
    }

    /// <summary>
    /// Works like informUserNew but keeps the name's case and leaves the message text unchanged.
    /// </summary>
    public static void informUserDisable(ActionPropertiesMonoB props)
    {
        if (props == null)
        {
            return;
        }

        selfRef.DISABLE_CARD_ACK_MAIN_OBJ.SetActive(true);

        string cardName = props.actionName;
        selfRef.DISABLE_CARD_CARD_NAME_TEXT.text = cardName;
    }

    public static void pressCardButton()
    {
        openPanel(PanelType.cardInfo);
    }

    public static void pressClosePanelButton(PanelType pt)
    {
        closePanel(pt);
    }

    /// <summary>
    /// The year shown is SimManager.year plus _defaultYear. The banner closes through Invoke after
    /// 3.5 seconds, and Invoke finds closeTurnFB by its name, so renaming that method stops the
    /// banner closing and turnFBHasClosed is never called.
    /// </summary>
    public static void displayTurnFB()
    {
        selfRef.TURN_FB_MAIN_OBJ.SetActive(true);

        string yearStr = "" + (SimManager.selfRef.year + SimManager.selfRef.var._defaultYear);
        string quarterStr = "" + SimManager.selfRef.yearQuarter;

        selfRef.TURN_FB_YEAR_TEXT.text = yearStr;
        selfRef.TURN_FB_QUARTER_TEXT.text = quarterStr;

        AudioPlayer.PlaySound(AudioPlayer.NEXT_TURN_SND);

        selfRef.GetComponent<MainPanelManager>().Invoke("closeTurnFB", 3.5f);
    }

    /// <summary>
    /// Instance method because Invoke calls it by name on the component.
    /// </summary>
    public void closeTurnFB()
    {
        selfRef.TURN_FB_MAIN_OBJ.SetActive(false);
        SimManager.selfRef.turnFBHasClosed();
    }

    /// <summary>
    /// Fills the info panel when the scene starts; it reads panelList, so Initialize must have run
    /// before Unity calls Start.
    /// </summary>
    void Start()
    {
        InfoPanelManager pm = (InfoPanelManager)panelList[PanelType.info];
        pm.updateTurn();
        pm.updateMoney();
    }

}
