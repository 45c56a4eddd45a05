// The scene builders ("MyPage", "Talk", the "MiniGame" stand-in) and the story cell prefab: every
// object and reference the scripts look up, each button's UIButtonMessage and each tween's receiver.
using UnityEngine;
using static Example.Make;

namespace Example
{
	/// <summary>
	/// Builders for the scenes Boot.Start registers, plus the story cell that Boot.Prefabs turns
	/// into a prefab. MyPage reads Boot.CellPrefab and Talk reads Boot.CharaPrefab, so both
	/// builders depend on Boot.Prefabs having run first. Fill is called on each script after its
	/// explicit references are set, so it only adds children for fields still left null.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Two roots: "MyPageMainRoot" carries the page script, and "Panel" holds what the scripts
		/// show and hide. Everything sits at local position zero unless Z moves it, which keeps it
		/// inside Boot.Visible's 500 window.
		/// </summary>
		public static void MyPage()
		{
			MyPageMain main = Add<MyPageMain>(null, "MyPageMainRoot");
			GameObject panel = Go(null, "Panel");
			main.ABTex00 = Add<UITexture>(panel, "ABTex00");

			MyPageStateControl state = Add<MyPageStateControl>(panel, "StateRoot");
			state.myPageMain = main;
			main.StateRoot = state.gameObject;
			main.mainLayer = Go(state.gameObject, "MainLayer");
			// One object is shared by three references (main.StateMain, state.stateMain and the
			// local sm). The story list, scroll buttons and page buttons all hang under it.
			GameObject sm = main.StateMain = state.stateMain = Go(main.mainLayer, "StateMain");

			UIDraggablePanel list = Add<UIDraggablePanel>(sm, "ListStory");
			main.ListStory = list.gameObject;
			UIGrid grid = Add<UIGrid>(list.gameObject, "ListStoryGrid");
			// Rows 600 apart are further than Boot.Visible's 500 limit, so when one cell is
			// centred its neighbours count as off-screen.
			grid.cellHeight = 600f;
			grid.gameObject.AddComponent<UICenterOnChild>();
			main.liststorygrid = grid.gameObject;
			StoryBoxMgr box = main.storyboxmgr = Add<StoryBoxMgr>(sm, "StoryBoxMgr");
			box.grid = grid;
			box.CellPrefab = Boot.CellPrefab;
			box.myPageMain = main.gameObject;
			box.myPageStateControl = state.gameObject;
			Button(sm, "ScrollBack", box, "ScrollBack");
			Button(sm, "ScrollNext", box, "ScrollNext");

			Button(sm, "AlbumButton", main, "pushAlbumButton");
			Button(sm, "ItemButton", main, "pushItemButton");
			Button(sm, "MenuButton", main, "pushMenuButton");
			Button(sm, "ShopButton", main, "pushShopButton");
			Button(sm, "BackButton", main, "pushBackButton");
			GameObject plus = Button(sm, "PlusHeartButton", main, "pushPlusHeartButton");
			main.HeartPlusMessage1 = Sprite(plus, "HeartPlusMessage1", "heartplus_msg1").gameObject;
			main.HeartPlusMessage2 = Sprite(plus, "HeartPlusMessage2", "heartplus_msg2").gameObject;
			// Only the first heart-plus message starts visible. Switching between the two is left
			// to the page script.
			main.HeartPlusMessage2.SetActive(false);
			HeartControl hearts = Add<HeartControl>(sm, "Counters");
			// The array is sized before Fill because Fill only fills arrays that already have a
			// length. Here it makes children "heart0" to "heart5", and Hearts names each sprite
			// "heart".
			hearts.heart = new UISprite[6];
			Hearts(Fill(hearts).heart);
			// StarControl sits on the same "Counters" object, so Fill gives its fields children of
			// that object too.
			Fill(hearts.gameObject.AddComponent<StarControl>());

			// デート先選択: 7+7 buttons, slot i of a story row in A (spots 1-8) or B (spots 9-15)
			GameObject ls = state.stateLocationSelect = Go(state.gameObject, "StateLocationSelect");
			Add<UITexture>(ls, "BgLocation").gameObject.AddComponent<MyPageABTex>().texnum = 0;
			// Slot i gets two buttons of the same name, one for row A and one for row B. A tap by
			// name reaches whichever comes first in Boot.Reachable's list. Both locationButtonA
			// and locationButtonB must already have at least seven slots.
			for (int i = 0; i < 7; i++)
			{
				state.locationButtonA[i] = Location(ls, state, i);
				state.locationButtonB[i] = Location(ls, state, i);
			}
			Button(ls, "LocationReturn", state, "CloseLocationSelect");
			Button(ls, "LocationShop", state, "gotoShop");

			GameObject w;
			// The number picks the reflected fields ppN_mask and ppN_scale, so 2 fills pp2_mask
			// and pp2_scale. A number with no such field makes GetField return null, and the
			// SetValue call then throws.
			state.stateConfirmation = Popup(state, 2, "StateConfirmation", out w);
			state.confirmLabel = Label(w, "ConfirmLabel", "");
			// Fill creates heart0 to heart5 as children of the window, and Hearts then names their
			// sprites.
			MyPageHaertControl confirmHearts = Fill(w.AddComponent<MyPageHaertControl>());
			Hearts(confirmHearts.heart0, confirmHearts.heart1, confirmHearts.heart2, confirmHearts.heart3, confirmHearts.heart4, confirmHearts.heart5);
			main.LocationYesButton = Button(w, "LocationYes", state, "nextStateDateOrUseStar");
			main.LocationNoSprite = No(w, "LocationNo", state, "backStateMain", out main.LocationNoButton);

			state.stateUseStar = Popup(state, 3, "StateUseStar", out w);
			Fill(w.AddComponent<MyPageStarControl>());
			Button(w, "UseStarYes", state, "nextStateDateOrBuyStar");
			Button(w, "UseStarNo", state, "closePopup");

			state.stateBuyStar = Popup(state, 4, "StateBuyStar", out w);
			Button(w, "BuyStarYes", state, "gotoShop");
			Button(w, "BuyStarNo", state, "closePopup");

			state.statePlusHeart = Popup(state, 5, "StatePlusHeart", out w);
			Button(w, "PlusHeartYes", state, "nextStatePlusHeart");
			main.HeartPlusNoSprite = No(w, "PlusHeartNo", state, "closePopup", out main.HeartPlusNoButton);

			state.statePlusHeartMax = Popup(state, 6, "StatePlusHeartMax", out w);
			Button(w, "PlusHeartMaxOk", state, "closePopup");

			state.stateEpisodeConf = Popup(state, 7, "StateEpisodeConf", out w);
			Button(w, "EpisodeYes", state, "nextStateDateOrUseStar");
			main.EpisodeNoSprite = No(w, "EpisodeNo", state, "closePopup", out main.EpisodeNoButton);

			state.stateSubstoryConf = Popup(state, 8, "StateSubstoryConf", out w);
			Button(w, "SubstoryYes", state, "nextStateDateOrUseStar");
			main.SubstoryNoSprite = No(w, "SubstoryNo", state, "closePopup", out main.SubstoryNoButton);
			// This comes after every explicit assignment above. That way Fill only makes
			// placeholders for the state fields no popup or button already set.
			Fill(state);

			// 好感度ダイアログ
			main.heartdialogRoot = Go(panel, "HeartDialog");
			// HeartWindow is at z -60, nearer than TouchBlock at -50. Under Reachable's
			// Depth-against-front test, its close button can stay tappable while the block is
			// active.
			GameObject hw = Z(Go(main.heartdialogRoot, "HeartWindow"), -60f);
			main.heartscale = Tween<TweenScale>(hw, main, "endHeartDialogScale");
			main.resscoreLabel = Label(hw, "resscoreLabel", "");
			main.resscoreLabel2 = Label(hw, "resscoreLabel2", "");
			main.heartplusRoot1 = Sprite(hw, "heartplusRoot1", "heart_next").gameObject;
			main.heartplusRoot2 = Sprite(hw, "heartplusRoot2", "heart_max").gameObject;
			main.heartmeter = Sprite(hw, "heartmeter", "heart_meter");
			Button(hw, "HeartDialogClose", main, "closeHeartDialog");

			// In front of the page (its buttons' colliders reach z -15.25); what the game draws
			// above it lies nearer, and the tutorial moves a button's collider to z -100.
			main.touchblock = Z(Go(panel, "TouchBlock"), -50f);
			// Depth reads the BoxCollider's centre. Reachable matches this object by its name
			// "TouchBlock", so without the collider its depth could not be worked out.
			main.touchblock.AddComponent<BoxCollider>();
			main.fade = Tween<TweenAlpha>(Add<UITexture>(panel, "Fade").gameObject, main, "FadeEnd");
			main.mask = Add<UITexture>(panel, "Mask").gameObject;
			// The mask's tween is not stored. The page script can only reach it through the mask
			// object, and it reports MaskFadeEnd to main.
			Tween<TweenAlpha>(main.mask, main, "MaskFadeEnd");
			main.mask_login = Go(panel, "MaskLogin");
			// An empty array, not null. Fill finds no slots in it, so no colliders are created for
			// it.
			main.boxColliderArray = new BoxCollider[0];
			// These two fields are skipped, so they stay null after Fill instead of getting
			// children.
			Fill(main, "episodeobj", "substoryobj");
		}

