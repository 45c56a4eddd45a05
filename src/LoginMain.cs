/*
 * Runs a step counter in Update that shows the login bonus, heart refill and time-slot heart
 * panels in that order, each only when LoginMgr says it applies, and waits for each panel's isEnd
 * before going on. Between the refill and time-slot panels it adds the present hearts and any
 * held-back login hearts to gameData. The last step waits until PopupMgr is ready, then saves,
 * removes this popup and leaves step at 4, where Update does nothing. InitPopup must run first to
 * hide the panels and reset step.
 */
using UnityEngine;

/// <summary>
/// The LOGIN_MAIN popup: shows the pop-ups LoginMgr's check asked for one after another (login
/// bonus, refilled hearts, time-slot heart), grants the present hearts, then saves and closes.
/// </summary>
public class LoginMain : MonoBehaviour {

	// ログインプレゼント (累計60日で一巡): 列0 -2 = ハート, 列1 = 個数
	public static int[,] LOGIN_PRESENT = new int[60,2]{
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,2},{-2,1},{-2,1},{-2,1},{-2,1},{-2,3},
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,2},{-2,1},{-2,1},{-2,1},{-2,1},{-2,3},
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,2},{-2,1},{-2,1},{-2,1},{-2,1},{-2,3},
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,2},{-2,1},{-2,1},{-2,1},{-2,1},{-2,3},
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,2},{-2,1},{-2,1},{-2,1},{-2,1},{-2,3},
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,2},{-2,1},{-2,1},{-2,1},{-2,1},{-2,5},
	};

	// 連続ログインプレゼント (10日で一巡)
	public static int[,] LOGIN_PRESENT2 = new int[10,2]{
		{-2,1},{-2,1},{-2,1},{-2,1},{-2,1},{-2,1},{-2,1},{-2,1},{-2,1},{-2,5},
	};

	public LoginBonus loginBonus;
	public HeartRecover heartRecover;
	public HeartPlus heartPlus;
	public GameObject tweetButton;

	/// <summary>
	/// 0 starts the bonus, 1 waits for it and starts the refill, 2 waits, grants hearts and starts
	/// the time-slot panel, 3 waits and closes, 4 is done.
	/// </summary>
	private int step;

	public void InitPopup()
	{
		loginBonus.gameObject.SetActive(false);
		heartRecover.gameObject.SetActive(false);
		heartPlus.gameObject.SetActive(false);
		tweetButton.SetActive(false);
		step = 0;
	}

	void Update()
	{
		switch(step)
		{
		case 0:
			if(SingletonMonoBehaviour<LoginMgr>.Instance.IsLoginDialog())
			{
				int count = GameMgrSingleton<GameMgr>.Instance.gameData.loginCount;
				loginBonus.gameObject.SetActive(true);
				loginBonus.dayLabel.text = "登录第" + count + "天";
				// count % 60 picks the row shown as the next gift; with loginCount 10 it reads row
				// 10, the 11th entry. Only column 1, the count, is read here.
				loginBonus.nextLabel.text = "下次礼物：心＋" + LOGIN_PRESENT[count % 60, 1] + "个";
				loginBonus.initialize();
				tweetButton.SetActive(true);
			}
			// Advances even when no bonus is shown; step 1 then passes straight through because
			// the panel is inactive.
			step = 1;
			break;
		case 1:
			if(loginBonus.gameObject.activeSelf && !loginBonus.isEnd())
			{
				break;
			}
			loginBonus.gameObject.SetActive(false);
			tweetButton.SetActive(false);
			if(SingletonMonoBehaviour<LoginMgr>.Instance.IsHeartRecover())
			{
				heartRecover.gameObject.SetActive(true);
				heartRecover.initialize();
			}
			step = 2;
			break;
		case 2:
			if(heartRecover.gameObject.activeSelf && !heartRecover.isEnd())
			{
				break;
			}
			heartRecover.gameObject.SetActive(false);
			// プレゼントのハート: LoginMgr と同じく補充の後、時間帯ハートの前 (上限105で保留した分は入る時に)
			GameData data = GameMgrSingleton<GameMgr>.Instance.gameData;
			data.heartCount += SingletonMonoBehaviour<LoginMgr>.Instance.GetPresentHeartNum();
			if(SingletonMonoBehaviour<LoginMgr>.Instance.IsLoginRetry())
			{
				// Each held-back batch is added only if the total stays at or below 105: with 100
				// hearts, a batch of 6 stays held for a later login, while a batch of 5 is added
				// and cleared.
				if(data.loginHeartCount1 > 0 && data.heartCount + data.loginHeartCount1 <= 105)
				{
					data.heartCount += data.loginHeartCount1;
					data.loginHeartCount1 = 0;
				}
				if(data.loginHeartCount2 > 0 && data.heartCount + data.loginHeartCount2 <= 105)
				{
					data.heartCount += data.loginHeartCount2;
					data.loginHeartCount2 = 0;
				}
			}
			if(SingletonMonoBehaviour<LoginMgr>.Instance.IsHeartPlus())
			{
				heartPlus.gameObject.SetActive(true);
				heartPlus.initialize();
			}
			step = 3;
			break;
		case 3:
			// 閉じるのはフェードが終わってから
			if((heartPlus.gameObject.activeSelf && !heartPlus.isEnd()) || !SingletonMonoBehaviour<PopupMgr>.Instance.IsReady())
			{
				break;
			}
			heartPlus.gameObject.SetActive(false);
			// Saves the hearts added in step 2 together with everything else in gameData in one
			// write.
			GameMgrSingleton<GameMgr>.Instance.gameData.saveGameData();
			SingletonMonoBehaviour<PopupMgr>.Instance.RemovePopup();
			step = 4;
			break;
		}
	}

	// ツイートボタン
	public void _onTweetEvent()
	{
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_021);
		// Hidden after one press so the tweet page can't be opened twice from the same bonus.
		tweetButton.SetActive(false);
		SingletonMonoBehaviour<LoginMgr>.Instance.SetTweet(true);
		SingletonMonoBehaviour<TweetMgr>.Instance.TweetByID(TweetMgr.TweetID.TWEET_BUTTON);
	}
}
