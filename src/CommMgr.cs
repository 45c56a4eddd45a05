/*
 * Runs each HTTP call as a coroutine on this persistent singleton. The two queries, time and
 * reward, write into GameMgr's save data and then send OnCommFinished to the caller whether the
 * request failed or not, so callers wait for that message instead of a result. The report methods
 * build a form from current GameData values and post it through Send without any callback.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Talks to the game server at URL: the server time, pending rewards, and reports of what the
/// player did. Replies are JSON.
/// </summary>
public class CommMgr : SingletonMonoBehaviour<CommMgr> {

	public enum USER_STATUS_ACTION{
		HEART_DECREASE_DATE,	// デートでハート消費
		STAR_DECREASE_HEART,	// スターをハートに交換
	}

	public enum ITEM_ACTION{
		ITEM_INCREASE_DROP,		// 報酬でアイテム増加
	}

	// サーバーのURL (例 http://127.0.0.1:port)
	public string URL = string.Empty;

	void Awake () {
		// ここでシングルトン初期化チェックを行う
		base.Awake();
		// Keeps this object, and so any coroutine still running on it, alive across scene loads.
		DontDestroyOnLoad(this);
	}

	void OnDestroy () {
		// Clears the static instance so Instance returns null after this object is gone, not a
		// destroyed reference.
		onDestory();
	}

	/// <summary>
	/// サーバー時間を gameData.nowTime に入れて listener に OnCommFinished を送る.
	/// </summary>
	public void getServerTime(MonoBehaviour listener)
	{
		StartCoroutine(ServerTime(listener));
	}

	IEnumerator ServerTime(MonoBehaviour listener)
	{
		WWW www = new WWW(URL + "/time");
		yield return www;
		// 繋がらない時は端末の時計
		System.DateTime now = System.DateTime.Now;
		if(string.IsNullOrEmpty(www.error))
		{
			// The reply must hold a "time" string parsed with the invariant culture; an exception
			// thrown here ends the coroutine before OnCommFinished is sent.
			now = System.DateTime.Parse((string)JsonMapper.ToObject(www.text)["time"], System.Globalization.CultureInfo.InvariantCulture);
		}
		else
		{
			Debug.LogError(www.error);
		}
		GameMgrSingleton<GameMgr>.Instance.gameData.nowTime = now;
		// SendMessage uses its default options here, so the listener needs an OnCommFinished
		// method or Unity logs an error.
		listener.SendMessage("OnCommFinished");
	}

	/// <summary>
	/// 未受取の報酬を受け取ってアイテムに足し、listener に OnCommFinished を送る.
	/// </summary>
	public void getRewardCheck(MonoBehaviour listener)
	{
		StartCoroutine(RewardCheck(listener));
	}

	IEnumerator RewardCheck(MonoBehaviour listener)
	{
		WWW www = new WWW(URL + "/reward");
		yield return www;
		if(string.IsNullOrEmpty(www.error))
		{
			JsonData rewards = JsonMapper.ToObject(www.text)["rewards"];
			for(int i = 0; i < rewards.Count; i++)
			{
				// Each entry is {item, num}, with item cast through int to ItemID; for example
				// {item:2, num:3} adds 3 to itemList[2]. The counts change only in memory here and
				// are not saved.
				GameMgrSingleton<GameMgr>.Instance.addItemCount((ItemID)(int)rewards[i]["item"], (int)rewards[i]["num"]);
			}
		}
		else
		{
			Debug.LogError(www.error);
		}
		listener.SendMessage("OnCommFinished");
	}

	public void setLogin()
	{
		WWWForm form = new WWWForm();
		form.AddField("loginCount", GameMgrSingleton<GameMgr>.Instance.gameData.loginCount);
		form.AddField("loginCount2", GameMgrSingleton<GameMgr>.Instance.gameData.loginCount2);
		StartCoroutine(Send("/login", form));
	}

	public void setUserStatus(USER_STATUS_ACTION action)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", action.ToString());
		form.AddField("heart", GameMgrSingleton<GameMgr>.Instance.gameData.heartCount);
		form.AddField("star", GameMgrSingleton<GameMgr>.Instance.gameData.starCount);
		StartCoroutine(Send("/user_status", form));
	}

	public void setItem(ItemID id, ITEM_ACTION action)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", action.ToString());
		form.AddField("item", id.ToString());
		// Sends the item's current total after the change, not the amount added; id must be below
		// ITEM_MAX to index itemList.
		form.AddField("count", GameMgrSingleton<GameMgr>.Instance.gameData.itemList[(int)id]);
		StartCoroutine(Send("/item", form));
	}

	public void setStage(int stage)
	{
		WWWForm form = new WWWForm();
		form.AddField("stage", stage);
		StartCoroutine(Send("/stage", form));
	}

	public void setStill(int still)
	{
		WWWForm form = new WWWForm();
		form.AddField("still", still);
		StartCoroutine(Send("/still", form));
	}

	// 報告は送るだけ (失敗はログのみ)
	IEnumerator Send(string path, WWWForm form)
	{
		WWW www = new WWW(URL + path, form);
		yield return www;
		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(www.error);
		}
	}
}
