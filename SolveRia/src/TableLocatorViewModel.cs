/*
 * Edits a table locator and test-runs it against a sample file. The Fields collection wraps the
 * locator's fields in view models, and its change handler writes each add or remove back to the
 * locator. The add, copy and remove context commands work through that handler. A test run loads
 * the file's OCR results, validates and executes the locator, then rebuilds GridHeaders and
 * DataRows from each field's results. Start and end locator properties read and write straight
 * through to the underlying TableLocator.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;
using Telerik.Windows.Data;
using VeltaRio.Settings.ExtractionTypes;
using Telerik.Windows.Controls;
using SolveRia.Properties;
using CECommonUI;
using System.Collections.Generic;
using CECommon.Structures;
using CECommon.Interfaces;
using CECommon;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using VeltaRio.Settings;

namespace SolveRia
{
    public class TableLocatorViewModel : BaseFormatLocatorViewModel
    {
        /// <summary>
        /// Created lazily by the Fields getter, which subscribes the change handler once and
        /// refills this same instance on every read.
        /// </summary>
        private RadObservableCollection<LocatorTableFieldViewModel> fields;
        private LocatorTableFieldViewModel selectedField;

        public List<GridHeader> GridHeaders;

        /// <summary>
        /// Keeps one instance for the view's lifetime; test runs clear and refill it rather than
        /// replacing it.
        /// </summary>
        private RadObservableCollection<CEDataRow> dataRows;

        public TableLocatorViewModel( BaseLocator locator ) : base( locator )
        {
            GridHeaders = new List<GridHeader>();
            // One grid column per field existing at construction; each test run builds the headers
            // again from the current fields.
            foreach ( ITableLocatorField field in ( Locator as TableLocator ).TableLocatorFields )
            {
                GridHeaders.Add( new GridHeader( field.Name, "Value" ) );
            }
        }

        public TableLocator TableLocator
        {
            get { return Locator as TableLocator; }
        }

        /// <summary>
        /// Only the first item of NewItems or OldItems is applied, so each add or remove is
        /// expected to carry a single item.
        /// </summary>
        private void Fields_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            switch ( e.Action )
            {
                case NotifyCollectionChangedAction.Add:
                    TableLocator.TableLocatorFields.Add( ( ( LocatorTableFieldViewModel )e.NewItems[ 0 ] ).TableLocatorField );
                    break;
                case NotifyCollectionChangedAction.Remove:
                    TableLocator.TableLocatorFields.Remove( ( e.OldItems[ 0 ] as LocatorTableFieldViewModel ).TableLocatorField );
                    break;
                // Reset is ignored so that clearing and refilling the collection in the Fields
                // getter never empties the locator's own field list.
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Replace and Move are not mirrored to the locator and fail here instead.
                    throw new Exception( "Unhandled tablelocator fields observablecollection action: " + e.Action.ToString() );
            }

            // Raises Name because adding or removing a field can affect the display name.
            OnPropertyChanged( "Name" );
        }

        /// <summary>
        /// Each read rebuilds the view models from TableLocator.TableLocatorFields, so instances
        /// held from an earlier read are not members of the result.
        /// </summary>
        public RadObservableCollection<LocatorTableFieldViewModel> Fields
        {
            get
            {
                if ( fields == null )
                {
                    fields = new RadObservableCollection<LocatorTableFieldViewModel>();
                    fields.CollectionChanged += Fields_CollectionChanged;
                }

                // Notifications stay suspended during the rebuild, so the Clear and Adds below do
                // not reach the locator through the change handler.
                fields.SuspendNotifications();
                fields.Clear();

                foreach ( ITableLocatorField field in TableLocator.TableLocatorFields )
                {
                    // The collection was just cleared, so this lookup only finds a field added
                    // earlier in this loop. A later locator field whose name matches ignoring case
                    // replaces that earlier view model, leaving one entry per name.
                    var fieldvm = fields.FirstOrDefault( p => p.Name.ToLower().Equals( field.Name.ToLower() ) );

                    if ( fieldvm != null )
                    {
                        fields.Remove( fieldvm );
                        fields.Add( new LocatorTableFieldViewModel( field, TableLocator.TableLocatorFields, this ) );
                    }
                    else
                    {
                        fields.Add( new LocatorTableFieldViewModel( field, TableLocator.TableLocatorFields, this ) );
                    }
                }

                fields.ResumeNotifications();

                return fields;
            }
        }

        public LocatorTableFieldViewModel SelectedField
        {
            get { return selectedField; }
            set
            {
                if ( selectedField != value )
                {
                    selectedField = value;
                    OnPropertyChanged( "SelectedField" );
                }
            }
        }

        public ILocator SelectedLocatorTableStart
        {
            get { return TableLocator.LocatorTableStart; }
            set
            {
                if ( TableLocator.LocatorTableStart != value )
                {
                    TableLocator.LocatorTableStart = value;
                    OnPropertyChanged( "SelectedLocatorTableStart" );
                }
            }
        }

        public ILocator SelectedLocatorTableEnd
        {
            get { return TableLocator.LocatorTableEnd; }
            set
            {
                if ( TableLocator.LocatorTableEnd != value )
                {
                    TableLocator.LocatorTableEnd = value;
                    OnPropertyChanged( "SelectedLocatorTableEnd" );
                }
            }
        }

        public ILocator SelectedLocatorLineItemStart
        {
            get { return TableLocator.LocatorLineItemStart; }
            set
            {
                if ( TableLocator.LocatorLineItemStart != value )
                {
                    TableLocator.LocatorLineItemStart = value;
                    OnPropertyChanged( "SelectedLocatorLineItemStart" );
                }
            }
        }

        /// <summary>
        /// Returns a new list on each read, with format locators sorted by Name.
        /// </summary>
        public List<BaseLocator> LocatorsList
        {
            get
            {
                return LocatorsCollection.FormatLocators.OrderBy( p => p.Name ).ToList();
            }
        }

        /// <summary>
        /// Cleanup goes to the base class only on an explicit dispose, not on a finalizer call.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            { base.Dispose( disposing ); }
        }

        protected internal void AddField()
        {
            TableLocatorField newField = new TableLocatorField();
            // Names are tried as "<New Field 1>", then "<New Field 1>" again, then "<New Field 2>"
            // and so on. The post-increment makes the first retry repeat the start value.
            int count = 1;
            newField.Id = Guid.NewGuid();
            newField.Name = "<New Field " + count + ">";

            // Each check reads Fields and so rebuilds it. The match is case-sensitive.
            while ( Fields.Any( p => p.Name.Equals( newField.Name ) ) )
            { newField.Name = "<New Field " + count++ + ">"; }

            // Uses the backing field, which the Fields read above has already created. Adding it
            // fires the change handler, which appends the new field to the locator.
            fields.Add( new LocatorTableFieldViewModel( newField, TableLocator.TableLocatorFields, this ) );
        }

        protected internal void CopyField()
        {
            if ( SelectedField != null )
            {
                // The copy starts with the selected field's name, so the loop always runs at least
                // once. For "Total", the first candidate is "Total - Copy1", then "Total - Copy2".
                TableLocatorField newField = ObjectCopier.Clone( SelectedField.TableLocatorField as TableLocatorField );
                int count = 1;
                string baseName = newField.Name;

                while ( Fields.Any( p => p.Name.Equals( newField.Name ) ) )
                { newField.Name = baseName + " - Copy" + count++; }

                // A fresh Id keeps the copy distinct from its source, since the clone carries the
                // original Id.
                newField.Id = Guid.NewGuid();

                fields.Add( new LocatorTableFieldViewModel( newField, TableLocator.TableLocatorFields, this ) );
            }
        }

        protected internal void RemoveField()
        {
            if ( SelectedField != null )
            {
                MessageHandler.SendMessage.Invoke( "Field removed: " + SelectedField.Name );
                // SelectedField may be an instance from an earlier rebuild of Fields, so the
                // current instance wrapping the same locator field is removed.
                fields.Remove( fields.FirstOrDefault( p => p.TableLocatorField == SelectedField.TableLocatorField ) );
            }
            // Tells the view to read Fields again, which rebuilds it from the locator after the
            // removal.
            OnPropertyChanged( "Fields" );
        }

        public RadObservableCollection<CEDataRow> DataRows
        {
            get
            {
                if ( dataRows == null )
                {
                    dataRows = new RadObservableCollection<CEDataRow>();
                }

                return dataRows;
            }
        }

        /// <summary>
        /// Runs the whole test on the calling thread. Every outcome closes the progress window,
        /// reports through MessageHandler and finally clears IsBusy.
        /// </summary>
        protected override void ProcessTestFile()
        {
            // The token is passed to Execute; an OperationCanceledException from the run is
            // reported as a cancellation rather than an error.
            var tokenSource = new CancellationTokenSource();

            try
            {
                var progress = new ConsoleProgress<ProgressMessage>( ( ProgressMessage data ) =>
                {
                    SendMessage( data );
                } );

                // Loading happens before the stopwatch starts, so the reported time covers only
                // validation and execution.
                var ocrResults = OcrResultHandler.LoadOcrResults( TestFileName, UseExistingRecogFiles );
                var stopwatch = new Stopwatch();
                var doc = new WorkflowDocument( Path.GetFileName( TestFileName ), TestFileName );
                // The locator reads the OCR results from the document's first media entry.
                doc.Media[ 0 ].OcrResults = ocrResults;

                stopwatch.Start();

                InitializeProgressWindow( true, "Executing locator ..." );

                var resultList = Locator.Validate();

                // Validation errors are joined into one exception, and the general handler below
                // shows them as an error popup before any execution.
                if ( resultList.Any() )
                {
                    throw new Exception( string.Join( Environment.NewLine, resultList.Select( p => p.ErrString ) ) );
                }

                Locator.Execute( null, new List<WorkflowDocument> { doc }, 0, progress, tokenSource.Token, false, ".*", null, false );

                progWindow.Dispatcher.Invoke( progWindow.Close );

                stopwatch.Stop();

                // Stores the document's OCR results after the run has finished with them.
                OcrResultHandler.StoreOcrResults( doc );

                // Headers are rebuilt from the current fields so that their order matches the row
                // values added below.
                GridHeaders.Clear();
                foreach ( ITableLocatorField field in TableLocator.TableLocatorFields )
                {
                    GridHeaders.Add( new GridHeader( field.Name, "Value" ) );
                }
                OnPropertyChanged( "GridHeaders" );

                DataRows.Clear();

                // Row count comes from the first field, none without fields; a field with fewer
                // results leaves its later cells empty.
                for ( int rowIndex = 0; rowIndex < ( TableLocator.TableLocatorFields.FirstOrDefault()?.Results.Count() ?? 0 ); rowIndex++ )
                {
                    CEDataRow row = new CEDataRow();

                    foreach ( ITableLocatorField field in TableLocator.TableLocatorFields )
                    {
                        // Values follow the order of TableLocatorFields, matching the GridHeaders
                        // rebuilt above.
                        row.Values.Add( field.Results.ElementAtOrDefault( rowIndex )?.Value );
                    }
                    DataRows.Add( row );
                }

                // Elapsed time is shown in seconds. For example, 2350 ms becomes 2.35.
                MessageHandler.SendPopupMessage.Invoke( Resources.Message_TestCompleted_Title, string.Format( Resources.Message_TestCompleted, stopwatch.ElapsedMilliseconds / 1000f ) );
            }
            catch ( AggregateException ae )
            {
                // The null check covers a failure before any progress window exists, such as an
                // error while loading OCR results.
                progWindow?.Dispatcher.Invoke( progWindow.Close );
                // Cancellation wrapped in an AggregateException is reported the same way as a
                // direct OperationCanceledException. Any other aggregate shows only its first
                // inner exception's message.
                if ( ae.InnerExceptions.Any( p => p is OperationCanceledException ) )
                {
                    MessageHandler.SendMessage( "Task cancelled" );
                }
                else
                {
                    MessageHandler.SendPopupError( Resources.Message_Error_ProcessingFile_Title, ae.InnerException.Message );
                }
            }
            catch ( OperationCanceledException )
            {
                progWindow?.Dispatcher.Invoke( progWindow.Close );
                MessageHandler.SendMessage( "Task cancelled" );
            }
            catch ( Exception ex )
            {
                progWindow?.Dispatcher.Invoke( progWindow.Close );
                MessageHandler.SendPopupError( Resources.Message_Error_ProcessingFile_Title, ex.Message );
            }
            finally
            {
                // Runs on success, error or cancellation, so the busy flag is always released.
                tokenSource.Dispose();
                IsBusy = false;
            }
        }

        /// <summary>
        /// The keys passed here are the ones RunContext switches on. REMOVE and COPY are enabled
        /// only while a field is selected.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add( new ContextMenuItem( "ADD", Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png" ) );
            ContextMenuItems.Add( new ContextMenuItem( "REMOVE", Resources.ContextMenu_Remove, RunContextCommand, SelectedField != null, "/SolveRia;component/Images/a.cancel.png" ) );
            ContextMenuItems.Add( new ContextMenuItem( "COPY", Resources.ContextMenu_Copy, RunContextCommand, SelectedField != null, "/SolveRia;component/Images/a.copy.png" ) );
        }

        protected override void RunContext( string param )
        {
            // Greedily removes everything from "FIELDS" up to the last "{". For example,
            // "FIELDS.x{y}" becomes "{y}". Keys without that pattern, such as "ADD", pass through
            // unchanged.
            string normalizedKey = Regex.Replace( param, @"FIELDS.*\{", "{" );

            // The key is compared in upper case, but the default branch receives normalizedKey in
            // its original case.
            switch ( normalizedKey.ToUpper() )
            {
                case "ADD":
                    AddField();
                    break;
                case "REMOVE":
                    RemoveField();
                    break;
                case "COPY":
                    CopyField();
                    break;
                default:
                    //Parameter is placeholder.
                    base.AddValueToField( normalizedKey );
                    break;
            }
        }
    }
}
