/*
 * Wraps a ValidationFormCombiner as a container node in the editor tree, building a design node
 * for each stored child through LoadItem and then keeping the model's item list in step with the
 * tree.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CEActValidation;
using CEActValidation.Settings;
using CECommonUI;
using SolveRia.Properties;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignCombine : DesignContainer
{
	public DesignCombine(ValidationFormCombiner item, TreeViewItemViewModel parent) : base(item, parent)
	{
		ObjectType = "Combine";

		foreach (ValidationFormBaseItem tmpItem in item.Items)
        {
            // Field items get their ValidationField by exact name from CurrentFieldsAll, and First
            // throws if no name matches; every other kind gets null.
            var designItem = LoadItem(tmpItem is ValidationFormField ?
                MainParent.CurrentFieldsAll.First(p => p.Name.Equals(tmpItem.Name)) : null, tmpItem);
            if (designItem != null) AddItem(designItem);
		}

		// Subscribed only after loading, so the AddItem calls above do not insert children into
		// Items a second time.
		Children.CollectionChanged += Children_CollectionChanged;
	}

	public override string TreeDisplayValue => ObjectType;

    private ValidationFormCombiner Item => BaseItem as ValidationFormCombiner;

    [Display(AutoGenerateField = false)]
    public override string Name { get; set; }

}
