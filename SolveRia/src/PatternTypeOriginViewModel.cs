/*
 * Exposes a PatternTypeOrigin's origin type for binding, with the enum's values and descriptions
 * as the choices. A changed value is written to the pattern and announced, then the enclosing
 * pattern tree view is refreshed; setting the same value again does nothing.
 */
namespace SolveRia;

using System.Collections.Generic;

using CECommon;
using CECommon.Interfaces;

using CECommonUI;

using VeltaRio.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;

public class PatternTypeOriginViewModel : PatternTypeSimpleViewModel
{
	public PatternTypeOriginViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
		: base(parent, patternType) {}

	public PatternTypeOrigin PatternType
	{
		get { return base.PatternType as PatternTypeOrigin; }
	}

	public OriginTypes OriginType
	{
		get
		{
			return PatternType.OriginType;
		}
		set
		{
			if (value != PatternType.OriginType)
			{
				PatternType.OriginType = value;
				base.OnPropertyChanged("OriginType");

				RefreshParentView();
			}
		}
	}

	public IEnumerable<KeyValuePair<string, string>> OriginTypesList
	{
		get
		{
			return EnumHelper.GetAllValuesAndDescriptions<OriginTypes>();
		}
	}
}
