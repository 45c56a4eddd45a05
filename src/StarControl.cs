using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class StarControl : MonoBehaviour
{
	public UILabel starLabel;

	// Use this for initialization
	void Start ()
	{
		updateCount();
	}
	
	// Update is called once per frame
	void Update ()
	{
		updateCount();
	}

	public void updateCount()
	{
		int cnt = GameMgr.Instance.gameData.starCount;
	
		if(cnt > 99)
		{
			starLabel.text = "99+";
		}
		else
		{
			starLabel.text = cnt.ToString() ;

		}
	}
}
