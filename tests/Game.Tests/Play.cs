// Drives the start as a user would: a server stand-in on a free port, a fresh data folder, the host's typed commands.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly GameServer.Server Server;
	public readonly string Data;
	public readonly StringWriter Out = new StringWriter();

	public Play(bool withServer = true, string data = null)
	{
		Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Data);
		Environment.SetEnvironmentVariable("GAME_DATA", Data);
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		if (withServer)
		{
			var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
			Server = new GameServer.Server();
			Server.Start(port);
			Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
		}
		Host.Start(Out);
	}

	/// Runs the commands, one a line; returns what they printed.
	public string Do(params string[] lines)
	{
		int from = Out.GetStringBuilder().Length;
		foreach (var l in lines) Host.Execute(l);
		return Out.ToString().Substring(from);
	}

	public void Dispose() => Server?.Stop();
}
