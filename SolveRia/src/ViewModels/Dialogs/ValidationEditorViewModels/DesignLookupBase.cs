/*
 * Edits a lookup item's saved settings through two modal dialogs: one maps lookup columns onto
 * form fields, the other chooses which lookup columns are shown. Each dialog is opened by a
 * command that is created on first use. The matching method builds a working list from the
 * editor's fields outside tables, or from the lookup's column names, and reuses any saved entries.
 * It then shows the dialog and, once the dialog closes, clears the settings list and refills it
 * from the edited working list.
 */
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using CECommon;
using CECommonUI;
using CEConnectorKC;
using CEActValidation;
using CEActValidation.Settings;
using Telerik.Windows.Controls;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels
{
    /// <summary>
    /// Shared logic for lookup items: editing which lookup columns fill which fields and which
    /// columns are shown.
    /// </summary>
    public class DesignLookupBase
    {
        public DesignLookupBase(ValidationFormLookupBase item, ValidationEditorDialogViewModel parent)
        {
            Parent = parent;
            Settings = item;
        }

        /// <summary>
        /// The model object whose FieldMappings and FieldVisibilities lists both dialog methods
        /// clear and rebuild in place.
        /// </summary>
        internal ValidationFormLookupBase Settings { get; set; }
        [Display(AutoGenerateField = false)]
        internal ValidationEditorDialogViewModel Parent { get; set; }

        public override string ToString()
        {
            // Anything that displays this object through ToString shows empty text.
            return "";
        }

        [Display(Name = "Mapping", Order = 4, GroupName = "Lookup")]
        public virtual string FieldMapping { get; }

        [Display(Name = "Visibility", Order = 5, GroupName = "Lookup")]
        public virtual string FieldVisibility { get; }

        [Display(AutoGenerateField = false)]
        public DelegateCommand LookupFieldMappingCommand
        {
            get
            {
                // The command is built on first read and the same instance is returned afterwards;
                // its can-execute check always returns true.
                if (lookupFieldMappingCommand == null)
                {
                    lookupFieldMappingCommand = new DelegateCommand((p) => LookupFieldMapping(), (p) => true);
                }
                return lookupFieldMappingCommand;
            }
        }
        private DelegateCommand lookupFieldMappingCommand;

        [Display(AutoGenerateField = false)]
        public DelegateCommand LookupFieldVisibilityCommand
        {
            get
            {
                if (lookupFieldVisibilityCommand == null)
                {
                    lookupFieldVisibilityCommand = new DelegateCommand((p) => LookupFieldVisibility(), (p) => true);
                }
                return lookupFieldVisibilityCommand;
            }
        }
        private DelegateCommand lookupFieldVisibilityCommand;

        /// <summary>
        /// Column names of the lookup; each dialog method reads this once at its start and uses
        /// that one list throughout.
        /// </summary>
        [Display(AutoGenerateField = false)]
        protected virtual List<string> LookupFieldsList { get; }

        /// <summary>
        /// Offers every field outside tables, sorted by name, reusing an existing mapping or a
        /// blank one per field.
        /// </summary>
        protected virtual void LookupFieldMapping()
        {
            var lookupFields = LookupFieldsList;

            List<DesignLookupFieldMappingFieldViewModel> allFields = new List<DesignLookupFieldMappingFieldViewModel>();

            foreach (var item in Parent.CurrentFieldsNoTable.OrderBy(p => p.Name))
            {
                // Saved mappings are matched to fields by name, ignoring case, so a saved
                // "lastname" entry is reused for a field named "LastName".
                var lookupField = Settings.FieldMappings.FirstOrDefault(p => p.FieldName.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase));
                // A field with no saved mapping gets a new mapping that carries only its name.
                if (lookupField != null) allFields.Add(new DesignLookupFieldMappingFieldViewModel(lookupField, lookupFields));
                        else allFields.Add(new DesignLookupFieldMappingFieldViewModel(new LookupFieldMapping { FieldName = item.Name }, lookupFields));
            }

            //Opening dialog
            DesignLookupFieldMappingDialog dlg = new DesignLookupFieldMappingDialog();
            DesignLookupFieldMappingDialogViewModel vm = new DesignLookupFieldMappingDialogViewModel(allFields);
            dlg.DataContext = vm;
            // The first open application window is used as owner.
            dlg.Owner = Application.Current.Windows[0];
            // Width is capped at 80% of the primary screen and never above 800; on a 1920-wide
            // screen that is 800, on 900 it is 720.
            dlg.MaxWidth = Math.Min(SystemParameters.PrimaryScreenWidth * 0.8, 800);
            // Height has no fixed upper bound beyond 80% of the primary screen; a screen 1080
            // pixels high gives 864.
            dlg.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
            // ShowDialog blocks until the dialog closes, and its result is not checked, so the
            // lists below are rewritten however the dialog was closed.
            dlg.ShowDialog();

            //Updating external/source records
            Settings.FieldMappings.Clear();
            // Only rows with a non-blank selected lookup column are kept, so clearing a row's
            // selection removes that field's mapping when the lists are saved.
            foreach (var item in allFields.Where(p => !string.IsNullOrWhiteSpace(p.SelectedLookupField)))
            {
                Settings.FieldMappings.Add(item.Field);
            }
        }


        /// <summary>
        /// Lists every lookup column, reusing saved visibility entries matched case-insensitively
        /// and creating hidden defaults for the rest.
        /// </summary>
        protected virtual void LookupFieldVisibility()
        {
            var lookupFields = LookupFieldsList;

            List<LookupFieldVisibility> allFields = new List<LookupFieldVisibility>();

            foreach (var item in lookupFields)
            {
                var lookupField = Settings.FieldVisibilities.FirstOrDefault(p => p.Name.Equals(item, StringComparison.InvariantCultureIgnoreCase));
                if (lookupField != null) allFields.Add(lookupField);
                else allFields.Add(new LookupFieldVisibility { Name = item });
            }

            //Opening dialog
            DesignLookupFieldVisibilityDialog dlg = new DesignLookupFieldVisibilityDialog();
            DesignLookupFieldVisibilityDialogViewModel vm = new DesignLookupFieldVisibilityDialogViewModel(allFields);
            dlg.DataContext = vm;
            dlg.Owner = Application.Current.Windows[0];
            // Uses the same 80% and 800 limits as the mapping dialog.
            dlg.MaxWidth = Math.Min(SystemParameters.PrimaryScreenWidth * 0.8, 800);
            dlg.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
            dlg.ShowDialog();

            //Updating external/source records
            Settings.FieldVisibilities.Clear();
            // Only visible entries are stored, so a column that is switched off is dropped from
            // the saved list instead of being kept as hidden.
            foreach (var item in allFields.Where(p => p.IsVisible))
            {
                Settings.FieldVisibilities.Add(item);
            }
        }

    }
}
