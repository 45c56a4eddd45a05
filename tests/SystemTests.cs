// Jobs 11-16 (option, popups, sound, ads and bars, save data, tweets) and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a settled save, so the login popup doesn't cover the page being tested.
/// </summary>
public class SystemTests : GameTest
{
	static SoundMgr Sound { get { return SingletonMonoBehaviour<SoundMgr>.Instance; } }
	static PopupMgr Popup { get { return SingletonMonoBehaviour<PopupMgr>.Instance; } }
	/// <summary>
	/// Lets a test delete the save and see whether closing the option wrote it again.
	/// </summary>
	string SaveFile { get { return Path.Combine(saveDir, "GameData.json"); } }

	// A player past the tutorials who logged in just now (no login popup).
	void Settled(Action<GameData> edit = null)
	{
		Saved(d => { d.tutorialFlag = TutorialID.TUTORIAL_END; d.loginTime = DateTime.Now; if (edit != null) edit(d); });
	}

	static T Find<T>() where T : Component
	{
		// The first active component of type T; First throws when none is found, unlike
		// MyPageTests.Find, which returns null.
		return Host.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	static bool Shown(string name)
	{
		return Host.SceneObjects().Any(go => go.name == name && go.activeInHierarchy);
	}

	static AudioSource Music()
	{
		// Single throws unless exactly one of the two music sources is playing, so each call also
		// checks that they never play together.
		return new[] { Sound.bgmAudioSourceP, Sound.bgmAudioSourceB }.Single(s => s.isPlaying);
	}

	[Fact]
	public void OptionSlidersShowSavedValuesSetVolumesLiveAndSaveOnCloseWhenChanged()
	{
		Settled(d => { d.bgmVolume = 0.5f; d.seVolume = 0.4f; d.voiceVolume = 0.3f; d.messageSpeed = 1; });
		Start();
		Tap("MenuButton", 40);
		Option op = Find<Option>();
		// messageSpeed 1 shows as 0.33 on the four-step slider (0, 0.33, 0.66, 1).
		Assert.Equal(new[] { 0.5f, 0.4f, 0.3f, 0.33f }, new[] { op.bgmSlider.value, op.seSlider.value, op.voiceSlider.value, op.messageSlider.slider.value });
		Assert.Equal(1, op.messageSlider.messageSpeed);
		// The save is deleted first, so its absence after closing shows that an unchanged option
		// writes nothing.
		File.Delete(SaveFile);
		Tap("OptionClose", 40);
		Assert.False(File.Exists(SaveFile));

		Tap("MenuButton", 40);
		Slide("bgmSlider", 0.2f);
		Slide("seSlider", 0.6f);
		Assert.Equal(0.2f, Music().volume);
		// Sliding the SE volume plays a sample SE at the new volume, which Boot.Show lists as a
		// line.
		Assert.Contains("sound SE_022 0.60", Boot.Show());
		Slide("voiceSlider", 0.7f);
		// The voice sample is one of three clips, so the pattern allows any of them.
		Assert.Matches("sound HS_0(24|32|43) 0.70", Boot.Show());
		Slide("messageSlider", 0.6f);
		// 0.6 snaps to 0.66, speed 2, which the closing save keeps.
		Assert.Equal(0.66f, op.messageSlider.slider.value);
		Tap("OptionClose", 40);
		GameData saved = GameData.loadGameData();
		Assert.Equal(new[] { 0.2f, 0.6f, 0.7f }, new[] { saved.bgmVolume, saved.seVolume, saved.voiceVolume });
		Assert.Equal(2, saved.messageSpeed);

		Tap("MenuButton", 40);
		Tap("OptionReset");
		Tap("OptionClose", 40);
		saved = GameData.loadGameData();
		// Reset puts the music back at 0.8 and SE and voice at 1, and the playing music follows at
		// once.
		Assert.Equal(new[] { 0.8f, 1f, 1f }, new[] { saved.bgmVolume, saved.seVolume, saved.voiceVolume });
		Assert.Equal(3, saved.messageSpeed);
		Assert.Equal(0.8f, Music().volume);

		// A new player's speed (3: the slider's own start) is kept when only a volume moves.
		Settled();
		Start();
		Tap("MenuButton", 40);
		Slide("bgmSlider", 0.5f);
		Tap("OptionClose", 40);
		Assert.Equal(3, GameData.loadGameData().messageSpeed);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OptionOpensRegistrationRecommendFaqScenesAndReopensOnReturnAndTheExitPopup()
	{
		Settled();
		Start();
		Tap("MenuButton", 40);
		Tap("OptionExit");
		Assert.True(Shown("ExitWindowTitle") && Shown("OptionClose"));
		Tap("ExitWindowClose");
		Assert.False(Shown("ExitWindowTitle"));

		// Each button changes scene, sets optionSceneChangeFlag to 1 and browserURL (empty for
		// registration); loading MyPage again must reopen the option.
		foreach (var (button, scene, url) in new[] { ("OptionRegist", "RegistUser", ""), ("OptionRecommend", "Browser", "http://app.example/recommend"), ("OptionFAQ", "Browser", "http://app.example/question") })
		{
			Tap(button);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(1, Data.optionSceneChangeFlag);
			Assert.Equal(url, Data.browserURL);
			Application.LoadLevel("MyPage");
			Host.Step(60);
			Assert.True(Shown("OptionClose"));
		}
		Tap("OptionClose", 40);
		Assert.Equal(0, Data.optionSceneChangeFlag);
		// With the option shut, the menu button takes taps again.
		Assert.True(Boot.Tap("MenuButton"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MessageSpeedSnapsToFourStepsAndTheSetterClamps()
	{
		// The slider reports its moves to UpdateValue, as the Option prefab wires it.
		OptionMessageControl c = new GameObject("m").AddComponent<OptionMessageControl>();
		c.slider = c.gameObject.AddComponent<UISlider>();
		c.slider.eventReceiver = c.gameObject;
		c.slider.functionName = "UpdateValue";
		// Snap points: below 0.25 → 0, from 0.25 → 0.33 (speed 1), from 0.5 → 0.66 (2), from 0.75
		// → 1 (3); 0.74 still snaps down to 0.66.
		foreach (var (value, snapped, speed) in new[] { (0.24f, 0f, 0), (0.25f, 0.33f, 1), (0.5f, 0.66f, 2), (0.74f, 0.66f, 2), (0.75f, 1f, 3) })
		{
			c.slider.value = value;
			Assert.Equal((snapped, speed), (c.slider.value, c.messageSpeed));
		}
		// Setting messageSpeed clamps it to 0-3 (-1 gives 0, 9 gives 3) and moves the slider to
		// match.
		foreach (var (set, snapped, speed) in new[] { (-1, 0f, 0), (1, 0.33f, 1), (2, 0.66f, 2), (9, 1f, 3) })
		{
			c.messageSpeed = set;
			Assert.Equal((snapped, speed), (c.slider.value, c.messageSpeed));
		}
	}

	[Fact]
	public void PopupsFadeInOutCarryDataTellTheListenerAndReturnFromShopToAlbum()
	{
		Settled();
		Start();
		Assert.True(Boot.Tap("AlbumButton"));
		// At 2 frames the fade is up and the album not yet shown; by 18 it is shown but not ready;
		// by 34 the fade is gone and taps are taken.
		Host.Step(2);
		Assert.True(Popup.fade.gameObject.activeSelf && !Popup.IsReady() && !Shown("AlbumMainTitle"));
		Host.Step(16);
		Assert.True(Shown("AlbumMainTitle") && !Popup.IsReady());
		Host.Step(16);
		Assert.True(Popup.IsReady() && !Popup.fade.gameObject.activeSelf);
		Assert.False(Shown("MenuButton"));

		// With albumToShopFlag set, closing the star shop goes back to the album instead of the
		// page.
		Data.albumToShopFlag = true;
		Popup.CallPopup(PopupMgr.PopupID.SHOP_STAR);
		Host.Step(40);
		Tap("ShopStarMainClose", 40);
		Assert.Equal(PopupMgr.PopupID.ALBUM, Popup.GetPopupIDNow());
		Data.albumToShopFlag = false;
		// The closing fade takes every tap while it runs, the page's too.
		Tap("AlbumMainClose", 20);
		Assert.True(Shown("MenuButton") && !Boot.Tap("MenuButton"));
		Host.Step(20);
		Assert.True(Boot.Tap("MenuButton"));
		Host.Step(40);
		Assert.True(Shown("OptionClose"));
		Tap("OptionClose", 40);

		// SetData gets the SendData; the box shows its text, a newline, then the number.
		Popup.CallPopup(PopupMgr.PopupID.SAMPLE_MESSAGE_BOX, "SetData", new PopupMgr.SendData(new[] { 7 }, "hello"));
		Host.Step(40);
		Assert.Equal("hello\n7", Find<SampleMessageBox>().label.text);
		Tap("SampleMessageBoxClose", 40);
		ErrorDialog.CallErrorDialog(ErrorDialog.ErrorID.ASSETBUNDLE_DATA_ERROR);
		Host.Step(40);
		Assert.StartsWith("数据读取失败", Find<ErrorDialog>().label.text);
		Tap("ErrorDialogClose", 40);
		Assert.False(Shown("ErrorDialogClose"));

		// The second manager opens and closes at once.
		PopupMgrSecond second = SingletonMonoBehaviour<PopupMgrSecond>.Instance;
		second.CallPopup(PopupMgrSecond.PopupID.TWITTER);
		Assert.True(Shown("TweetMainTitle"));
		Assert.Equal(PopupMgrSecond.PopupID.TWITTER, second.GetPopupIDNow());
		Tap("TweetMainClose");
		Assert.False(Shown("TweetMainTitle"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PopupMgrIgnoresCallsWhileFadingAndOpensAtOnceInMiniGame()
	{
		Settled();
		Start();
		Popup.CallPopup(PopupMgr.PopupID.ITEM_BOX);
		Host.Step(1);
		// One frame into the ITEM_BOX fade, both this call and the remove are dropped, so ITEM_BOX
		// is still the open popup 40 frames later.
		Popup.CallPopup(PopupMgr.PopupID.ALBUM);
		Popup.RemovePopup();
		Host.Step(40);
		Assert.Equal(PopupMgr.PopupID.ITEM_BOX, Popup.GetPopupIDNow());
		// Calling the popup that is already open starts no fade, so the manager stays ready.
		Popup.CallPopup(PopupMgr.PopupID.ITEM_BOX);
		Assert.True(Popup.IsReady());
		Popup.CallPopup(PopupMgr.PopupID.ALBUM);
		Host.Step(40);
		Assert.True(Shown("AlbumMainTitle") && !Shown("ItemBoxTitle"));

		// MyPage closes its popup as it goes (a fade over the next scene's first second).
		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.MINIGAME);
		Host.Step(40);
		Assert.Equal(PopupMgr.PopupID.POPUP_MAX, Popup.GetPopupIDNow());
		// In the minigame a call opens at once, with no frame stepped and no fade, and the next
		// call replaces the open popup.
		Popup.CallPopup(PopupMgr.PopupID.SAMPLE_MESSAGE_BOX, "SetData", new PopupMgr.SendData(new[] { 1 }, "m"));
		Assert.Equal("m\n1", Find<SampleMessageBox>().label.text);
		Popup.CallPopup(PopupMgr.PopupID.ITEM_BOX);
		Assert.True(Shown("ItemBoxTitle"));
		Assert.False(Shown("SampleMessageBoxClose"));
		Assert.False(Popup.fade.gameObject.activeSelf);
		Popup.RemovePopup();
		// Removing also happens at once, leaving POPUP_MAX as "none open".
		Assert.Equal(PopupMgr.PopupID.POPUP_MAX, Popup.GetPopupIDNow());
		Assert.False(Shown("ItemBoxTitle"));
	}

	[Fact]
	public void SoundPlaysMusicAtTheSavedVolumeCrossFadesAndPlaysSeAndVoice()
	{
		Settled(d => { d.bgmVolume = 0.5f; d.seVolume = 0.4f; d.voiceVolume = 0.3f; });
		Start();
		// MyPage starts BGM_006 at the saved bgmVolume.
		Assert.Equal("BGM_006", Music().clip.name);
		Assert.Equal(0.5f, Music().volume);

		// COMMON (the SEs) was loaded at start; a bundle with a clip for an episode voice too
		string bundle = Path.Combine(saveDir, "snd", "Sound0");
		Directory.CreateDirectory(bundle);
		string wav = Path.Combine(AppContext.BaseDirectory, "stubs", "AssetServer", "Sound0", "BGM_006.wav");
		foreach (string name in new[] { "BGM_006", "EP1_01" }) File.Copy(wav, Path.Combine(bundle, name + ".wav"));
		// A file: URL to the folder holding Sound0, so the group loads from disk.
		GameMgr.Instance.assetBundleURL = "file://" + Path.Combine(saveDir, "snd") + "/";
		Sound.StartCoroutine(Sound.AddGroup(SoundGroupID.EPISODE_01));
		Host.Step(5);
		Assert.True(Sound.IsEndLoad());

		AudioSource old = Music();
		// A crossfade to the other source, which starts at 0; at 1/30 second a frame the 1-second
		// fade needs 30 frames, so 31 reach the saved 0.5.
		Sound.playBGM(GameSoundID.BGM_006, true, true, 1f);
		AudioSource now = Music();
		Assert.NotSame(old, now);
		Assert.Equal(0f, now.volume);
		Host.Step(31);
		Assert.Equal(0.5f, now.volume);
		// Crossing again fades now out: partway after one frame, and its clip is cleared once
		// done.
		Sound.playBGM(GameSoundID.BGM_006, true, true, 1f);
		Host.Step(1);
		Assert.InRange(now.volume, 0f, 0.5f);
		Host.Step(31);
		Assert.Null(now.clip);
		Assert.Equal(0.5f, Music().volume);
		Sound.pauseBGM();
		Assert.False(Sound.isPlayingBGM());
		// asked after the music was stopped, and before any voice: not the clip asked for
		Sound.playBGM(GameSoundID.BGM_006);
		Sound.stopBGM();
		Assert.False(Sound.isEndBGM(GameSoundID.BGM_006));
		Assert.False(Sound.isEndVOICE(GameSoundID.EP1_01));

		int se = Sound.playSE(GameSoundID.SE_022);
		// The SE plays on a child source of SeRootGameObject at seVolume 0.4.
		Assert.Equal(0.4f, Sound.SeRootGameObject.GetComponentsInChildren<AudioSource>().Single().volume);
		Sound.pauseSE(se);
		// While paused the SE does not end, even after 40 frames; once resumed it ends within 70
		// and its source is removed.
		Host.Step(40);
		Assert.False(Sound.isEndSE(se));
		Sound.pauseCancelSE(se);
		Host.Step(70);
		Assert.True(Sound.isEndSE(se));
		Assert.Empty(Sound.SeRootGameObject.GetComponentsInChildren<AudioSource>());

		int voice = Sound.playVOICE(GameSoundID.EP1_01);
		Assert.True(Sound.isPlayingVOICE() && !Sound.isEndVOICE(voice));
		Assert.Equal(0.3f, Sound.voiceAudioSource.volume);
		Sound.stopVOICE();
		Assert.True(Sound.isEndVOICE(voice));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SoundGroupsAreReferenceCountedAndOverlappingLoadsFinishTogether()
	{
		Settled();
		Start();
		Sound.StartCoroutine(Sound.AddGroup(SoundGroupID.BGM_006));
		// Two adds of the same group, both pending after one frame, end together within five more.
		Sound.StartCoroutine(Sound.AddGroup(SoundGroupID.BGM_006));
		Assert.False(Sound.IsEndLoad());
		Host.Step(1);
		Assert.False(Sound.IsEndLoad());
		Host.Step(5);
		Assert.True(Sound.IsEndLoad());
		// After the two removes the group is still held by the load MyPage made at start; a third
		// remove drops it and playBGM gives SOUND_PLAY_MISS.
		for (int i = 0; i < 2; i++) Sound.RemoveGroup(SoundGroupID.BGM_006);
		Assert.NotEqual(SoundMgr.SOUND_PLAY_MISS, Sound.playBGM(GameSoundID.BGM_006));
		Sound.RemoveGroup(SoundGroupID.BGM_006);
		Assert.Equal(SoundMgr.SOUND_PLAY_MISS, Sound.playBGM(GameSoundID.BGM_006));
	}

	[Fact]
	public void MissingSoundBundleOpensTheErrorDialogAndMyPageGoesOn()
	{
		Settled();
		Boot.Start(saveDir, server);
		// Set before any frame runs, so the first sound load looks in a folder that does not
		// exist.
		GameMgr.Instance.assetBundleURL = "file://" + Path.Combine(saveDir, "missing") + "/";
		Host.Step(60);
		// IsEndLoad is true after the failure too, so MyPage goes on without music.
		Assert.True(Sound.IsEndLoad());
		Assert.False(Sound.isPlayingBGM());
		Assert.Contains(Host.Errors, e => e.Contains("Sound0"));
		Assert.StartsWith("数据读取失败", Find<ErrorDialog>().label.text);
		Tap("ErrorDialogClose", 40);
		Assert.True(Boot.Tap("MenuButton"));
	}

	[Fact]
	public void AdBannerAndBarsShowOnMyPageAndHideInTalkOrWithTheAdFlagOff()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.width = 640;
		Screen.height = 1136;
		Screen.dpi = 326f;
		Settled();
		Start();
		iMobile.View v = Assert.Single(iMobile.Views);
		// iOS at 640×1136 puts one 320×50 banner at (0, 509).
		Assert.Equal(("banner_iOS", 0, 509, true), (v.kind, v.x, v.y, v.visible));

		Application.platform = RuntimePlatform.Android;
		Screen.width = 720;
		Screen.height = 1280;
		Screen.dpi = 320f;
		Start();
		v = Assert.Single(iMobile.Views);
		Assert.Equal(("banner_Android", 20, 577, true), (v.kind, v.x, v.y, v.visible));
		GeneralUIMgr ui = SingletonMonoBehaviour<GeneralUIMgr>.Instance;
		Assert.True(ui.isActiveHeader() && ui.isActiveFooter());
		Tap("HeaderShop", 40);
		// The header's shop button sets buyStarFlag and opens the item shop.
		Assert.True(Data.buyStarFlag);
		Assert.Equal(PopupMgr.PopupID.ITEM_SHOP, Popup.GetPopupIDNow());
		Tap("ItemShopMainClose", 40);

		// With adFlag off, after the change to Talk the banner is hidden, the header and footer
		// are off and every collider in them disabled.
		Data.adFlag = false;
		Tap("ButtonDate", 90);
		Tap("Location1");
		Tap("LocationYes", 60);
		Assert.Equal("Talk", Application.loadedLevelName);
		Assert.False(ui.isActiveHeader() || ui.isActiveFooter());
		Assert.All(ui.GetComponentsInChildren<BoxCollider>(true), c => Assert.False(c.enabled));
		Assert.False(Assert.Single(iMobile.Views).visible);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AdViewPositionsForEachDensityAndScreen()
	{
		// platform, width, height, dpi, type → kind, x, y, w, h
		var cases = new (RuntimePlatform, int, int, float, GeneralUIMgr.ADType, string, int, int, int, int)[] {
			(RuntimePlatform.Android, 720, 1280, 120f, GeneralUIMgr.ADType.BANNER, "banner_Android", 320, 1582, 320, 50),
			(RuntimePlatform.Android, 720, 1280, 160f, GeneralUIMgr.ADType.BANNER, "banner_Android", 200, 1180, 320, 50),
			(RuntimePlatform.Android, 720, 1280, 213f, GeneralUIMgr.ADType.BANNER, "banner_Android", 110, 881, 320, 50),
			(RuntimePlatform.Android, 720, 1280, 240f, GeneralUIMgr.ADType.BANNER, "banner_Android", 80, 778, 320, 50),
			(RuntimePlatform.Android, 1080, 1920, 480f, GeneralUIMgr.ADType.BANNER, "banner_Android", 20, 577, 320, 50),
			(RuntimePlatform.Android, 720, 1280, 320f, GeneralUIMgr.ADType.ICON, "icon_Android", 0, 583, 360, 57),
			(RuntimePlatform.Android, 1080, 1920, 480f, GeneralUIMgr.ADType.ICON, "icon_Android", 0, 476, 240, 57),
			(RuntimePlatform.IPhonePlayer, 320, 480, 163f, GeneralUIMgr.ADType.BANNER, "banner_iOS", 0, 427, 320, 50),
			(RuntimePlatform.IPhonePlayer, 640, 1136, 326f, GeneralUIMgr.ADType.ICON, "icon_iOS", 0, 1036, 640, 100),
			(RuntimePlatform.IPhonePlayer, 1080, 1920, 401f, GeneralUIMgr.ADType.ICON, "icon_iOS", 180, 1500, 720, 100),
		};
		foreach (var (platform, width, height, dpi, type, kind, x, y, w, h) in cases)
		{
			Application.platform = platform;
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
			iMobile.Views.Clear();
			GeneralUIMgr ui = new GameObject("ui").AddComponent<GeneralUIMgr>();
			// A second ShowAD makes no second view, so one view is left.
			ui.ShowAD(type);
			ui.ShowAD(type);
			iMobile.View v = Assert.Single(iMobile.Views);
			Assert.Equal((kind, x, y, w, h, true), (v.kind, v.x, v.y, v.w, v.h, v.visible));
			UnityEngine.Object.DestroyImmediate(ui.gameObject);
		}
	}

	[Fact]
	public void SavedGameIsReadBackAtTheNextStart()
	{
		// With no save file yet, the game data starts at TUTORIAL_LOADING.
		Assert.Equal(TutorialID.TUTORIAL_LOADING, GameData.loadGameData().tutorialFlag);
		Settled();
		Start();
		DateTime login = new DateTime(2024, 5, 6, 7, 8, 9);
		Data.heartCount = 42;
		Data.nickname = "小明";
		Data.itemList[2] = 3;
		Data.stillList[25] = 1;
		Data.presentTime = login;
		Data.messageSpeed = 0;
		// Saved by hand and read back by the next Start: a non-ASCII nickname and a DateTime exact
		// to the second survive the round trip.
		Data.saveGameData();
		Start();
		Assert.Equal((42, "小明", 3, 1, login, 0), (Data.heartCount, Data.nickname, Data.itemList[2], Data.stillList[25], Data.presentTime, Data.messageSpeed));
		Assert.Equal(TutorialID.TUTORIAL_END, Data.tutorialFlag);
	}

	[Fact]
	public void TweetsFromOptionLoginEpisode3ClearAndEnding1()
	{
		Settled();
		Start();
		Tap("MenuButton", 40);
		// Two frames suffice: the tweet opens its URL at once and Host.OpenedURLs keeps it; the
		// text is URL-encoded, hence the unescape.
		Tap("OptionTweet", 2);
		Assert.Contains("我正在和他约会中", Uri.UnescapeDataString(Assert.Single(Host.OpenedURLs)));
		Assert.True(Boot.Tap("OptionClose"));

		// 二日ぶりのログイン
		Saved(d => { d.tutorialFlag = TutorialID.TUTORIAL_END; d.loginTime = DateTime.Now.AddDays(-2); });
		Start();
		Tap("LoginTweet");
		Assert.Contains("我正在和他约会中", Uri.UnescapeDataString(Assert.Single(Host.OpenedURLs)));
		Assert.True(SingletonMonoBehaviour<LoginMgr>.Instance.IsTweet());
		Tap("LoginBonus", 60);
		Tap("HeartPlus", 60);
		Assert.True(Boot.Tap("MenuButton"));

		foreach (var (edit, text) in new (Action<GameData>, string)[] { (d => d.LF_episode[2] = 3, "第三章通关了"), (d => d.isClearEndingFirst = 1, "看到了第一个结局") })
		{
			Settled(edit);
			Boot.Start(saveDir, server);
			Find<MyPageMain>().SetSelectEpisodeNum(2);	// the date button of story row 2 sets it
			Host.Step(60);
			// Up to five info windows are tapped through; the tweet comes from the window for the
			// third episode's clear or for the first ending.
			for (int i = 0; i < 5 && Boot.Tap("InfoOk"); i++) Host.Step(30);
			Assert.Contains(text, Uri.UnescapeDataString(Assert.Single(Host.OpenedURLs)));
			Assert.True(Boot.Tap("MenuButton"));
		}
		Assert.Empty(Host.Errors);
	}
}
