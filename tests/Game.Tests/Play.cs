// Drives the start as a user would: a server stand-in on a free port, a fresh data folder, the host's typed commands.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly GameServer.Server Server;
	public readonly string Data;
	public readonly StringWriter Out = new StringWriter();
	/// <summary>The server's user that ToMenu logged in.</summary>
	public GameServer.User User;

	/// <summary>SETUP changes the server before the game starts.</summary>
	public Play(bool withServer = true, string data = null, Action<GameServer.Server> setup = null)
	{
		Data = data ?? Path.Combine(Root, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Data);
		Environment.SetEnvironmentVariable("GAME_DATA", Data);
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		if (withServer)
		{
			var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
			Server = new GameServer.Server();
			setup?.Invoke(Server);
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

	/// <summary>The next start: the game starts again on the same data folder and server; returns what it printed.</summary>
	public string Restart()
	{
		int from = Out.GetStringBuilder().Length;
		Host.Start(Out);
		return Out.ToString().Substring(from);
	}

	/// <summary>
	/// A new user logged in and in scene Menu, through the "next start" path: a new server user (tutorial flag
	/// TUTORIAL, 100 = done) kept in the save (user id, password), privacy accepted (PlayerPrefs "init"), a GToken
	/// account kept (RaldanoCryptography GTokenID/GTokenPW "player"/"secret") and registered in the sign-in stand-in;
	/// then scene Top again: data check, automatic sign-in, game login, Loading, Menu. Leaves scene Menu loaded
	/// (over Loading), param/save holding the server's user (User), tables loaded; then, unless BONUS stays open, the day's
	/// login-bonus card closed as a player does first (it locks the menu's buttons). Returns what was printed.
	/// </summary>
	public string ToMenu(int tutorial = 100, bool bonusOpen = false)
	{
		lock (Server) { User = Server.NewUser(0, ""); User.Tutorial = tutorial; }
		Save save = Share.get().save;
		save.userID = User.Id;
		byte[] pw = Encoding.UTF8.GetBytes(User.Password);
		pw.CopyTo(save.password, 0);
		save.passwordLength = pw.Length;
		Share.get().file.save();
		PlayerPrefs.SetInt("init", 1);
		RaldanoCryptography.SetString("GTokenID", "player");
		RaldanoCryptography.SetString("GTokenPW", "secret");
		MelveLor.MelveLor.Instance.Register("player", "secret", "", "", "", "", MelveLor.Gender.Other, "");
		string log = Do("load Top", "wait 3");
		Assert.True(log.Contains("[scene] Menu"), log);
		if (!bonusOpen) log += Do("wait 1", "tap UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB/menu_attendance/btn_left", "wait 1");
		return log;
	}

	public void Dispose() => Server?.Stop();

	// Every data folder of this run, removed when the run ends.
	static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	static Play() => AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(Root, true); } catch (IOException) { } };
}
