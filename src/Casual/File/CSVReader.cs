using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Casual.File
{
	/// <summary>
	/// Reads a CSV text asset from Resources: one list of cells a row. Cells may be quoted, with ""
	/// for a quote; empty lines are skipped.
	/// </summary>
	public static class CSVReader
	{
		public static List<List<string>> ReadCsv(string path)
		{
			List<List<string>> rows = new List<List<string>>();
			TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
			if (asset == null) {
				Debug.LogWarning("CSVReader: no file at " + path);
				return rows;
			}
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			string text = asset.text.Replace("\r\n", "\n");
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else cell.Append(c);
				} else if (c == '"') {
					quoted = true;
				} else if (c == ',') {
					row.Add(cell.ToString()); cell.Length = 0;
				} else if (c == '\n') {
					row.Add(cell.ToString()); cell.Length = 0;
					if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
					row = new List<string>();
				} else {
					cell.Append(c);
				}
			}
			row.Add(cell.ToString());
			if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
			return rows;
		}
	}
}
