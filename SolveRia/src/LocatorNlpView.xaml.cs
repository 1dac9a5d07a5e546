/*
 * Code-behind for a locator view whose result grid opens matching documents in an image viewer.
 * Typing in a text box sends its text to the view model to show matching patterns. Double-clicking
 * a result row finds or creates a DocumentViewerImageDialog, loads that row's image and OCR
 * results into it, and draws the row's alternatives as zones. ShowViewer runs only when no viewer
 * is open, and its null return ends the double-click handling.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
    public partial class LocatorNlpView : UserControl
    {
        public LocatorNlpView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// The DataContext must be a BaseFormatLocatorViewModel and the sender a TextBox; otherwise
        /// a cast yields null and the call throws a NullReferenceException.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            (DataContext as BaseFormatLocatorViewModel).ShowMatchingPatterns((sender as TextBox).Text);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            CECommonUI.CommonEventHandler.GridContextMenu_Opening(DataContext, (sender as Telerik.Windows.Controls.RadContextMenu).UIElement as Telerik.Windows.Controls.RadGridView,
                sender as Telerik.Windows.Controls.RadContextMenu, e);
        }

        private void RadGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as NlpLocatorViewModel;
            var result = (sender as Telerik.Windows.Controls.RadGridView).SelectedItem as DataRowView;
            // The row's position in its DataTable is used as the index into Results, so the table
            // and Results must stay in the same order; -1 marks no selected row.
            var index = result != null ? result.Row.Table.Rows.IndexOf(result.Row) : -1;

            if (result != null)
            {
                var viewerWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                // The last entry of each Results item carries the document image path in its
                // Value.
                var viewerImg = viewModel.Results[index].Last().Value;

                if (viewerWindow == null)
                {
                    // When no viewer is open, a new one is created; a null return means it could
                    // not be shown, and an error popup has already been raised.
                    if ((viewerImg = ShowViewer(result, viewerImg)) == null)
                    {
                        return;
                    }
                    viewerWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }

                // The image, header and OCR results are reloaded only when the viewer holds a
                // different file, so double-clicking rows of the same document keeps the current
                // image.
                if (!((viewerWindow.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(viewerImg))
                {
                    var dial = (viewerWindow.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                    dial.ImgSrcPath = viewerImg;
                    dial.Header = System.IO.Path.GetFileName(viewerImg);
                    dial.OcrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                    dial.ShowImageCommand.Execute(null);
                }
                viewerWindow.Activate();
                (viewerWindow.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);

                List<SelectionZone> selectionZones = new List<SelectionZone>();

                var alternatives = viewModel.Results[index];
                // Count - 1 stops before the last entry, which holds the image path; with three
                // entries, zones are built from entries 0 and 1, and null entries are skipped.
                for (int i = 0; i < alternatives.Count - 1; i++)
                {
                    if (alternatives[i] != null)
                    {
                        selectionZones.Add(new SelectionZone(0, 0, alternatives[i])
                        {
                            ZoneName = (alternatives[i] as CECommon.Interfaces.IAlternative).DescriptionValue,
                        });
                    }
                }

                ((viewerWindow.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = selectionZones;
            }
        }

        /// <summary>
        /// Loads OCR results for the image, wraps it in a WorkflowDocument named by the row's first
        /// cell, and shows a new viewer dialog owned by the first application window. Any exception
        /// raises an error popup and returns null; on success the same path is returned.
        /// </summary>
        private string ShowViewer(DataRowView result, string viewerImg)
        {
            try
            {
                string imgDocPath = viewerImg;
                var ocrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                CECommon.Structures.WorkflowDocument workflowDocument = new CECommon.Structures.WorkflowDocument(result[0].ToString(), viewerImg);

                workflowDocument.Media.First().OcrResults = ocrResults;

                var window = new DocumentViewerImageDialog();
                DocumentViewerImageDialogViewModel viewModel = new DocumentViewerImageDialogViewModel(new CECommon.Structures.Alternative(), viewerImg, workflowDocument, System.IO.Path.GetFileName(imgDocPath));
                window.DataContext = viewModel;
                window.Owner = Application.Current.Windows[0];
                window.Show();
            }
            catch (System.Exception)
            {
                CECommonUI.MessageHandler.SendPopupError(SolveRia.Properties.Resources.Message_DocumentViewer_Title, SolveRia.Properties.Resources.Message_Error_DocumentNotPDFOrImage);
                return null;
            }
            return viewerImg;
        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }
    }
}
