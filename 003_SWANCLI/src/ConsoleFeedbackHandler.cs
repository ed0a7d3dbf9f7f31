using SWAN.Mitigations.RunOff.VfsMod;
using System;
using System.Collections.Generic;

namespace Swan.CLI
{
    /// <summary>
    /// A console feedback for the progress bar.
    /// </summary>
    /// <seealso cref="SWAN.Mitigations.RunOff.VfsMod.IVfsModFeedbackHandler" />
    public class ConsoleFeedbackHandler : IVfsModFeedbackHandler
    {
        /// <inheritdoc />
        public bool TrackDetailedProgress => false;

        /// <inheritdoc />
        public void Done() { }

        /// <inheritdoc />
        public void Starting(IEnumerable<int> ids) { }

        /// <inheritdoc />
        public void ProcessEventCompletion(int currentEvent, int totalEvents, int taskIndex) { }

        /// <inheritdoc />
        public void SetStepUpdater(Action<float> updateStep) { }

        /// <inheritdoc />
        public void NotifyProcessError(int taskIndex) { }
    }
}
