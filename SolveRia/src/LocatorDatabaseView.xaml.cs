/*
 * Shows locator result rows in a Telerik grid and, on double-click, opens or reuses one document
 * viewer window for the row's document and outlines that row's field alternatives on it. The
 * double-click handler first looks for an open window whose content is a
 * DocumentViewerImageDialog. Only when none exists does ShowViewer create one, after which the
 * handler searches the window list again to obtain it. Image and OCR data are reloaded only when
 * the viewer shows a different path, while the zones are rebuilt on every double-click. Column
 * generation hides bookkeeping columns and styles the rest.
 */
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
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorDatabaseView.xaml
    /// </summary>
    public partial class LocatorDatabaseView : UserControl
    {
        public LocatorDatabaseView()
        {
            InitializeComponent();
        }

        private void LocatorDatabaseView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void RadGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DatabaseLocatorViewModel ctx = DataContext as DatabaseLocatorViewModel;
            DataRowView? row = (sender as RadGridView).SelectedItem as DataRowView;
            if (row == null) return;
            // The last column of the row's table holds the key into DatabaseLocator.Results, read
            // as text and converted, so a non-numeric value throws here; with 8 columns, for
            // example, the key comes from index 7.
            int id = System.Convert.ToInt32(row.Row[row.Row.Table.Columns.Count - 1].ToString());
            // fields is null when the result entry is null, and the zone list then stays empty.
            List<VeltaRio.Settings.ExtractionTypes.LocalDbDataField>? fields = ctx.DatabaseLocator.Results[id]?.Fields;

            if (row != null)
            {
                Window docInfo = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);

                // The table layout picks the document: a first column named Confidence means every
                // row refers to the view model's test file, otherwise the row's fifth-from-last
                // column is the directory and column 0 the file name, e.g. with 10 columns the
                // directory is read from index 5.
                string DocName = "";
                //NOTE: This is for locator results viewer
                if (row.Row.Table.Columns[0].ColumnName.Equals("Confidence"))
                    DocName = (DataContext as BaseLocatorViewModel).TestFileName;
                //NOTE: This is for locator matrix viewer
                else
                    DocName = Path.Combine(row[row.Row.Table.Columns.Count - 5].ToString(), row[0].ToString());

                if (docInfo == null)
                {
                    DocName = ShowViewer(row, DocName);
                    // ShowViewer has already shown an error popup when it returns null, so the
                    // handler just stops.
                    if (DocName == null) return;

                    // ShowViewer does not return the window, so the newly shown dialog is located
                    // by searching again.
                    docInfo = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }

                // Skipping the reload when ImgSrcPath already equals DocName avoids reloading the
                // image and OCR results for a document that is already on screen.
                if (!((docInfo.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).ImgSrcPath.Equals(DocName))
                {
                    DocumentViewerImageDialogViewModel ctx2 = (docInfo.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                    ctx2.ImgSrcPath = DocName;
                    ctx2.Header = Path.GetFileName(DocName);
                    ctx2.OcrResults = OcrResultHandler.LoadOcrResults(DocName, true);
                    ctx2.ShowImageCommand.Execute(null);
                }

                docInfo.Activate();
                (docInfo.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);

                // Field i of the result is labelled with DatabaseLocator.Fields[i].Name, so both
                // lists must share the same order; a field at index 2 with 3 alternatives yields 3
                // zones all named after Fields[2].
                List<SelectionZone> selectionZones = new List<SelectionZone>();
                if (fields != null)
                {
                    for (int i = 0; i < fields.Count; i++)
                    {
                        if (fields[i].Alternatives?.Any() == true)
                        {
                            foreach (var alt in fields[i].Alternatives)
                                selectionZones.Add(new SelectionZone(0, 0, alt) { ZoneName = ctx.DatabaseLocator.Fields[i].Name });
                        }
                    }
                }

                ((docInfo.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = selectionZones;
            }
        }

        /// <summary>
        /// Loads OCR results for the file, wraps it in a WorkflowDocument named after the row's
        /// first cell, attaches the OCR to its first media item and shows a non-modal viewer; any
        /// exception becomes an error popup and a null return, success returns the path unchanged.
        /// </summary>
        private string? ShowViewer(DataRowView result, string viewerImg)
        {
            try
            {
                string DocName = viewerImg;
                var ocrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                WorkflowDocument doc = new WorkflowDocument(result[0].ToString(), viewerImg);
                // First() throws when the document has no media; that failure is handled by the
                // catch below like any other.
                doc.Media.First().OcrResults = ocrResults;
                DocumentViewerImageDialogViewModel vm = new DocumentViewerImageDialogViewModel(new Alternative(), viewerImg, doc, Path.GetFileName(DocName));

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

        /// <summary>
        /// Five helper columns are hidden by matching their header against fixed names; every other
        /// generated column gets the "selector" style selector from the grid's resources.
        /// </summary>
        private void radGridViewResults_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            if (e.Column.Header.Equals("IsFound") ||
                e.Column.Header.Equals("CEDirectory") ||
                e.Column.Header.Equals("IsMatching") ||
                e.Column.Header.Equals("IsFoundMatch") ||
                e.Column.Header.Equals("IndexOrg"))
            {
                e.Column.IsVisible = false;
            }
            else
            {
                e.Column.CellStyleSelector = radGridViewResults.Resources["selector"] as StyleSelector;
            }
        }
    }
}
