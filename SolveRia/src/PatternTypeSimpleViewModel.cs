/*
 * Base for view models of simple pattern elements: it holds the pattern being edited and lets
 * subclasses refresh the view of the nearest ancestor that is a BasePatternTreeViewModel, found by
 * walking up the Parent links.
 */
namespace SolveRia;

using System.Windows.Threading;

using CECommon;

using CECommonUI;

using VeltaRio.Settings;

public class PatternTypeSimpleViewModel : TreeViewItemViewModel
{
	public PatternTypeSimpleViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
		: base(parent, false)
	{ 
		PatternType = patternType;
	}

	public PatternTypeSimple PatternType { get; set; }

	protected void RefreshParentView()
	{
		TreeViewItemViewModel p = this.Parent;

		while (p != null)
		{
			if (p is BasePatternTreeViewModel)
			{
				break;
			}
			p = p.Parent;
		}

		(p as BasePatternTreeViewModel).RefreshView();
	}
}
