/// <summary>
/// Manages talk-scene character portraits, keeping one instance per CharaID name prefix (the text
/// before the first underscore) and cross-fading between them frame by frame. Init creates any
/// missing instances, starts their texture loads in coroutines and sets state 1. Update moves to
/// state 2 once every entry's load flag has cleared; IsLoad and IsDone report those two states.
/// ChangeChara then picks a target by prefix and sets an animation state: 100 swap, 101 first show,
/// 102 remove, 103 pose change. Update advances that state by adding val to alpha each frame until
/// it returns to 2. frontChara is the portrait on screen and backChara the one fading in; Release
/// drops both and releases every instance.
/// </summary>
public class TalkChara : UnityEngine.MonoBehaviour
{	
	// 立ち絵プレハブ
	public Chara prefab;

	// フェードアニメ
	TweenPosition twPos;
	TweenScale twScale;
	/// <summary>
	/// Set when SetTransform is called during a swap (state 100). It makes Update drop the outgoing
	/// portrait straight to zero alpha instead of fading it, and it is cleared when the swap ends.
	/// </summary>
	bool tweenEndFlag = false;
	
	class Data
	{
		public Chara chara = null;
		public bool isLoadFlag = false;
		/// <summary>
		/// Entries are matched on this prefix, so CharaIDs that share it share one instance and
		/// differ only in the image loaded into it.
		/// </summary>
		public string pauseID = string.Empty;
	}

	// 各キャラデータ
	System.Collections.Generic.List<Data> charaArray = new System.Collections.Generic.List<Data>();

	// 現在の状態
	int state = 0;

	// 各種データ
	Data frontChara = null;
	Data backChara = null;

	float alpha = 1.0f;
	/// <summary>
	/// Per-frame alpha step. With DEFAULT_VAL at 0.05, a fade from 0 to 1 takes about 20 Update
	/// calls.
	/// </summary>
	float val = 0.0f;

