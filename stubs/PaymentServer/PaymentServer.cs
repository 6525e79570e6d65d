// Stand-in for the payment and promotion server: a local HTTP server on 127.0.0.1 that refuses every activation code and sign-up.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// WWW reaches it through the engine's WWW.Proxy setting, so requests arrive in proxy form
/// ("GET http://payment.example/PayMobilePbs/... HTTP/1.1"); origin form ("GET /PayMobilePbs/...")
/// is accepted too. The DES "message" parameter is decoded with the client's key and the reply is
/// DES-encoded the same way: activation codes (QueryActiveCode, UseActiveCode) get
/// {"resultcode":"01"} (invalid), the sign-up (LotteryActivity) gets {"resultcode":"04"} (no such
/// activity), a message that does not decode gets {"resultcode":"99"}. Any other URL gets a plain
/// 200 "ok".
/// </summary>
public static class PaymentServer
{
	// The key xmStoreSDK and InternetTest encrypt with.
	const string Key = "KEY_HERE";

	static TcpListener listener;
	static Thread thread;

	/// <summary>Decoded messages received, as "path message", oldest first.</summary>
	public static readonly List<string> Received = new List<string>();

	/// <summary>Starts on a free port; returns the base URL, e.g. "http://127.0.0.1:5123".</summary>
	public static string Start()
	{
		Stop();
		lock (Received)
			Received.Clear();
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		TcpListener l = listener;
		thread = new Thread(() => Serve(l)) { IsBackground = true, Name = "PaymentServer" };
		thread.Start();
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public static void Stop()
	{
		if (listener == null)
			return;
		listener.Stop();
		thread.Join(2000);
		listener = null;
		thread = null;
	}

	static void Serve(TcpListener l)
	{
		while (true)
		{
			TcpClient client;
			try { client = l.AcceptTcpClient(); }
			catch (Exception) { return; }
			ThreadPool.QueueUserWorkItem(_ => Handle(client));
		}
	}

	static void Handle(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				string[] requestLine = ReadHead(stream).Split(' ');
				string body = requestLine.Length >= 2 ? Reply(requestLine[1]) : "ok";
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
					+ bytes.Length + "\r\nConnection: close\r\n\r\n";
				stream.Write(Encoding.ASCII.GetBytes(head));
				stream.Write(bytes);
			}
			catch (Exception) { }
		}
	}

	// Reads up to the blank line after the headers; returns the request line.
	static string ReadHead(NetworkStream stream)
	{
		StringBuilder head = new StringBuilder();
		int b;
		while ((b = stream.ReadByte()) != -1)
		{
			head.Append((char)b);
			if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
				break;
		}
		string text = head.ToString();
		int end = text.IndexOf("\r\n");
		return end < 0 ? text : text.Substring(0, end);
	}

	static string Reply(string target)
	{
		// Proxy form carries scheme and host: keep only the path and query.
		if (target.StartsWith("http://") || target.StartsWith("https://"))
		{
			int slash = target.IndexOf('/', target.IndexOf("//") + 2);
			target = slash < 0 ? "/" : target.Substring(slash);
		}
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		if (!path.StartsWith("/PayMobilePbs/servlet/"))
			return "ok";

		string message = DESTools.DESDeCode2(QueryValue(q < 0 ? "" : target.Substring(q + 1), "message"), Key);
		lock (Received)
			Received.Add(path + " " + message);

		string code;
		if (message == "")
			code = "99";
		else if (path.EndsWith("/Activity/LotteryActivity"))
			code = "04";
		else if (path.EndsWith("/activeCode/QueryActiveCode") || path.EndsWith("/activeCode/UseActiveCode"))
			code = "01";
		else
			return "ok";
		return DESTools.DESEnCode2("{\"resultcode\":\"" + code + "\"}", Key);
	}

	static string QueryValue(string query, string name)
	{
		foreach (string pair in query.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0 && pair.Substring(0, eq) == name)
				return Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
		}
		return "";
	}
}
