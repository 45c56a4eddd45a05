/*
 * Runs one talk scene. It picks a comma-separated script and a set of sound groups from the game
 * data and loads both in coroutines. A per-frame state machine then fades in, shows an opening
 * scene window, types the text line by line and page by page, and at the end opens a branch
 * choice, shows a closing window or fades straight out. Update polls the state and the shared
 * flags textLoadFlag, soundLoadFlag, nextPageFlag and endScriptFlag, while the next, back, skip,
 * auto and home callbacks move pageIndex, lineIndex and textIndex. Choosing an ending from the
 * branch window runs Init again with endingFlag set, so the same loader and state machine play the
 * ending. ChangeScene runs once at the end to release sounds, write progress flags and leave for
 * the mini-game or my page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkMain : MonoBehaviour 
{
	/// <summary>
	/// States driven by Update and SetState. The usual order is LOADING, BEGIN_FADE, BEGIN_PHASE,
	/// RUN, then SELECT or END_PHASE, then END_FADE and END_TALK. The TUTORIAL states can come
	/// after BEGIN_PHASE, and ENDING_FADE_OUT leads back into LOADING through Init for an ending.
	/// </summary>
	public enum StateID
	{		// シーンメインの状態
		LOADING = 0,
		RUN,
		SELECT,			// 選択放送局フェーズ
		BEGIN_FADE,
		BEGIN_PHASE,	// 開始放送局フェーズ

		END_PHASE,		// 終了放送局フェーズ
		END_FADE,

		ENDING_FADE_IN,
		ENDING_FADE_OUT,

		TUTORIAL,		// チュートリアル(プロローグ)
		TUTORIAL_DATE,	// チュートリアル(記念日)

		END_TALK,

		DUMMY
	}

	/// <summary>
	/// Compared with gameData.talkType, which also indexes DIRECTORY_PATH: 0 date, 1 episode, 2 sub
	/// story, 3 prologue, 4 tutorial. In this class an episode talk is always tested as
	/// EPISODE_EMPTY, and EPISODE_STILL and EPISODE_SKINSHIP appear only in EPISODE_TYPE.
	/// </summary>
	public enum TypeID
	{
		DATE = 0,
		EPISODE_EMPTY,
		EPISODE_STILL,
		EPISODE_SKINSHIP,
		SUB_EPISODE,

		PROLOGUE,
		TUTORIAL,

		ENDING
	}
	
	/// <summary>
	/// Indexed by the zero-based storyCount through IsNextSkinship; the trailing numbers count from
	/// 1. A SKINSHIP entry splits the episode around a mini-game: part 0 leads to MINIGAME type 1,
	/// and part 1 loads EPISODE_END_DATA. For example, storyCount 1 is SKINSHIP and storyCount 0 is
	/// STILL.
	/// </summary>
	private TypeID[] EPISODE_TYPE = {
		TypeID.EPISODE_STILL,		// 1
		TypeID.EPISODE_SKINSHIP,	// 2
		TypeID.EPISODE_STILL,		// 3
		TypeID.EPISODE_STILL,		// 4
		TypeID.EPISODE_SKINSHIP,	// 5

		TypeID.EPISODE_SKINSHIP,	// 6
		TypeID.EPISODE_STILL,		// 7
		TypeID.EPISODE_SKINSHIP,	// 8
		TypeID.EPISODE_STILL,		// 9
		TypeID.EPISODE_STILL,		// 10

		TypeID.EPISODE_STILL,		// 11
		TypeID.EPISODE_SKINSHIP,	// 12
		TypeID.EPISODE_SKINSHIP,	// 13
		TypeID.EPISODE_SKINSHIP,	// 14
		TypeID.EPISODE_STILL,		// 15
	};

	/// <summary>
	/// Longest line, in characters, that LoadScript keeps after #player is replaced by the
	/// nickname. The rest of a longer line is carried into the next record. A 25-character result
	/// keeps 18 characters and carries 7.
	/// </summary>
	private const int MESSAGE_COUNT = 18;

	/// <summary>
	/// Per-line device action. CallPd acts only on VIBRATE, and EMPTY is the value a line holds
	/// when it has none.
	/// </summary>
	public enum PdID
	{
		EMPTY = -2,
		VIBRATE = 1,

		MAX_PDID 
	};

	/// <summary>
	/// One parsed script line: its text plus the background, character, name, sound and device cues
	/// that fire with it. SetPage applies every field of a page's first line, while ScriptEvent
	/// applies only location, character, voice, SE and pd for the lines after it.
	/// </summary>
	private class TalkScript
	{
		public BgID locationID;
		public CharaID charaID;
		public Vector3 charaPos = new Vector3();
		public Vector3 charaScale = new Vector3();
		public string nameID = string.Empty;
		public string text = string.Empty;
		public GameSoundID voiceID = GameSoundID.SOUND_DUMMY_EMPTY;
		public GameSoundID seID = GameSoundID.SOUND_DUMMY_EMPTY;
		public GameSoundID bgmID = GameSoundID.SOUND_DUMMY_EMPTY;
		public int bgmFade;
		public GameSoundID envID = GameSoundID.SOUND_DUMMY_EMPTY;
		public int envFade;
		public PdID pdid = PdID.EMPTY;
	};

	/// <summary>
	/// Lines shown together as one page. Update ends the script once the page before the last has
	/// been read, so the final page is expected to be the empty one that a closing page break
	/// leaves.
	/// </summary>
	private class PageScript
	{
		public List<TalkScript> array = new List<TalkScript>();
	};

	/// <summary>
	/// TUTORIAL_DATA index 0 is read at talkPart 0 and index 1 at talkPart 1; the prologue has a
	/// single script.
	/// </summary>
	private string PROLOGUE_DATA = "talk_prologue";
	private string[] TUTORIAL_DATA = {
		"talk_tutorial_begin",
		"talk_tutorial_end",
	};

	/// <summary>
	/// Each date location has begin, cleared-end and missed scripts, three each, picked by
	/// gameData.timePart from 0 to 2. Awake adds the rows to DATE_BEGIN, DATE_END and DATE_MISS, so
	/// gameData.location selects the row.
	/// </summary>
	private string[] ROOM_01_BEGIN_DATA = {		// 記念日
		"talk_date_room1_morning_begin",
		"talk_date_room1_noon_begin",
		"talk_date_room1_night_begin",
	};

	private string[] ROOM_01_END_DATA = {		// 記念日成功
		"talk_date_room1_morning_end",
		"talk_date_room1_noon_end",
		"talk_date_room1_night_end",
	};

	private string[] ROOM_01_MISS_DATA = {		// 記念日失敗
		"talk_date_room1_morning_miss",
		"talk_date_room1_noon_miss",
		"talk_date_room1_night_miss",
	};

	/// <summary>
	/// Six sound groups per location. Entries 0 to 2 follow timePart for a begin or cleared talk.
	/// Entries 3 to 5 are read at timePart + 3 for a missed date; for example, a miss at timePart 2
	/// here loads entry 5, TALK_DATEMISS_03.
	/// </summary>
	private SoundGroupID[] ROOM_01_GROUP_DATA = {
		SoundGroupID.TALK_ROOM1_MORNING,
		SoundGroupID.TALK_ROOM1_NOON,
		SoundGroupID.TALK_ROOM1_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_03,
	};

	private string[] ROOM_02_BEGIN_DATA = {		// 記念日
		"talk_date_room2_morning_begin",
		"talk_date_room2_noon_begin",
		"talk_date_room2_night_begin",
	};

	private string[] ROOM_02_END_DATA = {		// 記念日
		"talk_date_room2_morning_end",
		"talk_date_room2_noon_end",
		"talk_date_room2_night_end",
	};

	private string[] ROOM_02_MISS_DATA = {		// 記念日
		"talk_date_room2_morning_miss",
		"talk_date_room2_noon_miss",
		"talk_date_room2_night_miss",
	};

	private SoundGroupID[] ROOM_02_GROUP_DATA = {
		SoundGroupID.TALK_ROOM2_MORNING,
		SoundGroupID.TALK_ROOM2_NOON,
		SoundGroupID.TALK_ROOM2_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] PARK_01_BEGIN_DATA = {		// 記念日
		"talk_date_park1_morning_begin",
		"talk_date_park1_noon_begin",
		"talk_date_park1_night_begin",
	};

	private string[] PARK_01_END_DATA = {		// 記念日
		"talk_date_park1_morning_end",
		"talk_date_park1_noon_end",
		"talk_date_park1_night_end",
	};

	private string[] PARK_01_MISS_DATA = {		// 記念日
		"talk_date_park1_morning_miss",
		"talk_date_park1_noon_miss",
		"talk_date_park1_night_miss",
	};

	private SoundGroupID[] PARK_01_GROUP_DATA = {
		SoundGroupID.TALK_PARK1_MORNING,
		SoundGroupID.TALK_PARK1_NOON,
		SoundGroupID.TALK_PARK1_NIGHT,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] PARK_02_BEGIN_DATA = {		// 記念日
		"talk_date_park2_morning_begin",
		"talk_date_park2_noon_begin",
		"talk_date_park2_night_begin",
	};

	private string[] PARK_02_END_DATA = {		// 記念日
		"talk_date_park2_morning_end",
		"talk_date_park2_noon_end",
		"talk_date_park2_night_end",
	};

	private string[] PARK_02_MISS_DATA = {		// 記念日
		"talk_date_park2_morning_miss",
		"talk_date_park2_noon_miss",
		"talk_date_park2_night_miss",
	};

	private SoundGroupID[] PARK_02_GROUP_DATA = {
		SoundGroupID.TALK_PARK2_MORNING,
		SoundGroupID.TALK_PARK2_NOON,
		SoundGroupID.TALK_PARK2_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_04,
	};
	
	private string[] ZOO_BEGIN_DATA = {		// 記念日
		"talk_date_zoo_morning_begin",
		"talk_date_zoo_noon_begin",
		"talk_date_zoo_night_begin",
	};
	
	private string[] ZOO_END_DATA = {		// 記念日
		"talk_date_zoo_morning_end",
		"talk_date_zoo_noon_end",
		"talk_date_zoo_night_end",
	};
	
	private string[] ZOO_MISS_DATA = {		// 記念日
		"talk_date_zoo_morning_miss",
		"talk_date_zoo_noon_miss",
		"talk_date_zoo_night_miss",
	};

	private SoundGroupID[] ZOO_GROUP_DATA = {
		SoundGroupID.TALK_ZOO_MORNING,
		SoundGroupID.TALK_ZOO_NOON,
		SoundGroupID.TALK_ZOO_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] LAND_BEGIN_DATA = {		// 記念日
		"talk_date_land_morning_begin",
		"talk_date_land_noon_begin",
		"talk_date_land_night_begin",
	};

	private string[] LAND_END_DATA = {		// 記念日
		"talk_date_land_morning_end",
		"talk_date_land_noon_end",
		"talk_date_land_night_end",
	};

	private string[] LAND_MISS_DATA = {		// 記念日
		"talk_date_land_morning_miss",
		"talk_date_land_noon_miss",
		"talk_date_land_night_miss",
	};

	private SoundGroupID[] LAND_GROUP_DATA = {
		SoundGroupID.TALK_LAND_MORNING,
		SoundGroupID.TALK_LAND_NOON,
		SoundGroupID.TALK_LAND_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] CINEMA_BEGIN_DATA = {		// 記念日
		"talk_date_cinema_morning_begin",
		"talk_date_cinema_noon_begin",
		"talk_date_cinema_night_begin",
	};

	private string[] CINEMA_END_DATA = {		// 記念日
		"talk_date_cinema_morning_end",
		"talk_date_cinema_noon_end",
		"talk_date_cinema_night_end",
	};

	private string[] CINEMA_MISS_DATA = {		// 記念日
		"talk_date_cinema_morning_miss",
		"talk_date_cinema_noon_miss",
		"talk_date_cinema_night_miss",
	};

	private SoundGroupID[] CINEMA_GROUP_DATA = {
		SoundGroupID.TALK_CINEMA_MORNING,
		SoundGroupID.TALK_CINEMA_NOON,
		SoundGroupID.TALK_CINEMA_NIGHT,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_02,
	};

	private string[] AQUA_BEGIN_DATA = {		// 記念日
		"talk_date_aqua_morning_begin",
		"talk_date_aqua_noon_begin",
		"talk_date_aqua_night_begin",
	};
	
	private string[] AQUA_END_DATA = {		// 記念日
		"talk_date_aqua_morning_end",
		"talk_date_aqua_noon_end",
		"talk_date_aqua_night_end",
	};
	
	private string[] AQUA_MISS_DATA = {		// 記念日
		"talk_date_aqua_morning_miss",
		"talk_date_aqua_noon_miss",
		"talk_date_aqua_night_miss",
	};

	private SoundGroupID[] AQUA_GROUP_DATA = {
		SoundGroupID.TALK_AQUA_MORNING,
		SoundGroupID.TALK_AQUA_NOON,
		SoundGroupID.TALK_AQUA_NIGHT,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_04,
	};
	
	private string[] RIVER_BEGIN_DATA = {		// 記念日
		"talk_date_river_morning_begin",
		"talk_date_river_noon_begin",
		"talk_date_river_night_begin",
	};

	private string[] RIVER_END_DATA = {		// 記念日
		"talk_date_river_morning_end",
		"talk_date_river_noon_end",
		"talk_date_river_night_end",
	};

	private string[] RIVER_MISS_DATA = {		// 記念日
		"talk_date_river_morning_miss",
		"talk_date_river_noon_miss",
		"talk_date_river_night_miss",
	};

	private SoundGroupID[] RIVER_GROUP_DATA = {
		SoundGroupID.TALK_RIVER_MORNING,
		SoundGroupID.TALK_RIVER_NOON,
		SoundGroupID.TALK_RIVER_NIGHT,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_05,
	};

	private string[] SEA_BEGIN_DATA = {		// 記念日
		"talk_date_sea_morning_begin",
		"talk_date_sea_noon_begin",
		"talk_date_sea_night_begin",
	};

	private string[] SEA_END_DATA = {		// 記念日
		"talk_date_sea_morning_end",
		"talk_date_sea_noon_end",
		"talk_date_sea_night_end",
	};

	private string[] SEA_MISS_DATA = {		// 記念日
		"talk_date_sea_morning_miss",
		"talk_date_sea_noon_miss",
		"talk_date_sea_night_miss",
	};

	private SoundGroupID[] SEA_GROUP_DATA = {
		SoundGroupID.TALK_SEA_MORNING,
		SoundGroupID.TALK_SEA_NOON,
		SoundGroupID.TALK_SEA_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_03,
		SoundGroupID.TALK_DATEMISS_03,
	};

	private string[] CAFE_BEGIN_DATA = {		// 記念日
		"talk_date_cafe_morning_begin",
		"talk_date_cafe_noon_begin",
		"talk_date_cafe_night_begin",
	};

	private string[] CAFE_END_DATA = {		// 記念日
		"talk_date_cafe_morning_end",
		"talk_date_cafe_noon_end",
		"talk_date_cafe_night_end",
	};

	private string[] CAFE_MISS_DATA = {		// 記念日
		"talk_date_cafe_morning_miss",
		"talk_date_cafe_noon_miss",
		"talk_date_cafe_night_miss",
	};

	private SoundGroupID[] CAFE_GROUP_DATA = {
		SoundGroupID.TALK_CAFE_MORNING,
		SoundGroupID.TALK_CAFE_NOON,
		SoundGroupID.TALK_CAFE_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] CITY_BEGIN_DATA = {		// 記念日
		"talk_date_city_morning_begin",
		"talk_date_city_noon_begin",
		"talk_date_city_night_begin",
	};

	private string[] CITY_END_DATA = {		// 記念日
		"talk_date_city_morning_end",
		"talk_date_city_noon_end",
		"talk_date_city_night_end",
	};

	private string[] CITY_MISS_DATA = {		// 記念日
		"talk_date_city_morning_miss",
		"talk_date_city_noon_miss",
		"talk_date_city_night_miss",
	};

	private SoundGroupID[] CITY_GROUP_DATA = {
		SoundGroupID.TALK_CITY_MORNING,
		SoundGroupID.TALK_CITY_NOON,
		SoundGroupID.TALK_CITY_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_03,
		SoundGroupID.TALK_DATEMISS_05,
	};

	private string[] SHOP_BEGIN_DATA = {		// 記念日
		"talk_date_shop_morning_begin",
		"talk_date_shop_noon_begin",
		"talk_date_shop_night_begin",
	};

	private string[] SHOP_END_DATA = {		// 記念日
		"talk_date_shop_morning_end",
		"talk_date_shop_noon_end",
		"talk_date_shop_night_end",
	};

	private string[] SHOP_MISS_DATA = {		// 記念日
		"talk_date_shop_morning_miss",
		"talk_date_shop_noon_miss",
		"talk_date_shop_night_miss",
	};

	private SoundGroupID[] SHOP_GROUP_DATA = {
		SoundGroupID.TALK_SHOP_MORNING,
		SoundGroupID.TALK_SHOP_NOON,
		SoundGroupID.TALK_SHOP_NIGHT,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_02,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] SHRINE_BEGIN_DATA = {		// 記念日
		"talk_date_shrine_morning_begin",
		"talk_date_shrine_noon_begin",
		"talk_date_shrine_night_begin",
	};

	private string[] SHRINE_END_DATA = {		// 記念日
		"talk_date_shrine_morning_end",
		"talk_date_shrine_noon_end",
		"talk_date_shrine_night_end",
	};

	private string[] SHRINE_MISS_DATA = {		// 記念日
		"talk_date_shrine_morning_miss",
		"talk_date_shrine_noon_miss",
		"talk_date_shrine_night_miss",
	};

	private SoundGroupID[] SHRINE_GROUP_DATA = {
		SoundGroupID.TALK_SHRINE_MORNING,
		SoundGroupID.TALK_SHRINE_NOON,
		SoundGroupID.TALK_SHRINE_NIGHT,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_03,
		SoundGroupID.TALK_DATEMISS_04,
	};

	private string[] OBSER_BEGIN_DATA = {		// 記念日
		"talk_date_obser_morning_begin",
		"talk_date_obser_noon_begin",
		"talk_date_obser_night_begin",
	};

	private string[] OBSER_END_DATA = {		// 記念日
		"talk_date_obser_morning_end",
		"talk_date_obser_noon_end",
		"talk_date_obser_night_end",
	};

	private string[] OBSER_MISS_DATA = {		// 記念日
		"talk_date_obser_morning_miss",
		"talk_date_obser_noon_miss",
		"talk_date_obser_night_miss",
	};

	private SoundGroupID[] OBSER_GROUP_DATA = {
		SoundGroupID.TALK_OBSER_MORNING,
		SoundGroupID.TALK_OBSER_NOON,
		SoundGroupID.TALK_OBSER_NIGHT,
		SoundGroupID.TALK_DATEMISS_01,
		SoundGroupID.TALK_DATEMISS_05,
		SoundGroupID.TALK_DATEMISS_04,
	};
	
	/// <summary>
	/// Location-indexed tables filled in Awake. Their rows must stay in one order, because Init and
	/// LoadSound read them, and TalkMessage's date messages, with the same gameData.location.
	/// </summary>
	private List<string[]> DATE_BEGIN = new List<string[]>();
	private List<string[]> DATE_END = new List<string[]>();
	private List<string[]> DATE_MISS = new List<string[]>();
	private List<SoundGroupID[]> DATE_GROUP = new List<SoundGroupID[]>();
	private List<SoundGroupID[]> DATEMISS_GROUP = new List<SoundGroupID[]>();

	/// <summary>
	/// Indexed by storyCount at talkPart 0; the same index picks the episode messages and
	/// EPISODE_GROUP.
	/// </summary>
	private string[] EPISODE_BEGIN_DATA = {		// 1章開始(告白前)
		"talk_episode_begin_01",
		"talk_episode_begin_02",
		"talk_episode_begin_03",
		"talk_episode_begin_04",
		"talk_episode_begin_05",

		"talk_episode_begin_06",
		"talk_episode_begin_07",
		"talk_episode_begin_08",
		"talk_episode_begin_09",
		"talk_episode_begin_10",

		"talk_episode_begin_11",
		"talk_episode_begin_12",
		"talk_episode_begin_13",
		"talk_episode_begin_14",
		"talk_episode_begin_15",
	};

	/// <summary>
	/// Indexed by storyCount at talkPart 1. The named entries line up exactly with the SKINSHIP
	/// entries of EPISODE_TYPE, and the empty entries with the STILL ones.
	/// </summary>
	private string[] EPISODE_END_DATA = {		// 1章成功(告白)
		string.Empty,
		"talk_episode_end_02",
		string.Empty,
		string.Empty,
		"talk_episode_end_05",

		"talk_episode_end_06",
		string.Empty,
		"talk_episode_end_08",
		string.Empty,
		string.Empty,

		string.Empty,
		"talk_episode_end_12",
		"talk_episode_end_13",
		"talk_episode_end_14",
		string.Empty,
	};

	/// <summary>
	/// Indexed by storyCount for talkType 2; the same index picks the sub story messages and
	/// SUBSTORY_GROUP.
	/// </summary>
	private string[] SUB_STORY_DATA = {		// サブストーリー
		"talk_sub_01",
		"talk_sub_02",
		"talk_sub_03",
		"talk_sub_04",
		"talk_sub_05",

		"talk_sub_06",
		"talk_sub_07",
		"talk_sub_08",
		"talk_sub_09",
		"talk_sub_10",

		"talk_sub_11",
		"talk_sub_12",
		"talk_sub_13",
		"talk_sub_14",
		"talk_sub_15",
	};

	/// <summary>
	/// Indexed by endingType, from 0 to 2.
	/// </summary>
	private string[] ENDING_DATA = {
		"talk_ending_01",
		"talk_ending_02",
		"talk_ending_03",
	};
	
	/// <summary>
	/// Sound group per episode, chosen by storyCount in LoadSound. A storyCount of 15 or more loads
	/// no group.
	/// </summary>
	private SoundGroupID[] EPISODE_GROUP = {
		SoundGroupID.EPISODE_01,
		SoundGroupID.EPISODE_02,
		SoundGroupID.EPISODE_03,
		SoundGroupID.EPISODE_04,
		SoundGroupID.EPISODE_05,

		SoundGroupID.EPISODE_06,
		SoundGroupID.EPISODE_07,
		SoundGroupID.EPISODE_08,
		SoundGroupID.EPISODE_09,
		SoundGroupID.EPISODE_10,

		SoundGroupID.EPISODE_11,
		SoundGroupID.EPISODE_12,
		SoundGroupID.EPISODE_13,
		SoundGroupID.EPISODE_14,
		SoundGroupID.EPISODE_15,
	};

	private SoundGroupID[] SUBSTORY_GROUP = {
		SoundGroupID.SUBSTORY_01,
		SoundGroupID.SUBSTORY_02,
		SoundGroupID.SUBSTORY_03,
		SoundGroupID.SUBSTORY_04,
		SoundGroupID.SUBSTORY_05,

		SoundGroupID.SUBSTORY_06,
		SoundGroupID.SUBSTORY_07,
		SoundGroupID.SUBSTORY_08,
		SoundGroupID.SUBSTORY_09,
		SoundGroupID.SUBSTORY_10,

		SoundGroupID.SUBSTORY_11,
		SoundGroupID.SUBSTORY_12,
		SoundGroupID.SUBSTORY_13,
		SoundGroupID.SUBSTORY_14,
		SoundGroupID.SUBSTORY_15,
	};

	/// <summary>
	/// Folders indexed by talkType from 0 to 4. Ending scripts get the ending folder as a literal
	/// prefix in Init, not through this index.
	/// </summary>
	private string[] DIRECTORY_PATH = {
		"Talk/Script/date/",
		"Talk/Script/episode/",
		"Talk/Script/sub/",
		"Talk/Script/prologue/",
		"Talk/Script/tutorial/",
		"Talk/Script/ending/",
	};

	/// <summary>
	/// Holds the loaded TextAsset; LoadScript polls it until it is non-null.
	/// </summary>
	private GameMgr.TextLoadData textLoadData = new GameMgr.TextLoadData();
	/// <summary>
	/// Every group queued by LoadSound, kept so that ChangeScene removes the same groups when
	/// leaving.
	/// </summary>
	private List<SoundGroupID> soundGroupList = new List<SoundGroupID>();

	public TalkChara charaObject;
	public Bg bgObject;
	public TalkNameFrame nameFrame;
	public UILabel textLabel;

	public GameObject textLayer;
	public GameObject windowLayer;
	public GameObject fadeLayer;
	public GameObject sceneLayer;
	public GameObject tutorialLayer;

	public TalkFade fade;
	public TweenAlpha nextPageImageTween;
	public TalkSelectWindow window;
	public UISprite voiceSprite;
	private string VOICE_ON_SPRITE_NAME = "voice_on";
	private string VOICE_OFF_SPRITE_NAME = "voice_off";
	public TalkVoiceAnim voiceAnim;

	public TalkScene scene;
	public TalkTutorial tutorial;
	public LoadingWait loadWait;
	public HomeWindow homeWindow;
	public GameObject homeButton;

	/// <summary>
	/// Starts as DUMMY so that the first SetState(LOADING) from Init passes SetState's same-state
	/// check.
	/// </summary>
	private StateID state = StateID.DUMMY;
	
	/// <summary>
	/// Raised while LoadScript or LoadSound runs. LOADING waits for both to clear, and RUN types
	/// nothing while textLoadFlag is set.
	/// </summary>
	private bool textLoadFlag = false;
	private bool soundLoadFlag = false;

	/// <summary>
	/// Pages of the current script. Page 0 always exists after LoadScript and must hold at least
	/// one line, because its first line seeds the first background, so a script may not begin with
	/// a page break.
	/// </summary>
	private List<PageScript> scriptBuffer_ = new List<PageScript>();
	/// <summary>
	/// Handle of the environment sound returned by playSE and passed back to stopSE; -1 until one
	/// plays.
	/// </summary>
	private int nowEnvHandle = -1;

	private string showText = string.Empty;	// 表示すべきテキスト
	

	private CharaID nowCharaID = CharaID.EMPTY;	// 現在のキャラ
	private BgID nowBgID = BgID.MAX_BG;					// 現在の背景
	/// <summary>
	/// Last BGM and environment sound applied by SetPage, so a page that repeats them does not
	/// restart playback.
	/// </summary>
	private GameSoundID nowBgmID = GameSoundID.SOUND_DUMMY_EMPTY;
	private GameSoundID nowEnvID = GameSoundID.SOUND_DUMMY_EMPTY;

	private BoxCollider[] textLayerCollider;
	private BoxCollider[] windowLayerCollider;
	private BoxCollider[] sceneLayerCollider;
	private BoxCollider[] tutorialLayerCollider;
	private BoxCollider homeButtonCollider;

	private bool selectToNextFlag = false;

	private bool loadEndingFlag = false;

	/// <summary>
	/// Indexes ENDING_DATA, the ending messages and ED_table. Choosing the epilogue gives 0 at
	/// storyCount 9 or 14 and 1 at 12; the second option at storyCount 14 gives 2.
	/// </summary>
	private int endingType = 0;
	private bool endingFlag = false;

	/// <summary>
	/// Number of frames skipped between typed characters, set in Start to a value from 0 to 3.
	/// </summary>
	private int messageWait = 0;
	private int messageCount = 0;
	/// <summary>
	/// Typing cursor: textIndex is the next character of line lineIndex on page pageIndex. While
	/// nextPageFlag or endScriptFlag is set, pageIndex already points to the page after the one on
	/// screen.
	/// </summary>
	private int textIndex = 0;
	private int lineIndex = 0;
	private int pageIndex = 0;
	private bool nextPageFlag = false;
	/// <summary>
	/// endScriptFlag marks the end of the script, and nextFlag makes the tap after it call EndText
	/// only once.
	/// </summary>
	private bool endScriptFlag = false;
	private bool nextFlag = false;
	/// <summary>
	/// Guards ChangeScene so that sounds are released and progress is written only once.
	/// </summary>
	private bool endSceneFlag = false;

	/// <summary>
	/// Set while the home window is open. Update returns at once, so typing, auto advance, the
	/// voice mark and state changes all stop.
	/// </summary>
	private bool pauseFlag = false;

	public UISprite autoButtonImage;

	/// <summary>
	/// Frames a finished page waits before auto mode presses next; 60 frames is one second at 60
	/// frames per second.
	/// </summary>
	public int autoWaitNextPage = 60;
	private string AUTO_ON_SPRITE_NAME = "autoB2";
	private string AUTO_OFF_SPRITE_NAME = "autoB";
	private bool autoFlag = false;
	private int autoPageCount = 0;

	/// <summary>
	/// True from a voice that plays until Update sees it end. Auto advance also waits while it is
	/// set.
	/// </summary>
	private bool voiceVisible = false;
	private GameSoundID playingVoiceID = GameSoundID.SOUND_DUMMY_EMPTY;

	/// <summary>
	/// Texts for the opening and closing scene windows, set by Init from TalkMessage for the chosen
	/// talk.
	/// </summary>
	private string beginMessage = string.Empty;
	private string endMessage = string.Empty;

	private float ENDING_FADE_DURATION = 2.8f;	// エンディングのフェード速度
	private float FADE_DURATION_NORMAL = 0.4f;

	/// <summary>
	/// Chosen in Init. When true, EndText goes through END_PHASE, the closing window, before the
	/// fade; when false, it goes straight to END_FADE. It stays false for a date's part 0, a
	/// tutorial's part 0 and a SKINSHIP episode's part 0, which all continue into a mini-game.
	/// </summary>
	private bool isEndPhase = false;

	private bool debugDataFlag = false;
	private int debugState;
	private int debugSceneSelect;
	private bool debugSceneChange = false;
	public GameObject __DEBUG_Collider;

	private string debug_log = string.Empty;

	private int MAX_LOCATIOM = 15;			// ロケーションの数
	private int MAX_SUB_STORY = 15;			// サブストーリーの数
	private int MAX_EPISODE_STORY = 15;		// 恋人ストーリーの数

	private int ENDING_FIRST_STORY_COUNT = 12;
	private int ENDING_SECOND_STORY_COUNT = 13;	// 遼子分岐ＥＤへの分岐

	/// <summary>
	/// When true, LoadScript reads the script with Resources.Load from the folder prefix that Init
	/// adds to the chosen name.
	/// </summary>
	private bool LOAD_RESOURCES = true;


	//*---------------------- Unity --------------------*//

	void Awake()
	{
		// All four tables get their rows in one location order: location 0 reads the ROOM_01 row
		// and location 14 reads the OBSER row.
		DATE_BEGIN.Add(ROOM_01_BEGIN_DATA);
		DATE_BEGIN.Add(ROOM_02_BEGIN_DATA);
		DATE_BEGIN.Add(PARK_01_BEGIN_DATA);
		DATE_BEGIN.Add(PARK_02_BEGIN_DATA);
		DATE_BEGIN.Add(ZOO_BEGIN_DATA);
		DATE_BEGIN.Add(LAND_BEGIN_DATA);
		DATE_BEGIN.Add(CINEMA_BEGIN_DATA);
		DATE_BEGIN.Add(AQUA_BEGIN_DATA);
		DATE_BEGIN.Add(RIVER_BEGIN_DATA);
		DATE_BEGIN.Add(SEA_BEGIN_DATA);
		DATE_BEGIN.Add(CAFE_BEGIN_DATA);
		DATE_BEGIN.Add(CITY_BEGIN_DATA);
		DATE_BEGIN.Add(SHOP_BEGIN_DATA);
		DATE_BEGIN.Add(SHRINE_BEGIN_DATA);
		DATE_BEGIN.Add(OBSER_BEGIN_DATA);

		DATE_END.Add(ROOM_01_END_DATA);
		DATE_END.Add(ROOM_02_END_DATA);
		DATE_END.Add(PARK_01_END_DATA);
		DATE_END.Add(PARK_02_END_DATA);
		DATE_END.Add(ZOO_END_DATA);
		DATE_END.Add(LAND_END_DATA);
		DATE_END.Add(CINEMA_END_DATA);
		DATE_END.Add(AQUA_END_DATA);
		DATE_END.Add(RIVER_END_DATA);
		DATE_END.Add(SEA_END_DATA);
		DATE_END.Add(CAFE_END_DATA);
		DATE_END.Add(CITY_END_DATA);
		DATE_END.Add(SHOP_END_DATA);
		DATE_END.Add(SHRINE_END_DATA);
		DATE_END.Add(OBSER_END_DATA);

		DATE_MISS.Add(ROOM_01_MISS_DATA);
		DATE_MISS.Add(ROOM_02_MISS_DATA);
		DATE_MISS.Add(PARK_01_MISS_DATA);
		DATE_MISS.Add(PARK_02_MISS_DATA);
		DATE_MISS.Add(ZOO_MISS_DATA);
		DATE_MISS.Add(LAND_MISS_DATA);
		DATE_MISS.Add(CINEMA_MISS_DATA);
		DATE_MISS.Add(AQUA_MISS_DATA);
		DATE_MISS.Add(RIVER_MISS_DATA);
		DATE_MISS.Add(SEA_MISS_DATA);
		DATE_MISS.Add(CAFE_MISS_DATA);
		DATE_MISS.Add(CITY_MISS_DATA);
		DATE_MISS.Add(SHOP_MISS_DATA);
		DATE_MISS.Add(SHRINE_MISS_DATA);
		DATE_MISS.Add(OBSER_MISS_DATA);

		DATE_GROUP.Add(ROOM_01_GROUP_DATA);
		DATE_GROUP.Add(ROOM_02_GROUP_DATA);
		DATE_GROUP.Add(PARK_01_GROUP_DATA);
		DATE_GROUP.Add(PARK_02_GROUP_DATA);
		DATE_GROUP.Add(ZOO_GROUP_DATA);
		DATE_GROUP.Add(LAND_GROUP_DATA);
		DATE_GROUP.Add(CINEMA_GROUP_DATA);
		DATE_GROUP.Add(AQUA_GROUP_DATA);
		DATE_GROUP.Add(RIVER_GROUP_DATA);
		DATE_GROUP.Add(SEA_GROUP_DATA);
		DATE_GROUP.Add(CAFE_GROUP_DATA);
		DATE_GROUP.Add(CITY_GROUP_DATA);
		DATE_GROUP.Add(SHOP_GROUP_DATA);
		DATE_GROUP.Add(SHRINE_GROUP_DATA);
		DATE_GROUP.Add(OBSER_GROUP_DATA);
	}

	void Start()
	{
		// シーン初期化
		GameMgr.Instance.InitScene();

		// ホームボタン非表示
		homeButton.SetActive(false);
		textLabel.text = string.Empty;
		nextPageImageTween.gameObject.SetActive(false);

		// messageSpeed 0 to 3 becomes a wait of 3 down to 0, clamped to that range. For example,
		// speed 1 gives a wait of 2, which types one character every third frame.
		messageWait = 3 - GameMgr.Instance.gameData.messageSpeed;
		if (messageWait < 0)
		{
			messageWait = 0;
		}
		else if (messageWait > 3)
		{
			messageWait = 3;
		}

		// adFlag raises the text layer to y 150 instead of 60.
		if (GameMgr.Instance.gameData.adFlag)
		{
			textLayer.transform.localPosition = new Vector3(0.0f, 150.0f, 0.0f);
		}
		else
		{
			textLayer.transform.localPosition = new Vector3(0.0f, 60.0f, 0.0f);
		}

		// Colliders are cached before Init because Init ends in SetState(LOADING), which switches
		// them off through SetColliderOff.
		textLayerCollider = textLayer.GetComponentsInChildren<BoxCollider>();
		windowLayerCollider = windowLayer.GetComponentsInChildren<BoxCollider>();
		sceneLayerCollider = sceneLayer.GetComponentsInChildren<BoxCollider>();
		tutorialLayerCollider = tutorialLayer.GetComponentsInChildren<BoxCollider>();
		homeButtonCollider = homeButton.GetComponent<BoxCollider>();
		
		loadWait.gameObject.SetActive(false);

		Init();
		
		// レイヤー非表示
		textLayer.gameObject.SetActive(true);
		windowLayer.gameObject.SetActive(false);
		fadeLayer.gameObject.SetActive(true);
		sceneLayer.gameObject.SetActive(false);
		tutorialLayer.gameObject.SetActive(false);

		// 背景、キャラ表示
		bgObject.gameObject.SetActive(true);
		charaObject.gameObject.SetActive(true);

		// ボイスマーク
		voiceSprite.gameObject.SetActive(false);
		voiceAnim.gameObject.SetActive(false);

		// ホームウィンドウ
		homeWindow.gameObject.SetActive(false);

		// デバッグ用
		__DEBUG_Collider.SetActive(false);
	}

	void OnDestroy()
	{
		// 使用したキャラデータを削除
		if (charaObject != null)
		{
			// Releases character and background data also when the scene ends without ChangeScene;
			// ChangeScene releases the character on its own as well.
			charaObject.Release();
		}
		if (bgObject != null)
		{
			bgObject.Release();
		}


	}

	
	//*--------------------= 初期化 --------------------*//

	// 初期化
	private void Init()
	{
		// A pending tutorial overrides talkPart and talkType before the script is chosen, and
		// hides the home button. TUTORIAL_SUB only hides the button and keeps the talk already
		// set.
		TutorialID tutorialFlag = GameMgr.Instance.GetTutorialFlag();

		// 会話スクリプト用意
		homeButton.SetActive(true);

		if (tutorialFlag == TutorialID.TUTORIAL_PROLOGUE)
		{
			homeButton.SetActive(false);
			GameMgr.Instance.gameData.talkPart = 0;
			GameMgr.Instance.gameData.talkType = 3;
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_DATE_01)
		{
			homeButton.SetActive(false);
			GameMgr.Instance.gameData.talkPart = 0;
			GameMgr.Instance.gameData.talkType = 4;
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_DATE_02)
		{
			homeButton.SetActive(false);
			GameMgr.Instance.gameData.talkPart = 1;
			GameMgr.Instance.gameData.talkType = 4;
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_EPISODE)
		{
			homeButton.SetActive(false);
			GameMgr.Instance.gameData.talkPart = 0;
			GameMgr.Instance.gameData.talkType = (int)TypeID.EPISODE_EMPTY;
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_SUB)
		{
			homeButton.SetActive(false);
		}

		Debug.Log("TalkType=" + GameMgr.Instance.gameData.talkType + "/Count=" + GameMgr.Instance.gameData.storyCount + "/Part=" + GameMgr.Instance.gameData.talkPart + "/loc=" + GameMgr.Instance.gameData.location);

		// Resets the typing cursor and page flags; this matters when Init runs again for an ending
		// after a script has been read.
		textIndex = 0;
		lineIndex = 0;
		pageIndex = 0;
		showText = string.Empty;
		nextPageFlag = false;
		endScriptFlag = false;
		nextFlag = false;

		// どのファイルを読むか決める
		string path = string.Empty;

		// endingFlag takes precedence over talkType, so an ending keeps the episode's talkType
		// while loading ENDING_DATA[endingType].
		if (endingFlag)
		{
			path = ENDING_DATA[endingType];
			beginMessage = TalkMessage.BEGIN_MESSAGE_ENDING[endingType];
			endMessage = TalkMessage.END_MESSAGE_ENDING[endingType];
			isEndPhase = true;
		}
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.DATE)
		{
			int loc = GameMgr.Instance.gameData.location;

			// A negative location falls back to row 0, and timePart must be 0 to 2 to index the
			// three entries.
			if (loc < 0)
			{
				loc = 0;
			}

			if (GameMgr.Instance.gameData.talkPart == 0)
			{
				string[] beginData = DATE_BEGIN[loc];
				int idx = GameMgr.Instance.gameData.timePart;
				path = beginData[idx];
				beginMessage = TalkMessage.BEGIN_MESSAGE_DATE[loc];
			}
			else
			{
				// Part 1 chooses the cleared or missed script by isClear, which UpdateGameFlags
				// sets back to false after the date.
				if (GameMgr.Instance.gameData.isClear)
				{
					string[] endData = DATE_END[loc];
					int idx = GameMgr.Instance.gameData.timePart;
					path = endData[idx];
					endMessage = TalkMessage.END_MESSAGE_DATE[loc];
					isEndPhase = true;
				}
				else
				{
					string[] missData = DATE_MISS[loc];
					int idx = GameMgr.Instance.gameData.timePart;
					path = missData[idx];
					endMessage = TalkMessage.MISS_MESSAGE_DATE[loc];
					isEndPhase = true;
				}
			}
		}
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY)
		{
			// Part 0 loads the episode's opening script. A STILL episode ends there with the
			// closing window, while a SKINSHIP episode goes straight to the mini-game. Part 1
			// loads EPISODE_END_DATA, so storyCount must point to a SKINSHIP episode, whose entry
			// is not empty.
			if (GameMgr.Instance.gameData.talkPart == 0)
			{
				path = EPISODE_BEGIN_DATA[GameMgr.Instance.gameData.storyCount];

				// 初恋フェイズの場合
				if (!IsNextSkinship(GameMgr.Instance.gameData.storyCount))
				{
					isEndPhase = true;
				}
			}
			else
			{
				path = EPISODE_END_DATA[GameMgr.Instance.gameData.storyCount];
				isEndPhase = true;
			}

			beginMessage = TalkMessage.BEGIN_MESSAGE_EPISODE[GameMgr.Instance.gameData.storyCount];
			endMessage = TalkMessage.END_MESSAGE_EPISODE[GameMgr.Instance.gameData.storyCount];
		}
		else if (GameMgr.Instance.gameData.talkType == 2)
		{
			path = SUB_STORY_DATA[GameMgr.Instance.gameData.storyCount];
			beginMessage = TalkMessage.BEGIN_MESSAGE_SUB[GameMgr.Instance.gameData.storyCount];
			endMessage = TalkMessage.END_MESSAGE_SUB[GameMgr.Instance.gameData.storyCount];
			isEndPhase = true;
		}
		else if (GameMgr.Instance.gameData.talkType == 3)
		{
			path = PROLOGUE_DATA;
			beginMessage = TalkMessage.BEGIN_MESSAGE_PROLOGUE;
			endMessage = TalkMessage.END_MESSAGE_PROLOGUE;
			isEndPhase = true;
		}
		else if (GameMgr.Instance.gameData.talkType == 4)
		{
			if (GameMgr.Instance.gameData.talkPart == 0)
			{
				path = TUTORIAL_DATA[0];
				beginMessage = TalkMessage.BEGIN_MESSAGE_TL;
			}
			else
			{
				path = TUTORIAL_DATA[1];
				endMessage = TalkMessage.END_MESSAGE_TL;
				isEndPhase = true;
			}
		}

		// Prefixes the folder chosen by talkType; for example, talkType 2 with storyCount 0 gives
		// Talk/Script/sub/talk_sub_01.
		if (LOAD_RESOURCES)
		{
			if (endingFlag)
			{
				path = "Talk/Script/ending/" + path;
			}
			else
			{
				path = DIRECTORY_PATH[GameMgr.Instance.gameData.talkType] + path;
			}
		}

		// Script and sound load in parallel coroutines, and the LOADING branch of Update waits
		// until both have cleared their flags.
		StartCoroutine(LoadScript(path));
		StartCoroutine(LoadSound());
		SetState(StateID.LOADING);
	}

	// スクリプトのロード
	private IEnumerator LoadScript(string path)
	{
		// Raises the flag before anything else, so that LOADING also waits for the characters
		// loaded at the end. The buffer is cleared because this also runs again for an ending.
		textLoadFlag = true;

		scriptBuffer_.Clear();

		if (LOAD_RESOURCES)
		{
			textLoadData.textAsset = Resources.Load(path) as TextAsset;
		}

		Debug.Log("Load Script path = " + path);

		// Yields one frame at a time until the asset is set. If the path names no TextAsset,
		// Resources.Load gives null, the flag stays raised and the scene stays in LOADING.
		while (textLoadData.textAsset == null)
		{
			yield return 0;
		}

		// The asset is one comma-separated list, a record count followed by 16 fields per record,
		// so a field cannot itself contain a comma.
		string[] ScenarioInfo = textLoadData.textAsset.text.Split(',');

		debugDataFlag = false;
		// Field 0 is the record count; int.Parse throws if it is not a number.
		int End = int.Parse(ScenarioInfo[0]);
		// A count of 999999 marks placeholder data. In that case, the buffer becomes one page
		// holding one fixed line, plus the empty last page a script's closing page break leaves,
		// and none of the records are parsed.
		if (End == 999999)
		{
			debugDataFlag = true;

			scriptBuffer_.Add(new PageScript());
			PageScript page = scriptBuffer_[0];
			TalkScript data = new TalkScript();
			data.text = "仮データです";
			page.array.Add(data);
			scriptBuffer_.Add(new PageScript());
		}

		if (!debugDataFlag)
		{
			scriptBuffer_.Add(new PageScript());
			PageScript page = scriptBuffer_[0];
			string textBuffer = string.Empty;
			bool cutBufferFlag = false;
			TalkScript cutBuffer = null;

			// Record i, counted from 1, starts at field (i - 1) * 16 + 1; record 3, for example,
			// starts at field 33. A first field of 1 marks a page break, and any other value
			// starts a line whose other 15 fields are read in the order below.
			for (int i = 1; i < End + 1; ++i)
			{
				int start = (i - 1) * 16 + 1;
				if (int.Parse(ScenarioInfo[start++]) == 1)
				{
					// 改ページ
					if (cutBufferFlag)
					{
						// A line still carrying overflow when its page ends becomes a line of its
						// own on that page. It keeps only the cut line's location, character and
						// name, its sounds and pd stay empty, and it gets no trailing newline.
						TalkScript data = new TalkScript();
						data.locationID = cutBuffer.locationID;
						data.charaID = cutBuffer.charaID;
						data.nameID = cutBuffer.nameID;
						data.text = textBuffer;
						page.array.Add(data);
						cutBuffer = null;
						cutBufferFlag = false;
					}

					// 必要ないメモリは解放(ゴミ収集のタイミングが来るまでメモリを開放しないため)
					page.array.TrimExcess();

					// 新しいページを作成
					scriptBuffer_.Add(new PageScript());
					page = scriptBuffer_[scriptBuffer_.Count - 1];
				}
				else
				{
					TalkScript data = new TalkScript();
					data.locationID = (BgID)int.Parse(ScenarioInfo[start++]);
					data.charaID = (CharaID)int.Parse(ScenarioInfo[start++]);
					data.charaPos.x = float.Parse(ScenarioInfo[start++]);
					data.charaPos.y = float.Parse(ScenarioInfo[start++]);
					// The sixth field sets both x and y of charaScale, with z fixed at 1; charaPos
					// takes x and y only.
					float s = float.Parse(ScenarioInfo[start++]);
					float speed = float.Parse(ScenarioInfo[start++]);
					data.charaScale.x = speed;
					data.charaScale.y = speed;
					data.charaScale.z = 1.0f;
					data.nameID = ScenarioInfo[start++];
					data.voiceID = (GameSoundID)int.Parse(ScenarioInfo[start++]);
					data.seID = (GameSoundID)int.Parse(ScenarioInfo[start++]);
					data.bgmID = (GameSoundID)int.Parse(ScenarioInfo[start++]);
					data.bgmFade = int.Parse(ScenarioInfo[start++]);
					data.envID = (GameSoundID)int.Parse(ScenarioInfo[start++]);
					data.envFade = int.Parse(ScenarioInfo[start++]);
					data.pdid = (PdID)int.Parse(ScenarioInfo[start++]);
					data.text = ScenarioInfo[start++];

					// バッファにテキストがあったら
					if (cutBufferFlag)
					{
						// Overflow carried from the previous line goes in front of this line's
						// text before the #player check.
						data.text = data.text.Insert(0, textBuffer);
						cutBuffer = null;
						cutBufferFlag = false;
					}

					// プレイヤー名の変換
					if (data.text.Contains("#player"))
					{
						// The nickname is substituted first and the 18-character limit applies to
						// the result. With a 25-character result, characters 0 to 17 stay and 18
						// to 24 move to textBuffer.
						data.text = data.text.Replace("#player", GameMgr.Instance.gameData.nickname);

						if (data.text.Length > MESSAGE_COUNT)
						{
							textBuffer = data.text.Substring(MESSAGE_COUNT, data.text.Length - MESSAGE_COUNT);
							data.text = data.text.Remove(MESSAGE_COUNT, data.text.Length - MESSAGE_COUNT);
							cutBuffer = data;
							cutBufferFlag = true;
						}
					}

					// Every parsed line ends in a newline, so joining a page's lines shows one
					// line per row in textLabel.
					data.text += "\n";

					page.array.Add(data);
				}
			}
			// 必要ないメモリは解放(ゴミ収集のタイミングが来るまでメモリを開放しないため)
			scriptBuffer_.TrimExcess();
		}	// if (!debugDataFlag)

		// 背景のロード開始
		ChangeLocation(scriptBuffer_[0].array[0].locationID);

		// キャラのロード開始
		ChangeChara(CharaID.EMPTY);
		// Resets the character position to zero and scale to one, and the name frame below, before
		// SetPage applies the first page's own values.
		ChangeCharaTransform(new Vector3(), new Vector3(1,1,1));

		// 名前の次へ
		ChangeName("empty");

		// テキスト
		textLabel.text = string.Empty;


		// キャラのロード開始
		// 使用しているキャラリストクリア
		List<CharaID> charaIDList = new List<CharaID>();
		// Lists each distinct character the script uses, skipping EMPTY and MAX_CHARA;
		// beforeCharaID skips the search while consecutive lines keep one character. Lines using
		// A, A, B, A give the list A, B.
		CharaID beforeCharaID = CharaID.MAX_CHARA;

		// 使用しているキャラを列挙
		foreach (PageScript page in scriptBuffer_)
		{
			foreach(TalkScript script in page.array)
			{
				if (beforeCharaID != script.charaID &&
					script.charaID != CharaID.EMPTY &&
					script.charaID != CharaID.MAX_CHARA)
				{
					bool addFlag = true;
					foreach (CharaID id in charaIDList)
					{
						if (id == script.charaID)
						{
							addFlag = false;
							break;
						}
					}

					if (addFlag)
					{
						charaIDList.Add(script.charaID);
					}

					beforeCharaID = script.charaID;
				}
			}
		}

		// キャラクターデータ読み込み
		charaObject.Init(charaIDList);

		// キャラのロードが終わるまで待機
		while (charaObject.IsLoad())
		{
			yield return 0;
		}

		// The flag clears only after the characters finish loading, so LOADING waits on the
		// character data as well.
		textLoadFlag = false;
	}

	// サウンドのロード
	private IEnumerator LoadSound()
	{
		// Stops the current BGM, collects this talk's groups into soundGroupList, starts one
		// AddGroup coroutine per group, then polls IsEndLoad each frame before clearing
		// soundLoadFlag.
		soundLoadFlag = true;

		// BGMストップ
		SingletonMonoBehaviour<SoundMgr>.Instance.stopBGM();

		// サウンドのロード
		if (endingFlag)
		{
			// The ending's sound follows the branch storyCount: 9, 12 and 14 give ENDING_01,
			// ENDING_02 and ENDING_03.
			if (GameMgr.Instance.gameData.storyCount == 9)
			{
				soundGroupList.Add(SoundGroupID.ENDING_01);
			}
			else if (GameMgr.Instance.gameData.storyCount == 12)
			{
				soundGroupList.Add(SoundGroupID.ENDING_02);
			}
			else if (GameMgr.Instance.gameData.storyCount == 14)
			{
				soundGroupList.Add(SoundGroupID.ENDING_03);
			}
		}
		// デート
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.DATE)
		{
			if (GameMgr.Instance.gameData.talkPart == 1)
			{
				if (!GameMgr.Instance.gameData.isClear)
				{
					// A missed date reads entries 3 to 5 of the location's row. For example,
					// timePart 1 at PARK_01 gives index 4, TALK_DATEMISS_01.
					int idx = GameMgr.Instance.gameData.timePart + 3;
					if (idx < 6)
					{
						SoundGroupID id = DATE_GROUP[GameMgr.Instance.gameData.location][idx];
						soundGroupList.Add(id);
					}
				}
				else
				{
					if (GameMgr.Instance.gameData.location < DATE_GROUP.Count)
					{
						int idx = GameMgr.Instance.gameData.timePart;
						SoundGroupID id = DATE_GROUP[GameMgr.Instance.gameData.location][idx];
						soundGroupList.Add(id);
					}
				}

			}
			else
			{
				if (GameMgr.Instance.gameData.location < DATE_GROUP.Count)
				{
					int idx = GameMgr.Instance.gameData.timePart;
					SoundGroupID id = DATE_GROUP[GameMgr.Instance.gameData.location][idx];
					soundGroupList.Add(id);
				}
				
			}


			// Every date also loads TALKCOMMON.
			soundGroupList.Add(SoundGroupID.TALKCOMMON);
		}

		// エピソード
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY)
		{
			if (GameMgr.Instance.gameData.storyCount < EPISODE_GROUP.Length)
			{
				soundGroupList.Add(EPISODE_GROUP[GameMgr.Instance.gameData.storyCount]);
			}
		}

		// サブストーリー
		else if (GameMgr.Instance.gameData.talkType == 2)
		{
			if (GameMgr.Instance.gameData.storyCount < SUBSTORY_GROUP.Length)
			{
				soundGroupList.Add(SUBSTORY_GROUP[GameMgr.Instance.gameData.storyCount]);
			}
		}
		else if (GameMgr.Instance.gameData.talkType == 3)
		{
			soundGroupList.Add(SoundGroupID.PROLOGUE);
		}
		else if (GameMgr.Instance.gameData.talkType == 4)
		{
			soundGroupList.Add(SoundGroupID.TUTORIAL_DATE);
		}

		// Groups load concurrently, and the loop below waits until the sound manager reports all
		// loading done.
		foreach (SoundGroupID groupID in soundGroupList)
		{
			StartCoroutine(SingletonMonoBehaviour<SoundMgr>.Instance.AddGroup(groupID));
		}

		while (true)
		{
			if (SingletonMonoBehaviour<SoundMgr>.Instance.IsEndLoad())
			{
				break;
			}

			yield return 0;
		}

		soundLoadFlag = false;
	}
	//*------------------- メインルーチン --------------------*//

	// スクリプト処理
	private void ScriptEvent(int page, int line)
	{
		// 背景変更
		ChangeLocation(scriptBuffer_[page].array[line].locationID);

		// キャラ変更
		ChangeChara(scriptBuffer_[page].array[line].charaID);

		// ボイス再生
		if (SingletonMonoBehaviour<SoundMgr>.Instance.playVOICE(scriptBuffer_[page].array[line].voiceID) != SoundMgr.SOUND_PLAY_MISS)
		{
			// A voice that plays shows the voice mark and keeps its ID for Update's end check.
			// Unlike SetPage, this per-line path leaves name, position, scale, BGM and environment
			// sound as the page's first line set them.
			voiceVisible = true;
			voiceSprite.gameObject.SetActive(true);
			voiceSprite.spriteName = VOICE_ON_SPRITE_NAME;
			playingVoiceID = scriptBuffer_[page].array[line].voiceID;
			voiceAnim.gameObject.SetActive(true);
			voiceAnim.CallAnim();
		}

		// SE再生
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(scriptBuffer_[page].array[line].seID);

		// PD再生
		CallPd(scriptBuffer_[page].array[line].pdid);
	}

	/// <summary>
	/// Runs each frame. After the voice-end check, the branch for the current state either types
	/// text in RUN, or waits for a fade, scene window, tutorial or branch window to finish and then
	/// calls SetState.
	/// </summary>
	private void Update()
	{
		if (pauseFlag)
		{
			return;
		}
		
		// The voice mark switches to the off image but stays visible until a SetPage whose voice
		// does not play.
		if (voiceVisible  && SingletonMonoBehaviour<SoundMgr>.Instance.isEndVOICE(playingVoiceID))
		{
			voiceVisible = false;
			voiceSprite.spriteName = VOICE_OFF_SPRITE_NAME;
			playingVoiceID = GameSoundID.SOUND_DUMMY_EMPTY;
		}

		if (state == StateID.RUN)
		{		// Runフェーズ中
			// Typing needs the script and characters loaded, and it stops while a finished page
			// waits for next or once the script has ended.
			if (!textLoadFlag)
			{

					if (!nextPageFlag && !endScriptFlag)
					{
						// メッセージ送り
						if (messageCount++ >= messageWait)
						{
							// Appends one character each messageWait + 1 frames. Because the test
							// reads messageCount before incrementing it, a wait of 0 types on
							// every frame.
							if (textIndex < scriptBuffer_[pageIndex].array[lineIndex].text.Length)
							{
								showText += scriptBuffer_[pageIndex].array[lineIndex].text[textIndex];
								textIndex++;
							}
							else
							{
								// 一行表示終了
								//bufferかぶらない
								if(charaObject.IsDone() == false){
						            // Holds the end of the line until the character finishes
						            // changing, so the next line's ScriptEvent does not start
						            // another change over it.
						            return;
								}
								// テキストを一行目に戻して現在表示しているページから次の行へ
								textIndex = 0;


								// Moves to the next line of the page, or past its last line, where
								// pageIndex advances at once and the arrow shows. With pages 0 and
								// 1 and an empty page 2, finishing page 0 sets nextPageFlag at
								// pageIndex 1, and finishing page 1 sets endScriptFlag at
								// pageIndex 2.
								if (lineIndex + 1 < scriptBuffer_[pageIndex].array.Count)
								{
									lineIndex++;
									ScriptEvent(pageIndex, lineIndex);
								}
								else
								{
									lineIndex = 0;
									pageIndex++;

									nextPageImageTween.gameObject.SetActive(true);
									nextPageImageTween.Reset();
									nextPageImageTween.Play();

									if (pageIndex + 1 >= scriptBuffer_.Count)
									{
										endScriptFlag = true;
									}
									else
									{
										nextPageFlag = true;
									}
								}
							}

							messageCount = 0;
						}
						textLabel.text = showText;
					}

		
			}

			// Auto mode presses next only on a finished page, never at the script end. The wait
			// continues while a voice plays, and the counter resets after each press whether or
			// not the page changed.
			if (autoFlag && nextPageFlag)
			{
				if (++autoPageCount >= autoWaitNextPage)
				{
					if (!voiceVisible)
					{
						PushNextButton();
						autoPageCount = 0;
					}
				}
			}
		}
		else if (state == StateID.SELECT)
		{
			int buttonID = 0;

			// Result of the branch window. Button 0 plays an ending (type 0 at storyCount 9 or 14,
			// type 1 at 12) once ENDING_FADE_OUT has run Init again. Button 1 goes on to the
			// closing window at 9 or 12, or plays ending type 2 at 14.
			if (window.IsEnd(out buttonID))
			{
				if (buttonID == 0) 		// エピローグ
				{
					if (GameMgr.Instance.gameData.storyCount == 9)
					{
						endingType = 0;
					}
					else if (GameMgr.Instance.gameData.storyCount == 12)
					{
						endingType = 1;
					}
					else if (GameMgr.Instance.gameData.storyCount == 14)
					{
						endingType = 0;
					}
					endingFlag = true;
					SetState(StateID.ENDING_FADE_OUT);
				}
				else if (buttonID == 1)		// へもぉエピソードへ
				{
					if (GameMgr.Instance.gameData.storyCount == 9 ||
						GameMgr.Instance.gameData.storyCount == 12)
						{
							SetState(StateID.END_PHASE);
						}
						else if (GameMgr.Instance.gameData.storyCount == 14)
						{
							endingType = 2;
							endingFlag = true;
							SetState(StateID.ENDING_FADE_OUT);
						}
				}
			}
		}
		else if (state == StateID.ENDING_FADE_IN)
		{
			if (fade.IsEndFade())
			{
				SetState(StateID.RUN);
			}
		}
		else if (state == StateID.ENDING_FADE_OUT)
		{
			if (fade.IsEndFade())
			{
				// Reloads everything as an ending; Init sets the state to LOADING, so this runs
				// once.
				Init();
			}	
		}

		else if (state == StateID.LOADING)
		{		// ロード待ち
			// Both loaders have finished, so the loading wait is hidden and the fade-in starts.
			if (!soundLoadFlag && !textLoadFlag)
			{
				loadWait.CallHide();
				SetState(StateID.BEGIN_FADE);
			}
		}
		else if (state == StateID.BEGIN_FADE)
		{
			if (fade.IsEndFade())
			{
				// An ending or a talkPart 0 shows the opening scene window first; talkPart 1 goes
				// straight to the text.
				if (endingFlag)
				{
					SetState(StateID.BEGIN_PHASE);
				}
				else if (GameMgr.Instance.gameData.talkPart == 0)
				{
					// 最初から始まる場合開始のフェーズ
					SetState(StateID.BEGIN_PHASE);
				}
				else if (GameMgr.Instance.gameData.talkPart == 1)
				{
					// 続きから始まる場合は再生
					SetState(StateID.RUN);
				}
			}
		}
		else if (state == StateID.BEGIN_PHASE)
		{
			if (scene.IsEndScene())
			{
				// After the opening window, the prologue shows tutorial 0 and a tutorial talk's
				// part 0 shows tutorial 1 before text starts.
				if (GameMgr.Instance.gameData.talkType == 3)
				{
					SetState(StateID.TUTORIAL);
				}
				else if (GameMgr.Instance.gameData.talkType == 4 &&
						 GameMgr.Instance.gameData.talkPart == 0)
				{
					SetState(StateID.TUTORIAL_DATE);
				}
				else
				{
					SetState(StateID.RUN);
				}

			}
		}
		else if (state == StateID.END_PHASE)
		{
			if (scene.IsEndScene())
			{
				SetState(StateID.END_FADE);
			}
		}
		else if (state == StateID.END_FADE)
		{
			if (fade.IsEndFade())
			{
				// The state is written directly rather than through SetState. END_TALK has no
				// branch in Update, so ChangeScene is not reached again from here.
				ChangeScene();
				state = StateID.END_TALK;
			}
		}
		else if (state == StateID.TUTORIAL)
		{
			if (tutorial.IsEndFlag())
			{
				tutorial.gameObject.SetActive(false);
				SetState(StateID.RUN);
			}
		}
		else if (state == StateID.TUTORIAL_DATE)
		{
			if (tutorial.IsEndFlag())
			{
				tutorial.gameObject.SetActive(false);
				SetState(StateID.RUN);
			}
		}
	}
	
	// *------------------- シーンチェンジ --------------------*//

	// ステートセット
	private void SetState(StateID next)
	{
		// A request for the current state is ignored. Each entry sets layers, colliders, and the
		// fade or window for the new state, and state is written last; LOADING also writes it
		// early.
		if (state != next)
		{
			// ロード
			if (next == StateID.LOADING)
			{
				SetColliderOff();

				loadWait.gameObject.SetActive(true);
				loadWait.CallShow();
				state = StateID.LOADING;
			}
			else if (next == StateID.RUN)
			{
				// Entering RUN redraws the page at pageIndex through SetPage, which reapplies its
				// first line's background, character, name and sounds.
				SetColliderTextRun();
				windowLayer.SetActive(false);
				fadeLayer.SetActive(false);
				sceneLayer.SetActive(false);
				SetPage(pageIndex);
			}
			// セレクト
			else if (next == StateID.SELECT)
			{
				SetColliderSelectWindow();
				fadeLayer.SetActive(false);
				windowLayer.SetActive(true);
				
				// Branch window for storyCount 9, 12 and 14. At 9 or 12 the second option is
				// offered only once the matching ending has been cleared; at 14 it is always
				// offered.
				if (GameMgr.Instance.gameData.storyCount == 9)
				{	// △△△でエンディング確認
					if (GameMgr.Instance.gameData.isClearEndingFirst == 0)
					{
						window.CallWindow(0, TalkMessage.EPISODE_10_SELECT_MES[0], string.Empty);
					}
					else
					{
						window.CallWindow(1, TalkMessage.EPISODE_10_SELECT_MES[0], TalkMessage.EPISODE_10_SELECT_MES[1]);
					}
				}
				else if (GameMgr.Instance.gameData.storyCount == 12)
				{	// 友紀分岐
					if (GameMgr.Instance.gameData.isClearEndingSecond == 0)
					{
						window.CallWindow(0, TalkMessage.EPISODE_13_SELECT_MES[0], string.Empty);
					}
					else
					{
						window.CallWindow(1, TalkMessage.EPISODE_13_SELECT_MES[0], TalkMessage.EPISODE_13_SELECT_MES[1]);
					}
				}
				else if (GameMgr.Instance.gameData.storyCount == 14)
				{	// 恋人分岐
					window.CallWindow(1, TalkMessage.EPISODE_15_SELECT_MES[0], TalkMessage.EPISODE_15_SELECT_MES[1]);
				}
			}
			// 開始フェード
			else if (next == StateID.BEGIN_FADE)
			{
				// An ending fades in over ENDING_FADE_DURATION (2.8) and any other talk over
				// FADE_DURATION_NORMAL (0.4).
				if (endingFlag)
				{	// エンディング
					fade.CallFadeIn(ENDING_FADE_DURATION, 1);
				}
				else
				{		// 通常はフェードイン1
					fade.CallFadeIn(FADE_DURATION_NORMAL, 1);
				}
				SetColliderOff();
			}
			// 開始シーン放送局フェーズ
			else if (next == StateID.BEGIN_PHASE)
			{
				// Reached only from BEGIN_FADE with an ending or talkPart 0. The last CallWindow
				// argument is true for an ending, an episode, a sub story and the prologue, and
				// false for a date or a tutorial.
				sceneLayer.SetActive(true);

				// 変数初期化
				if (endingFlag)
				{
					scene.CallWindow(0, beginMessage, true);
				}
				else if (GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY ||
					     GameMgr.Instance.gameData.talkType == 2 ||
						 GameMgr.Instance.gameData.talkType == 3)
				{		// チュートリアル(プロローグ)が必要ないので飛ばす

					if (GameMgr.Instance.gameData.talkPart == 0)
					{		// チュートリアルでplayerがタッチ出来ない問題対応のため追加
						scene.CallWindow(0, beginMessage, true);
					}
				}
				else
				{
					scene.CallWindow(0, beginMessage, false);
				}

				SetColliderScene();
			}
			// 終了シーン放送局フェーズ
			else if (next == StateID.END_PHASE)
			{
				sceneLayer.SetActive(true);

				if (GameMgr.Instance.gameData.talkType != (int)TypeID.EPISODE_EMPTY ||
					(endingFlag && endingType == 0) ||
					(GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY && GameMgr.Instance.gameData.storyCount == 13) ||
					(GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY && GameMgr.Instance.gameData.storyCount == 8))
				{
					scene.CallWindow(1, endMessage, false);
				}
				else
				{
					scene.CallWindow(1, endMessage, false);
				}

				SetColliderScene();
			}
			// 終了フェード
			else if (next == StateID.END_FADE)
			{
				fadeLayer.SetActive(true);
				// Fades out with FADE_DURATION_NORMAL; Update calls ChangeScene once this fade
				// ends.
				fade.CallFadeOut(FADE_DURATION_NORMAL, 0);
				SetColliderOff();
			}
			// エンディングフェードアウト
			else if (next == StateID.ENDING_FADE_OUT)
			{
				windowLayer.SetActive(false);
				fadeLayer.SetActive(true);
				fade.CallFadeOut(ENDING_FADE_DURATION, 1);
				SetColliderOff();
			}
			// エンディングフェードイン
			else if (next == StateID.ENDING_FADE_IN)
			{
				windowLayer.SetActive(false);
				fadeLayer.SetActive(true);
				fade.CallFadeIn(ENDING_FADE_DURATION, 1);
				SetColliderOff();
			}
			// チュートリアル（プロローグ）
			else if (next == StateID.TUTORIAL)
			{
				tutorialLayer.gameObject.SetActive(true);
				tutorial.CallTutorial(0);
			}
			// チュートリアル（デート）
			else if (next == StateID.TUTORIAL_DATE)
			{
				tutorialLayer.gameObject.SetActive(true);
				tutorial.CallTutorial(1);
			}

			state = next;
		}
	}

	// 次シーンへ
	public void ChangeScene()
	{
		// Only the first call proceeds. It stops every sound, removes the loaded groups, writes
		// progress through UpdateGameFlags, then chooses the next scene.
		if (endSceneFlag)
		{
			return;
		}

		endSceneFlag = true;

		// 各音声を終了
		SingletonMonoBehaviour<SoundMgr>.Instance.stopBGM();
		SingletonMonoBehaviour<SoundMgr>.Instance.stopSEAll();
		SingletonMonoBehaviour<SoundMgr>.Instance.stopVOICE();

		// 使用したサウンドグループを削除
		foreach (SoundGroupID groupID in soundGroupList)
		{
			SingletonMonoBehaviour<SoundMgr>.Instance.RemoveGroup(groupID);
		}

		// ゲームデータの更新
		UpdateGameFlags();

		GameMgr.SceneID nextScene = GameMgr.SceneID.MYPAGE;
		// A date or tutorial talk at part 0 leads to MINIGAME type 0, and a SKINSHIP episode at
		// part 0 to MINIGAME type 1; everything else returns to MYPAGE. For example, storyCount 4
		// at part 0 is SKINSHIP and goes to MINIGAME type 1.
		if (GameMgr.Instance.gameData.talkType == (int)TypeID.DATE && GameMgr.Instance.gameData.talkPart == 0 ||
			GameMgr.Instance.gameData.talkType == 4 && GameMgr.Instance.gameData.talkPart == 0)
		{		// チュートリアル(記念日)の場合
			nextScene = GameMgr.SceneID.MINIGAME;
			GameMgr.Instance.gameData.minigameType = 0;
		}
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY &&
				 IsNextSkinship(GameMgr.Instance.gameData.storyCount) &&
				 GameMgr.Instance.gameData.talkPart == 0)
		{		// 初恋への分岐
			nextScene = GameMgr.SceneID.MINIGAME;
			GameMgr.Instance.gameData.minigameType = 1;
		}

		charaObject.Release();

		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, nextScene);
	}

	// ゲームデータの更新
	private void UpdateGameFlags()
	{
		// Unlocks follow one pattern: LF_still goes from 0 to 1, and if stillList was 0 it becomes
		// 1 and the still is reported through setStill at the end. LF_episode and LF_subepisode go
		// from 2 to 3, with their read list set to 1. Only the last still recorded in stillID is
		// reported at the end.
		bool stillVisible = false;
		int stillID = 0;

		if (endingFlag)
		{		// エンディングの場合
			// Each ending type sets its own cleared flag once; SetState reads these flags when it
			// decides whether the branch window offers its second option.
			if (endingType == 0)
			{
				if (GameMgr.Instance.gameData.isClearEndingFirst == 0)
				{
					GameMgr.Instance.gameData.isClearEndingFirst = 1;
				}
			}
			else if (endingType == 1)
			{
				if (GameMgr.Instance.gameData.isClearEndingSecond == 0)
				{
					GameMgr.Instance.gameData.isClearEndingSecond = 1;
				}
			}
			else if (endingType == 2)
			{
				if (GameMgr.Instance.gameData.isClearEndingThird == 0)
				{					
					GameMgr.Instance.gameData.isClearEndingThird = 1;
				}

				if (GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] == 2)
				{
					GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] = 3;

					if (GameMgr.Instance.gameData.episodeReadList[GameMgr.Instance.gameData.storyCount] == 0)
					{
						GameMgr.Instance.gameData.episodeReadList[GameMgr.Instance.gameData.storyCount] = 1;
					}
				}

				// Ending type 2 also unlocks still 7 and reports it immediately, because stillID
				// below can be overwritten by the ending's own still.
				if (GameMgr.Instance.gameData.LF_still[7] == 0)
				{
					GameMgr.Instance.gameData.LF_still[7] = 1;

					if (GameMgr.Instance.gameData.stillList[7] == 0)
					{
						GameMgr.Instance.gameData.stillList[7] = 1;
						stillVisible = true;
						stillID = 7;
						SingletonMonoBehaviour<CommMgr>.Instance.setStill(stillID);
					}
				}
			}

			// endingType 0, 1 and 2 map to stills 8, 9 and 10.
			int[] ED_table = 
			{
				8, 9, 10
			};

			int table = ED_table[endingType];

			if (GameMgr.Instance.gameData.LF_still[table] == 0)
			{
				GameMgr.Instance.gameData.LF_still[table] = 1;

				if (GameMgr.Instance.gameData.stillList[table] == 0)
				{
					GameMgr.Instance.gameData.stillList[table] = 1;
					stillVisible = true;
					stillID = table;
				}
			}			
		}
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.DATE)
		{	
			// デートの場合
			
			// 最初からはミニゲームフラグを立てる
			if (GameMgr.Instance.gameData.talkPart == 0)
			{
				GameMgr.Instance.gameData.minigameType = 0;
			}
			else
			{
				// スキンシップが終わったらスコアを追加
				GameMgr.Instance.gameData.friendshipNowCount += GameMgr.Instance.gameData.score;
				// The date's score is added to friendship and capped at friendshipMaxCount; for
				// example, 80 plus 30 with a maximum of 100 stores 100.
				if (GameMgr.Instance.gameData.friendshipNowCount >= GameMgr.Instance.gameData.friendshipMaxCount)
				{
					GameMgr.Instance.gameData.friendshipNowCount = GameMgr.Instance.gameData.friendshipMaxCount;
				}

				// このストーリーの場合はエピソードフラグとスコアを処理する
				if (GameMgr.Instance.gameData.storyCount == GameMgr.Instance.gameData.episodeCount)
				{
					// エピソードフラグの更新
					if (GameMgr.Instance.gameData.friendshipNowCount >= GameMgr.Instance.gameData.friendshipMaxCount &&
						GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] == 0)
					{
						// Only the date for the newest unlocked episode, where storyCount equals
						// episodeCount, moves its episode flag from 0 to 1, and only with full
						// friendship. Its score is reset whether or not the flag moves.
						GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] = 1;
					}

					GameMgr.Instance.gameData.score = 0;
				}

				// サブストーリーを解放
				bool next = false;

				// The sub story unlocks when all five collection slots from storyCount * 5 to
				// storyCount * 5 + 4 are at least 1; storyCount 3 checks slots 15 to 19.
				if (GameMgr.Instance.gameData.LF_subepisode[GameMgr.Instance.gameData.storyCount] == 0)
				{
					for (int i = 0; i < 5; i++)
					{
						if (GameMgr.Instance.gameData.collectionList[GameMgr.Instance.gameData.storyCount * 5 + i] < 1)
						{
							next = true;
							break;
						}
					}

					if (!next)
					{
						GameMgr.Instance.gameData.LF_subepisode[GameMgr.Instance.gameData.storyCount] = 1;
					}
				}

				// 通信まで終わった事を伝える
				// ゲーム用フラグ
				GameMgr.Instance.gameData.isClear = false;

				// isClear is reset for the next date, and the finished stage is reported by
				// storyCount.
				SingletonMonoBehaviour<CommMgr>.Instance.setStage(GameMgr.Instance.gameData.storyCount);

				Debug.Log("Talk画面开始进行约会结束通信 DateID:" + GameMgr.Instance.gameData.storyCount);
			}
		}
		// エピソードの場合
		else if (GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY)
		{
			// 最初からはスキンシップフラグを立てる
			bool isSkinship = false;
			// A SKINSHIP episode at part 0 requests mini-game type 1. The progress below is
			// written only after the episode's last talk: part 0 for a STILL episode, part 1 for a
			// SKINSHIP one.
			if (IsNextSkinship(GameMgr.Instance.gameData.storyCount))
			{
				if (GameMgr.Instance.gameData.talkPart == 0)
				{
					GameMgr.Instance.gameData.minigameType = 1;
				}
				isSkinship = true;
			}

			if (!isSkinship && GameMgr.Instance.gameData.talkPart == 0 ||
				 isSkinship && GameMgr.Instance.gameData.talkPart == 1)
			{
				// デートの場合は解放
				if (GameMgr.Instance.gameData.storyCount == GameMgr.Instance.gameData.episodeCount &&
					GameMgr.Instance.gameData.episodeCount < 14)
				//15話までは解放
				{
					// Finishing the newest episode unlocks the next and restarts friendship at 0;
					// episodeCount stops at 14, the last of the 15 episode indexes.
					GameMgr.Instance.gameData.episodeCount++;
					GameMgr.Instance.gameData.friendshipNowCount = 0;
				}	

				// エピソードを解放
				if (GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] == 2)
				{
					GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] = 3;
					
					if (GameMgr.Instance.gameData.episodeReadList[GameMgr.Instance.gameData.storyCount] == 0)
					{
						GameMgr.Instance.gameData.episodeReadList[GameMgr.Instance.gameData.storyCount] = 1;
					}
				}

				// 立ち絵を解放		
				int[] still_table = new int[]
				{
					0, -1, 1, 2, -1, 
					-1, 3, -1, 4, 5, 
					6, -1, -1, -1, 7
				};

				
				// Maps storyCount to a still index, with -1 for none; storyCount 8 gives still 4
				// and storyCount 1 gives none.
				int table = still_table[GameMgr.Instance.gameData.storyCount];
				if (table != -1)
				{
					if (GameMgr.Instance.gameData.LF_still[table] == 0)
					{
						GameMgr.Instance.gameData.LF_still[table] = 1;

						if (GameMgr.Instance.gameData.stillList[table] == 0)
						{
							GameMgr.Instance.gameData.stillList[table] = 1;
							stillVisible = true;
							stillID = table;
						}
					}
				}
			}
		}
		// サブストーリーの場合
		else if (GameMgr.Instance.gameData.talkType == 2)
		{
			// A storyCount beyond subReadList writes nothing.
			if(GameMgr.Instance.gameData.storyCount < GameMgr.Instance.gameData.subReadList.Length)
			{
				// サブエピソードを解放
				if (GameMgr.Instance.gameData.LF_subepisode[GameMgr.Instance.gameData.storyCount] == 2)
				{
					GameMgr.Instance.gameData.LF_subepisode[GameMgr.Instance.gameData.storyCount] = 3;

					if (GameMgr.Instance.gameData.subReadList[GameMgr.Instance.gameData.storyCount] == 0)
					{
						GameMgr.Instance.gameData.subReadList[GameMgr.Instance.gameData.storyCount] = 1;
					}
				}

				// 立ち絵を解放	
				int[] still_table = new int[]
				{
					11, 12, 13, 14, 15,	
					16, 17, 18, 19, 20,
					21, 22, 23, 24, 25 
				};

				// Sub stories use stills 11 to 25 in order; storyCount 4 unlocks still 15.
				int table = still_table[GameMgr.Instance.gameData.storyCount];
				if (GameMgr.Instance.gameData.LF_still[table] == 0)
				{
					GameMgr.Instance.gameData.LF_still[table] = 1;

					if (GameMgr.Instance.gameData.stillList[table] == 0)
					{
						GameMgr.Instance.gameData.stillList[table] = 1;
						stillVisible = true;
						stillID = table;
					}
				}
			}
		}
		
		// チュートリアルの場合はチュートリアル終了後のみ実行
		TutorialID tutorialFlag = GameMgr.Instance.GetTutorialFlag();

		// A pending tutorial is closed after this talk's flags are written. TUTORIAL_DATE_02 also
		// fills friendship and sets the episode flag. TUTORIAL_EPISODE closes only on story 0 and
		// marks that story read, and TUTORIAL_EPISODE_02 closes only on episode story 1.
		if (tutorialFlag == TutorialID.TUTORIAL_PROLOGUE)
		{
			GameMgr.Instance.EndTutorial(tutorialFlag);
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_DATE_01)
		{
			GameMgr.Instance.EndTutorial(tutorialFlag);
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_DATE_02)
		{
			GameMgr.Instance.gameData.friendshipNowCount = GameMgr.Instance.gameData.friendshipMaxCount;
			
			if (GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] == 0)
			{
				GameMgr.Instance.gameData.LF_episode[GameMgr.Instance.gameData.storyCount] = 1;
			}

			GameMgr.Instance.EndTutorial(tutorialFlag);
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_EPISODE)
		{
			if (GameMgr.Instance.gameData.storyCount == 0)
			{
				GameMgr.Instance.EndTutorial(tutorialFlag);
				GameMgr.Instance.gameData.LF_episode[0] = 3;
				GameMgr.Instance.gameData.episodeReadList[0] = 1;
			}
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_EPISODE_02)
		{
			if (GameMgr.Instance.gameData.storyCount == 1 && GameMgr.Instance.gameData.talkType == (int)TypeID.EPISODE_EMPTY)
			{
				GameMgr.Instance.EndTutorial(tutorialFlag);
			}
		}
		else if (tutorialFlag == TutorialID.TUTORIAL_SUB)
		{
			GameMgr.Instance.EndTutorial(tutorialFlag);
		}
		

		// 立ち絵が解放されたら通信
		if (stillVisible)
		{
			// Reports the one still recorded above, if any, through CommMgr.
			SingletonMonoBehaviour<CommMgr>.Instance.setStill(stillID);
			Debug.Log("Talk画面开始进行取得插图通信 Still:" + stillID);
		}
	}

	// 次の文章へ
	public void PushNextButton()
	{
		// キャラ移動中だった場合、一旦終了
		// nextはそのまま
		if(charaObject.IsDone() == false){
            // A tap while the character is still changing is dropped, not queued.
            return;
		}
		// A finished page moves on once IsSetPage allows it, a page being typed is shown whole at
		// once, and the first tap after the script ends calls EndText.
		if (!textLoadFlag)
		{
			if (nextPageFlag)
			{
				if (IsSetPage())
				{
					nextPageFlag = false;
					showText = string.Empty;
					textIndex = 0;
					lineIndex = 0;
					SetPage(pageIndex);
				}
			}

			else if (!endScriptFlag)
			{
				// 1ページ分まとめて表示
				showText = string.Empty;
				// Joins every line of the page. Only the last line's ScriptEvent fires, so the
				// cues of lines in between are skipped. Setting textIndex to the last line's
				// length makes Update treat the page as typed and advance on its next step.
				foreach (TalkScript script in scriptBuffer_[pageIndex].array)
				{
					showText += script.text;
				}

				if (lineIndex >= scriptBuffer_[pageIndex].array.Count - 1)
				{}
				else
				{
					lineIndex = scriptBuffer_[pageIndex].array.Count - 1;
					ScriptEvent(pageIndex, lineIndex);
				}

				textIndex = scriptBuffer_[pageIndex].array[lineIndex].text.Length;
			}
			
			else if (endScriptFlag && !nextFlag)
			{
				nextFlag = true;
				EndText();
			}
		}
	}

	// ページ変更
	private void SetPage(int index)
	{
		// 矢印オブジェ無効
		nextPageImageTween.gameObject.SetActive(false);

		// 背景変更
		ChangeLocation(scriptBuffer_[index].array[lineIndex].locationID);

		// キャラ変更
		ChangeChara(scriptBuffer_[index].array[lineIndex].charaID);
		// Position, scale and name are set only here, from line lineIndex, which is 0 whenever a
		// page starts; later lines on the page keep these values.
		ChangeCharaTransform(scriptBuffer_[index].array[lineIndex].charaPos, scriptBuffer_[index].array[lineIndex].charaScale);
		ChangeName(scriptBuffer_[index].array[lineIndex].nameID);

		// ボイス再生
		SingletonMonoBehaviour<SoundMgr>.Instance.stopVOICE();

		// The previous voice is stopped first. A voice that does not play hides the mark here,
		// while ScriptEvent leaves the mark as it is.
		if (SingletonMonoBehaviour<SoundMgr>.Instance.playVOICE(scriptBuffer_[index].array[lineIndex].voiceID) != SoundMgr.SOUND_PLAY_MISS)
		{
			// ボイス再生中は立ち絵手前にある
			voiceVisible = true;
			voiceSprite.gameObject.SetActive(true);
			voiceSprite.spriteName = VOICE_ON_SPRITE_NAME;
			playingVoiceID = scriptBuffer_[index].array[lineIndex].voiceID;
			voiceAnim.gameObject.SetActive(true);
			voiceAnim.CallAnim();
		}
		else
		{			
			voiceVisible = false;
			voiceSprite.gameObject.SetActive(false);
			playingVoiceID = GameSoundID.SOUND_DUMMY_EMPTY;
		}

		// SE再生
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(scriptBuffer_[index].array[lineIndex].seID);

		// BGM変更
		GameSoundID bgmID = scriptBuffer_[index].array[lineIndex].bgmID;

		// BGM changes only when the ID differs. SOUND_DUMMY_STOP stops it instead, and nowBgmID
		// then holds the stop ID, so repeated stop lines do nothing.
		if (nowBgmID != bgmID)
		{
			if (bgmID != GameSoundID.SOUND_DUMMY_STOP)
			{
				SingletonMonoBehaviour<SoundMgr>.Instance.playBGM(bgmID, true, true, 1.0f);
			}
			else
			{
				SingletonMonoBehaviour<SoundMgr>.Instance.stopBGM();
			}
			nowBgmID = bgmID;
		}

		// 環境音変更
		GameSoundID envID = scriptBuffer_[index].array[lineIndex].envID;

		if (nowEnvID != envID)
		{
			// フェード、ストップは固定で扱う
			if (envID != GameSoundID.SOUND_DUMMY_STOP)
			{
				// envFade 1 uses the playSE overload with extra arguments. Either way the handle
				// is kept, so that a later SOUND_DUMMY_STOP line can stop this sound.
				if (scriptBuffer_[index].array[lineIndex].envFade == 1)
				{
					nowEnvHandle = SingletonMonoBehaviour<SoundMgr>.Instance.playSE(envID, true, true, 1.0f);
				}
				else
				{
					nowEnvHandle = SingletonMonoBehaviour<SoundMgr>.Instance.playSE(envID);
				}
			}
			else
			{
				SingletonMonoBehaviour<SoundMgr>.Instance.stopSE(nowEnvHandle);
			}

			nowEnvID = envID;
		}

		// PD再生
		CallPd(scriptBuffer_[pageIndex].array[lineIndex].pdid);

	}

	// ページ変更できるか判定
	private bool IsSetPage()
	{
		// A page may change only when the background has finished loading and the character has
		// finished its change; next, back and the branch jump all wait on this.
		if (!bgObject.IsLoad() &&
			charaObject.IsDone())
		{
			return true;
		}

		return false;
	}

	//*------------------- 背景関係 --------------------*//

	// 背景変更
	private void ChangeLocation(BgID locationID)
	{
		// Starts a background load only on a change; nowBgID starts at MAX_BG, so the first call
		// always loads.
		if (locationID != nowBgID)
		{
			StartCoroutine(bgObject.SetImage(locationID));
			nowBgID = locationID;
		}
	}

	//*------------------- キャラ関係 --------------------*//

	// キャラ変更
	private void ChangeChara(CharaID charaID)
	{
		// nowCharaID starts as EMPTY, so ChangeChara(EMPTY) before the first page does nothing on
		// the first load.
		if (charaID != nowCharaID)
		{
			charaObject.ChangeChara(charaID);
			nowCharaID = charaID;
		}
	}	

	// キャラのトランスフォーム設定
	private void ChangeCharaTransform(Vector3 p, Vector3 s)
	{
		charaObject.SetTransform(p, s);
	}

	//*------------------- 名前表示関係 --------------------*//

	// 名前変更
	private void ChangeName(string nameID)
	{
		nameFrame.SetFrame(nameID);
	}

	//*------------------- PD関係 --------------------*//

	private void CallPd(PdID id)
	{
		// Only VIBRATE does anything; EMPTY and other values are ignored.
		if (id == PdID.VIBRATE)
		{
			Handheld.Vibrate();
		}
	}

	//*------------------- 会話スキップ --------------------*//

	// スキップボタンを押した時
	public void PushSkipButton()
	{
		// Ends the talk from any point, taking the same branch, closing window or fade as reading
		// the last page.
		SingletonMonoBehaviour<SoundMgr>.Instance.stopVOICE();
		EndText();
	}

	// 会話の終了
	private void EndText()
	{
		// エピソード分岐の場合
		if (IsSelectWindow())
		{
			// For a branch episode, the last page with text, at Count - 2 before the empty final
			// page, is shown whole before SELECT. Nothing happens while the background or
			// character is still busy.
			if (IsSetPage())
			{
				if (!endingFlag)
				{
					pageIndex = scriptBuffer_.Count - 2;
					lineIndex = 0;
					SetPage(pageIndex);
					showText = string.Empty;

					foreach (TalkScript script in scriptBuffer_[pageIndex].array)
					{
						showText += script.text;
					}

					textIndex = scriptBuffer_[pageIndex].array[lineIndex].text.Length;
					textLabel.text = showText;
					SetState(StateID.SELECT);
				}
			}
		}
		else
		{
			if (isEndPhase)
			{
				SetState(StateID.END_PHASE);
			}
			else
			{
				SetState(StateID.END_FADE);
			}
		}

		
	}

	//*------------------- 便利ボタン --------------------*//

	// オートボタン
	public void PushAutoButton()
	{
		// Switching either way restarts the page wait counter.
		if (autoFlag)
		{		// OFFに
			autoFlag = false;
			autoPageCount = 0;
			autoButtonImage.spriteName = AUTO_OFF_SPRITE_NAME;
		}
		else
		{		// ONに
			autoFlag = true;
			autoPageCount = 0;
			autoButtonImage.spriteName = AUTO_ON_SPRITE_NAME;
		}
	}

	// 戻るボタン
	public void BackPageButton()
	{
		// On a finished page or at the script end, pageIndex already points one page ahead, so
		// those cases step back two pages and a page in progress steps back one. Finishing page 3
		// sets pageIndex to 4, and back then shows page 2; the guards keep the result at page 0 or
		// later.
		if (IsSetPage())
		{
			if (nextPageFlag)
			{		// ページ最後まで読んだ時
				if (pageIndex <= 1)
				{		// 戻れない
					return;
				}

				pageIndex -= 2;
			}
			else if (endScriptFlag)
			{
				if (pageIndex <= 1)
				{		// 戻れない
					return;
				}

				pageIndex -= 2;
				endScriptFlag = false;
			}
			else {
				if (pageIndex <= 0)
				{		// 戻れない
					return;
				}

				pageIndex--;
			}

			showText = string.Empty;
			textIndex = 0;
			lineIndex = 0;
			nextPageFlag = false;
			SetPage(pageIndex);
		}

		
	}

	// ホームボタン
	public void PushHomeButton()
	{
		// Pauses Update and switches off every button collider while the home window is open. The
		// home collider is enabled only by SetColliderTextRun, so the window opens from RUN, and
		// closing it restores that collider set.
		homeWindow.gameObject.SetActive(true);
		pauseFlag = true;
		SetColliderOff();
		homeWindow.ShowWindow();
	}

	// ホームウィンドウ閉じる
	public void CloseHomeWindow()
	{
		pauseFlag = false;
		SetColliderTextRun();
		homeWindow.gameObject.SetActive(false);
	}

	//*------------------- 便利関数 --------------------*//

	// 次のストーリーが初恋(スキンシップ)か？
	private bool IsNextSkinship(int cnt)	// 次のstoryCount
	{
		// Indexes beyond EPISODE_TYPE count as not SKINSHIP; storyCount 12 returns true and 9
		// returns false.
		if (cnt < EPISODE_TYPE.Length)
		{
			if (EPISODE_TYPE[cnt] == TypeID.EPISODE_SKINSHIP)
			{
				return true;
			}
		}

		return false;
	}

	// エピソード分岐か？
	private bool IsSelectWindow()
	{
		// エンディングではない
		if (endingFlag)
		{
			return false;
		}

		// Branches exist only in episodes 9, 12 and 14 and never in an ending. Episodes 9 and 14
		// are STILL, so they branch on any part; 12 is SKINSHIP and branches only at part 1.
		GameData gameData = GameMgr.Instance.gameData;

		// エピソードの分岐
		if (gameData.talkType == (int)TypeID.EPISODE_EMPTY)
		{
			// △△△, 友紀, 恋人
			if (gameData.storyCount == 9 ||
				gameData.storyCount == 12 ||
				gameData.storyCount == 14)
			{
				// Count = 9(△△△にスキンシップはありえない＝＞あり)
				// Count = 12(△△△にスキンシップはありえない＝＞あり)
				// Part = 1(続きから始まるか検査を行う)
				if (IsNextSkinship(gameData.storyCount))
				{
					if (gameData.talkPart == 1)
					{
						return true;
					}
				}
				else
				{	// 初恋ではない＝＞分岐
					return true;
				}
			}
		}

		return false;
	}

	//*------------------- 当たり判定制御関係 --------------------*//

	// 中止ボタン等使用可能
	private void SetColliderTextRun()
	{
		// Only the text layer buttons and the home button react; the tutorial layer's colliders
		// are left unchanged.
		foreach (BoxCollider collision in textLayerCollider)
		{
			collision.enabled = true;
		}

		foreach (BoxCollider collision in windowLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in sceneLayerCollider)
		{
			collision.enabled = false;
		}

		homeButtonCollider.enabled = true;
	}

	// ウィンドウボタンのみ
	private void SetColliderSelectWindow()
	{
		// Only the branch window buttons react; text, scene and home are off.
		foreach (BoxCollider collision in textLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in windowLayerCollider)
		{
			collision.enabled = true;
		}

		foreach (BoxCollider collision in sceneLayerCollider)
		{
			collision.enabled = false;
		}

		homeButtonCollider.enabled = false;
	}

	// 放送局ボタン
	private void SetColliderScene()
	{
		// Only the scene window buttons react; text, branch window and home are off.
		foreach (BoxCollider collision in textLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in windowLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in sceneLayerCollider)
		{
			collision.enabled = true;
		}

		homeButtonCollider.enabled = false;
	}

	// UIモード
	private void SetColliderTutorial()
	{
		// Only the tutorial layer buttons react; every other layer and the home button are off.
		foreach (BoxCollider collision in textLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in windowLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in sceneLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in tutorialLayerCollider)
		{
			collision.enabled = true;
		}
		
		homeButtonCollider.enabled = false;
	}

	// 全て無効
	private void SetColliderOff()
	{
		// Switches off the text, window and scene colliders and the home button; the tutorial
		// layer's colliders are left unchanged.
		foreach (BoxCollider collision in textLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in windowLayerCollider)
		{
			collision.enabled = false;
		}

		foreach (BoxCollider collision in sceneLayerCollider)
		{
			collision.enabled = false;
		}

		homeButtonCollider.enabled = false;
	}
}
