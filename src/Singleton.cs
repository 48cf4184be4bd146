using UnityEngine;

/// <summary>
/// One shared T: the live instance, else the one in the scene, else a new GameObject holding T,
/// unless the application is quitting.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	// Set by GameManager.OnDestroy; from then on no new instance is made.
	protected static bool applicationIsQuitting = false;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			if(instance == null && !applicationIsQuitting)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
