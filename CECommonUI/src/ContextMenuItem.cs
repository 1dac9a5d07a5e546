/*
 * A menu entry view model with a key, a display name, an optional command, an icon, an enabled
 * flag, a separator flag and nested sub-items. A label set through Label replaces the name shown.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace CECommonUI
{
    public class ContextMenuItem : TreeViewItemViewModel
    {
        private string key;
        private string name;
        private string label;
        private DelegateCommand command;
        private bool isEnabled;
        /// <summary>
        /// Starts empty, so a new item has no sub-items but never a null list unless one is
        /// assigned.
        /// </summary>
        private List<ContextMenuItem> subItems = new List<ContextMenuItem>();
        private bool isSeparator = false;
        private string icon;




        /// <summary>
        /// Without an icon argument, Icon returns null.
        /// </summary>
        /// <remarks>Callers name the icon icon, imageUrl or iconPath.</remarks>
        public ContextMenuItem(string key, string name, DelegateCommand command = null, bool isEnabled = true, string icon = null, string imageUrl = null, string iconPath = null)
        {
            // The first non-null of the three icon arguments is used. For example, icon null and
            // imageUrl "a.png" gives "a.png".
            icon = icon ?? imageUrl ?? iconPath;
            this.name = name;
            this.isEnabled = isEnabled;
            this.key = key;
            this.command = command;
            this.icon = icon;
            this.label = null;
        }
        /// <summary>
        /// Only the separator flag is set. Key, name, command and icon stay null, and isEnabled
        /// stays false.
        /// </summary>
        public ContextMenuItem(bool isSeparator)
        {
            IsSeparator = isSeparator;
        }

        public DelegateCommand Command
        {
            get
            {
                return command;
            }
            set
            {
                command = value;
            }
        }
        public override string Icon
        {
            get
            {
                return icon;
            }
        }
        public string Key
        {
            get
            {
                return key;
            }
        }
        public string Name
        {
            get
            {
                // A non-empty label overrides the constructor's name; a null or empty label falls
                // back to it.
                if (string.IsNullOrEmpty(label))
                {
                    return name;
                }
                else
                {
                    return this.label;
                }
            }
        }
        public string Label
        {
            // Write-only; it is read back only through Name.
            set
            {
                label = value;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
            }
        }
        public bool IsSeparator
        {
            get
            {
                return isSeparator;
            }
            set
            {
                isSeparator = value;
            }
        }

        public List<ContextMenuItem> SubItems
        {
            get
            {
                return subItems;
            }
            set
            {
                subItems = value;
            }
        }
    }
}
