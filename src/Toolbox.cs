using UnityEngine;
using MonopolyCafe;
using Analytics;

// A class based on the MonoBehavior which represents a manager for the scripting of all logical operations used by the game.
[DisallowMultipleComponent]
public class Toolbox : MonoBehaviour {

	// Fields / Variables
	private static Toolbox _instance; // The Toolbox instance used in the game to support a Singleton style design pattern design scheme (one instance which can keep track of the entire system state) 

	public Canvas MAIN_CANVAS;

	private bool _completedInitialize; 

	// The main panel manager used for managing all logical aspects of the main action desk, timeline control and more
	private MainPanelManager _mainPanelManager;

	// The input manager used for managing all input operations in the scene
	private InputManager _inputManager;

	// The sim manager used for managing simulation updates in the game
	private SimManager _simManager;

	// The actions manager used for managing all actions in the game (this includes but isn't limited to: product management, assets management, research management, advertising management and represents the source of all active aspects within the game) 
	private ActionsManager _actionsManager;

	// The datasheet manager used to manage all actions and datasheets used within the scene
	private DatasheetManager _datasheetManager;

	// The dialouge manager used to manage all dialouge instances in the scene
	private DialougueManager _dialougueManager;

	// The demograoohc manager used to manage all demographic elements and demographics references in the scene
	private DemographicManager _demographicManager;

	// The force awake manager used to manage the awake state of the game (and not allow the screen to sleep) 
	private ForceAwake _forceAwake;

	// The revenue feedback manager used to manage sales feedback and the feedback elements of the sales
	private RevenueFeedback _revenueFeedback;

	// The civilian manager used to manage civilians within the scene
	private CivilianManager _civilianManager;

	// The action sprite cache used to cache sprites for all actions in the game
	private ActionSpriteCache _actionSpriteCache;

	// The action pivot cache used to cache sprites for all actions in the game
	private ActionPivotCache _actionPivotCache;

	// The cars manager used to manage all cars used within the scene
	private CarManager _carManager;

	// The red light manager used to manage red light triggers used within the scene
	private RedLightTriggerManager _redLightTriggerManager;

	// The event director manager used to manage all event directors used within the scene 
	private EventDirectorManager _eventDirectorManager;

	private AchievementManager _achievementManager;

	private AnalyticsManager _analyticsManager;

	private ConnectionManager _connectionManager;

	private TutorialManager _tutorialManager;

	private CoinManager _coinManager;

	private SalesFeedbackManager _salesFeedbackManager;

	private SalesFeedbackManager2 _salesFeedbackManager2;

	private SalesFeedbackElementManager _salesFeedbackElementManager;

	private StoreManager _storeManager;

	private ObjectiveManager _objectiveManager;

	private TutorialManager2 _tutorialManager2;

	private AdManager _adManager;

	private FeedbackData _feedbackData;

	public StorePanelManager STORE_PANEL_MANAGER;

	public DetailPanelManager DETAIL_PANEL_MANAGER;

	public ResearchCounterHandler RESEARCH_COUNTER_HANDLER;

	public DisableAckPanelManager DISABLE_ACK_PANEL_MANAGER;

	public YearlySummaryPanelManager YEARLY_SUMMARY_PANEL_MANAGER;

	public ActionInfoDetailPanelManager ACTION_INFO_DETAIL_PANEL_MANAGER;

	public ProfitStatePanelManager PROFIT_STATE_PANEL_MANAGER;

	public InputTextFieldPanelManager INPUT_TEXTFIELD_PANEL_MANAGER;

	public NewCardAckPanelManager NEWCARD_ACK_PANEL_MANAGER;

	public MarketSharePanelManager MARKET_SHARE_PANEL_MANAGER;

	public BoardBoxObj BOARD_BOX_OBJ;

	public SurveyPanelManager SURVEY_PANEL_MANAGER;

	public ObjectivePanelManager OBJECTIVE_PANEL_MANAGER;

	public HistoricalPanelManager HISTORICAL_PANEL_MANAGER;

	public RevenueFeedback REVENUE_FEEDBACK;

	// Prevents construction from outside the singleton
	protected Toolbox()
	{
	}

	// The accessor method used to return the shared instance of the Toolbox
	public static Toolbox Instance
	{
		// Returns null until a Toolbox has run Awake, and again after it is destroyed.
		get
		{
			return _instance;
		}
	}

	public bool completedInitialize
	{
		get
		{
			return _completedInitialize;
		}
	}

