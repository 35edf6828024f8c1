using UnityEngine;

/// <summary>
/// Keeps the last awakened component of type T in Instance until it is destroyed.
/// </summary>
public abstract class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T> {

	public static T Instance { get; private set; }

	protected abstract void OnInitialize();
	protected abstract void OnEnabling();
	protected abstract void OnDestroying();

	void Awake()
	{
		Instance = (T)this;
		OnInitialize();
	}

	void OnEnable()
	{
		OnEnabling();
	}

	void OnDestroy()
	{
		OnDestroying();
		Instance = null;
	}
}
