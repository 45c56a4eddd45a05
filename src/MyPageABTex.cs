/*
 * Copies one of three textures held by the MyPageMain component on MyPageMainRoot onto this
 * object's UITexture, retrying each frame until that texture has loaded.
 */
using UnityEngine;

public class MyPageABTex : MonoBehaviour
{
	public int texnum;
	private bool factive = false; 
	
	// Use this for initialization
	void Start ()
	{
		factive = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (factive == true) return;
		
		// ゲームオブジェクトを情報取得
        GameObject myPageMainRoot = GameObject.Find("MyPageMainRoot");
        MyPageMain myPageMain = myPageMainRoot.GetComponent<MyPageMain>();
		
		UITexture ABtex = null;
		
		// texnum 0 to 2 picks the source; any other value leaves ABtex null, so Update returns
		// every frame and factive never becomes true.
		switch( this.texnum )
		{
			case 0:
				ABtex = myPageMain.ABTex00;
				break;
			case 1:
				ABtex = myPageMain.ABTex01;
				break;
			case 2:
				ABtex = myPageMain.ABTex02;
				break;
		}
		
		// MyPageMainにAB用テクスチャ割り当てを確認
		// 無い場合は何もしない
		if ( ABtex == null ) return;
		
		// テクスチャがロード済みか?
		// ロードされていない場合は何もしない
		if ( ABtex.mainTexture == null )
		{
			return;
		}
		
		// 自身のテクスチャにセット
		UITexture objtex = this.GetComponent<UITexture>();
		
		objtex.mainTexture = ABtex.mainTexture;
		
		// ノードにセットが完了したら、処理を終了させる
		this.factive = true;
	}
}
