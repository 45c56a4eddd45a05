/*
 * Base class for managers placed in a scene: Instance stays null until an instance's Awake runs
 * and this class never creates one. Subclasses must call onDestory from OnDestroy so a destroyed
 * manager isn't returned.
 */
using UnityEngine;

/// <summary>
/// マネージャの基底。Awake で最初の一つを覚え、二つ目は消す
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T instance;
	
	public static T Instance {
		get { return instance; }
	}
	
	public static bool IsInstance() {
		return instance != null;
	}
	
	protected void Awake() {
		if (instance == null) {
			instance = this as T;
		}
		else if (instance != this) {
			Destroy(this);
		}
	}
	
	// 破棄されたら忘れる
	protected void onDestory() {
		if (instance == this) {
			instance = null;
		}
	}
}
