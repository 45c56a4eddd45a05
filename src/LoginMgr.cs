/*
 * Runs the daily login check, which works out heart recovery, login presents and a periodic extra
 * heart, and keeps the results in flags for other screens to read. CheckStart resets the flags. If
 * the stored login time lies in the future or before the most recent 3:00 boundary, it asks
 * CommMgr for the server time and continues in OnCommFinished; otherwise it goes on with the
 * device clock. loginCheck updates the counters in game data, stores the new login time and
 * finally sets isEnd, so callers poll IsEnd before reading the other getters.
 */
using UnityEngine;
using System.Security.Cryptography;

public class LoginMgr : SingletonMonoBehaviour<LoginMgr> {
	private System.DateTime lastLogin;
	private System.DateTime now;
	private System.DateTime startToday;
	private System.DateTime startYesterday;

	/// <summary>
	/// Result flags, reset by CheckStart and set by loginCheck; they are read through the getters
	/// once IsEnd returns true.
	/// </summary>
	private bool isEnd;
	private bool isLoginDialog;
	private bool isLoginPresent;
	private bool isHeartPlus;
	private bool isHeartRecover;
	private bool isTweet;
	private bool isLoginRetry;
	/// <summary>
	/// Copied from game data at the start of loginCheck and adjusted there against the limits of 6
	/// and 105.
	/// </summary>
	private int heartCount;
	private int heartRecoverNum;
	private int presentHeartNum;
	
	void Start () {
	
	}
	
	void Awake () {
		// ここでシングルトン初期化チェックを行う
		base.Awake();
		// Kept across scene loads, so the check and its result flags survive a scene change.
		DontDestroyOnLoad(this);
	}
	
	void Update () {
	}

	void OnDestroy () {
		onDestory ();
	}

	public void CheckStart()
	{
		isEnd = false;
		isLoginDialog = false;
		isLoginPresent = false;
		isHeartPlus = false;
		isHeartRecover = false;
		isTweet = false;
		isLoginRetry = false;

		heartRecoverNum = 0;
		presentHeartNum = 0;

		now = System.DateTime.Now;
		lastLogin = GameMgrSingleton<GameMgr>.Instance.gameData.loginTime;
		System.TimeSpan oneDay = new System.TimeSpan(1, 0, 0, 0);
		
		// The day turns at 3:00: at 01:30 on the 10th, startToday is 3:00 on the 10th and still
		// ahead, so the current day began at 3:00 on the 9th.
		startToday = new System.DateTime(now.Year, now.Month, now.Day, 3, 0, 0);
		startYesterday = startToday - oneDay;

		// Server time is fetched when the clock appears to have gone back or a day boundary has
		// passed since the last login. loginCheck then reads nowTime from game data, so that path
		// relies on nowTime being set before OnCommFinished runs.
		if((now < lastLogin) || (lastLogin < startYesterday ) || ((lastLogin < startToday) && (startToday <= now)))
		{
			SingletonMonoBehaviour<CommMgr>.Instance.getServerTime(this);
		}
		else
		{
			// The device time is stored as nowTime, so loginCheck reads its time from the same
			// place on both paths.
			GameMgrSingleton<GameMgr>.Instance.gameData.nowTime = now;
			loginCheck();
		}
	}

	public void OnCommFinished(){
		loginCheck();
	}

	public bool IsEnd()
	{
		return isEnd;
	}

	public bool IsDialog()
	{
		// True when either the login dialog or the periodic heart bonus has to be shown.
		if(isLoginDialog || isHeartPlus){
			return true;
		}else{
			return false;
		}
	}

	public bool IsLoginDialog()
	{
		return isLoginDialog;
	}

	public bool IsLoginPresent()
	{
		return isLoginPresent;
	}

	public bool IsLoginRetry()
	{
		return isLoginRetry;
	}

	public bool IsHeartPlus()
	{
		return isHeartPlus;
	}

	public bool IsHeartRecover()
	{
		return isHeartRecover;
	}

	public int GetHeartRecoverNum()
	{
		return heartRecoverNum;
	}

	// LoginMain が付与するプレゼントのハート数
	public int GetPresentHeartNum()
	{
		return presentHeartNum;
	}

	public bool IsTweet()
	{
		return isTweet;
	}

	public void SetTweet(bool flag){
		isTweet = flag;
	}

