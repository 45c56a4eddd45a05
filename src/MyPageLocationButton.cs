/*
 * Stores only a public index for other code to read; Start and Update do nothing.
 */
using UnityEngine;

public class MyPageLocationButton : MonoBehaviour
{
	// どのページのボタンかを記録しておく
	public int index = 0;

	// インスタンス作成時に処理する
	void Start(){ }

	// 稼動中に行う処理
	void Update () { }
}
