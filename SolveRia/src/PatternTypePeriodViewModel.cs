/*
 * Binds the two dates of a period pattern. Each setter writes through to PatternTypePeriod without
 * comparing against the old value, raises its notification and refreshes the enclosing pattern
 * tree view; the two dates are not checked against each other here.
 */
namespace SolveRia;

using System;

using CECommonUI;

using VeltaRio.Settings;

using CEImport.Settings;

public class PatternTypePeriodViewModel : PatternTypeSimpleViewModel
{
	public PatternTypePeriodViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
		: base(parent, patternType) {}

	public PatternTypePeriod PatternType
	{
		get { return base.PatternType as PatternTypePeriod; }
	}

	public DateTime DateBefore
	{
		get
		{
			return PatternType.DateBefore;
		}
		set
		{
			PatternType.DateBefore = value;
			base.OnPropertyChanged("DateBefore");
			RefreshParentView();
		}
	}

	public DateTime DateAfter
	{
		get
		{
			return PatternType.DateAfter;
		}
		set
		{
			PatternType.DateAfter = value;
			base.OnPropertyChanged("DateAfter");
			RefreshParentView();
		}
	}
}
