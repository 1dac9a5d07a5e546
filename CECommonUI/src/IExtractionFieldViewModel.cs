/*
 * Declares the view-model contract for one extraction field. Its settable properties cover the
 * field's settings: type choices, alternatives, inheritance, required and overridden flags, and
 * default and fixed values. Its get-only members expose a selected value, a read-only flag and two
 * WPF visibilities.
 */
using System.Collections.Generic;
using System.Windows;
using CECommon.Interfaces;

namespace CECommonUI
{
	public interface IExtractionFieldViewModel
	{
		IExtractionField ExtractionField { get; set; }
		List<IExtractionField> ExtractionFields { get; }
		int AlternativeIndex { get; set; }
		string Description { get; set; }
		bool CanInherit { get; set; }
		bool IsInherited { get; set; }
		bool DistinctValues { get; set; }
		string DefaultValue { get; set; }
		string FixedValue { get; set; }
		bool IsOverridden { get; set; }
		bool IsRequired { get; set; }
		FieldTypes FieldType { get; set; }
		SearchTypes SearchType { get; set; }
		TargetTypes TargetType { get; set; }
		int MaxAlternatives { get; set; }
		bool MergeAlternatives { get; set; }
		string Name { get; set; }
		
		string SelectedValue { get; }
		bool IsReadOnly { get; }
        Visibility FixedValueVisibility { get; }
		Visibility LocatorVisibility { get; }

		/// <summary>
		/// These are string key/value lists, one each for target, field and search types, suitable
		/// for filling choice controls.
		/// </summary>
		IEnumerable<KeyValuePair<string, string>> TargetTypesList{ get; }
		IEnumerable<KeyValuePair<string, string>> FieldTypesList { get; }
		IEnumerable<KeyValuePair<string, string>> SearchTypesList { get; }
	}
}
