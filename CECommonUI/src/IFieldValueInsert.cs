/*
 * Tracks the last property and caret index alongside AddValueToField, which returns a string.
 */
using System.Reflection;

namespace CECommonUI
{
	interface IFieldValueInsert
	{
		PropertyInfo LastPropertyInfo { get; set; }
		int LastCaretIndex { get; set; }

		string AddValueToField(string value);

	}
}
