using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, the example's scenes and the game's server stand-in on a
/// free loopback port; the engine's state is static, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable {
	GameServer.Server server;

	protected GameTest() {
		Runner.Reset();
		Scenes.Register();
		ServerDown();
		server = new GameServer.Server(Runner.GameServer);
	}

	/// <summary>Points GAME_SERVER at a loopback port where nothing listens.</summary>
	protected void ServerDown() {
		server?.Dispose();
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port);
		probe.Stop();
	}

	protected static void Registered(string name) {
		PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
		PlayerPrefs.SetString("m_pname", name);
	}

	protected static void Load(string scene) {
		Application.LoadLevel(scene);
		Runner.Frames(3);
	}

	protected static void Back() {
		Runner.Press(KeyCode.Escape);
		Runner.Frames(3);
	}

	protected static void Click(string name, string method) {
		GameObject.Find(name).SendMessage(method);
		Runner.Frames(3);
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static int Count(string text) => Runner.Printed.Count(line => line != null && line.Contains(text));
	protected static bool Printed(string text) => Count(text) > 0;

	public void Dispose() => server?.Dispose();
}
