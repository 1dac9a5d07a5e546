/*
 * Code-behind for a class locator view. Text edits go to the BaseFormatLocatorViewModel in
 * DataContext, and the other events go to CommonEventHandler. Double-clicking a result row finds
 * or opens a document viewer window, loads the row's file when the viewer shows a different path,
 * then brings the window forward and applies fit-to-width. The viewer's view model is built with a
 * new, empty Alternative instead of the row's result, and no selection zones are set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using CECommon.Structures;
using CECommon.Interfaces;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorClassView.xaml
    /// </summary>
    public partial class LocatorClassView : UserControl
    {
        public LocatorClassView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Every text change sends the whole current text to ShowMatchingPatterns.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            (this.DataContext as BaseFormatLocatorViewModel).ShowMatchingPatterns((sender as TextBox).Text);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, this.DataContext, "SelectedItemValue");
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // The grid handed on is the one the context menu is attached to, read from the menu's
            // UIElement.
            CommonEventHandler.GridContextMenu_Opening(this.DataContext, (sender as Telerik.Windows.Controls.RadContextMenu).UIElement as Telerik.Windows.Controls.RadGridView, sender as Telerik.Windows.Controls.RadContextMenu, e);
        }

        private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The selected row must be a LocatorClassResultViewModel; otherwise result is null and
            // the double-click is ignored.
            IClassLocatorResult? result = ((sender as Telerik.Windows.Controls.RadGridView).SelectedItem as LocatorClassResultViewModel)?.Result;
            if (result != null )
            {
                // Only the first open window whose content is a DocumentViewerImageDialog is
                // reused.
                var dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                string? viewerImg = result.FileNameFull;
                if (dialog == null)
                {
                    // A null return means the viewer could not be created and an error popup was
                    // already shown, so nothing more is done.
                    viewerImg = ShowViewer(result, viewerImg);
                    if (viewerImg == null)
                    {
                        return;
                    }
                    // ShowViewer does not hand back the window it opened, so the window list is
                    // searched again.
                    dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }
                // The view model is rebuilt only when the viewer shows a different path. For
                // example, with a.tif open, a row for b.tif creates a view model headed "b.tif"
                // from the result's document and runs ShowImageCommand. OCR results are taken from
                // the first media entry, filtered to OCR_RESULT_TYPE, and are null when Document
                // is null.
                if (!((dialog.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(viewerImg))
                {
                    (dialog.Content as DocumentViewerImageDialog).DataContext = new DocumentViewerImageDialogViewModel(new Alternative(), viewerImg, result.Document, Path.GetFileName(viewerImg))
                    {
                        Header = Path.GetFileName(viewerImg),
                        OcrResults = result.Document?.Media.First().OcrResults.Where(p => p.ResultType == RecogResultTypes.OCR_RESULT_TYPE).ToList()
                    };
                    ((dialog.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ShowImageCommand.Execute(null);
                }
                // After activation, the dialog's fit-to-width handler is called twice with null
                // sender and null arguments, so that handler has to accept nulls.
                dialog.Activate();
                (dialog.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null,null);
                (dialog.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null,null);
            }
        }

        /// <summary>
        /// Creates and shows a viewer owned by Application.Current.Windows[0], with an empty
        /// Alternative and the class result's document. The method returns the given path on
        /// success; on any exception it shows an error popup and returns null.
        /// </summary>
        private string? ShowViewer(IClassLocatorResult result, string? viewerImg)
        {
            try
            {
                string? imgPath = viewerImg;
                DocumentViewerImageDialogViewModel viewModel = new(new Alternative(), viewerImg, result.Document, Path.GetFileName(imgPath));
                DocumentViewerImageDialog documentViewerDialog = new()
                {
                    DataContext = viewModel,
                    Owner = Application.Current.Windows[0]
                };
                documentViewerDialog.Show();
            }
            catch (Exception)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_DocumentViewer_Title, Properties.Resources.Message_Error_DocumentNotPDFOrImage);
                return null;
            }
#pragma warning disable CS8603, CS8624 // Possible null reference return.
            return viewerImg;
#pragma warning restore CS8603, CS8624 // Possible null reference return.
        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }
    }
}
