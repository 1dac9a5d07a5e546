/*
 * Code-behind for a grid of address-locator results, with most handlers passing the event and this
 * control's DataContext on to shared CommonEventHandler methods. Double-clicking a row opens a
 * document viewer, or reuses one found among the application's open windows. If the viewer shows a
 * different file, its view model gets the new path, header and OCR results. It then takes zones
 * from the result's alternatives and the page index from the row. ShowViewer builds the viewer the
 * first time and returns null on failure, which ends the double-click handling.
 */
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
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for LocatorAddressView.xaml
/// </summary>
public partial class LocatorAddressView : UserControl
{
    public LocatorAddressView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Handles the PreviewMouseWheel-event of the RadGridView
    /// and prevents selection updates during scrolling
    /// </summary>
    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }

    private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
    {
        CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
    }

    /// <summary>
    /// Handles opening of the grid's context menu.
    /// </summary>
    private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
    {
        CommonEventHandler.GridContextMenu_Opening(DataContext, (sender as RadContextMenu).UIElement as RadGridView, sender as RadContextMenu, e);
    }

    private void RadGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        var locatorModel = DataContext as AddressLocatorViewModel;
        DataRowView doubleClickedRow = ((RadGridView)sender).SelectedItem as DataRowView;
        // The row's position among the grid's Items is used as the index into
        // locatorModel.Results, so the grid's item order must match the Results order.
        var doubleClickedRowID = ((RadGridView)sender).Items.IndexOf(doubleClickedRow);

        if (doubleClickedRow != null)
        {
            // Any window whose Content is a DocumentViewerImageDialog is reused; FirstOrDefault
            // takes the first match when several exist.
            Window viewerWin = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
            string viewerImg = locatorModel.Results[doubleClickedRowID].FullPath;
            if (viewerWin == null)
            {
                // ShowViewer returns the same path on success, or null after it has shown an error
                // popup.
                viewerImg = ShowViewer(doubleClickedRow, viewerImg);
                //if viewerimg == null, it was not an image
                if (viewerImg == null)
                    return;

                // The lookup is repeated after the new viewer has been shown.
                viewerWin = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);

            }

            // The viewer reloads only when its current image path differs, so double-clicking the
            // same row again keeps the loaded image and OCR results.
            if (!(((viewerWin.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel)).ImgSrcPath.Equals(viewerImg))
            {
                DocumentViewerImageDialogViewModel xmlData = (viewerWin.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                xmlData.ImgSrcPath = viewerImg;
                xmlData.Header = Path.GetFileName(viewerImg);
                xmlData.OcrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                xmlData.ShowImageCommand.Execute(null);
            }
            viewerWin.Activate();
            (viewerWin.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);
            // Rebuilds the zone list from the clicked result's alternatives. Null entries are
            // skipped, and each zone is named by its DescriptionValue. The page index is then
            // parsed from the row's second column, and int.Parse throws if that value is not an
            // integer.
            List<SelectionZone> zones = new();
            List<IAlternative> altRes = locatorModel.Results[doubleClickedRowID].Alternatives;
            for (int i = 0; i < altRes.Count; i++)
            {
                if (altRes[i] == null)
                    continue;

                zones.Add(new SelectionZone(0, 0, altRes[i]) { ZoneName = altRes[i].DescriptionValue });
            }
            (viewerWin.Content as DocumentViewerImageDialog).DataContext.As<DocumentViewerImageDialogViewModel>().Zones = zones;
            (viewerWin.Content as DocumentViewerImageDialog).DataContext.As<DocumentViewerImageDialogViewModel>().PageIndex = int.Parse(doubleClickedRow.Row.ItemArray[1].ToString());

        }

    }

    private string ShowViewer(DataRowView result, string viewerImg)
    {
        try
        {
            string img = viewerImg;
            List<OcrResult> ocrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
            // The row's first column becomes the document's identifier, and the OCR results are
            // attached to its first media entry.
            WorkflowDocument doc = new(result[0].ToString(), viewerImg);
            doc.Media.First().OcrResults = ocrResults;

            DocumentViewerImageDialogViewModel VM = new(new Alternative(), viewerImg, doc, Path.GetFileName(img));

            DocumentViewerImageDialog DocSegViewerWindow = new()
            {
                DataContext = VM,
                //Extract the main application window to set its owner.
                Owner = Application.Current.Windows[0]
            };


            DocSegViewerWindow.Show();
            return viewerImg;
        }
        catch (Exception)
        {
            // Every exception raised while building or showing the viewer ends up here, and
            // control then falls through to return null.
            MessageHandler.SendPopupError(Properties.Resources.Message_DocumentViewer_Title, Properties.Resources.Message_Error_DocumentNotPDFOrImage);
        }

        return null;

    }

    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }
}
