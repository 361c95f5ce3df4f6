/*
 * Tests inireader against temporary files. Each section header becomes a name, and the next line
 * that is not a "//" comment becomes its value. A missing file must make the constructor throw.
 */
using System;
using System.IO;
using Xunit;

namespace IxmeRo
{
public class inireadertests
{
	[Fact]
	public void get_settings_reads_each_name_with_the_next_line_that_is_no_comment()
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, new string[] { "// settings", "[sqlite]", "// the file", "Data Source=a.db", "[mysql]", "server=localhost" });
		string[] names = null;
		string[] values = null;
		new inireader(file).get_settings(ref names, ref values);
		// Opening the file with FileShare.None throws if inireader still holds it open, so this
		// checks that the file was released.
		new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.None).Dispose();
		File.Delete(file);
		Assert.Equal(new string[] { "sqlite", "mysql" }, names);
		Assert.Equal(new string[] { "Data Source=a.db", "server=localhost" }, values);
	}

	[Fact]
	public void a_missing_file_throws()
	{
		// A new Guid gives a path that cannot already exist.
		Exception e = Assert.Throws<Exception>(() => new inireader(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini")));
		Assert.Equal("Configuration file not found", e.Message);
	}
}
}
