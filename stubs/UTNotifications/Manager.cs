// Stand-in for UTNotifications (UTNotifications.Manager): shows nothing; it records the local notifications it is asked to schedule and logs each request.
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications {
    /// <summary>A local notification waiting to be shown (stand-in state).</summary>
    public class ScheduledNotification {
        public int id;
        public int triggerInSeconds;
        public string title;
        public string text;
    }

    /// <summary>
    /// The local notification manager (Manager.Instance). Notifications are allowed once it is
    /// initialized; scheduling an id again replaces the earlier notification.
    /// </summary>
    public class Manager {
        private static Manager _instance;

        private readonly List<ScheduledNotification> _scheduled = new List<ScheduledNotification>();
        private bool _initialized;

        public static Manager Instance {
            get {
                if (_instance == null) {
                    _instance = new Manager();
                }
                return _instance;
            }
        }

        /// <summary>The notifications scheduled and not cancelled, in order (stand-in state).</summary>
        public IReadOnlyList<ScheduledNotification> scheduledNotifications {
            get { return _scheduled; }
        }

        public bool Initialize(bool willHandleReceivedNotifications) {
            if (!_initialized) {
                _initialized = true;
                Debug.Log("notifications: initialized");
            }
            return true;
        }

        public bool NotificationsAllowed() {
            return _initialized;
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id) {
            _scheduled.RemoveAll(n => n.id == id);
            _scheduled.Add(new ScheduledNotification { id = id, triggerInSeconds = triggerInSeconds, title = title, text = text });
            Debug.Log(string.Format("notifications: schedule {0} in {1}s \"{2}\"", id, triggerInSeconds, text));
        }

        public void CancelAllNotifications() {
            _scheduled.Clear();
            Debug.Log("notifications: cancel all");
        }

        /// <summary>A new manager, not initialized (stand-in driver, for tests).</summary>
        public static void Reset() {
            _instance = null;
        }
    }
}
