/*
 * Holds the game's fixed server paths, request and response field names, course ids and two
 * tunable limits as static values behind read-only properties. Initialize must run before any of
 * them is read. It first pulls the game-over year and the winning-coin target from the game
 * datasheet, then fills every string in initConstants. Until then each string property returns
 * null, while the int fields keep their initial values.
 */
using MiniJSON;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

namespace MonopolyCafe
{
    public class Constants
    {
        private static int _connectionTimeOut = 10;
        public  static int connectionTimeOut { get { return _connectionTimeOut; } }

        private static string _urlBase;
        public  static string urlBase { get { return _urlBase; } }

        private static string _urlLogin;
        public  static string urlLogin { get { return _urlLogin; } }

        private static string _urlData;
        public  static string urlData { get { return _urlData; } }

        private static string _urlGameStat;
        public  static string urlGameStat { get { return _urlGameStat; } }

        private static string _urlLogUserData;
        public static string urlLogUserData { get { return _urlLogUserData; } }

        private static string _keyUserId;
        public  static string keyUserId { get { return _keyUserId; } }

        private static string _keyPassword;
        public  static string keyPassword { get { return _keyPassword; } }

        private static string _keyCourseId;
        public  static string keyCourseId { get { return _keyCourseId; } }

        private static string _keyError;
        public  static string keyError { get { return _keyError; } }

        private static string _keyStatus;
        public  static string keyStatus { get { return _keyStatus; } }

        private static string _keyToken;
        public  static string keyToken { get { return _keyToken; } }

        private static string _keyMessage;
        public  static string keyMessage { get { return _keyMessage; } }

        private static string _keyQnIndex;
        public static string keyQnIndex { get { return _keyQnIndex; } }

        private static string _keyQnIsCorrect;
        public static string keyQnIsCorrect { get { return _keyQnIsCorrect; } }
        
        private static string _courseId;
        public  static string courseId { get { return _courseId; } }

        private static string _courseId2;
        public static string courseId2 { get { return _courseId2; } }

        /// <summary>
        /// Used as is when the datasheet has no KEY_GAMEOVER_YEAR row; mapToVar overwrites it
        /// otherwise.
        /// </summary>
        private static int _gameOverYear = 10;
        public static int gameOverYear { get { return _gameOverYear; } }

        /// <summary>
        /// Likewise kept unless a KEY_WINNING_COINS row replaces it.
        /// </summary>
        private static int _winningCoins = 1000000;
        public static int winningCoins { get { return _winningCoins; } }

        private static string _keyGameStatStart;
        public static string keyGameStatStart { get { return _keyGameStatStart; } }

        private static string _keyGameStatDone;
        public static string keyGameStatDone { get { return _keyGameStatDone; } }

        private static string _keyActionPerTurn;
        public static string keyActionPerTurn { get { return _keyActionPerTurn; } }

        private static string _keyAchieveStr;
        public static string keyAchieveStr { get { return _keyAchieveStr; } }

        /// <summary>
        /// The datasheet step comes first, but the order does not change the outcome. initConstants
        /// sets neither _gameOverYear nor _winningCoins, and the datasheet step sets nothing else.
        /// Calling Initialize again re-reads the sheet and resets every string.
        /// </summary>
        public static void Initialize()
        {
			getDataFromDataSheet ();
			initConstants ();
        }


        private static void initConstants()
        {
            // Sets the timeout to the same 10 as its initializer, so Initialize leaves the value
            // unchanged.
            _connectionTimeOut  = 10;
            _urlBase            = "https://game.learning-portal.example";
            _urlLogin           = "/api/v2/auth";
            _urlData            = "/api/v2/analytic";
            _urlGameStat        = "/api/v2/updateCourseStatus";
            _urlLogUserData     = "/api/v2/logUserData";
            _keyUserId          = "username";
            _keyPassword        = "password";
            _keyCourseId        = "courseId";
            _keyError           = "error";
            _keyStatus          = "status";
            _keyToken           = "token";
            _keyMessage         = "message";
            _keyQnIndex         = "qnNum";
            _keyQnIsCorrect     = "isCorrect";
            _courseId           = "YOUR_COURSE_ID";
            _courseId2          = "YOUR_COURSE_ID_2";
            // These two are held as the strings "1" and "2", not as ints.
            _keyGameStatStart   = "1";
            _keyGameStatDone    = "2";
            _keyActionPerTurn   = "actionPerTurnStr";
            _keyAchieveStr      = "achievementStr";
        }

        private static void getDataFromDataSheet()
        {
			// Expects the game data to hold a "Constants" array whose entries are objects carrying
			// a "name" field; rows are applied in sheet order.
			JObject data = DatasheetManager.getGameData();
			JArray items = (JArray)data["Constants"];
			foreach(JObject item in items.Children<JObject>()) {
                mapToVar(item);
			}
        }

        /// <summary>
        /// Matches the exact, case-sensitive name and ignores every other row. The value is read as
        /// text and parsed with int.Parse, so a non-integer value throws. For example, {name:
        /// "KEY_WINNING_COINS", value: "500000"} sets _winningCoins to 500000. If two rows share a
        /// name, the later one wins.
        /// </summary>
        private static void mapToVar(JObject item){
            string itemName = item["name"].ToString();
            if (itemName.Equals("KEY_GAMEOVER_YEAR")) {
                _gameOverYear = int.Parse(item["value"].ToString());
            } else if (itemName.Equals("KEY_WINNING_COINS")) {
                _winningCoins = int.Parse(item["value"].ToString());
            }
        }

        /// <summary>
        /// Build indexes of the scenes loaded through this enum: LOGIN is the loading scene, which
        /// goes on to the game.
        /// </summary>
        public enum scenesEnum
        {
            LOGIN = 2
        }

        /// <summary>
        /// The settings a checkbox toggles, by the index SettingsManager.updateCheckbox uses.
        /// </summary>
        public enum SettingsList
        {
            BatterySaving = 0,
            Sepia = 1,
            Raycasting = 2,
            Canvas = 3,
            Cheats = 4,
            BuildingShadows = 5,
            CivilianShadows = 6,
            GlobalWarming = 7,
            UltraBatterySaving = 8,
            DrawCivilians = 9,
            TutorialMode = 10
        }
    }
}
