/*
 * Runs the suite's extraction settings over the suite's documents and reports one result row per
 * document. The settings are found through the suite's workflow and activity ids. Each file is
 * opened with its stored recognition results, given an empty result per normal field, extracted,
 * and turned into a row of field values plus a found/not-found status. Cancellation stops the
 * whole run, while an error in one file only marks that file's row as failed.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEImport;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using VeltaRio;
using VeltaRio.Settings;

namespace SolveRia
{
    public partial class TestDocumentsViewModel
    {
        /// <summary>
        /// Runs the suite's extraction activity on every document of the suite and sends the
        /// results table (TestResultsViewModel): a row per document with the file name, one column
        /// per field, the folder, IsMatching, IsValid ("document;field;..." with 1 found, -1 not
        /// found or failed), IsFoundMatch (filled by the results-file check) and the row's index.
        /// </summary>
        private void ProcessTestSuite()
        {
            TestSuiteModel suite = TestSuiteModel;
            Workflow workflow = ProfilesCollection.WorkflowProfiles.FirstOrDefault(p => p.Id.Equals(suite?.WorkflowId)) as Workflow;
            // This is null when the suite, workflow or activity is missing or the activity is not
            // an extraction, and the check below turns that into an error popup.
            ExtractionSettings settings = workflow?.Activities.FirstOrDefault(p => p.Id.Equals(suite.ActivityId))?.ActivitySettings as ExtractionSettings;
            if (settings == null)
            {
                MessageHandler.SendPopupError(Properties.Resources.TestSuiteDialog_Error_Title, Properties.Resources.TestSuiteDialog_Error_CannotLoadFile + ": " + TestSuiteFile);
                return;
            }
            // The suite's own field list is used when it has entries; when it is empty, every
            // normal extraction field of the settings is tested.
            List<string> fields = suite.Fields.Any() ? suite.Fields : settings.LoadAllExtractionFields().Where(p => p.FieldType == FieldTypes.Normal).Select(p => p.Name).ToList();

            var table = new DataTable();
            table.Columns.Add("File");
            fields.ForEach(p => table.Columns.Add(p));
            table.Columns.Add("CEDirectory");
            table.Columns.Add("IsMatching", typeof(bool));
            table.Columns.Add("IsValid");
            table.Columns.Add("IsFoundMatch");
            // The column order here must match the order of the values added to each row below.
            table.Columns.Add("IndexOrg", typeof(int));

            cts = new CancellationTokenSource();
            InitializeProgressWindow(true, "Executing test suite ...");
            try
            {
                var progress = new ConsoleProgress<ProgressMessage>(SendMessage);
                Extractor extractor = new Extractor(progress, 0, cts.Token);
                // The script is initialized once, and the same extractor is used for every file.
                extractor.InitializeScript(settings.Name, null, Global.LoadedConfigId);
                foreach (string file in suite.GetDocumentFiles())
                {
                    cts.Token.ThrowIfCancellationRequested();
                    progress.Report(new ProgressMessage(Path.GetFileName(file)) { Type = ProgressTypes.Message });
                    var values = new List<string>();
                    string status;
                    try
                    {
                        WorkflowDocument doc = TestHelper.OpenTestDocument(file);
                        // One empty result per normal field is added before extraction, and the
                        // values read back afterwards come from these results.
                        doc.ExtractionResults.Results.AddRange(settings.LoadAllExtractionFields().Where(p => p.FieldType == FieldTypes.Normal).Select(p => new ExtractionResult() { ExtractionField = p }));
                        // The document and the batch share this one-entry type list, which holds
                        // an unclassified type with an empty id.
                        doc.DocumentTypes.Add(new DocumentType("Unclassified") { Id = Guid.Empty });
                        BaseDocumentProcess batch = new BaseDocumentProcess(0, null)
                        {
                            Attachments = new List<WorkflowDocument>() { doc },
                            CurrentAssignedDocumentTypes = doc.DocumentTypes,
                            Info = new ImportInfo()
                        };
                        extractor.ExtractFieldsDocument(batch, doc, settings);
                        extractor.ExtractZoneFieldsDocuments(batch, settings);
                        OcrResultHandler.StoreOcrResults(doc);

                        // Fields are matched by name, ignoring case; a field with no result gives
                        // an empty value.
                        values = fields.Select(f => (doc.ExtractionResults.Results.FirstOrDefault(p => p.ExtractionField.Name.Equals(f, StringComparison.InvariantCultureIgnoreCase)) as ExtractionResult)?.Value ?? "").ToList();
                        List<string> found = values.Select(p => string.IsNullOrWhiteSpace(p) ? "-1" : "1").ToList();
                        // The first entry is -1 when any field is empty: values "x" and "" give
                        // "-1;1;-1".
                        status = (found.Contains("-1") ? "-1;" : "1;") + string.Join(";", found);
                    }
                    catch (OperationCanceledException)
                    {
                        // The exception is rethrown so that a cancellation ends the whole run
                        // instead of being recorded as a failed row.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        progress.Report(new ProgressMessage(ex.Message) { Type = ProgressTypes.Error });
                        values = fields.Select(p => "").ToList();
                        // A failed file counts every field as not found: with two fields the
                        // status is "-1;-1;-1".
                        status = "-1" + string.Concat(fields.Select(p => ";-1"));
                    }
                    // IsMatching starts as false and IsFoundMatch as empty. IndexOrg is the row
                    // count before this row is added, so rows are numbered from 0.
                    table.Rows.Add(new object[] { Path.GetFileName(file) }.Concat(values).Concat(new object[] { Path.GetDirectoryName(file), false, status, "", table.Rows.Count }).ToArray());
                }
                MessageHandler.SendMessage("Test suite completed: " + table.Rows.Count + " documents");
                MessageHandler.SendTestResults?.Invoke(table.DefaultView);
            }
            catch (OperationCanceledException)
            {
                // On cancellation, no results table is sent.
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                // The progress window runs on its own thread, so it is closed there.
                progWindow.Dispatcher.Invoke(progWindow.Close);
                // The token source is disposed once the window is closed, on every path out of the
                // run.
                cts.Dispose();
            }
        }
    }
}
