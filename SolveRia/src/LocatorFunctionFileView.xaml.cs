/*
 * Drives a function-file locator view: text typed into a box is sent to the view model to show
 * matching patterns, and double-clicking a result opens or reuses one document viewer window
 * showing the result's file with its matched words outlined. The double-click path searches open
 * windows for a DocumentViewerImageDialog, creates one through ShowViewer when absent, searches
 * again, then updates the image, word-level OCR results and zones. Mouse-wheel, editor-load,
 * context-menu and right-click events go to shared handlers in CECommonUI.CommonEventHandler.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorFunctionFileView.xaml
    /// </summary>
    public partial class LocatorFunctionFileView : UserControl
    {
        public LocatorFunctionFileView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The DataContext must be a BaseFormatLocatorViewModel, otherwise vm is null and the
            // call fails; the whole text is passed on every change.
            var vm = DataContext as BaseFormatLocatorViewModel;
            vm.ShowMatchingPatterns((sender as TextBox).Text);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            CECommonUI.CommonEventHandler.GridContextMenu_Opening(DataContext, (sender as Telerik.Windows.Controls.RadContextMenu).UIElement as Telerik.Windows.Controls.RadGridView, sender as Telerik.Windows.Controls.RadContextMenu, e);
        }

        private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            LocatorFunctionFileResultViewModel? selectedObject = (sender as RadGridView).SelectedItem as LocatorFunctionFileResultViewModel;

            // Nothing happens when no row is selected or the selected row has no result.
            if (selectedObject?.Result != null)
            {
                Window docInfo = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);

                var DocName = selectedObject.Result.FileNameFull;
                if (docInfo == null)
                {
                    // A null return means ShowViewer already reported the error, so the handler
                    // stops.
                    DocName = ShowViewer(selectedObject.Result, DocName);
                    if (DocName == null) return;

                    docInfo = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }

                // The image and OCR data are reloaded only when the viewer currently shows another
                // path.
                if (!((docInfo.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(DocName))
                {
                    DocumentViewerImageDialogViewModel ctx = (docInfo.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                    ctx.ImgSrcPath = DocName;
                    ctx.Header = Path.GetFileName(DocName);
                    // Only word-level OCR results are kept; a result without a Document leaves
                    // OcrResults null, and First() throws if its media list is empty.
                    ctx.OcrResults = selectedObject.Result.Document?.Media.First().OcrResults.Where(p => p.ResultType == RecogResultTypes.Words)?.ToList();
                    ctx.ShowImageCommand.Execute(null);
                }

                docInfo.Activate();
                (docInfo.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);

                // Each matched word becomes one zone labelled with its own value, and fit-to-width
                // runs again after the zones are assigned.
                List<SelectionZone> selectionZones = new List<SelectionZone>();
                // MatchedWords is enumerated without a null check, so it must be non-null.
                foreach (var alt in selectedObject.Result.MatchedWords)
                {
                    selectionZones.Add(new SelectionZone(0, 0, alt) { ZoneName = alt.Value });
                }

                ((docInfo.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = selectionZones;
                (docInfo.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);
            }
        }

        /// <summary>
        /// Unlike the database view, the viewer is built on the result's existing Document without
        /// loading OCR from disk; any exception becomes an error popup and a null return, success
        /// returns the path unchanged.
        /// </summary>
        private string? ShowViewer(IFunctionFileLocatorResult result, string viewerImg)
        {
            try
            {
                string DocName = viewerImg;

                DocumentViewerImageDialogViewModel vm = new DocumentViewerImageDialogViewModel(new Alternative(), viewerImg, result.Document, Path.GetFileName(DocName));

                DocumentViewerImageDialog dialog = new DocumentViewerImageDialog();
                dialog.DataContext = vm;
                // The dialog is owned by the first window in the application's window collection.
                dialog.Owner = Application.Current.Windows[0];
                dialog.Show();
            }
            catch (Exception)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_DocumentViewer_Title, Properties.Resources.Message_Error_DocumentNotPDFOrImage);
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
