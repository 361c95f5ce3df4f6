/*
 * Reads settings.ini from the executable's folder into parallel name and value arrays, then opens
 * an sqlite and a mysqlClass connection with the values stored under "sqlite" and "mysql". It runs
 * the same demo on each one and closes it afterwards.
 */
using System;
using IxmeRo;

class example
{
	static void Main()
	{
		string[] names = null;
		string[] values = null;
		new inireader(AppDomain.CurrentDomain.BaseDirectory + "settings.ini").get_settings(ref names, ref values);

		// If "sqlite" is not among the names, IndexOf returns -1 and the array access throws
		// IndexOutOfRangeException.
		sqlite lite = new sqlite(values[Array.IndexOf(names, "sqlite")]);
		show("sqlite", lite);
		lite.Dispose();

		mysqlClass mysql = new mysqlClass(values[Array.IndexOf(names, "mysql")]);
		show("mysql", mysql);
		mysql.disconnect();
	}

	// sqlite and mysqlClass take the same calls.
	static void show(string name, dynamic db)
	{
		db.create_table("fruit (name TEXT, color TEXT)");
		db.insert_data("fruit", new object[] { "name", "color" }, new object[] { "apple", "red" });
		db.insert_data("fruit", new object[] { "name", "color" }, new object[] { "banana", "yellow" });
		Console.WriteLine(name + ": the apple is " + db.get_data("fruit", "color", "name", "apple"));
		// Empty match values drop the filters, so every row comes back, sorted by name ascending:
		// "apple, banana".
		Console.WriteLine(name + ": all fruit: " + string.Join(", ", (string[])db.get_multidata("fruit", "name", "", "", "", "", "name", false, 0)));
		db.drop_table("fruit");
	}
}
