/*
 * Holds an Active flag and at most one denial callback.
 */
using System;

namespace Identity.Product.Services.Impl
{
    class KeyPollingMonitor
    {
        public bool Active { get; set; } = false;

        Action _keyDenied;

        public void RegisterDenialAction(Action action)
        {
            // Only the first non-null action is kept; later ones are ignored until Reset or Denied
            // clears it.
            if (_keyDenied == null && action != null)
            {
                _keyDenied = action;
            }
        }

        public void Denied()
        {
            // Copies the callback and resets before invoking it, so the callback runs once and can
            // register a new one.
            var clone = (Action)_keyDenied?.Clone();
            Reset();
            clone?.Invoke();
        }

        public void Reset()
        {
            Active = false;
            _keyDenied = null;
        }
    }
}
