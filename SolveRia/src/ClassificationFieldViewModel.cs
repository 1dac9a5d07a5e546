/*
 * Edits one document type field in a tree view by wrapping its extraction settings and its
 * validation settings, exposing each value as a bindable property that writes through to those
 * objects and raises a change notification. Selection properties drive dependent lists. SearchType
 * filters LocatorsList and may clear SelectedLocator; clearing or changing SelectedLocator resets
 * SelectedLocatorField and refreshes the target type and locator field lists.
 * SelectedValidationRule drives ValidationRuleFieldsList. The search types None and Database1 mean
 * a fixed value, so the locator editor is hidden and FixedValue is shown instead.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolveRia
{
	public sealed class ClassificationFieldViewModel : TreeViewItemViewModel
	{
		/// <summary>
		/// The sibling field list is stored by reference, not copied, so fields later added to or
		/// removed from it are seen by the Name setter's uniqueness check.
		/// </summary>
		public ClassificationFieldViewModel(DocumentTypeField field, List<DocumentTypeField> fields, TreeViewItemViewModel? parent) : base(parent, false)
		{
			DocumentTypeField = field;
			DocumentTypeFields = fields;
		}


		public DocumentTypeField DocumentTypeField { get; set; }
		/// <summary>
		/// The as-cast yields null when the stored extraction settings are of another type, and the
		/// extraction-backed properties below dereference it without a check, so they require a
		/// VeltaRio extraction field.
		/// </summary>
		public VeltaRio.Settings.ExtractionField ExtractionField => DocumentTypeField.ExtractionField as VeltaRio.Settings.ExtractionField;
		/// <summary>
		/// Same rule for validation: IsRequired, IsConfirm and the formatter and rule properties
		/// dereference this without a null check.
		/// </summary>
		public CEActValidation.Settings.ValidationField ValidationField => DocumentTypeField.ValidationField as CEActValidation.Settings.ValidationField;
		public List<DocumentTypeField> DocumentTypeFields { get; }


		public override string? Name 
		{ 
			get
			{
				return DocumentTypeField.Name;
			}
			set
			{
				// Blank or whitespace names are ignored, so the stored name stays unchanged and no
				// notification is raised.
				if (string.IsNullOrWhiteSpace(value)) return;

				// if name has changed AND 
				// a) there is no name yet OR
				// b) no field already uses the value.
				var nameHasChanged = string.IsNullOrWhiteSpace(DocumentTypeField.Name) || ! DocumentTypeField.Name.Equals(value);
				// The check ignores case, and it is skipped when the current name is blank, so a
				// first name may duplicate another field's. If this field is itself in
				// DocumentTypeFields, renaming "Total" to "TOTAL" counts as changed (the equality
				// test above is case-sensitive) but is rejected here because it matches its own
				// name.
				var uniqueName = string.IsNullOrWhiteSpace(DocumentTypeField.Name) ||
					!DocumentTypeFields.Any(p => string.Equals(p.Name, value, StringComparison.OrdinalIgnoreCase));

				// A rejected name raises no notification.
				if ( nameHasChanged && uniqueName)
				{
					DocumentTypeField.Name = value;
					OnPropertyChanged(nameof(Name));					
				}
			} 
		}
		public string? Description
		{
			get
			{
				return ExtractionField.Description;
			}
			set
			{
				if (ExtractionField.Description != value)
				{
					ExtractionField.Description = value;
					OnPropertyChanged(nameof(Description));
				}
			}
		}
		public string? DefaultValue
		{
			get
			{
				return ExtractionField.DefaultValue;
			}
			set
			{
				// When the current value is null the assignment and notification always happen,
				// even if the new value is also null.
				if (ExtractionField.DefaultValue == null || !ExtractionField.DefaultValue.Equals(value))
				{
					ExtractionField.DefaultValue = value;
					OnPropertyChanged(nameof(DefaultValue));
				}
			}
		}
		public string? FixedValue
		{
			get
			{
				return ExtractionField.FixedValue;
			}
			set
			{
				if (ExtractionField.FixedValue == null || !ExtractionField.FixedValue.Equals(value))
				{
					ExtractionField.FixedValue = value;
					OnPropertyChanged(nameof(FixedValue));
				}
			}
		}
		public VeltaRio.Settings.ExtractionTypes.BaseLocator? SelectedLocator 
		{ 
			get
			{
				return ExtractionField.Locator as VeltaRio.Settings.ExtractionTypes.BaseLocator;
			}
			set 
			{
				// A locator field belongs to one locator, so a new locator clears
				// SelectedLocatorField through its setter, which raises its own notification.
				// Target type options and locator field lists depend on the locator and are
				// refreshed too.
				if ( ExtractionField.Locator != value )
				{
					ExtractionField.Locator = value;
					SelectedLocatorField = null;
					OnPropertyChanged(nameof(SelectedLocator));
					OnPropertyChanged(nameof(TargetType));
					OnPropertyChanged(nameof(TargetTypesList));
					OnPropertyChanged(nameof(LocatorFieldsList));
				}
			} 
		}
		public List<VeltaRio.Settings.ExtractionTypes.BaseLocator>? LocatorsList 
		{ 
			get
			{
				// Selection list, selection list model and VMI use dedicated collections. The
				// other locator-backed types filter AllItems by comparing the integer values of
				// LocatorType and SearchType, so matching members of the two enums must share
				// numbers. None and Database1 have no locators and return null. Any unlisted value
				// throws.
				switch (SearchType)
				{ 
					case SearchTypes.SelectionList:
						return VeltaRio.Settings.LocatorsCollection.SelectionListLocators.OrderBy(p => p.Name).ToList();
					case SearchTypes.SelectionListModel:
						return VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators.OrderBy(p => p.Name).ToList(); ;
					case SearchTypes.VMI:
						return VeltaRio.Settings.LocatorsCollection.OnnxClassifierLocators.OrderBy(p => p.Name).ToList();
					case SearchTypes.Table:
					case SearchTypes.Field:
					case SearchTypes.Zone:
					case SearchTypes.Database:
					case SearchTypes.Trainable:
					case SearchTypes.Invoice:
					case SearchTypes.FunctionFile:
					case SearchTypes.Class:
					case SearchTypes.NLP:
					case SearchTypes.Mail:
					case SearchTypes.EmailHeader:
					case SearchTypes.Header1:
					case SearchTypes.Header2:
					case SearchTypes.Best:
						// For example, SearchType Table keeps only locators whose LocatorType has
						// the same integer value as SearchTypes.Table, sorted by name.
						return VeltaRio.Settings.LocatorsCollection.AllItems.Where(p => (int)p.LocatorType == (int)SearchType).OrderBy(p => p.Name).ToList();
					case SearchTypes.None:
					case SearchTypes.Database1:
						return null;
					default: 
						throw new Exception("Unhandled search type: " + SearchType);
				}								
			}
		}
		public List<ILocatorField>? LocatorFieldsList
		{
			get
			{
				switch (SearchType)
				{

					case SearchTypes.Table:
						// Each case casts SelectedLocator to the concrete locator class for that
						// search type, and a null locator gives a null list. The SelectionList,
						// SelectionListModel and VMI cases copy Fields without a per-item cast.
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.TableLocator).TableLocatorFields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.Field:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.ZoneLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.Database:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.DatabaseLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.Trainable:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.TrainableLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.Invoice:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.InvoiceLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.FunctionFile:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.FunctionFileLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.Class:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.ClassLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.SelectionList:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.SelectionListLocator).Fields.ToList();
					case SearchTypes.SelectionListModel:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator).Fields.ToList();
					case SearchTypes.VMI:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator).Fields.ToList();
					case SearchTypes.NLP:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.NlpLocator).Fields.Select(p => p as ILocatorField).ToList();
					case SearchTypes.EmailHeader:
						return SelectedLocator == null ? null : (SelectedLocator as VeltaRio.Settings.ExtractionTypes.MailHeaderLocator).Fields.Select(p => p as ILocatorField).ToList();
					// These types expose no locator sub-fields here, so no field list is offered.
					case SearchTypes.None:
					case SearchTypes.Zone:
					case SearchTypes.Mail:
					case SearchTypes.Database1:
					case SearchTypes.Header1:
					case SearchTypes.Header2:
					case SearchTypes.Best:
						return null;
					default:
						throw new Exception("Unhandled search type: " + SearchType);
				}
			}
		}
		public ILocatorField? SelectedLocatorField 
		{ 
			get
			{
				return ExtractionField.LocatorField;
			}
			set
			{
				if ( ExtractionField.LocatorField != value )
				{
					ExtractionField.LocatorField = value;
					OnPropertyChanged(nameof(SelectedLocatorField));
				}
			}
		}
		public TargetTypes TargetType 
		{ 
			get
			{
				return ExtractionField.TargetType;
			}
			set
			{
				if ( ExtractionField.TargetType != value )
				{
					ExtractionField.TargetType = value;
					OnPropertyChanged(nameof(TargetType));
				}
			}
		}
		public IEnumerable<KeyValuePair<string,string>> TargetTypesList
		{
			get
			{
				// Key and display text are both the enum name. Value is always offered, and Zone
				// locators add seven positional and confidence options, giving eight entries
				// instead of one.
				var hs = new HashSet<KeyValuePair<string, string>>();
				hs.Add(new KeyValuePair<string, string>(TargetTypes.Value.ToString(), TargetTypes.Value.ToString()));
				if (SelectedLocator != null)
				{
					if (SelectedLocator.LocatorType == LocatorTypes.Zone)
					{
						hs.Add(new KeyValuePair<string, string>(TargetTypes.XValue.ToString(), TargetTypes.XValue.ToString()));
						hs.Add(new KeyValuePair<string, string>(TargetTypes.OX.ToString(), TargetTypes.OX.ToString()));
						hs.Add(new KeyValuePair<string, string>(TargetTypes.OY.ToString(), TargetTypes.OY.ToString()));
						hs.Add(new KeyValuePair<string, string>(TargetTypes.YValue.ToString(), TargetTypes.YValue.ToString()));
						hs.Add(new KeyValuePair<string, string>(TargetTypes.Width.ToString(), TargetTypes.Width.ToString()));
						hs.Add(new KeyValuePair<string, string>(TargetTypes.Height.ToString(), TargetTypes.Height.ToString()));
						hs.Add(new KeyValuePair<string, string>(TargetTypes.Confidence.ToString(), TargetTypes.Confidence.ToString()));
					}
				}
				return hs;
			}
		}
		public FieldTypes FieldType
		{
			get
			{
				return ExtractionField.FieldType;
			}
			set
			{
				if (ExtractionField.FieldType != value)
				{
					ExtractionField.FieldType = value;
					OnPropertyChanged(nameof(FieldType));
				}
			}
		}
		public IEnumerable<KeyValuePair<string, string>> FieldTypesList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<CECommon.Interfaces.FieldTypes>();
			}
		}
		public bool IsRequired
		{
			get
			{
				return ValidationField.IsRequired;
			}
			set
			{
				if (ValidationField.IsRequired != value)
				{
					ValidationField.IsRequired = value;
					OnPropertyChanged(nameof(IsRequired));
				}
			}
		}
		public bool IsConfirm
		{
			get
			{
				return ValidationField.IsConfirm;
			}
			set
			{
				if (ValidationField.IsConfirm != value)
				{
					ValidationField.IsConfirm = value;
					OnPropertyChanged(nameof(IsConfirm));
				}
			}
		}
		public CEActValidation.Settings.FieldFormatters.FieldFormatterBase SelectedFieldFormatter
		{
			get
			{
				return ValidationField.Formatter;
			}
			set
			{
				// A null value is ignored. The "<None>" entry clears the formatter and returns
				// before the SelectedFieldFormatter notification is raised.
				if (value != null && ValidationField.Formatter != value)
				{
					if (value.Name.Equals("<None>"))
					{
						ValidationField.Formatter = null;
						return;
					}
					ValidationField.Formatter = value;
					OnPropertyChanged(nameof(SelectedFieldFormatter));
				}
			}
		}
		public List<CEActValidation.Settings.FieldFormatters.FieldFormatterBase> FieldFormattersList
		{
			get
			{
				// A new list with a fresh "<None>" entry at index 0 is built on every read, so the
				// setter recognises that entry by its Name rather than by identity.
				var list = CEActValidation.Settings.FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();

				//// add "none" option
				list.Insert(0, new CEActValidation.Settings.FieldFormatters.FieldFormatterSimple() { Name = "<None>" });
				return list;
			}
		}
		public CEActValidation.Settings.ValidationRules.ValidationRuleBase SelectedValidationRule
		{
			get
			{
				return ValidationField.ValidationRule;
			}
			set
			{
				if (ValidationField.ValidationRule != value)
				{
					// The "<None>" entry clears the rule and refreshes ValidationRuleFieldsList
					// but returns without raising a SelectedValidationRule notification.
					if (value.Name.Equals("<None>"))
					{
						ValidationField.ValidationRule = null;
						OnPropertyChanged(nameof(ValidationRuleFieldsList));
						return;
					}
					ValidationField.ValidationRule = value;
					OnPropertyChanged(nameof(SelectedValidationRule));
					OnPropertyChanged(nameof(ValidationRuleFieldsList));
				}
			}
		}
		public List<CEActValidation.Settings.ValidationRules.ValidationRuleBase> ValidationRulesList
		{
			get
			{
				// As with formatters, a fresh "<None>" rule is put first on every read and is
				// matched by name in the setter.
				var list = CEActValidation.Settings.ValidationRulesCollection.AllItems.OrderBy(p => p.Name).ToList();

				//// add "none" option
				list.Insert(0, new CEActValidation.Settings.ValidationRules.ValidationRuleSimple() { Name = "<None>" });
				return list;
			}
		}
		public IValidationRuleField? SelectedValidationRuleField
		{
			get
			{
				return ValidationField.ValidationRuleField;
			}
			set
			{
				if (ValidationField.ValidationRuleField != value)
				{
					ValidationField.ValidationRuleField = value;
					OnPropertyChanged(nameof(SelectedValidationRuleField));
				}
			}
		}
		public List<CECommon.Interfaces.IValidationRuleField>? ValidationRuleFieldsList
		{
			get
			{
				// Only Lookup and Invoice rules provide sub-fields. The other known rule types
				// give null, and an unknown type throws.
				if (ValidationField.ValidationRule == null) return null;

				switch ( ValidationField.ValidationRule.ValidationRuleType)
				{
					case CECommon.Interfaces.ValidationRuleTypes.Lookup:
						return (ValidationField.ValidationRule as CEActValidation.Settings.ValidationRules.ValidationRuleLookup).Fields.Select(p => p as IValidationRuleField).ToList();
					case CECommon.Interfaces.ValidationRuleTypes.Simple:
					case CECommon.Interfaces.ValidationRuleTypes.Service:
					case CECommon.Interfaces.ValidationRuleTypes.SelectionList:
					case CECommon.Interfaces.ValidationRuleTypes.SelectionListModel:
					case CECommon.Interfaces.ValidationRuleTypes.Barcode:
					case CECommon.Interfaces.ValidationRuleTypes.Script:
						return null;
					case CECommon.Interfaces.ValidationRuleTypes.Invoice:
						return (ValidationField.ValidationRule as CEActValidation.Settings.ValidationRules.ValidationRuleInvoice).Fields.Select(p => p as IValidationRuleField).ToList();
					default:
						throw new Exception("Unhandled validation rule type: " + ValidationField.ValidationRule.ValidationRuleType);;
				}
			}
		}
		public SearchTypes SearchType 
		{ 
			get
			{
				return ExtractionField.SearchType;
			}
			set
			{
				if ( ExtractionField.SearchType != value )
				{
					// The new value is stored before the check, so SearchType in the condition
					// below already reads the new type.
					ExtractionField.SearchType = value;

					// if the locator type doesnt match, or we are a fixed value, clear the selected locator
					if ( SelectedLocator != null && (int)SelectedLocator.LocatorType != (int)value || SearchType == SearchTypes.None || SearchType == SearchTypes.Database1)
					{
						// && binds tighter than ||, so the test reads: a locator is set and its
						// type differs, or the new type is a fixed value. Switching from Table to
						// Field while a Table locator is set clears it, and switching to None
						// clears any locator. Clearing also resets SelectedLocatorField through
						// the SelectedLocator setter.
						SelectedLocator = null;
					}
					// Every value that derives from the search type is refreshed, including both
					// visibilities and the summary text.
					OnPropertyChanged(nameof(SearchType));
					OnPropertyChanged(nameof(LocatorsList));
					OnPropertyChanged(nameof(SelectedLocator));
					OnPropertyChanged(nameof(LocatorVisibility));
					OnPropertyChanged(nameof(FixedValueVisibility));
					OnPropertyChanged(nameof(SelectedValue));
				}
			} 
		}
		public string? SelectedValue
		{
			get
			{
				// This uses the same fixed-value test as the visibilities. Otherwise it shows the
				// locator's name, or an empty string when no locator is chosen.
				if (SearchType == SearchTypes.None || SearchType == SearchTypes.Database1)
				{
					return FixedValue;
				}
				return SelectedLocator == null ? "" : SelectedLocator.Name;
			}
		}
		public IEnumerable<KeyValuePair<string,string>> SearchTypesList
		{
			get
			{
				// Six search types are removed from the choices offered, but a stored value of one
				// of them is still handled by LocatorsList and LocatorFieldsList.
				var list = EnumHelper.GetAllValuesAndDescriptions<CECommon.Interfaces.SearchTypes>().ToList();
				list.RemoveAll(p => p.Key.Equals(SearchTypes.Mail.ToString()));
				list.RemoveAll(p => p.Key.Equals(SearchTypes.Invoice.ToString()));
				list.RemoveAll(p => p.Key.Equals(SearchTypes.Trainable.ToString()));
				list.RemoveAll(p => p.Key.Equals(SearchTypes.FunctionFile.ToString()));

				list.RemoveAll(p => p.Key.Equals(SearchTypes.EmailHeader.ToString()));
				list.RemoveAll(p => p.Key.Equals(SearchTypes.Class.ToString()));

				return list;
			}
		}
		/// <summary>
		/// LocatorVisibility and FixedValueVisibility are exact complements, so exactly one of the
		/// two editors is visible for any search type.
		/// </summary>
		public Visibility LocatorVisibility
		{
			get
			{
				// if we expect a locator
				return SearchType != SearchTypes.None && SearchType != SearchTypes.Database1 ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		public Visibility FixedValueVisibility
		{
			get
			{
				// if we are a fixed value
				return SearchType != SearchTypes.None && SearchType != SearchTypes.Database1 ? Visibility.Collapsed : Visibility.Visible;
			}
		}
	}
}
