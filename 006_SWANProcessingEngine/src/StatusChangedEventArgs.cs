namespace SWAN.ProcessingEngine
{
    using System;
    using SWAN.Infrastructure.ProcessManagement;
    using SWAN.Mitigations.RunOff.VfsMod;

    /// <summary>
    /// Event arguments for status events of the processing manager.
    /// </summary>
    public class StatusChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusChangedEventArgs"/> class.
        /// </summary>
        /// <param name="status">New status.</param>
        /// <param name="currentStep">The current step number.</param>
        /// <param name="usingVFSmod">Whether or not the Step 3 we are working on is using Vfsmod.</param>
        public StatusChangedEventArgs(ProcessingStatus status, int currentStep, bool usingVFSmod = false)
        {
            // This overload leaves Message null and ProgressPercentage at zero; only the progress
            // overloads build a message.
            this.Status = status;
            this.CurrentStep = currentStep;
            this.IsUsingVFSmod = usingVFSmod;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusChangedEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status of the current Step 3 operating process.</param>
        /// <param name="progress">The progress percentage.</param>
        /// <param name="usingVFSmod">Whether or not the Step 3 we are working on is using Vfsmod.</param>
        public StatusChangedEventArgs(ProcessingStatus status, float progress, bool usingVFSmod = false)
        {
            this.Status = status;
            this.ProgressPercentage = progress;
            this.IsUsingVFSmod = usingVFSmod;
            // Convert.ToInt32 rounds half to even, so 12.5 shows as "(12%)" and 13.5 as "(14%)";
            // the stored ProgressPercentage keeps its fraction.
            this.Message = $"({Convert.ToInt32(this.ProgressPercentage)}%)";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusChangedEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status of the current Step 3 operating process.</param>
        /// <param name="vfsModProgress">The VFSmod progress infos.</param>
        /// <param name="usingVFSmod">Whether or not the Step 3 we are working on is using Vfsmod.</param>
        public StatusChangedEventArgs(ProcessingStatus status, VfsModProgress vfsModProgress, bool usingVFSmod = true)
        {
            this.Status = status;
            this.VfsModProgress = vfsModProgress;
            this.IsUsingVFSmod = usingVFSmod;

            // vfsModProgress is dereferenced here, so this overload needs a non-null progress
            // object.
            ProcessProgress overallProgress = vfsModProgress.EstimatedOverallProgress;
            // The overall percentage is rounded to a whole number before it is stored, so
            // ProgressPercentage never carries a fraction on this path, unlike the float overload.
            this.ProgressPercentage = Convert.ToInt32(overallProgress.GetPercentage());
            this.Message = $"({Convert.ToInt32(this.ProgressPercentage)}%)";
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        public ProcessingStatus Status { get; }

        /// <summary>
        /// Gets the VFSmod progress information.
        /// </summary>
        public VfsModProgress VfsModProgress { get; }

        /// <summary>
        /// Gets the current step.
        /// </summary>
        public int CurrentStep { get; }

        /// <summary>
        /// Gets or sets the information message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets the progress percentage.
        /// </summary>
        public float ProgressPercentage { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not we are using the VFSmod.
        /// </summary>
        public bool IsUsingVFSmod { get; set; }

        /// <summary>
        /// Gets or sets the current step we are operating.
        /// </summary>
        public float Step { get; set; }
    }
}
