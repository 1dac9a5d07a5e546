/*
 * Base for tree nodes that hold other design items, such as groups and combines. Each change to
 * Children is copied into the model's item list, and every added node is also registered in
 * MainParent.AllElements, which the name generators and the expander's name check search. LoadItem
 * turns a stored model item into the matching design node. The context menu lists the add
 * commands, and RunContext dispatches them to the Add methods, all of which end in AddItem.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CEActValidation;
using CECommonUI;
using SolveRia.Properties;
using System.Collections.Specialized;
using CEActValidation.Settings;
using System.Windows;
using Telerik.Windows.Controls;
using Application = System.Windows.Application;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public abstract class DesignContainer : DesignBaseItem
{
	public DesignContainer(ValidationFormBaseItem item, TreeViewItemViewModel parent) : base(item, parent)
	{
		BaseItem = item;
	}

	/// <summary>
	/// Derived classes subscribe this only after loading their children. It handles just the first
	/// entry of NewItems or OldItems. Move and Replace throw, and Reset leaves the model list
	/// unchanged.
	/// </summary>
	protected void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		switch (e.Action)
		{
			case NotifyCollectionChangedAction.Add:
				{
					var item = (DesignBaseItem)e.NewItems[0];
					// The node is already in Children at this point, so its tree position becomes
					// its index in the model list.
					var ind = Children.IndexOf(item);

					Item.Items.Insert(ind, item.BaseItem);
					item.Parent = this;
				}
				break;
			case NotifyCollectionChangedAction.Remove:
				{
					var item = e.OldItems[0] as DesignBaseItem;
					Item.Items.Remove(item!.BaseItem);
					item.Parent = null;
				}
				break;
			case NotifyCollectionChangedAction.Reset:
				//Do nothing
				break;
			default:
				throw new Exception("Unhandled accounts observablecollection action: " + e.Action);
		}
	}

	private ValidationFormContainer Item => BaseItem as ValidationFormContainer;

	/// <summary>
	/// Only the checkbox, combobox and text box nodes use field; the other kinds ignore it. An
	/// unknown item type, or null, reaches the default case and throws.
	/// </summary>
	public DesignBaseItem LoadItem(ValidationField field, ValidationFormBaseItem item)
	{
		DesignBaseItem designItem = null;

        switch (item)
        {
            case ValidationFormButton button:
				designItem = new DesignButton(button, this);
                break;
            case ValidationFormLookupButton lookupButton:
                designItem = new DesignLookupButton(lookupButton, this);
                break;
            case ValidationFormCheckbox checkbox:
				designItem = new DesignCheckbox(field, this, checkbox);
				break;
			case ValidationFormCombobox combobox:
				designItem = new DesignCombobox(field, this, combobox);
				break;
			case ValidationFormTextBox textBox:
				designItem = new DesignTextBox(field, this, textBox);
				break;
			case ValidationFormExpander expander:
				designItem = new DesignExpander(expander, this);
				break;
			case ValidationFormTable table:
				designItem = new DesignTable(table, this);
				break;
			case ValidationFormPlaceHolder placeHolder:
				designItem = new DesignPlaceHolder(placeHolder, this);
				break;
			case ValidationFormLabel label:
				designItem = new DesignLabel(label, this);
				break;
            case ValidationFormCombiner combiner:
                designItem = new DesignCombine(combiner, this);
                break;
            default:
				throw new Exception("Invalid validation template design type: " + item);
		}

		return designItem;
	}

    [Display(Name = "Column widths", Order = 4, GroupName = "Label")]
    public string ColWidths
    {
        get => Item.ColWidths;
        set
        {
            try
            {
                // Each ';'-separated part must parse as an int, or the value is not stored. For
                // example, "20;30;50" is accepted, while "20;x" or "" fails. A null value also
                // lands in the catch and only shows the popup.
                foreach (var col in value.Split(';'))
                    int.Parse(col);

                Item.ColWidths = value;
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Invalid column widths", "Column widths not valid. Allowed format: 20;30;50");
            }
        }
    }

    public void AddItem(DesignBaseItem item)
    {
        // Adding to Children raises Children_CollectionChanged, which inserts the model item at
        // the same index once the subclass has subscribed.
        Children.Add(item);
        item.Parent = this;
        MainParent.AllElements.Add(item);
    }

    public void InsertItem(int index, DesignBaseItem item)
    {
        Children.Insert(index, item);
        item.Parent = this;
        MainParent.AllElements.Add(item);
    }

    public void RemoveItem(DesignBaseItem item)
	{
		Children.Remove(item);
        item.Parent = null;
        // Only AllElements entries with a non-null Field equal to item's Field are removed.
        MainParent.AllElements.RemoveAll(p => p.Field != null && p.Field == item.Field);
    }

    public override bool HasField(ValidationField field)
    {
        // True if any direct child reports the field, and container children search their own
        // children in turn.
        return this.Children.Any(p => (p as DesignBaseItem).HasField(field));
    }

    protected internal void AddButton()
    {
        var btnName = "Button1";
        var ind = 2;
        // Picks the first free name, compared case-insensitively. For example, with Button1 and
        // button2 present, the loop tries Button2 and then settles on Button3.
        while (MainParent.AllElements.Any(p => p.Name != null && p.Name.Equals(btnName, StringComparison.InvariantCultureIgnoreCase)))
        {
            btnName = "Button" + ind;
            ind++;
        }

        ValidationFormButton button = new ValidationFormButton { Text = btnName };
        button.Name = btnName;
        var designBtn = new DesignButton(button, this);
        AddItem(designBtn);
    }

    protected internal void AddLookupButton()
    {
        DesignLookupButton designButton = new DesignLookupButton(
            new ValidationFormLookupButton() { Text = "Lookup", LookupType = CECommon.ValidationFormLookupTypes.Employees},
            this
        );
        AddItem(designButton);
    }

    protected internal void AddGroup()
	{
		var expName = "Group1";
        var ind = 2;
        // Same scheme as AddButton, but entries with blank names are skipped before comparing.
        while (MainParent.AllElements.Any(p => !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals(expName, StringComparison.InvariantCultureIgnoreCase)))
        {
            expName = "Group" + ind;
            ind++;
        }

        ValidationFormExpander expander = new ValidationFormExpander { Header = "Validation Group" };
		expander.Name = expName;
        var designExpander = new DesignExpander(expander, this);
        AddItem(designExpander);
	}

	protected internal void AddCombine()
	{
		var newItem = new DesignCombine(new ValidationFormCombiner(), this);
		AddItem(newItem);
	}

	protected internal void AddPlaceHolder()
	{
		var placeholder = new DesignPlaceHolder(new ValidationFormPlaceHolder(), this);
		AddItem(placeholder);
	}

	protected internal void AddTable()
	{
		new ResourceDictionary { Source = new Uri(@$"/SolveRia;component/Styles/Templates.xaml", UriKind.RelativeOrAbsolute) };
		var table = new ValidationFormTable { Name = "MyTable" };
		var designTable = new DesignTable(table, this);
		AddItem(designTable);
	}

	protected internal void AddLabel()
	{
        var label = new ValidationFormLabel { Text = "Label1" };
        label.Name = "lbl1";
        var designField = new DesignLabel(label, this);
        AddItem(designField);
    }

    public override void ComposeContextMenuTree()
    {
        ContextMenuItems.Clear();

        var addItem = new ContextMenuItem("ADD", "Add", null, true, "/SolveRia;component/Images/a.add.png");
        ContextMenuItems.Add(addItem);

        addItem.SubItems.Add(new ContextMenuItem("ADDBUTTON", "Button", RunContextCommand, true, "/SolveRia;component/Images/a.button.png"));
        addItem.SubItems.Add(new ContextMenuItem("ADDLOOKUPBUTTON", "Lookup button", RunContextCommand, true, "/SolveRia;component/Images/a.button.png"));
        // The flag for Combine is true only when this container is not itself a combine. The flag
        // for Group is true only for a DesignTabItem.
        addItem.SubItems.Add(new ContextMenuItem("ADDCOMBINE", "Combine", RunContextCommand, this is not DesignCombine, "/SolveRia;component/Images/a.combine.png"));
        addItem.SubItems.Add(new ContextMenuItem("ADDEXPANDER", "Group", RunContextCommand, this is DesignTabItem, "/SolveRia;component/Images/a.group.png"));
        addItem.SubItems.Add(new ContextMenuItem("ADDLABEL", "Label", RunContextCommand, true, "/SolveRia;component/Images/a.label.png"));
        addItem.SubItems.Add(new ContextMenuItem("ADDPLACEHOLDER", "Placeholder", RunContextCommand, true, "/SolveRia;component/Images/a.placeholder.png"));
        addItem.SubItems.Add(new ContextMenuItem("ADDTABLE", "Table", RunContextCommand, true, "/SolveRia;component/Images/a.table.png"));

        ContextMenuItems.Add(new ContextMenuItem("REMOVE", "Remove", RunContextCommand, true, "/SolveRia;component/Images/a.delete.png"));
    }

    protected override void RunContext(string param)
    {
        // Set before dispatching, so MainParent treats this container as the selected item.
        MainParent.SelectedTemplateItem = this;

        // Commands are compared in upper case, so matching ignores case, and an unknown command
        // does nothing.
        switch (param.ToUpper())
        {
            case "ADDBUTTON":
                AddButton();
                break;
            case "ADDLOOKUPBUTTON":
                AddLookupButton();
                break;
            case "ADDCOMBINE":
                AddCombine();
                break;
            case "ADDEXPANDER":
                AddGroup();
                break;
            case "ADDLABEL":
                AddLabel();
                break;
            case "ADDPLACEHOLDER":
                AddPlaceHolder();
                break;
            case "ADDTABLE":
                AddTable();
                break;
            case "REMOVE":
                MainParent.RemoveItem(this);
                break;
        }
    }

}
