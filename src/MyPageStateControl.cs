/*
 * Drives the my-page flow from the main story list to a date-spot selection screen, then through
 * modal panels (confirm, use star, buy star, add hearts, episode and substory confirm). These
 * panels spend hearts and stars from the shared game data and can end the scene into the talk
 * scene. Each panel opens through an openPopupStateN method that hides the others, disables the
 * location-select colliders and arms a small step machine. Update then runs PopupUpdate each
 * frame: it plays the chosen panel's mask fade and scale tweens, waits for both finish callbacks,
 * and keeps touch blocked on MyPageMain meanwhile. closePopup plays the same tweens in reverse for
 * the last opened panel and deactivates all panels once they finish.
 */
using UnityEngine;

public class MyPageStateControl : MonoBehaviour
{
	public MyPageMain myPageMain;
	public GameObject stateMain;
	public GameObject stateLocationSelect;
	public GameObject stateConfirmation;
	public GameObject stateUseStar;
	public GameObject stateBuyStar;
	public GameObject statePlusHeart;
	public GameObject statePlusHeartMax;
	public GameObject stateEpisodeConf;
	public GameObject stateSubstoryConf;

	public UILabel confirmLabel;
	/// <summary>
	/// 0 while the main list is shown, 1 while the location select screen is shown; gotoShop reads
	/// it to flag on MyPageMain that the shop was opened from location select.
	/// </summary>
	private int nowState;

	/// <summary>
	/// Seven slots per array, one per column of a SPOT_TABLE row; getbutton takes the slot button
	/// from B for spot ids 9 and up and from A otherwise, and changeDateSpotLabel hides all
	/// fourteen before showing the needed ones.
	/// </summary>
	public UIImageButton[] locationButtonA = new UIImageButton[7];
	public UIImageButton[] locationButtonB = new UIImageButton[7];
	/// <summary>
	/// Colliders under the location-select screen, cached in Start; every popup disables them so
	/// taps don't reach the screen behind, and closing or switching screens enables them again.
	/// </summary>
	public BoxCollider[] state1_boxColliderArray;

	/// <summary>
	/// Indexed directly by spot id 1 to 15, so entry 0 is only padding; nextStateConfirmation
	/// builds the confirmation text from it.
	/// </summary>
	public static string[] SPOT_NAME = {
		"",
		"房间","房间", "公园","公园",
		"动物园","游乐园","电影院","水族馆","河边","海",
		"咖啡厅","街上","商店街","神社","展望台"
	};
	
	/// <summary>
	/// Two sprites per spot id: index id*2 is the normal and hover sprite, id*2+1 the pressed and
	/// disabled sprite. For id 3 that is entries 6 and 7; entries 0 and 1 are never read because id
	/// 0 is skipped.
	/// </summary>
	private string[] SPRITE_NAME = {
		"Broom1","Broom2", "Broom1","Broom2","BroomB1","BroomB2",
		"Bpark1","Bpark2","BparkB1","BparkB2","Bzoo1","Bzoo2","Bland1","Bland2","Bcinema1","Bcinema2","Baqua1","Baqua2","Briver1","Briver2","Bsea1","Bsea2",
		"Bcafe1","Bcafe2","Bcity1","Bcity2","Bshop1","Bshop2","Bshrine1","Bshrine2","Bobser1","Bobser2"
	};

	/// <summary>
	/// Fifteen rows of seven, one row per story index 0 to 14 (StoryBoxMgr caps the story count at
	/// 14). Each value is a spot id 1 to 15 for a button slot, and 0 leaves that slot hidden; row 0
	/// (3, 15, 6) shows three buttons.
	/// </summary>
	private int[] SPOT_TABLE = {
		3,15,6,0,0,0,0,
		3,7,9,0,0,0,0,
		12,6,11,0,0,0,0,
		13,14,5,10,0,0,0,
		9,1,15,8,0,0,0,
		3,6,7,12,11,0,0,
		10,8,5,6,14,0,0,
		1,15,13,14,3,0,0,
		5,6,12,9,2,0,0,
		11,7,13,1,10,15,0,
		1,3,4,8,7,5,0,
		2,3,9,11,6,15,0,
		1,14,2,10,4,13,0,
		9,12,4,2,11,15,6,
		4,7,8,2,10,14,13
	};


