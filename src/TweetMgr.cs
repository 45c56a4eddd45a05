using UnityEngine;

/// <summary>
/// Opens the tweet page with a fixed text through Application.OpenURL.
/// </summary>
public class TweetMgr : SingletonMonoBehaviour<TweetMgr> {

	public enum TweetID{
		TWEET_BUTTON,		// オプション・ログインのツイートボタン
		EPISODE3_CLEAR,		// 3章クリア
		ENDING1_CLEAR,		// エンディング1クリア
	}

	// ツイート画面のURL (本文を後ろに付ける)
	public string tweetURL = "https://twitter.com/intent/tweet?text=";

	string[] TWEET_TEXT = { "我正在和他约会中！一起来玩吧。",
							"第三章通关了！他的心意渐渐明白了。",
							"看到了第一个结局！" };

	void Awake () {
		// ここでシングルトン初期化チェックを行う
		base.Awake();
		DontDestroyOnLoad(this);
	}

	void OnDestroy () {
		onDestory();
	}

	public void TweetByID(TweetID id)
	{
		Application.OpenURL(tweetURL + System.Uri.EscapeDataString(TWEET_TEXT[(int)id]));
	}

	// ブラウザに渡したら終わり (待つものはない)
	public bool IsEnd()
	{
		return true;
	}
}
