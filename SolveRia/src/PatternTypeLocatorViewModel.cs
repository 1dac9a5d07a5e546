/*
 * Edits one locator element of a pattern tree: the user picks a locator kind, then a locator of
 * that kind, then a target type and file criteria. Each setter writes through to the wrapped
 * PatternTypeLocator and raises change notifications for every property that depends on it, so
 * bound lists and visibilities re-read their getters. The locator kind comes from the chosen
 * locator when there is one, and from a private field only while none is chosen. Each effective
 * change ends by refreshing the view of the nearest pattern tree ancestor.
 */
namespace SolveRia;

using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.Patterns.PatternTypes;
using CECommon;
using CECommon.Interfaces;

using CECommonUI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

public class PatternTypeLocatorViewModel : PatternTypeSimpleViewModel
{
	/// <summary>
	/// Holds the chosen locator kind only while no locator is selected; once SelectedLocator is
	/// set, its LocatorType takes precedence in the getter.
	/// </summary>
	private LocatorTypes selectedLocatorType;

	public PatternTypeLocatorViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
		: base(parent, patternType)
	{ }

	public PatternTypeLocator PatternType
	{
		// Uses as, so this is null when the wrapped pattern is not a PatternTypeLocator.
		get { return base.PatternType as PatternTypeLocator; }
	}

	public BaseLocator SelectedLocator
	{
		get
		{
			return PatternType.Locator;
		}
		set
		{
			// Setting the locator that is already selected does nothing, so no notifications or
			// refresh fire.
			if 	(PatternType.Locator != value)
			{
				PatternType.Locator = value;
				base.OnPropertyChanged("SelectedLocator");
				// A new locator may have a different kind, and the kind feeds TargetTypesList and
				// both visibility getters.
				base.OnPropertyChanged("TargetType");
				base.OnPropertyChanged("TargetTypesList");
				base.OnPropertyChanged("FileCriteriaVisibility");
				base.OnPropertyChanged("TargetTypeVisibility");

				RefreshParentView();
			}
		}
	}

	public List<BaseLocator> LocatorsList
	{
		get
		{
			// Builds a new list on every read from all known locators of the current kind, sorted
			// by name, which is why the kind setter raises LocatorsList.
			return (from p in LocatorsCollection.AllItems
				where p.LocatorType == this.SelectedLocatorType
				orderby p.Name
				select p).ToList();
		}
	}

	public PatternTypeLocator.TargetTypes TargetType
	{
		get
		{
			return PatternType.TargetType;
		}
		set
		{
			if (PatternType.TargetType != value)
			{
				PatternType.TargetType = value;
				base.OnPropertyChanged("TargetType");
				base.OnPropertyChanged("FileCriteriaVisibility");
				base.OnPropertyChanged("TargetTypeVisibility");

				RefreshParentView();
			}
		}
	}

	public IEnumerable<KeyValuePair<string, string>> TargetTypesList
	{
		get
		{
			// A set of value/description pairs, so an entry added twice is kept once.
			var l = new HashSet<KeyValuePair<string, string>>();
			l.Add(new KeyValuePair<string, string>(PatternTypeLocator.TargetTypes.All.ToString(), PatternTypeLocator.TargetTypes.All.ToString()));

			// Extraction patterns only ever get the All target type.
			if ((this.Parent as BasePatternTreeViewModel).Pattern is ExtractionPattern)
			{
				return l;
			}
			else
			{
				var application = ((this.Parent as BasePatternTreeViewModel).Pattern as CEImport.Settings.RulePattern).PatternApplication;
				// Rule patterns get more target types only when both the locator kind and the
				// pattern's application are not Default; for example, kind Tag with application
				// Brateria yields All plus five more, six entries.
				if (SelectedLocatorType != LocatorTypes.Default && application != Applications.Default)
				{
					if (application == Applications.Brateria)
					{
                        l.Add(new KeyValuePair<string, string>(PatternTypeLocator.TargetTypes.Attachments.ToString(), PatternTypeLocator.TargetTypes.Attachments.ToString()));
                        l.Add(new KeyValuePair<string, string>(PatternTypeLocator.TargetTypes.Folders.ToString(), PatternTypeLocator.TargetTypes.Folders.ToString()));
                        l.Add(new KeyValuePair<string, string>(PatternTypeLocator.TargetTypes.Mails.ToString(), PatternTypeLocator.TargetTypes.Mails.ToString()));
                        l.Add(new KeyValuePair<string, string>(PatternTypeLocator.TargetTypes.BrateriaArchive.ToString(), PatternTypeLocator.TargetTypes.BrateriaArchive.ToString()));
                        l.Add(new KeyValuePair<string, string>(PatternTypeLocator.TargetTypes.RelatedArchive.ToString(), PatternTypeLocator.TargetTypes.RelatedArchive.ToString()));
					}
					else
					{
						// Any application other than Brateria and Default reaches here and throws
						// while the list is being bound.
						throw new Exception("Unhandled plugin: " + Global.LoadedPlugin.ToString());
					}
				}

				return l;
			}
		}
	}

