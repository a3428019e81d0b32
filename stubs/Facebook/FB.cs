// Stands in for the Facebook SDK (Facebook.Unity.FB): Init initialises at once and calls back; ActivateApp calls are counted.
using System;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static int ActivateAppCount { get; private set; }

        public static void Init(Action _onInit, Action<bool> _onHideUnity)
        {
            IsInitialized = true;
            _onInit?.Invoke();
        }

        public static void ActivateApp() { ActivateAppCount++; }
    }
}
