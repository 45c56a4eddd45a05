/*
 * Holds all persisted player state as public fields and writes it to a single JSON file under
 * Application.persistentDataPath through LitJson. Field initializers are the starting values of a
 * new game, and loadGameData returns a fresh instance with those values when no file exists.
 * Callers change the fields directly and must call saveGameData themselves for the change to
 * persist.
 */
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// セーブデータ。saveGameData で persistentDataPath に JSON で書き、loadGameData で読む。
/// 初期値は新しいゲームの値
/// </summary>
public class GameData {
	
	private const string SAVE_FILE = "GameData.json";
	
	// チュートリアル
	public TutorialID tutorialFlag = TutorialID.TUTORIAL_LOADING;
	public string nickname = string.Empty;
	public bool adFlag = true;
	
	// ハート・スター・アイテム
	public int heartCount = 6;
	public int starCount = 0;
	public int[] itemList = new int[(int)ItemID.ITEM_MAX];
	/// <summary>
	/// Array lengths are the slot counts that other code indexes by ID, such as ITEM_MAX for items.
	/// </summary>
	public int[] collectionList = new int[75];
	
	// ストーリー (15話)
	public int episodeCount = 0;
	public int storyCount = 0;
	public int friendshipNowCount = 0;
	public int friendshipMaxCount = 0;
	public int score = 0;
	public int[] LF_episode = new int[15];
	public int[] LF_subepisode = new int[15];
	public int[] episodeReadList = new int[15];
	public int[] subReadList = new int[15];
	public int[] LF_clear = new int[1];
	public bool isClear = false;
	public int isClearEndingFirst = 0;
	public int isClearEndingSecond = 0;
	public int isClearEndingThird = 0;
	
	// スチル (26枚)
	public int[] LF_still = new int[26];
	public int[] stillList = new int[26];
	
	// 会話
	public int talkType = 0;
	public int talkPart = 0;
	public int location = 0;
	public int timePart = 0;
	public int minigameType = 0;
	public bool isPause = false;
	public bool endFlag = false;
	
	// ログイン
	public System.DateTime loginTime;
	public System.DateTime presentTime;
	public System.DateTime nowTime;
	public int loginCount = 0;
	public int loginCount2 = 0;
	public int loginHeartCount1 = 0;
	public int loginHeartCount2 = 0;
	public int loginHeartCount3 = 0;
	public int gokigen = 0;
	
	// オプション
	public float bgmVolume = Option.VOLUME_BGM_DEFAULT;
	public float seVolume = Option.VOLUME_SE_DEFAULT;
	public float voiceVolume = Option.VOLUME_VOICE_DEFAULT;
	public int messageSpeed = Option.MESSAGE_SPEED_DEFAULT;
	public string browserURL = string.Empty;
	
	// 画面遷移
	public bool buyStarFlag = false;
	public bool albumToShopFlag = false;
	public int albumSceneChangeFlag = 0;
	public int optionSceneChangeFlag = 0;
	
	public void saveGameData() {
		// CreateDirectory does nothing if the folder already exists, so the first save also works
		// on a fresh install.
		Directory.CreateDirectory(Application.persistentDataPath);
		// WriteAllText replaces the whole file on every call, so there is only one save slot.
		File.WriteAllText(GetPath(), JsonMapper.ToJson(this));
	}
	
	// セーブデータが無ければ新しいゲーム
	public static GameData loadGameData() {
		if (!File.Exists(GetPath())) {
			return new GameData();
		}
		// A file that isn't valid JSON for this type throws here instead of falling back to a new
		// game.
		return JsonMapper.ToObject<GameData>(File.ReadAllText(GetPath()));
	}
	
	private static string GetPath() {
		// For example, a data path of /data/app gives /data/app/GameData.json.
		return Path.Combine(Application.persistentDataPath, SAVE_FILE);
	}
}
