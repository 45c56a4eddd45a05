/*
 * Hides each of six heart sprites whose position exceeds the stored heart count, and shows any
 * hearts beyond six in a label.
 */
using UnityEngine;

public class MyPageHaertControl : MonoBehaviour
{
	public UISprite heart0;
	public UISprite heart1;
	public UISprite heart2;
	public UISprite heart3;
	public UISprite heart4;
	public UISprite heart5;
	
	public UILabel heartplus;
	
	
	// Use this for initialization
	void Start () 
	{
		int Lheart = GameMgrSingleton<GameMgr>.Instance.gameData.heartCount;
		
		// ハートの残り所持数を元に、非表示にする
		if( Lheart < 1 ) heart0.alpha = 0.0f;
		if( Lheart < 2 ) heart1.alpha = 0.0f;
		if( Lheart < 3 ) heart2.alpha = 0.0f;
		if( Lheart < 4 ) heart3.alpha = 0.0f;
		if( Lheart < 5 ) heart4.alpha = 0.0f;
		if( Lheart < 6 ) heart5.alpha = 0.0f;

		
		// 6をオーバー分は「＋」の値と 残数をセット
		if( Lheart > 6 )
		{
			// For example, 9 hearts leave all six visible and the label reads 3, while 4 hearts
			// hide heart4 and heart5.
			this.heartplus.text = "" + ( Lheart - 6 );
		}
		else
		{
			this.heartplus.text = "0";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
