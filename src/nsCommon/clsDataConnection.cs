/*
 * Runs SQL against one SQLite database file kept beside the application, through a single
 * connection that each instance owns. Nearly every method opens that connection, runs a statement,
 * a scalar query or an adapter fill, and closes it in a finally block, so no call leaves it open.
 * Failures are caught and turned into a return value of false, zero or an empty result rather than
 * thrown. ExecuteSQL runs a script file one line at a time on the same connection, and
 * OpenSQLiteConnection and CloseSQLiteConnection change the connection's state without running
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.SQLite;

namespace nsCommon
{
    public class clsDataConnection
    {
        private static string Application_StartupPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The file path is the base directory joined directly to the file name, with no separator
        /// added in between.
        /// </summary>
        public static string connectionstring = "Data Source=" + Application_StartupPath + "data.db" + ";Version=3;New=False;Compress=True;Password=YOUR_DB_PASSWORD;" ;
        /// <summary>
        /// Built from the static string when each instance is created, so changing connectionstring
        /// afterwards only affects instances created later.
        /// </summary>
        SQLiteConnection objConn = new SQLiteConnection(connectionstring);
        /// <summary>
        /// Returns true if the statement ran and false on any exception, including a failed Open.
        /// </summary>
        public bool ExeNonQuery(string strQuery)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(strQuery, objConn);
                objConn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                objConn.Close();
            }
        }

        /// <summary>
        /// Returns the row id of the last insert, or 0 if anything throws, because the variable is
        /// only assigned after the second query succeeds.
        /// </summary>
        public Int32 ExexcuteNonQuery(string strQuery)
        {
            int Int32_LastRowid = 0;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(strQuery, objConn);
                objConn.Open();
                cmd.ExecuteNonQuery();

                // The row id query runs on the same open connection as the statement, since
                // last_insert_rowid reports only inserts made on that connection.
                strQuery = "select last_insert_rowid()";
                cmd = new SQLiteCommand(strQuery, objConn);
                Int32_LastRowid = Convert.ToInt32(cmd.ExecuteScalar());

                return Int32_LastRowid;
            }
            catch (Exception ex)
            {
                return Int32_LastRowid;
            }
            finally
            {
                objConn.Close();
            }
        }

        /// <summary>
        /// Returns true when the connection was already open as well as when this call opened it.
        /// </summary>
        public bool OpenSQLiteConnection()
        {
            try
            {
                if (objConn.State == ConnectionState.Closed) objConn.Open();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool CloseSQLiteConnection()
        {
            try
            {
                if (objConn.State == ConnectionState.Open) objConn.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Matches ExeNonQuery except that Open runs before the command is built.
        /// </summary>
        public bool ExecuteSQLite(string strQuery)
        {
            try
            {
                objConn.Open();
                SQLiteCommand cmd = new SQLiteCommand(strQuery, objConn);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                objConn.Close();
            }

        }

        /// <summary>
        /// A zero result cannot be told apart from a failure: "12" gives 12, while a null result,
        /// empty text or "abc" all throw inside the try and give 0.
        /// </summary>
        public int ExecuteScalar(string strQuery)
        {
            string strTemp = "";
            try
            {
                objConn.Open();
                SQLiteCommand cmd = new SQLiteCommand(strQuery, objConn);
                strTemp = cmd.ExecuteScalar().ToString();

                return Convert.ToInt32(strTemp);
            }
            catch (Exception error)
            {
                return 0;
            }
            finally
            {
                objConn.Close();
            }
        }

        public void OpenDataset(ref DataSet ds, string strTableName, string strQuery)
        {
            try
            {
                objConn.Open();
                SQLiteDataAdapter dataadapter = new SQLiteDataAdapter(strQuery, objConn);
                // The table is removed before Fill so its old rows are not merged with the new
                // ones, and if Fill then fails the table stays removed.
                if (ds.Tables.Contains(strTableName))
                {
                    ds.Tables.Remove(strTableName);
                }
                dataadapter.Fill(ds, strTableName);

            }
            catch (Exception ex)
            {
            }
            finally
            {
                objConn.Close();
            }

        }

        /// <summary>
        /// On failure the returned DataSet is empty or holds only the rows filled so far.
        /// </summary>
        public DataSet OpenDataset(string strTableName, string strQuery)
        {
            DataSet ds = new DataSet();

            try
            {
                objConn.Open();
                SQLiteDataAdapter dataadapter = new SQLiteDataAdapter(strQuery, objConn);
                if (ds.Tables.Contains(strTableName))
                {
                    ds.Tables.Remove(strTableName);
                }
                dataadapter.Fill(ds, strTableName);
                return ds;
            }
            catch (Exception ex)
            {
                return ds;
            }
            finally
            {
                objConn.Close();
            }

        }
        /// <summary>
        /// On failure the caller gets an empty table instead of an exception.
        /// </summary>
        public DataTable OpenDataTable(string strQuery)
        {
            DataTable T = new DataTable();

            try
            {
                objConn.Open();
                SQLiteDataAdapter A = new SQLiteDataAdapter(strQuery, objConn);

                A.Fill(T);
                return T;
            }
            catch (Exception ex)
            {
                return T;
            }
            finally
            {
                objConn.Close();
            }
        }

        /// <summary>
        /// Each line of the file runs as a separate statement, so a statement split across lines
        /// fails. Returns true if every line ran, or if the file is empty.
        /// </summary>
        public bool ExecuteSQL(string _fn)
        {
            string SQLCommand = string.Empty;
            bool result = true;
            bool EOFstream = false;
            // A missing file throws here, outside any try block.
            StreamReader SR = new StreamReader(_fn);
            while (!EOFstream)
            {
                // At end of file ReadLine returns null, and the loop ends without running it as a
                // command.
                SQLCommand = SR.ReadLine();
                if (SQLCommand == null) break;
                try
                {

                    objConn.Open();
                    SQLiteCommand cmd = new SQLiteCommand(SQLCommand, objConn);
                    cmd.ExecuteNonQuery();
                    result = true;


                }
                catch (Exception ex)
                {
                    // The first failing line stops the loop, and the lines after it are not run.
                    result = false;
                    EOFstream = true;
                }
                finally
                {
                    objConn.Close();
                }
            }
            SR.Close();
            return result;
        }
    }

    
}
