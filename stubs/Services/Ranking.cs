// Stand-in for the leaderboard and achievement service: no sign-in or server; boards are kept in
// memory for this run and each call is logged.
using System.Collections.Generic;
using UnityEngine;

public static class Ranking
{
	/// <summary>True when the last score report was taken by a board.</summary>
	public static bool successReport;
	static bool authenticated;
	static Dictionary<string, long> boards = new Dictionary<string, long> ();

	public static void Auth ()
	{
		authenticated = true;
		Debug.Log ("ranking: signed in");
	}

	public static void ReportProgress (string achievement, double progress)
	{
		Debug.Log ("ranking: achievement " + achievement + " " + progress + "%");
	}

	public static void ReportScore (string board, long score)
	{
		successReport = authenticated;
		if (!authenticated) { Debug.Log ("ranking: not signed in, score not reported"); return; }
		long best;
		boards [board] = boards.TryGetValue (board, out best) && best > score ? best : score;
		Debug.Log ("ranking: reported " + score + " to " + board);
	}

	public static void ShowLeaderboardUI (string board)
	{
		long best;
		Debug.Log ("ranking: leaderboard " + board + " best " + (boards.TryGetValue (board, out best) ? best.ToString () : "none"));
	}
}
