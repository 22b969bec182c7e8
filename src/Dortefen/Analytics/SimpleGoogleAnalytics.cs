using UnityEngine;
using Stubs.Analytics;

namespace Dortefen.Analytics {
    /// <summary>
    /// Screen views and events for the analytics service. Nothing is sent unless CanRequest.
    /// </summary>
    public class SimpleGoogleAnalytics {
        private static SimpleGoogleAnalytics instance;

        public bool CanRequest { get; set; }

        public static SimpleGoogleAnalytics Instance {
            get {
                if (instance == null) {
                    instance = new SimpleGoogleAnalytics { CanRequest = true };
                }
                return instance;
            }
        }

        public void TrackScreenview(string screenName) {
            if (CanRequest) {
                AnalyticsService.Send("screenview", screenName);
            }
        }

        public void TrackEvent(string category, string action, string label, long value = 0) {
            if (CanRequest) {
                AnalyticsService.Send("event", category + "/" + action + "/" + label + "/" + value);
            }
        }
    }
}
