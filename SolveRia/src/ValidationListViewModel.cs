/*
 * Turns a list of validation results into tree rows for display.
 * ValidationListViewModel.GenerateResults clears its collection, wraps each ValidateResult in a
 * ValidationListItemViewModel parented to itself, and adds one placeholder row built from "EMPTY"
 * when the list is empty. Each row exposes the result's text, object and weight for binding, and
 * blanks them when its ErrString is "EMPTY". GoToError on a row raises the static
 * GotoValidationError event, which every subscriber receives whichever row raised it.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace SolveRia
{
    /// <summary>
    /// Handler for moving to the source of a result; the row that raises it passes null as the
    /// parent argument.
    /// </summary>
    public delegate void GotoValidationErrorHandler(ValidateResult result, object parent);

    public class ValidationListItemViewModel : TreeViewItemViewModel
    {
        #region Events
        /// <summary>
        /// Static, so a subscriber attaches once and hears from every row rather than subscribing
        /// per item.
        /// </summary>
        public static event GotoValidationErrorHandler GotoValidationError;
        #endregion

        #region Constructors
        /// <summary>
        /// The row starts collapsed and its tree caption is the result's ErrString.
        /// </summary>
        public ValidationListItemViewModel(ValidateResult result, TreeViewItemViewModel parent) : base(parent, expanded: false, caption: result.ErrString)
        {
            this.Result = result;
        }
        #endregion

        #region Model
        public ValidateResult Result { get; set; }
        public ValidateResult.Weights Weight
        {
            get { return Result.Weight; }
        }
        public string Description
        {
            get
            {
                // "EMPTY" marks the placeholder row that GenerateResults adds when validation
                // produced nothing, so the grid shows blank cells instead of the marker word; the
                // same check repeats in each property below.
                if (Result.ErrString.Equals("EMPTY"))
                {
                    return string.Empty;
                }
                return Result.ErrString;
            }
        }
        public string ObjectName
        {
            get
            {
                if (Result.ErrString.Equals("EMPTY"))
                {
                    return string.Empty;
                }
                return Result.ObjectName;
            }
        }
        public string ObjectTypeString
        {
            get
            {
                if (Result.ErrString.Equals("EMPTY"))
                {
                    return string.Empty;
                }
                return Result.ObjectTypeString;
            }
        }
        public string ObjectGroup
        {
            get
            {
                if (Result.ErrString.Equals("EMPTY"))
                {
                    return string.Empty;
                }
                // ObjectType is shown in its string form.
                return Result.ObjectType.ToString();
            }
        }
        public string ImageSrc
        {
            get
            {
                if (Result.ErrString.Equals("EMPTY"))
                {
                    return null;
                }

                // Only Error and Warning map to an icon, and any other weight throws, so a new
                // weight needs its own case here; the placeholder row gets null and shows no
                // image.
                switch (Result.Weight)
                {
                    case ValidateResult.Weights.Error:
                        // Component path into the SolveRia assembly's resources.
                        return "/SolveRia;component/Images/error.png";

                    case ValidateResult.Weights.Warning:
                        return "/SolveRia;component/Images/warning.png";

                    default:
                        throw new Exception("Invalid weight");
                }
            }
        }
        #endregion

        #region Methods
        public void GoToError()
        {
            // Activating the placeholder row does nothing.
            if (!Result.ErrString.Equals("EMPTY"))
            {
                // The text is reported through MessageHandler first, then subscribers are asked to
                // move to the offending object.
                MessageHandler.SendError(Result.ErrString);
                OnGotoValidationError();
            }
        }
        protected void OnGotoValidationError()
        {
            // With no subscribers the null-conditional call skips the invoke instead of throwing.
            GotoValidationError?.Invoke(Result, null);
        }

        #endregion
    }


    public class ValidationListViewModel : TreeViewItemViewModel
    {
        #region Constructors
        public ValidationListViewModel(TreeViewItemViewModel parent) : base(parent, expanded: false)
        {
        }
        #endregion

        #region Model
        /// <summary>
        /// Created here and again by the ValidationItems getter if it is ever null.
        /// </summary>
        Telerik.Windows.Data.RadObservableCollection<ValidationListItemViewModel> validationItems = new Telerik.Windows.Data.RadObservableCollection<ValidationListItemViewModel>();
        ValidationListItemViewModel selectedValidationItem;
        #endregion


        #region Properties
        public Telerik.Windows.Data.RadObservableCollection<ValidationListItemViewModel> ValidationItems
        {
            get
            {
                if (validationItems == null)
                {
                    validationItems = new Telerik.Windows.Data.RadObservableCollection<ValidationListItemViewModel>();
                }
                return validationItems;
            }
        }
        public ValidationListItemViewModel SelectedValidationItem
        {
            get
            {
                return selectedValidationItem;
            }
            set
            {
                // Compared by reference, so PropertyChanged fires only when a different row is
                // selected.
                if (SelectedValidationItem != value)
                {
                    selectedValidationItem = value;
                    OnPropertyChanged("SelectedValidationItem");
                }
            }
        }
        #endregion

        /// <summary>
        /// Replaces all rows with the new results, so rows from the previous run never remain. For
        /// example, 3 results give 3 rows and 0 results give 1 placeholder row, so the collection
        /// is never empty after this call.
        /// </summary>
        public void GenerateResults(List<CECommon.Interfaces.ValidateResult> results)
        {
            ValidationItems.Clear();
            foreach (var item in results)
            {
                ValidationItems.Add(new ValidationListItemViewModel(item, this));
            }
            if (!ValidationItems.Any())
            {
                var result = new ValidateResult("EMPTY");
                ValidationItems.Add(new ValidationListItemViewModel(result, this));
            }
            // ResumeNotifications runs on the UI dispatcher, and Invoke waits for it; when there
            // is no Application.Current or dispatcher the call is skipped.
            Application.Current?.Dispatcher?.Invoke(() => ValidationItems.ResumeNotifications());
        }
    }
}
