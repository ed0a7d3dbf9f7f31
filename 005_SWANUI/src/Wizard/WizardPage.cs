using System.Windows.Forms;

using Swan.ProcessingEngine.Parameters;

using SWAN.Infrastructure.Errors;

namespace SWAN.UI.Wizard
{
    /// <summary>
    /// Base for one wizard step. It links a page control to WizardData and collects warnings raised
    /// during validation and post-processing.
    /// </summary>
    public abstract class WizardPage
    {
        private readonly IList<StepFourWarning> warnings = new List<StepFourWarning>();
        public string Title { get; protected set; } = string.Empty;
        private IWizardPageControl pageControl;
        public IWizardPageControl PageControl
        {
            get
            {
                return this.pageControl;
            }

            set
            {
                this.pageControl = value;
            }
        }
        private IStepFourWarningHandler warningHandler;
        /// <summary>
        /// Keep track of warnings so when the user goes "back" to a page and re-modifies their entry it doesn't warn them more than once.
        /// </summary>
        protected IList<StepFourWarning> Warnings => warnings;

        public void Enter(WizardData wizardData)
        {
            try
            {
                // The wait cursor is reset in finally, so an exception while filling the control
                // does not leave the cursor busy.
                Cursor.Current = Cursors.WaitCursor;
                this.pageControl.UpdateControlFromData(wizardData);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void Enter(WizardData wizardData, int projectDataIndexUpdated)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.pageControl.UpdateControlFromProjectData(wizardData, projectDataIndexUpdated);
            }
            finally
            {
                Cursor.Current = Cursors.Default;

            }
        }

        public StepFourWarning[] Leave(WizardDirections direction, WizardData wizardData, IStepFourWarningHandler stepFourWarningHandler, bool updateWizardData = true)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The handler is stored only for the duration of Leave, so WarnImmediately can
                // prompt during Validate and PostProcess. Outside that window it is silent.
                this.warningHandler = stepFourWarningHandler;
                // Warnings from an earlier Leave are dropped, so each call returns only what this
                // pass raised.
                this.warnings.Clear();

                if (updateWizardData)
                {
                    this.pageControl.UpdateDataFromControl(wizardData);
                }

                // Validate any of this pages input before we let the user go any further
                // Validation only happens when moving forward (NEXT)
                if (direction == WizardDirections.Next)
                {
                    // A Cancel choice in WarnImmediately throws FOCUSException from here. That
                    // skips PostProcess and leaves the stored handler set.
                    this.Validate(wizardData);
                }

                // Go ahead and do any processing the page needs to complete
                // The page decides itself what to do for each direction
                this.PostProcess(direction, wizardData);

                this.warningHandler = null;

                return warnings.ToArray();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Batch-grid counterpart of Leave for a single project index. Validation runs on the
        /// calling thread and post-processing runs on a thread-pool thread.
        /// </summary>
        public async Task<StepFourWarning[]> ProcessIncompleteBatchRunState(WizardData wizardData, int projectDataIndex, IStepFourWarningHandler stepFourWarningHandler)
        {
            this.warningHandler = stepFourWarningHandler;
            this.warnings.Clear();

            this.pageControl.UpdateProjectDataFromControl(wizardData, projectDataIndex);

            // Validate any of this pages input before we let the user go any further
            this.ValidateProjectData(wizardData, projectDataIndex);

            // Happens on a background thread so we don't hold up the user too long clicking buttons.
            await Task.Run(() => this.PostProcessProjectData(wizardData, projectDataIndex));

            this.warningHandler = null;

            return warnings.ToArray();
        }

        public virtual bool IsPageRequired(WizardData wizardData)
        {
            return true;
        }

        /// <summary>
        /// Prompts the user at once. Cancel is signalled by throwing FOCUSException with exitText.
        /// Without a handler, the warning is dropped and processing continues.
        /// </summary>
        protected void WarnImmediately(StepFourWarning warning, string exitText, bool allowCancel)
        {
            if (warningHandler != null)
            {
                var result = warningHandler.PresentWarning(warning, allowCancel);
                switch (result)
                {
                    case WarningResult.Continue:
                        break;

                    case WarningResult.Cancel:
                        throw new FOCUSException(exitText);
                }
            }
        }

        protected void WarnImmediately(StepFourWarning warning, string exitText)
        {
            this.WarnImmediately(warning, exitText, true);
        }

        protected void WarnLater(StepFourWarning warning)
        {
            this.warnings.Add(warning);
        }

        /// <summary>
        /// Duplicates are matched by message text only, within the current Leave pass.
        /// </summary>
        protected void WarnLaterWithNoDuplicates(StepFourWarning warning)
        {
            if (!warnings.Any(x => x.Message.Equals(warning.Message)))
            {
                this.WarnLater(warning);
            }
        }

        protected virtual void Validate(WizardData wizardData)
        {

        }

        /// <summary>
        /// This allows a page to do some processing once they "leave" the page.
        ///     We make sure the data has been updated and valdiation has occurred so
        ///     the page doesn't need to worry about that.
        /// </summary>
        protected virtual void PostProcess(WizardDirections direction, WizardData wizardData)
        {

        }

        protected virtual void ValidateProjectData(WizardData wizardData, int projectDataIndex)
        {
        }

        /// <summary>
        /// This ASSUMES ValidateProjectData was called by ProcessIncompleteBatchRunState
        /// </summary>
        protected virtual void PostProcessProjectData(WizardData wizardData, int projectDataIndex)
        {
        }
    }
}
