/*
 * Builds SQL text for the download, production, user, customer and controller tables and runs it
 * through one shared connection object. Read methods return DataTables from OpenDataTable. Filter
 * arguments are placed into the SQL as given, while single values pass through SqlText so their
 * quotes are doubled. Two methods derive the next customer or user id from rows read back, AABD
 * writes the shared flash buffer into a matching controller row, and RunSql executes a query file
 * and can delete it.
 */
using System;
using nsCommon;
using System.Data;
using System.Collections.Generic;
using System.IO;

namespace IOFlasher
{
    public class clsAllQuery
    {
        /// <summary>
        /// One connection object, created when the type loads, used by every query method in this
        /// class.
        /// </summary>
        public static clsDataConnection objDataConnection = new clsDataConnection();

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region Common Reading List Property
        public static DataTable ReadingList(string strFilter)
        {
            // strFilter lands between the table name and ORDER BY, so it must be empty or a
            // complete clause such as WHERE ... that ends before the ordering.
            return objDataConnection.OpenDataTable("SELECT * FROM DownloadInfo " + strFilter + " ORDER BY DownloadInfo.[Sys_Date] ");
        }
        public static DataTable Productiondata(string _str = "")
        {
            // Same placement rule as ReadingList; the default empty string returns every row,
            // ordered by MeterSNo.
            return objDataConnection.OpenDataTable("select * from ProductionRecord " + _str + " ORDER BY ProductionRecord.[MeterSNo] ");

        }
        #endregion
        #region  Customer Data Property

        public static DataTable UsersListFilter(string strFilter)
        {
            // Unlike UsersList, no ordering is added, so the filter may carry its own ORDER BY.
            return objDataConnection.OpenDataTable("SELECT * FROM UserData  " + strFilter);
        }
        public static DataTable UsersList(string _str="")
        {
            return objDataConnection.OpenDataTable("SELECT * FROM UserData " + _str + " ORDER BY UserData.[UserId] ");
        }
        public static DataTable UsersListCheck(string _Id)
        {
            // Matches only rows whose IDStatus is 0 and whose UserId equals the given id after
            // quote doubling.
            return objDataConnection.OpenDataTable("SELECT * FROM UserData WHERE IDStatus=" + 0 + " AND UserId ='" + SqlText(_Id) + "'");
        }
        public static DataTable CustomerDataList(string _str="")
        {
            return objDataConnection.OpenDataTable("SELECT * FROM CustomerData " + _str + " ORDER BY CustomerData.[ID_Customer] ");
        }
        public static DataTable MCUPART_Check(string _Id)
        {
            return objDataConnection.OpenDataTable("SELECT * FROM STM8Controller WHERE Name ='" + SqlText(_Id) + "'");
        }
        public static DataTable CustomerDataListCheckSerialNo(string _SerialNo)
        {
            return objDataConnection.OpenDataTable("SELECT * FROM CustomerData WHERE ID_Meter='" + SqlText(_SerialNo) + "'");
        }
        /// <summary>
        /// Get Instantanious Product Details
        /// </summary>
        /// <param name="_dtable">Table name</param>
        /// <returns></returns>
        public static DataTable InstantaniousDataList(string _dtable)
        {
            // The table name is inserted as given, while the part number from Config_Model is
            // quoted; only rows whose Name equals that part number come back.
            return objDataConnection.OpenDataTable("SELECT * FROM " + _dtable + " WHERE Name='" + SqlText(Config_Model.G_DEVICE_PART_NO) + "'");

        }

        public static DataTable InstantaniousDataList_Search(string _dtable, string _parameter)
        {
            // Same as InstantaniousDataList but compares Name with the caller's parameter instead
            // of the stored part number.
            return objDataConnection.OpenDataTable("SELECT * FROM " + _dtable + " WHERE Name='" + SqlText(_parameter) + "'");
        }

        /// <summary>
        /// The next id is one past the highest, so a deleted row's id is not given again.
        /// </summary>
        public static int Customer_InfoNext()
        {
            DataTable cr = clsAllQuery.CustomerDataList();
            int b = 1;
            foreach (DataRow row in cr.Rows)
                b = Math.Max(b, Convert.ToInt32(row["ID_Customer"]) + 1);
            return b;
        }
        public static int User_InfoNext()
        {
            DataTable cr = clsAllQuery.UsersList();
            // Derived from the row count rather than the highest id: three rows give 4 whatever
            // their ids, and an empty table gives 1.
            int b = cr.Rows.Count + 1;
            return b;
        }
        
        #endregion
        #region  Common 
        /// <summary>
        /// Writes the flash buffer into the controller row named by tObj[0], but only when exactly
        /// one row with that name exists.
        /// </summary>
        public static void AABD(object[] tObj)
        {
            System.Text.StringBuilder sbCols = new System.Text.StringBuilder();
            System.Text.StringBuilder sbWhe = new System.Text.StringBuilder();
            string acQuery = "";
            DataTable table = clsAllQuery.MCUPART_Check(tObj[0].ToString());
            sbCols.Append("");
            sbWhe.Append("");
            // With zero or several matching rows both builders stay empty, so the string passed to
            // ExecuteSQLite is empty.
            if (table.Rows.Count == 1)
            {
                sbCols.Append("UPDATE STM8Controller SET ");
                // Sets the name to its current value; FlashBuffer is the last column in the SET
                // list, so no comma follows it before WHERE.
                sbCols.AppendFormat("[Name]='{0}',", SqlText(tObj[0].ToString()));
                // BitConverter.ToString gives text such as 0A-FF-10, two upper-case hex digits per
                // byte joined by dashes.
                sbCols.AppendFormat("[FlashBuffer]='{0}'", BitConverter.ToString(Config_Model.Flash_Buffer));
                sbWhe.AppendFormat(" WHERE [Name]='{0}'", SqlText(tObj[0].ToString()));
            }

            acQuery = (sbCols.ToString() + sbWhe.ToString());
            objDataConnection.ExecuteSQLite(acQuery);
        }
        public static int rCo = 0;
        public static string acQuery = "";
        /// <summary>
        /// Runs the SQL file at _fn through the connection and deletes it only when ExecuteSQL
        /// reports success and deleteQryFile is true; a missing file does nothing.
        /// </summary>
        public static void RunSql(string _fn, bool deleteQryFile=true)
        {
            if (File.Exists(_fn))
            {

                if (objDataConnection.ExecuteSQL(_fn))
                {
                    if (deleteQryFile)
                        File.Delete(_fn);
                }
            }
        }
        #endregion
    }
}
