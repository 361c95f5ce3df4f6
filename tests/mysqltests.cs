/*
 * Runs the shared tests against a local MySQL database and adds checks for behaviour only MySQL
 * shows. Schema changes are confirmed through information_schema, and the class also checks
 * last_insert_id and string escaping.
 */
using System;
using Xunit;

namespace IxmeRo
{
public class mysqltests : jobtests
{
	/// <summary>
	/// AUTO_INCREMENT numbers the shelf rows 1, 2 and 3 in the order the base constructor inserts
	/// them.
	/// </summary>
	public mysqltests() : base(connect(), "INTEGER PRIMARY KEY AUTO_INCREMENT")
	{
	}

	static mysqlClass connect()
	{
		mysqlClass db = new mysqlClass("server=localhost;database=ixmero;uid=ixmero;pwd=ixmero");
		// A run that stopped half way may have left its tables behind.
		db.custom_query("DROP TABLE IF EXISTS shelf, box");
		return db;
	}

	protected override dynamic open(string connectstring)
	{
		return new mysqlClass(connectstring);
	}

	[Fact]
	public void schema_changes_show_in_the_database()
	{
		string lookup = "SELECT {0} FROM information_schema.{1} WHERE table_schema = 'ixmero' AND table_name = 'box'";
		db.create_table("box (id INTEGER PRIMARY KEY AUTO_INCREMENT, name TEXT)");
		// The test expects "Number" to become an int column and a row that did not set it to read
		// "0".
		db.addcolumn("box", "qty", "Number");
		db.addIndex("box", "qty");
		db.insert_data("box", new object[] { "name" }, new object[] { "a" });
		Assert.Equal("0", (string)db.get_data("box", "qty", "name", "a"));
		Assert.Equal("int", (string)db.custom_query(string.Format(lookup, "data_type", "columns") + " AND column_name = 'qty'"));
		// The index is looked up by the name qty_index.
		Assert.Equal("qty_index", (string)db.custom_query(string.Format(lookup, "index_name", "statistics") + " AND column_name = 'qty'"));
		db.drop_table("box");
		Assert.Equal("0", (string)db.custom_query(string.Format(lookup, "count(*)", "tables")));
	}

	[Fact]
	public void last_insert_id_holds_the_new_row()
	{
		db.insert_data("shelf", new object[] { "item" }, new object[] { "bag" });
		// last_insert_id can serve directly as the filter value for the row just added.
		Assert.Equal("bag", (string)db.get_data("shelf", "item", "id", db.last_insert_id));
		// Three rows already exist in the freshly created table, so the new row is 4.
		Assert.Equal("4", (string)db.last_insert_id);
	}

	[Fact]
	public void check_strings_escapes_backslashes_then_quotes()
	{
		// Backslashes are doubled first, so the backslashes added in front of quotes are not
		// doubled again. The curly quote gets a backslash too.
		Assert.Equal(@"it\'s a\\b \’", (string)db.check_strings(@"it's a\b ’"));
	}
}
}
