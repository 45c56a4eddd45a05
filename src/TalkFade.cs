// トークシーン用のフェード演出
public class TalkFade : UnityEngine.MonoBehaviour
{
	public UITexture texture;
	public TweenAlpha alpha;
	
	// fade終了フラグ
	bool isFinish = false;
	
	// 真っ暗用テクスチャ
	UnityEngine.Texture blackTexture;
		
	// 真っ白用テクスチャ
	UnityEngine.Texture whiteTexture;
		
	/// <summary>
	/// Loads the two fill textures from Resources once; the fade calls below only switch between
	/// them.
	/// </summary>
	void Start()
	{
		// テクスチャロード
		this.blackTexture = UnityEngine.Resources.Load("Common/Texture/black") as UnityEngine.Texture;
		this.whiteTexture = UnityEngine.Resources.Load("Common/Texture/white") as UnityEngine.Texture;
	}
	
	// フェードアウトコール
	public void CallFadeOut(float duration, int colorFlag)
	{
		// テクスチャを変更
		if( colorFlag == 0 )
		{
			// A colorFlag of 0 selects black; any other value selects white.
			this.texture.mainTexture = this.blackTexture;
		}else{
			this.texture.mainTexture = this.whiteTexture;
		}
		
		// 完了フラグを折る
		isFinish = false;
		
		// tweenアニメを設定
		alpha.Reset();
		alpha.from = 0.0f;
		alpha.to = 1.0f;
		alpha.duration = duration;
		// isFinish stays false until FinishFade is called, since no other code here sets it.
		alpha.Play();
	}
	
	
	// フェードインコール
	public void CallFadeIn(float duration, int colorFlag)
	{
		// テクスチャを変更
		if( colorFlag == 0 )
		{
			this.texture.mainTexture = this.blackTexture;
		}else{
			this.texture.mainTexture = this.whiteTexture;
		}
		
		// 完了フラグを折る
		isFinish = false;
		
		// tweenアニメを設定
		alpha.Reset();
		// Fade-in is the reverse of fade-out, going from opaque 1 to transparent 0 over the given
		// duration.
		alpha.from = 1.0f;
		alpha.to = 0.0f;
		alpha.duration = duration;
		alpha.Play();
	}
	
	public void FinishFade()
	{
		isFinish = true;
	}
	
	/// <summary>
	/// True only after FinishFade; each new fade call clears it again.
	/// </summary>
	public bool IsEndFade()
	{
		return this.isFinish;
	}
}
