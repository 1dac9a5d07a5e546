/*
 * Wraps one validation rule as a tree node that can be renamed, deleted and opened for editing.
 * The node holds the rule as Item and the shared list of rules it came from as Items, so
 * RemoveItem and the editing dialog both work on that same list. Renaming checks the new name
 * against every rule in ValidationRulesCollection, and script rules also against existing
 * scripting class names. EditItem loads a copy of the rule, picks the editor view model by rule
 * type and shows it in a SettingsDialog; when that dialog is closing, Dialog_PreviewClosed reloads
 * the rule by Id and puts this node back into the parent's list.
 */
using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using CECommonUI;
using System.Windows;
using System.Linq;
using Telerik.Windows.Controls;

using System.Collections.Generic;
using CEScriptingUI;
using CEScripting;
using CEActValidation.Settings.ValidationRules;
using CEActValidation.Settings;

namespace SolveRia
{
    public class ValidationRuleViewModel : TreeViewItemViewModel,
                                           IGuidIdentified,
                                           ISettingsObjectViewModel, IDisposable
    {
        /// <summary>
        /// The list reference is kept rather than copied, so RemoveItem and EditItem act on the
        /// caller's list.
        /// </summary>
        public ValidationRuleViewModel(TreeViewItemViewModel parent, ValidationRuleBase item, string typeDesc, string linkedTo, List<ValidationRuleBase> items) : base(parent, false)
        {
            Item = item;
            this.typeDesc = typeDesc;
            this.linkedTo = linkedTo;
            this.items = items;
        }

        #region Model

        private List<ValidationRuleBase> items;
        public List<ValidationRuleBase> Items { get => items; }

        /// <summary>
        /// Exposes the same rule as Item through the ISettingsObject interface.
        /// </summary>
        public ISettingsObject SettingsObject { get => Item; }
        public ValidationRuleBase Item { get; set; }
        public override string Name
        {
            get
            {
                return Item.Name;
            }
            set
            {
                // Trimmed before comparing, so surrounding spaces neither count as a change nor
                // reach the stored name.
                value = value?.Trim();
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    // Uniqueness ignores case and skips the rule itself: with "Rule1" on another
                    // rule, entering " rule1 " trims to "rule1", matches, and shows the exists
                    // popup without renaming.
                    if (!ValidationRulesCollection.AllItems.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && p != Item))
                    {
                        // A script rule is renamed only in advanced mode, and only to a valid
                        // class name that no script class already uses; these are checked in that
                        // order, each with its own popup.
                        if (Item is ValidationRuleScript)
                        {
                            if (MainSettings.IsAdvancedMode)
                            {
                                if (CEScripting.Scripting.ClassNameExists(value))
                                {
                                    MessageHandler.SendPopupError(
                                        Properties.Resources.Message_ObjectName_Title,
                                        string.Format(Properties.Resources.Message_Error_ScriptNameExists, value));
                                }
                                else if (CEScripting.Scripting.IsValidClassName(value))
                                {
                                    Item.Name = value;
                                }
                                else
                                {
                                    MessageHandler.SendPopupError(
                                        Properties.Resources.Message_ObjectName_Title, 
                                        string.Format(Properties.Resources.Message_Error_CClassNameNotValid, value));

                                }
                            }
                            else
                            {
                                MessageHandler.SendPopupError(
                                    Properties.Resources.Message_ObjectName_Title, 
                                    Properties.Resources.Message_Error_RenameActivitiesWithScriptingNotInStandardMode);
                            }

                        }
                        else
                        {
                            Item.Name = value;
                        }
                    }
                    else
                    {
                        MessageHandler.SendPopupError(
                            Properties.Resources.Message_ObjectName_Title,
                            string.Format(Properties.Resources.Message_Error_ValidationRuleExists, value));
                    }
                    // Raised even when the rename was rejected, so bound editors read Item.Name
                    // back and show the unchanged name.
                    OnPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get
            {
                return Item.Description;
            }
            set
            {
                // A rule with no description yet accepts any value, including null.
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
                // Guids are compared by value; PropertyChanged fires only on a real change.
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        private string linkedTo, typeDesc;
        public string LinkedTo
        {
            get
            {
                return linkedTo;
            }
            set
            {
                linkedTo = value;
                OnPropertyChanged("LinkedTo");
            }
        }


        #endregion

        #region Actions
        /// <summary>
        /// Only the rule leaves the shared list; this node is not removed from any tree here.
        /// </summary>
        internal void RemoveItem()
        {
            items.Remove(Item);

        }

        /// <summary>
        /// Opens an editor dialog for a copy of the rule, or brings forward the dialog that is
        /// already editing it.
        /// </summary>
        public void EditItem()
        {
            MessageHandler.SendMessage(string.Format(Properties.Resources.Message_EditProfile, Name));


            // The copy is loaded by Id from Items, so the editor works on it rather than on Item.
            var settingsCopy = CEActValidation.Settings.ValidationRulesCollection.LoadSettingsCopy(Id, Items);

            var paras = new List<object>() { settingsCopy };

            var type = typeof(object);
            var scrollBar = System.Windows.Controls.ScrollBarVisibility.Auto;

            // One editor view model per rule type; an unknown type throws before any dialog is
            // created.
            switch (settingsCopy.ValidationRuleType)
            {
                case CECommon.Interfaces.ValidationRuleTypes.Date:
                    type = typeof(ValidationRuleDateViewModel);
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.Function:
                    type = typeof(ValidationRuleFunctionViewModel);
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.List:
                    type = typeof(ValidationRuleListViewModel);
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.Lookup:
                    type = typeof(ValidationRuleLookupViewModel);
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.Regex:
                    type = typeof(ValidationRuleRegexViewModel);
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.Simple:
                    type = typeof(ValidationRuleSimpleViewModel);
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.Script:
                    type = typeof(ValidationRuleScriptViewModel);
                    // The script editor gets a disabled outer scrollbar, unlike the other editors,
                    // which use Auto.
                    scrollBar = System.Windows.Controls.ScrollBarVisibility.Disabled;
                    break;

                case CECommon.Interfaces.ValidationRuleTypes.Invoice:
                    type = typeof(ValidationRuleInvoiceViewModel);
                    break;

                default:
                    throw new Exception("Unhandled validation rule type: " + settingsCopy.ValidationRuleType);
            }

            // Activator picks the constructor that takes the copy as its only argument, so each
            // editor type needs one.
            var itemVm = (ValidationRuleBaseViewModel)Activator.CreateInstance(type, paras.ToArray());

            var vm = new SettingsDialogViewModel(itemVm, this, settingsCopy.GetType().ToString(), Items)
            {
                ScrollBarVisibility = scrollBar,
            };

            // check if dialog is running
            var dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName));

            // A window titled with the same DialogName means this rule is already being edited, so
            // that window is activated instead of opening a second one.
            if (dialog == null)
            {
                // prepare dialog
                var dlg = new SettingsDialog();
                // Subscribed per dialog and removed again inside the handler, so a closed dialog
                // keeps no link to this node.
                dlg.PreviewClosed += Dialog_PreviewClosed;
                dlg.DataContext = vm;
                // The first window in Application.Current.Windows becomes the owner.
                dlg.Owner = Application.Current.Windows[0];
                // Script and Lookup editors open maximized; the other types keep the default
                // state.
                if (settingsCopy.ValidationRuleType == CECommon.Interfaces.ValidationRuleTypes.Script || 
                    settingsCopy.ValidationRuleType == CECommon.Interfaces.ValidationRuleTypes.Lookup)
                {
                    dlg.WindowState = WindowState.Maximized;
                }
                dlg.Show();
            }
            else
            {
                dialog.Activate();
            }
        }
        private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            // Item is re-read from the collection by Id; First throws if no rule has this Id any
            // more.
            Item = ValidationRulesCollection.AllItems.First(p => p.Id.Equals(Item.Id));
            // This node is written back into every slot of the parent's Items whose Id matches;
            // Parent is expected to be a ValidationRulesViewModel.
            for (int i = 0; i < (Parent as ValidationRulesViewModel).Items.Count; i++)
            {
                if (Id.Equals((Parent as ValidationRulesViewModel).Items[i].Id))
                {
                    (Parent as ValidationRulesViewModel).Items[i] = this;
                }
            }
            (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
            // Focus returns to the first application window once the dialog is closing.
            Application.Current.Windows[0].Activate();
        }
        #endregion
    }
}
