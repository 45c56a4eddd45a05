/*
 * Creates the manager on a new GameObject named after T the first time Instance is read, and keeps
 * it across scenes. A copy already placed in a scene registers itself in Awake, and any later
 * duplicate component removes itself.
 */
using UnityEngine;

/// <summary>
/// ゲームマネージャの基底。無ければ最初に使われたときに作り、シーンをまたいで残す
/// </summary>
public class GameMgrSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T instance;
	
	public static T Instance {
		get {
			if (instance == null) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
	
	public static bool IsInstance() {
		return instance != null;
	}
	
	protected void Awake() {
		if (instance != null && instance != this) {
			Destroy(this);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad(gameObject);
	}
}
