/*
 * Wraps one MySQL connection with helpers that assemble SELECT, UPDATE, INSERT, DELETE and table
 * statements by concatenating text, then run them through MySqlHelper on that same connection. The
 * connection is opened by the constructor, so every helper assumes it is still open; disconnect
 * and reconnect close and reopen it. Optional condition, sort and second-field arguments use an
 * empty string to mean "leave this part out". Single-value reads end with LIMIT 1, while
 * multi-value reads return the first column of each row. insert_data follows its INSERT with a
 * second query that fills last_insert_id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
namespace IxmeRo
{
	/// <summary>
	/// Holds one connection, opened in the constructor and shared by every method. Table names are
	/// wrapped in backticks, except in create_table, which takes the name with its column definitions
	/// as given. Field names, return fields and sort expressions go into the SQL text as given. Only
	/// match values and data are sent as parameters.
	/// </summary>
	public class mysqlClass
	{
		/// <summary>
		/// Written only by insert_data, from SELECT last_insert_id() on this connection; MySQL
		/// keeps that value per connection, so it reflects this object's latest insert. It is null
		/// until the first insert.
		/// </summary>
		public string last_insert_id;
		MySqlConnection myconnection;

		/// <summary>
		/// An empty string throws before any connection object exists; any other string is handed
		/// to MySqlConnection and opened immediately.
		/// </summary>
		public mysqlClass(string ConnectString)
		{

			if(ConnectString == "")
			{
				throw new Exception("Connection string not specified");
			}
					
			myconnection = new MySqlConnection(ConnectString);
			myconnection.Open();
		}

		/// <summary>
		/// Only the Open state counts as connected; any other state, such as Closed, Connecting or
		/// Broken, returns false.
		/// </summary>
		public bool isconnected()
		{
			if(myconnection.State != ConnectionState.Open)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reopens the same connection object with its original connection string, for use after
		/// disconnect or when isconnected is false.
		/// </summary>
		public void reconnect()
		{
			myconnection.Open();
		}


		public void disconnect()
		{
			myconnection.Close();
		}
		
		
		
		/// <summary>
		/// Backslashes are doubled before quotes are escaped, so the backslashes added in front of
		/// quotes are not doubled again; for example a'b\ becomes a\'b\\. A null input becomes an
		/// empty string through Convert.ToString.
		/// </summary>
		public object check_strings(object s)
		{
			s = Convert.ToString(s).Replace(@"\", @"\\");
			s = Regex.Replace(s.ToString(),@"’",@"\’");
            s = Regex.Replace(s.ToString(),@"'",@"\'");

			return s;
		}
		
		public string get_data(object table, object returnfld, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2, 
			object wherefld3, object wherefldmatch3, object sortfld, bool sortdesc)
		{
			
			table = "`" + table + "`";
			// Match values are turned into strings, so every condition parameter is sent as text.
			wherefldmatch = wherefldmatch.ToString();
			wherefldmatch2 = wherefldmatch2.ToString();
			wherefldmatch3 = wherefldmatch3.ToString();
			string qrystr;
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			
			
			// When wherefld is empty there is no WHERE clause at all, and the second and third
			// conditions are ignored even if they are set.
			if(wherefld.ToString() == "")
			{
				qrystr = "SELECT " + returnfld + " FROM " + table;
			}
			else
			{
				qrystr = "SELECT " + returnfld + " FROM " + table + " where " + wherefld + " = @wherefldmatch";
				qryparams.Add(new MySqlParameter("@wherefldmatch", wherefldmatch));
				
				// The second and third conditions are added based on their match value, not their
				// field name; an empty match value drops that condition.
				if(wherefldmatch2.ToString() != "" )
				{
					qrystr = qrystr + " AND " + wherefld2 + " = @wherefldmatch2";
					qryparams.Add(new MySqlParameter("@wherefldmatch2", wherefldmatch2));
				}
				
				if(wherefldmatch3.ToString() != "" )
				{
					qrystr = qrystr + " AND " + wherefld3 + " = @wherefldmatch3";
					qryparams.Add(new MySqlParameter("@wherefldmatch3", wherefldmatch3));
				}
			}
			
			
			if(sortfld.ToString() != "")
			{
				if(sortdesc == true)
				{
					qrystr = qrystr + " ORDER BY " + sortfld + " desc";
				}
				else
				{
					qrystr = qrystr + " ORDER BY " + sortfld ;
				}
			}
			
			qrystr = qrystr + " LIMIT 1";
			
			// ExecuteScalar yields the first column of the first row, which is the only row
			// because of LIMIT 1.
			return (Convert.ToString(MySqlHelper.ExecuteScalar(myconnection,qrystr,qryparams.ToArray())));
		}

		public string get_data(object table, object returnfld, object wherefld, object wherefldmatch){
			return get_data(table,returnfld,wherefld,wherefldmatch,"","","","","",false);
		}
		
		
		
		/// <summary>
		/// Builds the same query as get_data, but returns the raw column through custom_query_byte,
		/// so a missing row or a NULL value gives an empty array.
		/// </summary>
		public byte[] get_binarydata(object table, object returnfld, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2, object wherefld3, object wherefldmatch3, object sortfld, bool sortdesc)
		{
			
			table = "`" + table + "`";
			wherefldmatch = wherefldmatch.ToString();
			wherefldmatch2 = wherefldmatch2.ToString();
			wherefldmatch3 = wherefldmatch3.ToString();
			string qrystr;
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			
			
			if(wherefld.ToString() == "")
			{
				qrystr = "SELECT " + returnfld + " FROM " + table;
			}
			else
			{
				qrystr = "SELECT " + returnfld + " FROM " + table + " where " + wherefld + " = @wherefldmatch";

				qryparams.Add(new MySqlParameter("@wherefldmatch", wherefldmatch));
				
				if(wherefldmatch2.ToString() != "" )
				{
					qrystr = qrystr + " AND " + wherefld2 + " = @wherefldmatch2";
					qryparams.Add(new MySqlParameter("@wherefldmatch2", wherefldmatch2));
				}
				
				if(wherefldmatch3.ToString() != "" )
				{
					qrystr = qrystr + " AND " + wherefld3 + " = @wherefldmatch3";
					qryparams.Add(new MySqlParameter("@wherefldmatch3", wherefldmatch3));
				}
			}
			
			
			if(sortfld.ToString() != "")
			{
				if(sortdesc == true)
				{
					qrystr = qrystr + " ORDER BY " + sortfld + " desc";
				}
				else
				{
					qrystr = qrystr + " ORDER BY " + sortfld ;
				}
			}
			
			qrystr = qrystr + " LIMIT 1";

			return custom_query_byte(qrystr, qryparams.ToArray());
		}
		
		
		/// <summary>
		/// Unlike get_data, the second condition is added based on wherefld2 and can appear on its
		/// own, there is no third condition, and a limit of 0 means no LIMIT clause.
		/// </summary>
		public string[] get_multidata(object table, object returnfld, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2,object sortfld, bool sortdesc, int limit)
		{
			table = "`" + table + "`";
			wherefldmatch = wherefldmatch.ToString();
			wherefldmatch2 = wherefldmatch2.ToString();
			
			MySqlDataReader dr;
			string qrystr;
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			if(wherefld.ToString()=="")
			{
				qrystr = "SELECT " + returnfld + " FROM " + table;
			}
			else
			{
				qrystr = "SELECT " + returnfld + " FROM " + table + " where " + wherefld + " = @wherefldmatch";
				qryparams.Add(new MySqlParameter("@wherefldmatch", wherefldmatch));
			}
			
			
			if(wherefld2.ToString() != "")
			{
				// With wherefld "" and wherefld2 "type", the query becomes SELECT x FROM `t` where
				// type=@wherefldmatch2.
				qrystr = qrystr + (wherefld.ToString()=="" ? " where " : " AND ") + wherefld2 + "=@wherefldmatch2";
				qryparams.Add(new MySqlParameter("@wherefldmatch2", wherefldmatch2));
			}
			
			
			if(sortfld.ToString() != "")
			{
				if(sortdesc == true)
				{
					qrystr = qrystr + " ORDER BY " + sortfld + " desc";
				}
				else
				{
					qrystr = qrystr + " ORDER BY " + sortfld ;
				}
			}
			
			if(limit != 0)
			{
				qrystr = qrystr + " LIMIT " + limit.ToString();
			}
			
			dr = MySqlHelper.ExecuteReader(myconnection,qrystr,qryparams.ToArray());
			
			ArrayList multiList = new ArrayList();
			
			while (dr.Read())
			{
                // Only column 0 is read. A NULL value becomes "" because DBNull.ToString returns
                // an empty string.
                multiList.Add(dr.GetValue(0).ToString());
			}
			
			// The reader is closed before returning because a MySQL connection allows only one
			// open reader at a time, and later helpers use this same connection.
			dr.Close();
			string[] rtnstr = new string[multiList.Count];
			multiList.CopyTo(rtnstr);
			
			return (rtnstr);
		}
		
		
		
		public string[] get_multidata(object table, object returnfld, object wherefld,object wherefldmatch)
		{
			return  get_multidata(table, returnfld, wherefld,wherefldmatch,"","","",false,0);
		}
		
		/// <summary>
		/// The first condition is always applied and the second only when wherefld2 is non-empty.
		/// Data is sent as a string, and every matching row is updated.
		/// </summary>
		public void update_data(object table, object field, object data, object wherefld, object wherematch, object wherefld2, object wherefld2match)
		{
			table = "`" + table + "`";
			wherematch = wherematch.ToString();
			wherefld2match = wherefld2match.ToString();
			
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			qryparams.Add(new MySqlParameter("@data", Convert.ToString(data)));
			qryparams.Add(new MySqlParameter("@wherematch", wherematch));
			
			string qrystr = "UPDATE " + table + " SET " + field + "= @data WHERE " + wherefld + "= @wherematch";
			
			if(wherefld2.ToString() != "")
			{
				qrystr = qrystr + " AND " + wherefld2 + "= @wherefld2match";
				qryparams.Add(new MySqlParameter("@wherefld2match", wherefld2match));
			}
			
			MySqlHelper.ExecuteNonQuery(myconnection, qrystr, qryparams.ToArray());
		}
		
		public void update_data(object table, object field, object data, object wherefld, object wherematch)
		{
			update_data(table,field,data,wherefld,wherematch,"","");
		}
		
		public void insert_data(object table, object[] fields, object[] values)
		{
			int cntr ;
			
			table = "`" + table + "`";
			
			string qrystr = "INSERT INTO " + table + " (";
			cntr = 0;
			while(cntr <= fields.GetUpperBound(0))
			{
				if(cntr == fields.GetUpperBound(0))
				{
					qrystr = qrystr + fields[cntr] + ") Values(";
				}
				else
				{
					qrystr = qrystr + fields[cntr] + ", ";
				}
				cntr = cntr + 1;
			}
			
			
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			cntr = 0;
			while(cntr <= values.GetUpperBound(0))			
			{
				qryparams.Add(new MySqlParameter("@value" + cntr, Convert.ToString(values[cntr])));
				
				if(cntr == fields.GetUpperBound(0))
				{				
					qrystr = qrystr + "@value" + cntr + ")";
				}
				else
				{				
					qrystr = qrystr + "@value" + cntr + ", ";
				}
				cntr = cntr + 1;
			}
								
			MySqlHelper.ExecuteNonQuery(myconnection, qrystr, qryparams.ToArray());
			// This must run right after the INSERT on the same connection, so that last_insert_id
			// returns this row's id.
			last_insert_id = custom_query("SELECT last_insert_id()");
			}
		
		/// <summary>
		/// The type "Number" becomes an integer column that defaults to 0; any other type text is
		/// used as given.
		/// </summary>
		public void addcolumn(object table, object newcolumn, object type)
		{
			table = "`" + table + "`";
			
			if(type.ToString() == "Number")
			{
				type = "Integer DEFAULT '0'";
			}
			
			string qrystr = "ALTER TABLE " + table + " ADD " + newcolumn + " " + type;

			MySqlHelper.ExecuteNonQuery(myconnection, qrystr);
		}
		
		/// <summary>
		/// Returns the number of deleted rows as a boxed int. The first condition is always
		/// applied, and the second is added when wherefld2 is non-empty.
		/// </summary>
		public object del_data(object table, object wherefld, object wherefldmatch, object wherefld2, object wherefldmatch2)
		{
			table = "`" + table + "`";
			wherefldmatch = wherefldmatch.ToString();
			wherefldmatch2 = wherefldmatch2.ToString();
			
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			qryparams.Add(new MySqlParameter("@wherefldmatch", wherefldmatch));
			
			string qrystr;
			if(wherefld2.ToString() == "")
			{
				qrystr = "DELETE FROM " + table + " where " + wherefld + "=@wherefldmatch";
			}
			else
			{
				qrystr = "DELETE FROM " + table + " where " + wherefld + "=@wherefldmatch and " + wherefld2 + "=@wherefldmatch2";
				qryparams.Add(new MySqlParameter("@wherefldmatch2", wherefldmatch2));
			}
			
			return(MySqlHelper.ExecuteNonQuery(myconnection, qrystr, qryparams.ToArray()));
		}
		
		public int custom_insert_blob(string myquery, byte[] data1, byte[] data2 = null, byte[] data3 = null, byte[] data4 = null)
		{
			MySqlParameter[] p = new MySqlParameter[]{
							new MySqlParameter("@data1", data1),
							new MySqlParameter("@data2", data2),
							new MySqlParameter("@data3", data3),
							new MySqlParameter("@data4", data4)
						};

			return MySqlHelper.ExecuteNonQuery(myconnection, myquery, p);
		}

		/// <summary>
		/// Returns "" when the query yields no row; otherwise it returns the first column of the
		/// first row as text.
		/// </summary>
		public string custom_query(string myquery)
		{
			object obj = MySqlHelper.ExecuteScalar(myconnection, myquery);
			if (obj == null) { return ""; }
			return obj.ToString()  ;
		}


        /// <summary>
        /// Returns an empty array for no row or a NULL value; any other value is cast to byte[].
        /// </summary>
        private byte[] custom_query_byte(string myquery, params MySqlParameter[] qryparams)
		{
		    object obj = MySqlHelper.ExecuteScalar(myconnection, myquery, qryparams);
            if (obj == null || obj == DBNull.Value) { return new byte[0]; }
            return (byte[]) obj;
		}

        /// <summary>
        /// Flattens every column of every row into one array, row by row: 3 rows of 2 columns give
        /// 6 strings, ordered r0c0, r0c1, r1c0 and so on. NULL values become "".
        /// </summary>
        public string[] customqry_multi(string qry)
        {
            MySqlDataReader dr;
            dr = MySqlHelper.ExecuteReader(myconnection, qry);

            ArrayList multiList = new ArrayList();

            while (dr.Read())
            {
				for(int cntr = 0; cntr < dr.FieldCount; ++cntr) 
				{
					if (!dr.IsDBNull(cntr))
					{
						multiList.Add(dr.GetString(cntr));
					}
					else { multiList.Add(""); }
				}  
            }

            dr.Close();
            string[] rtnstr = new string[multiList.Count];
            multiList.CopyTo(rtnstr);

            return (rtnstr);
        }

		/// <summary>
		/// For example, create_table("t (id INT)") runs CREATE TABLE t (id INT).
		/// </summary>
		public void create_table(string tbl)
		{
			string qrystr = "CREATE TABLE " + tbl;
			MySqlHelper.ExecuteNonQuery(myconnection, qrystr);
		}

		public void drop_table(string tbl)
		{
			tbl = "`" + tbl + "`";
			string qrystr = "DROP TABLE " + tbl;
			MySqlHelper.ExecuteNonQuery(myconnection, qrystr);
		}
		
		
		public void update_binarydata(object table, object field, byte[] data, object wherefld, object wherematch)
		{
			update_binarydata(table,field,data,wherefld,wherematch,"","");
		}

		public void update_binarydata(object table, object field, byte[] data, object wherefld, object wherematch, object wherefld2, object wherefld2match)
		{
			table = "`" + table + "`";
			wherematch = wherematch.ToString();
			wherefld2match = wherefld2match.ToString();
			
			List<MySqlParameter> qryparams = new List<MySqlParameter>();
			qryparams.Add(new MySqlParameter("@DATA", data));
			qryparams.Add(new MySqlParameter("@wherematch", wherematch));
			
			string qrystr = "UPDATE " + table + " SET " + field + "= @DATA WHERE " + wherefld + "= @wherematch";
			
			if(wherefld2.ToString() != "")
			{
				qrystr = qrystr + " AND " + wherefld2 + "= @wherefld2match";
				qryparams.Add(new MySqlParameter("@wherefld2match", wherefld2match));
			}

			MySqlHelper.ExecuteNonQuery(myconnection, qrystr, qryparams.ToArray());
		}
		
		/// <summary>
		/// Here the field name is wrapped in backticks. For example, ("users","email") runs ALTER
		/// TABLE `users` ADD INDEX `email_index` (`email`).
		/// </summary>
		public void addIndex(object table, object field)
		{
			table = "`" + table + "`";
			
			string qrystr = "ALTER TABLE " + table + " ADD INDEX `" + field + "_index` (`" + field + "`)";
			
			MySqlHelper.ExecuteNonQuery(myconnection, qrystr);
		}
	}
}
//****************************************************END CLASS**************************************
