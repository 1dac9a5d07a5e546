/*
 * Abstract base for nodes in the validation form designer tree; each node wraps a
 * ValidationFormBaseItem and can carry a ValidationField. It finds the owning
 * ValidationEditorDialogViewModel by walking up Parent links and supplies the tree label and Name
 * shown in the property grid, where Display attributes hide helper members. GenerateItem rebuilds
 * the underlying form items from the tree, and the "REMOVE" context command is sent back to the
 * dialog.
 */
using System.ComponentModel.DataAnnotations;

using CECommonUI;

using CEActValidation;
using CEActValidation.Settings;
using System;
using System.Reflection;
using System.IO;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public abstract class DesignBaseItem : TreeViewItemViewModel
{
    public DesignBaseItem(ValidationFormBaseItem item, TreeViewItemViewModel parent) : base(parent, false)
    {
        BaseItem = item;
    }

    [Display(AutoGenerateField = false)]
    protected ValidationEditorDialogViewModel MainParent
    {
        // Climbs Parent links until it reaches the dialog view model, repeating the walk on every
        // access.
        get
        {
            TreeViewItemViewModel parent = Parent;
            while (parent is not ValidationEditorDialogViewModel)
            {
                parent = parent.Parent;
            }

            return parent as ValidationEditorDialogViewModel;
        }
    }

    protected internal ValidationFormBaseItem BaseItem { get; set; }

    [Display(AutoGenerateField = false)]
    public virtual string TreeDisplayValue
    {
        get
        {
            // For example, ObjectType "Button" and Name "Save" give "Button: Save".
            return ObjectType + ": " + Name;
        }
    }

    [Display(Name = "Type", Order = 1, GroupName = "General")]
    public string ObjectType { get; protected set; }

    [Display(Name = "Name", Order = 2, GroupName = "General")]
    public override string Name
    {
        get
        {
            // Reads the name from Field; DesignButton overrides this to read its form item
            // instead.
            return Field.Name;
        }
        set
        {
            // do nothing here
        }
    }

    [Display(AutoGenerateField = false)]
    internal ValidationField Field { get; set; }

    protected string GetIconsDirectory()
    {
        UriBuilder path = new UriBuilder(Assembly.GetExecutingAssembly().Location);
        return Path.Combine(
            Path.GetDirectoryName(Uri.UnescapeDataString(path.Path))!,
            "icons");
    }

    protected internal virtual ValidationFormBaseItem GenerateItem()
    {
        // Expanders and combiners clear their item list and refill it from the child nodes in tree
        // order. Each child's GenerateItem runs before it is added, so nested containers are
        // rebuilt from the bottom up. Other node types return BaseItem unchanged.
        switch (this)
        {
            case DesignExpander:
                (BaseItem as ValidationFormExpander)!.Items.Clear();
                foreach (DesignBaseItem child in Children)
                {
                    (BaseItem as ValidationFormExpander)!.Items.Add(child.GenerateItem());
                }

                break;
            case DesignCombine:
                (BaseItem as ValidationFormCombiner)!.Items.Clear();
                foreach (DesignBaseItem child in Children)
                {
                    (BaseItem as ValidationFormCombiner)!.Items.Add(child.GenerateItem());
                }

                break;
        }

        return BaseItem;
    }

    public virtual bool HasField(ValidationField field)
    {
        return false;
    }

    public override void ComposeContextMenuTree()
    {
        ContextMenuItems.Clear();
        ContextMenuItems.Add(new ContextMenuItem("REMOVE", "Remove", RunContextCommand, true, "/SolveRia;component/Images/a.delete.png"));
    }

    protected override void RunContext(string param)
    {
        // The node becomes the dialog's selected item before any command runs; the command name is
        // compared without regard to case.
        MainParent.SelectedTemplateItem = this;

        if (param.ToUpper() == "REMOVE")
        {
            MainParent.RemoveItem(this);
        }
    }
}
