// Stand-in for UTNotifications (UTNotifications.Manager): shows nothing; it logs each local notification it is asked to schedule or cancel.
using UnityEngine;

namespace UTNotifications {
    /// <summary>
    /// The local notification manager (Manager.Instance). Notifications are allowed once it is
    /// initialized.
    /// </summary>
    public class Manager {
        private static Manager _instance;

        private bool _initialized;

        public static Manager Instance {
            get {
                if (_instance == null) {
                    _instance = new Manager();
                }
                return _instance;
            }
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
            Debug.Log(string.Format("notifications: schedule {0} in {1}s \"{2}\"", id, triggerInSeconds, text));
        }

        public void CancelAllNotifications() {
            Debug.Log("notifications: cancel all");
        }
    }
}
