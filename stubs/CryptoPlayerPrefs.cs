// Replacement for the CryptoPlayerPrefs saved-settings plug-in (third-party): keeps the values as
// plain "key=value" lines in one text file, so they carry over from one round to the next.
using System;
using System.IO;
using System.Linq;

public static class CryptoPlayerPrefs {
	/// <summary>The file that holds the values.</summary>
	public static string path = Path.Combine(AppContext.BaseDirectory, "prefs.txt");

	public static int GetInt(string key, int defaultValue) {
		var line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
		return line == null ? defaultValue : int.Parse(line.Substring(key.Length + 1));
	}

	public static void SetInt(string key, int value) =>
		File.WriteAllLines(path, Lines().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value).ToArray());

	static string[] Lines() => File.Exists(path) ? File.ReadAllLines(path) : new string[0];
}
