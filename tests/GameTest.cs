// Boots the game as the example does (engine stand-in, game-server stand-in, a fresh save folder)
// for one test, and gives the test a player's taps and frames.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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

	// A drag of the named slider to value and its release, then frames for the game to answer.
	protected void Slide(string name, float value, int frames = 30)
	{
		Assert.True(Boot.Slide(name, value), "nothing to slide: " + name + "\n" + Boot.Show());
		Host.Step(frames);
	}

	// Runs frames, giving the files and replies the game waits on time to arrive, until ok.
	protected static void Until(Func<bool> ok)
	{
		for (DateTime end = DateTime.Now.AddSeconds(5); !ok() && DateTime.Now < end; Thread.Yield()) Host.Step();
		Assert.True(ok(), Boot.Show());
	}

	// Until the object can be tapped (a talk runs once TalkSkip can).
	protected static void Wait(string name)
	{
		Until(() => Boot.Reachable().Any(go => go.name == name));
	}

	public void Dispose()
	{
		Host.Reset();
		server.Dispose();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}
}
