// Runs the built game as a player would, feeding the console player's commands and reading
// what it prints.
using System;
using System.Diagnostics;
using System.IO;

static class Player
{
	static readonly string game = Path.GetFullPath (Path.Combine (AppContext.BaseDirectory, "../../../../../src/bin",
		new DirectoryInfo (AppContext.BaseDirectory).Parent.Name, "net10.0/Ninja.dll"));

	/// <summary>A fresh file for the saved records and settings.</summary>
	public static string NewPrefs () { return Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".prefs"); }

	public static string Play (string commands, string prefs = null, int seed = 1)
	{
		var info = new ProcessStartInfo ("dotnet", "\"" + game + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		info.Environment ["UNITY_SEED"] = seed.ToString ();
		info.Environment ["UNITY_PREFS"] = prefs ?? NewPrefs ();
		using Process p = Process.Start (info);
		p.StandardInput.Write (commands.Replace (";", "\n"));
		p.StandardInput.Close ();
		string output = p.StandardOutput.ReadToEnd ();
		p.WaitForExit ();
		return output;
	}

	/// <summary>The lines of the last show in the output.</summary>
	public static string LastShow (string output)
	{
		int end = output.LastIndexOf ("---");
		int start = output.LastIndexOf ("---", Math.Max (0, end - 1));
		return output.Substring (start < 0 ? 0 : start, end - (start < 0 ? 0 : start));
	}
}
