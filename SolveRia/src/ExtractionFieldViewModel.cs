/*
 * Wraps one extraction field as a tree item view model, passing most property edits through to the
 * wrapped IExtractionField and calling OnPropertyChanged when a value changes. The search type
 * drives the rest: it chooses which locators LocatorsList offers, which concrete locator class
 * LocatorFieldsList casts to, which of the locator and fixed-value inputs is visible, and what
 * SelectedValue shows. Changing the search type can clear the selected locator, and changing the
 * locator clears the selected locator field, so selections cascade from search type to locator to
 * locator field. The inherit and override flags live on the view model itself, not on the wrapped
 * field.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolveRia
{
    public sealed class ExtractionFieldViewModel : TreeViewItemViewModel, IExtractionFieldViewModel
    {
        #region Constructors
        /// <summary>
        /// Both references are stored as given. Because fields is the same list object, later
        /// additions or removals by its owner are seen by the Name uniqueness check. It must be
        /// non-null before Name is set, because Any throws on a null source.
        /// </summary>
        public ExtractionFieldViewModel(IExtractionField field, List<IExtractionField> fields, TreeViewItemViewModel parent) : base(parent, false)
        {
            this.ExtractionField = field;
            this.ExtractionFields = fields;
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Replacing ExtractionField swaps the object that every property reads and writes, but it
        /// raises no change notification. Bound views keep showing the old values until something
        /// else notifies them.
        /// </summary>
        public IExtractionField ExtractionField { get; set; }

        /// <summary>
        /// Sibling fields, used only by the Name setter to reject duplicate names.
        /// </summary>
        public List<IExtractionField> ExtractionFields { get; }

        public override string Name
        {
            get
            {
                return this.ExtractionField.Name;
            }
            set
            {
                // A new name is silently ignored when it is null, empty or whitespace, when it
                // equals the current name exactly, or when it equals any name in ExtractionFields
                // ignoring case. If ExtractionFields also holds this field, a case-only rename
                // such as "Total" to "TOTAL" is refused too, because the current name matches
                // case-insensitively. No exception or notification tells the view that a value was
                // refused.
                if (!string.IsNullOrWhiteSpace(value) && !(this.ExtractionField.Name.Equals(value)) && !this.ExtractionFields.Any(p => p.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
                {
                    this.ExtractionField.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get
            {
                return this.ExtractionField.Description;
            }
            set
            {
                // Like the other pass-through setters, this writes and notifies only on an actual
                // change, so binding the same value again does not trigger dependent refreshes.
                if (this.ExtractionField.Description != value)
                {
                    this.ExtractionField.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public bool IsRequired
        {
            get
            {
                return this.ExtractionField.IsRequired;
            }
            set
            {
                if (this.ExtractionField.IsRequired != value)
                {
                    this.ExtractionField.IsRequired = value;
                    OnPropertyChanged("IsRequired");
                }
            }
        }

        public bool DistinctValues
        {
            get
            {
                return this.ExtractionField.DistinctValues;
            }
            set
            {
                if (this.ExtractionField.DistinctValues != value)
                {
                    this.ExtractionField.DistinctValues = value;
                    OnPropertyChanged("DistinctValues");
                }
            }
        }

        public int MaxAlternatives
        {
            get
            {
                return this.ExtractionField.MaxAlternatives;
            }
            set
            {
                if (this.ExtractionField.MaxAlternatives != value)
                {
                    this.ExtractionField.MaxAlternatives = value;
                    OnPropertyChanged("MaxAlternatives");
                }
            }
        }

        public int AlternativeIndex
        {
            get
            {
                return this.ExtractionField.AlternativeIndex;
            }
            set
            {
                if (this.ExtractionField.AlternativeIndex != value)
                {
                    this.ExtractionField.AlternativeIndex = value;
                    OnPropertyChanged("AlternativeIndex");
                }
            }
        }


        public bool MergeAlternatives
        {
            get
            {
                return this.ExtractionField.MergeAlternatives;
            }
            set
            {
                if (this.ExtractionField.MergeAlternatives != value)
                {
                    this.ExtractionField.MergeAlternatives = value;
                    OnPropertyChanged("MergeAlternatives");
                }
            }
        }

        #region IExtractionFieldViewModel

        /// <summary>
        /// These flags are held by the view model and never written to the wrapped field. They
        /// start false for each new view model and are not stored on ExtractionField.
        /// </summary>
        private bool isInherited;
        public bool IsInherited
        {
            get { return this.isInherited; }
            set
            {
                if (this.isInherited != value)
                {
                    this.isInherited = value;
                    OnPropertyChanged("IsInherited");
                    // IsReadOnly is computed from IsInherited, so its notification must follow
                    // every change here, or read-only bindings go stale.
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        private bool isOverridden;
        public bool IsOverridden
        {
            get { return this.isOverridden; }
            set
            {
                if (this.isOverridden != value)
                {
                    this.isOverridden = value;
                    OnPropertyChanged("IsOverridden");
                }
            }
        }

        private bool canInherit;
        public bool CanInherit
        {
            get { return this.canInherit; }
            set
            {
                if (this.canInherit != value)
                {
                    this.canInherit = value;
                    OnPropertyChanged("CanInherit");
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        public bool IsReadOnly
        {
            // Read-only is derived from IsInherited, not from CanInherit, even though CanInherit
            // also raises the IsReadOnly notification.
            get { return this.IsInherited; }
        }

        #endregion IExtractionFieldViewModel

        public string DefaultValue
        {
            get
            {
                return this.ExtractionField.DefaultValue;
            }
            set
            {
                // The setter assigns and notifies whenever the current value is null, even when
                // null is set again. Otherwise string Equals decides, so setting null over a
                // non-null value counts as a change.
                if (this.ExtractionField.DefaultValue == null || !this.ExtractionField.DefaultValue.Equals(value))
                {
                    this.ExtractionField.DefaultValue = value;
                    OnPropertyChanged("DefaultValue");
                }
            }
        }

        public string FixedValue
        {
            get
            {
                return this.ExtractionField.FixedValue;
            }
            set
            {
                // Same rule as DefaultValue: a null current value always counts as changed.
                if (this.ExtractionField.FixedValue == null || !this.ExtractionField.FixedValue.Equals(value))
                {
                    this.ExtractionField.FixedValue = value;
                    OnPropertyChanged("FixedValue");
                }
            }
        }

        public BaseLocator SelectedLocator
        {
            get
            {
                // The "as" cast yields null when the stored locator is not a BaseLocator, and
                // every dependent list treats that as no selection.
                return this.ExtractionField.Locator as BaseLocator;
            }
            set
            {
                if (this.ExtractionField.Locator != value)
                {
                    this.ExtractionField.Locator = value;
                    // A locator field belongs to the previous locator, so it is cleared before the
                    // notifications are raised. Going through the setter, this notifies
                    // SelectedLocatorField only if a field was selected.
                    this.SelectedLocatorField = null;
                    OnPropertyChanged("SelectedLocator");
                    // The target type options and the locator field list are both computed from
                    // the selected locator, so they are announced again after the switch.
                    OnPropertyChanged("TargetType");
                    OnPropertyChanged("TargetTypesList");
                    OnPropertyChanged("LocatorFieldsList");
                }
            }
        }

        public ILocatorField SelectedLocatorField
        {
            get
            {
                return this.ExtractionField.LocatorField;
            }
            set
            {
                if (this.ExtractionField.LocatorField != value)
                {
                    this.ExtractionField.LocatorField = value;
                    OnPropertyChanged("SelectedLocatorField");
                }
            }
        }

        /// <summary>
        /// Builds a new list sorted by Name from LocatorsCollection on every read. Most search
        /// types keep the AllItems entries whose LocatorType matches, three use dedicated
        /// collections, ExternalData and Fixed get null, and any unlisted value throws.
        /// </summary>
        public List<BaseLocator> LocatorsList
        {
            get
            {
                switch (this.SearchType)
                {
                    case SearchTypes.Classification:
                        // A Classification search maps onto Zone locators rather than a locator
                        // type of the same name.
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Zone).OrderBy(p => p.Name)];
                    case SearchTypes.Database:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Database).OrderBy(p => p.Name)];
                    case SearchTypes.Default:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Default).OrderBy(p => p.Name)];
                    case SearchTypes.Text:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Text).OrderBy(p => p.Name)];
                    case SearchTypes.Email:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Email).OrderBy(p => p.Name)];
                    case SearchTypes.Lut:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Lut).OrderBy(p => p.Name)];
                    case SearchTypes.Trainable:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Trainable).OrderBy(p => p.Name)];
                    case SearchTypes.Invoice:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Invoice).OrderBy(p => p.Name)];
                    case SearchTypes.Function:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Function).OrderBy(p => p.Name)];
                    case SearchTypes.Class:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Class).OrderBy(p => p.Name)];
                    case SearchTypes.SelectionList:
                        // Selection list, selection list model and ONNX classifier locators come
                        // from their own collections, with no LocatorType filter.
                        return [.. LocatorsCollection.SelectionListLocators.OrderBy(p => p.Name)];
                    case SearchTypes.SelectionListModel:
                        return [.. LocatorsCollection.SelectionListModelLocators.OrderBy(p => p.Name)];
                    case SearchTypes.OnnxClassifier:
                        return [.. LocatorsCollection.OnnxClassifierLocators.OrderBy(p => p.Name)];
                    case SearchTypes.Nlp:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Nlp).OrderBy(p => p.Name)];
                    case SearchTypes.OpenAIBarcode:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.OpenAIBarcode).OrderBy(p => p.Name)];
                    case SearchTypes.ActiveBarcode:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.ActiveBarcode).OrderBy(p => p.Name)];
                    case SearchTypes.Chunk:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.Chunk).OrderBy(p => p.Name)];
                    case SearchTypes.MailHeader:
                        return [.. LocatorsCollection.AllItems.Where(p => p.LocatorType == LocatorTypes.MailHeader).OrderBy(p => p.Name)];
                    case SearchTypes.ExternalData:
                    case SearchTypes.Fixed:
                        // These search types take a fixed value instead of a locator, so there is
                        // nothing to choose from.
                        return null;
                    default:
                        // A SearchTypes value without a case here makes every read of this
                        // property throw. The same holds for LocatorFieldsList.
                        throw new Exception("Unhandled search type: " + this.SearchType.ToString());
                }
            }
        }

        /// <summary>
        /// Copies the fields of the selected locator into a new list, casting SelectedLocator to
        /// the concrete locator class for the current search type. It returns null when nothing is
        /// selected or the type has no fields. The direct cast throws InvalidCastException if the
        /// selected locator is a different class from the one the search type expects, which is why
        /// the SearchType setter clears mismatched locators.
        /// </summary>
        public List<ILocatorField> LocatorFieldsList
        {
            get
            {
                switch (this.SearchType)
                {
                    case SearchTypes.Default:
                    case SearchTypes.Text:
                        return null; // There are no locator fields
                    case SearchTypes.Lut:
                        // A Lut search reads TableLocatorFields from a TableLocator instead of a
                        // Fields property.
                        return this.SelectedLocator == null ? null : [.. ((TableLocator)this.SelectedLocator).TableLocatorFields.Select(p => p)];
                    case SearchTypes.Classification:
                        return this.SelectedLocator == null ? null : [.. ((ZoneLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.Database:
                        return this.SelectedLocator == null ? null : [.. ((DatabaseLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.Trainable:
                        return this.SelectedLocator == null ? null : [.. ((TrainableLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.Invoice:
                        return this.SelectedLocator == null ? null : [.. ((InvoiceLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.Function:
                        return this.SelectedLocator == null ? null : [.. ((FunctionFileLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.Class:
                        return this.SelectedLocator == null ? null : [.. ((ClassLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.SelectionList:
                        // These three spread Fields directly, with no Select step.
                        return this.SelectedLocator == null ? null : [.. ((SelectionListLocator)this.SelectedLocator).Fields];
                    case SearchTypes.SelectionListModel:
                        return this.SelectedLocator == null ? null : [.. ((SelectionListModelLocator)this.SelectedLocator).Fields];
                    case SearchTypes.OnnxClassifier:
                        return this.SelectedLocator == null ? null : [.. ((OnnxClassifierLocator)this.SelectedLocator).Fields];
                    case SearchTypes.Nlp:
                        return this.SelectedLocator == null ? null : [.. ((NlpLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.OpenAIBarcode:
                    case SearchTypes.ActiveBarcode:
                    case SearchTypes.Chunk:
                        return null; // These locators have no fields
                    case SearchTypes.Email:
                        return null; // There are no locator fields
                    case SearchTypes.MailHeader:
                        return this.SelectedLocator == null ? null : [.. ((MailHeaderLocator)this.SelectedLocator).Fields.Select(p => p)];
                    case SearchTypes.ExternalData:
                    case SearchTypes.Fixed:
                        return null;
                    default:
                        throw new Exception("Unhandled search type: " + this.SearchType.ToString());
                }
            }
        }

        public TargetTypes TargetType
        {
            get
            {
                return this.ExtractionField.TargetType;
            }
            set
            {
                if (this.ExtractionField.TargetType != value)
                {
                    this.ExtractionField.TargetType = value;
                    OnPropertyChanged("TargetType");
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> TargetTypesList
        {
            get
            {
                // Each entry uses the enum name as both key and display text; for example, Zone
                // gives ("Zone", "Zone").
                HashSet<KeyValuePair<string, string>> list = [];

                // Every locator type has this option
                list.Add(new KeyValuePair<string, string>(TargetTypes.Zone.ToString(), TargetTypes.Zone.ToString()));

                // Only Text locators support any type other than zone
                if (SelectedLocator != null && this.SelectedLocator.LocatorType == LocatorTypes.Text)
                {
                    list.Add(new KeyValuePair<string, string>(TargetTypes.MaskSearch.ToString(), TargetTypes.MaskSearch.ToString()));
                    list.Add(new KeyValuePair<string, string>(TargetTypes.RegionSearch.ToString(), TargetTypes.RegionSearch.ToString()));
                    list.Add(new KeyValuePair<string, string>(TargetTypes.ItemSearch.ToString(), TargetTypes.ItemSearch.ToString()));
                    list.Add(new KeyValuePair<string, string>(TargetTypes.PageCorners.ToString(), TargetTypes.PageCorners.ToString()));
                    list.Add(new KeyValuePair<string, string>(TargetTypes.ItemSelectSearch.ToString(), TargetTypes.ItemSelectSearch.ToString()));
                    list.Add(new KeyValuePair<string, string>(TargetTypes.Preamble.ToString(), TargetTypes.Preamble.ToString()));
                    list.Add(new KeyValuePair<string, string>(TargetTypes.NLMSearch.ToString(), TargetTypes.NLMSearch.ToString()));
                }

                // Returns Zone alone when no locator is selected or it is not a Text locator, and
                // eight entries for a Text locator.
                return list;
            }
        }

        public FieldTypes FieldType
        {
            get
            {
                return this.ExtractionField.FieldType;
            }
            set
            {
                if (this.ExtractionField.FieldType != value)
                {
                    this.ExtractionField.FieldType = value;
                    OnPropertyChanged("FieldType");
                }
            }
        }

        /// <summary>
        /// Built again from EnumHelper on each read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> FieldTypesList => EnumHelper.GetAllValuesAndDescriptions<FieldTypes>();

        public SearchTypes SearchType
        {
            get
            {
                return this.ExtractionField.SearchType;
            }
            set
            {
                if (this.ExtractionField.SearchType != value)
                {
                    // The field's own SetSearchType is called instead of a plain property
                    // assignment. SearchType reads the value back afterwards, so the checks below
                    // see the new value.
                    this.ExtractionField.SetSearchType(value);
                    // The current locator survives only when it exists, its LocatorType has the
                    // same integer as the new SearchTypes value, and that value is non-negative.
                    // For example, switching to Email keeps a Text locator only if
                    // LocatorTypes.Text and SearchTypes.Email share a number. Clearing through
                    // SelectedLocator also clears SelectedLocatorField, and does nothing when the
                    // locator is already null.
                    if (this.SelectedLocator == null || ((int)this.SelectedLocator.LocatorType != (int)value) || (int)this.SearchType < 0)
                    {
                        this.SelectedLocator = null;
                    }

                    // Every property computed from the search type is announced, including
                    // SelectedValue and both visibilities. SelectedLocator is announced even when
                    // the locator was kept.
                    OnPropertyChanged("SearchType");
                    OnPropertyChanged("LocatorsList");
                    OnPropertyChanged("SelectedLocator");
                    OnPropertyChanged("LocatorVisibility");
                    OnPropertyChanged("FixedValueVisibility");
                    OnPropertyChanged("SelectedValue");
                }
            }
        }

        /// <summary>
        /// Returns the text shown for the field's source: the fixed value for ExternalData and
        /// Fixed, otherwise the locator name, or an empty string when no locator is selected.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                switch (this.SearchType)
                {
                    case SearchTypes.ExternalData:
                    case SearchTypes.Fixed:
                        return this.FixedValue;
                    default:
                        return this.SelectedLocator == null ? "" : this.SelectedLocator.Name;
                }
            }
        }

        /// <summary>
        /// Copies the enum values and descriptions into a new collection on each read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> SearchTypesList => [.. EnumHelper.GetAllValuesAndDescriptions<SearchTypes>()];

        /// <summary>
        /// Non-negative search types use a locator, so its picker is shown; negative ones collapse
        /// it.
        /// </summary>
        public Visibility LocatorVisibility => (int)this.SearchType > -1 ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// The exact complement of LocatorVisibility, so only one of the locator and fixed-value
        /// inputs is visible at a time.
        /// </summary>
        public Visibility FixedValueVisibility => (int)this.SearchType > -1 ? Visibility.Collapsed : Visibility.Visible;
        #endregion Public properties
    }
}
