// Boots the game as the example does (engine stand-in, game-server stand-in, a fresh save folder)
// for one test, and gives the test a player's taps and frames.
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

public abstract class GameTest : IDisposable
{
	protected readonly GameServer server = new GameServer();
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.LogToConsole = false;
		Application.persistentDataPath = saveDir;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 720;
		Screen.height = 1280;
		Screen.dpi = 320f;
		// A fresh app: MyPageMain keeps the story last tapped in a static.
		Selected(0);
	}

	protected static void Selected(int story)
	{
		typeof(MyPageMain).GetField("selectepisodenum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, story);
	}

	protected GameData Data { get { return GameMgr.Instance.gameData; } }

	// A save file the next start reads: a new game changed by edit.
	protected void Saved(Action<GameData> edit)
	{
		GameData data = new GameData();
		edit(data);
		Directory.CreateDirectory(saveDir);
		data.saveGameData();
	}

	// Starts the game in MyPage and lets it settle.
	protected void Start(int frames = 60)
	{
		Boot.Start(saveDir, server);
		Host.Step(frames);
	}

	// A tap on the active object of that name (its collider on), then frames for the game to answer.
	protected void Tap(string name, int frames = 30)
	{
		Assert.True(Boot.Tap(name), "nothing to tap: " + name + "\n" + Boot.Show());
		Host.Step(frames);
	}

	public void Dispose()
	{
		Host.Reset();
		server.Dispose();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}
}
