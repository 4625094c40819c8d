// Stand-in for NGUI's Localization: reads the text table Resources/Localization.txt and looks keys up in the chosen language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// The table is CSV: the first line is "KEY,English,French,...", naming the languages; each further line is a key and
// its text in each language. A field in double quotes may hold commas (and "" for a quote), and \n in a field is a
// line break.
public static class Localization
{
	private static Dictionary<string, string[]> _Table;
	private static string[] _Languages = new string[0];
	private static int _Column;

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return _Languages;
		}
	}

	// The name of the language in use (a column name of the table's first line); unknown names are ignored. Setting
	// it tells every localized label.
	public static string language
	{
		get
		{
			Load();
			return _Column < _Languages.Length ? _Languages[_Column] : null;
		}
		set
		{
			Load();
			int index = System.Array.IndexOf(_Languages, value);
			if (index >= 0)
			{
				_Column = index;
				// Localized labels take the new language at once.
				foreach (UILocalize localize in Object.FindObjectsOfType<UILocalize>())
				{
					localize.SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public static void Initialize()
	{
		_Table = new Dictionary<string, string[]>();
		_Languages = new string[0];

		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
		{
			Debug.LogWarning("Localization: Resources/Localization.txt not found");
			return;
		}

		string[] lines = asset.text.Replace("\r\n", "\n").Split('\n');
		bool first = true;
		foreach (string line in lines)
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			List<string> fields = SplitLine(line);
			if (first)
			{
				fields.RemoveAt(0);
				_Languages = fields.ToArray();
				first = false;
				continue;
			}
			string key = fields[0];
			fields.RemoveAt(0);
			_Table[key] = fields.ToArray();
		}

		if (_Column >= _Languages.Length)
		{
			_Column = 0;
		}
	}

	// Text missing in the current language falls back to the first language, and a key missing from the table
	// gives the key itself.
	public static string Get(string key)
	{
		Load();
		string[] values;
		if (key == null || !_Table.TryGetValue(key, out values))
		{
			return key;
		}
		if (_Column < values.Length && values[_Column].Length > 0)
		{
			return values[_Column];
		}
		return values.Length > 0 && values[0].Length > 0 ? values[0] : key;
	}

	private static void Load()
	{
		if (_Table == null)
		{
			Initialize();
		}
	}

	private static List<string> SplitLine(string line)
	{
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = false;
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				fields.Add(field.ToString().Replace("\\n", "\n"));
				field.Length = 0;
			}
			else
			{
				field.Append(c);
			}
		}
		fields.Add(field.ToString().Replace("\\n", "\n"));
		return fields;
	}
}