		static void Hearts(params UISprite[] hearts)
		{
			foreach (UISprite s in hearts) s.spriteName = "heart";
		}

		/// <summary>
		/// Stores the zero-based index but names objects from one. For i = 0 that gives
		/// "Location1", "IconLocation1" and "LabelLocation1". The image button swaps the icon
		/// sprite, not the button object's own.
		/// </summary>
		static UIImageButton Location(GameObject parent, MyPageStateControl state, int i)
		{
			GameObject go = Button(parent, "Location" + (i + 1), state, "nextStateConfirmation");
			go.AddComponent<MyPageLocationButton>().index = i;
			UIImageButton b = go.AddComponent<UIImageButton>();
			b.target = Add<UISprite>(go, "IconLocation" + (i + 1));
			Add<UILabel>(go, "LabelLocation" + (i + 1));
			return b;
		}

		// ポップアップ n: a mask and a window, their tweens reporting to the state control
		static GameObject Popup(MyPageStateControl state, int n, string name, out GameObject window)
		{
			// Returns the panel and passes the window out. The mask is an alpha tween that reports
			// finishPopupMask, and the window is a scale tween that reports finishPopupScale, both
			// to the state control.
			GameObject panel = Go(state.gameObject, name);
			UISprite mask = Sprite(panel, name + "Mask", "black");
			window = Go(panel, name + "Window");
			typeof(MyPageStateControl).GetField("pp" + n + "_mask").SetValue(state, Tween<TweenAlpha>(mask.gameObject, state, "finishPopupMask"));
			typeof(MyPageStateControl).GetField("pp" + n + "_scale").SetValue(state, Tween<TweenScale>(window, state, "finishPopupScale"));
			return panel;
		}

