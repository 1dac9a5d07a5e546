/*
 * Code-behind for a WPF user control that lists invoice locator results in a Telerik grid and
 * shows a chosen result on its source document. Double-clicking a row either reuses an open
 * document viewer window or opens one through ShowViewer. If the viewer shows a different file,
 * the row's file and its line-level OCR results are loaded into it. Each invoice field with a
 * located line then becomes a named selection zone that is handed to the viewer, which is then
 * fitted to width. Mouse wheel and editor loading are passed to the shared CommonEventHandler.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommon.Structures;
using CECommonUI;
using Telerik.Windows.Controls;

namespace SolveRia
{
	/// <summary>
	/// Interaction logic for LocatorInvoiceView.xaml
	/// </summary>
	public partial class LocatorInvoiceView : UserControl
	{
		 public LocatorInvoiceView()
		{
			InitializeComponent();
		}

		private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{	
			CommonEventHandler.HandlePreviewMouseWheel(sender, e);
		}
		
		/// <summary>
		/// Passes this control's DataContext and the property name "SelectedItemValue" to the
		/// shared loader, so the editor binds to the view model's selected value.
		/// </summary>
		private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
		{			
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
		}

	    private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
		    var grd = (RadGridView)sender;
		    // A selected item that is not a LocatorInvoiceResultViewModel, or has no Result,
		    // leaves res null and the double-click does nothing.
		    var res = (grd.SelectedItem as LocatorInvoiceResultViewModel)?.Result;

            if (res != null)
		    {
                // The viewer is found among the application's open windows by its content type, so
                // the first matching window is reused on later double-clicks.
                var docViewer = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
		        
                var path = res.FileNameFull;

                if (docViewer == null)
		        {
		            // ShowViewer returns the same path on success, or null after it has shown an
		            // error popup, in which case there is nothing more to do.
		            path = ShowViewer(res, path);

		            if (path == null)
		                return;

		           // ShowViewer does not return the window it opened, so the window is looked up
		           // again to get it.
		           docViewer = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog); 
		        }

			    var docDataContext = ((docViewer.Content as DocumentViewerImageDialog)?.DataContext as DocumentViewerImageDialogViewModel);

				// The image is reloaded only when the viewer holds another file, so
				// double-clicking rows from the same document keeps the loaded image and only
				// replaces the zones.
				if (!docDataContext.ImgSrcPath.Equals(path))
				{
					var vm = ((docViewer.Content as DocumentViewerImageDialog)?.DataContext as DocumentViewerImageDialogViewModel);
					vm.ImgSrcPath = path;
					vm.Header = Path.GetFileName(path);
					
					// Only LINE-type OCR results from the first media item are passed; if the
					// result has no Document, OcrResults is set to null.
					vm.OcrResults = res.Document?.Media[0].OcrResults.Where(p => p.ResultType == RecogResultTypes.LINE).ToList();
					vm.ShowImageCommand.Execute(null);
				}

			    docViewer.Activate();

			    // Each field whose value and Line are both non-null becomes a zone named after
			    // that field, in the order checked below. For example, a result with only Total
			    // and Currency located gives two zones, "Total" then "Currency".
			    var zones = new List<SelectionZone>();

			    if (res.Cost1?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.Cost1) { ZoneName = "Cost1" });
			    }

			    if (res.Cost2?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.Cost2) { ZoneName = "Cost2" });
			    }

			    if (res.Discount?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.Discount) { ZoneName = "Discount" });
			    }

			    if (res.InvoiceDate?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.InvoiceDate) { ZoneName = "InvoiceDate" });
			    }

			    if (res.InvoiceNumber?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.InvoiceNumber) { ZoneName = "InvoiceNumber" });
			    }

			    if (res.NetAmount0?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.NetAmount0) { ZoneName = "NetAmount0" });
			    }

			    if (res.NetAmount1?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.NetAmount1) { ZoneName = "NetAmount1" });
			    }

			    if (res.NetAmount2?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.NetAmount2) { ZoneName = "NetAmount2" });
			    }

			    if (res.NetAmount3?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.NetAmount3) { ZoneName = "NetAmount3" });
			    }

			    if (res.NetAmount4?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.NetAmount4) { ZoneName = "NetAmount4" });
			    }

			    if (res.TaxAmount1?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxAmount1) { ZoneName = "TaxAmount1" });
			    }

			    if (res.TaxAmount2?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxAmount2) { ZoneName = "TaxAmount2" });
			    }

			    if (res.TaxAmount3?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxAmount3) { ZoneName = "TaxAmount3" });
			    }

			    if (res.TaxAmount4?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxAmount4) { ZoneName = "TaxAmount4" });
			    }

			    if (res.TaxRate1?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxRate1) { ZoneName = "TaxRate1" });
			    }

			    if (res.TaxRate2?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxRate2) { ZoneName = "TaxRate2" });
			    }

			    if (res.TaxRate3?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxRate3) { ZoneName = "TaxRate3" });
			    }

			    if (res.TaxRate4?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxRate4) { ZoneName = "TaxRate4" });
			    }

			    if (res.TaxTotal?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.TaxTotal) { ZoneName = "TaxTotal" });
			    }

			    if (res.Total?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.Total) { ZoneName = "Total" });
			    }

			    if (res.SubTotal?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.SubTotal) { ZoneName = "SubTotal" });
			    }

			    if (res.Currency?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.Currency) { ZoneName = "Currency" });
			    }

			    if (res.InvoiceType?.Line != null)
			    {
			        zones.Add(new SelectionZone(0, 0, res.InvoiceType) { ZoneName = "InvoiceType" });
			    }

                ((docViewer.Content as DocumentViewerImageDialog)?.DataContext as DocumentViewerImageDialogViewModel).Zones = zones;
			  
			    (docViewer.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);
				
            }
		}


        /// <summary>
        /// Builds a viewer view model from a new Alternative, the file path, the result's Document
        /// and the file name as header, and shows it in a window owned by the application's first
        /// window. Any exception during construction or Show is caught and reported as a popup, and
        /// null tells the caller to stop.
        /// </summary>
        private string ShowViewer(CECommon.Interfaces.IInvoiceLocatorResult result, string viewerImg)
        {
	        string editedImgPath;
	        try
	        {
		        editedImgPath = viewerImg;
		        var documentViewerImageDialogViewModel =
			        new DocumentViewerImageDialogViewModel(new CECommon.Structures.Alternative(),
				        viewerImg, result.Document, Path.GetFileName(editedImgPath));

		        var documentViewWindow = new DocumentViewerImageDialog
		        {
			        DataContext = documentViewerImageDialogViewModel,
			        Owner = Application.Current.Windows[0]
		        };

		        // Show is non-modal, so control returns at once and the caller can find the open
		        // window and fill in its zones.
		        documentViewWindow.Show();
	        }
	        catch (System.Exception)

	        {
		        // Every failure is reported with the same message that the document is neither a
		        // PDF nor an image.
		        MessageHandler.SendPopupError(Properties.Resources.Message_DocumentViewer_Title,
			        Properties.Resources.Message_Error_DocumentNotPDFOrImage);

		        return null;
	        }

	        return viewerImg;
        }


	}
}
