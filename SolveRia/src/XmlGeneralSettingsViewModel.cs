/*
 * Binds an XML export type's settings to the view, adding an XSL transform switch and file path on
 * top of the general settings held by the base class. A cached command picks the XSL file through
 * a dialog and writes the choice back through the notifying property.
 */
using CECommonUI;
using CEConnectorGeneral.Settings;
using System;
using System.Windows;
using Telerik.Windows.Controls;


namespace SolveRia
{
    public class XmlGeneralSettingsViewModel : BaseGeneralSettingsViewModel
    {
        public ExportTypeSettingsXml Settings
        {
            // The as operator yields null for settings of another type, and the properties below
            // would then throw on access.
            get { return BaseSettings as ExportTypeSettingsXml; }
            set { BaseSettings = value; }
        }

        public bool IsXslEnabled
        {
            get { return Settings.IsXslEnabled; }
            set { Settings.IsXslEnabled = value; OnPropertyChanged("IsXslEnabled"); }
        }

        public string XslFileName
        {
            get { return Settings.XslFileName; }
            set { Settings.XslFileName = value; OnPropertyChanged("XslFileName"); }
        }


        public XmlGeneralSettingsViewModel(ExportTypeSettingsXml settings, TreeViewItemViewModel parent) :
            base(settings, parent)
        {

        }

        private DelegateCommand browseXslCommand;
        public DelegateCommand BrowseXslCommand
        {
            get
            {
                if (browseXslCommand == null)
                {
                    browseXslCommand =
                        new DelegateCommand((p) => { BrowseXsl(); }, (p) => { return true; });
                }
                return browseXslCommand;
            }
        }

        private void BrowseXsl()
        {
            var browseHandler = new BrowseHandler();
            browseHandler.DefaultExtension = ".xsl";
            browseHandler.DefaultFilter = "Xml Transformation file (.xsl)|*.xsl";
            // Seeds the dialog only when the stored file's folder exists; e.g. C:\x\t.xsl checks
            // C:\x.
            if (!String.IsNullOrWhiteSpace(XslFileName) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(XslFileName)))
            {
                browseHandler.InitialDirectory = System.IO.Path.GetDirectoryName(XslFileName);
            }
            if (browseHandler.OpenFileDialog())
            {
                XslFileName = browseHandler.SelectedLocation;
            }
        }
    }
}
