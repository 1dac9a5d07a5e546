/*
 * Edits a rule profile's name, description, enabled flag and application, and owns the patterns
 * view model that matches the application. Changing the application replaces the rule's pattern
 * with a fresh root and builds a new patterns view model, so patterns edited before are dropped. A
 * rename is refused with an error message when any rule already has that name, ignoring case.
 */
namespace SolveRia;

using System;
using System.Linq;
using System.Collections.Generic;

using CECommon;
using CECommon.Settings;

using CECommonUI;

using VeltaRio.Settings;

using CEImport.Settings;

public class RuleSettingsViewModel : SettingsProfileViewModel
{
	public RuleSettingsViewModel(SettingsProfile selectedRule, TreeViewItemViewModel parent)
		: base(selectedRule, parent)
	{
		RefreshPatterns();
	}

	public RuleSettings Rule
	{
		get
		{
			return (RuleSettings)base.SelectedProfile;
		}
		set
		{
			base.SelectedProfile = value;
		}
	}
	
	public string RuleName
	{
		get
		{
			return Rule.Name;
		}
		set
		{
			// The check against the current name is case-sensitive, but the duplicate check is not
			// and includes this rule; for example, renaming "Abc" to "ABC" reports that the name
			// already exists.
			if (!Rule.Name.Equals(value))
			{
				if (ProfilesCollection.RuleProfiles.Any(p => p.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
				{
					MessageHandler.SendError("A rule with this name already exists.");
				}
				else
				{
					Rule.Name = value;
					this.OnPropertyChanged("Name");
				}
			}
		}
	}

	public string Description
	{
		get
		{
			return Rule.Description;
		}
		set
		{   // in case of WTF syndrome with implicit default args in CE settings creation
			if (string.IsNullOrWhiteSpace(value) || Rule.Description == null || !Rule.Description.Equals(value))
			{
				Rule.Description = value;
				base.OnPropertyChanged("Description");
			}
		}
	}
	
	public bool Enabled
	{
		get
		{
			return Rule.Enabled;
		}
		set
		{
			if (Rule.Enabled != value)
			{
				Rule.Enabled = value;
				base.OnPropertyChanged("Enabled");
			}
		}
	}

	public IEnumerable<KeyValuePair<string, string>> RuleApplicationsList
	{
		get
		{
			return EnumHelper.GetAllValuesAndDescriptions<CECommon.Applications>();
		}
	}
	
	public CECommon.Applications RuleApplication
	{
		get
		{
			return Rule.RuleApplication;
		}
		set
		{
			Rule.RuleApplication = value;
			base.OnPropertyChanged("RuleApplication");
			RefreshPatterns();
		}
	}
	
	public BaseRulePatternsViewModel RulePatternsVm { get; set; }

	private void RefreshPatterns()
	{
		// On the call from the constructor RulePatternsVm is still null, so the rule's existing
		// pattern is kept and only wrapped; later calls replace it.
		if (this.RulePatternsVm != null)
		{
			Rule.Pattern = new RulePattern(RuleApplication);
			Rule.Pattern.SetMatchLogic(MatchLogic.AND); // root object needs always a mathcing results!
			var p = Rule.Pattern.Patterns;
			// The fresh root holds exactly this one child, set to ALWAYSTRUE.
			var p2 = new RulePattern(RuleApplication);
			p2.MatchLogic = MatchLogic.ALWAYSTRUE;
			p2.MatchObject = ".*";  // for root evaluation only
			p.Add(p2);
		}

		// Only Default and Brateria get a new view model; any other application keeps the previous
		// RulePatternsVm, which is still announced.
		switch (RuleApplication)
		{
			case CECommon.Applications.Default:
				RulePatternsVm = new FileRulePatternsViewModel(Rule.Pattern as RulePattern, this);
				break;
			case CECommon.Applications.Brateria:
				RulePatternsVm = new MailRulePatternsViewModel(Rule.Pattern as RulePattern, this);
				break;
		}

		base.OnPropertyChanged("RulePatternsVm");
	}
}