		// A "No" button: the tutorial hides its collider and greys its sprite.
		static UISprite No(GameObject parent, string name, Component target, string fn, out BoxCollider collider)
		{
			// Button has already added the collider through Send, so GetComponent returns that
			// one. The sprite goes on the same object.
			GameObject go = Button(parent, name, target, fn);
			collider = go.GetComponent<BoxCollider>();
			UISprite s = go.AddComponent<UISprite>();
			s.spriteName = "B_no";
			return s;
		}

		/// <summary>
		/// A story row: the date button (MyPageButton1) and episode button (MyPageButton2) sit two
		/// levels under the cell, as MyPageStateControl expects.
		/// </summary>
		public static StoryCell StoryCellPrefab()
		{
			StoryCell cell = Add<StoryCell>(null, "StoryCell");
			GameObject c = cell.gameObject;
			cell.background = Sprite(c, "background", "story_bg");
			cell.titleLabel = Label(c, "titleLabel", "");
			cell.heart = Sprite(c, "ButtonHeart", "heart_meter");
			// The heart sprite is itself tappable. Send gives it a collider and sends ClickHeart
			// to the cell.
			Send(cell.heart.gameObject, cell, "ClickHeart");
			cell.thumbnail = Add<UISprite>(c, "thumbnail");
			GameObject buttons = Go(c, "Buttons");

			GameObject date = Go(buttons, "ButtonDate");
			cell.button1 = date.AddComponent<MyPageButton1>();
			// Send adds the collider before UIButton is attached. The same object therefore both
			// sends OnTouch and carries the button state.
			Send(date, cell.button1, "OnTouch");
			cell.dateButton = date.AddComponent<UIButton>();
			cell.button1.button = date;
			cell.button1.storycell = cell;
			cell.sprite_dt = Add<UISprite>(date, "IconDate");

			GameObject episode = Go(buttons, "ButtonEpisode");
			MyPageButton2 b2 = cell.button2 = episode.AddComponent<MyPageButton2>();
			Send(episode, b2, "OnTouch");
			cell.episodeButton = episode.AddComponent<UIButton>();
			b2.button = episode;
			b2.storycell = cell;
			cell.sprite_ep = Add<UISprite>(episode, "IconEpisode");
			b2.footRoot = Go(episode, "footRoot");
			// Three footprints, each with an alpha tween but no receiver, so their ends report
			// nothing.
			b2.footArray = new GameObject[3];
			for (int i = 0; i < b2.footArray.Length; i++)
			{
				b2.footArray[i] = Sprite(b2.footRoot, "foot" + i, "foot").gameObject;
				Tween<TweenAlpha>(b2.footArray[i], null, null);
			}
			// Runs only after footRoot and footArray are set, so Fill adds children just for the
			// fields of MyPageButton2 still left null.
			Fill(b2);

			GameObject sub = Go(buttons, "SubstoryButton");
			Send(sub, cell, "ClickSubstoryButton");
			// This is the collider Send just added, kept so the cell can switch the substory
			// button's hit area.
			cell.buttonsub = sub.GetComponent<BoxCollider>();
			cell.tws_subbtn = Tween<TweenScale>(sub, null, null);
			cell.sprite_sb = Add<UISprite>(sub, "IconSubstory");

			// 解放演出: the collections move in (→ SetCheckFlag_01), effect 1 grows (→ SetCheckFlag_02)
			for (int i = 0; i < 5; i++)
			{
				GameObject root = Go(c, "collectRoot" + i);
				// Names are built from i, from collectRoot0 to collectRoot4, along with
				// twp_col0..4 and collection0..4. Only the i = 0 tween has a receiver, so
				// SetCheckFlag_01 arrives once, when that first move ends, not once per root.
				Set(cell, "collectRoot" + i, root);
				Set(cell, "twp_col" + i, Tween<TweenPosition>(root, i == 0 ? cell : null, "SetCheckFlag_01"));
				Set(cell, "collection" + i, Add<UISprite>(root, "collection" + i));
			}
			cell.eft01Root = Sprite(c, "eft01Root", "eft01").gameObject;
			cell.twa_eft01 = Tween<TweenAlpha>(cell.eft01Root, null, null);
			cell.tws_eft01 = Tween<TweenScale>(cell.eft01Root, cell, "SetCheckFlag_02");
			cell.eft02Root = Sprite(c, "eft02Root", "eft02").gameObject;
			cell.twa_eft02 = Tween<TweenAlpha>(cell.eft02Root, null, null);
			cell.tws_eft02 = Tween<TweenScale>(cell.eft02Root, null, null);
			// Both effect roots start inactive. Boot.Visible skips them, and so they do not show
			// in Show or take taps.
			cell.eft01Root.SetActive(false);
			cell.eft02Root.SetActive(false);
			// Fill comes last so it only fills fields of the cell that nothing above set.
			return Fill(cell);
		}

