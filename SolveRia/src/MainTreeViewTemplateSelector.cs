/*
 * Chooses the tree node template for each top-level view model in the main tree, using the first
 * type in a fixed list that the item is an instance of, and the base selector otherwise.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    public class MainTreeViewTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// A HierarchicalDataTemplate can give its node child items; the plain DataTemplate
        /// properties render a single node with no item source of their own.
        /// </summary>
        public HierarchicalDataTemplate ApplicationTemplate { get; set; }
        public HierarchicalDataTemplate ConfigurationTemplate { get; set; }

        public DataTemplate ServiceTemplate { get; set; }

        public DataTemplate LicenseTemplate { get; set; }

        public DataTemplate ScriptingTemplate { get; set; }

        public HierarchicalDataTemplate ProfilesTemplate { get; set; }

        public DataTemplate ValidateTemplate { get; set; }
        
        public HierarchicalDataTemplate LoggingTemplate { get; set; }

		public HierarchicalDataTemplate AccountPropertiesTemplate { get; set; }

        public HierarchicalDataTemplate RulesflowTemplate { get; set; }

        public DataTemplate AccountsTemplate { get; set; }

        /// <summary>
        /// Only ten view model types are recognised here, far fewer than the content selector; any
        /// other item gets the base result.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is BaseApplicationViewModel)
                return this.ApplicationTemplate;
            else if (item is BaseConfigurationViewModel)
                return this.ConfigurationTemplate;
            else if (item is LicenseViewModel)
                return this.LicenseTemplate;
            else if (item is ScriptingViewModel)
                return this.ScriptingTemplate;
            else if (item is ValidationViewModel)
                return this.ValidateTemplate;
            else if (item is ServiceViewModel)
                return this.ServiceTemplate;
            else if (item is LoggingViewModel)
                return this.LoggingTemplate;
            else if (item is AccountPropertiesViewModel)
                return this.AccountPropertiesTemplate;
            else if (item is RulesflowViewModel)
                return this.RulesflowTemplate;
            else if (item is BaseAccountsViewModel)
                return this.AccountsTemplate;
            else
                return base.SelectTemplate(item, container);
        }

    }
}
