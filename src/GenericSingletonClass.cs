using UnityEngine;

/// <summary>
/// Keeps the first instance of T in Instance; a later copy destroys its own object.
/// </summary>
public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
	private static T instance;

	public static T Instance
	{
		get
		{
			return instance;
		}
	}

	public virtual void Awake()
	{
		if (instance == null)
		{
			instance = this as T;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}
}
