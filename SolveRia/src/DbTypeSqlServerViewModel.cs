/*
 * Keeps a SQL Server connection string and the settings panel that edits it in sync. A
 * SqlConnectionStringBuilder parsed from DbSettings.ConnectionString is the single copy the panel
 * works on. Each changed field goes into the builder, the builder's text is written back to the
 * settings, and the parent is flagged as invalid. TestConnection opens a connection on a worker
 * task, can also list tables and views, and reports the result back on the UI thread, where it
 * sets the parent's valid flag. UpdateView goes the other way and reloads the builder from the
 * settings.
 */
using CECommon;
using CECommon.Interfaces;
using Microsoft.Data.SqlClient;
using SolveRia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using System.Threading.Tasks;
using CECommonUI;
using SolveRia.Properties;

namespace SolveRia
{
    /// <summary>
    /// View model for the SQL Server settings panel; every edit goes into the builder and is then
    /// copied into DbSettings.ConnectionString.
    /// </summary>
    public class DbTypeSqlServerViewModel : BaseDbTypeViewModel
    {
        /// <summary>
        /// Every getter reads from this builder, and every setter writes its ConnectionString back
        /// to DbSettings, so the saved string stays equal to what the panel shows.
        /// </summary>
        private SqlConnectionStringBuilder builder;

        /// <summary>
        /// The dbType, parent and showTables arguments are passed to the base class. The builder is
        /// built from the stored string whatever the dbType argument says.
        /// </summary>
        public DbTypeSqlServerViewModel(IRelationalDataBaseSettings dbSettings, RelationalDbTypes dbType, IRelationalDataBaseViewModel parent, bool showTables) : base(dbSettings, dbType, parent, showTables)
        {
            // Unlike the Oracle panel, the stored string is parsed here without a guard, so an
            // unreadable string makes the constructor throw.
            builder = new SqlConnectionStringBuilder(DbSettings.ConnectionString);
        }

        public string Name
        {
            get
            {
                return "SQL Server";
            }
        }

        public string DataSource
        {
            get
            {
                return builder.DataSource;
            }
            set
            {
                // Editing any connection field marks the parent database invalid until the next
                // successful test.
                if (!builder.DataSource.Equals(value))
                {
                    builder.DataSource = value;
                    OnPropertyChanged("DataSource");
                    // The builder is updated before its text is copied, so the saved string
                    // already holds the new server name.
                    DbSettings.ConnectionString = builder.ConnectionString;
                    if (Parent != null)
                    {
                        Parent.IsDatabaseValid = false;
                    }
                    // DataSource is part of the test command's CanExecute rule, so the command is
                    // refreshed after a change.
                    TestConnectionCommand.InvalidateCanExecute();
                }
            }
        }

        /// <summary>
        /// The user id is not part of the CanExecute rule, so this setter does not refresh the test
        /// command.
        /// </summary>
        public string UserId
        {
            get
            {
                return builder.UserID;
            }
            set
            {
                // Setting the same user id again changes nothing and raises no notification.
                if (!builder.UserID.Equals(value))
                {
                    builder.UserID = value;
                    OnPropertyChanged("UserId");
                    DbSettings.ConnectionString = builder.ConnectionString;
                    if (Parent != null)
                    {
                        Parent.IsDatabaseValid = false;
                    }
                }
            }
        }

        public string InitialCatalog
        {
            get
            {
                return builder.InitialCatalog;
            }
            set
            {
                if (!builder.InitialCatalog.Equals(value))
                {
                    builder.InitialCatalog = value;
                    OnPropertyChanged("InitialCatalog");
                    DbSettings.ConnectionString = builder.ConnectionString;
                    if (Parent != null)
                    {
                        Parent.IsDatabaseValid = false;
                    }
                    // InitialCatalog is part of the test's CanExecute rule, so the command must be
                    // refreshed after each change.
                    TestConnectionCommand.InvalidateCanExecute();
                }
            }
        }

        /// <summary>
        /// This is read-only here; it changes only through SetIntegratedSecurity, which raises this
        /// and IsAuthentication together.
        /// </summary>
        public bool IsIntegratedSecurity
        {
            get
            {
                return builder.IntegratedSecurity;
            }
        }

