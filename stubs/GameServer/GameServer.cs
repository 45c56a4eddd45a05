// Stand-in for the game's server: a small HTTP listener on 127.0.0.1 (a free port) that CommMgr
// talks to. GET /time answers the time from its own clock, GET /reward hands out the rewards
// queued with QueueReward (then forgets them), and every POST (login, user_status, item, stage,
// still) is kept in Reports as "path body". Started and stopped by the host (example or test).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer : IDisposable
{
	public readonly string URL;
	/// <summary>Added to the machine clock; or set FixedTime to answer one time.</summary>
	public TimeSpan Offset;
	public DateTime? FixedTime;

	readonly HttpListener listener = new HttpListener();
	readonly List<string> reports = new List<string>();
	readonly List<object> rewards = new List<object>();

	public GameServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		URL = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(URL + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public DateTime Now { get { return FixedTime ?? DateTime.Now + Offset; } }

	public List<string> Reports { get { lock (reports) return new List<string>(reports); } }

	public void QueueReward(ItemID item, int num)
	{
		lock (rewards) rewards.Add(new { item = (int)item, num });
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			try { Answer(listener.GetContext()); }
			catch (Exception) { }
		}
	}

	void Answer(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath.Trim('/');
		object reply;
		if (path == "time")
			reply = new { time = Now.ToString("s") };
		else if (path == "reward")
			lock (rewards) { reply = new { rewards = rewards.ToArray() }; rewards.Clear(); }
		else
		{
			string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
			lock (reports) reports.Add(path + " " + body);
			reply = new { result = 0 };
		}
		byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
		ctx.Response.ContentType = "application/json";
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
