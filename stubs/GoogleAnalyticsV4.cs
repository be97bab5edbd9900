/*
 * Stand-in for the Google Analytics v4 plug-in, the component of prefab GAv4: nothing is sent; the
 * hits are kept in memory.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public List<string> hits = new List<string> ();

	public void LogEvent (string category, string action, string label, long value)
	{
		hits.Add ("event " + category + " " + action + " " + label + " " + value);
	}

	public void LogScreen (string title)
	{
		hits.Add ("screen " + title);
	}

	public void StopSession ()
	{
		hits.Add ("stop");
	}
}
