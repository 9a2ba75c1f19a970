using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using nsCommon;

namespace IOFlasher.DAL
{
    public class DataAccess
    {
        private string defaultConnectionName ="localConnecion";
        private string fileName = "";
        private string connectionString = "";
		private SQLiteTransaction transaction = null;
		#region Constructors

		public DataAccess()
		{
			
		}
		
		public DataAccess(string connectionName)
		{
			this.defaultConnectionName = connectionName;
		}

		/// <summary>
		/// Only FileName and ConnectionString select a target; any other DataSource value leaves
		/// the defaults unchanged.
		/// </summary>
		public DataAccess(string source, DataSource dataSource)
		{
			if(dataSource == DataSource.FileName)
				this.fileName = source;
			else if(dataSource == DataSource.ConnectionString)
			{
				this.defaultConnectionName = source;
				this.connectionString = source;
			}
		}

		#endregion

		#region Properties

		public string ConnectionName
		{
			get { return defaultConnectionName; }
			set { defaultConnectionName = value; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		#endregion

		#region ExecuteDataSet

		/// <summary>
		/// The data adapter opens and closes the connection itself during Fill, so no explicit Open
		/// is needed here.
		/// </summary>
		public DataSet ExecuteDataset(string query)
		{
			
		    SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(query, sqlConnection);
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);

			return ds;
		}

		public DataSet ExecuteDatasetBySp(string storedProcedure)
		{
			SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlConnection);
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Returns a DataSet.
		/// External SQL Command.
		/// </summary>
		public DataSet ExecuteDatasetBySp(string storedProcedure, params DbParameter[] parameters)
		{
			SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlConnection);
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
			DataSet ds;
			// Parameters are attached in the order given; an empty array runs the command with
			// none.
			foreach(DbParameter parameter in parameters)
				cmd.Parameters.Add( parameter );

			ds = new DataSet();
			try
			{
                da.Fill(ds);
			}
			catch(SQLiteException ex)
			{
				// Rethrowing with throw ex resets the stack trace to this line.
				throw ex;
			}
			return ds;
		}
		#endregion

		#region Connect to the database and execute the query
		/// <summary>
		/// Perform queries (insert, delete, update) and return the number of affected rows.
		/// </summary>
		/// <param name="query">SQL string</param>
		public int ExecuteNonQuery(string query)
		{
           SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(query, sqlConnection);
			SQLiteTransaction sqlTranscation = null;
            int roweffected = 0;
			// The whole command runs inside one transaction: it is committed on success and rolled
			// back on any exception.
			sqlConnection.Open();
			sqlTranscation = sqlConnection.BeginTransaction();
			try
			{
				roweffected = cmd.ExecuteNonQuery();
				sqlTranscation.Commit();
			}
			catch(SQLiteException)
			{
				// Errors are rethrown after rollback, so a failed statement is not taken for one
				// that matched no rows.
				sqlTranscation.Rollback();
				sqlConnection.Close();
				throw;
			}
			catch(Exception)
			{
				sqlTranscation.Rollback();	
				sqlConnection.Close();
				throw;
			}
			sqlConnection.Close();
			return roweffected;
		}
		
		/// <summary>
		/// Database query specified name of stored procedure and returns the number of affected rows.
		/// External SQL Command.	
		/// </summary>
		/// <param name="storedProcedure">Stored Procedure Name.</param>
		public int ExecuteNonQueryBySp(string storedProcedure, params DbParameter[] parameters)
		{
            SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlConnection);
			// CommandType is left at its default, Text, so the string is run as SQL text.
			foreach(DbParameter parameter in parameters)
				cmd.Parameters.Add( parameter );

			int effectedrow;
			sqlConnection.Open();
			effectedrow = cmd.ExecuteNonQuery();
			sqlConnection.Close();	
			return effectedrow;

		}
		
		/// <summary>
		/// Executes the query and returns the first column of the first row.
		/// </summary>
		public object ExecuteScalar(string query)
		{

            SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(query, sqlConnection);
			object obj = null;
			sqlConnection.Open();
			obj = cmd.ExecuteScalar();
			sqlConnection.Close();
			return obj;

		}

