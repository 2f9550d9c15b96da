/*
 * Turns game happenings into analytics events: each public method picks a fixed category name and
 * an action string and hands both to AnalyticsManager.SendEventToAnalytics. Mission, free flight
 * and tutorial events take their action from a MissionAction value. Achievement, purchase, plane,
 * rating, more-games, Facebook and rewarded-video events use a fixed verb: Clicked, Bought,
 * Finished or Claimed. The class keeps no state, so calls can come in any order.
 */
using UnityEngine;

public static class AnalyticEvents
{
    /// <summary>
    /// Category names sent as the first argument of every event; the action constants below supply
    /// the second.
    /// </summary>
    private const string MISSION_KEY = "Mission";
    private const string FREEFLIGHT_KEY = "Free Flight";
    private const string ACHIEVEMENT_KEY = "Achievement";
    private const string IAP_KEY = "IAP";
    private const string RATEGAME_KEY = "Rate Game";
    private const string MOREGAMES_KEY = "More Games";
    private const string FACEBOOK_KEY = "Facebook";
    private const string PLANE_KEY = "Plane";
    private const string TUTORIAL_KEY = "Tutorial";
    private const string REWARDEDVIDEO_KEY = "RewardedVideo";

    private const string CLICKED_ACTION = "Clicked";
    private const string BOUGHT_ACTION = "Bought";
    private const string FINISHED_ACTION = "Finished";
    private const string CLAIMED_ACTION = "Claimed";
    
    #region MISSION
    /// <summary>
    /// missionResult is read only when missionAction is Ended, and it falls back to Failed when the
    /// caller leaves it out.
    /// </summary>
    public static void Mission(string missionName, MissionAction missionAction, MissionResult missionResult = MissionResult.Failed)
    {
        // Only an Ended action is joined with its result, e.g. Ended plus Failed gives "Ended -
        // Failed"; any other action is sent as its enum name alone, such as "Started".
        string action = (missionAction == MissionAction.Ended) ?
            string.Format("{0} - {1}", missionAction, missionResult) :
            missionAction.ToString();
        
        AnalyticsManager.SendEventToAnalytics(MISSION_KEY, action);
    }
    #endregion

    #region FREE FLIGHT
    public static void FreeFlight(MissionAction missionAction)
    {
        AnalyticsManager.SendEventToAnalytics(FREEFLIGHT_KEY, missionAction.ToString());
    }
    #endregion
    
    #region ACHIEVEMENT
    public static void AchievementFinished(string achievementName)
    {
        AnalyticsManager.SendEventToAnalytics(ACHIEVEMENT_KEY, FINISHED_ACTION);
    }
    
    public static void AchievementClaimed(string achievementName)
    {
        AnalyticsManager.SendEventToAnalytics(ACHIEVEMENT_KEY, CLAIMED_ACTION);
    }
    #endregion

    #region IAP
    public static void BoughtIAPPack(string iapID)
    {
        AnalyticsManager.SendEventToAnalytics(IAP_KEY, BOUGHT_ACTION);
    }
    #endregion

    #region MORE GAMES & FAV & RATE US

    public static void ClickedOnRateGame()
    {
        AnalyticsManager.SendEventToAnalytics(RATEGAME_KEY, CLICKED_ACTION);
    }
    
    public static void ClickedOnMoreGames()
    {
        AnalyticsManager.SendEventToAnalytics(MOREGAMES_KEY, CLICKED_ACTION);
    }

    public static void ClickedOnFacebook()
    {
        AnalyticsManager.SendEventToAnalytics(FACEBOOK_KEY, CLICKED_ACTION);
    }
    #endregion

    #region PLANE

    public static void BoughtPlane(string planeName)
    {
        AnalyticsManager.SendEventToAnalytics(PLANE_KEY, BOUGHT_ACTION);
    }

    #endregion

    #region TUTORIAL

    public static void Tutorial(MissionAction missionAction)
    {
        AnalyticsManager.SendEventToAnalytics(TUTORIAL_KEY, missionAction.ToString());
    }

    #endregion
    
    #region REWARDED VIDEO

    public static void ClickedOnVideoReward()
    {
        AnalyticsManager.SendEventToAnalytics(REWARDEDVIDEO_KEY, CLICKED_ACTION);
    }

    #endregion

}
