/*
 * Drives a lookup dialog grid whose first row is a SearchRow holding the user's criteria and whose
 * later rows are ResultRow objects returned by the caller's search delegate. Search reads the
 * non-blank cells of row 0 and keys each one by the matching GridHeader's BindingName. It runs the
 * delegate on a worker thread and then replaces every row after the first with the results.
 * Selecting a ResultRow enables SaveCommand, and Save copies that row's values into Results before
 * closing the window. Cells and headers are matched by index, so column i of every row corresponds
 * to GridHeaders[i].
 */
using CECommon.Structures;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CECommonUI
{

  public class FieldLookupDialogViewModel : Telerik.Windows.Controls.ViewModelBase

    {
        /// <summary>
        /// The action sent in from the lookup dialog caller to handle the search. It is
        /// passed a dictionary of field/value pairs and it must return a
        /// list of ResultRows.
        /// </summary>
        Func<Dictionary<string, string>, List<ResultRow>> searchAction;


        /// <summary>
        /// Column definitions in display order; header i supplies the BindingName used as the key
        /// for cell i of a row, both in Search and in LookupResult.
        /// </summary>
        public List<GridHeader> GridHeaders;

        /// <summary>
        /// Values used to prefill the search row; they are passed to SearchRow together with the
        /// header count.
        /// </summary>
        public List<string> InitialValues;


        public FieldLookupDialogViewModel(List<GridHeader> gridHeaders,
                                          List<string> initialValues,
                                          Func<Dictionary<string, string>, List<ResultRow>> searchAction,
                                          string header = "Lookup Dialog")
        {

            GridHeaders = gridHeaders;
            InitialValues = initialValues;
            this.searchAction = searchAction;

            Header = header;

            // The first item in the grid is the search row. This will allow the
            // user to input their options. The following rows will be the resulting
            // rows from the search.
            Items.Add(new SearchRow(gridHeaders.Count, initialValues));

            // Searches at once only when at least one prefilled value has non-whitespace text;
            // values ("", " ") skip the search, while ("", "42") start it. Search is async void,
            // so the constructor returns before any results arrive.
            if (initialValues.Any(p => !String.IsNullOrWhiteSpace(p)))
            {
                Search();
            }
        }
      
        /// <summary>
        /// Set by Save to the selected row's cell values; it stays null if the dialog closes
        /// without a saveable selection.
        /// </summary>
        public List<string> Results { get; set; }

        Telerik.Windows.Data.RadObservableCollection<BaseRow> items;
        /// <summary>
        /// Created lazily on first access; index 0 holds the SearchRow added by the constructor,
        /// and Search removes only the rows after it.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<BaseRow> Items 
        { 
            get
            {
                if (items == null)
                    items = new Telerik.Windows.Data.RadObservableCollection<BaseRow>();
                return items;
            }
        }

        BaseRow selectedItem;
        public BaseRow SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                // Re-queries CanSave so the save button follows the selection as it changes.
                SaveCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Builds a LookupResult object containing a dictionary
        /// of headers and corresponding strings.
        /// </summary>
        public LookupResult LookupResult
        {
            get
            {
                LookupResult lr = new LookupResult();
                for (int i = 0; i < SelectedItem.Results.Count; i++)
                {
                    lr.Results.Add(GridHeaders[i].BindingName, selectedItem.Results[i]);
                }
                return lr;
            }
        }

        string searchResult;
        public string SearchResult
        {
            get => searchResult;
            set
            {
                searchResult = value;
                OnPropertyChanged("SearchResult");
            }
        }

        public string Header
        {
            get => searchResult;
            set
            {
                searchResult = value;
                OnPropertyChanged("SearchResult");
            }
        }



        /// <summary>
        /// True only when something is selected and the selection is a ResultRow.
        /// </summary>
        public bool CanSave => SelectedItem != null && SelectedItem is ResultRow;

        Telerik.Windows.Controls.DelegateCommand saveCommand;
        public Telerik.Windows.Controls.DelegateCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // The command parameter is cast to RadWindow, so the view has to pass the
                    // dialog window as the CommandParameter for Save to set its DialogResult and
                    // close it.
                    saveCommand = new Telerik.Windows.Controls.DelegateCommand(p =>
                    {
                        Save((Telerik.Windows.Controls.RadWindow)p);
                    },
                    p => CanSave);
                }
                return saveCommand;
            }
        }

                Telerik.Windows.Controls.DelegateCommand searchCommand;
        public Telerik.Windows.Controls.DelegateCommand SearchCommand
        {
            get
            {
                if (searchCommand == null)
                {
                    // Always executable; Search itself reports in SearchResult when no criteria
                    // were entered.
                    searchCommand = new Telerik.Windows.Controls.DelegateCommand(p =>
                    {
                        Search();
                    },
                    p => true);
                }
                return searchCommand;
            }
        }


        async void Search()
        {
            List<ResultRow> results = null;
       
            try
            {
                SearchResult = "Searching...";
                // Build the dictionary of search terms.
                // The search dictionary contains key value pairs of
                // Header/BindingName pairs and the values to search with.
                var searches = new Dictionary<string, string>();
                // Builds the criteria from row 0: with BindingNames Id and Name and a search row
                // of ("", "Smith"), the dictionary becomes { Name: "Smith" }, and the blank cell
                // is left out.
                for (int i = 0; i < Items[0].Results.Count; i++)
                {
                    if (!String.IsNullOrWhiteSpace(Items[0].Results[i]))
                        searches.Add(GridHeaders[i].BindingName, Items[0].Results[i]);
                }

                // With no criteria the delegate is not called and the existing result rows are
                // left in place.
                if (searches.Count > 0)
                {
                    IsBusy = true;
                    BusyContent = "Loading records...";
                    // Runs the caller's search on a thread-pool thread so the UI is not blocked;
                    // when started from the UI thread, execution resumes there after the await, so
                    // the changes to Items below happen on that thread.
                    await Task.Run(() => results = searchAction.Invoke(searches));
                    IsBusy = false;

                    // Add the results.
                    // First clear the list.
                    for (int n = items.Count - 1; n > 0; n--)
                        Items.RemoveAt(n);

                    Items.AddRange(results);

                    // Subtracting one leaves out the search row: 25 returned rows make Items.Count
                    // 26, and the message reports 25.
                    SearchResult = "Search completed. Showing first " + (Items.Count - 1) + " results";
                }
                else
                    SearchResult = "No search values entered.";
                
            }
            catch (Exception exc)
            {
                // Exceptions from building the criteria or from the delegate land here and are
                // shown in the status text; IsBusy is reset here because the reset after the await
                // was skipped.
                SearchResult = "Search failed: " + exc.Message;
                IsBusy = false;
            }
        }

        protected void Save(RadWindow w)
        {
            // CanSave is checked again because Save can run without going through the command;
            // without a saveable selection the window still closes, but DialogResult is left
            // unset.
            if (CanSave)
            {
                Results = SelectedItem.Results;
                w.DialogResult = true;
            }
            w.Close();
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing)
                base.Dispose(true);
        }

        bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                // Raises the change notification only when the value actually changes.
                if (isBusy != value)
                {
                    isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        string busyContent;
        public string BusyContent
        {
            get => busyContent;
            set
            {
                if (busyContent != value)
                {
                    busyContent = value;
                    OnPropertyChanged("BusyContent");
                }
            }
        }

    }
}
