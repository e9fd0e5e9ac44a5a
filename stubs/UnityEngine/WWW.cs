// Stand-in for the engine (UnityEngine): WWW, a web request run in the background (file:// read from disk, http:// through HttpClient, which honours http_proxy).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : CustomYieldInstruction
	{
		readonly string link;
		byte[] data;
		string err;
		volatile bool done;

		public WWW(string url) : this(url, null) { }

		// With postData the request is a POST of those bytes.
		public WWW(string url, byte[] postData)
		{
			link = url;
			Task.Run(() => load(postData));
		}

		async Task load(byte[] postData)
		{
			try
			{
				var uri = new Uri(link);
				if (uri.IsFile)
				{
					if (File.Exists(uri.LocalPath)) data = File.ReadAllBytes(uri.LocalPath);
					else err = "Couldn't open file " + uri.LocalPath;
				}
				else
				{
					// The proxy setting is read for each request, so a run may set it at any time.
					string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
					using var http = new HttpClient(new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) });
					HttpResponseMessage res = postData == null ? await http.GetAsync(uri)
						: await http.PostAsync(uri, new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
					data = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				err = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public override bool keepWaiting { get { return !done; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// A new texture of the decoded image; null when the reply is no image.
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				return t.LoadImage(bytes) ? t : null;
			}
		}

		public AudioClip GetAudioClip(bool threeD)
		{
			return AudioClip.fromWav(bytes, Path.GetFileNameWithoutExtension(new Uri(link).LocalPath));
		}
	}
}