	//--------------------------------------------------

	void Start() {
		// GetComponentsInChildren skips inactive objects by default, so this holds whichever
		// children are active when Start runs, before the SetActive calls below.
		state1_boxColliderArray = stateLocationSelect.transform.GetComponentsInChildren<BoxCollider>();

		stateMain.transform.localPosition = new Vector3(0f, 0f, 0f);
		// The location select screen is parked at x 1000, off the main view, while staying active;
		// the screen switches both toggle it and move it between 0 and 1000.
		stateLocationSelect.transform.localPosition = new Vector3(1000f, 0f, 0f);
		stateConfirmation.transform.localPosition = new Vector3(0f, 0f, 0f);
		stateUseStar.transform.localPosition = new Vector3(0f, 0f, 0f);
		stateBuyStar.transform.localPosition = new Vector3(0f, 0f, 0f);
		statePlusHeart.transform.localPosition = new Vector3(0f, 0f, 0f);
		statePlusHeartMax.transform.localPosition = new Vector3(0f, 0f, 0f);
		stateEpisodeConf.transform.localPosition = new Vector3(0f, 0f, 0f);
		stateSubstoryConf.transform.localPosition = new Vector3(0f, 0f, 0f);

		// Rewinds each panel's fade and scale tween; PopupUpdate later sets their ranges and plays
		// them.
		pp2_mask.Reset();
		pp2_scale.Reset();
		pp3_mask.Reset();
		pp3_scale.Reset();
		pp4_mask.Reset();
		pp4_scale.Reset();
		pp5_mask.Reset();
		pp5_scale.Reset();
		pp6_mask.Reset();
		pp6_scale.Reset();
		pp7_mask.Reset();
		pp7_scale.Reset();
		pp8_mask.Reset();
		pp8_scale.Reset();

		stateMain.SetActive(true);
		stateLocationSelect.SetActive(true);
		stateConfirmation.SetActive(false);
		stateUseStar.SetActive(false);
		stateBuyStar.SetActive(false);
		statePlusHeart.SetActive(false);
		statePlusHeartMax.SetActive(false);
		stateEpisodeConf.SetActive(false);
		stateSubstoryConf.SetActive(false);
	}


	void Update() {
		// PopupUpdate advances the panel animation one step per frame and returns true whenever
		// any popup step is set, including the fully open step 102.
		if (PopupUpdate() == true)
		{
			return;
		}
	}

	//--------------------------------------------------

