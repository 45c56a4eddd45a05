/*
 * Loads the talk background from Resources under Talk/Bg/ plus the BgID name, all within one frame
 * inside a coroutine, and Release clears only the texture reference.
 */
using System.Collections;
using UnityEngine;

// トーク画面の背景
public class Bg : MonoBehaviour
{
	public UITexture texture;

	private bool isLoad = false;

	// 背景テクスチャを Resources から BgID の名前で読む。無ければ空のまま
	public IEnumerator SetImage(BgID id)
	{
		isLoad = true;
		texture.mainTexture = Resources.Load("Talk/Bg/" + id) as Texture;
		isLoad = false;
		yield break;
	}

	public bool IsLoad()
	{
		return isLoad;
	}

	public void Release()
	{
		texture.mainTexture = null;
	}
}
