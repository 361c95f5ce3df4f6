using System;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections;
using System.Text.RegularExpressions;

namespace IxmeRo
{
	/// <summary>
	/// A wrapper around a Sqlite connection.
	/// </summary>
	public class sqlite : IDisposable
	{
		private bool disposed = false;
		
		/// <summary>
		/// The connection string.
		/// </summary>
		private string myconnectionstring;
		/// <summary>
		/// The actual SqliteConnection object.
		/// </summary>
		private SqliteConnection myconnection;
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IxmeRo.sqlite"/> class.
		/// </summary>
		/// <param name='ConnectString'>
		/// The connection information to use.
		/// </param>
		public sqlite(string ConnectString) {
			this.myconnectionstring = ConnectString;
			// Only an empty string is rejected here. Open runs immediately, so an unusable
			// connection string throws from the constructor.
			if (myconnectionstring == "") {
				throw new Exception("Connection string not specified");
			}
			myconnection = new SqliteConnection(myconnectionstring);
			myconnection.Open();
		}
		#endregion
		#region Connection
		
		/// <summary>
		/// Checks to see if the connection is open.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the connection is open, otherwise <c>false</c>.
		/// </returns>
		public bool isconnected() {
			// Also false after Dispose, when the connection object has been released.
			if (myconnection == null || myconnection.State != ConnectionState.Open)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Reconnect according to the saved connection string.
		/// </summary>
		public void reconnect() {
			// myconnection is only null after Dispose. In that case a new connection is built from
			// the saved string.
			if (myconnection == null) {
				myconnection = new SqliteConnection(myconnectionstring);
			}
			myconnection.Open();
		}

		/// <summary>
		/// Disconnect the connection.
		/// </summary>
		public void disconnect() {
			if (myconnection != null) {
				myconnection.Close();
			}
		}
		#endregion
		#region General Functions
		/// <summary>
		/// Escapes a string for SQL quote differences.
		/// </summary>
		/// <returns>
		/// Escaped string.
		/// </returns>
		/// <param name='s'>
		/// The string to escape.
		/// </param>
		public object check_strings(object s) {
			// The pattern is a literal single quote, so this only doubles quotes. The result is
			// always a string.
			return Regex.Replace(s.ToString(), "'", "''");
		}
		/// <summary>
		/// Gets the specified row, field, where criterion.
		/// </summary>
		/// <returns>
		/// Returns the value of the field as a string.
		/// </returns>
		/// <param name='table'>
		/// Name of the table to select.
		/// </param>
		/// <param name='returnfld'>
		/// The field to be returned.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search in.
		/// </param>
		/// <param name='wherefldmatch'>
		/// What the field should be equal to.
		/// </param>
		public string get_data(object table, object returnfld, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2, object wherefld3, object wherefldmatch3, object sortfld, bool sortdesc) {
			// Single quotes are doubled so the value can sit inside a single-quoted literal, for
			// example O'Brien becomes O''Brien. Table and field names are concatenated as given. A
			// null argument throws on ToString.
			wherefldmatch = wherefldmatch.ToString().Replace("'","''");
			wherefldmatch2 = wherefldmatch2.ToString().Replace("'","''");
			wherefldmatch3 = wherefldmatch3.ToString().Replace("'","''");
			
			string query;
			// With no first field there is no WHERE clause at all, and the second and third
			// conditions are ignored even if supplied.
			if (wherefld.ToString() == "") {
				query = "SELECT " +  returnfld + " FROM " +  table;
			} else {
				query = "SELECT " + returnfld + " FROM " + table + " where " +  wherefld + " = '" + wherefldmatch + "'";
				// The second and third conditions are added only when their match value is
				// non-empty, keyed on the value rather than the field name. A column therefore
				// cannot be matched against an empty string through these slots.
				if (wherefldmatch2.ToString() != "") {
					query = query + " AND " + wherefld2 + " = '" + wherefldmatch2 + "'";
				}
				if (wherefldmatch3.ToString() != "") {
					query = query + " AND " + wherefld3 + " = '" + wherefldmatch3 + "'";
				}
			}
			if (sortfld.ToString() != "") {
				if (sortdesc == true) {
					query = query + " ORDER BY " + sortfld + " desc";
				} else {
					query = query + " ORDER BY " + sortfld;
				}
			}
			// Limits the result to one row, so with a sort field this picks the first or last row
			// by that field.
			query = query + " LIMIT 1";

			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			// Convert.ToString turns both a missing row (null) and a NULL column (DBNull) into "".
			string result = Convert.ToString(myquery.ExecuteScalar());
			myquery.Dispose();
			myquery = null;
			return result;
		}
		/// <summary>
		/// Gets the specified row, field, where criterion.
		/// </summary>
		/// <returns>
		/// Returns the value of the field as a string.
		/// </returns>
		/// <param name='table'>
		/// Name of the table to select.
		/// </param>
		/// <param name='returnfld'>
		/// The field to be returned.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search in.
		/// </param>
		/// <param name='wherefldmatch'>
		/// What the field should be equal to.
		/// </param>
		public string get_data(object table, object returnfld, object wherefld, object wherefldmatch) {
			// Empty strings switch off the second and third conditions and the sorting.
			return get_data(table, returnfld, wherefld, wherefldmatch, "", "", "", "", "", false);
		}

		/// <summary>
		/// Gets the specified row, field, where criterion.
		/// </summary>
		/// <returns>
		/// Returns the binary value of the field.
		/// </returns>
		/// <param name='table'>
		/// Name of the table to select.
		/// </param>
		/// <param name='returnfld'>
		/// The field to be returned.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search in.
		/// </param>
		/// <param name='wherefldmatch'>
		/// What the field should be equal to.
		/// </param>
		/// <param name='wherefld2'>
		/// The other field to search in.
		/// </param>
		/// <param name='wherefldmatch2'>
		/// The other value.
		/// </param>
		public byte[] get_binarydata(object table, object returnfld, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2, object wherefld3, object wherefldmatch3, object sortfld, bool sortdesc) {
			wherefldmatch = wherefldmatch.ToString().Replace("'","''");
			wherefldmatch2 = wherefldmatch2.ToString().Replace("'","''");
			wherefldmatch3 = wherefldmatch3.ToString().Replace("'","''");
			
			string query;
			if (wherefld.ToString() == "") {
				query = "SELECT " + returnfld + " FROM " + table;
			} else {
				query = "SELECT " + returnfld + " FROM " + table + " where " +  wherefld + " = '" + wherefldmatch + "'";
				if (wherefldmatch2.ToString() != "") {
					query = query + " AND " + wherefld2 + " = '" + wherefldmatch2 + "'";
				}
				if (wherefldmatch3.ToString() != "") {
					query = query + " AND " + wherefld3 + " = '" + wherefldmatch3 + "'";
				}
			}
			if (sortfld.ToString() != "") {
				if (sortdesc == true) {
					query = query + " ORDER BY " + sortfld + " desc";
				} else {
					query = query + " ORDER BY " + sortfld;
				}
			}
			query = query + " LIMIT 1";

			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			SqliteDataReader result = myquery.ExecuteReader();
			// Stays empty when there is no row, the value is NULL or the blob is zero-length, so
			// callers never get null back.
			byte[] myarr = new byte[0];
			// GetBytes with a null buffer returns the field's total length, so this only reads
			// when a row exists, the column is not NULL and the blob has at least one byte. For a
			// 5-byte blob the length is 5, and a 5-byte array is allocated and filled.
			if (result.Read() && !result.IsDBNull(result.GetOrdinal(returnfld.ToString())) && result.GetBytes(result.GetOrdinal(returnfld.ToString()),0,null,0,Int32.MaxValue)>0) {
				myarr = new byte[result.GetBytes(0,0,null,0,Int32.MaxValue)];
				result.GetBytes(result.GetOrdinal(returnfld.ToString()), 0, myarr, 0, myarr.Length);
				result.Close();
				result.Dispose();
				result = null;
				myquery.Dispose();
				myquery = null;
				return myarr;
			} else {
			result.Close();
			result.Dispose();
			result = null;
			myquery.Dispose();
			myquery = null;
			return myarr;
			}
		}

		/// <summary>
		/// Gets all of the matching data, or a column of the potential data.
		/// </summary>
		/// <returns>
		/// Returns an array of the values of the field in the rows that match the query.
		/// </returns>
		/// <param name='table'>
		/// Name of the table to get data from.
		/// </param>
		/// <param name='returnfld'>
		/// The field to return.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search in.
		/// </param>
		/// <param name='wherefldmatch'>
		/// The value that the field must match.
		/// </param>
		/// <param name='wherefld2'>
		/// The other field to search in.
		/// </param>
		/// <param name='wherefldmatch2'>
		/// The other field's value.
		/// </param>

		public string[] get_multidata(object table, object returnfld, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2, object sortfld, bool sortdesc, int limit) {
			wherefldmatch = wherefldmatch.ToString().Replace("'","''");
			wherefldmatch2 = wherefldmatch2.ToString().Replace("'","''");
			SqliteDataReader myread;

			string query;
			if (wherefld.ToString() == "") {
				query = "SELECT " + returnfld + " FROM " + table;
			} else {
				query = "SELECT " + returnfld + " FROM " + table + " where " +  wherefld + " = '" + wherefldmatch + "'";
			}
			// Unlike get_data, the second condition here is keyed on the field name, and it starts
			// the WHERE clause itself when no first field was given.
			if (wherefld2.ToString() != "") {
				query = query + (wherefld.ToString() == "" ? " where " : " AND ") + wherefld2 + "='" + wherefldmatch2 + "'";
			}
			if (sortfld.ToString() != "") {
				if (sortdesc == true) {
					query = query + " ORDER BY " + sortfld + " desc";
				} else {
					query = query + " ORDER BY " + sortfld;
				}
			}
			// A limit of 0 means no LIMIT clause, so every matching row is returned.
			if (limit != 0) {
				query = query + " LIMIT " + limit;
			}

			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			myread = myquery.ExecuteReader();

			ArrayList myarr = new ArrayList();

			while (myread.Read()) {
				// Only the first selected column is read. A NULL value becomes "" through DBNull's
				// ToString.
				myarr.Add(myread.GetValue(0).ToString());
			}
			myread.Close();
			myread.Dispose();
			myread = null;
			myquery.Dispose();
			myquery = null;

			// No matching rows give a zero-length array, not null.
			string[] newarr = new string[myarr.Count];
			myarr.CopyTo(newarr);
			// Returns the array.
			return newarr;
		}
		/// <summary>
		/// Gets all of the matching data, or a column of the potential data.
		/// </summary>
		/// <returns>
		/// Returns an array of the values of the field in the rows that match the query.
		/// </returns>
		/// <param name='table'>
		/// Name of the table to get data from.
		/// </param>
		/// <param name='returnfld'>
		/// The field to return.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search in.
		/// </param>
		/// <param name='wherefldmatch'>
		/// The value that the field must match.
		/// </param>
		public string[] get_multidata(object table, object returnfld, object wherefld, object wherefldmatch) {
			// Empty strings switch off the second condition and sorting, and a limit of 0 returns
			// all rows.
			return get_multidata(table, returnfld, wherefld, wherefldmatch, "", "", "", false, 0);
		}

		/// <summary>
		/// Updates the data. Uses an advanced query to overwrite.
		/// </summary>
		/// <param name='table'>
		/// Name of the table to update.
		/// </param>
		/// <param name='field'>
		/// The field to be given the new data.
		/// </param>
		/// <param name='data'>
		/// The new data.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search for the required row in.
		/// </param>
		/// <param name='wherematch'>
		/// What the field should be equal to.
		/// </param>
		/// <param name='wherefld2'>
		/// The other field to match.
		/// </param>
		/// <param name='wherefld2match'>
		/// The other field's value.
		/// </param>
		public void update_data(object table, object field, object data, object wherefld, object wherematch, object wherefld2, object wherefld2match) {
			wherematch = wherematch.ToString().Replace("'","''");
			wherefld2match = wherefld2match.ToString().Replace("'","''");
			// The new value is quote-escaped and stored as a text literal.
			data = check_strings(data);
			// This always builds a WHERE clause, so every update needs at least the first
			// condition.
			string query = "UPDATE " + table + " SET " + field + "= '" + data + "' WHERE " + wherefld + "= '" + wherematch + "'";
			if (wherefld2.ToString() != "") {
				query = query + " AND " + wherefld2 + "= '" + wherefld2match + "'";
			}
			
			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			myquery.ExecuteNonQuery();
			myquery.Dispose();
			myquery = null;
		}
		/// <summary>
		/// Updates the data. Uses an advanced query to overwrite.
		/// </summary>
		/// <param name='table'>
		/// Name of the table to update.
		/// </param>
		/// <param name='field'>
		/// The field to be given the new data.
		/// </param>
		/// <param name='data'>
		/// The new data.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search for the required row in.
		/// </param>
		/// <param name='wherematch'>
		/// What the field should be equal to.
		/// </param>
		public void update_data(object table, object field, object data, object wherefld, object wherematch) {
			// An empty second field leaves a single WHERE condition.
			update_data(table, field, data, wherefld, wherematch, "", "");
		}
		/// <summary>
		/// Inserts data into a table by creating a new row.
		/// </summary>
		public void insert_data(object table, object[] fields, object[] values) {
			int i = 0;
			string query = "INSERT INTO " + table + " (";
			// The last column name is followed by ") Values('", which also opens the quote of the
			// first value.
			for (i = 0; i <= fields.GetUpperBound(0); i++) {
				if (i == fields.GetUpperBound(0)) {
					query = query + fields[i] + ") Values('";
				} else {
					query = query + fields[i] + ", ";
				}
			}
			// Each value is closed with "', '" and the last one with "')". For fields {a, b} and
			// values {x, y} the query becomes INSERT INTO t (a, b) Values('x', 'y'). The loop ends
			// on the fields array's upper bound, so both arrays must have the same length.
			for (i = 0; i <= values.GetUpperBound(0); i++) {
				// Overwrites the caller's values array in place with the quote-escaped strings.
				values[i] = check_strings(values[i]);
				if (i == fields.GetUpperBound(0)) {
					query = query + values[i] + "')";
				} else {
					query = query + values[i] + "', '";
				}
			}


			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			myquery.ExecuteNonQuery();
			myquery.Dispose();
			myquery = null;
		}

		/// <summary>
		/// Allows to add a new column to an existing table. You should use proper database types for this, such as: varchar(length), number, and text.
		/// </summary>
		/// <param name='table'>
		/// Name of the table to append to.
		/// </param>
		/// <param name='newcolumn'>
		/// The name that you want the new column to have.
		/// </param>
		/// <param name='type'>
		/// The type that the new column should have.
		/// </param>
		public void addcolumn(object table, object newcolumn, object type) {
			// Only the exact spelling "Number" is mapped to Integer. Any other type text is passed
			// through unchanged.
			if (type.ToString() == "Number") {
				type = "Integer";
			}
			string query = "ALTER TABLE " + table + " ADD " + newcolumn + " " + type;
			
			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			myquery.ExecuteNonQuery();
			myquery.Dispose();
			myquery = null;
		}

		/// <summary>
		/// Deletes the rows where the specified field is equal to the specified data.
		/// </summary>
		/// <returns>
		/// The number of affected rows.
		/// </returns>
		/// <param name='table'>
		/// Name of the table to delete the rows in.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search in.
		/// </param>
		/// <param name='wherefldmatch'>
		/// The value that the field should be equal to.
		/// </param>
		/// <param name='wherefld2'>
		/// The value to search in.
		/// </param>
		/// <param name='wherefldmatch2'>
		/// The second value that the field should be equal to.
		/// </param>
		public object del_data(object table, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2) {
			wherefldmatch = wherefldmatch.ToString().Replace("'","''");
			wherefldmatch2 = wherefldmatch2.ToString().Replace("'","''");
			string query;
			if (wherefld2.ToString() == "") {
				query = "DELETE FROM " + table + " where " + wherefld + "='" + wherefldmatch + "'";
			} else {
				query = "DELETE FROM " + table + " where " + wherefld + "='" + wherefldmatch + "' and " + wherefld2 + "='" + wherefldmatch2 + "'";
			}
			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			// ExecuteNonQuery returns the number of deleted rows, which is returned boxed as an
			// object.
			int rows = myquery.ExecuteNonQuery();
			myquery.Dispose();
			myquery = null;
			return rows;
		}


		#endregion

		#region Custom Query
		/// <summary>
		/// Allows custom insertions of BLOB-type data.
		/// </summary>
		/// <returns>
		/// Number of affected rows.
		/// </returns>
		/// <param name='myquery'>
		/// The query to be performed. Use @data1 to @data4 for the objects to be directly inserted in blank spaces.
		/// </param>
		/// <param name='data1'>
		/// BLOB data.
		/// </param>
		public int custom_insert_blob(string myquery, byte[] data1, byte[] data2, byte[] data3 = null, byte[] data4 = null) {

			// Define the SQLite objects
			SqliteCommand mycommand = new SqliteCommand(myquery);
			mycommand.Connection = myconnection;
			// All four parameters are registered whatever names the query uses. data3 and data4
			// default to null.
			SqliteParameter[] parameters = {
				new SqliteParameter("@data1", data1),
				new SqliteParameter("@data2", data2),
				new SqliteParameter("@data3", data3),
				new SqliteParameter("@data4", data4)
			};

			mycommand.Parameters.AddRange(parameters);

			int returncode = mycommand.ExecuteNonQuery();
			mycommand.Dispose();
			mycommand = null;

			return returncode;
		}
		/// <summary>
		/// Perform custom-made SQLite query against this database.
		/// </summary>
		/// <param name='myquery'>
		/// The Sqlite query to execute.
		/// </param>
		public string custom_query(string myquery) {

			// Define the SQLite objects
			SqliteCommand mycommand = new SqliteCommand(myquery);

			// Set the object's connection to the open connection.
			mycommand.Connection = myconnection;

			// Execute the query.
			object result = mycommand.ExecuteScalar();
			mycommand.Dispose();
			mycommand = null;
			// ExecuteScalar gives null when the query returns no rows, and this maps that to "". A
			// NULL column value also becomes "" through ToString.
			if (result == null) {
				return "";
			} else {
				return result.ToString();
			}
		}

		/// <summary>
		/// Perform a customized query, which can return more than one field.
		/// </summary>
		/// <returns>
		/// Returns an array of values, holding every returned field of every row in order.
		/// </returns>
		/// <param name='qry'>
		/// Qry.
		/// </param>
		public string[] customqry_multi(string qry) {
			SqliteDataReader myread;
			
			SqliteCommand myquery = new SqliteCommand(qry);
			myquery.Connection = myconnection;
			myread = myquery.ExecuteReader();

			ArrayList myarr = new ArrayList();
			while (myread.Read()) {
				// Flattens every row in row-major order. With 2 rows of 3 columns the result holds
				// 6 entries, and row r, column c sits at index r * 3 + c. Column names and row
				// boundaries are not returned, so the caller must know how many columns the query
				// selects.
				for (int i = 0; i < myread.FieldCount; i ++) {
				if (myread.IsDBNull(i)) {
					myarr.Add("");
				} else {
					myarr.Add(myread.GetValue(i).ToString());
				}
				}
			}
			myread.Close();
			myread.Dispose();
			myread = null;
			myquery.Dispose();
			myquery = null;
			string[] newarr = new string[myarr.Count];
			myarr.CopyTo(newarr);
			return newarr;
		}
		#endregion
		
		/// <summary>
		/// Creates a table, without columns.
		/// </summary>
		/// <param name='tbl'>
		/// Name of the table to create.
		/// </param>
		public void create_table(string tbl) {
			string qry = "CREATE TABLE " + tbl;
			SqliteCommand myqry = new SqliteCommand(qry);
			myqry.Connection = myconnection;
			myqry.ExecuteNonQuery();
			myqry.Dispose();
			myqry = null;
		}
		
		/// <summary>
		/// Completely removes a table (don't invoke the name in quotes).
		/// </summary>
		/// <param name='tbl'>
		/// Name of the table to remove.
		/// </param>
		public void drop_table(string tbl) {
			// The name is wrapped in backticks here, so pass it bare.
			string qry = "DROP TABLE `" + tbl + "`";
			SqliteCommand myqry = new SqliteCommand(qry);
			myqry.Connection = myconnection;
			myqry.ExecuteNonQuery();
			myqry.Dispose();
			myqry = null;
		}
		#region IDisposable
		~sqlite() {
			Dispose(false);
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposeManagedResources) {
			// The disposed flag makes repeated Dispose calls do nothing after the first.
			if (!this.disposed) {
				// The connection is closed only on the explicit Dispose path. The finalizer path
				// leaves managed objects alone because they may already have been finalized.
				if (disposeManagedResources) {
					myconnection.Close();
					myconnection.Dispose();
					myconnection = null;
				}
				disposed = true;
			}
		}
		#endregion

		#region Binary Data
		/// <summary>
		/// Updates the data. Uses an advanced query to overwrite.
		/// </summary>
		/// <param name='table'>
		/// Name of the table to update.
		/// </param>
		/// <param name='field'>
		/// The field to be given the new data.
		/// </param>
		/// <param name='data'>
		/// The new data.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search for the required row in.
		/// </param>
		/// <param name='wherematch'>
		/// What the field should be equal to.
		/// </param>
		public void update_binarydata(object table, object field, byte[] data, object wherefld, object wherematch) {
			update_binarydata(table, field, data, wherefld, wherematch, "", "");
		}
		/// <summary>
		/// Updates the binary data. Uses an advanced query to overwrite.
		/// </summary>
		/// <param name='table'>
		/// Name of the table to update.
		/// </param>
		/// <param name='field'>
		/// The field to be given the new data.
		/// </param>
		/// <param name='data'>
		/// The new data.
		/// </param>
		/// <param name='wherefld'>
		/// The field to search for the required row in.
		/// </param>
		/// <param name='wherematch'>
		/// What the field should be equal to.
		/// </param>
		/// <param name='wherefld2'>
		/// The second field to search in.
		/// </param>
		/// <param name='wherefld2match'>
		/// What that field should be equal to.
		/// </param>
		public void update_binarydata(object table, object field, byte[] data, object wherefld, object wherematch, object wherefld2, object wherefld2match) {
			wherematch = wherematch.ToString().Replace("'","''");
			wherefld2match = wherefld2match.ToString().Replace("'","''");
			// The blob is bound as the @DATA parameter instead of being placed in a string
			// literal, so its bytes reach the column unchanged.
			string query = "UPDATE " + table + " SET " + field + "= @DATA WHERE " + wherefld + "= '" + wherematch + "'";
			if (wherefld2.ToString() != "") {
				query = query + " AND " + wherefld2 + "= '" + wherefld2match + "'";
			}
			
			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			myquery.Parameters.AddWithValue("@DATA",data);
			myquery.ExecuteNonQuery();
			myquery.Dispose();
			myquery = null;
		}
		#endregion

		#region Indexes
		/// <summary>
		/// Adds the index for quicker searching of data.
		/// </summary>
		/// <param name='table'>
		/// The table which must contain the column to be indexed.
		/// </param>
		/// <param name='field'>
		/// The column that will be indexed.
		/// </param>
		public void addIndex(object table, object field) {
			// The index name is built as table_field_index, so users and name give
			// users_name_index. Creating the same index twice fails because the name already
			// exists.
			string query = "CREATE INDEX " + table + "_" + field + "_index ON " + table + " (" + field + ")";
			SqliteCommand myquery = new SqliteCommand(query);
			myquery.Connection = myconnection;
			myquery.ExecuteNonQuery();
			myquery.Dispose();
			myquery = null;
		}
		#endregion
	}
}
