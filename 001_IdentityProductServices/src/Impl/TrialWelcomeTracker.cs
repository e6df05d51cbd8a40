/*
 * Tracks named welcome steps and raises OnStatesCompleted once when the last open step ends. After
 * completion every later call is ignored, so the event fires at most once for each tracker.
 */
using System;
using System.Collections.Generic;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// This is a first step to a more robust check for when tutorials are considered "complete."
    /// </summary>
    class TrialWelcomeTracker
    {
        readonly List<string> _trialWelcomeItems = new List<string>();
        bool _completed = false;

        public event EventHandler OnStatesCompleted;

        public void AddState(string name)
        {
            if (_completed)
                {
                    return;
                }
            // Duplicate names are ignored, so one EndState closes a step even if it was added
            // twice.
            if (_trialWelcomeItems.Contains(name))
                {
                    return;
                }

            _trialWelcomeItems.Add(name);
        }

        public void EndState(string name)
        {
            if (_completed)
            {
                return;
            }

            // Ending a name that was never added removes nothing, but the count check still runs.
            // With no steps added, the first EndState call completes the tracker.
            if (_trialWelcomeItems.Contains(name))
                {
                    _trialWelcomeItems.Remove(name);
                }

            if (_trialWelcomeItems.Count == 0)
            {
                _completed = true;
                // _completed is set before the event is raised, so a handler that calls back into
                // the tracker sees it as already done.
                OnStatesCompleted?.Invoke(this, new EventArgs());
            }
        }
    }
}
