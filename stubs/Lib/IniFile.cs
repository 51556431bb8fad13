// Stand-in for the Ini library (Ini.IniFile) that the program was built against: a managed INI
// reader and writer, because the Windows profile calls it wraps do not exist under Mono.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ini
{
	public class IniFile
	{
		public string path;

		public IniFile(string INIPath)
		{
			path = INIPath;
		}

		/// <summary>Gives "" for a missing file, section or key.</summary>
		public string IniReadValue(string Section, string Key)
		{
			if (!File.Exists(path)) return "";
			string current = null;
			foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
					current = line.Substring(1, line.Length - 2);
				else if (current != null && string.Equals(current, Section, StringComparison.OrdinalIgnoreCase))
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
						return line.Substring(eq + 1).Trim();
				}
			}
			return "";
		}

		/// <summary>Creates or updates the key, adding the section and the file when missing.</summary>
		public void IniWriteValue(string Section, string Key, string Value)
		{
			List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
			string current = null;
			int sectionEnd = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					current = line.Substring(1, line.Length - 2);
					if (string.Equals(current, Section, StringComparison.OrdinalIgnoreCase)) sectionEnd = i + 1;
					continue;
				}
				if (!string.Equals(current, Section, StringComparison.OrdinalIgnoreCase)) continue;
				int eq = line.IndexOf('=');
				if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
				{
					lines[i] = Key + "=" + Value;
					File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
					return;
				}
				if (line != "") sectionEnd = i + 1;
			}
			if (sectionEnd < 0)
			{
				lines.Add("[" + Section + "]");
				sectionEnd = lines.Count;
			}
			lines.Insert(sectionEnd, Key + "=" + Value);
			File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
		}
	}
}
