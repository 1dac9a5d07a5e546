using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorZoneView.xaml
    /// </summary>
    public partial class LocatorZoneView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LocatorZoneView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }

        /// <summary>
        /// Control the zoom in / out of the datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Show the patterns matching the typed text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((BaseFormatLocatorViewModel)DataContext).ShowMatchingPatterns(((TextBox)sender).Text);
        }

        /// <summary>
        /// Bind TextEditor and RichTextBox with style
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, nameof(ZoneLocatorViewModel.SelectedItemValue));
        }

        /// <summary>
        /// Enables / Disables some menu item of the context menu if 
        /// there is many item selected in the datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            CommonEventHandler.GridContextMenu_Opening(DataContext,
                                                       ((RadContextMenu)sender).UIElement as RadGridView,
                                                       sender as RadContextMenu,
                                                       e);
        }

        /// <summary>
        /// Prevent user from moving the cursor by any mean (keyboard, mouse, ...). 
        /// This is to prevent the non-negligible constraint of keeping color for selected item in list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

        /// <summary>
        /// Show the located zones onto the document viewer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            // The results are read before any viewer is opened, so they reflect the grid as it was
            // when the row was double-clicked.
            RadObservableCollection<IZoneLocatorItem> zoneResults = ((ZoneLocatorViewModel)DataContext).FieldResults;
            //Read windows of the application to check if a document viewer is open
            Window documentViewerWindow = Application.Current.Windows
                                                       .OfType<Window>()
                                                       .FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
            //currentCFInstancePath must be the path of the current user control
            string currentCFInstancePath = "";
            currentCFInstancePath = ((BaseLocatorViewModel)DataContext).TestFileName;
            string fileExt = Path.GetExtension(currentCFInstancePath).ToLower();
            // The viewer shows the cleaned copy next to the test file, not the test file itself.
            // For "C:\in\scan.pdf" it opens "C:\in\scan_cleaned.pdf.jpeg", and for
            // "C:\in\scan.TIF" it opens "C:\in\scan_cleaned.tif", since the extension is
            // lower-cased.
            currentCFInstancePath = Path.Combine(Path.GetDirectoryName(currentCFInstancePath),
                                                 Path.GetFileNameWithoutExtension(currentCFInstancePath) + "_cleaned"
                                                    + fileExt + (fileExt.Equals(".pdf") ? ".jpeg" : ""));

            //Show the document viewer if there is no one open
            if (documentViewerWindow == null)
            {
                // ShowViewer returns null when the viewer could not be built; the error popup has
                // already been shown, so the handler simply stops.
                currentCFInstancePath = ShowViewer(null, currentCFInstancePath);
                if (currentCFInstancePath == null)
                    return;

                // The window is looked up again because ShowViewer does not hand back the dialog
                // it opened.
                documentViewerWindow = Application.Current.Windows
                                                .OfType<Window>()
                                                .FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
            }

            // The image and its OCR are reloaded only when the viewer shows another file, so
            // repeated double clicks on the same test file reuse what is already loaded.
            if ((((DocumentViewerImageDialog)documentViewerWindow.Content).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(currentCFInstancePath) == false)
            {
                DocumentViewerImageDialog documentViewerImageDialog = ((DocumentViewerImageDialog)documentViewerWindow.Content);
                DocumentViewerImageDialogViewModel documentViewerImageDialogViewModel = (DocumentViewerImageDialogViewModel)documentViewerImageDialog.DataContext;
                documentViewerImageDialogViewModel.ImgSrcPath = currentCFInstancePath;
                documentViewerImageDialogViewModel.Header = Path.GetFileName(currentCFInstancePath);
                documentViewerImageDialogViewModel.OcrResults = OcrResultHandler.LoadOcrResults(currentCFInstancePath, savePreviousOcr: true);
                documentViewerImageDialogViewModel.ShowImageCommand.Execute(null);
            }

            // The viewer is brought to front and fitted to width before the zones are set, so the
            // zones are drawn on the resized view.
            documentViewerWindow.Activate();
            ((DocumentViewerImageDialog)documentViewerWindow.Content).FitToWidthButton_Click(null, null);
            // Show the zone onto the document viewer
            List<SelectionZone> zones = [];

            // A null result list still clears the viewer, because an empty zone list is assigned
            // below.
            if (zoneResults is not null)
            {
                // Only the first result set of each item is drawn, with one zone per alternative.
                // Each zone carries the item name so it can be told apart in the viewer.
                for (int i = 0; i < zoneResults.Count; ++i)
                {
                    //Show a zone for each alternative
                    if (zoneResults[i].Results[0]?.Any() is true)
                        foreach (IAlternative alternativeResult in zoneResults[i].Results[0])
                        {
                            zones.Add(new SelectionZone(0, 0, alternativeResult) { ZoneName = zoneResults[i].Name });
                        }
                }
            }

            (((DocumentViewerImageDialog)documentViewerWindow.Content).DataContext as DocumentViewerImageDialogViewModel).Zones = zones;
        }


        /// <summary>
        /// ShowViewer
        /// </summary>
        /// <param name="result"></param>
        /// <param name="viewerImg"></param>
        /// <returns>null if an error happens. The path of the file if it's ok.</returns>
        private string ShowViewer(DataRowView result, string viewerImg)
        {
            // Any failure while loading OCR or building the document or dialog is reported as a
            // file that is neither a PDF nor an image.
            try
            {
                string refPath = viewerImg;
                //Load ocr if exists. Otherwise: nothing. The Viewer will "OCR" the document itself
                List<OcrResult> ocrResults = OcrResultHandler.LoadOcrResults(viewerImg, savePreviousOcr: true);
                WorkflowDocument document = new(Path.GetFileName(viewerImg), viewerImg);
                // This assumes the new document holds at least one media entry; if it holds none,
                // First throws and the catch below reports the error.
                document.Media.First().OcrResults = ocrResults;
                DocumentViewerImageDialogViewModel viewerDialogVM = new(new Alternative(),
                                                                        viewerImg,
                                                                        document,
                                                                        Path.GetFileName(refPath));
                // The first application window is used as owner, so the viewer stays above it.
                DocumentViewerImageDialog dialog = new()
                {
                    DataContext = viewerDialogVM,
                    Owner = Application.Current.Windows[0],
                };
                dialog.Show();
            }
            catch (Exception)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_DocumentViewer_Title, Properties.Resources.Message_Error_DocumentNotPDFOrImage);
                return null;
            }

            return viewerImg;
        }
    }
}
