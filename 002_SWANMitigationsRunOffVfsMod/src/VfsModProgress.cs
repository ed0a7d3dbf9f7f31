/*
 * Tracks per-task VFSMOD progress in a concurrent dictionary keyed by task index, and pushes an
 * overall percentage to an optional step callback. Starting seeds entries, ProcessEventCompletion
 * updates them from the orchestrator's loop, NotifyProcessError marks a task as failed, and Done
 * clears everything.
 */
using SWAN.Infrastructure.ProcessManagement;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SWAN.Mitigations.RunOff.VfsMod
{
    public class VfsModProgress : IVfsModFeedbackHandler
    {
        private const int DefaultNumberOfEvents = 50;
        private Action<float>? updateStep;

        public VfsModProgress()
        {
            updateStep = null;
            EventDictionary = new ConcurrentDictionary<int, ProcessProgress>();
        }

        public bool TrackDetailedProgress => true;

        /// <summary>
        /// Combines all task entries through the helper, passing a default of 50 events.
        /// </summary>
        public ProcessProgress EstimatedOverallProgress => ProcessProgressHelper.GetOverallProgress(EventDictionary.Values, DefaultNumberOfEvents);

        private ConcurrentDictionary<int, ProcessProgress> EventDictionary { get; set; }

        public void Done()
        {
            EventDictionary.Clear();
        }

        public void Starting(IEnumerable<int> ids)
        {
            // Previous entries are discarded, so only the given ids are tracked afterwards.
            // Duplicate ids are ignored by TryAdd.
            EventDictionary.Clear();

            foreach (var id in ids)
            {
                EventDictionary.TryAdd(id, new ProcessProgress(0, null, false));
            }
        }

        public ProcessProgress GetProgress(int processId)
        {
            if (!EventDictionary.TryGetValue(processId, out var progress))
            {
                // Unknown ids get a zero entry that is not stored in the dictionary.
                return new ProcessProgress(0, null, false);
            }

            return progress;
        }

        public void ProcessEventCompletion(int currentEvent, int totalEvents, int taskIndex)
        {
            // If the task was not seeded by Starting, it is added here. Otherwise the completed
            // count only moves forward: an old value of 5 with a new value of 3 stays 5.
            EventDictionary.AddOrUpdate(taskIndex,
                new ProcessProgress(currentEvent, totalEvents, false),
                (key, oldVal) =>
                {
                    // Never set a completed number less than the already set complete, and keep an error:
                    return new ProcessProgress(currentEvent > oldVal.Completed ? currentEvent : oldVal.Completed, totalEvents, oldVal.HasErrored);
                });

            RaiseProgressChangedEvent();
        }

        public void SetStepUpdater(Action<float>? updateStep)
        {
            this.updateStep = updateStep;
        }

        public void NotifyProcessError(int taskIndex)
        {
            // Nothing is marked when no callback is set or the task is unknown. The flag is set on
            // the stored entry in place, and the callback is reset to 0.
            if (updateStep != null && EventDictionary.ContainsKey(taskIndex))
            {
                EventDictionary[taskIndex].HasErrored = true;
                updateStep(0);
            }
        }

        private void RaiseProgressChangedEvent()
        {
            // Every completion recomputes the overall progress across all tasks before invoking
            // the callback.
            if (updateStep != null)
            {
                var progress = EstimatedOverallProgress;
                updateStep(progress.GetPercentage());
            }
        }
    }
}
