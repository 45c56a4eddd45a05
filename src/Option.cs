/*
 * Drives the settings popup: it loads the saved BGM, SE, voice and message-speed values into the
 * sliders and remembers them, pushes slider changes into the game data and the sound manager as
 * the user edits, and on close saves only if something differs from what was loaded. The
 * navigation handlers set the option scene-change flag before ending the scene, and closing sets
 * it back to 0. A tweet call disables every child collider until the tweet manager reports it has
 * finished, which Update checks each frame.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 設定画面が出ているときの処理です
/// </summary>
public class Option : MonoBehaviour {

	public const float	VOLUME_BGM_DEFAULT		= 0.8f;
	public const float	VOLUME_SE_DEFAULT		= 1.0f;
	public const float	VOLUME_VOICE_DEFAULT	= 1.0f;
	public const int	MESSAGE_SPEED_DEFAULT	= 3;
	
	// スライダー
	public UISlider bgmSlider;
	public UISlider seSlider;
	public UISlider voiceSlider;
	public OptionMessageControl messageSlider;

	// 他のメニューを開くときに使われる
	private string[] BROWSER_URL = new string[] {
		"http://app.example/recommend",
		"http://app.example/question"
	};
	
	// スライダーの値保存
	private float bgmValue;
	/// <summary>
	/// Snapshot of the game-data values taken in InitPopup; Save compares against these to decide
	/// whether anything needs writing.
	/// </summary>
	private float seValue;
	private float voiceValue;
	private int mesSpeed;
	
	// ツイッターチェック中は動かなくする
	private BoxCollider[] colliders;
	/// <summary>
	/// True while a tweet is in progress. It stops a second tweet from starting and tells Update to
	/// restore the colliders.
	/// </summary>
	private bool twitterFlag;
	
	/// <summary>
	/// 起動
	/// </summary>
	private void Start () {
	
		// ポップアップ表示の最初に飛んでくる
		if (Application.loadedLevelName == "Option")
			InitPopup();
		
		// 無効時に戻す機能のためにオブジェクトを取得するだけし取っておく
		colliders = GetComponentsInChildren<BoxCollider>();
	}
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	public void InitPopup () {
		
		// 値をセットする
		SetValue(GameMgr.Instance.gameData.bgmVolume,
					GameMgr.Instance.gameData.seVolume,
					GameMgr.Instance.gameData.voiceVolume,
					GameMgr.Instance.gameData.messageSpeed);
		
		// The snapshot is read from game data rather than from the sliders, so Save later compares
		// the current data with what was stored when the popup opened.
		bgmValue = GameMgr.Instance.gameData.bgmVolume;
		seValue = GameMgr.Instance.gameData.seVolume;
		voiceValue = GameMgr.Instance.gameData.voiceVolume;
		mesSpeed = GameMgr.Instance.gameData.messageSpeed;
		
		// ツイッター用チェック
		twitterFlag = false;
	}
	
	/// <summary>
	/// 終了処理（閉じるときに呼ばれる）
	/// </summary>
	public void ReleasePopup() {
		
		// 何か変わっていたらセーブしなおし
		Save();
	}
	
	/// <summary>
	/// 初期登録シーンへ
	/// </summary>
	public void ChangeRegistScene () {
		
		// 1 marks that the option screen is being left by a scene change. ClosePopup writes 0
		// instead.
		UpdateFlag(1);
		
		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.REGIST_USER);
	}
	
	/// <summary>
	/// あなたにオススメへ
	/// </summary>
	public void ChangeOsusume () {
		UpdateFlag(1);
		
		// Index 0 is the recommendation page and index 1 is the FAQ page. The browser scene reads
		// the address from game data.
		GameMgr.Instance.gameData.browserURL = BROWSER_URL[0];
		
		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.BROWSER);
	}
	
	/// <summary>
	/// よくあるご質問へ
	/// </summary>
	public void ChangeFAQ () {
		UpdateFlag(1);

		GameMgr.Instance.gameData.browserURL = BROWSER_URL[1];
		
		GameMgr.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.BROWSER);
	}
	
	/// <summary>
	/// アプリ終了へ
	/// </summary>
	public void ChangeExitGame () {

		// Popupで確認
		SingletonMonoBehaviour<PopupMgrSecond>.Instance.CallPopup( PopupMgrSecond.PopupID.EXIT_GAME );
	}
	
	/// <summary>
	/// ツイッター
	/// </summary>
	public void CallTwitter () {
		if (!twitterFlag) {
			// The guard stops repeated taps from starting several tweets while one is still
			// running.
			TweetMgr.Instance.TweetByID(TweetMgr.TweetID.TWEET_BUTTON);
			
			// 終わるまで他のボタンはブロック
			twitterFlag = true;
			foreach (var c in colliders)
				c.enabled = false;
		}
	}
	
	/// <summary>
	/// 規定値にする
	/// </summary>
	public void ResetValue () {
		
		// 値のセット
		SetValue(VOLUME_BGM_DEFAULT, VOLUME_SE_DEFAULT, VOLUME_VOICE_DEFAULT, MESSAGE_SPEED_DEFAULT);
		
		// セーブデータにも
		UpdateData();
	}
	
	/// <summary>
	/// 値更新
	/// </summary>
	public void UpdateData () {

		// This only updates the in-memory game data. Writing it to storage happens in Save when
		// the popup is released.
		GameMgr.Instance.gameData.bgmVolume = bgmSlider.value;
		GameMgr.Instance.gameData.seVolume = seSlider.value;
		GameMgr.Instance.gameData.voiceVolume = voiceSlider.value;
		GameMgr.Instance.gameData.messageSpeed = messageSlider.messageSpeed;
		
		// リアルタイムでの音量設定
		SingletonMonoBehaviour<SoundMgr>.Instance.bgmVolume = bgmSlider.value;
		SingletonMonoBehaviour<SoundMgr>.Instance.seVolume = seSlider.value;
		SingletonMonoBehaviour<SoundMgr>.Instance.voiceVolume = voiceSlider.value;

	}
	
	/// <summary>
	/// SEスライダー放した
	/// </summary>
	public void TouchReleaseSeSlider () {
	
		// The data is updated first, so the sample SE that follows plays at the newly chosen
		// volume.
		UpdateData();
		
		// 音を鳴らす
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
	}
	
	/// <summary>
	/// ボイススライダー放した
	/// </summary>
	public void TouchReleaseVoiceSlider () {

		UpdateData();

		// 音を鳴らす
		int i = GameMgr.Instance.getRandomRange(0, 2);
		// One of several voice clips is chosen from the random value and played as a preview of
		// the new voice volume.
		if ( i == 0 )
			SingletonMonoBehaviour<SoundMgr>.Instance.playVOICE(GameSoundID.HS_032);
		else if ( i == 1 )
			SingletonMonoBehaviour<SoundMgr>.Instance.playVOICE(GameSoundID.HS_024);
		else
			SingletonMonoBehaviour<SoundMgr>.Instance.playVOICE(GameSoundID.HS_043);
		
	}
	

	/// <summary>
	/// 閉じる
	/// </summary>
	public void ClosePopup () {
		
		UpdateFlag(0);
		
		SingletonMonoBehaviour<PopupMgr>.Instance.RemovePopup();
	}
	
	/// <summary>
	/// フレーム毎処理
	/// </summary>
	private void Update () {
		
		// Polled every frame. Once the tweet manager reports the tweet has ended, the colliders
		// disabled in CallTwitter are turned back on.
		if (twitterFlag && TweetMgr.Instance.IsEnd()) {
			foreach (var c in colliders)
				c.enabled = true;
			twitterFlag = false;
		}
	}
	
	/// <summary>
	/// スライダら値をセットする
	/// </summary>
	private void SetValue (float bgm, float se, float voice, int speed) {
		// Only the widgets change here. Game data is untouched until UpdateData copies the slider
		// values across.
		bgmSlider.value = bgm;
		seSlider.value = se;
		voiceSlider.value = voice;
		messageSlider.messageSpeed = speed;
	}
	
	/// <summary>
	/// 値がかわってたら保存
	/// </summary>
	private void Save () {
		// This is an exact float comparison. For example, if BGM was 0.8 on open and the user
		// leaves it at 0.5, 0.8 != 0.5 and the data is saved. If the user drags it back to exactly
		// 0.8, nothing is written.
		if (bgmValue != GameMgr.Instance.gameData.bgmVolume
		|| seValue != GameMgr.Instance.gameData.seVolume
		|| voiceValue != GameMgr.Instance.gameData.voiceVolume
		|| mesSpeed != GameMgr.Instance.gameData.messageSpeed)
			GameMgr.Instance.gameData.saveGameData();
	}
	
	/// <summary>
	/// オプション画面が閉じるタイミングを教えるフラグ
	/// </summary>
	private void UpdateFlag ( int flag ) {
		GameMgr.Instance.gameData.optionSceneChangeFlag = flag;
	}
}
