/*
 * Builds the scrollable story list at start: one StoryCell per story index from 0 to the episode
 * count capped at 14. The list is then scrolled to the selected episode or to the last cell, 600
 * units per cell. Scroll buttons move the list by 400 or 100 units, let UICenterOnChild snap it to
 * a cell, then reset every cell. After building, and again on ResetCollider, MyPageMain's collider
 * array is re-read from its main layer so it includes the new cells.
 */
using UnityEngine;

public class StoryBoxMgr : MonoBehaviour
{
	public UIGrid grid;
	public StoryCell CellPrefab;
	public GameObject myPageMain;
	public GameObject myPageStateControl;
	
	public UIDraggablePanel list;
	private UICenterOnChild centering;
	private int storyCount;
	private bool active;

	
	void Start () {
		MyPageMain mypagemain = myPageMain.GetComponent<MyPageMain>();
		storyCount = GameMgrSingleton<GameMgr>.Instance.gameData.episodeCount;
		if (storyCount > 14) {
			storyCount = 14;
		}

		list = GameObject.Find("ListStory").GetComponent<UIDraggablePanel>();
		centering = grid.GetComponent<UICenterOnChild>();
		bool zenkai = false;
		// Inclusive bound, so an episode count of 3 makes four cells, indices 0 to 3; the cap of
		// 14 matches the fifteen SPOT_TABLE rows in MyPageStateControl.
		for (int ii=0; ii<=storyCount; ii++) {
			StoryCell story = (StoryCell)GameObject.Instantiate(CellPrefab);
			story.transform.parent = grid.transform;
			grid.Reposition();
			story.transform.localScale = new Vector3(1, 1, 1);
			// zenkai becomes true if any cell's setting returns true.
			if (story.setting(this, ii)) {
				zenkai = true;
			}
		}

		int num = mypagemain.GetSelectEpisodeNum();
		if (num > 14) {
			num = 14;
		}
		// When no cell reported true, the list scrolls to the last cell instead of the selected
		// episode; storyCount 3 moves it 1800 units.
		if (zenkai == false) {
			num = storyCount;
		}
		list.MoveRelative(new Vector3(0f, num*600, 0f));


		// Re-read after the cells are added so their colliders are included.
		mypagemain.boxColliderArray = mypagemain.mainLayer.gameObject.GetComponentsInChildren<BoxCollider>();
	}

	public bool GetActive() {
		return active;
	}
	
	public void SetActive() {
		active = true;
	}
	
	public void CutActive() {
		active = false;
	}

	public void ScrollBack() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);
		// Steps back 400 units while above 200, otherwise only 100, then Recenter snaps to the
		// nearest cell.
		if (list.transform.localPosition.y > 200) {
			list.MoveRelative(new Vector3(0f, -400f, 0f));
		}
		else {
			list.MoveRelative(new Vector3(0f, -100f, 0f));
		}
		centering.Recenter();
		Reset();
	}

	public void ScrollNext() {
		SingletonMonoBehaviour<SoundMgr>.Instance.playSE(GameSoundID.SE_023);
		// The upper bound is storyCount*600 - 200, e.g. 1600 for storyCount 3; below it the step
		// is 400, otherwise 100.
		if (list.transform.localPosition.y < (storyCount*600 - 200)) {
			list.MoveRelative(new Vector3(0f, 400f, 0f));
		}
		else {
			list.MoveRelative(new Vector3(0f, 100f, 0f));
		}
		centering.Recenter();
		Reset();
	}

	public void ScrollStory(int index) {
		list.MoveRelative(new Vector3(0f, index*600f, 0f));
	}

	public void Reset() {
		// Looked up by name on each call; if no object named ListStoryGrid exists, nothing is
		// reset.
		GameObject gg = GameObject.Find("ListStoryGrid");
		if (gg != null) {
			StoryCell[] cs = gg.transform.GetComponentsInChildren<StoryCell>();
			foreach (var c in cs) {
				c.Reset();
			}
		}
	}

	public void ResetCollider () {
		MyPageMain mypagemain = myPageMain.GetComponent<MyPageMain>();
		mypagemain.boxColliderArray = mypagemain.mainLayer.gameObject.GetComponentsInChildren<BoxCollider>();
	}
}
