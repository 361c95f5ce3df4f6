/*
 * Reads a configuration file in which each bracketed [name] line is followed by its value line,
 * and returns the names and values as two parallel arrays.
 */
using System;
using System.Collections;
using System.IO;

namespace IxmeRo
{
public class inireader
{
	private string configfile;

	/// <summary>
	/// Throws at once if the path does not exist, so get_settings is only reached for a file that
	/// existed at construction.
	/// </summary>
	public inireader(string _configfile)
	{
		configfile = _configfile;
		if (!File.Exists(configfile)) {
			throw new Exception("Configuration file not found");
		}
	}

	/// <summary>
	/// Both arrays are replaced, not filled; if the last name never gets a value, settingnames ends
	/// up one longer than settingvalues.
	/// </summary>
	public void get_settings(ref string[] settingnames, ref string[] settingvalues)
	{
		ArrayList listnames = new ArrayList();
		ArrayList listcommands = new ArrayList();
		string s = "";
		bool valuefound = false;


		bool skipLine = false;
		using (TextReader tr = new StreamReader(configfile))
		while ((s = tr.ReadLine()) != null)
		{
			s = s.Trim();
			if (s.StartsWith("[") & s.EndsWith("]") & !valuefound) 
			{
				s = s.TrimStart('[');
				s = s.TrimEnd(']');
				listnames.Add(s);
				valuefound = true;
				skipLine = true;
			}
			// After a name, the next line not starting with // becomes its value, even an empty or
			// bracketed one; skipLine stops the name line itself from counting.
			if (valuefound & !s.StartsWith("//") & !skipLine) 
			{	
				listcommands.Add(s);
				valuefound = false;
			}
			skipLine = false;
		
		}
		settingvalues = new string[listcommands.Count];
		settingnames = new string[listnames.Count];
		listcommands.CopyTo(settingvalues);
		listnames.CopyTo(settingnames);
	}
}
}
