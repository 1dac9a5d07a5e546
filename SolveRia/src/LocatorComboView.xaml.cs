/*
 * Code-behind for a combination locator view. Double-clicks in the available and assigned lists
 * run the ComboLocatorViewModel's add and remove commands. Double-clicking a result row shows that
 * alternative's document in a document viewer window. The viewer is reused when one is open and
 * created by ShowViewer when not. Its view model is rebuilt only when it shows a different file,
 * and the clicked alternative becomes its only selection zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorComboView.xaml
    /// </summary>
    public partial class LocatorComboView : UserControl
    {
        public LocatorComboView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// The command runs with a null parameter; DataContext must be a ComboLocatorViewModel.
        /// </summary>
        private void AvailableLocators_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as ComboLocatorViewModel).AddAssignedCommand.Execute(null);
        }

        /// <summary>
        /// Same pattern as the available list, running the remove command with a null parameter.
        /// </summary>
        private void AssignedLocators_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as ComboLocatorViewModel).RemoveAssignedCommand.Execute(null);
        }

        private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Rows in this grid are IAlternative objects themselves, not wrapped in a result view
            // model; with no selection or another type, nothing happens.
            IAlternative? result = ((sender as Telerik.Windows.Controls.RadGridView).SelectedItem as IAlternative);
            if (result != null)
            {
                var dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                string? viewerImg = result.FileNameFull;
                if (dialog == null)
                {
                    // A null return means the viewer failed to open and the error was already
                    // shown, so the handler exits.
                    viewerImg = ShowViewer(result, viewerImg);
                    if (viewerImg == null)
                    {
                        return;
                    }
                    // The window is looked up again because ShowViewer returns only the path.
                    dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }
                // The view model is replaced only for a different path. With b.tif displayed and a
                // row for b.tif clicked, the image stays as is. A row for c.tif gets a new view
                // model headed "c.tif", with OCR results filtered to OCR_RESULT_TYPE from the
                // document's first media entry, and ShowImageCommand loads it.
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
                // Assigned after any swap, so this single zone goes to the view model now in the
                // dialog and replaces earlier zones.
                var zones = new List<SelectionZone>
                    {
                       new SelectionZone(0,0, result)
                    };
                ((dialog.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = zones;
            }

        }

        /// <summary>
        /// Creates and shows a viewer owned by Application.Current.Windows[0] for the alternative,
        /// returning the path on success; any exception shows an error popup and returns null.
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
    }
}
