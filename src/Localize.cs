/*
 * Texts of the game in the eight languages of the Language menu, read from the tab-separated
 * file Resources/Language.txt: a header row, then one key and one text per language a row.
 * The language is the one saved under "Language", else the system's when the file has it,
 * else English.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Localize
{
	static readonly string[]			names = { "English", "Japanese", "Spanish", "French", "Indonesian", "Chinese_CN", "Chinese_TW", "Korean" };
	static readonly SystemLanguage[]	languages = { SystemLanguage.English, SystemLanguage.Japanese, SystemLanguage.Spanish, SystemLanguage.French, SystemLanguage.Indonesian, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional, SystemLanguage.Korean };
	static Dictionary<string, string>	texts;

	public static SystemLanguage language = SystemLanguage.English;
	public static string footer = string.Empty;

	public static void LoadLanguageFile (bool reload = false)
	{
		if (texts != null && !reload) return;
		int column = System.Array.IndexOf (languages, Application.systemLanguage);
		if (PlayerPrefs.HasKey ("Language")) column = System.Array.IndexOf (names, PlayerPrefs.GetString ("Language"));
		if (column < 0) column = 0;
		language = languages [column];

		texts = new Dictionary<string, string> ();
		string[] rows = ((TextAsset)Resources.Load ("Language")).text.Replace ("\r", "").Split ('\n');
		for (int i = 1; i < rows.Length; i++)
		{
			string[] cells = rows [i].Split ('\t');
			if (cells.Length > column + 1) texts [cells [0]] = cells [column + 1];
		}
		footer = GetText ("Footer");
	}

	public static string GetText (string key)
	{
		LoadLanguageFile ();
		string text;
		if (texts.TryGetValue (key, out text)) return text;
		Debug.LogError ("Localize: no text for " + key);
		return key;
	}

	public static string GetTextMulti (string key)
	{
		return GetText (key).Replace ("\\n", "\n");
	}
}
