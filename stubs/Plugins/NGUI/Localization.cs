// Stand-in for the NGUI widget kit's localization: the English column of Resources/Localization
// (CSV lines "KEY,English text", a header line first, a field may be quoted with "").
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> texts;

	/// <summary>The English text of the key; an unknown key comes back as itself.</summary>
	public static string Get(string key)
	{
		if (texts == null) texts = Read();
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : key;
	}

	static Dictionary<string, string> Read()
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return result;
		List<List<string>> rows = ParseCsv(asset.text);
		for (int i = 1; i < rows.Count; i++)
			if (rows[i].Count >= 2 && rows[i][0].Length > 0) result[rows[i][0]] = rows[i][1];
		return result;
	}

	static List<List<string>> ParseCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				row.Add(field.ToString());
				field.Clear();
				rows.Add(row);
				row = new List<string>();
			}
			else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
		return rows;
	}
}

/// <summary>Puts the text of its key into the UILabel on its object.</summary>
public class UILocalize : MonoBehaviour
{
	string _key;

	public string key
	{
		get { return _key; }
		set
		{
			_key = value;
			UILabel label = GetComponent<UILabel>();
			if (label != null) label.text = Localization.Get(value);
		}
	}

	void Start()
	{
		if (!string.IsNullOrEmpty(_key)) key = _key;
	}
}
