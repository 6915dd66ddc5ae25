// Stand-in for the game's HTTP server: POST version/version.php (build check) and version/coupon.php (coupons), on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
	// Coupon codes carry their reward (MyGameInfo.CodeCheck): s[1] = N, s[1+N] = type, then value digit, divisor digit, power-of-ten letter ('a' = 0).
	// C1c51d: 5*10^3/1 = 5000 coins; G1g11c: 1*10^2/1 = 100 gems; S1s51a: StageClear(5), the first stage of the second area;
	// S1s51b: StageClear(50), every area cleared (the lab and the office open).
	public static readonly string[] DefaultCoupons = { "C1c51d", "G1g11c", "S1s51a", "S1s51b" };

	HashSet<string> m_AcceptedVersions;
	HashSet<string> m_Coupons;
	HashSet<string> m_UsedCoupons = new HashSet<string>();
	TcpListener m_Listener;

	public GameServer(IEnumerable<string> acceptedVersions, IEnumerable<string> coupons)
	{
		m_AcceptedVersions = new HashSet<string>(acceptedVersions);
		m_Coupons = new HashSet<string>(coupons);
	}

	// Port 0 takes a free port; returns the port it listens on.
	public int Start(int iPort)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, iPort);
		m_Listener.Start();
		new Thread(AcceptLoop) { IsBackground = true }.Start();
		return ((IPEndPoint)m_Listener.LocalEndpoint).Port;
	}

	public void Stop()
	{
		m_Listener.Stop();
	}

	void AcceptLoop()
	{
		try
		{
			while (true)
			{
				TcpClient client = m_Listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}
		// Stop() ends the loop.
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
		catch (InvalidOperationException) { }
	}

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			string strRequestLine = ReadLine(stream);
			int iLength = 0;
			string strHeader;
			while ((strHeader = ReadLine(stream)) != "")
			{
				if (strHeader.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					iLength = int.Parse(strHeader.Substring(15).Trim());
			}
			byte[] body = new byte[iLength];
			for (int iRead = 0; iRead < iLength; )
				iRead += stream.Read(body, iRead, iLength - iRead);

			string[] parts = strRequestLine.Split(' ');
			var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
			string strPath = parts.Length > 1 ? parts[1] : "";
			byte[] answer = parts[0] == "POST" ? Answer(strPath.TrimStart('/'), form) : null;
			Console.WriteLine(strRequestLine + " " + Encoding.UTF8.GetString(body) + " -> " + (answer == null ? "404" : Encoding.UTF8.GetString(answer)));

			string strStatus = answer == null ? "404 Not Found" : "200 OK";
			answer = answer ?? new byte[0];
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + strStatus + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(answer, 0, answer.Length);
		}
	}

	byte[] Answer(string strPath, System.Collections.Specialized.NameValueCollection form)
	{
		if (strPath == "version/version.php")
			return Encoding.ASCII.GetBytes(m_AcceptedVersions.Contains(form["version"] ?? "") ? "TRUE" : "FALSE");

		if (strPath == "version/coupon.php")
		{
			string strCode = form["cfname"] ?? "";
			string strResult = "110";
			lock (m_UsedCoupons)
			{
				if (m_Coupons.Contains(strCode))
					strResult = m_UsedCoupons.Add((form["pname"] ?? "") + "\n" + strCode) ? "100" : "120";
			}
			// The game drops the reply's first 3 bytes, a UTF-8 byte-order mark.
			return Encoding.UTF8.GetBytes("\uFEFF" + strResult);
		}
		return null;
	}

	static string ReadLine(Stream stream)
	{
		var line = new StringBuilder();
		int c;
		while ((c = stream.ReadByte()) >= 0 && c != '\n')
		{
			if (c != '\r')
				line.Append((char)c);
		}
		return line.ToString();
	}
}

static class Program
{
	// A comma-separated setting, or the defaults when it is unset.
	static string[] Setting(string strName, string[] defaults)
	{
		string strValue = Environment.GetEnvironmentVariable(strName);
		return string.IsNullOrEmpty(strValue) ? defaults : strValue.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
	}

	static void Main(string[] args)
	{
		GameServer server = new GameServer(Setting("ACCEPTED_VERSIONS", new[] { CurrentBundleVersion.version_sha1 }), Setting("COUPONS", GameServer.DefaultCoupons));
		int iPort = server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + iPort + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
