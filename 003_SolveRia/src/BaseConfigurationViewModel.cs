using CECommonUI;
using CEImport.Settings;
using SolveRia.Interfaces;

namespace SolveRia
{
    /// <summary>
    /// Configuration node below the application node; its children are the accounts of the
    /// configuration, loaded when the node is first expanded.
    /// </summary>
    public class BaseConfigurationViewModel : TreeViewHeaderViewModel, IRelationalDataBaseViewModel
    {
        public BaseConfigurationViewModel(CEBaseSettings settings, TreeViewItemViewModel parent)
            : base(true, Properties.Resources.ConfigurationView_Title, parent)
        {
            Icon = "/SolveRia;component/Images/Structure_16.png";
            Settings = settings;
        }

        public CEBaseSettings Settings { get; set; }

        /// <summary>
        /// Set by the database type panels: false after an edit of the connection, true after a
        /// successful connection test.
        /// </summary>
        public bool IsDatabaseValid { get; set; }

        /// <summary>
        /// The configuration's own database has no preview grid to load.
        /// </summary>
        public void UpdateDataGrid()
        {
        }

        public override void LoadChildren()
        {
            Children.Clear();
            Children.Add(new BaseAccountsViewModel(Settings, this));
        }
    }
}
