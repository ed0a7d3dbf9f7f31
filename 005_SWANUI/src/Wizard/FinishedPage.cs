/*
 * Moving Next clears WizardData and then resets every FOCUS data manager through
 * FOCUSDataManager.ResetAll, while moving back leaves all state as it is.
 */
using System;
using System.Collections.Generic;
using SWAN.FOCUSData.DataHandlers;
using Swan.ProcessingEngine.Parameters;

namespace SWAN.UI.Wizard
{
    public class FinishedPage : WizardPage
    {
        private readonly List<IFOCUSDataManager> focusDataManagers;

        public FinishedPage(List<IFOCUSDataManager> focusDataManagers)
        {
            // A null list is rejected here so PostProcess can hand it to ResetAll unchecked.
            if (focusDataManagers == null)
            {
                throw new ArgumentNullException("Cannot construct FinishedPage with null IFocusDataManager");
            }

            this.focusDataManagers = focusDataManagers;
            Title = "Finished";
        }

        protected override void PostProcess(WizardDirections direction, WizardData wizardData)
        {
            if (direction != WizardDirections.Next)
            {
                return;
            }

            wizardData.Reset();

            FOCUSDataManager.ResetAll(focusDataManagers);
        }
    }
}
