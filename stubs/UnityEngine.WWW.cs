/*
 * Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a POST of a form, done at once, with the
 * answer's text and error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string> ();

		public void AddField (string field, string value)
		{
			fields [field] = value;
		}
	}

	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		public string text = string.Empty, error;

		public WWW (string url) : this (url, null)
		{
		}

		public WWW (string url, WWWForm form)
		{
			try {
				HttpResponseMessage r = form == null ? client.GetAsync (url).Result : client.PostAsync (url, new FormUrlEncodedContent (form.fields)).Result;
				text = r.Content.ReadAsStringAsync ().Result;
				if (!r.IsSuccessStatusCode) {
					error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
		}

		public static string EscapeURL (string s)
		{
			return WebUtility.UrlEncode (s);
		}
	}
}
