using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEActValidation.Settings.ValidationRules;
using VeltaRio.Settings;
using Telerik.Windows;
using Telerik.Windows.Data;
using VeltaRio.Settings.ExtractionTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace SolveRia
{
    /// <summary>
    /// ViewModel for Validation Rule of Lookup type.
    /// This class is used to show Lookup Validation Rule's properties in ValidationRuleLookupUserControl.xaml Property form.
    /// </summary>
    public class ValidationRuleLookupViewModel : ValidationRuleBaseViewModel
    {
        /// <summary>
        /// Backing list for Fields; it is filled from Settings.Fields in the constructor and
        /// rebuilt whenever Database changes.
        /// </summary>
        private RadObservableCollection<ValidationRuleLookupField> fields;
        private List<BaseDataset> databasesList;

        /// <summary>
        /// Constructor of ValidationRuleLookupViewModel.
        /// </summary>
        /// <param name="item">Target Lookup Validation Rule class for Lookup Type Form</param>
        public ValidationRuleLookupViewModel(ValidationRuleBase item) : base(item)
        {
            //Check the match between records in Settings.Database and Settings.Fields
            StringBuilder sb = new();
            // Each field name has its double quotes removed before it is compared with the
            // database columns, ignoring case, so a field "Amount" matches a column Amount.
            foreach (IValidationRuleField field in this.Settings.Fields)
            {
                if (this.Settings.Database != null && !this.Settings.Database.SelectedColumns.Any(p => p.Equals(field.Name.Replace("\"", ""), StringComparison.InvariantCultureIgnoreCase)))
                {
                    sb.AppendLine($"Field '{field.Name}' has no corresponding field in the database");
                }
            }
            // A field count lower than the column count means columns were added to the database
            // after the fields were generated.
            if (this.Settings.Database?.SelectedColumns.Count > this.Settings.Fields.Count)
            {
                sb.AppendLine("Database has new fields not mapped in this locator");
            }

            //If there is a mismatch then display a confirmation window and regenerate the fields on confirmation
            if (sb.Length > 0
                && MessageHandler.SendConfirm(
                    "Database locator fields mismatch",
                    "There is a mismatch between fields in the locator and database. Update mismatched fields?" + Environment.NewLine + Environment.NewLine + sb.ToString()))
            {
                // GenerateFields runs only when the user confirms; declining keeps the mismatched
                // fields as they are.
                this.Settings.GenerateFields();
            }

            //Many of the UI features are bound to "Fields" of this UI. Therefore, the Fields are linked to Settings.Fields
            this.Settings.Fields?.ForEach(p => this.Fields.Add(p as ValidationRuleLookupField));
        }
        /// <summary>
        /// Nested target (conversion) Settings for this ViewModel
        /// (This is a nested object in ViewModel, where ViewModel acts only as a wrapper class for UI to communicate)
        /// </summary>
        public ValidationRuleLookup Settings => Item as ValidationRuleLookup;

        /// <summary>
        /// Property of Fields used in UI.
        /// It functions as an adapter for Settings.Fields.
        /// </summary>
        public RadObservableCollection<ValidationRuleLookupField> Fields
        {
            get
            {
                if (this.fields == null)
                {
                    this.fields = new RadObservableCollection<ValidationRuleLookupField>();
                }

                return this.fields;
            }
        }

        /// <summary>
        /// Property of Database used in UI.
        /// It functions as an adapter for Settings.Database.
        /// </summary>
        public BaseDataset Database
        {
            get
            {
                if (this.Settings.Database == null)
                {
                    // With no database set, the "<None>" entry at index 0 of DatabasesList is
                    // shown, so the selector never displays a blank.
                    return this.DatabasesList.First();
                }

                return this.Settings.Database;
            }

            set
            {
                // The comparison is by reference, so choosing the same dataset again does not
                // regenerate the fields or discard the user's mapping.
                if (!ReferenceEquals(this.Settings.Database, value))
                {
                    // The "<None>" placeholder is matched by name and stored as null, never as the
                    // placeholder object itself.
                    if (value.Name.Equals("<None>"))
                    {
                        this.Settings.Database = null;
                    }
                    else
                    {
                        // A dataset that is not a BaseDatabase becomes null through the as-cast,
                        // which has the same effect as choosing "<None>".
                        this.Settings.Database = value as VeltaRio.Settings.ExtractionTypes.BaseDatabase;
                    }
                    // Fields must be regenerated before the UI collection is rebuilt, because the
                    // rebuild copies from Settings.Fields.
                    this.Settings.GenerateFields();
                    this.OnPropertyChanged(nameof(this.Database));

                    // Clearing and refilling keeps the bound collection instance the same while it
                    // mirrors the newly generated settings fields.
                    this.Fields.Clear();
                    this.Settings.Fields.ForEach(p => this.Fields.Add(p as ValidationRuleLookupField));
                    this.OnPropertyChanged(nameof(this.Fields));
                }
            }
        }
        /// <summary>
        /// Property of DatabasesList used in UI.
        /// Includes both local and db type database lists.
        /// </summary>
        public List<BaseDataset> DatabasesList
        {
            get
            {
                if (databasesList == null)
                {
                    // The list is built once and cached, so databases added to DatabasesCollection
                    // later do not appear in this view model. Union also drops any duplicates.
                    databasesList = DatabasesCollection.LocalDatabases.Union(DatabasesCollection.RelationalDatabases).ToList();
                    // The "<None>" placeholder is inserted at index 0; the Database getter depends
                    // on it being first.
                    databasesList.Insert(0, new LocalDatabase() { Name = "<None>" });
                }
                return databasesList;
            }
        }
        /// <summary>
        /// Property of IsShowDialogOnInvalid used in UI.
        /// It functions as an adapter for Settings.IsShowDialogOnInvalid.
        /// </summary>
        public bool IsShowDialogOnInvalid
        {
            get
            {
                return this.Settings.IsShowDialogOnInvalid;
            }

            set
            {
                if (!this.Settings.IsShowDialogOnInvalid.Equals(value))
                {
                    this.Settings.IsShowDialogOnInvalid = value;
                    this.OnPropertyChanged(nameof(this.IsShowDialogOnInvalid));
                    // DialogVisibility is derived from this flag, so its change must be raised
                    // here as well.
                    this.OnPropertyChanged(nameof(this.DialogVisibility));
                }
            }
        }
        /// <summary>
        /// Property of DialogCaption used in UI.
        /// It functions as an adapter for Settings.DialogCaption.
        /// </summary>
        public string DialogCaption
        {
            get
            {
                return this.Settings.DialogCaption;
            }

            set
            {
                if (this.Settings.DialogCaption != value)
                {
                    this.Settings.DialogCaption = value;
                    this.OnPropertyChanged(nameof(this.DialogCaption));
                }
            }
        }
        /// <summary>
        /// Property of DynamicDatabaseFieldName used in UI.
        /// It functions as an adapter for Settings.DynamicDatabaseFieldName.
        /// </summary>
        public string DynamicDatabaseFieldName
        {
            get
            {
                return this.Settings.DynamicDatabaseFieldName;
            }

            set
            {
                if (this.Settings.DynamicDatabaseFieldName != value)
                {
                    this.Settings.DynamicDatabaseFieldName = value;
                    this.OnPropertyChanged(nameof(this.DynamicDatabaseFieldName));
                }
            }
        }
        /// <summary>
        /// Property of DialogVisibility used in UI.
        /// It sets the display to hide or show. 
        /// Hiding it does not lose the dialog caption information.
        /// </summary>
        public Visibility DialogVisibility => this.IsShowDialogOnInvalid ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Property of MultiRecordHandling used in UI.
        /// It functions as an adapter for Settings.MultiRecordHandling.
        /// </summary>
        public MultiRecordHandling MultiRecordHandling
        {
            get
            {
                return this.Settings.MultiRecordHandling;
            }

            set
            {
                if (!this.Settings.MultiRecordHandling.Equals(value))
                {
                    this.Settings.MultiRecordHandling = value;
                    this.OnPropertyChanged(nameof(this.MultiRecordHandling));
                }
            }
        }
        /// <summary>
        /// Property of MultiRecordHandlingList used in UI.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> MultiRecordHandlingList => EnumHelper.GetAllValuesAndDescriptions<MultiRecordHandling>();

        /// <summary>
        /// Property of IsRequireWildcard used in UI.
        /// It functions as an adapter for Settings.IsRequireWildcard.
        /// </summary>
        public bool IsRequireWildcard
        {
            get
            {
                return this.Settings.IsRequireWildcard;
            }

            set
            {
                if (!this.Settings.IsRequireWildcard.Equals(value))
                {
                    this.Settings.IsRequireWildcard = value;
                    this.OnPropertyChanged(nameof(this.IsRequireWildcard));
                }
            }
        }
    }
}
