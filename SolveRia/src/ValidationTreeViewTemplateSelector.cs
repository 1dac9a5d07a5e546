/*
 * Picks the validation editor tree template: the hierarchical parent template for design
 * containers and tables, the child template for every other item, including null.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    public class ValidationTreeViewTemplateSelector : DataTemplateSelector
    {
        public HierarchicalDataTemplate TreeParentTemplate { get; set; }
        public DataTemplate TreeChildTemplate { get; set; }

        /// <summary>
        /// No base fallback: anything unlisted is a child.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is SolveRia.ViewModels.Dialogs.ValidationEditorViewModels.DesignContainer || item is SolveRia.ViewModels.Dialogs.ValidationEditorViewModels.DesignTable)
                return this.TreeParentTemplate;
            else
                return this.TreeChildTemplate;
        }
    }
}
