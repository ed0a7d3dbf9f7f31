/*
 * Declares running VfsMod for one parameter set and task index, reporting through a feedback
 * handler.
 */
using SWAN.Mitigations.RunOff.VfsMod.Data;
using System.Collections.Generic;
namespace SWAN.Mitigations.RunOff.VfsMod;

public interface IVfsModOrchestrator
{
    IEnumerable<VfsModEventResult> RunVfsMod(VfsModParameters parameters, IVfsModFeedbackHandler feedbackHandler, int taskIndex);
}
