// Stand-in for Unity's engine: WWW, a real HTTP GET. It waits for the answer in its constructor, so a run repeats exactly.
using System;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
			catch (Exception e) { error = e.Message; text = ""; }
		}
	}
}
