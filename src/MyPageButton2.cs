/*
 * Plays a touch animation for a MyPage button. OnTouch blocks further touches through MyPageMain,
 * plays a sound and starts a frame-counted sequence in Update. That sequence reveals the
 * footprints one by one, then calls pushEpisodeButton with the story cell index, and then calls
 * Release. OnRipple separately spawns ripple prefabs under rippleRoot on a fixed frame schedule.
 * Start must run first, since it looks up MyPageMain and allocates the ripple arrays.
 */
using UnityEngine;

public class MyPageButton2 : MonoBehaviour
{
    public  GameObject footRoot;
    public  GameObject ripplePrefab;
    public  GameObject rippleRoot;

    public  GameObject button;

    public  int         footInterval = 1;
    public  int         rippleObjectCount = 3;
    public  int         rippleInterval = 5;

    bool                active;
    int                 count;
    int                 index;
    int                 state;

    public GameObject[] footArray;
    private int[]       rippleTimeTable;
    private bool        rippleFlag;
    private int         rippleIndex;
    private int         rippleCount;
    private GameObject[]    rippleArray;

    // Use this for initialization
    void Start()
    {
        GameObject myPageMainRoot = GameObject.Find("MyPageMainRoot");
        myPageMain = myPageMainRoot.GetComponent<MyPageMain>();

        if (rippleObjectCount > 0)
        {
            rippleTimeTable = new int[rippleObjectCount];
            rippleArray = new GameObject[rippleObjectCount];

            for (int i = 0; i < rippleObjectCount; i++)
            {
                // This sets the frame on which each ripple spawns: with rippleInterval 5 and three
                // objects, the table is 0, 5, 10.
                rippleTimeTable[i] = rippleInterval * i;
            }
        }
        else
        {
            Debug.LogError("ButtonAnimation_01エラー",this);
        }

        foreach (GameObject go in footArray)
        {
            go.SetActive(false);
        }
    }

    void Destroy()
    {
        Release();

        foreach (GameObject go in footArray)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            if (state == 0)
            {
                // A footprint appears every footInterval frames, so with the default of 1 one is
                // shown per frame.
                if (++count >= footInterval)
                {
                    footArray[index].SetActive(true);

                    footArray[index].GetComponent<TweenAlpha>().Reset();
                    footArray[index].GetComponent<TweenAlpha>().Play();

                    // チュートリアル中は足あとの depth もあげる
                    if ( myPageMain.GetTutorialNum() == 20 )
                    {
                        footArray[index].GetComponent<UISprite>().depth = 121;
                    }

                    index++;
                    count = 0;

                    // After the last footprint, the sequence moves to the waiting state.
                    if (index >= footArray.Length)
                    {
                        state = 1;
                    }
                }
            }
            else if (state == 1)
            {
                // State 1 waits 15 frames after the last footprint before pushing the episode
                // button, and state 2 then waits 60 frames before releasing.
                if (++count >= 15)
                {
                    count = 0;
                    state = 2;

                    myPageMain.pushEpisodeButton(button,this.storycell.index);
                }
            }
            else if (state == 2)
            {
                if (++count >= 60)
                {
                    Release();
                }
            }
        }

        if (rippleFlag)
        {
            // rippleCount goes up once per frame while rippleFlag is set, and a ripple spawns when
            // the count reaches its table entry. Once all are spawned, the count keeps running but
            // nothing more is created.
            if (rippleIndex < rippleTimeTable.Length && rippleCount == rippleTimeTable[rippleIndex])
            {
                GameObject ripple = (GameObject)Instantiate(ripplePrefab);
                ripple.transform.parent = this.rippleRoot.transform;
                ripple.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                ripple.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                rippleArray[rippleIndex] = ripple;
                rippleIndex++;
            }
            rippleCount++;
        }
    }

    public void OnTouch()
    {
        // Touches are ignored while a sequence runs, because active stays true until Release.
        if (active == false && footArray.Length > 0)
        {
            active = true;
            count = 0;
            index = 0;
            foreach (GameObject go in footArray)
            {
                go.SetActive(false);
            }
            state = 0;

            myPageMain.SetTouchBlock();
            myPageMain.TouchNextActionTutorial();

            SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.JG_008);
        }
    }

    public void OnRipple()
    {
        // Calling OnRipple again restarts the spawn schedule from the first table entry.
        rippleIndex = 0;
        rippleCount = 0;

        rippleFlag = true;
    }

    public void Release()
    {
        active = false;
        rippleFlag = false;

        foreach (GameObject go in footArray)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        // Ripples are destroyed, not just hidden, because each OnRipple makes Update create new
        // instances.
        foreach (GameObject go in rippleArray)
        {
            if (go != null)
            {
                go.SetActive(false);
                Destroy(go);
            }
        }
    }

    public StoryCell    storycell;
    public MyPageMain   myPageMain;
}
