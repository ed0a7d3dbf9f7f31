using System.Collections.Generic;
using System.Linq;

namespace SWAN.Infrastructure.ProcessManagement
{
    public static class ProcessProgressHelper
    {
        /// <summary>
        /// Adds up the completed and total steps of all processes; a process with no known total
        /// counts as the given default number of steps.
        /// </summary>
        public static ProcessProgress GetOverallProgress(IEnumerable<ProcessProgress> progresses, int defaultTotal)
        {
            var list = progresses.ToList();
            var total = list.Sum(x => x.Total ?? defaultTotal);
            var completed = list.Sum(x => System.Math.Min(x.Completed, x.Total ?? defaultTotal));
            return new ProcessProgress(completed, total, list.Any(x => x.HasErrored));
        }
    }
}
