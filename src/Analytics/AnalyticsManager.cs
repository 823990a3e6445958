using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace Analytics
{
    /// <summary>
    /// Collects the analytics for one play session in memory and writes them as XML on demand.
    /// Every log method requires initInstance to have run first.
    /// </summary>
    public class AnalyticsManager
    {
        private static AnalyticsManager _instance;

        //Track time
        private float _timer;

        //Track game progress
        public enum GameProgressStatus { Started, Incomplete, Complete };
        private AnalyticsManager.GameProgressStatus _gameProgressStatus;

        //Track in-game achievements
        private List<string> _achievementCompletion;

        //Track number of red flags
        private Dictionary<string, int> _redFlagsCount;
        private Dictionary<int, string> _redFlagsTurnNum;

        //Track number of actions the player performed
        private List<string> _actionPerTurnLog;

        //Track time of buttons the player has clicked (UI counter)
        private Dictionary<string, List<float>> _buttonUsedCounterTrack;

        //Log number of sessions in a day
        private float _sessionStart;
        private float _sessionEnd;
        private Dictionary<string, int> _numOfSessionsPerDay;


        protected AnalyticsManager() { }

        // Properties
        public static AnalyticsManager instance
        {
            get
            {
                if (_instance == null)
                {
                    return null;
                }
                else
                {
                    return _instance;
                }
            }
        }

        public float timer
        {
            get
            {
                return _timer;
            }
        }

        public GameProgressStatus gameProgressStatus
        {
            get
            {
                return _gameProgressStatus;
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the recorded list through it.
        /// </summary>
        public List<string> achievementCompletion
        {
            get
            {
                return new List<string>(_achievementCompletion);
            }
        }

        public Dictionary<string, int> redFlagsCount
        {
            get
            {
                return new Dictionary<string, int>(_redFlagsCount);
            }

        }

        public Dictionary<int, string> redFlagsTurnNum
        {
            get
            {
                return new Dictionary<int, string>(_redFlagsTurnNum);
            }

        }

        public List<string> actionPerTurnLog
        {
            get
            {
                return new List<string>(_actionPerTurnLog);
            }
        }

        /// <summary>
        /// The copy is shallow: the timestamp lists inside are the same objects held here.
        /// </summary>
        public Dictionary<string, List<float>> buttonUsedCounterTrack
        {
            get
            {
                return new Dictionary<string, List<float>>(_buttonUsedCounterTrack);
            }
        }

        public float sessionStart
        {
            get { return _sessionStart; }
        }

        public float sessionEnd
        {
            get { return _sessionEnd; }
        }


        /// <summary>
        /// Calling this again discards everything recorded so far. The timer, progress status and
        /// session values are not reset.
        /// </summary>
        public static void initInstance()
        {
            _instance = new AnalyticsManager ();

            _instance._achievementCompletion = new List<string> ();
            _instance._redFlagsCount = new Dictionary<string, int> ();
            _instance._redFlagsTurnNum = new Dictionary<int, string> ();
            _instance._actionPerTurnLog = new List<string> ();
            _instance._buttonUsedCounterTrack = new Dictionary<string, List<float>> ();
            _instance._numOfSessionsPerDay = new Dictionary<string, int> ();
        }
        
        /// <summary>
        /// Overwrites data.gd in the persistent data path on every call.
        /// </summary>
        public void recordAndStoreData()
		{
			AnalyticsObj record = new AnalyticsObj ();
			
			// Convert AnalyticsManager member variables to AnalyticsObj member variables and store in record
			record._gameProgressStatus = _gameProgressStatus;
			// Store achievementID
			record._achievementCompletionId = new List <string> (_achievementCompletion);
			// Convert achievementID to achievement name and store in record
            for (int i = 0; i < _achievementCompletion.Count; i++)
            {
                // Every recorded achievement ID must exist in the achievement list, or the indexer
                // throws KeyNotFoundException.
                AchievementObj achievement = AchievementManager.selfRef.var._allAchievementList[_achievementCompletion[i]];
                record._achievementCompletionName.Add (achievement.desc);
			}
			
			// The IDs and counts go into two parallel lists, so index i in one matches index i in
			// the other.
			foreach(string key in _redFlagsCount.Keys)
			{
				int value = _redFlagsCount[key];
				
				record._redFlagsId.Add (key); // Store redflag ID
				record._redFlagsCount.Add (value);
			}
			
			foreach(int key in _redFlagsTurnNum.Keys)
			{
				string value = _redFlagsTurnNum[key];
				
				record._redFlagsTurnId.Add (value); // Store action ID of redflag
				record._redFlagsTurnNum.Add (key);
			}
			
			// Store action ID
			record._actionPerTurnLogId = new List <string> (_actionPerTurnLog);
			// Convert each logged action ID to its action name and store in record, index for index
			foreach(string id in _actionPerTurnLog)
			foreach(string key in ActionsManager.selfRef.var._allCardsList.Keys)
			{
				ActionPropertiesMonoB actionProp = ActionsManager.selfRef.var._allCardsList[key].GetComponent<ActionPropertiesMonoB>();
				
				if (actionProp.actionId == id)
				{
					record._actionPerTurnLogName.Add (actionProp.actionName);
				}
			}
			
			// Convert _buttonUsedCounterTrack to list for storage
			record._buttonCountId = new List <string> (_buttonUsedCounterTrack.Keys);
		    for (int i = 0; i < record._buttonCountId.Count; i++)
			{
				string buttonID = record._buttonCountId[i];
				// Only the number of clicks is stored. The individual timestamps are not written.
				int count = _buttonUsedCounterTrack[buttonID].Count;
				
				record._buttonCount.Add (count);
			}
			
			record._sessionStart = _sessionStart;
			record._sessionEnd = _sessionEnd;
			
            // write to file
			XmlSerializer serializer = new XmlSerializer(typeof(AnalyticsObj));
			FileStream file = File.Create(Application.persistentDataPath + "/" + "data.gd");

			serializer.Serialize(file, record);
			file.Close();
		}
        
        private void generateCSV()
        {
        }

        /// <summary>
        /// Accumulates the elapsed seconds passed in, which are used as the clock for sessions and
        /// button timestamps.
        /// </summary>
        public void updateTimer(float deltaTime)
        {
            _timer += deltaTime;
        }

        // Update Session Control
        public void logSessionStart()
        {
            _sessionStart = timer;
        }

        public void logSessionEnd()
        {
            _sessionEnd = timer;
        }

        // Update Achievement Completion
        public void logAchievement(string achievementId)
        {
            _achievementCompletion.Add(achievementId);
        }

        /// <summary>
        /// Replaces the whole list with a copy. A null argument leaves an empty list.
        /// </summary>
        public void logAllAchievement(List<string> achieveList)
        {
            _achievementCompletion = achieveList != null ? new List<string>(achieveList) : new List<string>();
        }

        // Update Red Flag Counter
        public void logRedFlag(string actionId)
        {
            int count;
            bool found = _redFlagsCount.TryGetValue(actionId, out count);
            if (found)
            {
                _redFlagsCount.Remove(actionId);
                _redFlagsCount.Add(actionId, ++count);
            }
            else
            {
                _redFlagsCount.Add(actionId, 1);
            }

            // Logging turn number when red flag was performed
            int turn = SimManager.selfRef.var._turnNum;
            // The turn number is the key; a second red flag in the same turn takes its place.
            _redFlagsTurnNum[turn] = actionId;
        }

        // Update Actions per Turn Tracker
        public void logAction(string actionId)
        {
            _actionPerTurnLog.Add(actionId);
        }

        /// <summary>
        /// Replaces the log with a copy. A null list throws ArgumentNullException.
        /// </summary>
        public void logAllAction(List<string> actionList)
        {
            _actionPerTurnLog = new List<string>(actionList);
        }

        // Updates UI Counter
        public void logButtonUse(string id)
        {
            List<float> timeStampofButtonUse;
            bool found = _buttonUsedCounterTrack.TryGetValue(id, out timeStampofButtonUse);
            if (found)
            {
                timeStampofButtonUse.Add(timer);
                _buttonUsedCounterTrack.Remove(id);
                _buttonUsedCounterTrack.Add(id, timeStampofButtonUse);
            }
            else
            {
                List<float> timeStamps = new List<float>();
                timeStamps.Add(timer);
                _buttonUsedCounterTrack.Add(id, timeStamps);
            }
        }


    }


    // Custom class for storing the analytics data using XML serialization
    [System.Serializable]
    public class AnalyticsObj
    {
        // Track game progress
        public AnalyticsManager.GameProgressStatus _gameProgressStatus;

        // Track in-game achievements
        public List<string> _achievementCompletionId;
        public List<string> _achievementCompletionName;

        // Track number of red flags
        public List<string> _redFlagsId;
        public List<int> _redFlagsCount;

        // Track actions associated with red flag and at which turn
        public List<int> _redFlagsTurnNum;
        public List<string> _redFlagsTurnId;

        // Track number of actions the player performed
        public List<string> _actionPerTurnLogId;
        public List<string> _actionPerTurnLogName;

        // Track button clicks (UI counter)
        public List<string> _buttonTimerId;
        public List<float> _buttonTimer;
        public List<string> _buttonCountId;
        public List<int> _buttonCount;

        // Log number of sessions in a day
        public float _sessionStart;
        public float _sessionEnd;

        /// <summary>
        /// Starts every list empty so recordAndStoreData can Add to them directly.
        /// </summary>
        public AnalyticsObj()
        {
            _achievementCompletionId = new List<string>();
            _achievementCompletionName = new List<string>();
            _redFlagsId = new List <string>();
            _redFlagsCount = new List <int>();
            _redFlagsTurnNum = new List <int>();
            _redFlagsTurnId = new List <string>();
            _actionPerTurnLogId = new List <string>();
            _actionPerTurnLogName = new List <string>();
            _buttonTimerId = new List <string>();
            _buttonTimer = new List <float>();
            _buttonCountId = new List <string>();
            _buttonCount = new List <int>();
        }
    }
}
