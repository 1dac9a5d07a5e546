/*
 * Shows whatever arrives on MessageHandler.SendTestResults: an ExtractionResults object, a
 * DataView of test-suite rows, or plain text, clearing the other two. Visibility properties
 * derived from which value is set pick the panel the view shows. Two commands work on the DataView
 * rows. One counts documents flagged as problems. The other compares each row's field values with
 * a semicolon-separated results file named by the current test suite, and writes per-field match
 * codes back into the table.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class TestResultsViewModel : ViewModelBase
    {
        public TestResultsViewModel()
        {
            // Each payload pushed through SendTestResults replaces whatever this view model
            // currently shows.
            MessageHandler.SendTestResults += HandleResults;
        }

        /// <summary>
        /// A message that is neither type goes through an as-cast to string, so a non-string object
        /// ends up as null text. The derived properties are then re-announced because their values
        /// depend on the fields just changed.
        /// </summary>
        private void HandleResults(object msg)
        {
            if (msg is ExtractionResults) { 
                results = (ExtractionResults)msg;
                TextResult = null;
                DataList = null;
            }
            else if (msg is DataView dt)
            {
                results = null;
                TextResult = null;
                DataList = dt; 
            }
            else
            {
                results = null;
                DataList = null;
                TextResult = msg as String;
            }
            OnPropertyChanged("ExtractionResults");
            OnPropertyChanged("ExtractionResultsVisibility");
            OnPropertyChanged("TextResultsVisibility");
            OnPropertyChanged("TestSuiteVisibility");
        }

        private ExtractionResults results = null;

        public List<IExtractionResult> ExtractionResults
        {
            get
            {
                if (results != null)
                {
                    return results.Results;
                }
                else
                {
                    return null;
                }
            }
        }

        private DataView dataList = null;
        public DataView DataList
        {
            get
            {
                return dataList;
            }
            set
            {
                dataList = value;
                OnPropertyChanged("DataList");
            }
        }

        private string textResult;
        public string TextResult
        {
            get
            {
                return textResult;
            }
            set
            {
                textResult = value;
                OnPropertyChanged("TextResult");
            }
        }

        /// <summary>
        /// Text is the fallback panel, shown whenever neither extraction results nor a DataView is
        /// present, including when TextResult itself is null.
        /// </summary>
        public System.Windows.Visibility TextResultsVisibility
        {
            get
            {
                if (ExtractionResults == null && DataList == null)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public System.Windows.Visibility ExtractionResultsVisibility
        {
            get
            {
                if (ExtractionResults == null)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        public System.Windows.Visibility TestSuiteVisibility
        {
            get
            {
                if (DataList == null)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        private DelegateCommand showValidFieldsCommand;
        public DelegateCommand ShowValidFieldsCommand
        {
            get
            {
                if (showValidFieldsCommand == null)
                {
                    showValidFieldsCommand = new DelegateCommand(
                        p => ShowValidFields(),
                        p => true
                    );
                }
                return showValidFieldsCommand;
            }
        }

        private DelegateCommand processResultsFileCommand;
        public DelegateCommand ProcessResultsFileCommand
        {
            get
            {
                if (processResultsFileCommand == null)
                {
                    processResultsFileCommand = new DelegateCommand(
                        p => ProcessResultsFile(),
                        p => true
                    );
                }
                return processResultsFileCommand;
            }
        }

        /// <summary>
        /// Relies on the DataView's column layout with N columns: column N-4 holds a boolean flag,
        /// reset to false here, and column N-3 holds semicolon-separated info whose first item is
        /// "-1" for a problem document. For example, 12 rows with 3 problem rows report "Valid
        /// documents: 9 / 12".
        /// </summary>
        private void ShowValidFields()
        {
            int totalDocs = DataList.Table.Rows.Count;
            int documentValueFields = DataList.Table.Columns.Count;
            int cntProblemDocuments = 0;
            foreach(DataRow r in DataList.Table.Rows)
            {
                r[documentValueFields - 4] = false;
                string[] docInfo = r[documentValueFields - 3].ToString().Split(';');
                if(docInfo[0].Equals("-1"))
                {
                    cntProblemDocuments += 1;
                }
            }           
            MessageHandler.SendPopupMessage($"Test results - Show valid fields", $"Valid documents: {totalDocs-cntProblemDocuments} / {totalDocs}");
        }

        /// <summary>
        /// Uses the same layout with N columns. Column 0 is the document key, columns 1 to N-6 are
        /// field values compared against the results file, N-4 is the flag set true for matched
        /// rows, N-3 supplies the initial status and N-2 receives the comparison string. With N =
        /// 10, the fields are columns 1 to 4.
        /// </summary>
        private void ProcessResultsFile()
        {
            try
            {
                int cntTest = 0;
                int cntNotFound = 0;
                int cntFalsePos = 0;

                // Reading TestSuiteModel reloads the suite file, so the latest saved results file
                // path is used.
                string resultsFile = TestDocumentsViewModel.Instance.TestSuiteModel?.ResultsFile;
                if (string.IsNullOrWhiteSpace(resultsFile) || !System.IO.File.Exists(resultsFile))
                {
                    MessageHandler.SendPopupMessage("Missing results file", $"Results file not set or not found in the currently loaded testsuite file");
                    return;
                }
                var sLines = System.IO.File.ReadAllLines(resultsFile);
                // matches[i] is the header index of field column i+1, or -1 when the results file
                // has no column of that name (compared ignoring case).
                int[] matches = new int[DataList.Table.Columns.Count-6];
                var header = sLines[0].Split(';').ToList();
                for (int i = 1; i < DataList.Table.Columns.Count-5; i++)
                {                    
                    int ix = header.FindIndex(p => p.Equals(DataList.Table.Columns[i].ColumnName, StringComparison.InvariantCultureIgnoreCase));
                    matches[i-1] = ix;
                }

                foreach (DataRow r in DataList.Table.Rows)
                {                    
                    // A row matches the first line whose first field equals the row's key,
                    // ignoring case; the header line is included in this search.
                    string rMatch = sLines.FirstOrDefault(p => p.Split(';')[0].Equals(r[0].ToString(), StringComparison.InvariantCultureIgnoreCase));
                    if (rMatch != null)
                    {  
                        var resultFields = rMatch.Split(';');
                        string s = "";
                        var initVal = r[DataList.Table.Columns.Count - 3].ToString().Split(';')[0];
                        // For each field the code is 0 when the column is absent or the value
                        // blank, -1 on a mismatch and 1 on a case-insensitive match, so match,
                        // mismatch, missing gives "1;-1;0".
                        for (int i = 0; i < matches.Length; i++)
                        {
                            if (matches[i] == -1 || string.IsNullOrWhiteSpace(resultFields[matches[i]]))
                            {
                                s += i == 0 ? "0" : ";0";
                            }
                            else if (!resultFields[matches[i]].Equals(r[i + 1].ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                s += i == 0 ? "-1" : ";-1" ;
                            }
                            else
                            {
                                s += i == 0 ? "1" : ";1";
                            }
                        }

                        r[DataList.Table.Columns.Count - 4] = true;
                        // Stored with the initial status in front, so an initial status "1" with
                        // the example above gives "1;1;-1;0".
                        r[DataList.Table.Columns.Count - 2] = initVal+";"+s;
                        // A row counts as valid when no field mismatched; blank values and absent
                        // columns do not make it invalid.
                        if (!s.Contains("-1"))
                        {
                            cntTest++;
                        }                        
                        // Counted when a mismatch appears in a row whose initial status is not
                        // "-1", that is, one not already flagged as a problem.
                        if (s.Contains("-1") && !initVal.Equals("-1"))
                        {
                            cntFalsePos ++;
                        }
                    }
                    else
                    {
                        cntNotFound++;
                    }
                }
                
                // Invalid is total rows minus valid rows, so it also includes rows not found in
                // the results file.
                MessageHandler.SendPopupMessage("Test results - Show results file matching", sLines==null?null:$"Results: Documents: {DataList.Table.Rows.Count} - Valid: {cntTest} - Invalid: {DataList.Table.Rows.Count-cntTest} - Not in result set: {cntNotFound} - False positive documents: {cntFalsePos}");
            }
            catch(Exception ex)
            {
                // Any failure, such as a results line with fewer fields than a matched header
                // index, is shown as a popup instead of propagating.
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
            }
        }    
    }
}
