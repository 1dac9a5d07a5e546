/*
 * Backs one node of a pattern condition tree by wrapping a single BasePattern for display and
 * editing. Name and Icon are rebuilt from the pattern's MatchLogic and pattern-type object on
 * every read. The match setters write straight into Pattern and then call RefreshView so bound
 * display properties are re-read. RefreshPatternType picks a type-specific sub view model. The
 * CanAdd, CanRemove, CanCopy and CanDrop members return a refusal message, which is empty or null
 * when allowed, and keep MATCH nodes childless and NOT nodes to one child. Subclasses supply the
 * add, copy, remove and paste operations.
 */
using System;
using VeltaRio.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;
using VeltaRio.Settings.ExtractionTypes;
using CEImport.Settings;
using CECommon;
using CECommonUI;
using CECommon.Interfaces;
using CECommon.Structures;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia
{
	public abstract class BasePatternTreeViewModel : TreeViewItemViewModel
	{
		/// <summary>
		/// Backing field for PatternTypeVm; stays null for pattern types that RefreshPatternType
		/// does not map to a sub view model.
		/// </summary>
		private PatternTypeSimpleViewModel patternTypeVm;

		public abstract bool CanPastePattern { get; }
		public abstract void AddPattern();
		public abstract void CopyPattern();
		public abstract void RemovePattern();
		public abstract void PastePattern();

		public BasePatternTreeViewModel(TreeViewItemViewModel parent, BasePattern pattern, bool allowAllPatternTypes)
			: base(parent, false, "")
		{

			Pattern = pattern;
			AllowAllPatternTypes = allowAllPatternTypes;

			// New nodes start expanded.
			IsExpanded = true;

			// Must run after Pattern is assigned, because it reads Pattern.PatternTypeObject.
			RefreshPatternType();
		}
		public BasePattern Pattern
		{
			get;
			private set;
		}

		/// <summary>
		/// Only a RulePattern carries an application; any other pattern reports Mail.
		/// </summary>
		public Applications PatternApplication
		{
			get
			{
				if (Pattern is RulePattern RulePattern)
				{
					return RulePattern.PatternApplication;
				}

				return Applications.Mail; //If for some reason a non RulePattern is being used
			}
		}

		public PatternTypeSimpleViewModel PatternTypeVm
		{
			get
			{
				return patternTypeVm;
			}
			set
			{
				// Raises a change only when the reference differs, so reassigning the same sub
				// view model is silent.
				if (patternTypeVm != value)
				{
					patternTypeVm = value;
					OnPropertyChanged("PatternTypeVm");
				}
			}
		}
		/// <summary>
		/// Stored for subclasses; nothing in this class reads it.
		/// </summary>
		protected bool AllowAllPatternTypes { get; set; }

		/// <summary>
		/// The getter ignores base.Name and rebuilds the label from Pattern each time, so a value
		/// given to the setter is not what this getter returns. AND, OR and NOT nodes get an empty
		/// label and are told apart by Icon.
		/// </summary>
		public override string Name
		{
			get
			{
				if (Pattern.MatchLogic == MatchLogic.Match)
				{
					// "All" is tested before the type object, so it wins whatever object is
					// attached; after that the first matching else-if branch decides the label.
					if (Pattern.PatternTypeString.Equals("All"))
					{
						return Pattern.PatternTypeString;
					}
					else if (Pattern.PatternTypeObject is PatternTypeAttCount)
					{
						var patternTypeAttCount = Pattern.PatternTypeObject as PatternTypeAttCount;
						// Joins type, match object, compare logic and count with two spaces
						// between the last three, giving "Type: object  logic  count".
						return Pattern.PatternTypeString + ": " + Pattern.MatchObject + "  " + patternTypeAttCount.CompareLogic.ToString() + "  " + patternTypeAttCount.Count.ToString();
					}
					else if (Pattern.PatternTypeObject is PatternTypePdfType)
					{
						var PatternTypePdfType = Pattern.PatternTypeObject as PatternTypePdfType;
						return Pattern.PatternTypeString + ": " + Pattern.MatchObject + "  " + PatternTypePdfType.CompareLogic.ToString() + "  " + PatternTypePdfType.Count.ToString();
					}
					else if (Pattern.PatternTypeObject is PatternTypeScript)
					{
						var PatternTypeScript = Pattern.PatternTypeObject as PatternTypeScript;
						return Pattern.PatternTypeString + ": " + PatternTypeScript.ScriptClass;
					}
					else if (Pattern.PatternTypeObject is PatternTypeLocator)
					{
						BaseLocator locator = (Pattern.PatternTypeObject as PatternTypeLocator).Locator;

						// A locator type with no locator chosen yet shows as "Type: Undefined"
						// instead of failing.
						if (locator != null)
						{
							switch (locator.LocatorType)
							{
								case CECommon.Interfaces.LocatorTypes.Barcode:
									return "BarcodeLocator: " + locator.Name;

								case CECommon.Interfaces.LocatorTypes.Format:
									// The target type in brackets is added only for a RulePattern;
									// barcode locators never show it.
									return "FormatLocator: " + locator.Name + (Pattern is RulePattern ? " (" + (Pattern.PatternTypeObject as PatternTypeLocator).TargetType.ToString() + ")" : "");

								case CECommon.Interfaces.LocatorTypes.Zone:
									return "ZoneLocator: " + locator.Name + (Pattern is RulePattern ? " (" + (Pattern.PatternTypeObject as PatternTypeLocator).TargetType.ToString() + ")" : "");

								case CECommon.Interfaces.LocatorTypes.Combo:
									return "ComboLocator: " + locator.Name + (Pattern is RulePattern ? " (" + (Pattern.PatternTypeObject as PatternTypeLocator).TargetType.ToString() + ")" : "");

								case CECommon.Interfaces.LocatorTypes.Script:
									return "ScriptLocator: " + locator.Name + (Pattern is RulePattern ? " (" + (Pattern.PatternTypeObject as PatternTypeLocator).TargetType.ToString() + ")" : "");

								default:
									// An unlisted locator type makes the Name getter itself throw.
									throw new System.NotImplementedException("Unknown locatortype: " + locator.LocatorType.ToString());

							}
						}
						else
						{
							return Pattern.PatternTypeString + ": Undefined";
						}

					}
					else if (Pattern.PatternTypeObject is PatternTypeFileName)
					{
						return "FileName: " + (Pattern.PatternTypeObject as PatternTypeFileName).Pattern;
					}
					else if (Pattern.PatternTypeObject is PatternTypeImportField)
					{
						// MatchObject here is this view model's property, which reads
						// Pattern.MatchObject.
						return "ImportField: " + (Pattern.PatternTypeObject as PatternTypeImportField).FieldName + " : " + MatchObject;
					}
					else if (Pattern.PatternTypeObject is PatternTypeField)
					{
						var PatternTypeField = Pattern.PatternTypeObject as PatternTypeField;
						// The formatter segment is left out when Formatter is null, and a missing
						// validation rule shows as "Undefined"; for example, with a field but
						// neither set the label is "ExtractionField: name - Val: Undefined".
						return "ExtractionField: " + PatternTypeField.ExtractionFieldName + (PatternTypeField.Formatter != null ? " - Fmt: " + PatternTypeField.Formatter.Name : "") + " - Val: " + (PatternTypeField.ValidationRule != null ? PatternTypeField.ValidationRule.Name : "Undefined");
					}
					else if (Pattern.PatternTypeObject is PatternTypeOrigin)
					{
						return "Origin: " + (Pattern.PatternTypeObject as PatternTypeOrigin).OriginType.ToString();
					}
					else if (Pattern.PatternTypeObject is PatternTypePeriod)
					{
						return "Date between: " + (Pattern.PatternTypeObject as PatternTypePeriod).DateAfter.ToString() + " and " + (Pattern.PatternTypeObject as PatternTypePeriod).DateBefore.ToString();
					}
					else if (Pattern.MatchObjectType == MatchObjectTypes.Dictionary)
					{
						if (Pattern.Dictionary != null)
						{
							return Pattern.PatternTypeString + ": §" + Pattern.Dictionary.Name + "§";
						}
						else
						{
							return Pattern.PatternTypeString + ": §§";
						}
					}
					else
					{
						return Pattern.PatternTypeString + ": " + Pattern.MatchObject;
					}
				}
				else
				{
					return "";
				}

			}
			set
			{
				base.Name = value;
			}
		}

		public override string Icon
		{
			get
			{
				switch (Pattern.MatchLogic)
				{
					case MatchLogic.Match:

						// Within MATCH, dictionary matching gets its own image; every other match
						// uses the generic match image.
						if (Pattern.MatchObjectType == MatchObjectTypes.Dictionary)
						{
							return "/SolveRia;component/Images/a.dictionary.png";
						}
						else
						{
							return "/SolveRia;component/Images/a.patternmatch.png";
						}
					case MatchLogic.AND:
						return "/SolveRia;component/Images/a.patternand.png";
					case MatchLogic.OR:
						return "/SolveRia;component/Images/a.patternor.png";
					case MatchLogic.NOT:
						return "/SolveRia;component/Images/a.patternnot.png";
					default:
						// An unlisted MatchLogic makes the Icon getter throw.
						throw new Exception("Unhandled matchlogic type: " + Pattern.MatchLogic.ToString());
				}

			}
			set
			{
				base.Icon = value;
			}


		}

		public void RefreshPatternType()
		{
			// Cleared first so a type with no dedicated sub view model ends up null instead of
			// keeping the previous one.
			PatternTypeVm = null;

			// These are separate ifs, not else-ifs, so if the object is an instance of more than
			// one listed type the last matching assignment wins.
			if (Pattern.PatternTypeObject is PatternTypeScript)
			{
				PatternTypeVm = new PatternTypeScriptViewModel(this, Pattern.PatternTypeObject);

			}
			if (Pattern.PatternTypeObject is PatternTypeLocator)
			{
				PatternTypeVm = new PatternTypeLocatorViewModel(this, Pattern.PatternTypeObject);
			}
			if (Pattern.PatternTypeObject is PatternTypeImportField)
			{
				PatternTypeVm = new PatternTypeImportFieldViewModel(this, Pattern.PatternTypeObject);

			}
			if (Pattern.PatternTypeObject is PatternTypeField)
			{
				PatternTypeVm = new PatternTypeFieldViewModel(this, Pattern.PatternTypeObject);

			}
			if (Pattern.PatternTypeObject is PatternTypeFileName)
			{
				PatternTypeVm = new PatternTypeFileNameViewModel(this, Pattern.PatternTypeObject);

			}
			if (Pattern.PatternTypeObject is PatternTypeOrigin)
			{
				PatternTypeVm = new PatternTypeOriginViewModel(this, Pattern.PatternTypeObject);

			}
			if (Pattern.PatternTypeObject is PatternTypeAttCount)
			{
				PatternTypeVm = new PatternTypeAttCountViewModel(this, Pattern.PatternTypeObject);
			}
			if (Pattern.PatternTypeObject is PatternTypePdfType)
			{
				PatternTypeVm = new PatternTypePdfTypeViewModel(this, Pattern.PatternTypeObject);
			}
			if (Pattern.PatternTypeObject is PatternTypePeriod)
			{
				PatternTypeVm = new PatternTypePeriodViewModel(this, Pattern.PatternTypeObject);
			}

			// The visibility properties test the pattern type, so they are re-raised here;
			// PatternTypeVm raises its own change through its setter.
			OnPropertyChanged("PatternSpecPropVisibility");
			OnPropertyChanged("DictionaryVisibility");
			OnPropertyChanged("MatchObjectVisibility");
		}

		public MatchLogic MatchLogic
		{
			get
			{
				return Pattern.MatchLogic;
			}
			set
			{
				if (Pattern.MatchLogic != value)
				{
					// Goes through SetMatchLogic rather than a property; RefreshView follows
					// because Name, Icon, EnableMatchFields and the visibilities all depend on
					// MatchLogic.
					Pattern.SetMatchLogic(value);

					OnPropertyChanged("MatchLogic");
					RefreshView();
				}
			}
		}

		public MatchObjectTypes MatchObjectType
		{
			get
			{
				return Pattern.MatchObjectType;
			}
			set
			{
				// This setter has no equality guard, so notifications fire even for the same
				// value; RefreshView matters because Icon and the dictionary and match-object
				// visibilities depend on this value.
				Pattern.MatchObjectType = value;
				OnPropertyChanged("MatchObjectType");
				RefreshView();
			}
		}

		public MatchComparators MatchComparator
		{
			get
			{
				return Pattern.MatchComparator;
			}
			set
			{
				// No RefreshView here, since none of the derived display properties read the
				// comparator.
				Pattern.MatchComparator = value;
				OnPropertyChanged("MatchComparator");
			}
		}

		public string MatchObject
		{
			get
			{
				return Pattern.MatchObject;
			}
			set
			{
				Pattern.MatchObject = value;

				OnPropertyChanged("MatchObject");
				// Refreshes because the Name label embeds the match object.
				RefreshView();
			}
		}
		public bool EnableMatchFields
		{
			get
			{
				return (Pattern.MatchLogic == MatchLogic.Match);
			}
		}
		public Visibility PatternSpecPropVisibility
		{
			get
			{
				// Visible only for MATCH nodes whose type is not one of those listed and not
				// "All"; locator, import field, attachment count and PDF type patterns therefore
				// keep the extra properties.
				if ((Pattern.MatchLogic == MatchLogic.Match)
					&&
					!(
						Pattern.PatternTypeObject is PatternTypePeriod ||
						Pattern.PatternTypeObject is PatternTypeOrigin ||
						Pattern.PatternTypeObject is PatternTypeField ||
						Pattern.PatternTypeObject is PatternTypeFileName ||
						Pattern.PatternTypeObject is PatternTypeScript ||
						Pattern.PatternTypeString.Equals("All")))
				{
					return Visibility.Visible;
				}
				else
				{
					return Visibility.Collapsed;
				}
			}
		}

		public Visibility MatchObjectVisibility
		{
			get
			{
				// Same condition as PatternSpecPropVisibility plus a non-dictionary object type;
				// DictionaryVisibility uses the opposite object-type test, so at most one of the
				// two is visible.
				if ((Pattern.MatchLogic == MatchLogic.Match) && Pattern.MatchObjectType != MatchObjectTypes.Dictionary
					&&
					!(
						Pattern.PatternTypeObject is PatternTypePeriod ||
						Pattern.PatternTypeObject is PatternTypeOrigin ||
						Pattern.PatternTypeObject is PatternTypeField ||
						Pattern.PatternTypeObject is PatternTypeFileName ||
						Pattern.PatternTypeObject is PatternTypeScript ||
						Pattern.PatternTypeString.Equals("All")))
				{
					return Visibility.Visible;
				}
				else
				{
					return Visibility.Collapsed;
				}
			}
		}

		public Visibility DictionaryVisibility
		{
			get
			{
				if ((Pattern.MatchLogic == MatchLogic.Match) && Pattern.MatchObjectType == MatchObjectTypes.Dictionary
					&&
					!(
						Pattern.PatternTypeObject is PatternTypePeriod ||
						Pattern.PatternTypeObject is PatternTypeOrigin ||
						Pattern.PatternTypeObject is PatternTypeField ||
						Pattern.PatternTypeObject is PatternTypeFileName ||
						Pattern.PatternTypeObject is PatternTypeScript ||
						Pattern.PatternTypeString.Equals("All")))
				{
					return Visibility.Visible;
				}
				else
				{
					return Visibility.Collapsed;
				}
			}
		}

		public BaseDataset SelectedDictionary
		{
			get
			{
				return Pattern.Dictionary;
			}
			set
			{
				if (Pattern.Dictionary != value)
				{
					// A dataset that is not a Dictionary becomes null through the as-cast, which
					// clears the selection.
					Pattern.Dictionary = value as Dictionary;

					OnPropertyChanged("SelectedDictionary");
					RefreshView();
				}
			}
		}

		public List<BaseDataset> DictionariesList
		{
			get
			{
				// Builds a new list from DatabasesCollection.Dictionaries on every read.
				return DatabasesCollection.Dictionaries.ToList<BaseDataset>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> MatchLogicList
		{
			get
			{
				// Value and description pairs come from EnumHelper for each enum; the lists below
				// do the same for their enums.
				return EnumHelper.GetAllValuesAndDescriptions<MatchLogic>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> MatchObjectTypesList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<MatchObjectTypes>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> MatchComparatorsList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<MatchComparators>();
			}
		}
		public IEnumerable<KeyValuePair<string, string>> ParamLogicList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<CompareLogic>();
			}
		}

		public string CanAddPatternMessage
		{
			get
			{
				// An empty string means adding is allowed, and CanAddPattern tests exactly that; a
				// NOT node is full as soon as it has one child.
				if (Pattern.MatchLogic == MatchLogic.Match)
				{
					return "MATCH objects cannot contain children";
				}
				else if (Pattern.MatchLogic == MatchLogic.NOT && Pattern.Patterns.Count >= 1)
				{
					return "NOT conditions can only contain 1 child";
				}
				else
				{
					return "";
				}
			}
		}
		public bool CanAddPattern
		{
			get
			{
				return string.IsNullOrEmpty(CanAddPatternMessage);
			}
		}

		public string CanRemovePatternMessage
		{
			get
			{
				// A node whose Parent is not a pattern node is the top condition and cannot be
				// removed.
				if (!(Parent is BasePatternTreeViewModel))
				{
					return "Top condition cannot be moved";
				}
				else
				{
					return "";
				}
			}
		}

		public bool CanRemovePattern
		{
			get
			{
				return string.IsNullOrEmpty(CanRemovePatternMessage);
			}
		}

		public string CanCopyPatternMessage
		{
			get
			{
				// Checks the parent instead of this node: the top condition cannot be copied, and
				// a copy is refused when the parent is a NOT that already has a child.
				var parent = Parent as BasePatternTreeViewModel;
				if (parent == null)
				{
					return "Only 1 top condition can exist";
				}
				else if (parent.Pattern.MatchLogic == MatchLogic.NOT && parent.Pattern.Patterns.Count >= 1)
				{
					return "NOT condition can only contain 1 child";
				}
				else
				{
					return "";
				}
			}
		}
		public bool CanCopyPattern
		{
			get
			{
				return string.IsNullOrEmpty(CanCopyPatternMessage);
			}
		}

		/// <summary>
		/// Unlike the Can...Message properties, this returns null, not an empty string, when the
		/// drop is allowed.
		/// </summary>
		public string CanDropPattern(BasePattern mergePattern)
		{
			BasePatternTreeViewModel node = this;
			// Walks from this node up through its pattern ancestors comparing Pattern references,
			// so a pattern can't be dropped into its own subtree; dropping A onto its grandchild C
			// visits C, then B, then A and is refused at A.
			while (node != null)
			{
				if (node.Pattern == mergePattern)
				{
					return "Pattern cannot be added to itself or its children";
				}
				node = (node.Parent as BasePatternTreeViewModel);
			}

			if (Pattern.MatchLogic == MatchLogic.Match)
			{
				return "MATCH cannot contain any patterns";
			}
			else if (Pattern.MatchLogic == MatchLogic.NOT && Pattern.Patterns.Count > 0)
			{
				return "NOT can only contain 1 pattern";
			}
			else if (Parent is BasePatternTreeViewModel && (Parent as BasePatternTreeViewModel).MatchLogic == MatchLogic.NOT)
			{
				return "NOT can only contain 1 pattern";
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Re-raises every display property derived from Pattern; the setters above call it after
		/// changing the pattern, and being protected internal it can also be called from elsewhere
		/// in the assembly.
		/// </summary>
		protected internal void RefreshView()
		{
			OnPropertyChanged("Name");
			OnPropertyChanged("Icon");
			OnPropertyChanged("EnableMatchFields");
			OnPropertyChanged("PatternSpecPropVisibility");
			OnPropertyChanged("DictionaryVisibility");
			OnPropertyChanged("MatchObjectVisibility");
		}
	}
}