		/// <summary>
		/// Database query specified name of the stored procedure and system functions.
		/// Internal SQL Command.
		/// </summary>
		public object ExecuteScalarBySp(string storedProcedure)
		{
            SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlConnection);
			// SQLite has no stored procedures; the text is what gets
			// executed.
			cmd.CommandType = CommandType.Text;
			sqlConnection.Open();
			object obj = cmd.ExecuteScalar();
			sqlConnection.Close();
			return obj;
		}

		/// <summary>
		/// The reader is opened with CommandBehavior.CloseConnection, so disposing it also closes its
		/// connection; the caller must dispose the reader.
		/// </summary>
		public DbDataReader ExecuteDatareaderBySp(string storedProcedure, params DbParameter[] parameters)
		{
            SQLiteConnection sqlconnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlconnection);
			cmd.CommandType = CommandType.Text;
			foreach(DbParameter parameter in parameters)
				cmd.Parameters.Add( parameter );

            sqlconnection.Open();
            SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			return reader;
		}
		#endregion

		#region Connection Object and Retornar 
		/// <summary>
		/// Create a connection to the database and return it.
		/// </summary> 
        public SQLiteConnection GetConnection(string connectionName)
        {
            String connectionStr = null;
            // A non-empty FileName takes precedence and builds a connection string for that file;
            // otherwise a connection string given to the constructor, or else the shared one from
            // clsDataConnection, is used. The connectionName argument plays no part in any branch.
            if (!String.IsNullOrEmpty(fileName))
            {
                // Journal Mode Off means SQLite keeps no rollback journal, so a crash mid-write
                // can leave the file inconsistent.
                connectionStr = "Data Source = " + fileName + "; Version = 3; Journal Mode = Off";
                return new SQLiteConnection(connectionStr, true);
            }
            else if (!String.IsNullOrEmpty(connectionString))
                return new SQLiteConnection(connectionString, true);
            else
                return new SQLiteConnection(clsDataConnection.connectionstring, true);

		}
		#endregion


		#region Execute Non-Query / Scalar / DBReader Without Stored Procedures
		
		#region ExecuteNonQuery
		/// <summary>
		/// Execute the stored procedure and return the number of affected rows.
		/// </summary>
		/// <param name="storedProcedure">Stored Procedure Name.</param>
        public int ExecuteNonQueryBySp(string storedProcedure)
        {
            SQLiteConnection sqlConnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlConnection);
            cmd.CommandType = CommandType.Text;
            sqlConnection.Open();
            int effectedrow = cmd.ExecuteNonQuery();
            sqlConnection.Close();
            return effectedrow;
        }
		#endregion

		#region ExcuteScalar
		/// <summary>
		/// Database query specified name of stored procedure and system functions.
		/// External SQL Command.
		/// </summary>
		public object ExecuteScalarBySp(string storedProcedure, params DbParameter[] parameters)
		{
			SQLiteConnection sqlConnection = GetConnection(ConnectionName);
			SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlConnection);
			foreach(DbParameter parameter in parameters)
				cmd.Parameters.Add( parameter );
		
			sqlConnection.Open();
			object obj = cmd.ExecuteScalar();
			sqlConnection.Close();
			return obj;
		}
		#endregion

		#region ExecuteDBReader


		/// <summary>
		/// Same as the parameterised overload: the caller owns the open reader and its connection.
		/// </summary>
		public DbDataReader ExecuteDatareaderBySp(string storedProcedure)
		{
			SQLiteConnection sqlconnection = GetConnection(ConnectionName);
            SQLiteCommand cmd = new SQLiteCommand(storedProcedure, sqlconnection);
			cmd.CommandType = CommandType.Text;

            sqlconnection.Open();
            SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			return reader;
		}

		/// <summary>
		/// The reader is opened with CommandBehavior.CloseConnection, so disposing or closing it
		/// also closes the connection handed back through sqliteConnection. If opening or executing
		/// throws, the connection is closed here and the exception rethrown.
		/// </summary>
		public IDataReader ExecuteReader(string query, ref DbConnection sqliteConnection)
		{
            SQLiteConnection connection = GetConnection(ConnectionName);
			try
			{
                
                SQLiteCommand command = new SQLiteCommand(query, connection);
                connection.Open();
                // Assigned only after Open succeeds, so on failure the caller's variable keeps
                // whatever it held before.
                sqliteConnection = connection;
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch (Exception)
			{
				connection.Close();
				throw ;
			}

		}
		#endregion
		#endregion

		/// <summary>
		/// Creates an empty database file at the given path, replacing any file already there.
		/// </summary>
		public void CreateSQLiteDatabase(string localDB)
		{
			SQLiteConnection.CreateFile(localDB);
		}

    }






}
