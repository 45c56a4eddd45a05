/*
 * Shows the shared star count on a label, capped at 99 for display, refreshed on Start and
 * whenever updateCount is called.
 */
using UnityEngine;

public class MyPageStarControl : MonoBehaviour
{
	public UILabel starLabel;


	void Start ()
	{
		updateCount();
	}
	
	void Update ()
	{
		
	}
	
	
	public void updateCount ()
	{
		int starcount = GameMgrSingleton<GameMgr>.Instance.gameData.starCount;
		
		if (starcount > 99) {
			starLabel.text = "99";
		} else {
			starLabel.text = starcount.ToString();
		}
	}
}
