/*
 * Plays three kinds of audio from a singleton that survives scene loads: background music on two
 * alternating sources, sound effects on a new source made for each play, and voice on one fixed
 * source. The AddGroup coroutine loads clips by group from asset bundles into a dictionary keyed
 * by sound ID with a reference count, and RemoveGroup releases them. Each play method returns
 * SOUND_PLAY_MISS if the ID has no entry or a null clip, and otherwise returns the source's
 * instance ID as a handle for the stop, pause and end checks. Update destroys finished SE sources
 * and clears BGM clips once a fade-out reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundMgr : SingletonMonoBehaviour<SoundMgr>
{
	//音の再生に問題が会った場合の返り値
	public static int SOUND_PLAY_MISS = -1;

	//SE再生用オブジェクト
	public GameObject SeRootGameObject;

	//SE・BGM・ボイスのオーディオソース
	public AudioSource voiceAudioSource;

	/// <summary>
	/// The two BGM sources take turns. bgmIndex picks the current one, and playBGM flips it with
	/// XOR so a new track starts on the other source while the old one can still fade out. Index 0
	/// is P and 1 is B, so the first playBGM uses B.
	/// </summary>
	public AudioSource bgmAudioSourceP;
	public AudioSource bgmAudioSourceB;
	/// <summary>
	/// Index of the current BGM source in audioSourceBgmArray. Every BGM method and the bgmVolume
	/// setter act only on this source.
	/// </summary>
	private int bgmIndex = 0;
	
	//SE
	private List<AudioSourceData> audioSourceSeArray = new List<AudioSourceData>();
	//BGM
	private List<AudioSourceData> audioSourceBgmArray = new List<AudioSourceData>(2);

	//音声情報のDictionary
	public GameSoundInfo soundInfo = new GameSoundInfo();
	/// <summary>
	/// 512 is only the starting capacity. The dictionary grows as more IDs are added.
	/// </summary>
	private Dictionary<GameSoundID, AudioClipInfo> audioDictionary = new Dictionary<GameSoundID, AudioClipInfo>(512);

	private bool wwwCheckFlag = false;
	/// <summary>
	/// Stays true while any AddGroup call is waiting or loading. IsEndLoad reports the opposite.
	/// </summary>
	private bool loadFlag = false;
	/// <summary>
	/// Lets only one AddGroup coroutine load at a time. The others wait in a loop until it is
	/// released.
	/// </summary>
	private bool loadLock = false;
	/// <summary>
	/// Counts AddGroup calls that have not finished, including ones still waiting on loadLock.
	/// </summary>
	private int loadCount = 0;

	private AudioListener audioListener = null;
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		base.Awake();
		// Keeps the manager, its sources and loaded clips alive across scene changes.
		DontDestroyOnLoad(this);

		//BGMをソースを作成しリスト化する
		AudioSourceData data;
		// Each BGM source must carry a TweenVolume component. It is disabled here so volume does
		// not change until playBGM asks for a fade.
		data = new AudioSourceData();
		data.audioSource = bgmAudioSourceP;
		data.tweenVolume = bgmAudioSourceP.gameObject.GetComponent<TweenVolume>();
		data.tweenVolume.enabled = false;
		audioSourceBgmArray.Add(data);

		//BGM B
		data = new AudioSourceData();
		data.audioSource = bgmAudioSourceB;
		data.tweenVolume = bgmAudioSourceB.gameObject.GetComponent<TweenVolume>();
		data.tweenVolume.enabled = false;
		audioSourceBgmArray.Add(data);

		//オーディオリスナー
		audioListener = this.gameObject.AddComponent<AudioListener>();
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void Start()
	{
		// 保存された音量で始める
		setVolume(GameMgr.Instance.gameData.bgmVolume, GameMgr.Instance.gameData.seVolume, GameMgr.Instance.gameData.voiceVolume);
	}

	/// <summary>
	/// 終了
	/// </summary>
	private void OnDestroy()
	{
		//音を止める
		stopBGM();
		stopSEAll();
		// Walks backwards so RemoveAt does not shift entries that have not been visited yet.
		for(int i = audioSourceSeArray.Count - 1; i >= 0; i--)
		{
			AudioSource aSource = audioSourceSeArray[i].audioSource;
	        audioSourceSeArray.RemoveAt(i);
	        Destroy(aSource.gameObject);
		}
		stopVOICE();
		
		onDestory();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// SE entries stopped with a fade are destroyed once their tween volume reaches 0. Other
		// entries are destroyed when they have stopped playing and are not paused. A fading entry
		// always has a tweenVolume, because stopSE only sets fadeEndFlag when fadeFlag is set.
		for(int i = 0; i < audioSourceSeArray.Count; i++)
		{
			if(audioSourceSeArray[i].fadeEndFlag == true)
			{
				if(audioSourceSeArray[i].tweenVolume.volume <= 0.0f)
				{
					AudioSource aSource = audioSourceSeArray[i].audioSource;
			        audioSourceSeArray.RemoveAt(i);
			        Destroy(aSource.gameObject);
				}
			}
			else if(audioSourceSeArray[i].audioSource.isPlaying == false &&
				audioSourceSeArray[i].pauseFlag == false)
			{
				AudioSource aSource = audioSourceSeArray[i].audioSource;
			        audioSourceSeArray.RemoveAt(i);
			        Destroy(aSource.gameObject);
			}
		}
		// A BGM source that is fading out loses its clip once its volume reaches 0. Its
		// fadeEndFlag is then cleared, so the next stopBGM on it behaves normally.
		for(int i = 0; i < 2; i++)
		{
			AudioSourceData data = audioSourceBgmArray[i];
			if(data.fadeEndFlag == true)
			{
				if(data.tweenVolume.volume <= 0.0f)
				{
					data.audioSource.clip = null;
					data.fadeEndFlag = false;
				}
			}
		}
	}

    public IEnumerator AddGroup(SoundGroupID groupID)
    {
        // ロード中フラグを立てる
		Debug.Log("【SoundMgr】AddGroup[" + groupID + "]");
        // The count goes up before waiting so loadFlag stays set for queued callers. For example,
        // with two calls A and B the count is 2. When A finishes it drops to 1 and the flag stays
        // true. When B finishes it drops to 0 and the flag clears.
        loadCount++;

        while (loadLock)
        {
            yield return null;
        }
        loadLock = true;

        loadFlag = true;
		
        // リソースの取得
        string[] url = GameMgr.Instance.GetSoundURL();

		// One ID list per bundle URL, indexed the same way as url.
		List< List<GameSoundID> > loadList = new List< List<GameSoundID> >();
		loadList.Clear();
		for( int i = 0; i < url.Length; ++i )
		{
			loadList.Add( new List<GameSoundID>() );
		}
		
        GameSoundID[] ids = this.soundInfo.GetGroup(groupID);

        for(int numIndex = 0; numIndex < ids.Length; numIndex++)
        {
			// SoundAssetBundleID maps each sound ID to a bundle index, which must be less than
			// url.Length.
			int index = GameSoundInfo.SoundAssetBundleID[(int)ids[numIndex]];
			loadList[index].Add( ids[numIndex] );
		}

		for( int i = 0; i < loadList.Count; ++i )
		{
			// Bundles with no requested sounds are skipped, so they are never fetched.
			if( loadList[i].Count <= 0 )
			{
				continue;
			}

			string path = url[i];

			// Waits until the cache is ready before LoadFromCacheOrDownload is called.
			while (Caching.enabled && !Caching.ready)
	        {
	            yield return null;
	        }
			
			WWW www;
			
			if(GameMgr.Instance.DEBUG_CRC_NOT_CHECK == false)
			{
				// The CRC for bundle i is taken from SoundCRC.AndroidCRC at the same index.
				www = WWW.LoadFromCacheOrDownload(
										  path,				// AssetBundleファイル
										  GameMgr.ASSETBUNDLE_VERSION,
			 				 			  SoundCRC.AndroidCRC[i]
			 							  );
			}
			else
			{
				www = WWW.LoadFromCacheOrDownload(
										  url[i],				// AssetBundleファイル
										  GameMgr.ASSETBUNDLE_VERSION
			 							  );
			}
            // Pauses the coroutine until the download or cache load finishes.
            yield return www;

			if ( www.error == null )
			{
				for( int j = 0; j < loadList[i].Count; ++j )
				{
					GameSoundID id = loadList[i][j];
					// Each clip is loaded by the path that soundInfo gives for its ID.
					AudioClip clip = (AudioClip)www.assetBundle.Load(this.soundInfo.GetPath(id));
					AddAudioClips(clip, id);
				}

	            // Unload(false) frees the bundle but keeps the clips already loaded from it, which
	            // the dictionary still holds.
	            www.assetBundle.Unload(false);
	            www.Dispose();
	            www = null;
			}
	        else
	        {
	            // On an error, the error dialog is shown and the loop stops, so later bundles in
	            // this group are not loaded. The lock and the count are still released below.
	            Debug.LogError(www.error, this);

	            if (www.assetBundle != null)
	            {
	                www.assetBundle.Unload(true);
	            }
	            
	            www.Dispose();
	            www = null;

	            ErrorDialog.CallErrorDialog(ErrorDialog.ErrorID.ASSETBUNDLE_DATA_ERROR);
				break;
	        }
		}
		loadLock = false;
		
		//ロード数が０になったらロード不可フラグを折る
		if ((--loadCount) <= 0)
		{
		    loadFlag = false;
		}
    }

	

    /// <summary>
    /// 音声情報の解放
    /// </summary>
    public void RemoveGroup(SoundGroupID groupID)
	{
		Debug.Log("【SoundMgr】RemoveGroup[" + groupID + "]");
        GameSoundID[] ids = this.soundInfo.GetGroup(groupID);
        
        for (int i = 0; i < ids.Length; i++)
        {
			RemoveAudioClips(ids[i]);
		}
	}

	/// <summary>
	/// AudioClipを情報をDictionaryへ追加する
	/// </summary>
	private void AddAudioClips(AudioClip clip, GameSoundID id)
	{
		// The first load of an ID stores the clip with refCount 1. Later loads only add to the
		// count and keep the first clip. For example, loading a group twice gives 2, and one
		// RemoveGroup leaves the clips playable at 1.
		if(audioDictionary.ContainsKey(id) == false)
		{
			AudioClipInfo info = new AudioClipInfo(clip, id);
			info.refCount = 1;
			audioDictionary.Add(id, info);
		}
		else
		{
			audioDictionary[id].refCount++;
		}
	}
	
	/// <summary>
	/// AudioClipの情報をDictionaryから削除する
	/// </summary>
	private void RemoveAudioClips(GameSoundID id)
	{
		// Unknown IDs are ignored. The entry is removed when its count drops to 0.
		if(audioDictionary.ContainsKey(id) == true)
		{
			audioDictionary[id].refCount--;
			if(audioDictionary[id].refCount <= 0)
			{
				audioDictionary.Remove(id);
			}
		}
	}

    // 読み込み中かどうか
	/// <summary>
	/// 音声ファイルの読み込みが終わっているかを取得する
	/// </summary>
    public bool IsEndLoad()
    {
        return !this.loadFlag;
    }
	
	/// <summary>
	/// 音量を設定する
	/// </summary>
    public void setVolume(float bgm_volume, float se_volume, float voice_volume)
    {
		// Assigns through the properties so the live sources change at once.
		bgmVolume = bgm_volume;
		seVolume = se_volume;
		voiceVolume = voice_volume;
    }

	private float __bgmVolume = 1.0f;
	private float __seVolume = 1.0f;
	private float __voiceVolume = 1.0f;
	/// <summary>
	/// BGMの音量
	/// </summary>
	public float bgmVolume
	{
		get { return __bgmVolume; }
		set
		{
			__bgmVolume = value;
			// Only the current BGM source is updated. The other source, which may be fading out,
			// keeps its old volume.
			audioSourceBgmArray[bgmIndex].audioSource.volume = value;
		}	
	}
	/// <summary>
	/// SEの音量
	/// </summary>
	public float seVolume
	{
		get { return __seVolume; }
		set
		{
			__seVolume = value;
			// Existing SE sources are set here, and new ones read seVolume in playSE.
			foreach(AudioSourceData data in audioSourceSeArray)
			{
				data.audioSource.volume = __seVolume;
			}
		}
	}
	/// <summary>
	/// ボイスの音量
	/// </summary>
	public float voiceVolume
	{
		get { return __voiceVolume; }
		set
		{
			__voiceVolume = value;
			// Only voiceAudioSource exists for voice, so setting its volume covers all voice
			// playback.
			voiceAudioSource.volume = value;
		}
	}
	
	/// <summary>
	/// BGMを再生する
	/// </summary>
    public int playBGM(GameSoundID id, bool loopFlag, bool fadeFlag, float duration)
    {
		Debug.Log("Try playBGM = " + id);
		
		//辞書になければ
		if(audioDictionary.ContainsKey(id) == false)
		{
			return SOUND_PLAY_MISS;
		}
		Debug.Log("playBGM = " + id);
		AudioClipInfo info = audioDictionary[id];
		//クリップが登録されていなければ
		if(info.clip == null)
		{
			return SOUND_PLAY_MISS;
		}

		//いったん止める
		stopBGM();

		//BGM切り替え
		bgmIndex ^= 1;
		AudioSourceData data = audioSourceBgmArray[bgmIndex];

		//クリップを登録する
		data.fadeFlag = fadeFlag;
		data.duration = duration;
		
		data.pauseFlag = false;
		data.fadeEndFlag = false;
		if(data.fadeFlag == true)
		{
			data.tweenVolume.enabled = true;
			data.tweenVolume.from = 0.0f;
			data.tweenVolume.to = bgmVolume;
			data.tweenVolume.duration = data.duration;
			data.tweenVolume.Reset();
			data.tweenVolume.Play();
			data.audioSource.volume = 0.0f;
		}
		else
		{
			data.tweenVolume.enabled = false;
			data.audioSource.volume = bgmVolume;
		}
		
		data.audioSource.clip = info.clip;
		data.audioSource.loop = loopFlag;
		data.audioSource.enabled = true;
		data.audioSource.Play();
		
		//対応したハンドルID(InstanceID)を返す
        return data.audioSource.GetInstanceID();
    }

	/// <summary>
	/// BGMを再生する
	/// </summary>
	public int playBGM(GameSoundID id)
	{
        // Loops by default and starts at full bgmVolume with no fade.
        return playBGM(id, true, false, 0.0f);
	}

	/// <summary>
	/// BGMを一時停止する
	/// </summary>
	public void pauseBGM()
	{
		//一旦止めて
		if(audioSourceBgmArray[bgmIndex].audioSource.isPlaying == true)
		{
			audioSourceBgmArray[bgmIndex].audioSource.Pause();
		}
	}
	
	/// <summary>
	/// BGMを停止する
	/// </summary>
	public void stopBGM()
	{
		//一旦止めて
		AudioSourceData data = audioSourceBgmArray[bgmIndex];
		if(data.audioSource.isPlaying == true)
		{
			// A track started with a fade fades from bgmVolume to 0, and Update clears its clip. A
			// repeat call during that fade, or a track started without a fade, stops at once. A
			// source that is paused or already stopped is left alone.
			if(data.fadeFlag == true && data.fadeEndFlag == false)
			{
				data.fadeEndFlag = true;
				data.tweenVolume.from = bgmVolume;
				data.tweenVolume.to = 0.0f;
				data.tweenVolume.Reset();
				data.tweenVolume.Play();
			}
			else
			{
				data.audioSource.Stop();
				data.audioSource.clip = null;
				data.fadeEndFlag = false;
			}
		}
	}

	/// <summary>
	/// BGMを再生中かの取得する
	/// </summary>
	public bool isPlayingBGM()
	{
		return audioSourceBgmArray[bgmIndex].audioSource.isPlaying;
	}
	
	/// <summary>
	/// BGMの再生が終わっているか
	/// </summary>
	/// <param name="handleID">BGMのハンドルID(InstanceID)</param>
	public bool isEndBGM(int handleID)
	{
		//同じハンドルIDが存在し
		if(handleID == audioSourceBgmArray[bgmIndex].audioSource.GetInstanceID() &&
			//なおかつ再生中のBGMなら
			audioSourceBgmArray[bgmIndex].audioSource.isPlaying == true)
		{
			// Any handle that is not the current source counts as ended, even the previous source
			// while it is still fading. There are only two sources, so handles repeat: the tracks
			// played first and third share the same handle.
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// BGMの再生が終わっているか
	/// </summary>
	/// <param name="id">BGMID</param>
	public bool isEndBGM(GameSoundID id)
	{
		//辞書になければ
		if(audioDictionary.ContainsKey(id) == false)
		{
			// False here also covers unknown IDs and clips that are not current, so false does not
			// prove the clip is playing. Clips are matched by name.
			return false;
		}
		//クリップを取得する
		AudioClipInfo info = audioDictionary[id];
		//クリップが登録されていなければ
		if(info.clip == null)
		{
			return false;
		}
		//同じクリップなら
		if(audioSourceBgmArray[bgmIndex].audioSource.clip != null && audioSourceBgmArray[bgmIndex].audioSource.clip.name == info.clip.name)
		{
			return !audioSourceBgmArray[bgmIndex].audioSource.isPlaying;
		}
		
		return false;
	}
	
	/// <summary>
	/// SEを再生する
	/// </summary>
	public int playSE(GameSoundID id, bool loopFlag, bool fadeFlag, float duration)
	{
		//辞書になければ
		if(audioDictionary.ContainsKey(id) == false)
		{
			return SOUND_PLAY_MISS;
		}
		//クリップを取得する
		AudioClipInfo info = audioDictionary[id];
		//クリップが登録されていなければ
		if(info.clip == null)
		{
			return SOUND_PLAY_MISS;
		}
		
		// Each play instantiates its own prefab under SeRootGameObject. Update destroys it once it
		// finishes.
		GameObject item = (GameObject)Instantiate( Resources.Load("System/AudioSource" ) );
		item.transform.parent = SeRootGameObject.transform;
		AudioSource source = item.GetComponent<AudioSource>();

		AudioSourceData data = new AudioSourceData();
		data.audioSource = source;

		data.pauseFlag = false;

		data.fadeFlag = fadeFlag;
		data.duration = duration;
		audioSourceSeArray.Add(data);
		
		//クリップを登録する
		if(data.fadeFlag == true)
		{
			// A TweenVolume is added only when fading, so non-fading entries have no tween.
			data.tweenVolume = (TweenVolume)item.AddComponent("TweenVolume");
			data.tweenVolume.from = 0.0f;
			data.tweenVolume.to = seVolume;
			data.tweenVolume.duration = data.duration;
			data.tweenVolume.Reset();
			data.tweenVolume.Play();
			data.audioSource.volume = 0.0f;
		}
		else
		{
			data.audioSource.volume = seVolume;
		}
		
		data.audioSource.clip = info.clip;
		data.audioSource.loop = loopFlag;
		data.audioSource.enabled = true;
		data.audioSource.Play();
		//対応したハンドルID(InstanceID)を返す
        return data.audioSource.GetInstanceID();
	}

	/// <summary>
	/// SEを再生する
	/// </summary>
	public int playSE(GameSoundID id, bool loopFlag)
	{
        return playSE(id, loopFlag, false, 0.0f);
	}
	
	/// <summary>
	/// SEを再生する
	/// </summary>
	public int playSE(GameSoundID id)
	{
        return playSE(id, false, false, 0.0f);
	}
	
	/// <summary>
	/// SEの再生が終わっているか
	/// </summary>
	/// <param name="handleID">SEのハンドルID(InstanceID)</param>
	public bool isEndSE(int handleID)
	{
		//再生中のものを順番に確認して
		foreach(AudioSourceData data in audioSourceSeArray)
		{
			//同じハンドルIDが存在し
			if(handleID == data.audioSource.GetInstanceID())
			{
				// Returns true once Update has removed the entry, or when the handle was never
				// issued.
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// SEを一時停止させる
	/// </summary>
	public void pauseSE(int handleID)
	{
		//再生中のものを順番に確認して
		foreach(AudioSourceData data in audioSourceSeArray)
		{
			//同じハンドルIDが存在し
			if(handleID == data.audioSource.GetInstanceID() &&
				//動作中なら止める
				data.audioSource.isPlaying == true)
			{
				data.audioSource.Pause();
				// pauseFlag stops Update from destroying a paused source that is not playing.
				data.pauseFlag = true;
				return;
			}
		}
	}

	/// <summary>
	/// SEの一時停止を解除させる
	/// </summary>
	public void pauseCancelSE(int handleID)
	{
		//再生中のものを順番に確認して
		foreach(AudioSourceData data in audioSourceSeArray)
		{
			//同じハンドルIDが存在し
			if(handleID == data.audioSource.GetInstanceID() &&
				//なおかつ一時停止フラグが立っていたら
				 data.pauseFlag == true)
			{
				data.audioSource.Play();
				data.pauseFlag = false;
				return;
			}
		}
	}
	
	/// <summary>
	/// SEを停止させる
	/// </summary>
	public void stopSE(int handleID)
	{
		//再生中のものを順番に確認して
		foreach(AudioSourceData data in audioSourceSeArray)
		{
			//同じハンドルIDが存在し
			if(handleID == data.audioSource.GetInstanceID())
			{
				//止めて
				if(data.fadeFlag == true)
				{
					data.tweenVolume.from = seVolume;
					data.tweenVolume.to = 0.0f;
					data.tweenVolume.Reset();
					data.tweenVolume.Play();
					// Marks the entry so Update destroys it once the fade reaches 0. Without a
					// fade, the stopped source is destroyed on the next Update because it is
					// neither playing nor paused.
					data.fadeEndFlag = true;
				}
				else
				{
					data.audioSource.Stop();
					data.pauseFlag = false;
				}
				return;
			}
		}
	}

	/// <summary>
	/// SEを全て終了させる
	/// </summary>
	public void stopSEAll()
	{
		//再生中のものを順番に確認して
		foreach(AudioSourceData data in audioSourceSeArray)
		{
			//止めて
			data.audioSource.Stop();
			// Every SE stops at once, even ones started with a fade, and is destroyed on the next
			// Update.
			data.pauseFlag = false;
		}
	}
	
	/// <summary>
	/// ボイスを再生する
	/// </summary>
	public int playVOICE(GameSoundID id)
	{
		//辞書になければ
		if(audioDictionary.ContainsKey(id) == false)
		{
			return SOUND_PLAY_MISS;
		}
		//クリップを取得する
		AudioClipInfo info = audioDictionary[id];
		//クリップが登録されていなければ
		if(info.clip == null)
		{
			return SOUND_PLAY_MISS;
		}

		// A new voice replaces the current one. The handle is always the same instance ID, so
		// isEndVOICE with a handle cannot tell successive voices apart.
		voiceAudioSource.clip = info.clip;
		voiceAudioSource.Play();
		
		//対応したハンドルID(InstanceID)を返す
        return voiceAudioSource.GetInstanceID();
	}
	
	/// <summary>
	/// ボイスを一時停止する
	/// </summary>
	public void pauseVOICE()
	{
		//一旦止めて
		if(voiceAudioSource.isPlaying == true)
		{
			voiceAudioSource.Pause();
		}
	}

	/// <summary>
	/// ボイスを停止する
	/// </summary>
	public void stopVOICE()
	{
		//一旦止めて
		if(voiceAudioSource.isPlaying == true)
		{
			voiceAudioSource.Stop();
		}
	}
	
	/// <summary>
	/// ボイスを再生中かの取得する
	/// </summary>
	public bool isPlayingVOICE()
	{
		return voiceAudioSource.isPlaying;
	}
	
	/// <summary>
	/// ボイスの再生が終わっているか
	/// </summary>
	/// <param name="handleID">ボイスのハンドルID(InstanceID)</param>
	public bool isEndVOICE(int handleID)
	{
		//同じハンドルIDが存在し
		if(handleID == voiceAudioSource.GetInstanceID() &&
			//なおかつ再生中のボイスなら
			voiceAudioSource.isPlaying == true)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// ボイスの再生が終わっているか
	/// </summary>
	/// <param name="id">ボイスID</param>
	public bool isEndVOICE(GameSoundID id)
	{
		//辞書になければ
		if(audioDictionary.ContainsKey(id) == false)
		{
			// False here also covers unknown IDs and other clips. Clips are matched by name, as in
			// isEndBGM.
			return false;
		}
		//クリップを取得する
		AudioClipInfo info = audioDictionary[id];
		//クリップが登録されていなければ
		if(info.clip == null)
		{
			return false;
		}
		//同じクリップなら
		if(voiceAudioSource.clip != null && voiceAudioSource.clip.name == info.clip.name)
		{
			return !voiceAudioSource.isPlaying;
		}
		
		return false;
	}

	//音声クリップのデータクラス
	private class AudioClipInfo
	{
		public AudioClip clip;
		public GameSoundID soundID;
		/// <summary>
		/// Number of AddGroup loads of this ID minus RemoveGroup releases. The entry is dropped at
		/// 0.
		/// </summary>
		public int refCount;
		public bool isPlay;

		public AudioClipInfo(AudioClip c, GameSoundID id)
		{
			clip = c;
			soundID = id;
			refCount = 0;
			isPlay = false;
		}
	}

	//SE・BGM用のデータクラス
	private class AudioSourceData
	{
		public AudioSource audioSource = new AudioSource();
		/// <summary>
		/// Set while paused so Update does not treat the silent source as finished.
		/// </summary>
		public bool pauseFlag;
		public bool fadeFlag;
		public float duration;
		public TweenVolume tweenVolume;
		/// <summary>
		/// For SE this marks a fade-out whose source is destroyed at volume 0. For BGM it marks a
		/// fade-out whose clip is cleared at volume 0.
		/// </summary>
		public bool fadeEndFlag;
	}
}
