using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
    /// <summary>
    /// Named notifications between parts of the game. Handlers are registered under a name with
    /// an owner, so an owner can drop its handlers in one call; a post reaches, in order of
    /// registration, the handlers registered when it started.
    /// </summary>
    public class NotificationCenter
    {
        private class Registration
        {
            public string name;
            public object owner;
            public NotificationDelegate handler;
        }

        private static NotificationCenter _default;

        public static NotificationCenter Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new NotificationCenter();
                }
                return _default;
            }
        }

        private readonly List<Registration> _registrations = new List<Registration>();

        public void Register(string name, object owner, NotificationDelegate handler)
        {
            _registrations.Add(new Registration { name = name, owner = owner, handler = handler });
        }

        /// <summary>
        /// Removes every handler of the owner.
        /// </summary>
        public void RemoveRegister(object owner)
        {
            _registrations.RemoveAll(r => ReferenceEquals(r.owner, owner));
        }

        /// <summary>
        /// Removes the owner's handlers for the name; with a handler given, only that one.
        /// </summary>
        public void RemoveRegister(string name, object owner, NotificationDelegate handler = null)
        {
            _registrations.RemoveAll(r => r.name == name && ReferenceEquals(r.owner, owner)
                && (handler == null || r.handler == handler));
        }

        public void Post(string name)
        {
            Post(name, null, null, false);
        }

        public void Post(string name, object source, object userInfo)
        {
            Post(name, source, userInfo, false);
        }

        /// <summary>
        /// With log set, the post is written to the log as well.
        /// </summary>
        public void Post(string name, object source, object userInfo, bool log)
        {
            if (log)
            {
                UnityEngine.Debug.Log("NotificationCenter.Post " + name);
            }

            NotificationMessage message = new NotificationMessage(source, userInfo);
            foreach (Registration registration in _registrations.ToArray())
            {
                // A handler removed by an earlier handler of this post is skipped.
                if (registration.name != name || !_registrations.Contains(registration))
                {
                    continue;
                }
                registration.handler(message);
            }
        }
    }
}