	public void CloseLocationSelect() {
		myPageMain.pushMainReturn();
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_021);
	}

	public void backStateMain() {
		// Closing plays the current panel's tweens in reverse; the tutorial is then advanced
		// through MyPageMain.
		closePopup();
		myPageMain.TouchNextActionTutorial();
	}


	public void nextStateMainSelect() {
		// Drops any open panel at once, without running the close animation.
		CutPopup();
		nowState = 0;

		stateLocationSelect.SetActive(false);
		stateLocationSelect.transform.localPosition = new Vector3(1000f, 0f, 0f);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = true;
		}

		stateMain.SetActive(true);
		stateMain.transform.localPosition = new Vector3(0f, 0f, 0f);
	}


	public void nextStateLocationSelect(GameObject obj) {
		// The tapped button sits two levels under its StoryCell. When that cell is found, its
		// index becomes the shared storyCount that picks the SPOT_TABLE row, and the buttons are
		// rebuilt for it.
		var s_cell = obj.transform.parent.parent.gameObject.GetComponent<StoryCell>();
		if (s_cell) {
			GameMgrSingleton<GameMgr>.Instance.gameData.storyCount = s_cell.index;
			changeDateSpotLabel(s_cell.index);
		}

		nowState = 1;

		stateMain.SetActive(false);
		stateMain.transform.localPosition = new Vector3(1000f, 0f, 0f);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = true;
		}

		stateLocationSelect.SetActive(true);
		stateLocationSelect.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	public void nextStateConfirmation(GameObject obj) {
		var loc_but = obj.GetComponent<MyPageLocationButton>();
		if (loc_but) {
			// The row is storyCount and the column is the button slot. Example: storyCount 1 and
			// slot 2 read SPOT_TABLE[9], which is spot 9, so location is stored as 8 (zero-based)
			// and the label uses SPOT_NAME[9].
			int spot_id = SPOT_TABLE[GameMgrSingleton<GameMgr>.Instance.gameData.storyCount * 7 + loc_but.index];
			GameMgrSingleton<GameMgr>.Instance.gameData.location = spot_id - 1;

			string nstr = SPOT_NAME[spot_id]+"要去吗？";
			confirmLabel.text = nstr+"\0\0\0";
		}


		// Opened even when the object has no MyPageLocationButton, leaving the label and location
		// as they were.
		openPopupState2();
		
		myPageMain.TouchNextActionTutorial();
	}


	public void nextStateDateOrUseStar() {
		// At least one heart is needed to start a date, otherwise the use-star panel opens
		// instead; the heart is taken before the date type is checked.
		if (GameMgrSingleton<GameMgr>.Instance.gameData.heartCount > 0) {
			myPageMain.SetTouchBlock();
			SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_008);

			GameMgrSingleton<GameMgr>.Instance.gameData.heartCount--;
			// datetype picks the talk. 0 is a spot date using the storyCount set on location
			// select; 1 is an episode whose StoryCell is two levels above episodeobj; 2 is a
			// substory whose StoryCell is on substoryobj itself. Each sets talkType and storyCount
			// before EndScene moves to the TALK scene.
			switch (myPageMain.datetype) {
			case 0:
				if (KSStaticData.check_comm_enable ()) {
					SingletonMonoBehaviour<CommMgr>.Instance.setUserStatus (CommMgr.USER_STATUS_ACTION.HEART_DECREASE_DATE);
				}
				
				GameMgrSingleton<GameMgr>.Instance.gameData.isPause = false;
				GameMgrSingleton<GameMgr>.Instance.gameData.talkType = 0;
				GameMgrSingleton<GameMgr>.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.TALK);
				break;
			case 1:
				if((myPageMain.episodeobj != null)) {
				if (KSStaticData.check_comm_enable ()) {
					SingletonMonoBehaviour<CommMgr>.Instance.setUserStatus (CommMgr.USER_STATUS_ACTION.HEART_DECREASE_DATE);
				}
				
					var s_cell = myPageMain.episodeobj.transform.parent.parent.gameObject.GetComponent<StoryCell>();
					GameMgrSingleton<GameMgr>.Instance.gameData.storyCount = s_cell.index;
					GameMgrSingleton<GameMgr>.Instance.gameData.talkType = 1;
					GameMgrSingleton<GameMgr>.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.TALK);
				}
				break;
			case 2:
				if (KSStaticData.check_comm_enable ()) {
					SingletonMonoBehaviour<CommMgr>.Instance.setUserStatus (CommMgr.USER_STATUS_ACTION.HEART_DECREASE_DATE);
				}

				var z_cell = myPageMain.substoryobj.transform.gameObject.GetComponent<StoryCell>();
				GameMgrSingleton<GameMgr>.Instance.gameData.storyCount = z_cell.index;
				GameMgrSingleton<GameMgr>.Instance.gameData.talkType = 2;
				GameMgrSingleton<GameMgr>.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.TALK);
				break;
			}
		}
		else {
			openPopupState3();
		}
	}


	public void nextStateDateOrBuyStar() {
		// Trades one star for six hearts, capped at 105, so 101 hearts become 105, not 107. Then
		// the confirm panel matching the date type reopens so the date can go ahead; with no
		// stars, the buy-star panel opens instead.
		if (GameMgrSingleton<GameMgr>.Instance.gameData.starCount > 0) {
			GameMgrSingleton<GameMgr>.Instance.gameData.starCount--;
			GameMgrSingleton<GameMgr>.Instance.gameData.heartCount+=6;
			if (GameMgrSingleton<GameMgr>.Instance.gameData.heartCount >= 105) {
				GameMgrSingleton<GameMgr>.Instance.gameData.heartCount = 105;
			}
			
			if (KSStaticData.check_comm_enable ()) {
				SingletonMonoBehaviour<CommMgr>.Instance.setUserStatus (CommMgr.USER_STATUS_ACTION.STAR_DECREASE_HEART);
			}
			
			switch (myPageMain.datetype) {
				case 0: openPopupState2(); break;
				case 1: openPopupState7(); break;
				case 2: openPopupState8(); break;
			}
		}
		else {
			openPopupState4();
		}
	}

	public void nextStatePlusHeart() {
		// Tutorial step 41 grants the hearts without spending a star.
		if (myPageMain.GetTutorialNum() != 41) {
			GameMgrSingleton<GameMgr>.Instance.gameData.starCount--;
		}
		// Same six-heart gain and 105 cap as nextStateDateOrBuyStar.
		GameMgrSingleton<GameMgr>.Instance.gameData.heartCount+=6;
		if (GameMgrSingleton<GameMgr>.Instance.gameData.heartCount >= 105) {
			GameMgrSingleton<GameMgr>.Instance.gameData.heartCount = 105;
		}
		
		if (KSStaticData.check_comm_enable ()) {
			SingletonMonoBehaviour<CommMgr>.Instance.setUserStatus (CommMgr.USER_STATUS_ACTION.STAR_DECREASE_HEART);
		}
		
		closePopup();

		myPageMain.SetTouchBlockOnce();
	}


	public void gotoShop() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);

		// MyPageMain gets the fshop2open flag only when the shop is opened from location select.
		if (nowState == 1) {
			myPageMain.fshop2open = true;
		}

		GameMgrSingleton<GameMgr>.Instance.gameData.buyStarFlag = true;
		SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.SHOP_STAR);
	}


	public void backStateDateOrUseStar() {
		openPopupState3();
	}

	//--------------------------------------------------

	private UIImageButton getbutton(int index, int spot) {
		// Spot ids 9 and up use the B button set, lower ids the A set, at the same slot index; row
		// 0 puts spot 3 in A slot 0 and spot 15 in B slot 1.
		if (spot >= 9) {
			return locationButtonB[index];
		}
		else {
			return locationButtonA[index];
		}
	}

	private void changeDateSpotLabel(int index) {
		// Each story owns seven consecutive SPOT_TABLE entries starting at index*7.
		int ptr = index * 7;
		int sp0 = SPOT_TABLE[ptr];
		int sp1 = SPOT_TABLE[ptr+1];
		int sp2 = SPOT_TABLE[ptr+2];
		int sp3 = SPOT_TABLE[ptr+3];
		int sp4 = SPOT_TABLE[ptr+4];
		int sp5 = SPOT_TABLE[ptr+5];
		int sp6 = SPOT_TABLE[ptr+6];
		
		// All fourteen slot buttons are hidden first, so slots from a previous story don't stay
		// visible when the new row has fewer spots.
		for (int a=0; a<locationButtonA.Length; a++) {
			locationButtonA[a].gameObject.SetActive(false);
		}
		for (int a=0; a<locationButtonB.Length; a++) {
			locationButtonB[a].gameObject.SetActive(false);
		}
		
		UIImageButton button = null;
		// Each non-zero slot shows one button whose four state sprites and current sprite come
		// from SPRITE_NAME at sp*2 and sp*2+1; the same block repeats for slots 1 to 6.
		if (sp0 > 0) {
			button = getbutton(0, sp0);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp0*2];
			button.hoverSprite = SPRITE_NAME[sp0*2];
			button.pressedSprite = SPRITE_NAME[sp0*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp0*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp0*2];
		}
		if (sp1 > 0) {
			button = getbutton(1, sp1);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp1*2];
			button.hoverSprite = SPRITE_NAME[sp1*2];
			button.pressedSprite = SPRITE_NAME[sp1*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp1*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp1*2];
		}
		if (sp2 > 0) {
			button = getbutton(2, sp2);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp2*2];
			button.hoverSprite = SPRITE_NAME[sp2*2];
			button.pressedSprite = SPRITE_NAME[sp2*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp2*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp2*2];
		}
		if (sp3 > 0) {
			button = getbutton(3, sp3);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp3*2];
			button.hoverSprite = SPRITE_NAME[sp3*2];
			button.pressedSprite = SPRITE_NAME[sp3*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp3*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp3*2];
		}
		if (sp4 > 0) {
			button = getbutton(4, sp4);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp4*2];
			button.hoverSprite = SPRITE_NAME[sp4*2];
			button.pressedSprite = SPRITE_NAME[sp4*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp4*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp4*2];
		}
		if (sp5 > 0) {
			button = getbutton(5, sp5);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp5*2];
			button.hoverSprite = SPRITE_NAME[sp5*2];
			button.pressedSprite = SPRITE_NAME[sp5*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp5*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp5*2];
		}
		if (sp6 > 0) {
			button = getbutton(6, sp6);
			button.gameObject.SetActive(true);
			button.normalSprite = SPRITE_NAME[sp6*2];
			button.hoverSprite = SPRITE_NAME[sp6*2];
			button.pressedSprite = SPRITE_NAME[sp6*2 + 1];
			button.disabledSprite = SPRITE_NAME[sp6*2 + 1];
			button.target.spriteName = SPRITE_NAME[sp6*2];
		}
	}


	//--------------------------------------------------

	public void closePopup() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_021);

		// Location-select colliders come back at once, while the panel is still animating closed;
		// PopupUpdate keeps MyPageMain's touch block set during that time.
		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = true;
		}

		// pptype still holds the last opened panel number, so the same tween pair is played in
		// reverse.
		ClosePopup(pptype);
	}


	public void openPopupState2() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		// Each openPopupStateN hides every panel, shows only its own, disables the location-select
		// colliders and arms step 100 with its number; the animation starts on the next Update.
		CutPopup();
		stateConfirmation.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(2);
	}


	public void openPopupState3() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		CutPopup();
		stateUseStar.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(3);
	}


	public void openPopupState4() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		CutPopup();
		stateBuyStar.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(4);
	}

	public void openPopupState5() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		CutPopup();
		statePlusHeart.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(5);
	}

	public void openPopupState6() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		CutPopup();
		statePlusHeartMax.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(6);
	}

	public void openPopupState7() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		CutPopup();
		stateEpisodeConf.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(7);
	}

	public void openPopupState8() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);

		CutPopup();
		stateSubstoryConf.SetActive(true);

		foreach (var collider in state1_boxColliderArray) {
			collider.enabled = false;
		}

		OpenPopup(8);
	}


	//--------ポップアップ------------------------------

	/// <summary>
	/// ポップアップの表示・非表示
	/// </summary>
	private int pptype;
	/// <summary>
	/// Step of the popup animation: 0 idle, 100 and 101 opening, 102 fully open, 110 and 111
	/// closing, then back to 0.
	/// </summary>
	private int ppstep;
	/// <summary>
	/// Set by finishPopupMask and finishPopupScale; steps 101 and 111 wait until both are true.
	/// </summary>
	private bool ppendmask;
	private bool ppendscale;
	private TweenAlpha ppmask;		//mask暗転の動きを制御
	private TweenScale ppscale;	//拡大縮小の動きを制御

	public TweenAlpha pp2_mask;
	public TweenScale pp2_scale;

	public TweenAlpha pp3_mask;
	public TweenScale pp3_scale;

	public TweenAlpha pp4_mask;
	public TweenScale pp4_scale;

	public TweenAlpha pp5_mask;
	public TweenScale pp5_scale;

	public TweenAlpha pp6_mask;
	public TweenScale pp6_scale;

	public TweenAlpha pp7_mask;
	public TweenScale pp7_scale;

	public TweenAlpha pp8_mask;
	public TweenScale pp8_scale;


	/// <summary>
	/// 全てのポップアップを破棄
	/// </summary>
	public void CutPopup() {
		stateConfirmation.SetActive(false);
		stateUseStar.SetActive(false);
		stateBuyStar.SetActive(false);
		statePlusHeart.SetActive(false);
		statePlusHeartMax.SetActive(false);
		stateEpisodeConf.SetActive(false);
		stateSubstoryConf.SetActive(false);
	}

	/// <summary>
	/// ポップアップの拡大と暗転を設定
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetPopup(int num) {
		// Numbers outside 2 to 8 leave ppmask and ppscale unchanged, so they keep the last panel's
		// tweens.
		switch(num) {
		case 2:
			ppmask = pp2_mask;
			ppscale = pp2_scale;
			break;
		case 3:
			ppmask = pp3_mask;
			ppscale = pp3_scale;
			break;
		case 4:
			ppmask = pp4_mask;
			ppscale = pp4_scale;
			break;
		case 5:
			ppmask = pp5_mask;
			ppscale = pp5_scale;
			break;
		case 6:
			ppmask = pp6_mask;
			ppscale = pp6_scale;
			break;
		case 7:
			ppmask = pp7_mask;
			ppscale = pp7_scale;
			break;
		case 8:
			ppmask = pp8_mask;
			ppscale = pp8_scale;
			break;
		}
	}

	/// <summary>
	/// ポップアップを表示
	/// </summary>
	/// <param name="num">Number.</param>
	public void OpenPopup(int num) {
		SetPopup(num);
		pptype = num;
		ppstep = 100;
	}

	/// <summary>
	/// ポップアップを閉じる
	/// </summary>
	/// <param name="num">Number.</param>
	public void ClosePopup(int num) {
		SetPopup(num);
		pptype = num;
		ppstep = 110;
	}

	public void finishPopupScale() {
		ppendscale = true;
	}

	public void finishPopupMask() {
		ppendmask = true;
	}

	public bool IsOpenedPopup() {
		// True only after both opening tweens have finished and touch is unblocked, not while
		// opening or closing.
		if (ppstep == 102) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// ポップアップの表示・非表示を制御
	/// </summary>
	/// <returns><c>true</c>, if update was popuped, <c>false</c> otherwise.</returns>
	private bool PopupUpdate() {
		// Zero means idle, the only case in which this returns false.
		if (ppstep <= 0) {
			return false;
		}

		switch(ppstep) {
		case 100:
			// Touch stays blocked from here until both opening tweens report finish in step 101.
			myPageMain.SetTouchBlock();
			myPageMain.OpenPopup();

			//mask暗転の初期化・開始
			ppmask.from = 0f;
			// Background fades from 0 to 0.4 alpha while the panel grows from zero to full scale,
			// both over 0.3 seconds.
			ppmask.to = 0.4f;
			ppmask.Reset();
			ppmask.Play();
			ppmask.duration = 0.3f;
			ppendmask = false;

			//拡大の初期化・開始
			ppscale.from = new Vector3(0f, 0f, 0f);
			ppscale.to = new Vector3(1f, 1f, 1f);
			ppscale.Reset();
			ppscale.Play();
			ppscale.duration = 0.3f;
			ppendscale = false;

			ppstep = 101;
			break;

		case 101:
			// Waits across frames until both callbacks have fired; the step then rests at 102
			// until ClosePopup.
			if (ppendmask) {
				if (ppendscale) {
					myPageMain.CutTouchBlock();
					ppstep = 102;
				}
			}
			break;

		case 110:
			myPageMain.SetTouchBlock();
			
			//mask暗転の初期化・終了
			ppmask.from = 0.4f;
			ppmask.to = 0f;
			ppmask.Reset();
			ppmask.Play();
			ppmask.duration = 0.3f;
			ppendmask = false;

			//拡大の初期化・終了
			ppscale.from = new Vector3(1f, 1f, 1f);
			ppscale.to = new Vector3(0f, 0f, 0f);
			ppscale.Reset();
			ppscale.Play();
			ppscale.duration = 0.3f;
			ppendscale = false;

			ppstep = 111;
			break;

		case 111:
			if (!ppendmask) {
				break;
			}
			if (!ppendscale) {
				break;
			}
			// Panels are deactivated only after both closing tweens finish, so the fade and shrink
			// stay visible.
			stateConfirmation.SetActive(false);
			stateUseStar.SetActive(false);
			stateBuyStar.SetActive(false);
			statePlusHeart.SetActive(false);
			statePlusHeartMax.SetActive(false);
			stateEpisodeConf.SetActive(false);
			stateSubstoryConf.SetActive(false);
			
			myPageMain.CutTouchBlock();
			myPageMain.ClosedPopup();
			
			// Back to idle; PopupUpdate returns false from the next frame.
			ppstep = 0;
			break;
		}

		return true;
	}
}
