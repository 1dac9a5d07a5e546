/*
 * Wraps one ZoneSelectionActionButton for editing. Name, text, icon and action read and write
 * straight through to the button object and raise change notifications. IconsList fills once from
 * the .png files in an "icons" folder next to the executing assembly and lists their names without
 * extensions. ButtonIcon likewise reports the stored icon without its extension, so it can match
 * an entry in that list. ActionsList supplies the values and descriptions of
 * ZoneSelectionButtonActions for a picker.
 */
using CECommonUI;
using System;
using System.IO;
using CEActZoneSelection.Settings;
using System.Collections.Generic;
using System.Reflection;
using CECommon;

namespace SolveRia
{
    public class ZoneSelectionActionButtonViewModel : TreeViewItemViewModel
    {
        List<string> iconsList;

        public ZoneSelectionActionButtonViewModel(ZoneSelectionActionButton button, ZoneSelectionSettings settings, TreeViewItemViewModel parent) :
            base(parent, false)
        {
            Button = button;
            Settings = settings;
        }

        public ZoneSelectionActionButton Button { get; set; }

        public ZoneSelectionSettings Settings { get; set; }

        public string ButtonName
        {
            get { return Button.Name; }
            // Unlike the other setters, this one notifies even when the name is unchanged.
            set
            {
                Button.Name = value;
                OnPropertyChanged("ButtonName");
            }
        }

        public string Text
        {
            get
            {
                return Button.Text;
            }
            set
            {
                if (Button.Text != value)
                {
                    Button.Text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        public string ButtonIcon
        {
            get
            {
                // A stored "icons\\save.png" reads back as "save", the form used in IconsList.
                return Path.GetFileNameWithoutExtension(Button.Icon);
            }
            set
            {
                if (Button.Icon != value)
                {
                    Button.Icon = value;
                    OnPropertyChanged("ButtonIcon");
                }
            }
        }

        public List<string> IconsList
        {
            get
            {
                // The folder is scanned once per instance, so icons added later appear only in a
                // new view model.
                if (iconsList == null)
                {
                    iconsList = new List<string>();
                    DirectoryInfo dir = new DirectoryInfo(GetIconsDirectory());
                    FileSystemInfo[] pngFiles = dir.GetFileSystemInfos("*.png");
                    foreach (var png in pngFiles)
                    {
                        iconsList.Add(Name = System.IO.Path.GetFileNameWithoutExtension(png.Name));
                    }
                }
                return iconsList;
            }
        }

        public ZoneSelectionButtonActions Action
        {
            get
            {
                return Button.Action;
            }
            set
            {
                if (Button.Action != value)
                {
                    Button.Action = value;
                    OnPropertyChanged("Action");
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ActionsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ZoneSelectionButtonActions>();
            }
        }

        private string GetIconsDirectory()
        {
            // UriBuilder.Path escapes characters such as spaces to "%20". UnescapeDataString turns
            // them back before the directory is taken, so a folder like "My App" still resolves.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)), "icons");
        }
    }
}
