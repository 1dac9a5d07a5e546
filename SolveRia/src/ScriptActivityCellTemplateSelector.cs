/*
 * Shows a script property's value in a plain text box template or, when the property is marked
 * Encrypt, in a password box template.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    public class ScriptActivityCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item must be an ActivityScriptProperty.
            if (!(item as CEActScripting.Settings.ActivityScriptProperty).Encrypt)
            {
                return this.TextBox;
            }
            else
            {
                return this.PasswordBox;
            }
        }

        public DataTemplate TextBox { get; set; }
        public DataTemplate PasswordBox { get; set; }
    }
}