	// 現在の座標値
	private UnityEngine.Vector3 nextPos = new UnityEngine.Vector3();
	private UnityEngine.Vector3 nextScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);

	//デフォルトの変化速度
	public float DEFAULT_VAL = 0.05f;

	void Start()
	{
	}
	
	public void SetTransform(UnityEngine.Vector3 p, UnityEngine.Vector3 s)
	{		
		this.tweenEndFlag = false;
		if (this.state == 100)
		{
			this.tweenEndFlag = true;
		}
		this.transform.localPosition = p;
		this.transform.localScale = s;
		// 直近の位置を保持しておく
		this.nextPos = p;
		this.nextScale = s;
	}

	// TalkCharaの初期化処理
	public void Init(System.Collections.Generic.List<CharaID> idList)
	{
		// 初期状態
		this.state = 0;

		foreach(CharaID id in idList)
		{
			// CharaIDのポーズ部分を取得
			string str = id.ToString();
			string[] splitStr = str.Split('_');
	
			// 登録済みかチェック
			bool isEntryFlag = true;
			// The duplicate check also covers entries kept from earlier Init calls, because only
			// Release empties charaArray.
			foreach(Data data in charaArray)
			{
				if( data.pauseID == splitStr[0] )
				{
					// 発見したので登録済み
					isEntryFlag = false;
					break;
				}
			}
			
			// 登録がなければ新規に登録
			if( isEntryFlag )
			{
				// 登録データ
				Data data = new Data();
				
				// 立ち絵を生成
				data.chara = UnityEngine.Object.Instantiate(this.prefab) as Chara;

				// TalkMode用のサイズに変更
				data.chara.useTalkScene = true;

				// 各種設定データ登録
				data.chara.transform.parent = this.transform;
				data.chara.transform.localPosition = this.transform.localPosition;				
				data.chara.transform.localScale = this.transform.localScale;

				data.pauseID = splitStr[0];
				// SetTextureChara clears this flag when loading ends; Update stays in state 1
				// while any entry still has it set.
				data.isLoadFlag = true;
				
				// キャラ設定に追加
				charaArray.Add(data);
				
				// テクスチャの読み込み開始を依頼
				this.StartCoroutine(this.SetTextureChara(data, id));
			}
		}
		
		// 管理用参照の初期化 (表示中の立ち絵は隠す)
		if( this.frontChara != null )
		{
			// Once the reference is cleared below, nothing else would hide this instance, so it is
			// deactivated first.
			this.frontChara.chara.gameObject.SetActive(false);
		}
		this.frontChara = null;
		this.backChara = null;

		state = 1;
	}

	System.Collections.IEnumerator SetTextureChara(Data data, CharaID id)
	{
		// 立ち絵のロードを依頼
		this.StartCoroutine(data.chara.SetImage(id));
		
		// 立ち絵のテクスチャが読み込み終わるまで待つ
		while( data.chara.IsLoad() )
		{
			// Polls once per frame until Chara.IsLoad reports false.
			yield return null;
		}
		
		// 読み込み終わったので非アクティブに
		data.chara.gameObject.SetActive(false);		
		data.isLoadFlag = false;
	}

	public bool IsLoad()
	{
		return this.state == 1;
	}

	public void ChangeChara(CharaID id)
	{
		// 立ち絵IDが不正でない場合
		if( id != CharaID.EMPTY && id != CharaID.MAX_CHARA )
		{
			// CharaIDの末尾部分を取得
			string str = id.ToString();
			string[] splitStr = str.Split('_');
			
			// 立ち絵がすでにセットされているかをチェック
			if( this.frontChara != null )
			{
				// 表立ち絵とポーズidが違う場合は完全に別の立ち絵に変更
				if( this.frontChara.pauseID != splitStr[0] )
				{
					// 入れ替え先をポーズidから検索
					foreach( Data data in this.charaArray )
					{
						if( data.pauseID == splitStr[0] )
						{
							// 裏立ち絵が残っていた場合は非表示にする
							if( this.backChara != null )
							{
								this.backChara.chara.gameObject.SetActive(false);
							}
							
							// 裏立ち絵にセット
							this.backChara = data;
							this.backChara.chara.gameObject.SetActive(true);
							this.StartCoroutine(this.backChara.chara.SetImage(id));
							
							this.alpha = 0.0f;
							this.backChara.chara.SetAlpha(this.alpha);
							
							this.val = DEFAULT_VAL;
							this.state = 100; // 立ち絵の入れ替えのアニメ中
							break;
						}
					}
				}else{
					// 同じ立ち絵だった場合は別ポーズに変更
					this.StartCoroutine(frontChara.chara.SetImage(id));
					// Same prefix: the front instance only loads the new image, and Update returns
					// to 2 once its IsLoad is false.
					this.state = 103; // 表示している立ち絵を置き換え中
				}
			}else{
				// 表立ち絵が未設定の場合は、裏立ち絵とする
				foreach( Data data in this.charaArray )
				{
					if( data.pauseID == splitStr[0] )
					{
						// 表示途中の裏立ち絵は非表示にする
						if( this.backChara != null )
						{
							this.backChara.chara.gameObject.SetActive(false);
						}
						this.backChara = data;
						this.backChara.chara.gameObject.SetActive(true);
						this.StartCoroutine(this.backChara.chara.SetImage(id));
						this.alpha = 0.0f;
						this.backChara.chara.SetAlpha(this.alpha);
						
						this.val = DEFAULT_VAL;
						// There is no front portrait to fade out, so state 101 only fades
						// backChara in.
						this.state = 101; // 立ち絵を新規に表示するアニメ中
						break;
					}
				}
			}
		}else{
			// 立ち絵IDが不正な場合は表示している立ち絵を非表示にして終了
			if( this.frontChara != null )
			{
				this.alpha = 1.0f;
				// A negative step makes Update lower alpha from 1 by 0.05 each frame. An invalid
				// ID with no front portrait leaves the state as it was.
				this.val = -DEFAULT_VAL;
				this.state = 102; // 立ち絵を消すアニメ中
			}else{
			}
		}
	}
	
	public bool IsDone()
	{
		return this.state == 2;
	}
	
	public void Release()
	{
		frontChara = null;
		backChara = null;
		// 演出中でも止める
		state = 0;
		
		foreach( Data data in charaArray )
		{
			data.chara.Release();
		}
		// 読み込み済み参照配列を空に
		charaArray.Clear();
	}
	
	void Update()
	{
		// 画像のプリロード完了チェック
		if( state == 1 )
		{
			bool loadFlag = true;
			foreach( Data data in this.charaArray )
			{
				if( data.isLoadFlag )
				{
					loadFlag = false;
					break;
				}
			}

			if( loadFlag )
			{
				this.state = 2;
			}
		}else if( state == 2 ){
			//何もしない
		
		}else if( state == 100 ){
			// キャラクターの入れ替え
			this.alpha += this.val;
			
			// Example with val 0.05: after three frames alpha is 0.15, so the front portrait gets
			// 0.85 and the back gets 0.15. The two always add up to 1 unless tweenEndFlag is set.
			if( this.alpha < 1.0f )
			{
				if( this.tweenEndFlag )
				{
					//表キャラはアニメが終わると同時にアルファ値0
					frontChara.chara.SetAlpha(0.0f);
				}else{
					this.frontChara.chara.SetAlpha(1.0f-this.alpha);
				}
				this.backChara.chara.SetAlpha(this.alpha);
			}else{
				this.tweenEndFlag = false;
		
				this.alpha = 1.0f;
				this.backChara.chara.SetAlpha(this.alpha);
				
				// 表示していた方は非表示に
				this.frontChara.chara.gameObject.SetActive(false);
				
				// The swap finishes only after the back portrait has finished loading. Until then
				// this branch repeats every frame, with alpha clamped back to 1.
				if( !this.backChara.chara.IsLoad() )
				{
					this.frontChara = this.backChara;
					this.backChara = null;					
					this.state = 2;
				}
			}
		}else if( state == 101 ){
			// キャラクター新規表示
			this.alpha += this.val;
			
			if( this.alpha < 1.0f )
			{
				this.backChara.chara.SetAlpha(this.alpha);
			}else{
				this.alpha = 1.0f;
				this.backChara.chara.SetAlpha(this.alpha);
			
				if( !this.backChara.chara.IsLoad() )
				{
					this.frontChara = this.backChara;
					this.backChara = null;
					this.state = 2;
				}
			}
		}else if( state == 102 ){
			// キャラクター削除表示
			this.alpha += this.val;
			
			// Alpha starts at 1 and drops by 0.05 each frame. Once it reaches 0 or below, the
			// front portrait is set to 0, deactivated and cleared.
			if( this.alpha > 0.0f )
			{
				this.frontChara.chara.SetAlpha(this.alpha);
			}else if( this.alpha > (0.0f + this.val) )
			{
				this.alpha = 0.0f;
				this.frontChara.chara.SetAlpha(this.alpha);
			}else{
				this.alpha = 0.0f;
				this.frontChara.chara.SetAlpha(this.alpha);

				// 表示していた方は非表示に
				this.frontChara.chara.gameObject.SetActive(false);
				
				this.frontChara = null;
				this.state = 2;
			}
		}else if( state == 103 ){
			// Waits for the pose image from ChangeChara to finish loading before reporting idle.
			if( !this.frontChara.chara.IsLoad() )
			{
				this.state = 2;
			}
		}
	}
}
