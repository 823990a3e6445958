// Stand-in for the maker's SDK (TGASDK) and its event namespace as the scripts spell it: nothing is sent;
// each call prints (Debug.Log) what it would do. TGAAuth accepts any non-empty pair of ids.
using UnityEngine;

namespace TGASDK
{
    public static class TGA
    {
        static bool loggedIn;

        public class TGAAuth
        {
            public string authResult;
            public TGAAuth(MonoBehaviour caller, string[] user)
            {
                bool ok = !string.IsNullOrEmpty(user[0]) && !string.IsNullOrEmpty(user[1]);
                loggedIn |= ok;
                authResult = ok ? "true" : "false";
                Debug.Log("TGA: auth class '" + user[0] + "' student '" + user[1] + "': " + authResult);
            }
            public static string[] AuthUser(string classId, string studentId) => new[] { classId, studentId };
        }

        public static bool LoggedInExternally() => false;
        public static bool IsUserLoggedIn() => loggedIn;
        public static void UpdateUserState(string state) => Debug.Log("TGA: user state '" + state + "'");
        public static void ScreenShotToCreatubbles() => Debug.Log("TGA: screenshot taken for Creatubbles");
    }
}

namespace TGASDKDalnonexPathtoMonopoly.Event
{
    public static class GameOver
    {
        public static void Send(int year) => Debug.Log("TGA event GameOver: year " + year);
    }
    public static class WinTheGame
    {
        public static void Send(int year, int money, string result) => Debug.Log("TGA event WinTheGame: year " + year + ", money " + money + ", " + result);
    }
    public static class CategoryCompleted
    {
        public static void Send(string category) => Debug.Log("TGA event CategoryCompleted: " + category);
    }
    public static class CompleteOneYear
    {
        public static void Send(int cardsUsed, int year, int redFlags) => Debug.Log("TGA event CompleteOneYear: cards used " + cardsUsed + ", year " + year + ", red flags " + redFlags);
    }
    public static class AchievementUnlocked
    {
        public static void Send(string achievement) => Debug.Log("TGA event AchievementUnlocked: " + achievement);
    }
}
