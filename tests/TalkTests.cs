// The Talk scene (jobs 9 and 10) played through taps, then the rules they rest on: the script parser,
// the ending choice per story and the game flags a talk's end leaves.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Example;
using UnityEngine;
using Xunit;

public class TalkTests : GameTest
{
	static readonly string[] TIME = { "morning", "noon", "night" };
	// A page break: its 15 other fields keep the 16-field stride and are never read.
	const string BREAK = "1,-,-,-,-,-,-,-,-,-,-,-,-,-,-,-";

	// A record: page flag, background, portrait, x, y, (unused), scale, name plate, voice, se, bgm, fade, env, fade, pd, text.
	static string Line(CharaID chara, string name, string text, int voice = -1)
	{
		return "0," + (int)BgID.park_gd + "," + (int)chara + ",0,0,1,1," + name + "," + voice + ",-1,-1,0,-1,0,-2," + text;
	}

	static TextAsset Script(params string[] records)
	{
		return new TextAsset(records.Length + "," + string.Join(",", records));
	}

	static string Text()
	{
		return GameObject.Find("Text").GetComponent<UILabel>().text;
	}

	static void Sees(params string[] items)
	{
		string screen = Boot.Show();
		foreach (string item in items) Assert.True(screen.Contains(item), item + " not in\n" + screen);
	}

	// Until MyPage has settled (sounds loaded, the touch block gone for good); in Talk at once.
	static void Settle()
	{
		for (int i = 0; i < 2; i++)
		{
			Until(() => GameObject.Find("TouchBlock") == null && SingletonMonoBehaviour<SoundMgr>.Instance.IsEndLoad());
			Host.Step(10);
		}
	}

	void Past(Action<GameData> edit)
	{
		Saved(d => { d.tutorialFlag = TutorialID.TUTORIAL_END; d.loginTime = DateTime.Now; d.nickname = "小明"; edit(d); });
		Start();
		Settle();
	}

