using UnityEngine;

/// <summary>
/// The one live T, found in the scene or made on first use, and kept across scenes.
/// </summary>
public class Singleton<T> : BaseController where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				Object.DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
