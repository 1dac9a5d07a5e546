/*
 * Edits and tests a mail rule pattern tree. It relabels the five generic test fields as From, To,
 * Body, Subject and Attachments, and shows the rule pattern as the single root of a tree.
 * TestPattern turns the entered values into a mail ImportInfo and runs the selected pattern's
 * IsMatch on a background task. It then stores the result text and reports the elapsed time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CECommon.Structures;
using CECommon.Interfaces;
using CECommon;
using CECommonUI;
using CEImport.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;
using VeltaRio.Settings.Patterns;
using Telerik.Windows.Data;


namespace SolveRia
{
	public sealed class MailRulePatternsViewModel : BaseRulePatternsViewModel
	{
		private RadObservableCollection<PatternTreeViewModel<RulePatternTypes, RulePattern>> patternTreeViewItems;

		public MailRulePatternsViewModel(RulePattern pattern, RuleSettingsViewModel parent)
			: base(pattern, parent)
		{

			TestField1Label = SolveRia.Properties.Resources.Message_RuleSettings_From;
			TestField2Label = SolveRia.Properties.Resources.Message_RuleSettings_To;
			TestField3Label = SolveRia.Properties.Resources.Message_RuleSettings_Body;
			TestField4Label = SolveRia.Properties.Resources.Message_RuleSettings_Subject;
			TestField5Label = SolveRia.Properties.Resources.Message_RuleSettings_Attachments;

		}

		/// <summary>
		/// Created on first read; whenever the collection is empty a root node for RulePattern is
		/// added again, so readers always get one root.
		/// </summary>
		public RadObservableCollection<PatternTreeViewModel<RulePatternTypes, RulePattern>> PatternTreeViewItems
		{
			get
			{
				if (patternTreeViewItems == null)
				{
					patternTreeViewItems = new RadObservableCollection<PatternTreeViewModel<RulePatternTypes, RulePattern>>();
				}
				if (patternTreeViewItems.Count == 0)
				{
					patternTreeViewItems.Add(new PatternTreeViewModel<RulePatternTypes, RulePattern>(this, RulePattern, true));
				}

				return patternTreeViewItems;
			}
		}



		public string TestFrom
		{
			get
			{
				return TestField1Value;
			}
			set
			{
				TestField1Value = value;
			}
		}

		public string TestTo
		{
			get
			{
				return TestField2Value;
			}
			set
			{
				TestField2Value = value;
			}
		}

		public string TestBody
		{
			get
			{
				return TestField3Value;
			}
			set
			{
				TestField3Value = value;
			}
		}

		public string TestSubject
		{
			get
			{
				return TestField4Value;
			}
			set
			{
				TestField4Value = value;
			}
		}

		public string TestAttachments
		{
			get
			{
				return TestField5Value;
			}
			set
			{
				TestField5Value = value;
			}
		}

		/// <summary>
		/// async void, so the caller can't await it; the try blocks catch failures from the
		/// matching task. With no pattern selected it returns without changing TestResult.
		/// </summary>
		protected override async void TestPattern()
		{
			if (SelectedPattern == null)
			{
				return;
			}

			// The token goes to both Task.Run and IsMatch, and the source is disposed in finally
			// once the await has finished.
			var cts = new CancellationTokenSource();
			try
			{
				var info = new ImportInfo(ImportObjectTypes.Mail);

				if (!string.IsNullOrWhiteSpace(TestAttachments))
				{
					// Attachments are entered as names separated by ";" with empty entries
					// dropped, so "a.pdf;;b.docx" adds two child documents, each using its name
					// for both the first and second arguments.
					var TestAttachmentsList = TestAttachments.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (var testAttachment in TestAttachmentsList)
					{
						info.Children.Add(new WorkflowDocument(testAttachment, testAttachment, MailAttachmentTypes.Document));
					}
				}

				info.Body = TestBody;
				// The same test text serves as both the plain and the HTML body.
				info.BodyHtml = TestBody;
				info.From = TestFrom;
				info.Subject = TestSubject;
				info.To = TestTo;
				// The info is built as Mail, then its ObjectType is set to SingleMail before
				// matching.
				info.ObjectType = ImportObjectTypes.SingleMail;

				// Progress captures the synchronization context where it is created, so progress
				// messages are sent back through that context instead of on the worker thread.
				var progress = new Progress<ProgressMessage>(data =>
				{
					SendMessage(data);
				});

				var processStart = DateTime.Now;

				await Task.Run(() =>
				{
					TestResult = SelectedPattern.Pattern.IsMatch(info, false, progress, cts.Token, CECommon.Global.LoadedConfigId, null, false) ? SolveRia.Properties.Resources.Message_RuleSettings_PatternMatched : SolveRia.Properties.Resources.Message_Error_Rule_Settings_PatternMatched;
				}, cts.Token);

				var processEnd = DateTime.Now;
				// Elapsed time is truncated to whole seconds by the int cast, so 2.9 seconds
				// reports as 2.
				MessageHandler.SendMessage("Pattern test completed. Process time: " + (int)(processEnd - processStart).TotalSeconds + " seconds");
			}
			catch (OperationCanceledException)
			{
				MessageHandler.SendMessage("Task cancelled");
			}
			catch (Exception e)
			{
				TestResult = "Error: " + e.Message;
				MessageHandler.SendPopupError(SolveRia.Properties.Resources.Message_PatternTesting_Title, e.Message);
			}
			finally
			{
				cts.Dispose();
			}

			// Raised after the try so the view picks up success and error text alike; after a
			// cancellation TestResult is unchanged.
			OnPropertyChanged("TestResult");
		}
	}
}
