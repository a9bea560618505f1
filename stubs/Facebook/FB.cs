// Stand-in for the Facebook SDK's FB (Facebook not available here).
using System;
using System.Collections.Generic;

namespace Facebook
{
    /// <summary>Initialises at once; logged app events are kept in AppEvents.Logged.</summary>
    public static class FB
    {
        public static bool IsInitialized;
        public static Action OnInitComplete;

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
        }

        public static class AppEvents
        {
            public static readonly List<string> Logged = new List<string>();

            public static void LogEvent(string name)
            {
                Logged.Add(name);
            }
        }
    }
}
