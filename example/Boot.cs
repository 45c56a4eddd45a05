// The engine's part at start-up: the managers kept across scenes, the prefabs the scripts load by
// path, the scene builders and the first scene; then taps and the screen as text. The program
// and the tests boot and play the same way.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using static Example.Make;

namespace Example
{
	public static class Boot
	{
		static PopupMgr popup;
		static PopupMgrSecond second;

		// Prefabs held by the scenes' fields (kept outside the scene, copied by Instantiate).
		public static StoryCell CellPrefab;
		public static Chara CharaPrefab;

		// The asset-server stand-in, copied beside the program.
		public static string AssetURL
		{
			get { return "file://" + Path.Combine(AppContext.BaseDirectory, "stubs", "AssetServer") + "/"; }
		}

		/// <summary>
		/// Clears the engine, makes the managers and prefabs, points CommMgr at server and loads
		/// "MyPage" (its scripts start on the first Host.Step). The save file is read from saveDir.
		/// </summary>
		public static void Start(string saveDir, GameServer server)
		{
			Host.Reset();
			iMobile.Views.Clear();
			Application.persistentDataPath = saveDir;
			Host.Build(() =>
			{
				Managers(server.URL);
				Prefabs();
			});
			Host.RegisterScene("MyPage", Scenes.MyPage);
			Host.RegisterScene("Talk", Scenes.Talk);
			Host.RegisterScene("MiniGame", Scenes.MiniGame);
			Application.LoadLevel("MyPage");
		}

		// Full-screen colliders the game raises: while active, each takes every tap behind it.
		static readonly string[] FullScreen = { "PopupFade", "PopupFade2", "TouchBlock" };

		// A tap reaches the named object where a finger could (see Reachable).
		public static bool Tap(string name)
		{
			GameObject go = Reachable().Find(o => o.name == name);
			return go != null && Host.Click(go);
		}

		// A drag: the slider takes the value and reports it, then its release is sent as a tap's.
		public static bool Slide(string name, float value)
		{
			GameObject go = Reachable().Find(o => o.name == name && o.GetComponent<UISlider>() != null);
			if (go == null) return false;
			go.GetComponent<UISlider>().value = Mathf.Clamp01(value);
			return Host.Click(go);
		}

		/// <summary>
		/// The screen as text: the scene, each visible label's text, sprite's name, texture's name
		/// and slider's value ("object: value"), the objects a tap can reach, the playing sounds
		/// ("sound clip volume") and the ad views shown.
		/// </summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!Visible(go)) continue;
				UIWidget w = go.GetComponent<UIWidget>();
				string s = null;
				if (w is UILabel) s = ((UILabel)w).text;
				else if (w is UISprite) s = ((UISprite)w).spriteName;
				else if (w is UITexture && ((UITexture)w).mainTexture != null) s = ((UITexture)w).mainTexture.name;
				if (w != null && w.alpha > 0f && !string.IsNullOrEmpty(s))
				{
					sb.Append("  " + go.name + ": " + s.Replace("\n", " ").Replace("\0", "") + "\n");
				}
				UISlider slider = go.GetComponent<UISlider>();
				if (slider != null) sb.Append("  " + go.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
			}
			sb.Append("  taps: " + string.Join(" ", Reachable().ConvertAll(go => go.name)) + "\n");
			foreach (GameObject go in Host.SceneObjects())
			{
				AudioSource a = go.GetComponent<AudioSource>();
				if (a != null && a.isPlaying) sb.Append("  sound " + a.clip.name + " " + a.volume.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
			}
			foreach (iMobile.View v in iMobile.Views)
			{
				if (v.visible) sb.Append("  ad " + v.kind + " at " + v.x + "," + v.y + " size " + v.w + "x" + v.h + "\n");
			}
			return sb.ToString();
		}

		// What a tap can reach, as NGUI's camera casts it: a visible button whose collider is on and
		// no nearer (lower z) than the nearest active full-screen collider.
		public static List<GameObject> Reachable()
		{
			float front = float.PositiveInfinity;
			foreach (GameObject go in Host.SceneObjects())
			{
				if (Array.IndexOf(FullScreen, go.name) >= 0 && go.activeInHierarchy) front = Math.Min(front, Depth(go));
			}
			List<GameObject> taps = new List<GameObject>();
			foreach (GameObject go in Host.SceneObjects())
			{
				BoxCollider c = go.GetComponent<BoxCollider>();
				if (c != null && c.enabled && go.GetComponent<UIButtonMessage>() != null && Visible(go) && Depth(go) <= front) taps.Add(go);
			}
			return taps;
		}

