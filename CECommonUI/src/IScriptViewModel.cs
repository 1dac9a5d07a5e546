/*
 * Declares save and save-as actions; save-as takes an optional old name that defaults to empty.
 */
using System.Resources;

namespace CECommonUI
{
	public interface IScriptViewModel
	{
      void OnSaveAction();
      void OnSaveAsAction(string oldName = "");
   }
}
