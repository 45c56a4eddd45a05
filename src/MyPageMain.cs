/*
 * Runs the my-page screen as a MonoBehaviour. Start loads the BGM group and the background texture
 * in coroutines, creates the info-window and tutorial prefabs under the "Panel" object, and raises
 * an opening mask. Update then drives three step machines in priority order: the mask (waits for
 * loading, resets story cells, runs the login check, fades out), the fade used for screen changes,
 * and the main step machine. The main machine handles the login popup, info windows raised by the
 * gameData LF_ flag arrays, tweets, the four tutorials and the reward check before it enables
 * input. Button handlers and tween, popup and comm callbacks mostly just set fields such as
 * fadestep, tutorialnum or an end flag, which the machines poll on later frames.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Inspector-assigned references below are used directly with no null checks, so each one that a
/// method touches must be set on the scene object.
/// </summary>
public class MyPageMain : MonoBehaviour
{
    public GameObject mainLayer;

    /// <summary>
    /// Input blocker: SetTouchBlock activates this object and CutTouchBlock deactivates it, so its
    /// active state is what stops taps while a sequence runs.
    /// </summary>
    public GameObject touchblock;

    /// <summary>
    /// Parent of the StoryCell components; UpdateMask resets each cell once loading ends, and step
    /// 2002 scans them for a cell whose substory can open.
    /// </summary>
    public GameObject liststorygrid;
    /// <summary>
    /// Colliders switched together by layerControl: all enabled for index 0, all disabled for any
    /// other index.
    /// </summary>
    public BoxCollider[] boxColliderArray;
    public GameObject ListStory;
    /// <summary>
    /// Holds the MyPageStateControl that this class asks whether a popup is open and tells to
    /// change state or open popups.
    /// </summary>
    public GameObject StateRoot;
    /// <summary>
    /// Shown again by SetStateMain when a popup is removed and hidden by CutStateMain when the
    /// album, item, menu or shop button opens a popup.
    /// </summary>
    public GameObject StateMain;

    /// <summary>
    /// Reset when the mask finishes loading and whenever a popup is removed; its active state
    /// follows layerControl, and ResetCollider is called before the login popup and after a
    /// substory opening.
    /// </summary>
    public StoryBoxMgr storyboxmgr;

    /// <summary>
    /// Cleared by step 500 just before the reward check, set by OnCommFinished; step 501 holds the
    /// main machine until it is true.
    /// </summary>
    bool fendcomm = false;

    /// <summary>
    /// Extra cover shown from main step 10 while the login popup is up and hidden again at step 15.
    /// </summary>
    public GameObject mask_login;
    /// <summary>
    /// Opening cover; it is active from InitMask and its TweenAlpha fades it from 1 to 0 at
    /// maskstep 210 before it is hidden at maskstep 212.
    /// </summary>
    public GameObject mask;
    /// <summary>
    /// Position in UpdateMask's sequence; -1 means the opening is over and UpdateMask returns false
    /// from then on.
    /// </summary>
    int maskstep;
    /// <summary>
    /// Set by MaskFadeEnd and polled at maskstep 211 to know the mask fade has ended.
    /// </summary>
    bool maskEndFlag;

    /// <summary>
    /// One alpha tween serves both screen transitions; FadeOut plays it 0 to 1, FadeIn 1 to 0, and
    /// FadeEnd sets fadeEndFlag.
    /// </summary>
    public TweenAlpha fade;
    /// <summary>
    /// 0 or less means no transition; 10 to 12 is the fade into location select, 20 to 22 the fade
    /// back to the main select.
    /// </summary>
    int fadestep = 0;
    bool fadeEndFlag = false;
    /// <summary>
    /// Object passed to pushDateButton, kept here until fadestep 11 hands it to
    /// nextStateLocationSelect.
    /// </summary>
    GameObject temp;

    //背景
    public UITexture ABTex00;
    public UITexture ABTex01;
    public UITexture ABTex02;

    /// <summary>
    /// Set by step 100 to the index of the last LF_subepisode entry it moved from 1 to 2.
    /// </summary>
    int chkstoryidx = 0;

    //情報画面
    GameObject infowndmain;
    //parameter
    int infowndnum = -1;

    //ハートプラス
    public TweenScale heartscale;
    /// <summary>
    /// Both labels receive the same remaining-friendship number in pushHeartButton.
    /// </summary>
    public UILabel resscoreLabel;
    public UILabel resscoreLabel2;
    /// <summary>
    /// pushHeartButton shows root 1 only while the tapped cell is the current episode and its
    /// friendship is below the maximum; otherwise it shows root 2.
    /// </summary>
    public GameObject heartplusRoot1;
    public GameObject heartplusRoot2;
    /// <summary>
    /// Heart dialog root, hidden at Start and shown and scaled in by pushHeartButton.
    /// </summary>
    public GameObject heartdialogRoot;
    /// <summary>
    /// Fill set by pushHeartButton to friendshipNowCount divided by friendshipMaxCount, or 1 when
    /// root 2 is shown.
    /// </summary>
    public UISprite heartmeter;
    /// <summary>
    /// Heart dialog phase: 0 while it scales in, 1 once open and closable, 2 while it scales out;
    /// endHeartDialogScale and closeHeartDialog move it forward.
    /// </summary>
    public int heartdialogstep;
    public GameObject LocationYesButton;
    /// <summary>
    /// The four "No" colliders and their sprites are disabled and tinted to half grey as tutorials
    /// pass, and InitTutorial re-enables and whitens all of them each time the scene starts.
    /// </summary>
    public BoxCollider LocationNoButton;
    public BoxCollider HeartPlusNoButton;
    public BoxCollider EpisodeNoButton;
    public BoxCollider SubstoryNoButton;
    public UISprite LocationNoSprite;
    public UISprite HeartPlusNoSprite;
    public UISprite EpisodeNoSprite;
    public UISprite SubstoryNoSprite;
    /// <summary>
    /// Swapped at step 14010 so message 2 shows during the heart tutorial, and swapped back at step
    /// 15000.
    /// </summary>
    public GameObject HeartPlusMessage1;
    public GameObject HeartPlusMessage2;

    //チュートリアル
    GameObject tutorialmain;
    /// <summary>
    /// Tutorial progress counter, -1 when no tutorial is waiting. Values 1 to 5 belong to the first
    /// tutorial, 20/21, 30/31 and 40/41 to the later ones; TouchNextActionTutorial, UpdateFade and
    /// pushPlusHeartButton advance it and the tutorial steps wait on it.
    /// </summary>
    int tutorialnum = -1;
    /// <summary>
    /// Cell whose substory opening is shown at step 2100; null means none is pending. It is kept
    /// after the opening so step 13002 can call CutTutorial on it.
    /// </summary>
    StoryCell storycell = null;

    /// <summary>
    /// Main step machine state read by Update; the 9001 to 9004 values are shared wait states that
    /// return to nextstep.
    /// </summary>
    int step;
    int count;
    /// <summary>
    /// Step that the 9001 to 9004 wait states jump to when their wait ends; set with step by the
    /// set_tutorial_ helpers.
    /// </summary>
    int nextstep;

    /// <summary>
    /// Public shop flags; OnPopupRemoveEvent checks them when a popup goes away to decide whether
    /// to reopen the heart check or step the state back.
    /// </summary>
    public bool fshop2open;
    public bool fshop3open;

    /// <summary>
    /// Album and option popups requested through gameData scene-change flags; they are reopened
    /// after the login check and make step 101 park at 999.
    /// </summary>
    bool falbumopen;
    bool foptionopen;
    /// <summary>
    /// True while the login popup from step 10 is open; OnPopupRemoveEvent clears it, which lets
    /// step 11 continue.
    /// </summary>
    bool floginopen;
    /// <summary>
    /// Set when LoginMgr reports a dialog is needed; main step 0 then routes to the login popup at
    /// step 10.
    /// </summary>
    bool flogincheck;
    /// <summary>
    /// Set when an info window is shown at step 2000; step 1000 saves game data once, if comm is
    /// enabled, and clears it.
    /// </summary>
    bool fsavecheck;

    /// <summary>
    /// Marks that the touch block came from SetTouchBlockOnce, so that CutTouchBlockOnce (called
    /// from ClosedPopup) lifts only that block.
    /// </summary>
    bool foncetouchblockFlag = false;

    //bgm
    bool soundLoadFlag = true;

    //bg
    bool textureLoadFlag = true;
    
    //デート先
    static int selectepisodenum = 0;

    /// <summary>
    /// Set to 0 by pushDateButton, 1 by pushEpisodeButton and 2 by pushSubstoryButton, each of
    /// which also clears the other object field.
    /// </summary>
    public int datetype = 0; // 0date 1episode 2substory
    /// <summary>
    /// Button object from pushEpisodeButton or pushSubstoryButton; each push nulls both fields
    /// first, so at most one of them is set.
    /// </summary>
    public GameObject episodeobj = null;
    public GameObject substoryobj = null;

    //エンディング１ツイート
    public int tweettype = 0; // 0no 1epi clear 2ending1
    /// <summary>
    /// Coroutine started by Start. It launches the BGM group load as a separate coroutine and polls
    /// IsEndLoad each frame instead of yielding on it, then plays the BGM and clears soundLoadFlag,
    /// which maskstep 1 waits on.
    /// </summary>
    System.Collections.IEnumerator InitSound()
    {
        // Set again here so that maskstep 1 keeps waiting even if the flag was cleared by an
        // earlier run.
        soundLoadFlag = true;

        StartCoroutine(SingletonMonoBehaviour<SoundMgr>.Instance.AddGroup(SoundGroupID.BGM_006));
        while (SingletonMonoBehaviour<SoundMgr>.Instance.IsEndLoad() == false)
        {
            yield return null;
        }
        SingletonMonoBehaviour<SoundMgr>.Instance.playBGM(GameSoundID.BGM_006);

        soundLoadFlag = false;
    }
    /// <summary>
    /// Called from OnDestroy; the instance check returns early when SoundMgr no longer exists, so
    /// neither stop nor group removal is attempted then.
    /// </summary>
    void ReleaseSound()
    {
        if (SingletonMonoBehaviour<SoundMgr>.IsInstance() == false)
        {
            return;
        }
        SingletonMonoBehaviour<SoundMgr>.Instance.stopBGM();
        SingletonMonoBehaviour<SoundMgr>.Instance.RemoveGroup(SoundGroupID.BGM_006);
    }

    /// <summary>
    /// Coroutine started by Start; textureLoadFlag stays true until the bundle coroutine has ended,
    /// and maskstep 1 waits on it.
    /// </summary>
    System.Collections.IEnumerator InitTexture()
    {
        textureLoadFlag = true;
        // Waits for the bundle load to end (texture set, or the error dialog shown).
        yield return StartCoroutine(GameMgrSingleton<GameMgr>.Instance.setTextureFromAssetBundle(ABTex00, "BG"));

        while (ABTex00 == null)
        {
            yield return null;
        }

        // Clearing this lets maskstep 1 go on, provided soundLoadFlag is clear as well.
        textureLoadFlag = false;
    }
    /// <summary>
    /// Destroys only ABTex00's mainTexture; the second argument of DestroyImmediate allows
    /// destroying an asset, not just a scene object.
    /// </summary>
    void ReleaseTexture()
    {
        DestroyImmediate(ABTex00.mainTexture, true);
    }

    /// <summary>
    /// selectepisodenum is static, so the value survives when this component is destroyed and a new
    /// MyPageMain starts; steps 2000 and 2001 read it after an episode clear.
    /// </summary>
    public int GetSelectEpisodeNum()
    {
        Debug.Log("xxxxx GetSelectEpisodeNum = " + selectepisodenum);
        return selectepisodenum;
    }
    /// <summary>
    /// Stored by pushDateButton and pushEpisodeButton, and reset to 0 by maskstep 99 on the
    /// tutorial path.
    /// </summary>
    public void SetSelectEpisodeNum(int epnum)
    {
        selectepisodenum = epnum;
        Debug.Log("xxxxx SetSelectEpisodeNum = " + selectepisodenum);
    }

    /// <summary>
    /// Called from Start after both load coroutines have started; shows the mask, clears the login
    /// flags and disables the collider layer until the main machine enables it again.
    /// </summary>
    void InitMask()
    {
        maskstep = 0;
        maskEndFlag = false;
        mask.SetActive(true);

        floginopen = false;
        flogincheck = false;

        layerControl(1);
    }

    //重複安置対策
    public void SetTouchBlockOnce()
    {
        // Records that this block must be lifted by CutTouchBlockOnce, which ClosedPopup calls.
        foncetouchblockFlag = true;

        SetTouchBlock();
    }

    public void CutTouchBlockOnce()
    {
        // Without the flag nothing happens, so a popup close that followed no SetTouchBlockOnce
        // leaves any other touch block in place.
        if (foncetouchblockFlag == true)
        {
            foncetouchblockFlag = false;

            CutTouchBlock();
        }
    }

    /// <summary>
    /// Returns true while the opening sequence runs, which makes Update skip the fade and main
    /// machines; once maskstep is -1 it returns false on every later call.
    /// </summary>
    bool UpdateMask()
    {
        if (maskstep < 0)
        {
            return false;
        }
        switch (maskstep)
        {
            // First frame: block touches and disable colliders before anything else can be tapped.
            case 0:
                SetTouchBlock();

                layerControl(1);

                maskstep = 1;
                break;
            // Waits, re-checking each frame, until both the sound and the texture coroutines have
            // cleared their flags.
            case 1:
                if (soundLoadFlag == true)
                {
                    break;
                }
                if (textureLoadFlag == true)
                {
                    break;
                }
                //storyboxmgr reset
                storyboxmgr.Reset();

                // A positive album or option scene-change flag in gameData marks that popup for
                // reopening after the login check, at maskstep 101 or at main step 15 if a login
                // dialog is pending.
                if (GameMgrSingleton<GameMgr>.Instance.gameData.albumSceneChangeFlag > 0)
                {
                    falbumopen = true;
                }
                if (GameMgrSingleton<GameMgr>.Instance.gameData.optionSceneChangeFlag > 0)
                {
                    foptionopen = true;
                }
                //tutorialcheck
                TutorialID tutoid = GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag();

                // Every StoryCell under the grid is reset once the assets are loaded, before any
                // info window or tutorial uses them.
                StoryCell[] storycelllist = liststorygrid.transform.GetComponentsInChildren<StoryCell>();
                foreach (StoryCell cell in storycelllist)
                {
                    cell.reset();
                }

                bool ftuto = false;
                // TutorialID values are compared by their enum order, so any flag up to and
                // including TUTORIAL_MYPAGE_04 counts as still in the tutorial.
                if (tutoid <= TutorialID.TUTORIAL_MYPAGE_04)
                {
                    ftuto = true;
                }

                if (ftuto == true)
                {
                    // Tutorial path: the login check at 100 is skipped; step 15012 runs it instead
                    // once the heart tutorial ends.
                    maskstep = 99;
                }
                else
                {
                    maskstep = 100;
                }
                break;
            case 99:
                // Resets the static selected episode to 0 for the tutorial run.
                SetSelectEpisodeNum(0);

                maskstep = 200;
                break;
            case 100:
                Debug.Log("xxxxx login CheckStart");
                // Starts the login check; maskstep 101 polls IsEnd on later frames.
                SingletonMonoBehaviour<LoginMgr>.Instance.CheckStart();

                maskstep = 101;
                break;
            case 101:
                if (SingletonMonoBehaviour<LoginMgr>.Instance.IsEnd() == false)
                {
                    break;
                }

                // When a login dialog is pending, flogincheck sends main step 0 to the login
                // popup, and the album or option popup waits for main step 15.
                if (SingletonMonoBehaviour<LoginMgr>.Instance.IsDialog() == true)
                {
                    flogincheck = true;
                    maskstep = 200;
                    break;
                }

                if (falbumopen == true)
                {
                    SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.ALBUM);
                }
                if (foptionopen == true)
                {
                    SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.OPTION);
                }

                maskstep = 200;
                break;
            case 200:
                // Passes through one extra frame before the mask fade begins.
                maskstep = 210;
                break;


            case 210:
                {
                    // Fades the mask from opaque to clear over half a second; Reset restarts the
                    // tween from its from value before Play.
                    TweenAlpha alpha = mask.GetComponent<TweenAlpha>();
                    maskEndFlag = false;
                    alpha.duration = 0.5f;
                    alpha.from = 1f;
                    alpha.to = 0f;
                    alpha.Reset();
                    alpha.Play();
                    maskstep = 211;
                    break;
                }
            case 211:
                // MaskFadeEnd sets maskEndFlag; until then this case runs again each frame.
                if (maskEndFlag == true)
                {
                    maskstep = 212;
                }
                break;
            case 212:
                {
                    // Ends the opening: unblocks touch, hides the mask and stops UpdateMask with
                    // -1. Colliders stay disabled until main step 1000 calls layerControl(0).
                    CutTouchBlock();
                    mask.SetActive(false);
                    maskstep = -1;
                    // Starts the main step machine from its routing step.
                    step = 0;
                    fsavecheck = false;
                    break;
                }
        }
        return true;
    }
    /// <summary>
    /// Sets maskEndFlag, which maskstep 211 polls.
    /// </summary>
    public void MaskFadeEnd()
    {
        maskEndFlag = true;
    }

    // Use this for initialization
    void Start()
    {
        // Scene and talk setup on GameMgr run first, because the time part and friendship maximum
        // below are written into its gameData.
        GameMgrSingleton<GameMgr>.Instance.InitScene();
        GameMgrSingleton<GameMgr>.Instance.initTalk();

        GameMgrSingleton<GameMgr>.Instance.gameData.timePart = GameMgrSingleton<GameMgr>.Instance.getTimePart();

        // The friendship maximum depends on the current episodeCount; pushHeartButton reads it for
        // the remaining score and meter.
        GameMgrSingleton<GameMgr>.Instance.gameData.friendshipMaxCount = KSStaticData.get_story_friendship_max(GameMgrSingleton<GameMgr>.Instance.gameData.episodeCount);

        // Registers this component with PopupMgr as its listener.
        SingletonMonoBehaviour<PopupMgr>.Instance.SetListener(this);

        // Both loads run as coroutines so Start returns at once; UpdateMask holds the screen until
        // their flags clear.
        StartCoroutine(InitSound());
        StartCoroutine(InitTexture());
        // InitInfoWnd and InitTutorial must run before Update, which reads infowndmain and
        // tutorialmain.
        InitInfoWnd();
        InitTutorial();
        InitMask();
        InitFade();
        // The main machine starts at routing step 0 but is not reached until UpdateMask and
        // UpdateFade both return false.
        step = 0;

        tweettype = 0;

        falbumopen = false;
        foptionopen = false;
        floginopen = false;
        flogincheck = false;

        // The heart dialog stays hidden until pushHeartButton shows it.
        heartdialogRoot.SetActive(false);

        Debug.Log("xxxxx MyPageMain Start Finish");
    }
    // Update is called once per frame
    void Update()
    {
        // The mask sequence has priority, then a running fade; the main step machine below runs
        // only on frames where neither is active.
        if (UpdateMask())
        {
            return;
        }
        if (UpdateFade() == true)
        {
            return;
        }
        // Fetched every frame from the prefab created in InitInfoWnd; steps 2000 and 2001 use it.
        InfoWndMain infownd = infowndmain.GetComponent<InfoWndMain>();

        // Stays null when tutorialmain is missing; the 9001 to 9004 waits and the tutorial steps
        // call it without a null check.
        TutorialMain TutorialCltmain = null;
        if (tutorialmain != null)
        {
            TutorialCltmain = tutorialmain.GetComponent<TutorialMain>();
        }
        switch (step)
        {
            // Routing: a tutorial flag at or before STORY01_04, or equal to MYPAGE_02, EPISODE or
            // MYPAGE_04, goes to the tutorial dispatch at 200; otherwise a pending login goes to
            // 10, and everything else to the info-window check at 100.
            case 0:
                Debug.Log("xxxxx Check Tutorial");
                //status check
                if (System.Convert.ToInt32(GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag()) <= System.Convert.ToInt32(TutorialID.TUTORIAL_STORY01_04))
                {
                    step = 200;
                }
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_02)
                {
                    step = 200;
                }
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_EPISODE)
                {
                    step = 200;
                }
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_04)
                {
                    step = 200;
                }
                else if (flogincheck == true)
                {
                    step = 10;
                }

                else
                {
                    // Clears any pending cell so step 100 does not jump to a substory opening left
                    // from before.
                    storycell = null;

                    step = 100;
                }
                break;
            case 10:
                Debug.Log("xxxxx CallPopup LoginMain");
                //ログインを開始
                storyboxmgr.ResetCollider();
                SetTouchBlock();
                // OnPopupRemoveEvent clears floginopen when this popup is removed, which releases
                // step 11.
                floginopen = true;
                layerControl(1);
                mask_login.SetActive(true);
                SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.LOGIN_MAIN);
                step = 11;
                break;
            case 11:
                // Waits here each frame while the login popup is open.
                if (floginopen == true)
                {
                    break;
                }
                // If LoginMgr asks for a tweet, step 12 waits for TweetMgr to finish before the
                // login flow ends.
                if (SingletonMonoBehaviour<LoginMgr>.Instance.IsTweet() == true)
                {
                    step = 12;
                }
                else
                {
                    step = 15;
                }
                break;
            case 12:
                if (SingletonMonoBehaviour<TweetMgr>.Instance.IsEnd() == true)
                {
                    step = 15;
                }
                break;
            case 15:
                // Lifts the login block and cover, then opens the album or option popup that the
                // mask step left waiting.
                CutTouchBlock();
                mask_login.SetActive(false);
                Debug.Log("xxxxx finish LoginMain");

                if (falbumopen == true)
                {
                    SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.ALBUM);
                }
                if (foptionopen == true)
                {
                    SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.OPTION);
                }

                // The info-window check starts with no pending substory cell.
                storycell = null;

                step = 100;
                break;
            // Info-window check. Flag arrays are read in priority order: episode, substory, still,
            // all-substories-cleared, a pending substory cell, the two endings, a pending tweet.
            // The first hit moves to step 2000, and 2001 comes back here after the window closes,
            // so the loop repeats until nothing is left and step 101 is reached.
            case 100:
                ///infownd 
                {
                    bool ff = false;

                    // Stops at the first LF_episode entry of 1 (new episode, becomes 2, window 0)
                    // or 3 (episode cleared, becomes 4, window 3). Example: {2,3,1} stops at index
                    // 1, sets it to 4 and picks window 3.
                    for (int i = 0; i < GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode.Length; i++)
                    {
                        if (GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode[i] == 1)
                        {
                            GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode[i] = 2;
                            infowndnum = 0;
                            ff = true;
                            break;
                        }
                        else if (GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode[i] == 3)
                        {
                            GameMgrSingleton<GameMgr>.Instance.gameData.LF_episode[i] = 4;
                            infowndnum = 3;
                            ff = true;
                            break;
                        }
                    }
                    if (ff == true)
                    {
                        step = 2000;
                    }

                    else if (ff == false)
                    {
                        // Unlike the episode loop this one does not break, so every LF_subepisode
                        // entry of 1 becomes 2 in one pass and a single window 1 covers all of
                        // them.
                        for (int i = 0; i < GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode.Length; i++)
                        {
                            if (GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[i] == 1)
                            {
                                GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[i] = 2;
                                infowndnum = 1;
                                chkstoryidx = i;
                                ff = true;
                            }
                        }
                        if (ff == true)
                        {
                            step = 2000;
                        }
                        else if (ff == false)
                        {
                            // Every LF_still entry of 1 becomes 2 in one pass, shown by a single
                            // window 2.
                            for (int i = 0; i < GameMgrSingleton<GameMgr>.Instance.gameData.LF_still.Length; i++)
                            {
                                if (GameMgrSingleton<GameMgr>.Instance.gameData.LF_still[i] == 1)
                                {
                                    GameMgrSingleton<GameMgr>.Instance.gameData.LF_still[i] = 2;
                                    infowndnum = 2;
                                    ff = true;
                                }
                            }

                            if (ff == true)
                            {
                                step = 2000;
                            }
                            else if (ff == false)
                            {
                                // All-substories check: ff stays true only if LF_clear[0] is 0 and
                                // every LF_subepisode entry is 3. Example: {3,3,3} with
                                // LF_clear[0] 0 sets LF_clear[0] to 1 and picks window 4; with
                                // LF_clear[0] already 1 the check is false on every later pass.
                                ff = true;
                                if (GameMgrSingleton<GameMgr>.Instance.gameData.LF_clear[0] == 0)
                                {
                                    for (int i = 0; i < GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode.Length; i++)
                                    {
                                        if (GameMgrSingleton<GameMgr>.Instance.gameData.LF_subepisode[i] != 3)
                                        {
                                            ff = false;
                                        }
                                    }
                                }
                                else
                                {
                                    ff = false;
                                }
                                if (ff == true)
                                {
                                    GameMgrSingleton<GameMgr>.Instance.gameData.LF_clear[0] = 1;
                                    infowndnum = 4;
                                    step = 2000;
                                }
                                else
                                {
                                    // A cell found by step 2002 takes priority over the ending and
                                    // tweet checks.
                                    if (storycell != null)
                                    {
                                        step = 2100;
                                    }
                                    else
                                    {
                                        // An ending flag of 1 marks a first-time ending; it is set
                                        // to 2 so the window appears once. The first ending also
                                        // queues tweet type 2 for step 150.
                                        if (GameMgrSingleton<GameMgr>.Instance.gameData.isClearEndingFirst == 1)
                                        {
                                            GameMgrSingleton<GameMgr>.Instance.gameData.isClearEndingFirst = 2;
                                            tweettype = 2;

                                            infowndnum = 5;
                                            step = 2000;
                                        }
                                        else if (GameMgrSingleton<GameMgr>.Instance.gameData.isClearEndingSecond == 1)
                                        {
                                            GameMgrSingleton<GameMgr>.Instance.gameData.isClearEndingSecond = 2;
                                            infowndnum = 6;
                                            step = 2000;
                                        }
                                        else if (tweettype != 0)
                                        {
                                            // A queued tweet (from the first ending or from step
                                            // 2001) runs once no other window is waiting.
                                            step = 150;
                                        }

                                        else
                                        {
                                            // Nothing left to show.
                                            step = 101;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case 101:
                Debug.Log("xxxxx finish flag check");
                // Hides the info window; with an album or option popup open, the machine parks at
                // 999 until OnPopupRemoveEvent sets step 200.
                infowndmain.SetActive(false);
                if (falbumopen == true)
                {
                    step = 999;
                }
                else if (foptionopen == true)
                {
                    step = 999;
                }
                else
                {
                    step = 200;
                }
                break;
            case 150:
                // Blocks touch while the tweet runs; type 1 posts the episode clear tweet and type
                // 2 the ending tweet.
                Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxx tweettype check1 = " + tweettype);
                infowndmain.SetActive(false);
                SetTouchBlock();
                //episode3
                if (tweettype == 1)
                {
                    SingletonMonoBehaviour<TweetMgr>.Instance.TweetByID(TweetMgr.TweetID.EPISODE3_CLEAR);
                }
                //ending1
                else if (tweettype == 2)
                {
                    SingletonMonoBehaviour<TweetMgr>.Instance.TweetByID(TweetMgr.TweetID.ENDING1_CLEAR);
                }
                step = 151;
                break;
            case 151:
                // Once TweetMgr finishes, the touch block is lifted, tweettype is cleared so step
                // 100 does not route here again, and the flag check repeats.
                if (SingletonMonoBehaviour<TweetMgr>.Instance.IsEnd() == true)
                {
                    CutTouchBlock();
                    tweettype = 0;
                    step = 100;
                }
                break;
            // Tutorial dispatch: a flag at or before MYPAGE_01 goes to 11000, MYPAGE_02 or EPISODE
            // to 12000, MYPAGE_03 or SUB to 13000, MYPAGE_04 to 14000; any other flag continues to
            // the reward check.
            case 200:
                //チュートリアル0
                if (System.Convert.ToInt32(GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag()) <= System.Convert.ToInt32(TutorialID.TUTORIAL_MYPAGE_01))
                {
                    step = 11000;
                }
                //チュートリアル１
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_02)
                {
                    step = 12000;
                }
                //チュートリアル２
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_EPISODE)
                {
                    step = 12000;
                }
                //チュートリアル３
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_03)
                {
                    step = 13000;
                }
                //チュートリアル３
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_SUB)
                {
                    step = 13000;
                }
                //チュートリアル4
                else if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_04)
                {
                    step = 14000;
                }
              
                else
                {                    
                    // Clears the pending cell before leaving the tutorial dispatch for the reward
                    // check.
                    storycell = null;
                    step = 500;
                }
                break;

            case 500:
                Debug.Log("xxxxx check reward");
                // Blocks touch and clears fendcomm before asking CommMgr for rewards, passing this
                // component.
                SetTouchBlock();
                fendcomm = false;

                SingletonMonoBehaviour<CommMgr>.Instance.getRewardCheck(this);
                
                step = 501;
                break;

            case 501:
                // Returns from Update, not just from the switch, each frame until OnCommFinished
                // sets fendcomm.
                if (fendcomm == false)
                {
                    return;
                }
                Debug.Log("xxxxx finish reward");
                CutTouchBlock();
                
                step = 1000;
                break;
            // Parking step while an album or option popup is open; OnPopupRemoveEvent moves it on.
            case 999:
                break;
            case 1000:
      
                // With a popup open, the save and the collider enable are skipped and the machine
                // idles at 1001.
                MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();
                if (statecontrol.IsOpenedPopup() == true)
                {
                    step = 1001;
                }
                else
                {
                    if (KSStaticData.check_comm_enable() == true)
                    {
                        // Game data is saved at most once per info window shown, and only when
                        // comm is enabled.
                        if (fsavecheck == true)
                        {
                            fsavecheck = false;
                            GameMgrSingleton<GameMgr>.Instance.gameData.saveGameData();
                            
                        }
                    }
                    // Enables story and button colliders; this is where normal input begins after
                    // the mask, login, windows and reward check.
                    layerControl(0);
                    step = 1001;
                }
                break;
            // Idle state; OnPopupRemoveEvent or ClosedPopup moves the machine on.
            case 1001:
                
                break;
            case 2000:
                // Marks that a save is due at step 1000, since the info check above has changed
                // flag values.
                fsavecheck = true;
                infowndmain.SetActive(true);

                Debug.Log("xxxxx infownd" + infowndnum);

                // Picks the info window content from the number chosen in step 100; window 3 also
                // takes the selected episode number.
                switch (infowndnum)
                {
                    case 0:
                        infownd.CallEpisodeOpen();
                        break;
                    case 1:
                        infownd.CallSubepisodeOpen();
                        break;
                    case 2:
                        infownd.CallstillOpen();
                        break;
                    case 3:
                        infownd.CallepisodeClear(GetSelectEpisodeNum());
                        break;
                    case 4:
                        infownd.CallsubstoryAllClear();
                        break;
                    case 5:
                        infownd.Callending1Open();
                        break;
                    case 6:
                        infownd.Callending2Open();
                        break;
                }
                // Colliders stay disabled while the window is up; step 1000 enables them again.
                layerControl(1);
                step = 2001;
                break;
            case 2001:
                // Waits until the info window reports it is no longer active.
                if (infownd.IsActive() == true)
                {
                    break;
                }
                // Closing the clear window for selected episode 2 queues tweet type 1, which step
                // 100 sends to step 150 once no other window is waiting.
                if (GetSelectEpisodeNum() == 2)
                {
                    if (infowndnum == 3)
                    {
                        tweettype = 1;
                        Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxx tweettype check = " + tweettype);
                    }
                }
                // Defaults back to the flag check; windows 1, 3 and 4 then apply their own
                // follow-up below.
                step = 100;
                switch (infowndnum)
                {
                    //サブストーリー解放
                    case 1:
                        // A substory window goes on to 2002 to find the cell whose opening
                        // animation plays.
                        step = 2002;
                        break;
                    // Episodeクリア
                    case 3:
                        // A clear bonus of 0 gives one star; any other value gives one
                        // FRIEND_UP_FREE item, sent to CommMgr when comm is enabled.
                        if (KSStaticData.get_episode_clear_bonus(GetSelectEpisodeNum()) == 0)
                        {
                            GameMgrSingleton<GameMgr>.Instance.gameData.starCount++;
                        }
                        else // アイテム報酬
                        {
                            GameMgrSingleton<GameMgr>.Instance.addItemCount(ItemID.FRIEND_UP_FREE, 1);
                            // 送信
                            if (KSStaticData.check_comm_enable())
                            {
                                SingletonMonoBehaviour<CommMgr>.Instance.setItem(ItemID.FRIEND_UP_FREE, CommMgr.ITEM_ACTION.ITEM_INCREASE_DROP);
                            }
                        }
                        break;
                    // SUB全てクリア
                    case 4:
                        // All substories cleared gives one SPECIAL_ITEM, sent to CommMgr when comm
                        // is enabled.
                        GameMgrSingleton<GameMgr>.Instance.addItemCount(ItemID.SPECIAL_ITEM, 1);
                        // 送信
                        if (KSStaticData.check_comm_enable())
                        {
                            SingletonMonoBehaviour<CommMgr>.Instance.setItem(ItemID.SPECIAL_ITEM, CommMgr.ITEM_ACTION.ITEM_INCREASE_DROP);
                        }
                        break;
                }
                break;
            case 2002:
                // Keeps the last cell, in child order, that reports it can open a substory; if
                // none does, storycell keeps its old value.
                StoryCell[] storycelllist = liststorygrid.transform.GetComponentsInChildren<StoryCell>();
                foreach (StoryCell cell in storycelllist)
                {
                    if (cell.IsSubstoryEnableOpen() == true)
                    {
                        storycell = cell;

                    }
                }
                step = 100;
                break;
            case 2100:
                // Hides the info window and starts the cell's substory opening; during the
                // MYPAGE_03 or SUB tutorial the cell is also put into tutorial mode, which step
                // 13002 ends.
                infowndmain.SetActive(false);
                storycell.CallSubstoryOpen();
                if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_03)
                {
                    storycell.SetTutorial();
                }
                if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_SUB)
                {
                    storycell.SetTutorial();
                }

                step = 2101;
                break;
            case 2101:
                // After the opening ends, story colliders are reset and the flow goes to 101
                // rather than back to 100.
                if (storycell.IsEndOpen() == true)
                {
                    Debug.Log("xxxxx finish call substoryopen");
                    storyboxmgr.ResetCollider();

                    step = 101;
                }
                break;
      
            // Shared wait states set by the set_tutorial_ helpers. 9001 waits while a window
            // animates, 9002 until a message is finished, 9003 while an effect animates, 9004
            // until the player touches; each then jumps to nextstep.
            case 9001:
                if (TutorialCltmain.IsWindowAction() == true)
                {
                    break;
                }
                step = nextstep;
                break;
            case 9002:
                if (TutorialCltmain.IsFinish() == true)
                {
                    step = nextstep;
                }
                break;
            case 9003:
                if (TutorialCltmain.IsEffectAnimation() == true)
                {
                    break;
                }
                step = nextstep;
                break;

            case 9004:
                if (TutorialCltmain.IsTouch() == true)
                {
                    step = nextstep;
                }
                break;

            //チュートリアル0/////////////////////////
            case 11000:
                {
                    Debug.Log("xxxxx tutorial 1");
                    GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_01;

                    tutorialmain.SetActive(true);
                    TutorialCltmain.Setup();
                    TutorialCltmain.SetTouch();
                    TutorialCltmain.SetMask();
                    TutorialCltmain.SetMaskDepth(99);
                    TutorialCltmain.SetEffectScale(30);

                    layerControl(0);
                    SetTouchBlock();
                    tutorialnum = 1;
                    set_tutorial_effect_wait(10001);
                    break;
                }
            case 10001:
                {
                    // Waits for the tutorial touch, then removes the mask and effect 30.
                    if (TutorialCltmain.IsTouch() == false)
                    {
                        break;
                    }
                    TutorialCltmain.CutMask();
                    TutorialCltmain.CutEffectScale(30);
                    set_tutorial_effect_wait(10002);
                    break;
                }
            case 10002:
                {
                    // Touch mode off and message window opened; 11001 runs after the window
                    // animation.
                    TutorialCltmain.CutTouch();
                    TutorialCltmain.OpenWindow();
                    set_tutorial_window_action(11001);
                    break;
                }
            case 11001:
                TutorialCltmain.SetMessage(0);
                set_tutorial_message_wait(11002);
                break;
            case 11002:
                {
                    Debug.Log("xxxxx set message tm001");
                    // Message 1 and effect 12, then the date icon is raised to sprite depth 100
                    // and its button collider center moved to z -100; step 11003 sets them back.
                    TutorialCltmain.SetMessage(1);
                    TutorialCltmain.SetEffectScale(12);
                    TutorialCltmain.CutNext();
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconDate");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        uisprite.depth = 100;
                    }
                    gameobj = GameObject.Find("ButtonDate");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -100);
                    }
                    step = 11003;
                    break;
                }
            case 11003:
                // Waits for tutorialnum 2, which TouchNextActionTutorial sets from 1.
                if (tutorialnum != 2)
                {
                    break;
                }

                {
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconDate");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        // Back to depth 20 and collider center z -15.25.
                        uisprite.depth = 20;
                    }
                    gameobj = GameObject.Find("ButtonDate");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -15.25f);
                    }
                }

                TutorialCltmain.ClrEffect();
                TutorialCltmain.ClrMessage();

                TutorialCltmain.CloseWindow();
                set_tutorial_window_action(11004);
                break;
            case 11004:
                // Hides the tutorial while the fade to location select runs; UpdateFade turns
                // tutorialnum 2 into 3 and leaves the touch block on.
                tutorialmain.SetActive(false);
                step = 11005;
                break;
            case 11005:
                // Waits for tutorialnum 3, then reopens the window.
                if (tutorialnum != 3)
                {
                    break;
                }
                tutorialmain.SetActive(true);
                TutorialCltmain.OpenWindow();
                TutorialCltmain.SetMaskDepth(99);
                set_tutorial_window_action(11006);
                break;

            case 11006:
                {
                    {
                        // Disables and greys the location "No" button for the rest of this
                        // tutorial.
                        LocationNoButton.gameObject.SetActive(false);
                        LocationNoButton.enabled = false;
                        LocationNoSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                    }

                    TutorialCltmain.SetMessage(2);
                    TutorialCltmain.SetEffectScale(13);
                    set_tutorial_message_wait(11007);
                    break;
                }
            case 11007:
                TutorialCltmain.SetMessage(3);
                set_tutorial_message_wait(11008);
                break;
            case 11008:
                {
                    // Message 4 and effect 15, then the first location's icon, label and collider
                    // are raised (depth 100 and 101, z -100) until step 11009.
                    TutorialCltmain.SetMessage(4);
                    TutorialCltmain.CutNext();
                    TutorialCltmain.CutEffect(13);
                    TutorialCltmain.SetEffectScale(15);

                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconLocation1");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        uisprite.depth = 100;
                    }
                    gameobj = GameObject.Find("LabelLocation1");
                    if (gameobj != null)
                    {
                        UILabel label = gameobj.GetComponent<UILabel>();
                        label.depth = 101;
                    }
                    gameobj = GameObject.Find("Location1");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -100);
                    }
                    step = 11009;
                    break;
                }
            case 11009:
                // Waits for tutorialnum 4, which TouchNextActionTutorial sets from 3.
                if (tutorialnum != 4)
                {
                    break;
                }

                {
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconLocation1");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        // Back to depth 8 and 9 and collider center z -15.25.
                        uisprite.depth = 8;
                    }
                    gameobj = GameObject.Find("LabelLocation1");
                    if (gameobj != null)
                    {
                        UILabel label = gameobj.GetComponent<UILabel>();
                        label.depth = 9;
                    }
                    gameobj = GameObject.Find("Location1");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -15.25f);
                    }
                }
                // The first tutorial is ended here, before the window closes.
                GameMgrSingleton<GameMgr>.Instance.EndTutorial(TutorialID.TUTORIAL_MYPAGE_01);

                TutorialCltmain.ClrEffect();
                TutorialCltmain.ClrMessage();

                TutorialCltmain.CloseWindow();
                set_tutorial_window_action(11010);
                break;
            case 11010:
                tutorialmain.SetActive(false);
                step = 11011;
                break;
            case 11011:
                // Waits for tutorialnum 5, which TouchNextActionTutorial sets from 4, then puts it
                // back to 3 and reopens the window at 11008, so the location highlight runs again.
                if (tutorialnum != 5)
                {
                    break;
                }
                tutorialnum = 3;
                tutorialmain.SetActive(true);
                TutorialCltmain.OpenWindow();
                TutorialCltmain.SetMaskDepth(99);
                set_tutorial_window_action(11008);
                break;
            //チュートリアル１/////////////////////////
            case 12000:
                {
                    Debug.Log("xxxxx tutorial 2");
                    // Second tutorial: the flag is set to MYPAGE_02 and the window opened;
                    // messages start at 12001 after the window animation.
                    GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_02;

                    tutorialmain.SetActive(true);
                    TutorialCltmain.Setup();

                    TutorialCltmain.OpenWindow();
                    TutorialCltmain.SetMaskDepth(99);
                    set_tutorial_window_action(12001);
                    break;
                }
            case 12001:
                {
                    TutorialCltmain.SetMessage(33);

                    // tutorialnum 20 is what step 12003 waits to see change.
                    tutorialnum = 20;
                    layerControl(0);
                    SetTouchBlock();
                    set_tutorial_message_wait(12002);
                    break;
                }
            case 12002:
                {
                    // Message 34 and effect 16, then the episode icon (depth 100) and button
                    // collider (z -100) are raised until step 12003.
                    TutorialCltmain.SetMessage(34);
                    TutorialCltmain.SetEffectScale(16);
                    TutorialCltmain.CutNext();
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconEpisode");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        uisprite.depth = 100;
                    }
                    gameobj = GameObject.Find("ButtonEpisode");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0,0,-100);
                    }
                    step = 12003;
                    break;
                }
            case 12003:
                // Waits while tutorialnum is 20; TouchNextActionTutorial moves it to 21.
                if (tutorialnum == 20)
                {
                    break;
                }
                TutorialCltmain.CloseWindow();
                TutorialCltmain.CutEffectScale(16);
                {
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconEpisode");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        uisprite.depth = 20;
                    }
                    gameobj = GameObject.Find("ButtonEpisode");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        // The episode button collider goes back to z 0.
                        boxcol.center = new Vector3(0, 0, 0);
                    }
                }
                {
                    EpisodeNoButton.gameObject.SetActive(false);
                    EpisodeNoButton.enabled = false;
                    EpisodeNoSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                }
                {
                    // Ends the second tutorial. No case handles 12004, so the machine idles until
                    // a popup callback sets step again.
                    GameMgrSingleton<GameMgr>.Instance.EndTutorial(TutorialID.TUTORIAL_MYPAGE_02);
                }
                Debug.Log("XXXXXXXXXXXXXXXXX finish tutorial2");

                step = 12004;
                break;

            //チュートリアル２/////////////////////////
            case 13000:
                {
                    Debug.Log("xxxxx tutorial 3");
                    // Third tutorial: the flag is set to MYPAGE_03 and the window opened; step
                    // 13001 runs after the window animation.
                    GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_03;

                    tutorialmain.SetActive(true);
                    TutorialCltmain.Setup();

                    TutorialCltmain.OpenWindow();
                    TutorialCltmain.SetMaskDepth(99);
                    set_tutorial_window_action(13001);
                    break;
                }
            case 13001:
                {
                    TutorialCltmain.SetMessage(35);


                    TutorialCltmain.SetEffectScale(17);
                    TutorialCltmain.CutNext();
                    // tutorialnum 30 is what step 13003 waits to see change.
                    tutorialnum = 30;
                    layerControl(0);
                    SetTouchBlock();
                    step = 13002;

                    break;

                }
            case 13002:
                {
                    // Ends the tutorial mode that step 2100 set on the substory cell, if a cell
                    // was opened.
                    if (storycell != null)
                    {
                        storycell.CutTutorial();
                    }
                    GameObject gameobj = null;
                    // The substory icon (depth 100) and button collider (z -100) are raised until
                    // step 13003.
                    gameobj = GameObject.Find("IconSubstory");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        uisprite.depth = 100;
                    }
                    gameobj = GameObject.Find("SubstoryButton");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -100);
                    }
                    step = 13003;
                    break;
                }

            case 13003:
                // Waits while tutorialnum is 30; pushSubstoryButton calls TouchNextActionTutorial,
                // which moves it to 31.
                if (tutorialnum == 30)
                {
                    break;
                }

                TutorialCltmain.CloseWindow();
                TutorialCltmain.CutEffectScale(17);
                {
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("IconSubstory");
                    if (gameobj != null)
                    {
                        UISprite uisprite = gameobj.GetComponent<UISprite>();
                        uisprite.depth = 20;
                    }
                    gameobj = GameObject.Find("SubstoryButton");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -0);
                    }
                }
                {
                    // Disables and greys the substory "No" button, then ends the third tutorial;
                    // 13004 has no case, so the machine idles until a popup callback sets step.
                    SubstoryNoButton.gameObject.SetActive(false);
                    SubstoryNoButton.enabled = false;
                    SubstoryNoSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                }
                {
                    GameMgrSingleton<GameMgr>.Instance.EndTutorial(TutorialID.TUTORIAL_MYPAGE_03);
                }
                
                step = 13004;
                break;

            //チュートリアル３/////////////////////////
            case 14000:
                {
                    Debug.Log("xxxxx tutorial 4");
                    // Fourth tutorial: the flag is set to MYPAGE_04, then touch, mask and effect
                    // 18. tutorialnum starts at 40, which pushPlusHeartButton changes to 41.
                    GameMgrSingleton<GameMgr>.Instance.gameData.tutorialFlag = TutorialID.TUTORIAL_MYPAGE_04;

                    tutorialmain.SetActive(true);
                    TutorialCltmain.Setup();
                    TutorialCltmain.SetTouch();
                    TutorialCltmain.SetMask();
                    TutorialCltmain.SetMaskDepth(99);
                    TutorialCltmain.SetEffectScale(18);

                    tutorialnum = 40;
                    count = 0;

                    layerControl(0);
                    SetTouchBlock();
                    set_tutorial_effect_wait(14001);
                    break;
                }
            case 14001:
                {
                    // Two touch-gated effects: 18 removed on the first touch, then 19 shown and
                    // removed with the mask on the second.
                    if (TutorialCltmain.IsTouch() == false)
                    {
                        break;
                    }
                    TutorialCltmain.CutEffectScale(18);
                    set_tutorial_effect_wait(14002);
                    break;
                }
            case 14002:
                {
                    TutorialCltmain.SetEffectScale(19);
                    set_tutorial_effect_wait(14003);
                    break;
                }
            case 14003:
                {
                    if (TutorialCltmain.IsTouch() == false)
                    {
                        break;
                    }
                    TutorialCltmain.CutEffectScale(19);
                    TutorialCltmain.CutMask();
                    set_tutorial_effect_wait(14004);
                    break;
                }
            case 14004:
                {
                    // Opens the message window; message 36 follows with effects 28 and 20.
                    TutorialCltmain.OpenWindow();
                    set_tutorial_window_action(14005);
                    break;
                }
            case 14005:
                {
                    TutorialCltmain.SetMessage(36);
                    TutorialCltmain.SetEffectScale(28);
                    TutorialCltmain.SetEffectScale(20);
                    set_tutorial_message_wait(14006);
                    break;
                }
            case 14006:
                {
                    // Both effects removed, then the flow goes to 14008.
                    TutorialCltmain.CutEffectScale(28);
                    TutorialCltmain.CutEffectScale(20);
                    set_tutorial_effect_wait(14008);


                    break;
                }
            case 14007:
                {
                    if (TutorialCltmain.IsTouch() == false)
                    {
                        break;
                    }
                    TutorialCltmain.CutEffectScale(20);
                    set_tutorial_effect_wait(14008);
                    break;
                }
            case 14008:
                // Messages 37 and 38 each wait for the message to finish.
                TutorialCltmain.SetMessage(37);
                set_tutorial_message_wait(14009);
                break;
            case 14009:
                TutorialCltmain.SetMessage(38);
                set_tutorial_message_wait(14010);
                break;

            case 14010:
                {
                    // Message 39 with effects 29 and 21; the heart-plus message is swapped and the
                    // heart-plus button collider brought to z -120 until step 15000.
                    TutorialCltmain.SetMessage(39);
                    TutorialCltmain.SetEffectScale(29);
                    TutorialCltmain.SetEffectScale(21);
                    TutorialCltmain.CutNext();

                    HeartPlusMessage1.SetActive(false);
                    HeartPlusMessage2.SetActive(true);
                    GameObject gameobj = null;
                    gameobj = GameObject.Find("PlusHeartButton");
                    if (gameobj != null)
                    {
                        BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                        boxcol.center = new Vector3(0, 0, -120);
                    }

                    step = 14011;
                    break;
                }
            case 14011:
                // Waits while tutorialnum is 40, that is until the heart-plus button is pressed.
                if (tutorialnum == 40)
                {
                    break;
                }
                Debug.Log("xxxxx finish tuto check");
                {
                    // Disables and greys the heart-plus "No" button, closes the window and ends
                    // touch mode. No case handles 14012; ClosedPopup sets step 15000 when
                    // tutorialnum is 41.
                    HeartPlusNoButton.gameObject.SetActive(false);
                    HeartPlusNoButton.enabled = false;
                    HeartPlusNoSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                }
                
                TutorialCltmain.CutEffectScale(29);
                TutorialCltmain.CutEffectScale(21);
                TutorialCltmain.CloseWindow();
                TutorialCltmain.CutTouch();
                step = 14012;
                break;
            
            case 15000:
                {
                    {
                        // Restores the heart-plus button collider to z -15, swaps the messages
                        // back and re-enables the "No" button before the closing messages.
                        GameObject gameobj = null;
                        gameobj = GameObject.Find("PlusHeartButton");
                        if (gameobj != null)
                        {
                            BoxCollider boxcol = gameobj.GetComponent<BoxCollider>();
                            boxcol.center = new Vector3(0, 0, -15f);
                        }
                    }
                    HeartPlusMessage1.SetActive(true);
                    HeartPlusMessage2.SetActive(false);
                    {
                        HeartPlusNoButton.gameObject.SetActive(true);
                        HeartPlusNoButton.enabled = true;
                        HeartPlusNoSprite.color = new Color(1f, 1f, 1f, 1f);
                    }

                    // tutorialnum -1 stops TouchNextActionTutorial and ClosedPopup from reacting
                    // to tutorial values from here on.
                    tutorialnum = -1;
                    tutorialmain.SetActive(true);
                    TutorialCltmain.Setup();
                    TutorialCltmain.SetTouch();
                    TutorialCltmain.OpenWindow();
                    TutorialCltmain.SetMaskDepth(99);
                    TutorialCltmain.SetMessage(40);
                    set_tutorial_message_wait(15001);
                    break;
                }
            case 15001:
                // Messages 41 and 42 each wait for the message to finish before the window closes.
                TutorialCltmain.SetMessage(41);
                set_tutorial_message_wait(15002);
                break;
            case 15002:
                TutorialCltmain.SetMessage(42);
                set_tutorial_message_wait(15003);
                break;
            case 15003:
                {
                    TutorialCltmain.CloseWindow();

                    set_tutorial_window_action(15004);
                    break;
                }
            case 15004:
                {
                    // Final touch-gated highlight with effect 22 and the mask.
                    TutorialCltmain.SetEffectScale(22);
                    TutorialCltmain.SetMask();
                    set_tutorial_effect_wait(15005);
                    break;
                }
            case 15005:
                {
                    if (TutorialCltmain.IsTouch() == false)
                    {
                        break;
                    }
                    // On the final touch the tutorial clear parameters are set and three
                    // FRIEND_UP_PAY items are added, one per loop pass.
                    KSStaticData.set_tutorial_clear_param_mypage();
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            ItemID itemid = ItemID.FRIEND_UP_PAY;
                            GameMgrSingleton<GameMgr>.Instance.addItemCount(itemid, 1);
                        }
                    }

                    TutorialCltmain.CutEffectScale(22);
                    TutorialCltmain.CutMask();
                    set_tutorial_effect_wait(15010);
                    break;
                }
            case 15010:
                // Touch stays blocked while the tutorial is hidden and the login check runs.
                SetTouchBlock();
                TutorialCltmain.CutTouch();
                tutorialmain.SetActive(false);
                step = 15011;
                break;
            case 15011:
                // Ends the fourth tutorial, then runs the login check that maskstep 99 skipped.
                GameMgrSingleton<GameMgr>.Instance.EndTutorial(TutorialID.TUTORIAL_MYPAGE_04);

                SingletonMonoBehaviour<LoginMgr>.Instance.CheckStart();
                step = 15012;
                break;
            case 15012:
                if (SingletonMonoBehaviour<LoginMgr>.Instance.IsEnd() == false)
                {
                    break;
                }

                // A pending login dialog sets flogincheck; the touch block is kept in that case
                // and lifted otherwise.
                if (SingletonMonoBehaviour<LoginMgr>.Instance.IsDialog() == true)
                {
                    flogincheck = true;
                }

                if (flogincheck == true)
                {
                    SetTouchBlock();
                }
                else
                {
                    CutTouchBlock();
                }
                // Back to routing: step 0 sends a pending login to step 10 if the tutorial flag no
                // longer matches its earlier checks.
                step = 0;
                break;
        }
    }
    /// <summary>
    /// Each helper stores the return step and enters one of the shared wait states 9001 to 9004
    /// handled in Update.
    /// </summary>
    public void set_tutorial_window_action(int next)
    {
        step = 9001;
        nextstep = next;
    }
    public void set_tutorial_message_wait(int next)
    {
        step = 9002;
        nextstep = next;
    }
    public void set_tutorial_effect_wait(int next)
    {
        step = 9003;
        nextstep = next;
    }
    public void set_tutorial_effect_touch(int next)
    {
        step = 9004;
        nextstep = next;
    }
    void OnDestroy()
    {
        // When GameMgr exists and reports endFlag, teardown is skipped entirely and none of the
        // releases below run.
        if (GameMgrSingleton<GameMgr>.IsInstance() == true && GameMgrSingleton<GameMgr>.Instance.gameData.endFlag == true)
        {
            return;
        }
        // The popup is removed first, then the sound, the texture and the two instantiated
        // prefabs.
        if (SingletonMonoBehaviour<PopupMgr>.IsInstance() == true)
        {
            SingletonMonoBehaviour<PopupMgr>.Instance.RemovePopup();
        }

        ReleaseSound();
        ReleaseTexture();
        ReleaseInfoWnd();
        ReleaseTutorial();
    }

    void InitInfoWnd()
    {
        // Loads the info-window prefab from Resources and creates it under the scene object named
        // "Panel".
        infowndmain = (GameObject)GameObject.Instantiate(Resources.Load("System/InfoWndMain"));
        GameObject panel = GameObject.Find("Panel");
        // Setting transform.parent keeps the world transform, so the scale is reset to 1
        // afterwards; the window stays hidden until step 2000.
        infowndmain.transform.parent = panel.transform;
        infowndmain.transform.localScale = new Vector3(1,1,1);
        infowndmain.SetActive(false);
    }
    void ReleaseInfoWnd()
    {
        // Cleared after Destroy so the field no longer refers to the destroyed window.
        Destroy(infowndmain);
        infowndmain = null;
    }

    //コリジョンオフ処理
    public void layerControl(int index)
    {
        // Index 0 activates the story box manager and enables every collider in the array; any
        // other value deactivates them and disables the colliders. Example: layerControl(1) before
        // a popup, layerControl(0) at step 1000.
        if (index == 0)
        {
            storyboxmgr.SetActive();
        }
        else
        {
            storyboxmgr.CutActive();
        }
        foreach (BoxCollider boxcol in boxColliderArray)
        {
            if (index == 0)
            {
                boxcol.enabled = true;
            }
            else
            {
                boxcol.enabled = false;
            }
        }
    }

    //入力ブロック処理
    public void SetTouchBlock()
    {
        // Blocking by activation only: repeated calls do not stack, and one CutTouchBlock lifts
        // them all.
        touchblock.SetActive(true);
    }
    public void CutTouchBlock()
    {
        touchblock.SetActive(false);
        Debug.Log("xxxxxCutTouchBlock");
    }

    //Popup呼び出し
    public void OpenPopup()
    {
        // Colliders are disabled while a popup is open.
        layerControl(1);
    }
    //Popup終了
    public void ClosedPopup()
    {
        // Lifts the once-only touch block and enables colliders again.
        CutTouchBlockOnce();

        layerControl(0);


        // During the location part of the first tutorial the touch block is kept on after a popup
        // closes.
        if (tutorialnum == 3)
        {
            SetTouchBlock();
        }
        //heartplus　tutorial終了
        if (tutorialnum == 41)
        {
            step = 15000;
        }

        fshop3open = false;


        Debug.Log("xxxxxClosedPopup");
    }
    /// <summary>
    /// Sets the tutorial start parameters by enum range: up to MYPAGE_01, before EPISODE, before
    /// MYPAGE_04, before STORY04_12, with none set for later flags. It then creates the tutorial
    /// prefab and picks its type from the exact flag.
    /// </summary>
    void InitTutorial()
    {
        TutorialID tutoid = GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag();
        if (tutoid <= TutorialID.TUTORIAL_MYPAGE_01)
        {
            KSStaticData.set_tutorial_start_param_mypage1();
        }
        else if (tutoid < TutorialID.TUTORIAL_EPISODE)
        {
            KSStaticData.set_tutorial_start_param_mypage2();
        }
        else if (tutoid < TutorialID.TUTORIAL_MYPAGE_04)
        {
            KSStaticData.set_tutorial_start_param_mypage3();
        }
        else if (tutoid < TutorialID.TUTORIAL_STORY04_12)
        {
            KSStaticData.set_tutorial_start_param_mypage4();
        }
        tutorialmain = (GameObject)GameObject.Instantiate(Resources.Load("System/TutorialMain"));
        TutorialMain tutorialmaintemp = tutorialmain.GetComponent<TutorialMain>();
        // Type 1, 3, 4 or 5 is set only for an exact match with MYPAGE_01 to MYPAGE_04; any other
        // flag leaves the type unset.
        if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_01)
        {
            tutorialmaintemp.SetType(1);
        }
        if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_02)
        {
            tutorialmaintemp.SetType(3);
        }
        if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_03)
        {
            tutorialmaintemp.SetType(4);
        }
        if (GameMgrSingleton<GameMgr>.Instance.GetTutorialFlag() == TutorialID.TUTORIAL_MYPAGE_04)
        {
            tutorialmaintemp.SetType(5);
        }
        // Parented under "Panel" like the info window, scale reset, and kept inactive until a
        // tutorial step activates it.
        GameObject panel = GameObject.Find("Panel");
        tutorialmain.transform.parent = panel.transform;
        tutorialmain.transform.localScale = new Vector3(1, 1, 1);


        tutorialmain.SetActive(false);
        {
            // Every tutorial "No" button is re-enabled and whitened on each scene start; the
            // tutorial steps then disable the ones whose tutorial is running.
            LocationNoButton.gameObject.SetActive(true);
            HeartPlusNoButton.gameObject.SetActive(true);
            EpisodeNoButton.gameObject.SetActive(true);
            SubstoryNoButton.gameObject.SetActive(true);

            LocationNoButton.enabled = true;
            HeartPlusNoButton.enabled = true;
            EpisodeNoButton.enabled = true;
            SubstoryNoButton.enabled = true;

            LocationNoSprite.color = new Color(1f, 1f, 1f, 1f);
            HeartPlusNoSprite.color = new Color(1f, 1f, 1f, 1f);
            EpisodeNoSprite.color = new Color(1f, 1f, 1f, 1f);
            SubstoryNoSprite.color = new Color(1f, 1f, 1f, 1f);
        }

    }
    void ReleaseTutorial()
    {
        // Lets TutorialMain release its own resources before the object is destroyed.
        TutorialMain tutorialmaintemp = tutorialmain.GetComponent<TutorialMain>();
        tutorialmaintemp.Release();
        Destroy(tutorialmain);
        tutorialmain = null;
    }
    public void TouchNextActionTutorial()
    {
        // Advances only these pairs: 1 to 2, 3 to 4, 4 to 5, 20 to 21, 30 to 31; any other value,
        // such as 2, 40 or -1, is left unchanged.
        if (tutorialnum == 1)
        {
            tutorialnum = 2;
        }
        else if(tutorialnum == 3)
        {
            tutorialnum = 4;
        }
        else if (tutorialnum == 4)
        {
            tutorialnum = 5;
        }
        else if (tutorialnum == 20)
        {
            tutorialnum = 21;
        }
        else if (tutorialnum == 30)
        {
            tutorialnum = 31;
        }
    }
    public int GetTutorialNum()
    {
        return tutorialnum;
    }

    void InitFade()
    {
        // No transition at start; the fade object stays hidden until FadeOut or FadeIn activates
        // it.
        fadestep = 0;
        fadeEndFlag = false;
        fade.gameObject.SetActive(false);
    }
    bool UpdateFade()
    {
        // Returns false with no transition, letting Update reach the main machine; it returns true
        // on every frame of a transition, which pauses the main machine.
        if (fadestep <= 0)
        {
            return false;
        }

        switch (fadestep)
        {
            case 10:
                {
                    SetTouchBlock();
                    fade.duration = 2f;
                    FadeOut();
                    fadestep = 11;
                    break;
                }
            case 11:
                {
                    if (fadeEndFlag == false)
                    {
                        break;
                    }
                    //nextsate
                   
                    MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();
                    // The state changes while the screen is fully covered, using the object stored
                    // by pushDateButton.
                    statecontrol.nextStateLocationSelect(temp);

                    fade.duration = 0.5f;
                    FadeIn();

                    fadestep = 12;
                    break;
                }
            case 12:
                {
                    if (fadeEndFlag == false)
                    {
                        break;
                    }
                    
                    // During the first tutorial (tutorialnum 2) the count moves to 3 for step
                    // 11005 and the touch block is left on; otherwise the block is lifted.
                    if (tutorialnum == 2)
                    {
                        tutorialnum = 3;
                        fadestep = 0;
                    }
                    else
                    {
                        CutTouchBlock();
                        fadestep = 0;
                    }
                    break;
                }
            case 20:
                {
                    // Return to the main select: half-second fade out, state change, then fade in
                    // with the same half-second duration.
                    SetTouchBlock();
                    fade.duration = 0.5f;
                    FadeOut();
                    fadestep = 21;
                    break;
                }
            case 21:
                {
                    if (fadeEndFlag == false)
                    {
                        break;
                    }
                    MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();
                    statecontrol.nextStateMainSelect();

                    FadeIn();

                    fadestep = 22;
                    break;
                }
            case 22:
                {
                    if (fadeEndFlag == false)
                    {
                        break;
                    }
                    CutTouchBlock();
                    fadestep = 0;
                    break;
                }
        }
        return true;
    }

    //フェード系
    void FadeIn()
    {
        // Alpha 1 to 0 reveals the screen; Reset restarts from the from value, and fadeEndFlag is
        // cleared so UpdateFade waits for FadeEnd.
        fade.gameObject.SetActive(true);
        fade.from = 1.0f;
        fade.to = 0.0f;
        fade.Reset();
        fade.Play();
        fadeEndFlag = false;
    }
    void FadeOut()
    {
        // Alpha 0 to 1 covers the screen; UpdateFade waits for FadeEnd before changing state.
        fade.gameObject.SetActive(true);
        fade.from = 0.0f;
        fade.to = 1.0f;
        fade.Reset();
        fade.Play();
        fadeEndFlag = false;
    }
    public void FadeEnd()
    {
        // Sets fadeEndFlag, which UpdateFade polls at steps 11, 12, 21 and 22.
        fadeEndFlag = true;
    }

    void OnCommFinished()
    {
        // Sets fendcomm, which releases step 501.
        fendcomm = true;
    }
    public void OnPopupRemoveEvent()
    {
        // StateMain is shown again and the story boxes reset on every popup removal, before the
        // cases below.
        SetStateMain();
        storyboxmgr.Reset();

        // Removal of the login popup only clears floginopen so step 11 can go on; the shop and
        // step handling below is skipped.
        if (floginopen == true)
        {
            floginopen = false;
            Debug.Log("xxxxx floginopen");
            return;
        }
        
        //ShopStar +→ShopHeart＋
        if (fshop3open == true)
        {
            Debug.Log("xxxxx fshop3");
            fshop3open = false;
            if (GameMgrSingleton<GameMgr>.Instance.gameData.starCount > 0)
            {
                checkPlusHeart();
                return;
            }
        }
        else if (fshop2open == true)
        {
            fshop2open = false;
            if (GameMgrSingleton<GameMgr>.Instance.gameData.starCount > 0)
            {
                // After shop 2, having stars steps the state control back to the date or use-star
                // state.
                MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();
                statecontrol.backStateDateOrUseStar();
            }
        }
        Debug.Log("xxxxx OnPopupRemoveEvent");
        // Step 0 means routing has not run yet; any other step is sent to the tutorial dispatch at
        // 200. Example: parked at 999 after the album popup, the machine goes to 200.
        if (step == 0)
        {
            return;
        }
        step = 200;
    }
    public void SetStateMain()
    {
        StateMain.SetActive(true);

        Debug.Log("xxxxx setstatemain");
    }
    public void CutStateMain()
    {
        StateMain.SetActive(false);

        Debug.Log("xxxxx cutstatemain");
    }

    public void pushMainReturn()
    {
        // Starts the fade to the main select; UpdateFade handles the rest.
        fadestep = 20;
    }

    public void pushDateButton(GameObject obj, int epnum)
    {
        // The object is kept until fadestep 11 passes it on; datetype 0 marks a date and both
        // other objects are cleared.
        temp = obj;

        fadestep = 10;

        datetype = 0;
        episodeobj = null;
        substoryobj = null;
        SetSelectEpisodeNum(epnum);
    }

    //openEpisodeButton
    public void pushEpisodeButton(GameObject obj, int epnum)
    {
        // Stores the episode, marks type 1, keeps the button object, disables colliders and opens
        // the episode popup state.
        SetSelectEpisodeNum(epnum);
        datetype = 1;
        episodeobj = null;
        substoryobj = null;
        episodeobj = obj;
        layerControl(1);
        MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();
        statecontrol.openPopupState7();
    }
    //openSubstoryButton
    public void pushSubstoryButton(GameObject obj)
    {
        // Marks type 2, keeps the button object, disables colliders and opens the substory popup
        // state.
        datetype = 2;
        episodeobj = null;
        substoryobj = null;
        substoryobj = obj;
        layerControl(1);
        MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();
        statecontrol.openPopupState8();

        // Moves tutorialnum from 30 to 31 during the substory tutorial, which releases step 13003.
        TouchNextActionTutorial();
    }

    public void ReturnEpisodeUnable()
    {
        // Enables the colliders again when the episode cannot be played.
        layerControl(0);
      
    }
    //album or item system or option or shop
    public void pushAlbumButton()
    {
        // Album, item and menu buttons share one pattern: sound, hide StateMain, disable
        // colliders, open the popup; OnPopupRemoveEvent shows StateMain again.
        SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
        CutStateMain();
        layerControl(1);
        SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.ALBUM);
    }
    public void pushItemButton()
    {
        SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
        CutStateMain();
        layerControl(1);
        SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.ITEM_BOX);
    }
    public void pushMenuButton()
    {
        SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_022);
        CutStateMain();
        layerControl(1);
        SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.OPTION);
    }

    public void pushBackButton()
    {
        SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);
        // Ends this scene and moves to the title scene.
        GameMgrSingleton<GameMgr>.Instance.EndScene(GameMgr.SceneActionID.ADVANCE, GameMgr.SceneID.TITLE);
    

    }

    //main
    public void pushShopButton()
    {
        SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);
        CutStateMain();
        layerControl(1);
        // buyStarFlag in gameData is set before the star shop popup opens.
        GameMgrSingleton<GameMgr>.Instance.gameData.buyStarFlag = true;
        SingletonMonoBehaviour<PopupMgr>.Instance.CallPopup(PopupMgr.PopupID.SHOP_STAR);
    }

    //heartplus
    public void pushPlusHeartButton()
    {
        SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);
        // fshop3open makes OnPopupRemoveEvent rerun checkPlusHeart after a star purchase;
        // tutorialnum 40 moves to 41 to release step 14011.
        fshop3open = true;
        if (tutorialnum == 40)
        {
            tutorialnum = 41;
        }

        checkPlusHeart();
    }

    public void checkPlusHeart()
    {
        Debug.Log("xxxxx checkPlusHeart");
        MyPageStateControl statecontrol = StateRoot.GetComponent<MyPageStateControl>();

        // Colliders are disabled, then the popup state is picked: heartCount of 100 or more gives
        // state 6 whatever the stars; else one or more stars gives 5, none gives 4. Example: 40
        // hearts and 0 stars gives state 4.
        layerControl(1);

        if (GameMgrSingleton<GameMgr>.Instance.gameData.heartCount >= 100)
        {
            statecontrol.openPopupState6();
        }
        else
        {
            //starcountcheck
            if (GameMgrSingleton<GameMgr>.Instance.gameData.starCount > 0)
            {
                statecontrol.openPopupState5();
            }
            else
            {
                statecontrol.openPopupState4();
            }
        }

    }

    //open heart dialog
    public void pushHeartButton(GameObject obj)
    {
        Debug.Log("xxxxx pushHeartButton");
        // Resets the dialog position, shows it, blocks touch and scales it from 0 to 1 over half a
        // second; endHeartDialogScale lifts the block after closing.
        heartdialogRoot.transform.localPosition = new Vector3(0, 0, 0);

        heartdialogRoot.SetActive(true);
        SetTouchBlock();
        //anime
        heartscale.from = new Vector3(0, 0, 0);
        heartscale.to = new Vector3(1, 1, 1);
        heartscale.duration = 0.5f;
        heartscale.Reset();
        heartscale.Play();

        // Remaining score is the maximum minus the current count; example: max 12, now 3 gives "9"
        // on both labels.
        int resscore = GameMgrSingleton<GameMgr>.Instance.gameData.friendshipMaxCount - GameMgrSingleton<GameMgr>.Instance.gameData.friendshipNowCount;
        resscoreLabel.text = resscore.ToString();
        resscoreLabel2.text = resscore.ToString();

        StoryCell storyobj = obj.gameObject.GetComponent<StoryCell>();

        // Only the cell whose index equals episodeCount can show a partial meter; any other cell
        // shows root 2 and a full meter.
        if (storyobj.index == GameMgrSingleton<GameMgr>.Instance.gameData.episodeCount)
        {
            if (GameMgrSingleton<GameMgr>.Instance.gameData.friendshipNowCount < GameMgrSingleton<GameMgr>.Instance.gameData.friendshipMaxCount)
            {
                heartplusRoot1.SetActive(true);
                heartplusRoot2.SetActive(false);
                // Float division gives the fill fraction; example: now 3 of max 12 gives 0.25.
                float mask = (float)GameMgrSingleton<GameMgr>.Instance.gameData.friendshipNowCount / (float)GameMgrSingleton<GameMgr>.Instance.gameData.friendshipMaxCount;

                if (mask >= 1) { mask = 1; }

                heartmeter.fillAmount = mask;
            }
            else
            {
                heartplusRoot1.SetActive(false);
                heartplusRoot2.SetActive(true);
                heartmeter.fillAmount = 1;
            }
        }
        else
        {
            heartplusRoot1.SetActive(false);
            heartplusRoot2.SetActive(true);
            heartmeter.fillAmount = 1;
        }


        // Phase 0: the dialog is still scaling in, so closeHeartDialog does nothing yet.
        heartdialogstep = 0;
    }
    public void endHeartDialogScale()
    {
        // Called at the end of the scale tween: after opening, phase 0 becomes 1 and the dialog
        // can be closed; after closing, phase 2 lifts the touch block. The dialog object itself
        // stays active at scale 0.
        if (heartdialogstep == 0)
        {
            heartdialogstep = 1;
        }
        if (heartdialogstep == 2)
        {
            CutTouchBlock();
        }
    }

    public void closeHeartDialog()
    {
        // Ignored unless the dialog is fully open, so taps during either scale animation have no
        // effect.
        if (heartdialogstep != 1)
        {
            return;
        }
        // Reverses the scale from 1 to 0 over half a second; phase 2 tells endHeartDialogScale to
        // lift the touch block.
        heartscale.from = new Vector3(1, 1, 1);
        heartscale.to = new Vector3(0, 0, 0);
        heartscale.duration = 0.5f;
        heartscale.Reset();
        heartscale.Play();

        heartdialogstep = 2;
    }

}
