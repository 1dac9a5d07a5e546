using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Telerik.Windows;
using Telerik.Windows.Controls;

using CECommon.Structures;

using CECommonUI;

using SolveRia.Properties;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorTableView.xaml
    /// </summary>
    public partial class LocatorTableView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Builds the table locator screen; grid columns are added from the view model's headers
        /// each time the data context or its headers change.
        /// </summary>
        public LocatorTableView()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.LocatorTableView_DataContextChanged;
        }

        #endregion

        #region EventHandling

        private void LocatorTableView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The columns are built again when the view model announces new headers, e.g. after
            // a test run with fields added or removed.
            if (e.OldValue is TableLocatorViewModel oldVm) oldVm.PropertyChanged -= this.Vm_PropertyChanged;
            if (e.NewValue is TableLocatorViewModel newVm) newVm.PropertyChanged += this.Vm_PropertyChanged;
            this.BuildColumns();
        }

        private void Vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "GridHeaders") this.BuildColumns();
        }

        private void BuildColumns()
        {
            var vm = this.DataContext as TableLocatorViewModel;
            this.radGridViewResults.Columns.Clear();
            if (vm is null) return;
            int i = 0;
            // Column i binds to Values[i], so the header order must match the order of the values
            // in each result row. Columns are cleared first, so each data context change builds
            // a single set of columns.
            foreach (GridHeader gridHeader in vm.GridHeaders)
            {
                GridViewDataColumn col = new GridViewDataColumn();
                col.DataMemberBinding = new Binding("Values[" + i + "]")
                {
                    Mode = BindingMode.TwoWay,
                };
                col.Header = gridHeader.Label;
                col.IsVisible = gridHeader.IsVisible;
                // Keeps hidden or narrow columns readable once shown; 100 is a minimum, not a
                // fixed width.
                col.MinWidth = 100;
                this.radGridViewResults.Columns.Add(col);
                i++;
            }
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void TextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            var vm = this.DataContext as BaseFormatLocatorViewModel;
            var textBox = sender as TextBox;
            vm.ShowMatchingPatterns(textBox.Text);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, this.DataContext, nameof(BaseLocatorViewModel.SelectedItemValue));
        }

        private void GridContextMenu_Opening(Object sender, RadRoutedEventArgs e)
        {
            RadContextMenu cm = sender as RadContextMenu;
            var editor = cm.UIElement as RadGridView;
            CommonEventHandler.GridContextMenu_Opening(this.DataContext, editor, cm, e);
        }

        private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var rgv = sender as RadGridView;
            var ar = rgv.SelectedItem as CECommon.Interfaces.IAlternative;
            if (ar is null) return;

            // find open document viewer
            var wnd = Application.Current.Windows.OfType<Window>()
                .FirstOrDefault(w => w.Content is DocumentViewerImageDialog);

            // The table locator shows results from the view model's test file, so every row opens
            // the same image.
            string viewerImg = (this.DataContext as BaseLocatorViewModel).TestFileName;

            // no document viewer found. open one
            if (wnd is null)
            {
                // ShowViewer returns null when the viewer could not be created, and the error
                // popup has already been shown then.
                viewerImg = ShowViewer(ar, viewerImg);

                if (viewerImg is null) return;

                // after opening the viewer
                wnd = Application.Current.Windows.OfType<Window>()
                    .FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
            }

            // avoid swapping to the same value.
            if (!((wnd.Content as DocumentViewerImageDialog).DataContext is DocumentViewerImageDialogViewModel vm0)
                || !vm0.ImgSrcPath.Equals(viewerImg))
            {
                var vm = (wnd.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel;
                vm.ImgSrcPath = viewerImg;
                vm.Header = System.IO.Path.GetFileName(viewerImg);
                // Only OCR-type results are passed on; a result without a document leaves
                // OcrResults null.
                vm.OcrResults = ar.Document?.Media.First().OcrResults.Where(
                    p => p.ResultType == CECommon.Structures.RecogResultTypes.OCR).ToList();
                vm.ShowImageCommand.Execute(null);
            }
            wnd.Activate();

            // A single zone for the double-clicked result replaces any zones shown before.
            List<SelectionZone> azoneList = new List<SelectionZone>()
            {
                new SelectionZone(0, 0, ar)
            };
            ((wnd.Content as DocumentViewerImageDialog).DataContext as DocumentViewerImageDialogViewModel).Zones = azoneList;
            (wnd.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);
        }

        private string ShowViewer(CECommon.Interfaces.IAlternative result, string viewerImg)
        {
            try
            {
                string path = viewerImg;

                DocumentViewerImageDialogViewModel vm = new DocumentViewerImageDialogViewModel(result, viewerImg, result.Document, System.IO.Path.GetFileName(path));
                var viewer = new DocumentViewerImageDialog();

                viewer.DataContext = vm;

                // The viewer is owned by the first application window, so it stays above it and
                // closes with it.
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

        private void TextBox_PreviewMouseRightButtonDown(Object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }
        #endregion
    }
}
