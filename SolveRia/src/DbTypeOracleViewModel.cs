/*
 * Edits and tests Oracle connection settings for a relational extraction source. A single
 * OracleConnectionStringBuilder is parsed from the saved connection string when the settings are
 * already of the Oracle type, and it is shared with the TNS and data source connection-type view
 * models. After each credential change made here, the builder's string is written back into the
 * settings. TestConnection opens a connection on a background task and, when tables are shown,
 * lists the schema's tables and views. It posts the result text, the table list and the parent's
 * database-valid flag back through the UI dispatcher. The test command is enabled only while the
 * builder has a data source.
 */
using CECommon;
using CECommon.Interfaces;
using SolveRia.Interfaces;
using Oracle.ManagedDataAccess.Client;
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
using CECommon.Structures;

namespace SolveRia
{
    public class DbTypeOracleViewModel : BaseDbTypeViewModel
    {
        /// <summary>
        /// Passed to both connection-type view models, which hold this same instance; the settings
        /// receive a copy of its ConnectionString after each change made in this class.
        /// </summary>
        private OracleConnectionStringBuilder builder;

        public DbTypeOracleViewModel(IRelationalDataBaseSettings dbSettings, RelationalDbTypes dbType, IRelationalDataBaseViewModel parent, bool showTables) : base(dbSettings, dbType, parent, showTables)
        {
            try
            {
                // Only a saved Oracle string is parsed; a string from another database type, or
                // one the builder rejects, leaves an empty builder instead.
                builder = dbSettings.DbType == RelationalDbTypes.Oracle ? new OracleConnectionStringBuilder(DbSettings.ConnectionString) : new OracleConnectionStringBuilder();
            }
            catch (Exception)
            {
                builder = new OracleConnectionStringBuilder();
            }

            // The order of these calls sets the order of the entries in ConnTypeViewModels.
            ConnTypeViewModels.Add(new DbTypeOracleConnTnsViewModel(DbSettings, OracleConnectionTypes.Tns, builder, parent));
            ConnTypeViewModels.Add(new DbTypeOracleConnDataSourceViewModel(DbSettings, OracleConnectionTypes.DataSource, builder, parent));
        }

        public string Name
        {
            get
            {
                return "Oracle";
            }
        }

        public string Prefix
        {
            // The settings must be a RelationalDatabase; otherwise the cast yields null and both
            // accessors throw NullReferenceException.
            get { return (DbSettings as VeltaRio.Settings.ExtractionTypes.RelationalDatabase).Prefix; }
            set 
            { 
                (DbSettings as VeltaRio.Settings.ExtractionTypes.RelationalDatabase).Prefix = value;
                OnPropertyChanged("Prefix");
            }
        }

        public DbTypeOracleConnBaseViewModel SelectedConnTypeViewModel
        {
            get 
            { 
                // Matches on the stored connection type; if no entry has that type, the result is
                // null.
                return ConnTypeViewModels.Find(i => i.Type == DbSettings.OracleConnectionType);
            }
            set
            {
                // A null value throws here, because the setter reads its Type before it stores
                // anything.
                DbSettings.OracleConnectionType = value.Type;
                OnPropertyChanged("SelectedConnTypeViewModel");
                TestConnectionCommand.InvalidateCanExecute();
            }
        }

        private List<DbTypeOracleConnBaseViewModel> connTypeViewModels;
        public List<DbTypeOracleConnBaseViewModel> ConnTypeViewModels
        {
            get
            {
                if (connTypeViewModels == null)
                {
                    connTypeViewModels = new List<DbTypeOracleConnBaseViewModel>();
                }
                return connTypeViewModels;
            }
        }

        public string OracleSchema
        {
            get { return DbSettings.OracleSchema; }
            set 
            { 
                DbSettings.OracleSchema = value;
                OnPropertyChanged("OracleSchema");
                TestConnectionCommand.InvalidateCanExecute();
            }
        }

        public string UserId
        {
            get
            {
                return builder.UserID;
            }
            set
            {
                builder.UserID = value;
                OnPropertyChanged("UserId");
                // Copied to the settings on each change, so the saved connection string keeps the
                // new user.
                DbSettings.ConnectionString = builder.ConnectionString;
                TestConnectionCommand.InvalidateCanExecute();
            }
        }

        public bool IsIntegratedSecurity
        {
            get
            {
                // A user ID of "/" marks integrated security; any other value, including an empty
                // one, counts as authentication.
                return builder.UserID.Equals("/");
            }
        }

        public bool IsAuthentication
        {
            get
            {
                return !IsIntegratedSecurity;
            }
        }

        public void SetIntegratedSecurity(bool isOn)
        {
            if (isOn)
            {
                builder.UserID = "/";
            }
            else
            {
                // Turning it off empties the user ID and leaves the builder's password as it is.
                builder.UserID = "";
            }
            DbSettings.ConnectionString = builder.ConnectionString;
            OnPropertyChanged("IsIntegratedSecurity");
            OnPropertyChanged("IsAuthentication");
            TestConnectionCommand.InvalidateCanExecute();
        }

