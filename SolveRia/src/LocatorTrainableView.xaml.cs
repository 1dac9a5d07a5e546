/*
 * Code-behind for a result screen whose grid rows are DataRowView items. Most handlers pass their
 * event straight to CommonEventHandler or to the view model. Double-clicking a row shows that
 * row's image in a document viewer window. The row's position in its DataTable picks an entry of
 * the view model's Results: the last alternative in that entry carries the image path, and the
 * other alternatives become named zones. An open viewer is reused, ShowViewer creates one only
 * when none exists, and a viewer whose image path already matches is not reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows;
using Telerik.Windows.Controls;

using CECommonUI;

using SolveRia.Properties;
using CECommon.Structures;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorTrainableView.xaml
    /// </summary>
    public partial class LocatorTrainableView : UserControl
    {

        #region Constructors

        public LocatorTrainableView()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.LocatorTrainableView_DataContextChanged;
        }

        #endregion

        #region EventHandling

        private void LocatorTrainableView_DataContextChanged(
            object sender,
            DependencyPropertyChangedEventArgs e)
        {

            var vm = this.DataContext as TrainableLocatorViewModel;
        }
        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Each text change reruns the view model's pattern matching with the box's whole current
        /// text. This needs the data context to derive from BaseFormatLocatorViewModel.
        /// </summary>
        private void TextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            var vm = this.DataContext as BaseFormatLocatorViewModel;
            var textBox = sender as TextBox;
            vm.ShowMatchingPatterns(textBox.Text);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            // nameof ties this argument to the SelectedItemValue property, so renaming that
            // property updates the string passed to the shared handler.
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, this.DataContext, nameof(BaseLocatorViewModel.SelectedItemValue));
        }

        private void GridContextMenu_Opening(Object sender, RadRoutedEventArgs e)
        {
            RadContextMenu cm = sender as RadContextMenu;
            // The menu's UIElement is the control it was opened on. It is cast to RadGridView and
            // passed to the shared handler together with the data context.
            var editor = cm.UIElement as RadGridView;
            CommonEventHandler.GridContextMenu_Opening(this.DataContext, editor, cm, e);
        }

        private void RadGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var vm = this.DataContext as TrainableLocatorViewModel;
            var rgv = (sender as RadGridView);
            // When no row is selected, SelectedItem is not a DataRowView, dr is null and the
            // handler does nothing.
            var dr = rgv.SelectedItem as DataRowView;
            // The row position in the underlying table is used as the index into vm.Results, so
            // rows and results must stay in the same order.
            var index = dr is not null ? dr.Row.Table.Rows.IndexOf(dr.Row) : -1;
            if (dr is not null)
            {
                // find open document viewer
                var wnd = Application.Current.Windows.OfType<Window>()
                    .FirstOrDefault(w => w.Content is DocumentViewerImageDialog);

                // The last alternative of the row's result list carries the image path in its
                // Value. For a list of four entries, entry 3 is the path and entries 0 to 2 belong
                // to fields.
                string viewerImg = vm.Results[index].Last().Value;

                // no document viewer found. open one
                if (wnd is null)
                {
                    // ShowViewer returns the same path once the new viewer is shown, or null after
                    // an error popup. The null case ends the handler before any window lookup is
                    // used.
                    viewerImg = ShowViewer(dr, viewerImg);

                    if (viewerImg is null) return;

                    // after opening the viewer
                    wnd = Application.Current.Windows.OfType<Window>()
                        .FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
                }

                // avoid swapping to the same value.
                if (!((wnd.Content as DocumentViewerImageDialog).DataContext is DocumentViewerImageDialogViewModel vm0)
                    || !vm0.ImgSrcPath.Equals(viewerImg))
                {
                    var vm1 = (wnd.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                    vm1.ImgSrcPath = viewerImg;
                    // The header shows only the file name, so "scans\invoice1.tif" becomes
                    // "invoice1.tif".
                    vm1.Header = System.IO.Path.GetFileName(viewerImg);
                    vm1.OcrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                    // The command runs last, after the path, header and OCR results have been set.
                    vm1.ShowImageCommand.Execute(null);
                }
                // Activate brings the viewer to the front, whether it was just created or was
                // already open.
                wnd.Activate();
                (wnd.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);

                List<SelectionZone> zoneList = new List<SelectionZone>();
                List<CECommon.Interfaces.IAlternative> ar = vm.Results[index];
                // The loop stops before the last entry, which is the image path, so ar[i] lines up
                // with vm.Fields[i]. A null alternative gives no zone, but i still advances, so
                // later names stay matched. For example, [A, null, C, path] gives zone A named
                // Fields[0] and zone C named Fields[2].
                for (int i = 0; i < ar.Count - 1; i++)
                {
                    var tmp = ar[i];
                    if (tmp is not null)
                    {
                        zoneList.Add(new SelectionZone(0, 0, tmp)
                        {
                            ZoneName = vm.Fields[i].Name
                        });
                    }
                }
                ((wnd.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = zoneList;
            }
        }

        /// <summary>
        /// Builds a fresh viewer for the row. OCR results are loaded from the image path and
        /// attached to the first medium of a new WorkflowDocument made from the row's first column
        /// and the path. That document is passed in with an empty Alternative. Any exception shows
        /// an error popup and returns null instead of the path.
        /// </summary>
        private string ShowViewer(System.Data.DataRowView result, string viewerImg)
        {
            try
            {
                string path = viewerImg;
                List<OcrResult> ocrResults = OcrResultHandler.LoadOcrResults(viewerImg, true);
                var doc = new WorkflowDocument(result[0].ToString(), viewerImg);
                doc.Media.First().OcrResults = ocrResults;
                DocumentViewerImageDialogViewModel vm = new DocumentViewerImageDialogViewModel(new CECommon.Structures.Alternative(), viewerImg, doc, System.IO.Path.GetFileName(path));
                var viewer = new DocumentViewerImageDialog();

                viewer.DataContext = vm;

                // The viewer is owned by the first window in Application.Current.Windows, so WPF
                // keeps it above that window.
                viewer.Owner = (ContentControl)(Window)Application.Current.Windows[0];
                viewer.Show();
            }
            catch (Exception)
            {
                // tell the customer that the image is corrupt or does not exist or is not a PDF
                MessageHandler.SendPopupError.Invoke(Properties.Resources.Message_DocumentViewer_Title,
                    Properties.Resources.Message_Error_DocumentNotPDFOrImage);
                return null;
            }
            return viewerImg;
        }

        /// <summary>
        /// Forwards right-button presses on text boxes to the shared handler, together with the
        /// current data context.
        /// </summary>
        private void TextBox_PreviewMouseRightButtonDown(Object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }
        #endregion
    }
}
