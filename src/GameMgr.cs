/*
 * Game-wide manager created on first use through GameMgrSingleton, loading the save in Awake so
 * gameData is filled before any caller of Instance reads it. Scene changes go through EndScene,
 * which resets the popup managers before loading the next scene. The tutorial advances one step at
 * a time, and asset-bundle URLs for sounds and textures are built from assetBundleURL. Other
 * classes read and change gameData directly and save it themselves.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// ゲーム全体の管理: セーブデータ、チュートリアルの進行、シーン遷移、アセットバンドルの場所
/// </summary>
public class GameMgr : GameMgrSingleton<GameMgr> {
	
	public enum SceneActionID {
		ADVANCE,	// 次のシーンへ
	}
	
	// SCENE_NAME と同じ並び
	public enum SceneID {
		TITLE,
		REGIST_USER,
		BROWSER,
		MYPAGE,
		TALK,
		MINIGAME,
	}
	/// <summary>
	/// Indexed by (int)SceneID, so every new SceneID needs a name at the same position here.
	/// </summary>
	private static readonly string[] SCENE_NAME = { "Title", "RegistUser", "Browser", "MyPage", "Talk", "MiniGame" };
	
	// 会話スクリプトの読み込み先
	public class TextLoadData {
		public TextAsset textAsset;
	}
	
	public const int ASSETBUNDLE_VERSION = 1;
	
	// 設定: アセットサーバーの場所 (file:// か http://、末尾に /)
	public string assetBundleURL = string.Empty;
	public bool DEBUG_CRC_NOT_CHECK = false;
	public bool DEBUG_AD_FLAG = false;
	
	public GameData gameData;
	public string debugText = string.Empty;
	
	void Awake() {
		base.Awake();
		// セーブデータがあれば読む
		gameData = GameData.loadGameData();
	}
	
	// 共通の効果音・ボイスはゲーム開始時に一度だけ読む
	void Start() {
		StartCoroutine(SingletonMonoBehaviour<SoundMgr>.Instance.AddGroup(SoundGroupID.COMMON));
	}
	
	public TutorialID GetTutorialFlag() {
		return gameData.tutorialFlag;
	}
	
	// 今のチュートリアルが終わったときだけ次へ進めて保存
	public void EndTutorial(TutorialID id) {
		if (gameData.tutorialFlag == id) {
			// Tutorial IDs are taken as consecutive: finishing the current step moves to the next
			// enum value. A call for any other step changes nothing, so a repeated or stale call
			// can't skip ahead.
			gameData.tutorialFlag = id + 1;
			gameData.saveGameData();
		}
	}
	
	public void EndScene(SceneActionID action, SceneID scene) {
		// Instance is null in scenes without that popup manager, so each manager is checked before
		// its popups are reset.
		if (SingletonMonoBehaviour<PopupMgr>.IsInstance()) {
			SingletonMonoBehaviour<PopupMgr>.Instance.ChangeSceneReset();
		}
		if (SingletonMonoBehaviour<PopupMgrSecond>.IsInstance()) {
			SingletonMonoBehaviour<PopupMgrSecond>.Instance.ChangeSceneReset();
		}
		Application.LoadLevel(SCENE_NAME[(int)scene]);
	}
	
	// 広告とヘッダー・フッター (バーはマイページだけ)
	public void InitScene() {
		// Header and footer are shown only when the loaded scene is named "MyPage"; the banner ad
		// is requested in every scene.
		bool bar = Application.loadedLevelName == SCENE_NAME[(int)SceneID.MYPAGE];
		SingletonMonoBehaviour<GeneralUIMgr>.Instance.ShowAD(GeneralUIMgr.ADType.BANNER);
		SingletonMonoBehaviour<GeneralUIMgr>.Instance.SetVisibleHeader(bar);
		SingletonMonoBehaviour<GeneralUIMgr>.Instance.SetVisibleFooter(bar);
	}
	
	// 会話は最初から
	public void initTalk() {
		gameData.talkPart = 0;
	}
	
	// 0 朝 (5-10時), 1 昼 (11-16時), 2 夜
	public int getTimePart() {
		// Uses the device clock, not gameData.nowTime from the server: 10:59 gives 0, 11:00 gives
		// 1, and both 17:00 and 4:00 give 2.
		int hour = System.DateTime.Now.Hour;
		if (5 <= hour && hour < 11) {
			return 0;
		}
		if (11 <= hour && hour < 17) {
			return 1;
		}
		return 2;
	}
	
	// max は含まない
	public int getRandomRange(int min, int max) {
		// The int overload of UnityEngine.Random.Range excludes max, so (0, 3) returns 0, 1 or 2.
		return Random.Range(min, max);
	}
	
	public void addItemCount(ItemID id, int num) {
		// There is no cap here; a negative num lowers the count, and an id at or past ITEM_MAX
		// throws.
		gameData.itemList[(int)id] += num;
	}
	
	public void setDebugText(string text) {
		debugText = text;
	}
	
	// サウンドのバンドル一つに URL 一つ
	public string[] GetSoundURL() {
		// One URL per bundle number from 0 to the largest value in SoundAssetBundleID; with every
		// entry 0 this is a single URL ending in Sound0.
		string[] url = new string[GameSoundInfo.SoundAssetBundleID.Max() + 1];
		for (int i = 0; i < url.Length; i++) {
			url[i] = assetBundleURL + "Sound" + i;
		}
		return url;
	}
	
	// バンドル name のテクスチャ name を tex に貼る
	public IEnumerator setTextureFromAssetBundle(UITexture tex, string name) {
		// LoadFromCacheOrDownload reuses a cached bundle with the same URL and version, so
		// ASSETBUNDLE_VERSION has to rise before clients fetch changed bundles.
		WWW www = WWW.LoadFromCacheOrDownload(assetBundleURL + name, ASSETBUNDLE_VERSION);
		yield return www;
		if (www.error != null) {
			Debug.LogError(www.error, this);
			// On failure tex keeps its previous texture and the error popup opens.
			ErrorDialog.CallErrorDialog(ErrorDialog.ErrorID.ASSETBUNDLE_DATA_ERROR);
			yield break;
		}
		tex.mainTexture = www.assetBundle.Load(name) as Texture;
		// テクスチャは残してバンドルだけ解放
		www.assetBundle.Unload(false);
	}
}