		static void Set(object o, string field, object value)
		{
			// Looks up a public instance field by name. A name the type lacks makes GetField
			// return null, and SetValue then throws.
			o.GetType().GetField(field).SetValue(o, value);
		}

		public static void Talk()
		{
			TalkMain talk = Add<TalkMain>(null, "TalkMainRoot");
			GameObject panel = Go(null, "TalkPanel");
			talk.bgObject = Add<Bg>(panel, "Bg");
			talk.bgObject.texture = talk.bgObject.gameObject.AddComponent<UITexture>();
			talk.charaObject = Add<TalkChara>(panel, "Chara");
			// The talk script gets the character prefab made in Boot.Prefabs, which must already
			// exist when this scene is built.
			talk.charaObject.prefab = Boot.CharaPrefab;

			GameObject text = talk.textLayer = Go(panel, "TextLayer");
			talk.nameFrame = Add<TalkNameFrame>(text, "NameFrame");
			talk.nameFrame.nameSprite = Add<UISprite>(talk.nameFrame.gameObject, "Name");
			talk.textLabel = Label(text, "Text", "");
			talk.nextPageImageTween = Tween<TweenAlpha>(Sprite(text, "NextPage", "next").gameObject, null, null);
			Button(text, "TalkNext", talk, "PushNextButton");
			Button(text, "TalkSkip", talk, "PushSkipButton");
			// Button returns the object, and AddComponent gives the sprite on it. The auto
			// button's image is the tapped object itself.
			talk.autoButtonImage = Button(text, "TalkAuto", talk, "PushAutoButton").AddComponent<UISprite>();
			talk.autoButtonImage.spriteName = "autoB";
			Button(text, "TalkBack", talk, "BackPageButton");
			talk.voiceSprite = Sprite(text, "Voice", "voice_off");
			talk.voiceAnim = Fill(Add<TalkVoiceAnim>(text, "VoiceAnim"));
			talk.homeButton = Button(panel, "TalkHome", talk, "PushHomeButton");

			// 分岐の選択肢
			talk.windowLayer = Go(panel, "WindowLayer");
			TalkSelectWindow select = talk.window = Add<TalkSelectWindow>(talk.windowLayer, "SelectWindow");
			select.bg = Tween<TweenAlpha>(Sprite(select.gameObject, "SelectBg", "black").gameObject, null, null);
			select.popup = Add<UISprite>(select.gameObject, "SelectPopup").gameObject;
			select.popupScale = Tween<TweenScale>(select.popup, select, "FinishTween");
			select.popupAlpha = Tween<TweenAlpha>(select.popup, null, null);
			select.upButton = Choice(select.popup, "SelectUp", select, "PushUpSelect");
			select.downButton = Choice(select.popup, "SelectDown", select, "PushDownSelect");
			select.imageObject = Add<UISprite>(select.gameObject, "SelectImage").gameObject;
			select.imageAlpha = Tween<TweenAlpha>(select.imageObject, null, null);

			talk.fadeLayer = Go(panel, "FadeLayer");
			talk.fade = Add<TalkFade>(talk.fadeLayer, "Fade");
			talk.fade.texture = talk.fade.gameObject.AddComponent<UITexture>();
			talk.fade.alpha = Tween<TweenAlpha>(talk.fade.gameObject, talk.fade, "FinishFade");

			// 開始・終了ウィンドウ: tapped to close unless they close by themselves
			talk.sceneLayer = Go(panel, "SceneLayer");
			TalkScene scene = talk.scene = Add<TalkScene>(talk.sceneLayer, "Scene");
			// Index 0 is the begin window and 1 the end window. Each one is a tappable sprite with
			// an alpha tween reporting FinishTween, and a label such as "BeginWindowLabel".
			string[] names = { "BeginWindow", "EndWindow" };
			scene.window = new TweenAlpha[2];
			scene.messageLabel = new UILabel[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject sw = Button(scene.gameObject, names[i], scene, "OnTouch");
				sw.AddComponent<UISprite>();
				scene.window[i] = Tween<TweenAlpha>(sw, scene, "FinishTween");
				scene.messageLabel[i] = Label(sw, names[i] + "Label", "");
			}

			talk.tutorialLayer = Go(panel, "TutorialLayer");
			TalkTutorial tutorial = talk.tutorial = Add<TalkTutorial>(talk.tutorialLayer, "Tutorial");
			tutorial.bg = Tween<TweenAlpha>(Sprite(tutorial.gameObject, "TutorialBg", "black").gameObject, null, null);
			tutorial.popup1 = Button(tutorial.gameObject, "TutorialPopup1", tutorial, "OnTouch");
			tutorial.popup1.AddComponent<UISprite>();
			tutorial.popup1Scale = Tween<TweenScale>(tutorial.popup1, null, null);
			tutorial.popup1Alpha = Tween<TweenAlpha>(tutorial.popup1, tutorial, "TweenFinish");
			tutorial.image1 = Go(tutorial.popup1, "image1");
			tutorial.popup2 = Button(tutorial.gameObject, "TutorialPopup2", tutorial, "OnTouch");
			tutorial.popup2.AddComponent<UISprite>();
			tutorial.popup2Scale = Tween<TweenScale>(tutorial.popup2, null, null);
			tutorial.popup2Alpha = Tween<TweenAlpha>(tutorial.popup2, tutorial, "TweenFinish");
			tutorial.image2 = Go(tutorial.popup2, "image2");
			tutorial.image3 = Go(tutorial.popup2, "image3");

			// All three loading tweens (black, character and logo) report OnFinish to the same
			// LoadingWait.
			LoadingWait load = talk.loadWait = Add<LoadingWait>(panel, "LoadingWait");
			load.blackTexture = Add<UITexture>(load.gameObject, "LoadingBlack");
			load.blackTween = Tween<TweenAlpha>(load.blackTexture.gameObject, load, "OnFinish");
			load.charaTexture = Add<UITexture>(load.gameObject, "LoadingChara");
			load.charaTween = Tween<TweenAlpha>(load.charaTexture.gameObject, load, "OnFinish");
			load.logoTexture = Sprite(load.gameObject, "LoadingLogo", "loading");
			load.logoTween = Tween<TweenAlpha>(load.logoTexture.gameObject, load, "OnFinish");

			// The home window keeps a reference back to the talk script. Its scale tween has no
			// receiver.
			HomeWindow home = talk.homeWindow = Add<HomeWindow>(panel, "HomeWindow");
			home.talkMain = talk;
			home.popupScale = Tween<TweenScale>(home.gameObject, null, null);
			Button(home.gameObject, "HomeYes", home, "PushYesButton");
			Button(home.gameObject, "HomeNo", home, "PushNoButton");
			// Runs after every explicit reference, so only the talk fields still null get child
			// placeholders.
			Fill(talk);
		}

		// The minigame stand-in (stubs/MiniGame): which minigame, and its two ends.
		public static void MiniGame()
		{
			MiniGameMain game = Add<MiniGameMain>(null, "MiniGameRoot");
			game.typeLabel = Label(game.gameObject, "MiniGameType", "");
			Button(game.gameObject, "MiniGameWin", game, "Win");
			Button(game.gameObject, "MiniGameLose", game, "Lose");
		}

		static UIImageButton Choice(GameObject parent, string name, Component target, string fn)
		{
			GameObject go = Button(parent, name, target, fn);
			UIImageButton b = go.AddComponent<UIImageButton>();
			// The image button swaps a sprite on the tapped object itself, unlike Location, whose
			// sprite is a child.
			b.target = go.AddComponent<UISprite>();
			return b;
		}
	}
}
