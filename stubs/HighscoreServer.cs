/*
 * Stand-in for the game's highscore server: a small HTTP server on 127.0.0.1 that keeps the started
 * runs and the scores in memory and answers HSController from what it was sent. Whether the no-ads
 * bonus is offered is a setting, on by default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class HighscoreServer : IDisposable
{
	public class Score
	{
		public string level, car, id, name, replay;
		public float time;
		public DateTime when;
	}

	HttpListener listener = new HttpListener ();
	public List<Score> scores = new List<Score> ();
	public List<string> starts = new List<string> ();
	public bool bonus_offered = true;
	public string url;

	// Listens on 127.0.0.1 at port, or at a free port where port is 0.
	public HighscoreServer (int port)
	{
		if (port == 0) {
			TcpListener free = new TcpListener (IPAddress.Loopback, 0);
			free.Start ();
			port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop ();
		}
		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add (url);
		listener.Start ();
		new Thread (serve) { IsBackground = true }.Start ();
	}

	public void Dispose ()
	{
		listener.Close ();
	}

	void serve ()
	{
		while (listener.IsListening) {
			HttpListenerContext c;
			try {
				c = listener.GetContext ();
			} catch (Exception) {
				return;
			}
			var q = HttpUtility.ParseQueryString (c.Request.Url.Query);
			if (c.Request.HasEntityBody) {
				q.Add (HttpUtility.ParseQueryString (new StreamReader (c.Request.InputStream).ReadToEnd ()));
			}
			string body = null;
			lock (scores) {
				try {
					body = answer (c.Request.Url.AbsolutePath.Trim ('/'), q);
				} catch (Exception) {
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes (body ?? "unknown request");
			c.Response.StatusCode = body == null ? 404 : 200;
			c.Response.OutputStream.Write (bytes, 0, bytes.Length);
			c.Response.Close ();
		}
	}

	string answer (string path, System.Collections.Specialized.NameValueCollection q)
	{
		if (path == "start") {
			starts.Add (q ["level"] + "|" + q ["car"] + "|" + q ["id"]);
			return "ok";
		}
		if (path == "send") {
			scores.Add (new Score { level = q ["level"], car = q ["car"], id = q ["id"], name = q ["name"], replay = q ["replay"], time = number (q ["time"]), when = DateTime.UtcNow });
			return "ok";
		}
		if (path == "rank") {
			return (1 + bests (q ["level"], q ["car"], DateTime.MinValue).Count (s => s.time < number (q ["time"]))).ToString ();
		}
		if (path == "scores") {
			DateTime from = q ["range"] == "a" ? DateTime.UtcNow.AddDays (-1) : q ["range"] == "m" ? DateTime.UtcNow.AddDays (-30) : DateTime.MinValue;
			return string.Concat (bests (q ["level"], q ["car"], from).Take (10).Select (s => s.name + "|" + s.time.ToString ("F2", CultureInfo.InvariantCulture) + "\n"));
		}
		if (path == "ranks") {
			StringBuilder ranks = new StringBuilder ();
			foreach (string level in scores.Where (s => s.id == q ["id"] && s.car == q ["car"]).Select (s => s.level).Distinct ()) {
				List<Score> list = bests (level, q ["car"], DateTime.MinValue);
				ranks.Append (level + "|" + (1 + list.FindIndex (s => s.id == q ["id"])) + "\n");
			}
			return ranks.ToString ();
		}
		if (path == "bonus") {
			return bonus_offered ? "1" : "0";
		}
		return null;
	}

	// Each player's best score of a level and car since from, best first.
	List<Score> bests (string level, string car, DateTime from)
	{
		return scores.Where (s => s.level == level && s.car == car && s.when >= from).GroupBy (s => s.id)
			.Select (g => g.OrderBy (s => s.time).First ()).OrderBy (s => s.time).ToList ();
	}

	static float number (string s)
	{
		return float.Parse (s.Replace (',', '.'), CultureInfo.InvariantCulture);
	}
}