	public LocatorTypes SelectedLocatorType
	{
		get
		{
			if (this.SelectedLocator != null)
			{
				return this.SelectedLocator.LocatorType;
			}
			else
			{
				return this.selectedLocatorType;
			}
		}
		set
		{
			// Syncs the field with the selected locator first, so the comparison below is against
			// the kind currently shown.
			if (this.SelectedLocator != null)
			{
				this.selectedLocatorType = this.SelectedLocator.LocatorType;
			}
			if (this.selectedLocatorType != value)
			{
				this.selectedLocatorType = value;
				if (this.SelectedLocator != null)
				{
					// The selected locator belongs to the old kind, so it is cleared through the
					// SelectedLocator setter, which raises its own notifications and refresh.
					SelectedLocator = null;
				}
				base.OnPropertyChanged("LocatorsList");
				base.OnPropertyChanged("SelectedLocator");
				base.OnPropertyChanged("SelectedLocatorType");
				base.OnPropertyChanged("TargetTypesList");
				base.OnPropertyChanged("FileCriteriaVisibility");
				base.OnPropertyChanged("TargetTypeVisibility");
				RefreshParentView();
			}
		}
	}

	public string FileCriteria
   {
	   get 
	   {
		   return PatternType.FileCriteria;
	   }
	   set 
	   {
		   // When the stored value is null, any assignment goes through and notifies, including
		   // assigning null again.
		   if ((PatternType.FileCriteria == null) || (!PatternType.FileCriteria.Equals(value)))
		   {
			   PatternType.FileCriteria = value;
			   base.OnPropertyChanged("FileCriteria");
		   }
	   }
   }

	public Visibility FileCriteriaVisibility
	{
		get
		{
			// File criteria are shown only for rule patterns with a chosen locator whose target
			// type is All.
			if ((SelectedLocator == null) || ((this.Parent as BasePatternTreeViewModel).Pattern is ExtractionPattern) || (PatternType.TargetType != PatternTypeLocator.TargetTypes.All))
			{
				return Visibility.Hidden;
			}
			else
			{
				return Visibility.Visible;
			}
		}
	}

	public Visibility TargetTypeVisibility
	{
		get
		{
			// Hidden for extraction patterns, where TargetTypesList offers only All anyway.
			if ((SelectedLocator == null) || ((this.Parent as BasePatternTreeViewModel).Pattern is ExtractionPattern))
			{
				return Visibility.Hidden;
			}
			else
			{
				return Visibility.Visible;
			}
		}
	}

	public IEnumerable<KeyValuePair<string, string>> LocatorTypesList
	{
		get
		{
			// Offers only four kinds, Default, Tag, Set and Custom, matched by their names against
			// the Value of each pair.
			return EnumHelper.GetAllValuesAndDescriptions<LocatorTypes>().Where(p =>
				p.Value.Equals(LocatorTypes.Default.ToString()) ||
				p.Value.Equals(LocatorTypes.Tag.ToString()) ||
				p.Value.Equals(LocatorTypes.Set.ToString()) ||
				p.Value.Equals(LocatorTypes.Custom.ToString())
				);
		}
	}
}
