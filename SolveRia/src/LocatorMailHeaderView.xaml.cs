/*
 * Code-behind for a WPF user control that tests mail header extraction and shows the found parts
 * on the test document. Double-clicking the results grid takes its file and document from the view
 * model's TestFileName and TestDocument, not from the clicked row. It reuses or opens the document
 * viewer in the same way as the invoice view, then shows zones for every result. Typing in a text
 * box asks the view model for matching patterns. Context menu, right-click and editor loading are
 * passed to the shared CommonEventHandler.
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
using VeltaRio.Settings.ExtractionTypes;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
	/// <summary>
	/// Interaction logic for LocatorMailHeaderView.xaml
	/// </summary>
	public partial class LocatorMailHeaderView : UserControl
	{
		public LocatorMailHeaderView()
		{
			InitializeComponent();
		}

		private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{	
			CommonEventHandler.HandlePreviewMouseWheel(sender, e);
		}
		
		/// <summary>
		/// On each change, the full current text of the box is passed to ShowMatchingPatterns on
		/// the DataContext cast to BaseFormatLocatorViewModel.
		/// </summary>
		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			(DataContext as BaseFormatLocatorViewModel).ShowMatchingPatterns((sender as TextBox).Text);
		}
		
		private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
		{			
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
		}

		private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			// Passes the grid the context menu is attached to, along with the menu and event, to
			// the shared handler.
			CommonEventHandler.GridContextMenu_Opening(DataContext, (sender as RadContextMenu).UIElement as RadGridView, sender as RadContextMenu, e);
		}
		
		private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
		}

		private void radGridViewResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// The selected row is not read here, so any double-click on the grid shows the same
			// test file.
			var model = DataContext as MailHeaderLocatorViewModel;
			
			var docViewer = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog);
		    var path = model.TestFileName;
		    
		    if (docViewer == null)
		    {
		       // The result argument is null because ShowViewer takes the document from the view
		       // model's TestDocument.
		       path = ShowViewer(null, path);

		       if (path == null)
		           return;

		       docViewer = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Content is DocumentViewerImageDialog); 
		    }

			var docDataContext = ((docViewer.Content as DocumentViewerImageDialog)?.DataContext as DocumentViewerImageDialogViewModel);

			// The image and OCR lines are reloaded only when the viewer holds a different path
			// than TestFileName.
			if (!docDataContext.ImgSrcPath.Equals(path))
			{
				var vm = ((docViewer.Content as DocumentViewerImageDialog)?.DataContext as DocumentViewerImageDialogViewModel);
				vm.ImgSrcPath = path;
				vm.Header = Path.GetFileName(path);
					
				vm.OcrResults = model.TestDocument?.Media[0].OcrResults.Where(p => p.ResultType == RecogResultTypes.LINE).ToList();
				vm.ShowImageCommand.Execute(null);
			}

			// Fit to width runs here and again after the zones are set, so the view is fitted both
			// before and after the zones change.
			docViewer.Activate();
			(docViewer.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);
			

			var zones = new List<SelectionZone>();

			// Zones are built from every result, not just the selected one, for each non-null
			// field. For example, two results that each have MailAddress and NamePart1 give four
			// zones, two of them named "MailAddress".
			foreach (var result in model.Results)
			{
				if (result.MailAddress!= null)
				{
					zones.Add(new SelectionZone(0, 0, result.MailAddress) { ZoneName = "MailAddress" });
				}
				if (result.NamePart1 != null)
				{
					zones.Add(new SelectionZone(0, 0, result.NamePart1) { ZoneName = "NamePart1" });
				}
				if (result.NamePart2 != null)
				{
					zones.Add(new SelectionZone(0, 0, result.NamePart2) { ZoneName = "NamePart2" });
				}
				if (result.NamePart3 != null)
				{
					zones.Add(new SelectionZone(0, 0, result.NamePart3) { ZoneName = "NamePart3" });
				}
			}


			((docViewer.Content as DocumentViewerImageDialog)?.DataContext as DocumentViewerImageDialogViewModel).Zones = zones;
			(docViewer.Content as DocumentViewerImageDialog).FitToWidthButton_Click(null, null);
			
		}
		 
        /// <summary>
        /// Opens the viewer for the view model's TestDocument at the given path, owned by the
        /// application's first window, and returns the path. It returns null after showing an error
        /// popup if anything throws.
        /// </summary>
        private string ShowViewer(IMailHeaderLocatorResult result, string viewerImg)
        {
	       
	        string editedImgPath;
	        try
	        {
		        var model = DataContext as MailHeaderLocatorViewModel;
		        
		        editedImgPath = viewerImg;
		        var documentViewerImageDialogViewModel =
			        new DocumentViewerImageDialogViewModel(new CECommon.Structures.Alternative(),
				        viewerImg, model.TestDocument, Path.GetFileName(editedImgPath));

		        var documentViewWindow = new DocumentViewerImageDialog
		        {
			        DataContext = documentViewerImageDialogViewModel,
			        Owner = Application.Current.Windows[0]
		        };

		        documentViewWindow.Show();
	        }
	        catch (Exception)

	        {
		        MessageHandler.SendPopupError(Properties.Resources.Message_DocumentViewer_Title,
			        Properties.Resources.Message_Error_DocumentNotPDFOrImage);

		        return null;
	        }

	        return viewerImg;
        }
        
	}
}
