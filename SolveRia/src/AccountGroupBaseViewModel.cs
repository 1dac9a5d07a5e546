/*
 * Wraps an AccountGroup settings object for a tree node, forwarding Name, Description and Id to it
 * and raising a property change only when the value actually differs; SettingsObject hands back
 * the same wrapped instance.
 */
using System;
using CEImport.Settings;
using CECommonUI;

namespace SolveRia
{
    public class AccountGroupBaseViewModel : TreeViewItemViewModel, ISettingsObjectViewModel
    {
        public AccountGroupBaseViewModel(AccountGroup item)
        {
            Item = item;
        }

        public AccountGroup Item { get; set; }
        public override string Name
        {
            get => Item.Name;
            set
            {
                // A null current value always counts as a change, which keeps Equals from being
                // called on null; as a result, assigning null over null still raises a
                // notification.
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    Item.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        public string Description
        {
            get => Item.Description;
            set
            {
                if (Item.Description == null || !Item.Description.Equals(value))
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        public Guid Id
        {
            get => Item.Id;
            set
            {
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public CECommon.Interfaces.ISettingsObject SettingsObject => Item;
    }
}
