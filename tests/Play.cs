// Starts each test from a known state and plays the game through the example's host, as a player would.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Facebook;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// These static fields are shared by every test, so the assembly attribute above runs the tests one
/// at a time.
/// </summary>
public static class Play
{
	static StringWriter output;
	static HttpListener server;

	// What the game and the stand-ins printed since the start.
	public static string Output { get { return output.ToString(); } }

	// A fresh device (nothing saved) at the scene named; the Level_1 tutorials seen unless asked for.
	public static Host Start(string scene, bool online = false, bool tutorials = false)
	{
		// The saved data is wiped before the tutorial flags are written, so only these flags
		// survive.
		PlayerPrefs.DeleteAll();
		for (int i = 1; i <= 4 && !tutorials; i++)
		{
			PlayerPrefs.SetInt("ShowTutorial_" + i, 1);
		}
		foreach (var (type, field) in new[] {
			(typeof(GameController), "gameControllerInstance"),
			(typeof(SocialAPI), "socialApiInstance"),
			(typeof(AdMobController), "adMobControllerInstance"),
			(typeof(FacebookBehaviour), "facebookBehaviourInstance") })
		{
			// The game's singletons are cleared so each scene builds its own controllers instead
			// of keeping the last test's.
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		PlayGamesPlatform.Reset();
		FB.Reset();
		// A fixed seed makes the waves and every other random pick the same in every run.
		UnityEngine.Random.InitState(7);
		// When offline, requests go to a port that nothing listens on.
		WWW.redirectTo = online ? Server() : new Uri("http://localhost:" + FreePort() + "/");
		output = new StringWriter();
		// A new writer per test keeps Output to this test's lines.
		Console.SetOut(output);
		return Host.Start(scene);
	}

	// One of the level's wave prefabs (as SpawnEnemiesController brings them), put in at (x, y).
	public static GameObject Spawn(string name, float x, float y)
	{
		foreach (GameObject prefab in Find<SpawnEnemiesController>().enemy)
		{
			if (prefab.name == name)
			{
				return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
			}
		}
		// The name must match a prefab in the spawner's enemy list.
		throw new ArgumentException("No wave brings " + name);
	}

	// The AdMob banner that AdMobController keeps.
	public static BannerView Banner
	{
		get
		{
			FieldInfo banner = typeof(AdMobController).GetField("banner", BindingFlags.NonPublic | BindingFlags.Instance);
			return (BannerView)banner.GetValue(AdMobController.AdMobControllerProperties);
		}
	}

	public static PlayerBehaviour Player { get { return Find<PlayerBehaviour>(); } }
	public static ScoreCounter Score { get { return Find<ScoreCounter>(); } }

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public static int Count<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Length;
	}

	public static GameState State { get { return GameController.GameControllerProperties.GetCurrentGameState(); } }

	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		// Port 0 lets the system pick a free port; the probe is closed so the caller can take it.
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// A web server on this machine that answers every GET: the game is online.
	static Uri Server()
	{
		// One server is started the first time it is needed and then kept for every later online
		// test.
		if (server == null)
		{
			server = new HttpListener();
			server.Prefixes.Add("http://localhost:" + FreePort() + "/");
			server.Start();
			new Thread(() =>
			{
				while (server.IsListening)
				{
					HttpListenerContext context = server.GetContext();
					context.Response.StatusCode = 200;
					// Every request gets status 200 with a two-byte body.
					context.Response.Close(new byte[] { (byte)'o', (byte)'k' }, false);
				}
			}) { IsBackground = true }.Start();
		}
		foreach (string prefix in server.Prefixes)
		{
			return new Uri(prefix);
		}
		return null;
	}
}
