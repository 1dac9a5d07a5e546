/*
 * Binds a PDF type pattern's PdfType, CompareLogic and Count, with the CompareLogic choices taken
 * from the enum's values and descriptions. Each setter writes through and notifies even when the
 * value is unchanged; CompareLogic and Count also refresh the enclosing pattern tree view, while
 * PdfType does not.
 */
namespace SolveRia;

using System.Collections.Generic;

using CECommon;

using VeltaRio.Settings;

using CECommonUI;
using CEImport.Settings;

public class PatternTypePdfTypeViewModel : PatternTypeSimpleViewModel
{
	public PatternTypePdfTypeViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
		: base(parent, patternType) {}

	public PatternTypePdfType PatternType
	{
		get { return base.PatternType as PatternTypePdfType; }
	}

	public PatternTypePdfTypes PdfType
	{
		get
		{
			return PatternType.PdfType;
		}
		set
		{
			PatternType.PdfType = value;
			base.OnPropertyChanged("PdfType");
		}
	}

	public CompareLogic CompareLogic
	{
		get
		{
			return PatternType.CompareLogic;
		}
		set
		{
			PatternType.CompareLogic = value;
			base.OnPropertyChanged("CompareLogic");

			RefreshParentView();
		}
	}

	public int Count
	{
		get
		{
			return PatternType.Count;
		}
		set
		{
			// The value is stored as given; no range is checked here.
			PatternType.Count = value;
			base.OnPropertyChanged("Count");

			RefreshParentView();
		}
	}

	public IEnumerable<KeyValuePair<string, string>> CompareLogicList
	{
		get
		{
			return EnumHelper.GetAllValuesAndDescriptions<CompareLogic>();
		}
	}
}
