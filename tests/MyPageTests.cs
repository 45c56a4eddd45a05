// MyPage's jobs as a player meets them (login rewards, entry and announcements, tutorials 0-3, dates,
// episodes and side stories, out of hearts, the story list, counters), then the rules under them.
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class MyPageTests : GameTest
{
	/// <summary>
	/// A fixed day that the login checks count from: times are hours after its midnight, so
	/// AddHours(2.99) is 02:59:24 and AddHours(26.9) is 02:54 the next morning.
	/// </summary>
	static readonly DateTime Day = new DateTime(2020, 5, 2);


	// Past the tutorials and seen just now: no login rewards are due.
	static void Past(GameData d)
	{
		d.tutorialFlag = TutorialID.TUTORIAL_END;
		d.loginTime = DateTime.Now;
	}

	/// <summary>
	/// Returns the first scene object's component of type T that match accepts (any when match is
	/// null), or null when there is none; unlike SystemTests.Find it does not filter on
	/// activeInHierarchy.
	/// </summary>
	static T Find<T>(Func<T, bool> match = null) where T : Component
	{
		foreach (GameObject go in Host.SceneObjects())
		{
			T c = go.GetComponent<T>();
			if (c != null && (match == null || match(c))) return c;
		}
		return null;
	}

	/// <summary>
	/// First throws when no object has the name, so a missing object fails the test at this call.
	/// </summary>
	static GameObject Obj(string name) { return Host.SceneObjects().First(o => o.name == name); }
	/// <summary>
	/// The story-list cell whose index is i, or null when that row has no cell.
	/// </summary>
	static StoryCell Cell(int i) { return Find<StoryCell>(c => c.index == i); }

	// LoginMgr's check for a player last seen at last (a past date: the server's time is asked), at now.
	LoginMgr Login(DateTime last, DateTime now)
	{
		Data.loginTime = last;
		server.FixedTime = now;
		LoginMgr m = SingletonMonoBehaviour<LoginMgr>.Instance;
		// Two frames let the check run; IsEnd is asserted so the caller only reads flags of a
		// finished check.
		m.CheckStart();
		Host.Step(2);
		Assert.True(m.IsEnd());
		return m;
	}

	[Fact]
	public void DailyLoginGivesBonusRefillPresentsAndSlotHeart()
	{
		Saved(d => { d.tutorialFlag = TutorialID.TUTORIAL_END; d.heartCount = 2; d.loginTime = DateTime.Now.AddDays(-2); });
		Start();
		Assert.Contains("dayLabel: 登录第1天", Boot.Show());
		Tap("LoginBonus");
		Tap("HeartRecover", 120);
		Tap("HeartPlus", 90);
		// 2 + 4 refilled + 1 + 1 presents (total and streak) + 1 for the time slot
		Assert.Equal(9, Data.heartCount);
		// Read back from the file, so the hearts are saved and not only held in memory.
		Assert.Equal(9, GameData.loadGameData().heartCount);
		Assert.Equal(1, Data.loginCount2);
		Assert.Contains("login loginCount=1&loginCount2=1", server.Reports);
		Assert.Contains("ButtonDate", Boot.Show());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EntryLoadsMusicBackgroundListAnnouncesAndTakesServerRewards()
	{
		Saved(d => { Past(d); d.episodeCount = 2; d.LF_episode[0] = 4; d.LF_episode[1] = 3; d.LF_episode[2] = 1; });
		// A reward queued on the server is handed out only after the two info windows are closed.
		server.QueueReward(ItemID.DROP_UP_COLLECTION, 2);
		// episode 2's button was the last tapped, before it was read
		Selected(1);
		Start();
		Assert.True(SingletonMonoBehaviour<SoundMgr>.Instance.isPlayingBGM());
		Assert.Equal("BG", Find<MyPageMain>().ABTex00.mainTexture.name);
		// episodeCount 2 gives three cells, one more than the count, as 14 gives 15 below.
		Assert.Equal(3, Find<StoryBoxMgr>().grid.transform.childCount);
		// episode 2 (index 1) was read: its clear gives a friendship item
		Assert.Contains("wnd02_txt: 故事\t2章 「有些寂寞的归路」", Boot.Show());
		Tap("InfoOk");
		Assert.Equal(1, Data.itemList[(int)ItemID.FRIEND_UP_FREE]);
		Assert.Equal(0, Data.starCount);
		Assert.Contains("item action=ITEM_INCREASE_DROP&item=FRIEND_UP_FREE&count=1", server.Reports);
		Assert.Contains("wnd01_txt: 新故事  开启了！", Boot.Show());
		Tap("InfoOk", 60);
		Assert.Equal(2, Data.itemList[(int)ItemID.DROP_UP_COLLECTION]);
		GameData saved = GameData.loadGameData();
		// Episode 2's flag rose from 3 to 4 and episode 3's from 1 to 2, and both are already on
		// disk.
		Assert.Equal(new[] { 4, 4, 2 }, saved.LF_episode.Take(3));
		Assert.Equal(1, saved.itemList[(int)ItemID.FRIEND_UP_FREE]);
		Assert.Contains("ButtonDate", Boot.Show());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Tutorial0GuidesTheFirstDate()
	{
		// No Saved call: the save folder is empty, so the game starts from its first tutorial.
		Start();
		// The touch block keeps the page behind the guide from taps.
		Assert.False(Boot.Tap("AlbumButton"));
		Tap("TutorialTouch");
		Tap("TutorialWindow");
		Tap("ButtonDate", 120);
		Tap("TutorialWindow");
		Tap("TutorialWindow");
		// During the guide the No button is hidden, so the guided spot must be taken.
		Assert.False(Obj("LocationNo").activeSelf);
		Tap("Location1");
		// The flag is written to disk at the spot's tap, before Yes is pressed.
		Assert.Equal(TutorialID.TUTORIAL_DATE_01, GameData.loadGameData().tutorialFlag);
		Tap("LocationYes");
		Assert.Equal("Talk", Application.loadedLevelName);
		// Button numbers are not location values: Location1 gives 2 here.
		Assert.Equal(2, Data.location);

		// The tutorial's date, its minigame (won) and end talk, then MyPage's next tutorial.
		Wait("BeginWindow");
		Host.Step(40);
		Tap("BeginWindow", 60);
		Tap("TutorialPopup2");
		Tap("TutorialPopup2", 60);
		Tap("TalkNext");
		Tap("MiniGameWin");
		// Winning the minigame moves the flag on before the end talk starts.
		Assert.Equal(TutorialID.TUTORIAL_DATE_02, Data.tutorialFlag);
		Wait("TalkNext");
		Tap("TalkNext");
		Tap("EndWindow", 90);
		Assert.Equal("MyPage", Application.loadedLevelName);
		Assert.Equal(TutorialID.TUTORIAL_MYPAGE_02, GameData.loadGameData().tutorialFlag);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Tutorials1And2GuideToTheEpisodeAndSideStoryButtons()
	{
		Saved(d => { d.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_02; d.friendshipNowCount = 3000; });
		Start();
		Tap("TutorialWindow");
		Tap("ButtonEpisode", 60);
		Assert.Equal(TutorialID.TUTORIAL_EPISODE, GameData.loadGameData().tutorialFlag);
		Assert.True(Obj("StateEpisodeConf").activeSelf);
		// The No button is hidden again, so the tutorial's episode must be taken.
		Assert.False(Obj("EpisodeNo").activeSelf);

		// Saved overwrites the file and Start boots again from it, so this half begins at
		// TUTORIAL_MYPAGE_03.
		Saved(d => d.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_03);
		Start();
		Tap("InfoOk");
		Tap("InfoOk", 90);
		Tap("SubstoryButton");
		Assert.Equal(TutorialID.TUTORIAL_SUB, GameData.loadGameData().tutorialFlag);
		Assert.True(Obj("StateSubstoryConf").activeSelf);
		Assert.False(Obj("SubstoryNo").activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Tutorial3GivesFreeHeartsAStarAndItemsThenTheLogin()
	{
		Saved(d => d.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_04);
		Start();
		Tap("TutorialTouch");
		Tap("TutorialTouch");
		Tap("TutorialWindow");
		Tap("TutorialWindow");
		Tap("TutorialWindow");
		Tap("TutorialWindow");
		Tap("PlusHeartButton");
		Tap("PlusHeartYes");
		Assert.Equal(9, Data.heartCount);
		Assert.Equal(1, Data.starCount);
		Tap("TutorialWindow");
		Tap("TutorialWindow");
		Tap("TutorialWindow");
		Tap("TutorialTouch", 60);
		Assert.Equal(TutorialID.TUTORIAL_EPISODE_02, Data.tutorialFlag);
		Assert.Equal(2, Data.starCount);
		Assert.Equal(3, Data.itemList[(int)ItemID.FRIEND_UP_PAY]);
		// The tutorial hands over to the daily login, which shows day 1.
		Assert.Contains("dayLabel: 登录第1天", Boot.Show());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DateSpendsAHeartAndStartsTalkAtTheChosenSpot()
	{
		Saved(d => { Past(d); d.heartCount = 3; });
		Start();
		Tap("ButtonDate", 90);
		Tap("Location2");
		// The confirmation text keeps three trailing NUL characters, so the expected string holds
		// them too.
		Assert.Equal("展望台要去吗？\0\0\0", Find<MyPageStateControl>().confirmLabel.text);
		Tap("LocationYes");
		Assert.Equal("Talk", Application.loadedLevelName);
		Assert.Equal(0, Data.talkType);
		Assert.Equal(14, Data.location);
		// Three hearts less the one the date spends.
		Assert.Equal(2, Data.heartCount);
		Assert.Contains("user_status action=HEART_DECREASE_DATE&heart=2&star=0", server.Reports);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EpisodeAndSideStoryStartTheirTalks()
	{
		Saved(d => { Past(d); d.episodeCount = 1; d.friendshipNowCount = 5000; d.LF_episode[0] = 4; d.LF_episode[1] = 2; d.LF_subepisode[0] = 2; });
		Start();
		Tap("ButtonEpisode", 60);
		// every footprint is shown before the popup opens
		Assert.All(Find<MyPageButton2>(b => b.footArray[0].activeSelf).footArray, f => Assert.True(f.activeSelf));
		Tap("EpisodeYes");
		Assert.Equal("Talk", Application.loadedLevelName);
		Assert.Equal(1, Data.talkType);
		Assert.Equal(1, Data.storyCount);
		Assert.Equal(5, Data.heartCount);

		Start();
		// ScrollBack moves the list one row back, to row 0, whose side story LF_subepisode[0]
		// opened.
		Tap("ScrollBack");
		Tap("SubstoryButton");
		Tap("SubstoryYes");
		Assert.Equal("Talk", Application.loadedLevelName);
		Assert.Equal(2, Data.talkType);
		// Row 0's side story gives storyCount 0, against 1 for row 1's episode.
		Assert.Equal(0, Data.storyCount);
		Assert.Equal(5, Data.heartCount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OutOfHeartsUsesAStarAndReturnsToTheConfirmation()
	{
		Saved(d => { Past(d); d.heartCount = 0; d.starCount = 1; });
		Start();
		Tap("ButtonDate", 90);
		Tap("Location1");
		Tap("LocationYes");
		// With no heart, Yes opens the use-star state instead of starting the date.
		Assert.True(Obj("StateUseStar").activeSelf);
		Tap("UseStarYes");
		// One star buys six hearts: 0 + 6 = 6, and the star count drops 1 → 0.
		Assert.Equal(6, Data.heartCount);
		Assert.Equal(0, Data.starCount);
		Assert.Contains("user_status action=STAR_DECREASE_HEART&heart=6&star=0", server.Reports);
		Assert.True(Obj("StateConfirmation").activeSelf);
		Tap("LocationYes");
		Assert.Equal("Talk", Application.loadedLevelName);
		// The date then takes one heart: 6 − 1 = 5.
		Assert.Equal(5, Data.heartCount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HeartPlusPopupsFollowHeartsAndStarsAndCapAt105()
	{
		Saved(d => { Past(d); d.heartCount = 99; d.starCount = 1; });
		Start();
		Tap("PlusHeartButton");
		Tap("PlusHeartYes");
		// 99 + 6 = 105, the cap itself, so the next tap opens the max state instead.
		Assert.Equal(105, Data.heartCount);
		Assert.Equal(0, Data.starCount);
		Tap("PlusHeartButton");
		Assert.True(Obj("StatePlusHeartMax").activeSelf);
		Tap("PlusHeartMaxOk");

		Saved(d => { Past(d); d.heartCount = 5; });
		Start();
		Tap("PlusHeartButton");
		// Hearts below the cap but no star: the button offers to buy stars.
		Assert.True(Obj("StateBuyStar").activeSelf);
		Tap("BuyStarYes");
		Assert.Contains("ShopStarMainTitle", Boot.Show());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StoryListHasACellAnEpisodeScrollsAndShowsFriendship()
	{
		Saved(d => { Past(d); d.episodeCount = 14; d.friendshipNowCount = 20000; });
		Start();
		Assert.Equal(15, Find<StoryBoxMgr>().grid.transform.childCount);
		Assert.Equal("第15章「无法相信的告白」", Cell(14).titleLabel.text);
		// Only the current row's date button is live, so scrolling moves which cell is enabled.
		Assert.True(Cell(14).dateButton.isEnabled);
		Tap("ScrollBack");
		Assert.True(Cell(13).dateButton.isEnabled);
		Assert.False(Cell(14).dateButton.isEnabled);
		Tap("ScrollNext");
		Assert.True(Cell(14).dateButton.isEnabled);

		MyPageMain main = Find<MyPageMain>();
		Tap("ButtonHeart");
		Assert.Equal("60000", main.resscoreLabel.text);
		Assert.True(main.heartplusRoot1.activeSelf);
		// At friendshipNowCount 20000 row 14's meter is a quarter full; one row back it is full
		// and the other root shows.
		Assert.Equal(0.25f, main.heartmeter.fillAmount);
		Tap("HeartDialogClose");
		Tap("ScrollBack");
		Tap("ButtonHeart");
		Assert.True(main.heartplusRoot2.activeSelf);
		Assert.Equal(1f, main.heartmeter.fillAmount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CountersAndBackgroundCopiesShowTheGameValues()
	{
		Saved(d => { Past(d); d.heartCount = 9; d.starCount = 120; });
		Start();
		HeartControl hearts = Find<HeartControl>();
		// Nine hearts fill all six icons and the other three show as text: 6 + 3 = 9; at four
		// hearts four icons show and the text is 0.
		Assert.All(hearts.heart, h => Assert.Equal(1f, h.alpha));
		Assert.Equal("3", hearts.heartplus.text);
		// Star counts over 99 show as 99+, and 100 still does.
		Assert.Equal("99+", Find<StarControl>().starLabel.text);
		Data.heartCount = 4;
		Data.starCount = 100;
		// One frame is enough for the counters to follow a changed GameData.
		Host.Step();
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 0f, 0f }, hearts.heart.Select(h => h.alpha));
		Assert.Equal("0", hearts.heartplus.text);
		Assert.Equal("99+", Find<StarControl>().starLabel.text);

		Tap("ButtonDate", 90);
		// The location screen's background is the same texture object as MyPage's, not a copy.
		Assert.Same(Find<MyPageMain>().ABTex00.mainTexture, Obj("BgLocation").GetComponent<UITexture>().mainTexture);
		Data.heartCount = 0;
		Tap("Location1");
		MyPageHaertControl confirm = Find<MyPageHaertControl>();
		// Hearts were set to 0 before the tap, so the confirmation's own counter shows none.
		Assert.All(new[] { confirm.heart0, confirm.heart1, confirm.heart2, confirm.heart3, confirm.heart4, confirm.heart5 }, h => Assert.Equal(0f, h.alpha));
		Assert.Equal("0", confirm.heartplus.text);
		Tap("LocationYes");
		Assert.Equal("99", Find<MyPageStarControl>().starLabel.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoginDayTurnsAt3AndTheStreakNeedsConsecutiveDays()
	{
		Saved(Past);
		Start();
		Data.presentTime = Day.AddDays(-1).AddHours(3);
		Data.loginCount = 4;
		Data.loginCount2 = 4;
		// Last seen 02:59:24, now 03:00: a new login day, so the streak goes 4 → 5 and presentTime
		// moves to today's 03:00.
		LoginMgr m = Login(Day.AddHours(2.99), Day.AddHours(3));
		Assert.True(m.IsLoginDialog());
		Assert.Equal(5, Data.loginCount2);
		Assert.Equal(Day.AddHours(3), Data.presentTime);
		// the same day (03:00 to 03:00), but another time slot
		m = Login(Day.AddHours(3), Day.AddHours(23.9));
		Assert.False(m.IsLoginDialog());
		Assert.True(m.IsHeartPlus());
		// 23:00 to 02:59: the same day and slot
		m = Login(Day.AddHours(23), Day.AddHours(26.9));
		Assert.False(m.IsDialog());
		// 01:00 two days on still counts for the next day
		m = Login(Day.AddHours(10), Day.AddDays(2).AddHours(1));
		// Day+2 at 01:00 is before 03:00, so its login day is Day+1, the day after presentTime's:
		// the streak goes 5 → 6.
		Assert.Equal(6, Data.loginCount2);
		Assert.Equal(Day.AddDays(1).AddHours(3), Data.presentTime);
		// a day missed
		m = Login(Day.AddDays(2).AddHours(1), Day.AddDays(3).AddHours(9));
		Assert.Equal(1, Data.loginCount2);
		// The total keeps counting while the streak restarts: 4 → 7 over the three new login days.
		Assert.Equal(7, Data.loginCount);
		// the clock set back before the last login: one step back, no reward
		m = Login(Day.AddDays(3).AddHours(10), Day.AddDays(3).AddHours(9));
		Assert.False(m.IsDialog());
		Assert.Equal(6, Data.loginCount);
		Assert.Equal(0, Data.loginCount2);
		// loginTime takes the earlier time the clock now shows.
		Assert.Equal(Day.AddDays(3).AddHours(9), Data.loginTime);
		// a present date later than today
		Data.presentTime = Day.AddDays(9).AddHours(3);
		Data.loginCount2 = 3;
		m = Login(Day.AddDays(3).AddHours(9), Day.AddDays(4).AddHours(9));
		// A presentTime ahead of today also breaks the streak: 3 → 1.
		Assert.Equal(1, Data.loginCount2);
	}

	[Fact]
	public void HeartsPast105AreHeldBackAndGivenWhenThereIsRoom()
	{
		Saved(Past);
		Start();
		Data.heartCount = 104;
		// 104 hearts leave room for one heart under 105; the check gives 1 and loginHeartCount2
		// and 3 hold 1 each.
		LoginMgr m = Login(Day.AddHours(9), Day.AddDays(1).AddHours(9));
		Assert.Equal(1, m.GetPresentHeartNum());
		Assert.Equal(0, Data.loginHeartCount1);
		Assert.Equal(1, Data.loginHeartCount2);
		Assert.Equal(1, Data.loginHeartCount3);
		// Half an hour later, the same day: a retry, and the slot heart is still due.
		m = Login(Day.AddDays(1).AddHours(9), Day.AddDays(1).AddHours(9.5));
		Assert.True(m.IsLoginRetry());
		Assert.True(m.IsHeartPlus());

		// a later entry the same day gives the held presents that fit
		Saved(d => { Past(d); d.heartCount = 100; d.loginCount = 1; d.loginHeartCount1 = 3; d.loginHeartCount2 = 5; });
		Start();
		Tap("LoginBonus", 60);
		// 100 hearts plus the 3 held in loginHeartCount1 make 103; the 5 in loginHeartCount2 would
		// make 108, past 105, so they stay held.
		Assert.Equal(103, Data.heartCount);
		Assert.Equal(0, Data.loginHeartCount1);
		Assert.Equal(5, Data.loginHeartCount2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StoryCellsDimFarRowsAndShowSideStoryStates()
	{
		Saved(d => { Past(d); d.episodeCount = 2; d.LF_subepisode[0] = 3; d.LF_subepisode[1] = 1; d.collectionList[10] = 1; d.collectionList[12] = 1; });
		Start();
		// Side story 1's flag is 3 and its button shows; side story 2's is only 1, so its button
		// is hidden and the collection root shows instead.
		Assert.True(Cell(0).buttonsub.gameObject.activeSelf);
		Assert.False(Cell(1).buttonsub.gameObject.activeSelf);
		Assert.True(Cell(1).collectRoot0.activeSelf);
		// Entries 10 and 12 light slots 0 and 2 of cell 2, that is 5 × 2 + 0 and 5 × 2 + 2.
		Assert.Equal(new[] { true, false, true, false, false }, new[] { Cell(2).collection0, Cell(2).collection1, Cell(2).collection2, Cell(2).collection3, Cell(2).collection4 }.Select(c => c.gameObject.activeSelf));
		Assert.Equal("Col_301", Cell(2).collection0.spriteName);
		// side story 2 opened: its window, then the cell's unlock
		Tap("InfoOk", 90);
		Assert.True(Cell(1).buttonsub.gameObject.activeSelf && Cell(1).buttonsub.enabled);
		Assert.False(Cell(1).collectRoot0.activeSelf);
		// The unlock raised LF_subepisode[1] from 1 to 2 and saved it.
		Assert.Equal(2, GameData.loadGameData().LF_subepisode[1]);

		Transform list = Find<StoryBoxMgr>().list.transform;
		// a row is live while the list is within 500 of it
		foreach (float y in new[] { 699f, 700f, 1100f, 1101f })
		{
			list.localPosition = new Vector3(0f, y, 0f);
			Host.Step();
			// At 699 only cell 1 is live, at 700 and 1100 cells 1 and 2, at 1101 only cell 2; cell
			// 0 never is.
			Assert.Equal(new[] { false, y <= 1100f, y >= 700f }, Enumerable.Range(0, 3).Select(i => Cell(i).dateButton.isEnabled));
			// Cell 2's background is white while live and tinted (1, 1, 0.5) while dimmed.
			Assert.Equal(y >= 700f ? Color.white : new Color(1f, 1f, 0.5f, 1f), Cell(2).background.color);
		}
	}

	[Fact]
	public void LocationSelectShowsTheSpotsOfTheStoryRow()
	{
		Saved(d => { Past(d); d.episodeCount = 14; d.friendshipNowCount = 80000; });
		Start();
		Tap("ButtonDate", 90);
		MyPageStateControl state = Find<MyPageStateControl>();
		// Entering the date screen sets storyCount from episodeCount 14.
		Assert.Equal(14, Data.storyCount);
		// row 14: park, cinema, aquarium, room | sea, shrine, shopping street
		Assert.Equal(new[] { true, true, true, true, false, false, false }, state.locationButtonA.Select(b => b.gameObject.activeSelf));
		Assert.Equal(new[] { false, false, false, false, true, true, true }, state.locationButtonB.Select(b => b.gameObject.activeSelf));
		Assert.Equal(new[] { "BparkB1", "Bcinema1", "Baqua1", "BroomB1" }, state.locationButtonA.Take(4).Select(b => b.target.spriteName));
		Assert.Equal(new[] { "Bsea1", "Bshrine1", "Bshop1" }, state.locationButtonB.Skip(4).Select(b => b.target.spriteName));
		Assert.Equal("Bshop2", state.locationButtonB[6].pressedSprite);
		// Location7, the last B button, is the shopping street, location 12.
		Tap("Location7");
		Assert.Equal(12, Data.location);
		Assert.Equal("商店街要去吗？\0\0\0", state.confirmLabel.text);
	}

	[Fact]
	public void StaticDataClampsBackgroundsAndSetsTutorialStarts()
	{
		// Out-of-range indices are clamped: -3 gives the first name and 99 the last.
		Assert.Equal("land_kn", KSStaticData.get_bg_name(-3));
		Assert.Equal("sea_d", KSStaticData.get_bg_name(46));
		Assert.Equal("sea_n", KSStaticData.get_bg_name(99));
		Assert.Equal("_mg_land_kn", KSStaticData.get_minigame_bg_name(-1));
		Assert.Equal("mg_sea_n", KSStaticData.get_minigame_bg_name(99));

		Saved(Past);
		Start();
		// Run after Start, since the setters write into GameMgr's gameData, which Data reads.
		KSStaticData.set_tutorial_start_param_mypage4();
		Assert.Equal(TutorialID.TUTORIAL_MYPAGE_04, Data.tutorialFlag);
		Assert.Equal((3, 1, 4, 2, 1, 2), (Data.heartCount, Data.starCount, Data.LF_episode[0], Data.LF_subepisode[0], Data.itemList[(int)ItemID.FRIEND_UP_FREE], Data.itemList[(int)ItemID.DROP_UP_ITEM_FREE]));
		Assert.All(Data.collectionList.Take(5), c => Assert.Equal(1, c));
		// Communication is off at TUTORIAL_MYPAGE_04 and on at TUTORIAL_EPISODE_02.
		Assert.False(KSStaticData.check_comm_enable());
		// The setters run out of order (4, 1, 3, 2); mypage1 undoes what mypage4 set, such as the
		// collections and the side-story flag.
		KSStaticData.set_tutorial_start_param_mypage1();
		Assert.Equal(TutorialID.TUTORIAL_MYPAGE_01, Data.tutorialFlag);
		Assert.Equal((6, 0, 0, 0), (Data.heartCount, Data.starCount, Data.LF_subepisode[0], Data.itemList[(int)ItemID.FRIEND_UP_FREE]));
		Assert.All(Data.collectionList.Take(5), c => Assert.Equal(0, c));
		KSStaticData.set_tutorial_start_param_mypage3();
		Assert.Equal((TutorialID.TUTORIAL_MYPAGE_03, 4, 3, 1), (Data.tutorialFlag, Data.heartCount, Data.LF_episode[0], Data.LF_subepisode[0]));
		KSStaticData.set_tutorial_start_param_mypage2();
		Assert.Equal((TutorialID.TUTORIAL_MYPAGE_02, 5), (Data.tutorialFlag, Data.heartCount));
		Data.tutorialFlag = TutorialID.TUTORIAL_EPISODE_02;
		Assert.True(KSStaticData.check_comm_enable());
	}
}
