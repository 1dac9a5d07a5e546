/*
 * Lets the user run an ad hoc SELECT against the database named by a connection string and shows
 * the rows in a RadGridView that the command receives as its parameter. The command is always
 * enabled; the text check in CanRunQuery happens only when it runs, and every failure becomes a
 * popup.
 */
using CEActValidation;
using CECommonUI;
using Microsoft.Data.SqlClient;
using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class DbInternalLookupDialogViewModel : ViewModelBase
    {
        private DelegateCommand dbQuickLookupCommand;
        public DbInternalLookupDialogViewModel(string connectionString)
        {
            SQLSelectStatement = "";
            ConnectionString = connectionString;
        }
        public string SQLSelectStatement { get; set; }
        private string ConnectionString { get; set; }
        public DelegateCommand DBQuickLookupCommand
        {
            get
            {
                if (dbQuickLookupCommand == null)
                {
                    // The command parameter must be a RadGridView; the cast happens here, outside
                    // RunDBLookup's try block.
                    dbQuickLookupCommand = new DelegateCommand(p =>
                    {
                        RunDBLookup((RadGridView)p);
                    },
                    (e) => true);
                }
                return dbQuickLookupCommand;
            }
        }

        /// <summary>
        /// Tests the upper-cased text: it must start with SELECT and contain none of DELETE, INSERT
        /// or UPDATE anywhere. Leading spaces fail the first test, so " SELECT" is rejected, and
        /// column names count too: "select UpdatedAt from T" is rejected because "UPDATEDAT"
        /// contains UPDATE.
        /// </summary>
        private bool CanRunQuery
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SQLSelectStatement)) { return false; }
                if (!SQLSelectStatement.ToUpper().StartsWith("SELECT")) { return false; }
                if (SQLSelectStatement.ToUpper().Contains("DELETE") ||
                    SQLSelectStatement.ToUpper().Contains("INSERT") ||
                    SQLSelectStatement.ToUpper().Contains("UPDATE")) { return false; }
                return true;
            }
        }

        private void RunDBLookup(RadGridView r)
        {
            try
            {
                if (CanRunQuery)
                {
                    using (SqlConnection conn = new SqlConnection(ConnectionString))
                    {
                        conn.Open();
                        // The statement runs inside a transaction that is rolled back after the
                        // fill, so changes it made within that transaction are not committed.
                        using (SqlTransaction tx = conn.BeginTransaction())
                        using (SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(SQLSelectStatement, conn, tx)))
                        {
                            using (System.Data.DataTable dt = new System.Data.DataTable(""))
                            {
                                da.Fill(dt);
                                tx.Rollback();
                                // The grid is bound to the table's default view.
                                r.ItemsSource = dt.DefaultView;
                            }
                        }
                    }
                    
                }
                else
                {
                    MessageHandler.SendPopupError("Error executing query", "Only SELECT queries can be executed.");
                }

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Walks ex down to the innermost exception, so the popup shows that exception's
                // message rather than the outer one's.
                while (ex.InnerException != null)
                {
                    message += "\n\rInnerException: " + ex.InnerException?.ToString();
                    ex = ex.InnerException;
                }

                MessageHandler.SendPopupError("Error executing query", ex.Message);
            }

        }
    }
}