	// Into Talk with the fields MyPage sets, once the scene has settled; lets the script run 40 frames.
	void Enter(Action<GameData> edit)
	{
		Host.Step(5);
		Settle();
		edit(Data);
		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.TALK);
		Host.Step();
		Wait("TalkSkip");
		Host.Step(40);
	}

	// A button of the minigame stand-in; back in Talk, lets the script run 40 frames.
	void MiniGame(string button)
	{
		Tap(button, 1);
		Wait("TalkSkip");
		Host.Step(40);
	}

	// Taps and runs frames until the scene changes (the flags are read before the next scene starts).
	static string Leave(string name)
	{
		Host.Step(10);
		Assert.True(Boot.Tap(name), name + "\n" + Boot.Show());
		for (int i = 0; i < 200 && Application.loadedLevelName == "Talk"; i++) Host.Step();
		return Application.loadedLevelName;
	}

	// A WAV clip of 200 frames (30 Hz, 8-bit mono).
	static byte[] Wav()
	{
		byte[] wav = new byte[244];
		Encoding.ASCII.GetBytes("RIFF    WAVEfmt ").CopyTo(wav, 0);
		Buffer.BlockCopy(new[] { 16, 0x10001, 30, 30, 0x80001, 0x61746164, 200 }, 0, wav, 16, 28);
		return wav;
	}

	void Reported(params string[] reports)
	{
		for (int i = 0; i < 100 && !reports.All(server.Reports.Contains); i++) Thread.Sleep(20);
		foreach (string r in reports) Assert.Contains(r, server.Reports);
	}

	// Job 9: a date's script (speed 0: 4 frames a character), name plate, portraits, background, pages, back, home, auto, skip,
	// MiniGame lost: the miss script, and nothing added.
	[Fact]
	public void DateTalkPlaysScriptThenMiniGame()
	{
		Past(d => d.messageSpeed = 0);
		Host.RegisterResource("Talk/Script/date/talk_date_park1_" + TIME[Data.timePart] + "_begin", Script(
			Line(CharaID.STAND_NORMAL, "name_a", "今天天气很好我们一起去公园散步吧"),
			Line(CharaID.SIDE_SMILE, "name_a", "好啊"),
			BREAK,
			Line(CharaID.STAND_SMILE, "empty", "第二页"),
			BREAK,
			Line(CharaID.STAND_SMILE, "name_b", "第三页"),
			BREAK));
		foreach (string tex in new[] { "Bg/park_gd", "Chara/STAND_NORMAL", "Chara/SIDE_SMILE", "Chara/STAND_SMILE" })
		{
			Host.RegisterResource("Talk/" + tex, new Texture { name = tex });
		}
		Tap("ButtonDate", 90);
		Tap("Location1");
		Tap("LocationYes");
		Wait("BeginWindow");
		Host.Step(40);
		Sees("BeginWindowLabel: 在公园约会", "Bg: Bg/park_gd");
		Tap("BeginWindow");
		Sees("Name: name_a", "Chara(Clone): Chara/STAND_NORMAL");
		int shown = Text().Length;
		Host.Step(8);
		Assert.Equal(shown + 2, Text().Length);

		Tap("TalkNext", 10);
		Assert.Equal("今天天气很好我们一起去公园散步吧\n好啊\n", Text());
		Sees("Chara(Clone): Chara/STAND_NORMAL", "Chara(Clone): Chara/SIDE_SMILE");
		Host.Step(20);
		Sees("NextPage: next");
		Assert.DoesNotContain("STAND_NORMAL", Boot.Show());

		Tap("TalkNext");
		Assert.Equal("第二页\n", Text());
		Assert.Null(GameObject.Find("Name"));
		Tap("TalkBack");
		Assert.StartsWith("今天", Text());
		Sees("Name: name_a");

		Tap("TalkHome");
		string paused = Text();
		Host.Step(20);
		Assert.Equal(paused, Text());
		Tap("HomeNo");
		Assert.NotEqual(paused, Text());

		Tap("TalkAuto", 130);
		Sees("TalkAuto: autoB2");
		Assert.Equal("第二页\n", Text());
		Assert.Equal("MiniGame", Leave("TalkSkip"));
		Assert.Equal(0, Data.minigameType);
		int friendship = Data.friendshipNowCount;
		MiniGame("MiniGameLose");
		Tap("TalkSkip");
		Sees("EndWindowLabel: 公园约会失败…");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(friendship, Data.friendshipNowCount);
		Assert.All(Data.collectionList, c => Assert.Equal(0, c));
		Assert.Empty(Host.Errors);
	}

	// Job 10: story 9 the first time: voice mark, one choice, ending 1 (no portrait left over), its flag and still.
	[Fact]
	public void EpisodeNineChoiceWindowPlaysEnding()
	{
		Past(d =>
		{
			d.episodeCount = 9;
			d.friendshipNowCount = KSStaticData.get_story_friendship_max(9);
			for (int i = 0; i < 9; i++) d.LF_episode[i] = 4;
			d.LF_episode[9] = 2;
		});
		Host.RegisterResource("Talk/Script/episode/talk_episode_begin_10", Script(
			Line(CharaID.STAND_NORMAL, "name_a", "我有话想对你说", (int)GameSoundID.EP10_01), BREAK));
		Host.RegisterResource("Talk/Chara/STAND_NORMAL", new Texture { name = "STAND_NORMAL" });
		Host.RegisterResource("Talk/Script/ending/talk_ending_01", Script(Line(CharaID.EMPTY, "name_a", "我们永远在一起"), BREAK));
		Directory.CreateDirectory(Path.Combine(saveDir, "ab", "Sound0"));
		File.WriteAllBytes(Path.Combine(saveDir, "ab", "Sound0", "EP10_01.wav"), Wav());
		GameMgr.Instance.assetBundleURL = "file://" + Path.Combine(saveDir, "ab") + "/";

		Tap("ButtonEpisode", 60);
		Tap("EpisodeYes");
		Wait("TalkSkip");
		Host.Step(20);
		GameMgr.Instance.assetBundleURL = Boot.AssetURL;
		Assert.Equal("我有话想对你说\n", Text());
		Sees("Voice: voice_on", "Chara(Clone): STAND_NORMAL");
		Host.Step(200);
		Sees("Voice: voice_off");

		Tap("TalkNext");
		Sees("SelectUp: sentaku00");
		Assert.DoesNotContain("SelectDown", Boot.Show());
		Tap("SelectUp");
		Wait("TalkSkip");
		Host.Step(30);
		Assert.Equal("我们永远在一起\n", Text());
		Assert.DoesNotContain("Chara(Clone)", Boot.Show());
		Tap("TalkNext");
		Sees("EndWindowLabel: 结局1 完");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(1, Data.isClearEndingFirst);
		Assert.Equal(1, Data.LF_still[8]);
		Assert.Equal(1, Data.stillList[8]);
		Assert.Equal(9, Data.episodeCount);
		Reported("still still=8");
		Assert.Empty(Host.Errors);
	}

	// 16 fields a record; #player lines cut at 18, the rest before the next line or alone at a page break; 999999; home Yes.
	[Fact]
	public void ScriptRecordsPagesPlayerNameAndPlaceholder()
	{
		Past(d => { });
		string path = "Talk/Script/date/talk_date_room1_" + TIME[Data.timePart] + "_miss";
		Host.RegisterResource(path, Script(
			Line(CharaID.EMPTY, "empty", "#player今天我们一起去看海吧你说好不好呀我们走"),
			Line(CharaID.EMPTY, "empty", "出发"),
			BREAK,
			Line(CharaID.EMPTY, "empty", "再见#player明天见面的时候一定要准时到达哦"),
			BREAK,
			Line(CharaID.EMPTY, "empty", "好的"),
			BREAK));
		Enter(d => d.talkPart = 1);
		Assert.Equal("小明今天我们一起去看海吧你说好不好呀\n我们走出发\n", Text());
		Tap("TalkNext", 100);
		Assert.Equal("再见小明明天见面的时候一定要准时到达\n哦", Text());
		Tap("TalkNext", 100);
		Assert.Equal("好的\n", Text());

		Host.RegisterResource(path, new TextAsset("999999,x,y"));
		Enter(d => { });
		Assert.Equal("仮データです", Text());
		Tap("TalkHome");
		Assert.Equal("MyPage", Leave("HomeYes"));
		Assert.Empty(Host.Errors);
	}

	// Story 9 after ending 1: two choices, go on; 12: MiniGame, then one choice (ending 2); 14: two, the second ending 3.
	[Fact]
	public void EndingChoicePerStory()
	{
		Past(d => { });
		Enter(d => { d.talkType = 1; d.storyCount = 9; d.episodeCount = 9; d.isClearEndingFirst = 1; });
		Tap("TalkSkip");
		Sees("SelectUp: sentaku00", "SelectDown: sentaku01");
		Tap("SelectDown", 90);
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(10, Data.episodeCount);

		Enter(d => { d.talkType = 1; d.storyCount = 12; d.episodeCount = 12; d.talkPart = 0; });
		Assert.Equal("MiniGame", Leave("TalkSkip"));
		Assert.Equal(1, Data.minigameType);
		Assert.Equal(12, Data.episodeCount);

		MiniGame("MiniGameWin");
		Tap("TalkSkip");
		Sees("SelectUp: sentaku02");
		Assert.DoesNotContain("SelectDown", Boot.Show());
		Tap("SelectUp");
		Wait("TalkSkip");
		Tap("TalkSkip");
		Sees("EndWindowLabel: 结局2 完");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(1, Data.isClearEndingSecond);
		Assert.Equal(1, Data.LF_still[9]);

		Enter(d => { d.storyCount = 14; d.episodeCount = 14; d.talkPart = 0; d.LF_episode[14] = 2; });
		Tap("TalkSkip");
		Sees("SelectUp: sentaku04", "SelectDown: sentaku05");
		Tap("SelectDown");
		Wait("TalkSkip");
		Tap("TalkSkip");
		Sees("EndWindowLabel: 结局3 完");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(1, Data.isClearEndingThird);
		Assert.Equal(3, Data.LF_episode[14]);
		Assert.Equal(1, Data.episodeReadList[14]);
		Assert.Equal(1, Data.LF_still[7]);
		Assert.Equal(1, Data.LF_still[10]);
		Reported("still still=9", "still still=7", "still still=10");
		Assert.Empty(Host.Errors);
	}

	// Portraits: a second pose during a fade-in leaves no half-faded first one; a release mid-fade stops the fade.
	[Fact]
	public void PortraitFadesLeaveNoGhostAndStopOnRelease()
	{
		Past(d => { });
		Enter(d => d.talkType = 2);
		TalkChara chara = Host.SceneObjects().Select(go => go.GetComponent<TalkChara>()).First(c => c != null);
		chara.Init(new System.Collections.Generic.List<CharaID> { CharaID.STAND_NORMAL, CharaID.SIDE_NORMAL });
		Host.Step(2);
		chara.ChangeChara(CharaID.STAND_NORMAL);
		Host.Step(5);
		chara.ChangeChara(CharaID.SIDE_NORMAL);
		Host.Step(30);
		Assert.True(chara.IsDone());
		Assert.Single(chara.GetComponentsInChildren<Chara>());

		chara.ChangeChara(CharaID.STAND_SMILE);
		Host.Step(5);
		chara.Release();
		Host.Step(2);
		Assert.Empty(Host.Errors);
	}

	// A date won in the minigame (score capped, its piece completes the collection: episode and side story unlocked), an episode end (next story, still), a side-story end.
	[Fact]
	public void GameFlagsAfterDateEpisodeAndSideStory()
	{
		Past(d =>
		{
			d.episodeCount = 2;
			d.friendshipNowCount = KSStaticData.get_story_friendship_max(2) - 10;
			for (int i = 10; i < 14; i++) d.collectionList[i] = 1;
		});
		Tap("ButtonDate", 90);
		Tap("Location1");
		Tap("LocationYes");
		Wait("BeginWindow");
		Host.Step(40);
		Tap("BeginWindow");
		Assert.Equal("MiniGame", Leave("TalkSkip"));
		MiniGame("MiniGameWin");
		Assert.Equal(1, Data.collectionList[14]);
		Assert.Equal("仮データです", Text());
		Tap("TalkSkip");
		Sees("约会成功！");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(Data.friendshipMaxCount, Data.friendshipNowCount);
		Assert.Equal(1, Data.LF_episode[2]);
		Assert.Equal(1, Data.LF_subepisode[2]);
		Assert.Equal(0, Data.score);
		Assert.False(Data.isClear);

		Enter(d => { d.talkType = 1; d.storyCount = 2; d.talkPart = 0; d.LF_episode[2] = 2; });
		Tap("TalkSkip");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(3, Data.episodeCount);
		Assert.Equal(0, Data.friendshipNowCount);
		Assert.Equal(3, Data.LF_episode[2]);
		Assert.Equal(1, Data.episodeReadList[2]);
		Assert.Equal(1, Data.stillList[1]);

		Enter(d => { d.talkType = 2; d.storyCount = 3; d.talkPart = 0; d.LF_subepisode[3] = 2; });
		Tap("TalkSkip");
		Assert.Equal("MyPage", Leave("EndWindow"));
		Assert.Equal(3, Data.LF_subepisode[3]);
		Assert.Equal(1, Data.subReadList[3]);
		Assert.Equal(1, Data.stillList[14]);
		Reported("stage stage=2", "still still=1", "still still=14");
		Assert.Empty(Host.Errors);
	}
}
