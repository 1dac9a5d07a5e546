/*
 * Designer node for a form button; its name, text, icon, alignment and shortcut read and write the
 * wrapped ValidationFormButton directly. Icon choices come from the PNG files in an "icons" folder
 * beside the running assembly, and ImageIcon turns the selected icon name back into a path in that
 * folder. ButtonIcon is the name and image pair for each icon entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CEActValidation;

using CECommon;

using CECommonUI;
using System.IO;
using System.ComponentModel.DataAnnotations;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignButton : DesignBaseItem
{
    public DesignButton(ValidationFormButton item, TreeViewItemViewModel parent) : base(item, parent)
    {
        ObjectType = "Button";
    }

    private ValidationFormButton Item
    {
        get
        {
            return BaseItem as ValidationFormButton;
        }
    }

    public override string Name
    {
        get
        {
            return Item.Name;
        }
        set
        {
            // A new name is kept only if no element in the dialog already uses it, ignoring case.
            // Otherwise the assignment is dropped, so "save" is rejected when "Save" exists.
            if (!MainParent.AllElements.Any(p => string.Equals(p.Name, value, StringComparison.InvariantCultureIgnoreCase)))
            {
                Item.Name = value;
            }
        }
    }

    [Display(Name = "Text", Order = 1, GroupName = "Appearance")]
    public string Text
    {
        get
        {
            return Item.Text;
        }
        set
        {
            Item.Text = value;
            OnPropertyChanged("Text");
        }
    }

    [Display(Name = "Icon", Order = 1, GroupName = "Appearance")]
    public string SelectedIcon
    {
        get
        {
            return Item.Icon;
        }
        set
        {
            Item.Icon = value;
            OnPropertyChanged("SelectedIcon");
        }
    }

    [Display(Name = "Horizontal Alignment", Order = 1, GroupName = "Appearance")]
    public DesignFieldHorizontalAlignment HorizontalAlignment
    {
        get
        {
            return Item.HorizontalAlignment;
        }
        set
        {
            Item.HorizontalAlignment = value;
            OnPropertyChanged("HorizontalAlignment");
        }
    }

    private List<ButtonIcon> iconsList;
    
    [Display(AutoGenerateField = false)]
    public List<ButtonIcon> IconsList
    {
        get
        {
            // The list is built on first access and then cached, so PNG files added to the folder
            // later do not show.
            if (iconsList == null)
            {
                // An empty entry comes first, so the list holds one item even when the folder has
                // no PNG files.
                iconsList = new List<ButtonIcon>() {
                    new ButtonIcon(),
                };

                DirectoryInfo di = new DirectoryInfo(GetIconsDirectory());
                foreach (FileSystemInfo fsi in di.GetFileSystemInfos("*.png"))
                {
                    // Name is the file name without ".png", so "save.png" becomes "save", the form
                    // ImageIcon turns back into a path.
                    iconsList.Add(new ButtonIcon()
                    {
                        Image = fsi.FullName,
                        Name = Path.GetFileNameWithoutExtension(fsi.Name),
                    });
                }
            }

            return iconsList;
        }
    }

    [Display(AutoGenerateField = false)]
    public string ImageIcon
    {
        get
        {
            // With SelectedIcon "save" this gives "save.png" inside the icons folder; a null icon
            // gives just ".png".
            return Path.Combine(GetIconsDirectory(), SelectedIcon + ".png");
        }
    }

    [Display(Name = "Shortcut", Order = 1, GroupName = "Misc")]
    public Shortcuts Shortcut
    {
        get
        {
            return Item.Shortcut;
        }
        set
        {
            Item.Shortcut = value;
        }
    }
}


public class ButtonIcon
{
    public string Name { get; set; }
    public string Image { get; set; }
}
