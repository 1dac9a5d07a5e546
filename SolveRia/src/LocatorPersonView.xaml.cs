/*
 * Code-behind for a person locator view that opens the document behind a double-clicked result row
 * in an image viewer. The handler finds an open DocumentViewerImageDialog or lets ShowViewer
 * create one. When the viewer holds another file, it loads the result's file and OCR results. It
 * then sets selection zones from the result's alternatives and the page to display. Wheel, loaded,
 * context-menu and right-click events are forwarded to the shared CECommonUI handlers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
    public partial class LocatorPersonView : UserControl
    {
        public LocatorPersonView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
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
            var viewModel = DataContext as PersonLocatorViewModel;
            var result = (sender as Telerik.Windows.Controls.RadGridView).SelectedItem as DataRowView;
            // The row position in the underlying table is used as the index into Results, so both must
            // stay in the same order.
            var index = result != null ? result.Row.Table.Rows.IndexOf(result.Row) : -1;

            if (result != null)
            {
                var viewerWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                // The file to show comes from FullPath of the matching result in the
                // PersonLocatorViewModel.
                var viewerImg = viewModel.Results[index].FullPath;

                if (viewerWindow == null)
                {
                    // A null return means creating the viewer failed and an error popup was shown,
                    // so nothing further is done.
                    if ((viewerImg = ShowViewer(result, viewerImg)) == null)
                    {
                        return;
                    }
                    viewerWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }

                // Reloading happens only when the viewer holds a different file, so rows from the
                // same document reuse the loaded image and OCR results.
                if (!((viewerWindow.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(viewerImg))
                {
                    var dial = (viewerWindow.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                    dial.ImgSrcPath = viewerImg;
                    dial.Header = System.IO.Path.GetFileName(viewerImg);
                    dial.OcrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                    dial.ShowImageCommand.Execute(null);
                }
                // The viewer is brought to the front and fitted to width on every double-click,
                // even when its image is unchanged.
                viewerWindow.Activate();
                (viewerWindow.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);

                List<SelectionZone> selectionZones = new List<SelectionZone>();

                var alternatives = viewModel.Results[index].Alternatives;
                // Every alternative becomes a zone at 0, 0 named by its DescriptionValue, and null
                // entries are skipped. The new list replaces the viewer's zones. PageIndex is then
                // parsed from the row's second column, which must hold an integer string, or
                // int.Parse throws a FormatException.
                for (int i = 0; i < alternatives.Count; i++)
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
                ((viewerWindow.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).PageIndex = int.Parse(result.Row.ItemArray[1].ToString());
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
