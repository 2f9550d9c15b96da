/*
 * Forwards game events to the GoogleAnalyticsV3 singleton through static overloads, all of which
 * end in the four-argument method. A missing label becomes null and a missing value becomes -1.
 * When debugging is switched on through SetDebugging, each event is also echoed to the Unity
 * console as rich text before it is sent.
 */
using UnityEngine;
using System.Text;

public static class AnalyticsManager {

    #region Fields

    /// <summary>
    /// Starts as false, so console echoing stays off until SetDebugging(true) is called.
    /// </summary>
    private static bool _debugging;

    #endregion

    #region Public_API

    public static void SetDebugging(  bool state ) {
        _debugging = state;
    }

    public static void SendEventToAnalytics( string category ,  string action ) {

        SendEventToAnalytics( category ,action, null, -1 );
    }

    public static void SendEventToAnalytics( string category ,  string action , string eventLabel ) {
        SendEventToAnalytics( category ,action, eventLabel, -1 );
    }

    public static void SendEventToAnalytics( string category ,  string action , string eventLabel , int eventValue ) {

        if (GoogleAnalyticsV3.instance) {
            DebugEvents( category, action , eventLabel);
            // Any exception from LogEvent is caught and logged here, so a failed send never
            // reaches the caller.
            try {
                GoogleAnalyticsV3.instance.LogEvent(category, action, eventLabel, eventValue);
            } catch (System.Exception exc) {
                Debug.LogError( exc.ToString() );
            }
        } else {
            // With no instance the event is dropped, not queued.
            Debug.LogError( "No analytics instance." );
        }

    }

    #endregion

    #region Privates

    /// <summary>
    /// The label may be null here, and concatenation then prints nothing after its heading.
    /// </summary>
    private static void DebugEvents(string category, string action, string eventLabel) {
        if (!_debugging) return;
        var stringBuilder = new StringBuilder();
        stringBuilder.Append("<b><color=olive> - ANALYTICS - </color></b>");
        stringBuilder.Append("<b> Category : </b>" + category);
        stringBuilder.Append("<b> Action : </b>" + action);
        stringBuilder.Append("<b> EventLabel : </b>" + eventLabel);
        Debug.Log(stringBuilder.ToString());
    }

    #endregion

}
