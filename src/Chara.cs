/*
 * Shows one standing-character texture, loaded from Resources by CharaID name within one frame,
 * with alpha control for fading. Release destroys the whole GameObject instead of just clearing
 * the texture.
 */
using System.Collections;
using UnityEngine;

// 立ち絵一枚 (TalkChara がポーズごとに生成する)
public class Chara : MonoBehaviour
{
	public UITexture texture;

	// トーク画面用のサイズで使う
	public bool useTalkScene = false;

	private bool isLoad = false;

	// 立ち絵テクスチャを Resources から名前で読む。無ければ空のまま
	public IEnumerator SetImage(CharaID id)
	{
		isLoad = true;
		texture.mainTexture = Resources.Load("Talk/Chara/" + id) as Texture;
		isLoad = false;
		yield break;
	}

	public bool IsLoad()
	{
		return isLoad;
	}

	public void SetAlpha(float alpha)
	{
		texture.alpha = alpha;
	}

	// 生成された立ち絵を破棄
	public void Release()
	{
		Destroy(gameObject);
	}
}
