namespace SWAN.Infrastructure.ProcessManagement
{
    /// <summary>
    /// How many steps of a process are done out of a total that may not be known yet.
    /// </summary>
    public class ProcessProgress
    {
        public ProcessProgress(int completed, int? total = null, bool hasErrored = false)
        {
            Completed = completed;
            Total = total;
            HasErrored = hasErrored;
        }

        public int Completed { get; }

        public int? Total { get; }

        public bool HasErrored { get; set; }

        /// <summary>
        /// Percentage done, 0 to 100; 0 while the total is unknown or zero.
        /// </summary>
        public float GetPercentage()
        {
            if (Total is not > 0)
            {
                return 0;
            }

            return 100f * System.Math.Min(Completed, Total.Value) / Total.Value;
        }
    }
}
