// Stand-in for the device's local notifications: nothing is delivered; a schedule is logged and
// accepted only for a time in the future.
using System;
using UnityEngine;

public static class MyNotify
{
	public static bool locked;

	public static bool Schedule (int id, DateTime time, string ticker, string body, int badge)
	{
		if (time <= DateTime.Now) { Debug.Log ("notify: refused, time has passed"); return false; }
		Debug.Log ("notify: #" + id + " at " + time.ToString ("yyyy-MM-dd HH:mm") + " \"" + ticker + "\" \"" + body + "\" badge " + badge);
		return true;
	}
}
