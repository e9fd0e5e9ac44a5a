// Stand-in for the app's web server and statistics server: serves a folder's files and takes statistics recordings, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class WebServer
{
	// The path of the statistics IP link (TBStatistics); any host, since runs reach it as an http_proxy.
	const string IpLinkPath = "/secure/home_server/save_load_ip.php";

	readonly string folder;
	TcpListener listener;

	public int Port { get; }
	public string Address => "127.0.0.1:" + Port;
	public List<string> Recordings { get; } = new List<string>();

	public WebServer(string folder)
	{
		this.folder = folder;
		Port = int.Parse(Environment.GetEnvironmentVariable("WEB_SERVER_PORT") ?? "8765");
	}

	public void Start()
	{
		listener = new TcpListener(IPAddress.Loopback, Port);
		listener.Start();
		Task.Run(accept);
	}

	public void Stop()
	{
		listener.Stop();
	}

	async Task accept()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; } // stopped
			_ = Task.Run(() => serve(client));
		}
	}

	void serve(TcpClient client)
	{
		using (client)
		{
			var stream = client.GetStream();
			string[] request = readLine(stream).Split(' ');
			int length = 0;
			string line;
			while ((line = readLine(stream)).Length > 0)
			{
				int colon = line.IndexOf(':');
				if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
					length = int.Parse(line.Substring(colon + 1).Trim());
			}
			var body = new byte[length];
			for (int read = 0, n; read < length && (n = stream.Read(body, read, length - read)) > 0; read += n) { }

			// Absolute form (proxy) or origin form: keep the path only.
			string path = Uri.UnescapeDataString(new Uri(new Uri("http://127.0.0.1"), request[1]).AbsolutePath);

			if (request[0] == "POST")
			{
				string recording = Encoding.UTF8.GetString(body);
				Console.WriteLine("statistics recording: " + recording);
				lock (Recordings)
					Recordings.Add(recording);
				respond(stream, "200 OK", "text/plain", Encoding.UTF8.GetBytes("ok"));
			}
			else if (path.EndsWith(IpLinkPath))
				respond(stream, "200 OK", "text/plain", Encoding.UTF8.GetBytes("127.0.0.1"));
			else
			{
				string file = Path.Combine(folder, path.TrimStart('/'));
				if (File.Exists(file))
					respond(stream, "200 OK", contentType(file), File.ReadAllBytes(file));
				else
					respond(stream, "404 Not Found", "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
		}
	}

	static string readLine(Stream stream)
	{
		var line = new StringBuilder();
		int b;
		while ((b = stream.ReadByte()) >= 0 && b != '\n')
			if (b != '\r')
				line.Append((char)b);
		return line.ToString();
	}

	static string contentType(string file)
	{
		switch (Path.GetExtension(file).ToLowerInvariant())
		{
			case ".json": return "application/json";
			case ".png": return "image/png";
			case ".jpg": case ".jpeg": return "image/jpeg";
			default: return "text/plain";
		}
	}

	static void respond(Stream stream, string status, string type, byte[] content)
	{
		var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type +
			"\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(content, 0, content.Length);
	}
}
