using UnityEngine;

/// <summary>
/// The ERROR_DIALOG popup: CallErrorDialog opens it with the error's message, and its button
/// closes it.
/// </summary>
public class ErrorDialog : MonoBehaviour {

	public enum ErrorID{
		ASSETBUNDLE_DATA_ERROR,		// アセットバンドル読み込み失敗
	}

	static string[] MESSAGE = { "数据读取失败。\n请确认网络连接后重新启动。" };

	public UILabel label;

	public static void CallErrorDialog(ErrorID id)
	{
		SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.ERROR_DIALOG, "SetData", new PopupMgr.SendData(new int[]{ (int)id }, MESSAGE[(int)id]));
	}

	public void InitPopup()
	{
	}

	// ポップに渡されたメッセージをラベルにセットする.
	void SetData(PopupMgr.SendData data)
	{
		label.text = data.str;
	}

	// ポップを閉じる.
	public void CloseDialog()
	{
		SingletonMonoBehaviour<PopupMgr>.Instance.RemovePopup();
	}
}
