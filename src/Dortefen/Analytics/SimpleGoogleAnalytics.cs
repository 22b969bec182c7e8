namespace Dortefen.Analytics {
    /// <summary>
    /// Screen views and events, sent through the Google Analytics plug-in (the first scene's
    /// GoogleAnalyticsV4). Nothing is sent unless CanRequest.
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
                GoogleAnalyticsV4.instance.LogScreen(screenName);
            }
        }

        public void TrackEvent(string category, string action, string label, long value = 0) {
            if (CanRequest) {
                GoogleAnalyticsV4.instance.LogEvent(category, action, label, value);
            }
        }
    }
}
