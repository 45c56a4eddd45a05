/*
 * A popup whose label shows a passed string and the first value of nums, and which asks PopupMgr
 * to remove it when closed.
 */
using UnityEngine;

public class SampleMessageBox : MonoBehaviour {

    public UILabel label;

    public void InitPopup()
    {
   	}

    public void ReleasePopup(){
    }

    void Start () {
        if("SampleMessageBox" == Application.loadedLevelName){
            InitPopup();
        }
    }

    /// <summary>
    /// ポップに渡されたデータをラベルにセットする.
    /// </summary>
    /// <param name="data">Data.</param>
    void SetData(PopupMgr.SendData data)
    {
        // data.nums needs at least one element.
        label.text = data.str;
        label.text += "\n";
        label.text += data.nums[0];
    }

    // ポップを閉じる.
    public void CloseMessageBox ()
    {
        SingletonMonoBehaviour<PopupMgr>.Instance.RemovePopup();
    }
}
