/*
 * Runs the shared tests against an sqlite database in a new temporary file for each test. Dispose
 * closes the connection and deletes the file instead of dropping the table.
 */
using System;
using System.IO;
using Xunit;

namespace IxmeRo
{
public class sqlitetests : jobtests
{
	static string file;

	/// <summary>
	/// The file name is assigned inside the base call because the base constructor runs before this
	/// constructor's body.
	/// </summary>
	public sqlitetests() : base(new sqlite("Data Source=" + (file = Path.GetTempFileName())), "INTEGER PRIMARY KEY")
	{
	}

	protected override dynamic open(string connectstring)
	{
		return new sqlite(connectstring);
	}

	public override void Dispose()
	{
		// The connection is closed first so that the file can be deleted.
		db.Dispose();
		File.Delete(file);
	}

	[Fact]
	public void schema_changes_show_in_the_file()
	{
		db.create_table("box (id INTEGER PRIMARY KEY, name TEXT)");
		db.addcolumn("box", "qty", "Number");
		db.addIndex("box", "qty");
		// The declared type's letter case may vary, so it is lowered before comparing.
		Assert.Equal("integer", ((string)db.custom_query("SELECT type FROM pragma_table_info('box') WHERE name = 'qty'")).ToLower());
		// sqlite names the index box_qty_index, while MySQL uses qty_index.
		Assert.Equal("box_qty_index", (string)db.custom_query("SELECT name FROM sqlite_master WHERE type = 'index' AND tbl_name = 'box'"));
		db.drop_table("box");
		Assert.Equal("0", (string)db.custom_query("SELECT count(*) FROM sqlite_master WHERE name = 'box'"));
	}

	[Fact]
	public void check_strings_doubles_quotes()
	{
		// Only quotes are doubled; the backslash is left as it is.
		Assert.Equal("it''s a\\b", (string)db.check_strings("it's a\\b"));
	}

	[Fact]
	public void dispose_closes_the_connection()
	{
		db.Dispose();
		Assert.False(db.isconnected());
	}
}
}