		// A collider's world z: the positions up the tree and its centre.
		static float Depth(GameObject go)
		{
			float z = go.GetComponent<BoxCollider>().center.z;
			for (Transform t = go.transform; t != null; t = t.parent) z += t.localPosition.z;
			return z;
		}

		// Active, not shrunk to nothing by a closing tween, and near the centre: panels are parked
		// aside and the story list shows one cell (StoryCell lights the cells within 500).
		static bool Visible(GameObject go)
		{
			if (!go.activeInHierarchy) return false;
			Vector3 p = Vector3.zero;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.localScale.x == 0f) return false;
				p = p + t.localPosition;
			}
			return Math.Abs(p.x) <= 500f && Math.Abs(p.y) <= 500f;
		}

		static void Managers(string serverURL)
		{
			Add<GameMgr>(null, "GameMgr").assetBundleURL = AssetURL;

			SoundMgr sound = Add<SoundMgr>(null, "SoundMgr");
			sound.SeRootGameObject = Go(sound.gameObject, "SE");
			sound.voiceAudioSource = Add<AudioSource>(sound.gameObject, "Voice");
			sound.bgmAudioSourceP = Add<AudioSource>(sound.gameObject, "BGM_P");
			sound.bgmAudioSourceB = Add<AudioSource>(sound.gameObject, "BGM_B");
			Tween<TweenVolume>(sound.bgmAudioSourceP.gameObject, null, null);
			Tween<TweenVolume>(sound.bgmAudioSourceB.gameObject, null, null);

			popup = Add<PopupMgr>(null, "PopupMgr");
			// The popups lie above the page (z -300), the fades in front of all.
			popup.root = Z(Go(popup.gameObject, "PopupRoot"), -300f);
			popup.fade = Add<UITexture>(popup.gameObject, "PopupFade");
			Z(popup.fade.gameObject, -400f).AddComponent<BoxCollider>();
			popup.fadeAlpha = Tween<TweenAlpha>(popup.fade.gameObject, popup, "FadeEnd");
			Object.DontDestroyOnLoad(popup);

			second = Add<PopupMgrSecond>(null, "PopupMgrSecond");
			second.root = Z(Go(second.gameObject, "PopupRoot2"), -350f);
			second.fade = Add<UITexture>(second.gameObject, "PopupFade2");
			Z(second.fade.gameObject, -450f).AddComponent<BoxCollider>();
			second.fadeAlpha = Tween<TweenAlpha>(second.fade.gameObject, second, "FadeEnd");
			Object.DontDestroyOnLoad(second);

			Add<LoginMgr>(null, "LoginMgr");
			Add<CommMgr>(null, "CommMgr").URL = serverURL;
			Add<TweetMgr>(null, "TweetMgr");

			GeneralUIMgr ui = Add<GeneralUIMgr>(null, "GeneralUIMgr");
			ui.header = Go(ui.gameObject, "Header");
			Button(ui.header, "HeaderShop", ui, "pushShopButton");
			ui.footer = Go(ui.gameObject, "Footer");
			Go(ui.footer, "FooterBar").AddComponent<BoxCollider>();
			Object.DontDestroyOnLoad(ui);
		}

		static void Prefabs()
		{
			foreach (string name in new[] { "AlbumMain", "ItemBox", "ItemShopMain", "ShopItemMain", "ShopStarMain", "ItemBox2" })
			{
				Prefab("System/" + name, Plain(name, popup, "RemovePopup"));
			}
			Prefab("System/ExitWindow", Plain("ExitWindow", second, "RemoveExitWindow"));
			Prefab("System/TweetMain", Plain("TweetMain", second, "RemovePopup"));

			Option option = Add<Option>(null, "OptionMain");
			option.messageSlider = Add<OptionMessageControl>(option.gameObject, "messageSlider");
			option.messageSlider.slider = option.messageSlider.gameObject.AddComponent<UISlider>();
			Fill(option);
			Send(option.bgmSlider.gameObject, option, "UpdateData");
			Send(option.seSlider.gameObject, option, "TouchReleaseSeSlider");
			Send(option.voiceSlider.gameObject, option, "TouchReleaseVoiceSlider");
			option.messageSlider.slider.eventReceiver = option.messageSlider.gameObject;
			option.messageSlider.slider.functionName = "UpdateValue";
			Send(option.messageSlider.gameObject, option, "UpdateData");
			Button(option.gameObject, "OptionClose", option, "ClosePopup");
			Button(option.gameObject, "OptionReset", option, "ResetValue");
			Button(option.gameObject, "OptionTweet", option, "CallTwitter");
			Button(option.gameObject, "OptionExit", option, "ChangeExitGame");
			Button(option.gameObject, "OptionRegist", option, "ChangeRegistScene");
			Button(option.gameObject, "OptionRecommend", option, "ChangeOsusume");
			Button(option.gameObject, "OptionFAQ", option, "ChangeFAQ");
			Prefab("System/OptionMain", option);

			LoginMain login = Add<LoginMain>(null, "LoginMain");
			login.loginBonus = Fill(Add<LoginBonus>(login.gameObject, "LoginBonus"));
			Send(login.loginBonus.gameObject, login.loginBonus, "_onTouchEvent");
			login.heartRecover = Fill(Add<HeartRecover>(login.gameObject, "HeartRecover"));
			foreach (GameObject heart in login.heartRecover.heartObject) heart.AddComponent<UISprite>().spriteName = "heart";
			Send(login.heartRecover.gameObject, login.heartRecover, "_onTouchEvent");
			login.heartPlus = Fill(Add<HeartPlus>(login.gameObject, "HeartPlus"));
			login.heartPlus.heartObject.AddComponent<UISprite>().spriteName = "heart";
			Send(login.heartPlus.gameObject, login.heartPlus, "_onTouchEvent");
			login.tweetButton = Button(login.gameObject, "LoginTweet", login, "_onTweetEvent");
			Prefab("System/LoginMain", login);

			ErrorDialog error = Fill(Add<ErrorDialog>(null, "ErrorDialog"));
			Button(error.gameObject, "ErrorDialogClose", error, "CloseDialog");
			Prefab("System/ErrorDialog", error);

			SampleMessageBox sample = Fill(Add<SampleMessageBox>(null, "SampleMessageBox"));
			Button(sample.gameObject, "SampleMessageBoxClose", sample, "CloseMessageBox");
			Prefab("System/Sample/SampleMessageBox", sample);

			// The info windows and the tutorial guide lie above MyPage's touch block (z -50).
			InfoWndMain info = Add<InfoWndMain>(null, "InfoWndMain");
			Z(info.gameObject, -70f);
			info.windowRoot = Go(info.gameObject, "windowRoot");
			info.windowScale = Tween<TweenScale>(info.windowRoot, info, "EndScale");
			info.window01 = Go(info.windowRoot, "window01");
			info.wnd01_txt = Label(info.window01, "wnd01_txt", "");
			info.window02 = Go(info.windowRoot, "window02");
			info.wnd02_txt = Label(info.window02, "wnd02_txt", "");
			info.item1 = Sprite(info.window02, "item1", "item_friend_up").gameObject;
			info.item2 = Sprite(info.window02, "item2", "star").gameObject;
			Fill(info);
			Button(info.windowRoot, "InfoOk", info, "ClickButton");
			Prefab("System/InfoWndMain", info);

			TutorialMain tutorial = Add<TutorialMain>(null, "TutorialMain");
			Z(tutorial.gameObject, -80f);
			tutorial.touch = Button(tutorial.gameObject, "TutorialTouch", tutorial, "OnTouch");
			tutorial.window = Button(tutorial.gameObject, "TutorialWindow", tutorial, "OnTouch");
			tutorial.windowScale = Tween<TweenScale>(tutorial.window, tutorial, "EndWindow");
			tutorial.message = Add<UISprite>(tutorial.window, "message");
			tutorial.next = Sprite(tutorial.window, "next", "next").gameObject;
			tutorial.effect = new TweenScale[(int)TUTORIAL_EFFECT.TE_MAX];
			for (int i = 0; i < tutorial.effect.Length; i++)
			{
				tutorial.effect[i] = Tween<TweenScale>(Go(tutorial.gameObject, ((TUTORIAL_EFFECT)i).ToString()), null, null);
			}
			Fill(tutorial);
			Prefab("System/TutorialMain", tutorial);

			Prefab("System/AudioSource", Add<AudioSource>(null, "AudioSource"));

			CellPrefab = Scenes.StoryCellPrefab();
			Prefab("Prefab/StoryCell", CellPrefab);
			CharaPrefab = Add<Chara>(null, "Chara");
			CharaPrefab.texture = CharaPrefab.gameObject.AddComponent<UITexture>();
			Prefab("Prefab/Chara", CharaPrefab);
		}

		static void Prefab(string path, Component c)
		{
			Host.RegisterResource(path, c.gameObject);
		}

		// A popup whose script is not in this project: its name as a label and a close button.
		static PlainPopup Plain(string name, Component closeTarget, string closeFn)
		{
			PlainPopup p = Add<PlainPopup>(null, name);
			Label(p.gameObject, name + "Title", name);
			Button(p.gameObject, name + "Close", closeTarget, closeFn);
			return p;
		}
	}

	// Takes PopupMgr's InitPopup/ReleasePopup for a popup that has no script here.
	public class PlainPopup : MonoBehaviour
	{
		void InitPopup() { }
		void ReleasePopup() { }
	}
}