	private void loginCheck()
	{
		// The time is read again from game data; on the server path it replaces the device time
		// taken in CheckStart.
		now = GameMgrSingleton<GameMgr>.Instance.gameData.nowTime;
		lastLogin = GameMgrSingleton<GameMgr>.Instance.gameData.loginTime;
		heartCount = GameMgrSingleton<GameMgr>.Instance.gameData.heartCount;

		System.TimeSpan oneDay = new System.TimeSpan(1, 0, 0, 0);
		startToday = new System.DateTime(now.Year, now.Month, now.Day, 3, 0, 0);
		startYesterday = startToday - oneDay;

		// A login time later than now rolls both counters back by one, floored at zero, and grants
		// nothing.
		if(now < lastLogin)
		{
			if(GameMgrSingleton<GameMgr>.Instance.gameData.loginCount > 0)
			{
				GameMgrSingleton<GameMgr>.Instance.gameData.loginCount--;
			}
			if(GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2 > 0)
			{
				GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2--;
			}
		}
		else if((lastLogin < startYesterday ) || ((lastLogin < startToday) && (startToday <= now)))
		{

			GameMgrSingleton<GameMgr>.Instance.gameData.gokigen = GameMgrSingleton<GameMgr>.Instance.getRandomRange(0,2);


			// Below 6 hearts the count is topped up to exactly 6 and heartRecoverNum records the
			// gap, e.g. 2 hearts gives 4 recovered; 6 or more is left as it is.
			if(heartCount < 6)
			{
				isHeartRecover = true;
				heartRecoverNum = 6 - heartCount;
				heartCount += 6;
				if(heartCount > 6){
					heartCount = 6;
				}
			}
			
			System.DateTime presentStart;
			// Before 3:00 the present day is the one that began at 3:00 yesterday.
			if(now.Hour < 3){
				//初回プレゼント更新
				presentStart = startYesterday;
			}else{
				presentStart = startToday;
			}
			GameMgrSingleton<GameMgr>.Instance.gameData.loginCount++;
			// The streak counter restarts at 1 when more than a day separates this present day
			// from the stored one, or when the stored one lies ahead; on consecutive days it goes
			// up by one.
			if((presentStart > GameMgrSingleton<GameMgr>.Instance.gameData.presentTime + oneDay) || (presentStart < GameMgrSingleton<GameMgr>.Instance.gameData.presentTime)){
				//連続プレゼント更新
				GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2 = 1;
			}else{
				//連続プレゼント更新
				GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2++;
			}
			isLoginPresent = true;
			
			GameMgrSingleton<GameMgr>.Instance.gameData.presentTime = presentStart;

			isLoginDialog = true;
			GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount1 = 0;
			GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount2 = 0;

			// Rows are picked by login count modulo 60 and streak modulo 10, so count 61 reads row
			// 0 again. A row whose first column is -2 adds the number in its second column to the
			// hearts.
			if(LoginMain.LOGIN_PRESENT[(GameMgrSingleton<GameMgr>.Instance.gameData.loginCount-1) % 60, 0] == -2)
			{
				int num = LoginMain.LOGIN_PRESENT[(GameMgrSingleton<GameMgr>.Instance.gameData.loginCount-1) % 60, 1];
				// A present that would push hearts past 105 is not added; its amount is kept in
				// loginHeartCount1, which makes later checks show the dialog again as a retry.
				if(heartCount + num <= 105)
				{
					heartCount += num;
					presentHeartNum += num;
				}
				else
				{
					GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount1 = num;
				}
			}
			// Same rule for the streak table, with an amount that would pass 105 kept in
			// loginHeartCount2.
			if(LoginMain.LOGIN_PRESENT2[(GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2-1) % 10, 0] == -2)
			{
				int num = LoginMain.LOGIN_PRESENT2[(GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2-1) % 10, 1];
				if(heartCount + num <= 105)
				{
					heartCount += num;
					presentHeartNum += num;
				}
				else
				{
					GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount2 = num;
				}
			}
			
		}
		else if(GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount1 > 0 || GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount2 > 0)
		{
			isLoginDialog = true;
			isLoginPresent = true;
			isLoginRetry = true;
		}
		
		
		// A periodic heart is due when the clock has moved forward and either more than 12 hours
		// have passed or the getTimeIndex band changed, e.g. a last login at 09:00 and now 10:30
		// moves from band 0 to band 1.
		System.TimeSpan time = new System.TimeSpan(0,12,0,0);
		if((now > lastLogin) && ((lastLogin + time < now) || (getTimeIndex(now) != getTimeIndex(lastLogin))))
		{
			GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount3 = 0;
			isHeartPlus = true;
			// At the cap of 105 the heart is held back in loginHeartCount3, which keeps
			// isHeartPlus set on later checks while it stays above zero.
			if(heartCount < 105)
			{
				heartCount++;
			}
			else
			{
				GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount3 = 1;
			}
		}
		else if(GameMgrSingleton<GameMgr>.Instance.gameData.loginHeartCount3 > 0)
		{
			isHeartPlus = true;
		}

		// Stored only after every comparison above, because they all read the previous login time.
		GameMgrSingleton<GameMgr>.Instance.gameData.loginTime = now;

		if(isLoginDialog){
			// The login is reported to CommMgr only when a login dialog applies.
			SingletonMonoBehaviour<CommMgr>.Instance.setLogin();
		}

		// Set last, so IsEnd only reports true once every flag and count above is final.
		isEnd = true;

	}


	/// <summary>
	/// Splits the day into four bands: 3-9 is 0, 10-13 is 1, 14-19 is 2, and 20 through 2 is 3, so
	/// the night band spans midnight.
	/// </summary>
	public int getTimeIndex(System.DateTime time)
	{
		int hour = time.Hour;
		if(3 <= hour && hour < 10)
		{
			return 0;
		}
		else if(10 <= hour && hour < 14)
		{
			return 1;
		}
		else if(14 <= hour && hour < 20)
		{
			return 2;
		}
		return 3;

	}

}
