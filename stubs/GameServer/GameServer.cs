// Stand-in for the game's server (its PHP pages): listens on 127.0.0.1 only; /<page>.php (GET or POST form)
// is answered with <folder>/<page>.json, any other path with that file of the folder, else 404.
// Each request and each of its form fields is printed on a line of its own (and kept in Log).
// Usage: dotnet run --project stubs/GameServer -- <port> <folder>; tests use Start and Stop.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;

public sealed class GameServer
{
	readonly HttpListener listener = new HttpListener();
	readonly string folder;
	public readonly string Url;
	public readonly List<string> Log = new List<string>();

	static void Main(string[] args)
	{
		GameServer server = Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("game server on " + server.Url + ", answering from " + server.folder);
		Thread.Sleep(Timeout.Infinite);
	}

	// Port 0: a free port.
	public static GameServer Start(int port, string folder)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		return new GameServer("http://127.0.0.1:" + port + "/", Path.GetFullPath(folder));
	}

	GameServer(string url, string folder)
	{
		Url = url;
		this.folder = folder;
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;
		Print(request.HttpMethod + " " + path);
		if (request.HasEntityBody)
		{
			NameValueCollection fields = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
			foreach (string key in fields)
				Print("  " + key + " = " + fields[key]);
		}
		string file = Path.Combine(folder, Uri.UnescapeDataString(path.TrimStart('/')));
		if (file.EndsWith(".php"))
			file = Path.ChangeExtension(file, ".json");
		using (HttpListenerResponse response = context.Response)
		{
			if (!File.Exists(file))
			{
				response.StatusCode = 404;
				return;
			}
			byte[] bytes = File.ReadAllBytes(file);
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}

	void Print(string line)
	{
		Console.WriteLine(line);
		lock (Log)
			Log.Add(line);
	}
}
