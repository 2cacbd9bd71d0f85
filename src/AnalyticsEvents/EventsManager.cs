using UnityEngine;
using UnityEngine.Analytics;
using Fabric.Answers;

namespace AnalyticsEvents
{
    [CreateAssetMenu(fileName = "EventsManager")]
    public class EventsManager : ScriptableObject
    {
        public bool IsTestModeEnabled;
        public bool IsUnityAnalyticsEnabled;
        public bool IsFabricAnalyticsEnabled;
        public bool IsFabricServiceEnabled;

        /// <summary>
        /// Sends the analytics event with the specified name.
        /// </summary>
        /// <param name="eventName">Event name</param>
        public static void SendAnalyticsEvent(string eventName)
        {
            CheckUnityAnalyticsStatus(Analytics.enabled);
            Analytics.CustomEvent(eventName);
            Answers.LogCustom(eventName, null);
        }

        /// <summary>
        /// Sends the analytics event with parameters passed in dictionary.
        /// </summary>
        /// <param name="eventName">Event name</param>
        /// <param name="eventDictionary">Event dictionary.</param>
        public static void SendAnalyticsEvent(string eventName, System.Collections.Generic.IDictionary<string, object> eventDictionary)
        {
            CheckUnityAnalyticsStatus(Analytics.enabled);
            Analytics.CustomEvent(eventName, eventDictionary);
            Answers.LogCustom(eventName, new System.Collections.Generic.Dictionary<string, object>(eventDictionary));
        }
        private static void CheckUnityAnalyticsStatus(bool analyticsEnabled)
        {
            if (!analyticsEnabled) Debug.LogWarning("Unity Analytics is disabled, go to Window > Services to activate it.");
        }
    }
}
