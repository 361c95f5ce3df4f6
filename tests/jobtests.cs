/*
 * Holds the tests shared by both database classes and calls them through dynamic. xUnit creates a
 * new instance for each test, so the constructor builds a fresh shelf table and Dispose drops it.
 * A subclass supplies the connection, the id column type and open().
 */
using System;
using Xunit;

namespace IxmeRo
{
/// <summary>
/// The jobs that sqlite and mysqlClass share, run on each through the same calls. Every test starts
/// with the table shelf holding pen 2, cup 5 and pen 7, in that order of id.
/// </summary>
public abstract class jobtests : IDisposable
{
	protected dynamic db;

	/// <summary>
	/// idcolumn differs by engine because each one spells an auto-numbered key differently.
	/// </summary>
	protected jobtests(dynamic _db, string idcolumn)
	{
		db = _db;
		db.create_table("shelf (id " + idcolumn + ", item TEXT, qty INTEGER, photo BLOB)");
		string[] fields = { "item", "qty" };
		// qty is given as the string "2" here and as the number 7 below, so both kinds of value
		// must be accepted.
		db.insert_data("shelf", fields, new object[] { "pen", "2" });
		db.insert_data("shelf", fields, new object[] { "cup", "5" });
		db.insert_data("shelf", fields, new object[] { "pen", 7 });
	}

	protected abstract dynamic open(string connectstring);

	public virtual void Dispose()
	{
		db.drop_table("shelf");
	}

	[Fact]
	public void connection_closes_and_opens_again()
	{
		// An empty connection string must be rejected when the object is built, before any connect
		// is tried.
		Exception e = Assert.Throws<Exception>(() => open(""));
		Assert.Equal("Connection string not specified", e.Message);
		Assert.True(db.isconnected());
		db.disconnect();
		Assert.False(db.isconnected());
		db.reconnect();
		Assert.True(db.isconnected());
	}

	[Fact]
	public void insert_data_adds_a_row()
	{
		// The apostrophe checks that a quote inside a value survives both the insert and the
		// lookup.
		db.insert_data("shelf", new object[] { "item", "qty" }, new object[] { "it's", "1" });
		Assert.Equal("1", (string)db.get_data("shelf", "qty", "item", "it's"));
	}

	[Fact]
	public void get_data_gives_the_first_value_that_the_filters_and_sort_pick()
	{
		Assert.Equal("5", (string)db.get_data("shelf", "qty", "item", "cup"));
		// The arguments after the first filter are two more field/value pairs, then the sort
		// column and a descending flag. Sorting the two pens by qty descending gives 7, and
		// ascending gives 2.
		Assert.Equal("7", (string)db.get_data("shelf", "qty", "item", "pen", "", "", "", "", "qty", true));
		Assert.Equal("2", (string)db.get_data("shelf", "qty", "item", "pen", "", "", "", "", "qty", false));
		// A filter whose match value is "" is left out.
		Assert.Equal("7", (string)db.get_data("shelf", "qty", "item", "pen", "qty", "7", "id", "", "", false));
		// The id filter of 1 matches the first pen, whose qty is 2, so no row passes all three
		// filters and the result is "".
		Assert.Equal("", (string)db.get_data("shelf", "qty", "item", "pen", "qty", "7", "id", "1", "", false));
		Assert.Equal("", (string)db.get_data("shelf", "qty", "item", "box"));
	}

	[Fact]
	public void get_multidata_gives_a_column_of_the_rows_that_match()
	{
		Assert.Equal(new string[] { "2", "7" }, (string[])db.get_multidata("shelf", "qty", "item", "pen"));
		Assert.Equal(new string[] { "7" }, (string[])db.get_multidata("shelf", "qty", "item", "pen", "qty", "7", "", false, 0));
		// With no filters, qty descending and a limit of 2, the result is 7 and 5.
		Assert.Equal(new string[] { "7", "5" }, (string[])db.get_multidata("shelf", "qty", "", "", "", "", "qty", true, 2));
	}

	[Fact]
	public void update_data_changes_the_rows_that_the_filters_pick()
	{
		db.update_data("shelf", "item", "mug's", "item", "cup");
		// Both filters must hold, so only the pen with qty 2 is changed.
		db.update_data("shelf", "qty", "9", "item", "pen", "qty", "2");
		// customqry_multi flattens the rows into one array, each row's columns in order.
		Assert.Equal(new string[] { "pen", "9", "mug's", "5", "pen", "7" }, (string[])db.customqry_multi("SELECT item, qty FROM shelf ORDER BY id"));
	}

	[Fact]
	public void del_data_returns_the_number_of_rows_deleted()
	{
		Assert.Equal(1, Convert.ToInt32(db.del_data("shelf", "item", "pen", "qty", "7")));
		// Deleting with no match returns 0, not an error.
		Assert.Equal(0, Convert.ToInt32(db.del_data("shelf", "item", "box", "", "")));
		Assert.Equal(1, Convert.ToInt32(db.del_data("shelf", "item", "pen", "", "")));
		Assert.Equal(new string[] { "cup" }, (string[])db.get_multidata("shelf", "item", "", ""));
	}

	[Fact]
	public void binary_data_comes_back_as_it_was_stored()
	{
		byte[] photo = { 0, 1, 2, 255 };
		byte[] other = { 39, 92, 0 };
		// The photo goes to @data1 and the unused data slots are null; the return value is the
		// number of rows affected.
		Assert.Equal(1, (int)db.custom_insert_blob("INSERT INTO shelf (item, photo) VALUES ('box', @data1)", photo, null, null, null));
		db.update_binarydata("shelf", "photo", other, "item", "cup");
		Assert.Equal(other, (byte[])db.get_binarydata("shelf", "photo", "item", "cup", "", "", "", "", "", false));
		// The box row inserted above has the highest id, so sorting by id descending returns its
		// photo.
		Assert.Equal(photo, (byte[])db.get_binarydata("shelf", "photo", "", "", "", "", "", "", "id", true));
		Assert.Empty((byte[])db.get_binarydata("shelf", "photo", "item", "bag", "", "", "", "", "", false));
		// A row with a NULL blob gives an empty array, the same as no row at all.
		Assert.Empty((byte[])db.get_binarydata("shelf", "photo", "item", "pen", "", "", "", "", "", false));
	}

	[Fact]
	public void custom_queries_give_values_and_empty_strings_for_none()
	{
		// 2 + 5 + 7 = 14.
		Assert.Equal("14", (string)db.custom_query("SELECT SUM(qty) FROM shelf"));
		Assert.Equal("", (string)db.custom_query("SELECT qty FROM shelf WHERE item = 'box'"));
		// The NULL photo column comes back as "".
		Assert.Equal(new string[] { "pen", "2", "", "pen", "7", "" }, (string[])db.customqry_multi("SELECT item, qty, photo FROM shelf WHERE item = 'pen' ORDER BY id"));
	}
}
}
