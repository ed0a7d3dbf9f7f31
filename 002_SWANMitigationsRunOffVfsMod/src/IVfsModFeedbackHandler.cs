/*
 * Declares the progress callbacks: start with ids, completion of each event per task, errors per
 * task, finish, and a step updater.
 */
using System;
using System.Collections.Generic;
namespace SWAN.Mitigations.RunOff.VfsMod;

public interface IVfsModFeedbackHandler
{
    bool TrackDetailedProgress { get; }
    void Done();
    void Starting(IEnumerable<int> ids);
    void ProcessEventCompletion(int currentEvent, int totalEvents, int taskIndex);
    void NotifyProcessError(int taskIndex);

    void SetStepUpdater(Action<float> updateStep);
}
