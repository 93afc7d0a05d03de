/*
 * Sends events to Firebase Analytics. On Start the active scene name is set as the current screen.
 * Each public method then logs one event with fixed parameters, for mission play, scored play,
 * ranking view, share, an ad page and a purchase.
 */
using UnityEngine;
using Firebase.Analytics;

public class GAManager : MonoBehaviour
{
    void Start()
    {
        FirebaseAnalytics.SetCurrentScreen(
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name,
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void GaPlayMissionLog(int starCount)
    {
        // Mission numbers are sent one-based and zero-padded, so missionNo 0 becomes "Mission
        // 0001".
        Parameter[] parameters = {
            new Parameter(FirebaseAnalytics.ParameterContentType, "Mission " + (Param.missionNo+1).ToString("0000")),
            new Parameter(FirebaseAnalytics.ParameterItemId, starCount.ToString()),
        };

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent, parameters);
    }

    public void GaPlayLog(int point)
    {
        // The mode goes in the character parameter as its enum name, and the score is sent as a
        // numeric value.
        Parameter[] parameters = {
            new Parameter(FirebaseAnalytics.ParameterCharacter, Param.modeNo.ToString()),
            new Parameter(FirebaseAnalytics.ParameterScore, point),
        };

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, parameters);
    }

    public void GaRankingViewLog()
    {
        FirebaseAnalytics.LogEvent("RankignVew");
    }

    public void GaShareLog()
    {
        Parameter[] parameters = {
            new Parameter(FirebaseAnalytics.ParameterContentType,Application.systemLanguage.ToString()),
        };

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventShare, parameters);
    }

    public void GaAdseedPageLog()
    {
        Parameter[] parameters = {
            new Parameter("Langage",Application.systemLanguage.ToString()),
        };
        FirebaseAnalytics.LogEvent("Adseed_Page",parameters);
    }

    public void GaPurchaseNoads()
    {
        // The value sent is the constant 420 on every call.
        Parameter[] parameters ={
            new Parameter(FirebaseAnalytics.ParameterItemId, "NoAds"),
            new Parameter(FirebaseAnalytics.ParameterValue, 420),
        };
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, parameters);
    }
}
