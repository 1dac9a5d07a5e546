/*
 * Runs configuration validation and exposes its outcome for binding. ValidateConfig calls Validate
 * on the current settings, stores the error and warning counts, and hands the results to a
 * ValidationListViewModel kept in ValidationPresentation, creating it when absent. Called without
 * a token, it creates its own CancellationTokenSource, which CancelTestCommand can cancel, and
 * drives the busy indicator; called with a token, cancellation and busy state stay with the
 * caller. ValidateEmpty resets the counts and leaves the list with just its placeholder row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using Telerik.Windows.Data;
using CEImport.Settings;
using CECommon.Settings;
using System.Dynamic;
using CEActValidation.Settings;
using System.Threading;
using Telerik.Windows.Controls;
namespace SolveRia
{
    public class ValidationViewModel : TreeViewItemViewModel
    {
        #region Constructors
        public ValidationViewModel()
        {
        }
        #endregion

        #region Model
        /// <summary>
        /// Replaced by each ValidateConfig call made without a token; Cancel acts on the latest
        /// one.
        /// </summary>
        CancellationTokenSource cts;
        CEImport.Settings.CEBaseSettings settings;

        DelegateCommand validateConfigCommand;
        TreeViewItemViewModel validationPresentation;

        int errorCount, warningCount;
        #endregion

        #region Enums
        public enum PresentationTypes
        {
            List,
        }
        #endregion

        #region Properties
        public CEImport.Settings.CEBaseSettings Settings { get => settings;  set { settings = value; OnPropertyChanged("Settings"); } }
        public TreeViewItemViewModel ValidationPresentation { get => validationPresentation; set { validationPresentation = value; OnPropertyChanged("ValidationPresentation"); } }
        public DelegateCommand ValidateConfigCommand
        {
            get
            {
                if (validateConfigCommand == null)
                {
                    // Always enabled; it starts the private async overload.
                    validateConfigCommand = new DelegateCommand(
                        p =>
                        {
                            ValidateConfig();
                        },
                        p =>
                        {
                            return true;
                        }
                    );
                }
                return validateConfigCommand;
            }
        }
        /// <summary>
        /// Validation runs on a thread-pool thread so the UI stays responsive; being async void, no
        /// Task goes back to the command.
        /// </summary>
        private async void ValidateConfig()
        {
            await Task.Run(() => ValidateConfig(null));
        }
        public int ErrorCount
        {
            get =>errorCount; set
            {
                errorCount = value;
                OnPropertyChanged("ErrorCount");
            }
        }
        public int WarningCount
        {
            get => warningCount; set
            {
                warningCount = value;
                OnPropertyChanged("WarningCount");
            }
        }
        /// <summary>
        /// Value and description pairs built by EnumHelper for the presentation choice.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> PresentationTypesList { get => EnumHelper.GetAllValuesAndDescriptions<PresentationTypes>(); }

        PresentationTypes presentationType;
        public PresentationTypes PresentationType
        {
            get { return presentationType; }
            set
            {
                if (presentationType != value)
                {
                    // A new value first triggers a full validation with its own token source, and
                    // only then is stored.
                    ValidateConfig(null);
                    presentationType = value;
                    OnPropertyChanged("PresentationType");
                }
            }
        }



        #endregion

        #region Actions
        /// <summary>
        /// Returns true when there are no errors and false when Settings is null. For example, 2
        /// errors and 1 warning set ErrorCount 2 and WarningCount 1 and return false.
        /// </summary>
        internal bool ValidateConfig(CancellationToken? ct = null)
        {
            if (settings == null)
            {
                return false;
            }

            if (!ct.HasValue)
            {
                // A fresh source for this run, so an earlier cancellation does not carry over.
                cts = new CancellationTokenSource();

                IsBusy = true;
                BusyContent = "Validating Configuration...";
            }

            MessageHandler.SendMessage("Validating Configuration...");

            // Copied from the cached license before Validate is called; it is null when no license
            // is cached.
            LicenseSettings.StaticAddons = LicenseViewModel.LicenseCached?.Addons;

            // A caller's token takes precedence over the internal one.
            var validationResults = settings.Validate(ct ?? cts.Token);
            ErrorCount = validationResults.Where(p => p.Weight == ValidateResult.Weights.Error).Count();
            WarningCount = validationResults.Where(p => p.Weight == ValidateResult.Weights.Warning).Count();
            // The list view model is reused across runs and created only if the presentation is
            // not already one.
            if (!(ValidationPresentation is ValidationListViewModel))
            {
                ValidationPresentation = new ValidationListViewModel(this);
            }
            (ValidationPresentation as ValidationListViewModel).GenerateResults(validationResults);

            MessageHandler.SendMessage("Validation completed");

            // The busy flag is cleared only for runs that set it; callers passing a token manage
            // their own.
            if (!ct.HasValue)
            {
                IsBusy = false;
            }

            // IsRecordExists is computed from the counts, so its change is announced by name here.
            OnPropertyChanged("IsRecordExists");

            return ErrorCount == 0;
        }

        /// <summary>
        /// Resets to the no-results state: both counts become 0, the list shows only its
        /// placeholder row, and the return value is therefore always true.
        /// </summary>
        internal bool ValidateEmpty()
        {
            var results = new List<ValidateResult>();
            ErrorCount = 0;
            WarningCount = 0;
            if (!(ValidationPresentation is ValidationListViewModel))
            {
                ValidationPresentation = new ValidationListViewModel(this);
            }
            (ValidationPresentation as ValidationListViewModel).GenerateResults(results);

            OnPropertyChanged("IsRecordExists");

            return ErrorCount == 0;
        }

        #endregion

        public bool IsRecordExists
        {
            get
            {
                // For example, 0 errors and 1 warning give true, while 0 and 0 give false.
                return (ErrorCount + WarningCount) > 0;
            }
        }

        bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set { if (isBusy != value) { isBusy = value; OnPropertyChanged("IsBusy"); } }
        }

        string busyContent;
        public string BusyContent
        {
            get { return busyContent; }
            set { if (busyContent != value) { busyContent = value; OnPropertyChanged("BusyContent"); } }
        }

        DelegateCommand cancelTestCommand;
        public DelegateCommand CancelTestCommand
        {
            get
            {
                if (cancelTestCommand == null)
                {
                    cancelTestCommand = new DelegateCommand(
                    p =>
                    {
                        Cancel();
                    },
                    p =>
                    {
                        return true;
                    }
                    );
                }
                return cancelTestCommand;
            }
        }

        private void Cancel()
        {
            // Cancels the latest internally created token; a run started with a caller's token is
            // not affected.
            cts.Cancel();
            // Only the text changes here; IsBusy is cleared when ValidateConfig returns.
            BusyContent = "Cancelling...";
        }

    }
}
