/*
 * Draws a tree of WorkflowDocument objects as a top-down RadDiagram, with one shape per document
 * listing its document types and media file names, and an arrowed connection from its parent.
 * GenerateRadDiagram clears the diagram and resets the per-level horizontal offsets, then runs the
 * recursive GenerateDocumentShapes walk and fits the view. Selecting a shape hands its document to
 * the view model, and a hyperlink in a shape opens that document's first media file.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using SolveRia.Properties;

namespace SolveRia
{
	public partial class StructureLogDialog : RadWindow
	{
		/// <summary>
		/// Next x position for each tree depth, indexed by level. It is sized for depths 0 to 9 and
		/// recreated on each diagram build.
		/// </summary>
		private int[] offsetXArray;
		
		/// <summary>
		/// A 180 step with 140-wide shapes leaves a 40-pixel gap between neighbours, both across a
		/// level and between levels.
		/// </summary>
		private const int stepX = 180;
		private const int stepY = 180;
		
		private const int width = 140;
		private const int height = 140;

		public StructureLogDialog(StructureLogDialogViewModel vm)
		{
			this.InitializeComponent();
			this.DataContext = vm;
			
			vm.Dialog = this;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		internal void GenerateRadDiagram(List<CECommon.Structures.WorkflowDocument> docs)
		{
			// clear diagram
			diagram.Items.Clear();
			
			// reset x-offset array
			offsetXArray = new int[10];

			this.GenerateDocumentShapes(docs, diagram);
			diagram.AutoFit(new Thickness(100), true);
		}

		/// <summary>
		/// Places each document at its level's current x and at offsetY, then recurses into
		/// children one level and one stepY lower. Example: root A at (0,0), its children at
		/// (0,180) and (180,180), and the next root at (180,0). Each level packs left to right on
		/// its own, so children need not sit under their parent.
		/// </summary>
		private void GenerateDocumentShapes(List<CECommon.Structures.WorkflowDocument> Documents, RadDiagram diagram, int offsetY = 0, int level = 0, IShape parentShape = null)
		{
			foreach (var doc in Documents)
			{
				var shape = new RadDiagramShape 
				{
					Style = this.Resources["docNodeStyle"] as Style,
					Width = width,
					Height = height,
					Position = new System.Windows.Point(offsetXArray[level], offsetY),
					Content = new NodeData()
					{
						DocumentTypes = "* " + string.Join("\r\n * ", doc.DocumentTypes.Select(x => x.Name)),
						MediaTitle = $"Media({doc.Media.Count()}):",
						MediaFile = "* " + string.Join("\r\n * ", doc.Media.Select(x => Path.GetFileName(x.FileName))),
						FontColor = doc.Children.Any() ? new SolidColorBrush(Colors.Blue) : new SolidColorBrush(Colors.White),
						Document = doc
					},
					DataContext = doc
				};

				// Documents with children get black text on GhostWhite and a blue FontColor, while
				// leaves keep white FontColor, which tells branches from leaves.
				if (doc.Children.Any())
				{
					shape.Foreground = new SolidColorBrush(Colors.Black);
					shape.Background = new SolidColorBrush(Colors.GhostWhite);
				}

				if (parentShape != null)
				{
					var connection = new RadDiagramConnection
					{
						Source = parentShape,
						SourceConnectorPosition = "Bottom",
						Target = shape,
						TargetConnectorPosition = "Top",
						SourceCapType = CapType.None,
						TargetCapType = CapType.Arrow1
					};

					diagram.Items.Add(connection);
				}

				// The offset advances before recursing, so a later sibling still takes the next
				// free slot on this level after its children are placed.
				offsetXArray[level] += stepX;
				diagram.Items.Add(shape);

				if (doc.Children.Any())
				{
					this.GenerateDocumentShapes(doc.Children, diagram, offsetY + stepY, level + 1, shape);
				}
			}
		}
		
		/// <summary>
		/// A selection that is not a shape, such as a connection or nothing, sets SelectedDocument
		/// to null.
		/// </summary>
		private void diagram_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			(this.DataContext as StructureLogDialogViewModel).SelectedDocument = (this.diagram.SelectedItem as RadDiagramShape)?.DataContext as CECommon.Structures.WorkflowDocument;
		}

		private void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			var nodeData = (sender as Hyperlink).DataContext as NodeData;
			// Only the first media entry of the node's document is opened.
			var fileName = nodeData.Document.Media[0].FileName;

			if (File.Exists(fileName))
			{
				// UseShellExecute lets the operating system open the file with its associated
				// application.
				Process.Start(new ProcessStartInfo()
				{
					FileName = nodeData.Document.Media[0].FileName,
					UseShellExecute = true
				});
			}
			else
			{
				MessageHandler.SendPopupError(SolveRia.Properties.Resources.Message_FileLoad_Title, string.Format(SolveRia.Properties.Resources.Message_Error_FileDoesNotExist, fileName));
			}
		}
	}

	/// <summary>
	/// Content for one diagram shape: preformatted text lines, the text brush, and the document the
	/// hyperlink handler reads.
	/// </summary>
	public class NodeData 
	{
		public string DocumentTypes { get; set; }
		
		public string MediaTitle { get; set; }
		
		public string MediaFile { get; set; }
		
		public CECommon.Structures.WorkflowDocument Document { get; set; }
		
		public SolidColorBrush FontColor { get; set; }
	}
}
