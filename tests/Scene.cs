using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new launch: a new scene, its own log and PlayerPrefs, and the leaderboard stand-in on loopback.
public abstract class Scene {
	protected static readonly string table = Path.Combine(AppContext.BaseDirectory, "scores.txt");
	protected static readonly string folder = Serve(FreePort());
	protected readonly StringWriter log = new StringWriter();

	protected Scene () {
		PlayerLoop.Reset();
		Console.SetOut(log);
		PlayerPrefs.path = Path.GetTempFileName();
	}

	protected static int FreePort () {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	protected static string Serve (int port) {
		LeaderboardServer.Start(port, table);
		return "http://127.0.0.1:" + port + "/leaderboard/";
	}

	// Puts the script on a GameObject as the host does and works through the host's steps.
	protected static MonoBehaviour Run (string script, params string[] steps) {
		MonoBehaviour put = Program.Put(script);
		Steps(put, steps);
		return put;
	}

	protected static void Steps (MonoBehaviour script, params string[] steps) {
		foreach (string step in steps) {
			Assert.True(Program.Step(script, step), step);
		}
	}

	protected static GameObject Part (string name) {
		return GameObject.all.Find(gameObject => gameObject.name == name);
	}

	protected static string[] Drawn (string what) {
		return PlayerLoop.screen.Where(drawn => drawn.what == what).Select(drawn => drawn.text).ToArray();
	}

	protected static Rect Window () {
		return PlayerLoop.screen.Single(drawn => drawn.what == "window").rect;
	}
}
