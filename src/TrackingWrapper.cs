/*
 * Sends every screen view and event both to the GoogleAnalyticsV3 component and to Unity Analytics
 * as a custom event. Awake starts the analytics session and logs the AppStart screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class TrackingWrapper : MonoBehaviour {

	GoogleAnalyticsV3 google;

	void Awake() {
		Dependencies.Set(this);
		// Requires a GoogleAnalyticsV3 component on the same GameObject.
		google = GetComponent<GoogleAnalyticsV3>();
		google.StartSession();
		LogScreen(ScreenId.AppStart);
	}

	public void LogScreen(ScreenId id) {
		google.LogScreen(id.ToString());

		// Unity Analytics gets a "screen" event carrying the screen id as its "screenId"
		// parameter.
		string eventName = "screen";
		Dictionary<string, object> customEventParametersDict = new Dictionary<string, object>();
		customEventParametersDict.Add("screenId", id.ToString());
		Analytics.CustomEvent(eventName, customEventParametersDict);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
		google.LogEvent(eventCategory, eventAction, eventLabel, value);

		// The category becomes the Unity event name, and action, label and value become its
		// parameters.
		string eventName = eventCategory;
		Dictionary<string, object> customEventParametersDict = new Dictionary<string, object>();
		customEventParametersDict.Add("eventAction", eventAction);
		customEventParametersDict.Add("eventLabel", eventLabel);
		customEventParametersDict.Add("value", value);
		Analytics.CustomEvent(eventName, customEventParametersDict);
	}

	public void LogEventPalletDelivered() {
		LogEvent ("pallet", "delivered", "delivered", 1L);
	}

	public void LogEventPalletDestroyed() {
		LogEvent ("pallet", "destroyed", "destroyed", 1L);
	}

    public void LogAchievement(string textKey, int timesAchieved) {
        // For example, LogAchievement("NoobLand", 1) sends category "achievement", action
        // "NoobLand", label "achieved" and value 1.
        LogEvent("achievement", textKey, "achieved", timesAchieved);
    }
}
