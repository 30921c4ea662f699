// Stand-in for the cloud spreadsheet SDK (LANRIDORCloud): the cloud cannot be reached, so each
// load listener hears (bookId, false) on the next frame for each book in the local books folder,
// and a sheet is read from <books folder>/<bookId>/<sheet>.csv, whose header row names T's public
// fields.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class LANRIDORCloud
{
	/// <summary>Host side: the local books folder, one folder a book.</summary>
	public static string BooksFolder = "books";

	static event Action<string, bool> loaded;

	public static void AddOnLoadListener(Action<string, bool> listener)
	{
		loaded += listener;
		Host.OnNextFrame(() => {
			if (loaded == null || Array.IndexOf(loaded.GetInvocationList(), listener) < 0 || !Directory.Exists(BooksFolder)) return;
			foreach (string book in Directory.GetDirectories(BooksFolder).OrderBy(d => d))
				listener(Path.GetFileName(book), false);
		});
	}

	public static void RemoveOnLoadListener(Action<string, bool> listener)
	{
		loaded -= listener;
	}

	/// <summary>The sheet's rows, or null where the book has no such sheet.</summary>
	public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
	{
		string file = Path.Combine(BooksFolder, bookId, sheet + ".csv");
		if (!File.Exists(file)) return null;
		string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
		FieldInfo[] columns = lines[0].Split(',').Select(h => typeof(T).GetField(h.Trim())).ToArray();
		return lines.Skip(1).Select(line => {
			T row = new T();
			string[] cells = line.Split(',');
			for (int i = 0; i < columns.Length && i < cells.Length; i++)
				if (columns[i] != null)
					columns[i].SetValue(row, Convert.ChangeType(cells[i].Trim(), columns[i].FieldType, CultureInfo.InvariantCulture));
			return row;
		}).ToArray();
	}
}
