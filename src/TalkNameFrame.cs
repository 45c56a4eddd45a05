/*
 * Shows the speaker's name-frame sprite by sprite name, hiding the sprite object for "empty" or an
 * empty string.
 */
using UnityEngine;

// 話者の名前枠
public class TalkNameFrame : MonoBehaviour
{
	public UISprite nameSprite;

	// nameID は名前枠のスプライト名、"empty" か空(仮データ)なら非表示
	public void SetFrame(string nameID)
	{
		if (nameID == "empty" || nameID == string.Empty)
		{
			nameSprite.gameObject.SetActive(false);
		}
		else
		{
			nameSprite.gameObject.SetActive(true);
			nameSprite.spriteName = nameID;
		}
	}
}
