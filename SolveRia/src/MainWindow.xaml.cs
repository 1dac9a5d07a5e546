using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using CECommonUI;
using CEImport.Settings;
using Microsoft.Win32;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Main window of the designer: the configuration tree (BaseApplicationViewModel as root) and
    /// the side collections on the left, the screen of the selected node on the right, the output
    /// and the status bar. Opening a configuration file loads it into a new CEBaseSettings and
    /// hands it to every tree; saving writes it back to the file.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ObservableCollection<string> output = new ObservableCollection<string>();
        private CEBaseSettings settings;
        private string configurationFileName;
        private readonly ValidationViewModel validation = new ValidationViewModel();

        public MainWindow()
        {
            InitializeComponent();
            Icon = OEMBuildsUI.IconDesigner;
            statusBarView.DataContext = new StatusBarViewModel();
            outputView.DataContext = output;
            validationView.DataContext = validation;
            BaseAccountsViewModel.AccountPropertiesClicked += (account, e) => account.Parent.IsExpanded = account.IsSelected = true;
            MessageHandler.SendMessage += message => Dispatcher.Invoke(() => output.Add(message));
            MessageHandler.SendError += message => Dispatcher.Invoke(() => output.Add(message));
        }

        /// <summary>
        /// Loads the configuration file and shows it: the tree gets a new root, the side
        /// collections the new settings, and the file goes first in the recent configurations.
        /// </summary>
        public void OpenConfiguration(string fileName)
        {
            try
            {
                var loaded = new CEBaseSettings();
                loaded.LoadFromXml(fileName, true, false);
                settings = loaded;
                configurationFileName = fileName;
                CECommon.Global.LoadedProjectFolder = Path.GetDirectoryName(Path.GetFullPath(fileName));

                var root = new BaseApplicationViewModel(settings) { Name = Path.GetFileNameWithoutExtension(fileName), IsExpanded = true };
                root.LoadChildren();
                treeView.ItemsSource = new[] { root };
                ProfilesCollectionViewModel.Instance.Settings = settings;
                WorkflowsCollectionViewModel.Instance.Settings = settings;
                LocatorsCollectionViewModel.Instance.Settings = settings;
                DatabasesCollectionViewModel.Instance.Settings = settings;
                ValidationRulesCollectionViewModel.Instance.Settings = settings;
                FieldFormattersCollectionViewModel.Instance.Settings = settings;
                ProjectsCollectionViewModel.Instance.Settings = settings;
                validation.Settings = settings;
                content.Content = null;
                menuSave.IsEnabled = menuSaveAs.IsEnabled = true;

                MRUManager.AddMRU(fileName);
                MessageHandler.SendConfigurationFilename?.Invoke(fileName);
                MessageHandler.SendMessage(Properties.Resources.Message_ConfigurationLoad_Title + ": " + fileName);
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_ConfigurationLoad_Title, ex.Message);
            }
        }

        /// <summary>
        /// Writes the configuration to the file and makes it the open one.
        /// </summary>
        public void SaveConfiguration(string fileName)
        {
            try
            {
                settings.SaveToXml(fileName);
                configurationFileName = fileName;
                MRUManager.AddMRU(fileName);
                MessageHandler.SendConfigurationFilename?.Invoke(fileName);
                MessageHandler.SendMessage(Properties.Resources.Message_ConfigurationFileSaved + ": " + fileName);
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_ConfigurationSave_Title, ex.Message);
            }
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog() { Filter = "Configuration (*.xml)|*.xml|All files (*.*)|*.*" };
            if (dialog.ShowDialog(this) == true)
                OpenConfiguration(dialog.FileName);
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveConfiguration(configurationFileName);
        }

        private void SaveAs_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog() { Filter = "Configuration (*.xml)|*.xml", FileName = Path.GetFileName(configurationFileName) };
            if (dialog.ShowDialog(this) == true)
                SaveConfiguration(dialog.FileName);
        }

        private void Recent_Click(object sender, RoutedEventArgs e)
        {
            var mru = (RecentMRUs)((FrameworkElement)sender).DataContext;
            OpenConfiguration(Path.Combine(mru.FolderPath, mru.FileName));
        }

        private void SeparatorSheets_Click(object sender, RoutedEventArgs e)
        {
            new SeparatorSheetsDialog() { DataContext = new SeparatorSheetsDialogViewModel(), Owner = this }.ShowDialog();
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A node loads its children when it is shown, so it shows its expander.
        /// </summary>
        private void TreeItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (((FrameworkElement)sender).DataContext is TreeViewItemViewModel node && !node.HasChildren)
                node.LoadChildren();
        }

        /// <summary>
        /// The node selected in any of the trees gets its screen (MainContentTemplateSelector); an
        /// activity left while its profile is edited asks first whether to save it.
        /// </summary>
        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            (e.OldValue as IProfileSelectViewModel)?.CheckProfileEditing();
            if (e.NewValue != null)
                content.Content = e.NewValue;
        }

        private void TreeContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            CommonEventHandler.TreeContextMenu_Opening(DataContext, treeView, treeContextMenu, e);
        }
    }
}