	// Called on runtime before 'Start' when the object is being active for the first time
	private void Awake()
	{
		// Set the instance to this one
		_instance = this;
		_completedInitialize = false;

		// Caps the frame rate at 30 frames per second for the whole application, not just this
		// scene.
		Application.targetFrameRate = 30;

		// Only a null username gets the default; an empty string is kept as is.
		if (GameSettingsManager.username == null) {
			GameSettingsManager.setUsername ("demo.player@example.com");
		}
			
		// Stage 1 unless a stage button chose one (OptionManager.stage is 0 until set)
		if (OptionManager.stage == 0) OptionManager.stage = 1;

		// Initialize the datasheet manager
		_datasheetManager = GetComponent<DatasheetManager>();
		// The datasheet manager is initialized before Constants and every other manager, so
		// anything they read from datasheets is already loaded.
		_datasheetManager.Initialize();

		Constants.Initialize();

		// Setup the analytics manager
		AnalyticsManager.initInstance();

		// Every manager is fetched from this same GameObject; a missing component leaves its field
		// null and the matching Initialize call below throws.
		_actionSpriteCache = GetComponent<ActionSpriteCache>();

		_actionPivotCache = GetComponent<ActionPivotCache>();

		_simManager = GetComponent<SimManager>();

		_mainPanelManager = GetComponent<MainPanelManager>();

		_inputManager = GetComponent<InputManager>();

		_actionsManager = GetComponent<ActionsManager>();

		_dialougueManager = GetComponent<DialougueManager>();

		_demographicManager = GetComponent<DemographicManager>();

		_revenueFeedback = GetComponent<RevenueFeedback>();

		_civilianManager = GetComponent<CivilianManager>();

		_eventDirectorManager = GetComponent<EventDirectorManager>();

		_achievementManager = GetComponent<AchievementManager>();

		_tutorialManager = GetComponent<TutorialManager>();

		_coinManager = GetComponent<CoinManager>();

		_salesFeedbackManager = GetComponent<SalesFeedbackManager>();

		_salesFeedbackManager2 = GetComponent<SalesFeedbackManager2>();

		_salesFeedbackElementManager = GetComponent<SalesFeedbackElementManager> ();

		_storeManager = GetComponent<StoreManager> ();

		_objectiveManager = GetComponent<ObjectiveManager>();

		_tutorialManager2 = GetComponent<TutorialManager2>();

		_adManager = GetComponent<AdManager>();

		_feedbackData = GetComponent<FeedbackData>();

		// The pivot and sprite caches are filled before the sim and panel managers start, so those
		// managers can look up action sprites.
		_actionPivotCache.Initialize();

		_actionSpriteCache.Initialize();

		_simManager.Initialize();

		_mainPanelManager.Initialize();

		// Initialize the demographic manager
		_demographicManager.Initialize();

		// These panel references are assigned in the Inspector; an unassigned one throws here and
		// stops the rest of Awake.
		DETAIL_PANEL_MANAGER.startUp();
		RESEARCH_COUNTER_HANDLER.startUp();
		DISABLE_ACK_PANEL_MANAGER.startUp();
		YEARLY_SUMMARY_PANEL_MANAGER.startUp();
		ACTION_INFO_DETAIL_PANEL_MANAGER.startUp();
		PROFIT_STATE_PANEL_MANAGER.startUp();
		INPUT_TEXTFIELD_PANEL_MANAGER.startUp();
		NEWCARD_ACK_PANEL_MANAGER.startUp();
		MARKET_SHARE_PANEL_MANAGER.startUp();
		BOARD_BOX_OBJ.startUp();
		SURVEY_PANEL_MANAGER.startUp();
		REVENUE_FEEDBACK.startUp();

		// Initialize the input manager
		_inputManager.Initialize();
		_actionsManager.Initialize();
		_dialougueManager.Initialize();
		_civilianManager.Initialize();
		_eventDirectorManager.Initialize();
		_achievementManager.Initialize();


		// ConnectionManager is set up statically before the later managers, and its instance is
		// used at the end of Awake.
		ConnectionManager.Initialize ();

		_tutorialManager.Initialize();
		_coinManager.Initialize();
		_salesFeedbackManager.Initialize();
		_salesFeedbackManager2.Initialize();
		_salesFeedbackElementManager.Initialize();
		_storeManager.Initialize();
		_objectiveManager.Initialize();
		_tutorialManager2.Initialize();
		_adManager.Initialize();

		STORE_PANEL_MANAGER.startUp();
		OBJECTIVE_PANEL_MANAGER.startUp();
		HISTORICAL_PANEL_MANAGER.startUp();


		if (GameSettingsManager.isContinue)
		{
			loadData();
			loadStoreData();
		}
		GameSettingsManager.isContinue = false;

		// Reports the game start only after every manager and panel has been set up, tagged with
		// the username chosen above.
		ConnectionManager.instance.sendGameStatus(Constants.keyGameStatStart, GameSettingsManager.username);
	}

	/// <summary>
	/// Clears the shared instance only if it still points here, so destroying an older Toolbox does
	/// not drop a newer one.
	/// </summary>
	void OnDestroy()
	{
		// If the instanced matchs this, set it to null
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// Sim, actions, achievements and event director state is saved through their var objects,
	/// while the store saves itself directly.
	/// </summary>
	public void saveData()
	{
		SimManager.selfRef.var.saveData();
		ActionsManager.selfRef.var.saveData();
		AchievementManager.selfRef.var.saveData();
		EventDirectorManager.selfRef.var.saveData();
		StoreManager.selfRef.saveData();
	}

	/// <summary>
	/// Card states are loaded first, then disabled cards are processed before used and disabled
	/// ones are removed, and the action panel is rebuilt last so it shows the loaded cards.
	/// </summary>
	private void loadData()
	{
		SimManager.selfRef.var.loadData();
		ActionsManager.selfRef.var.loadData();
		AchievementManager.selfRef.var.loadData();
		EventDirectorManager.selfRef.var.loadData();
		ActionsManager.selfRef.processIfAnyCardsToDisable();
		ActionsManager.selfRef.removeUsedAndDisabledCards();
		MainPanelManager.reinitActionPanel ();

	}

	/// <summary>
	/// Stores are reopened before their saved data is loaded onto them.
	/// </summary>
	private void loadStoreData()
	{
		StoreManager.selfRef.reOpenStoresOnLoadGame();
		StoreManager.selfRef.loadData();
	}
}
