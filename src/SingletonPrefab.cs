using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The one live T, instantiated on first use from the prefab its [Prefab] names, under the "Canvas"
/// object when there is one. A destroyed or closed instance gives a new one next time.
/// </summary>
public class SingletonPrefab<T> : BaseController where T : MonoBehaviour
{
	protected static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				PrefabAttribute prefab = (PrefabAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
				GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefab.name));
				GameObject canvas = GameObject.Find("Canvas");
				if (canvas != null) {
					go.transform.SetParent(canvas.transform, false);
				}
				go.transform.SetSiblingIndex(prefab.siblingIndex);
				instance = go.GetComponent<T>();
			}
			return instance;
		}
	}
}
