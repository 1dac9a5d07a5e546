/*
 * Code-behind for the XML general settings control; it only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;

namespace SolveRia
{
    public partial class XmlGeneralSettingsView : UserControl
    {
        public XmlGeneralSettingsView()
        {
            InitializeComponent();
        }
    }
}