        private DelegateCommand testConnectionCommand;
        public DelegateCommand TestConnectionCommand
        {
            get
            {
                if (testConnectionCommand == null)
                {
                    // The can-execute test is read again only when InvalidateCanExecute is called,
                    // which the UserId, OracleSchema, connection-type and integrated-security
                    // setters do after their changes.
                    testConnectionCommand = new DelegateCommand(p => TestConnection(), p => { return builder.DataSource.Length > 0; });
                }

                return testConnectionCommand;
            }
        }

        private void TestConnection()
        {
            MessageHandler.SendMessage("Connecting to Oracle...");
            ConnectionTestResult = "Connecting...";
            try
            {
                // The current selection is kept so it can be restored if the same name appears in
                // the new list.
                var lastSelected = SelectedTable;
                TablesList.Clear();

                IsBusy = true;
                // The test works on a copy of the builder, so its timeout is not written into the
                // saved settings.
                var testBuilder = new OracleConnectionStringBuilder(builder.ConnectionString);
                testBuilder.ConnectionTimeout = 15;
                // The connection and queries run off the UI thread, and every later change to
                // bound properties is sent back through the dispatcher.
                Task.Run(() => {
                    using (OracleConnection conn = new OracleConnection(testBuilder.ConnectionString))
                    {
                        try
                        {
                            conn.Open();
                            if (conn.State == ConnectionState.Open)
                            {
                                var tempList = new List<String>();

                                if (ShowTables)
                                {
                                    // A null schema binds DBNull, and OWNER = NULL is never true
                                    // in SQL, so no tables or views are listed without a schema.
                                    using (OracleCommand tablesCommand = new OracleCommand("SELECT DISTINCT OBJECT_NAME FROM ALL_OBJECTS WHERE OBJECT_TYPE = 'TABLE' AND OWNER = :owner ORDER BY object_name asc", conn))
                                    {
                                        tablesCommand.Parameters.Add(new OracleParameter("owner", (object)OracleSchema ?? DBNull.Value));
                                        using (OracleDataReader reader = tablesCommand.ExecuteReader())
                                            while (reader.Read())
                                            {
                                                tempList.Add(reader.GetOracleString(0).ToString());
                                            }
                                    }

                                    // Views are appended after the sorted tables in query order,
                                    // so the list is the tables from A to Z followed by the views.
                                    using (OracleCommand viewsCommand = new OracleCommand("SELECT VIEW_NAME FROM ALL_VIEWS WHERE Owner = :owner", conn))
                                    {
                                        viewsCommand.Parameters.Add(new OracleParameter("owner", (object)OracleSchema ?? DBNull.Value));
                                        using (OracleDataReader reader = viewsCommand.ExecuteReader())
                                            while (reader.Read())
                                            {
                                                tempList.Add(reader.GetOracleString(0).ToString());
                                            }
                                    }
                                }

                                // Invoke blocks the task until the list, selection, result and
                                // valid flag are set on the UI thread, so the connection is
                                // disposed only after that.
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    tempList.ForEach(p => TablesList.Add(p));
                                    OnPropertyChanged("TablesList");

                                    if (TablesList.Contains(lastSelected))
                                    {
                                        SelectedTable = lastSelected;
                                    }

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
                            // Errors from opening the connection or running the queries end here,
                            // and the driver's message is appended to the failure text.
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
                // Only errors raised before the task is queued reach this catch, such as when
                // copying the builder fails; failures inside the task are handled by the inner
                // catch.
                ConnectionTestResult = Resources.Message_Connection_Failed + ": " + ex.Message;
                if (Parent != null)
                {
                    Parent.IsDatabaseValid = false;
                }

                IsBusy = false;
            }
            finally
            {
                // Runs as soon as the task is queued, so it announces the Connecting text or an
                // early failure, not the final result.
                OnPropertyChanged("ConnectionTestResult");
            }
            // Also runs before the background test has finished.
            PreviewTableCommand.InvalidateCanExecute();
        }

        public override void PreviewTable()
        {
            // Unlike the other members, this does not check Parent, so a parent must be set before
            // a preview is requested.
            Parent.UpdateDataGrid();
        }

        /// <summary>
        /// Write-only: a view can pass a password in but cannot bind to read it back.
        /// </summary>
        public string Password
        {
            set
            {
                // Only a changed password rewrites the connection string and clears the parent's
                // valid flag, which in this class only a successful TestConnection sets back to
                // true.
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

        public override void UpdateView()
        {
            // Only the schema is announced again; the credentials and connection type bound here
            // are not.
            OnPropertyChanged("OracleSchema");
        }
    }
}
