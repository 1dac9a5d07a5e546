/*
 * Code-behind for a locator results view. Most events go either to shared handlers in
 * CommonEventHandler or to the view model in DataContext, which must be a
 * BaseFormatLocatorViewModel for text edits to work. Double-clicking a result row reuses an open
 * document viewer, or opens one through ShowViewer. A null return from ShowViewer stops the
 * double-click handler. Otherwise the handler loads the row's file when the viewer shows a
 * different one, brings the viewer forward and marks the clicked alternative as its only selection
 * zone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for FormatLocatorView.xaml
    /// </summary>
    public partial class FormatLocatorView : UserControl
    {
        public FormatLocatorView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Every text change passes the box's whole current text to ShowMatchingPatterns, so
        /// matching runs on each keystroke.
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
            // The grid handed on is the one the opening context menu is attached to, read from the
            // menu's UIElement.
            CommonEventHandler.GridContextMenu_Opening(this.DataContext, (sender as Telerik.Windows.Controls.RadContextMenu).UIElement as Telerik.Windows.Controls.RadGridView, sender as Telerik.Windows.Controls.RadContextMenu, e);
        }

        private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The selected row must be a LocatorFormatResultViewModel; with no selection or
            // another item type, result is null and the click does nothing.
            IAlternative? result = ((sender as Telerik.Windows.Controls.RadGridView).SelectedItem as LocatorFormatResultViewModel)?.Alternative;
            if (result != null)
            {
                // The viewer is found by scanning the application's open windows for one whose
                // content is a DocumentViewerImageDialog; only the first match is used.
                var dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                string? viewerImg = result.FileNameFull;
                if (dialog == null)
                {
                    // A null return means creating the viewer failed and an error popup has
                    // already been shown, so the handler stops here.
                    viewerImg = ShowViewer(result, viewerImg);
                    if (viewerImg == null)
                    {
                        return;
                    }
                    // ShowViewer does not return the window it opened, so the window list is
                    // searched again to get it.
                    dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }
                // The view model is replaced only when the viewer shows another path. With
                // scans\a.tif displayed, double-clicking a row for that same file keeps the
                // current view model and image. A row for scans\b.tif builds a new view model with
                // header "b.tif" and runs ShowImageCommand to load it. OCR results come from the
                // document's first media entry, filtered to OCR_RESULT_TYPE, and stay null when
                // Document is null.
                if (!((dialog.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(viewerImg))
                {
                    (dialog.Content as DocumentViewerImageDialog).DataContext = new DocumentViewerImageDialogViewModel(result, viewerImg, result.Document, Path.GetFileName(viewerImg))
                    {
                        Header = Path.GetFileName(viewerImg),
                        OcrResults = result.Document?.Media.First().OcrResults.Where(p => p.ResultType == RecogResultTypes.OCR_RESULT_TYPE).ToList()
                    };
                    ((dialog.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ShowImageCommand.Execute(null);
                }
                dialog.Activate();
                // Zones is set after any view model swap, so the single zone built from the
                // clicked alternative lands on the view model now in the dialog and replaces
                // earlier zones.
                var zones = new List<SelectionZone>
                    {
                       new SelectionZone(0,0, result)
                    };
                ((dialog.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = zones;
            }
        }

        /// <summary>
        /// Builds a viewer view model for the given path, sets Owner to
        /// Application.Current.Windows[0] and shows it. The method returns the path it was given;
        /// any exception raises an error popup and returns null.
        /// </summary>
        private string? ShowViewer(IAlternative result, string? viewerImg)
        {
            try
            {
                string? imgPath = viewerImg;
                DocumentViewerImageDialogViewModel viewModel = new(result, viewerImg, result.Document, Path.GetFileName(imgPath));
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
