using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CECommon.Structures;

namespace SolveRia;

/// <summary>
///   Interaction logic for TestResultsView.xaml
/// </summary>
public partial class TestResultsView
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="TestResultsView"/> class.
    /// </summary>
    public TestResultsView()
    {
        InitializeComponent();
    }

    // Check if item can be previewed
    private void RadGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Find out which result was clicked on => cell selection mode, cell selection is null if clicked on non-cell element
        DataRowView? result = (DataRowView?)((RadGridView)sender).SelectedItem;
        // The selection is null when the double click did not land on a cell.
        if (result == null)
        {
            return;
        }

        // The last column holds the case number; parsing throws if it is not an integer.
        int caseNumber = int.Parse(result.Row[result.Row.Table.Columns.Count - 1].ToString());

        if (result != null)
        {
            // Get DocumentViewerImageDialog - our own version of a single page image viewer
            Window? viewer = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
            string viewerDocument = "";

            // A first column named Confidence marks the step view, which shows the locator's
            // single test file.
            if (result.Row.Table.Columns[0].ColumnName.Equals("Confidence")) // if in step view
            {
                viewerDocument = (DataContext as BaseLocatorViewModel).TestFileName;
            }
            else // if in case view
            {
                // In case view the folder sits five columns from the end and the file name in
                // column 0; for example, with ten columns the folder is read from column 5.
                viewerDocument = Path.Combine(result[result.Row.Table.Columns.Count - 5].ToString(), result[0].ToString());
            }

            // Only one viewer window is kept; later double clicks reuse it.
            if (viewer == null) // If no viewer exists yet, display a new one with a specific title
            {
                viewerDocument = ShowViewer(result, viewerDocument);
                // ShowViewer returns null when the document could not be opened, with the error
                // already shown.
                if (viewerDocument == null)
                {
                    return;
                }

                // Workaround to get the viewer window
                viewer = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
            }

            // Show the new image
            if ((viewer.Content as DocumentViewerImageDialog)?.DataContext is DocumentViewerImageDialogViewModel vm && vm.ImgSrcPath.Equals(viewerDocument) == false)
            {
                // Reloads only when the path differs, so a repeated double click keeps the current
                // image and overlays.
                vm.ImgSrcPath = viewerDocument;
                vm.Header = Path.GetFileName(viewerDocument);

                // If there are OCR results for this image (from the test suite result document), write them on the image
                vm.OcrResults = OcrResultHandler.LoadOcrResults(viewerDocument, true);
                vm.ShowImageCommand.Execute(null);
            }

            // Bring viewer window to front
            viewer.Activate();

            // Set zoom
            (viewer.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);

            // Clear zones
            List<SelectionZone> zones = new();
            ((viewer.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = zones;
        }
    }

    // Opens the single-image viewer 
    private string ShowViewer(DataRowView result, string viewerImg)
    {
        // Get image name
        try
        {
            // Opens a new viewer owned by the first application window, with OCR results from the
            // test suite attached to the first page.
            string imgName = viewerImg;

            // If there are OCR results for this image (from the test suite result document), write them on the image
            List<OcrResult>? ocrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);

            WorkflowDocument testDoc = new(result[0].ToString(), viewerImg);

            testDoc.Media.First().OcrResults = ocrResults;

            DocumentViewerImageDialogViewModel vm = new(new Alternative(), viewerImg, testDoc, Path.GetFileName(imgName));
            DocumentViewerImageDialog viewer = new()
            {
                DataContext = vm,
                Owner = (ContentControl)Application.Current.Windows[0]
            };

            viewer.Show();
        }
        catch (Exception)
        {
            // Any failure while building the document is reported as a file that is neither PDF
            // nor image.
            CECommonUI.MessageHandler.SendPopupError.Invoke(Properties.Resources.Message_DocumentViewer_Title, Properties.Resources.Message_Error_DocumentNotPDFOrImage);
            return null;
        }

        return viewerImg;
    }

    // Select which columns to show/hide and which to display in minimal width (only the arrow column for filtering shows)
    private void radGridViewResults_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
    {
        // Hide certain columns from the result view
        if (e.Column.Header.Equals("IsValid") || e.Column.Header.Equals("CEDirectory") || e.Column.Header.Equals("IsMatching") || e.Column.Header.Equals("IsFoundMatch")
            || e.Column.Header.Equals("IndexOrg"))
        {
            // Helper columns are hidden and get no cell style.
            e.Column.IsVisible = false;
            return;
        }

        // Visible columns take the cell style selector from the grid resources.
        e.Column.CellStyleSelector = radGridViewResults.Resources["selector"] as StyleSelector;
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
    }
}