        public bool IsTrustServerCertificate
        {
            get
            {
                return builder.TrustServerCertificate;
            }
            set
            {
                // Only a real change rewrites the string and clears the valid flag; setting the
                // current value again does nothing.
                if (builder.TrustServerCertificate != value)
                {
                    builder.TrustServerCertificate = value;
                    DbSettings.ConnectionString = builder.ConnectionString;
                    OnPropertyChanged("IsTrustServerCertificate");
                    if (Parent != null)
                    {
                        Parent.IsDatabaseValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// This is always the opposite of IsIntegratedSecurity, so the two change together.
        /// </summary>
        public bool IsAuthentication
        {
            get
            {
                return !IsIntegratedSecurity;
            }
        }

        public void SetIntegratedSecurity(bool isOn)
        {
            // Nothing happens, and the database keeps its valid flag, if the value is already set.
            if (builder.IntegratedSecurity != isOn)
            {
                // For example, turning it on when it was off makes the builder add Integrated
                // Security=True to the string that is copied into the settings.
                builder.IntegratedSecurity = isOn;
                DbSettings.ConnectionString = builder.ConnectionString;
                OnPropertyChanged("IsIntegratedSecurity");
                OnPropertyChanged("IsAuthentication");
                if (Parent != null)
                {
                    Parent.IsDatabaseValid = false;
                }
            }
        }

        public Visibility InternalLookupVisibility
        {
            get
            {
                // The internal lookup button is shown only when the parent is a
                // BaseConfigurationViewModel.
                if (!(Parent is BaseConfigurationViewModel))
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        private DelegateCommand testConnectionCommand;
        public DelegateCommand TestConnectionCommand
        {
            get
            {
                if (testConnectionCommand == null)
                {
                    // SQL Server needs both a server and a database name before the test can run.
                    testConnectionCommand = new DelegateCommand(p => TestConnection(), p => { return builder.DataSource.Length > 0 && builder.InitialCatalog.Length > 0; });
                }

                return testConnectionCommand;
            }
        }

        /// <summary>
        /// Clears the table list, marks the panel busy and starts the test on a worker task, then
        /// returns at once. The outcome is applied later through the dispatcher.
        /// </summary>
        private void TestConnection()
        {
            MessageHandler.SendMessage("Connecting to Sql Server...");
            // The field is set here without a notification; the finally block raises it once the
            // task has started.
            ConnectionTestResult = "Connecting...";
            try
            {
                // The current selection is kept so it can be selected again if the same name is
                // listed after the test.
                var lastSelected = SelectedTable;
                TablesList.Clear();

                IsBusy = true;
                // Task.Run returns straight away. Exceptions thrown inside the task are handled by
                // its inner catch, not by the outer catch of this method.
                Task.Run(() => {
                    // ConnectTimeout is given in seconds and written to the shared builder, so the
                    // saved string will also carry 5.
                    builder.ConnectTimeout = 5;
                    using (SqlConnection conn = new SqlConnection(builder.ConnectionString))
                    {
                        try
                        {
                            conn.Open();
                            // If the connection opens but is not in the Open state, a plain
                            // failure message is shown with no exception text.
                            if (conn.State == ConnectionState.Open)
                            {
                                // Names are gathered on the worker and added to the bound list
                                // only inside the dispatcher call.
                                var tempList = new List<String>();

                                if (ShowTables)
                                {
                                    // Only base tables in the dbo schema are listed; tables in
                                    // other schemas are not shown.
                                    using (SqlDataReader reader = new SqlCommand("SELECT TABLE_NAME FROM information_schema.tables WHERE TABLE_TYPE='BASE TABLE' AND TABLE_SCHEMA = 'dbo'", conn).ExecuteReader())
                                        while (reader.Read())
                                        {
                                            tempList.Add(reader.GetSqlString(0).ToString());
                                        }

                                    // Views are taken from sys.views across every schema, unlike
                                    // the table query, which is limited to dbo.
                                    using (SqlDataReader reader = new SqlCommand("SELECT NAME FROM sys.views", conn).ExecuteReader())
                                        while (reader.Read())
                                        {
                                            tempList.Add(reader.GetSqlString(0).ToString());
                                        }
                                }

                                // Invoke blocks the worker until the UI thread has applied the
                                // list, the selection, the result and the busy flag.
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    tempList.ForEach(p => TablesList.Add(p));
                                    OnPropertyChanged("TablesList");

                                    // If the earlier name is not in the new list, SelectedTable is
                                    // not assigned here.
                                    if (TablesList.Contains(lastSelected))
                                    {
                                        SelectedTable = lastSelected;
                                    }

                                    // Success is reported even when ShowTables is false and no
                                    // names were read.
                                    ConnectionTestResult = Resources.Message_Connection_Successfull;
                                    if (Parent != null)
                                    {
                                        Parent.IsDatabaseValid = true;
                                    }

                                    IsBusy = false;
                                });
                            }
                            else
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    ConnectionTestResult = Resources.Message_Connection_Failed;
                                    if (Parent != null)
                                    {
                                        Parent.IsDatabaseValid = false;
                                    }

                                    IsBusy = false;
                                });
                            }
                        }
                        catch (Exception se)
                        {
                            // Errors from Open or from either query end up here, and their message
                            // is added to the failure text.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                ConnectionTestResult = Resources.Message_Connection_Failed + ": " + se.Message;
                                if (Parent != null)
                                {
                                    Parent.IsDatabaseValid = false;
                                }

                                IsBusy = false;
                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // This catch covers only failures on the calling thread before or while the task
                // starts, so it sets the fields directly without the dispatcher.
                ConnectionTestResult = Resources.Message_Connection_Failed + ": " + ex.Message;
                if (Parent != null)
                {
                    Parent.IsDatabaseValid = false;
                }

                IsBusy = false;
            }
            finally
            {
                // This raises the notification for the "Connecting..." text or the outer failure
                // text; results from the worker are set later.
                OnPropertyChanged("ConnectionTestResult");
            }
        }

        private DelegateCommand dbInternalLookupCommand;
        public DelegateCommand DbInternalLookupCommand
        {
            get
            {
                if (dbInternalLookupCommand == null)
                {
                    // The lookup can always run; it does not depend on any field being filled in.
                    dbInternalLookupCommand = new DelegateCommand(p => DBQuickLookup(), p => { return true; });
                }

                return dbInternalLookupCommand;
            }
        }

        private void DBQuickLookup()
        {
            // The dialog gets the saved connection string, which already holds every edit made in
            // this panel.
            DbInternalLookupDialogViewModel viewModel = new DbInternalLookupDialogViewModel(DbSettings.ConnectionString);
            DbInternalLookupDialog dialog = new DbInternalLookupDialog();
            // The dialog's owner is the first window the application opened, not necessarily the
            // window that is active.
            dialog.Owner = System.Windows.Application.Current.Windows[0];
            dialog.DataContext = viewModel;
            // ShowDialog blocks until the dialog closes, and its result is not used.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Parent is used without a null check here; the preview itself is loaded by the parent's
        /// UpdateDataGrid.
        /// </summary>
        public override void PreviewTable()
        {
            Parent.UpdateDataGrid();
        }

        /// <summary>
        /// The password can only be written: it is never read back to the panel, raises no
        /// notification and does not refresh the test command.
        /// </summary>
        public string Password
        {
            set
            {
                if (!builder.Password.Equals(value))
                {
                    builder.Password = value;
                    DbSettings.ConnectionString = builder.ConnectionString;
                    if (Parent != null)
                    {
                        Parent.IsDatabaseValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only DataSource and InitialCatalog are raised, so other bound fields such as UserId show
        /// the reloaded value only when they are read again.
        /// </summary>
        public override void UpdateView()
        {
            // The builder is re-read from the settings so that the panel shows values changed
            // elsewhere.
            builder.ConnectionString = DbSettings.ConnectionString;
            OnPropertyChanged("DataSource");
            OnPropertyChanged("InitialCatalog");
        }
    }
}
