// Stand-in for the ClockStone Audio Toolkit: SingletonMonoBehaviour<T>, one shared instance of a behaviour.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T mInstance;
	static GameObject mAutoCreate;

	/// The instance: the registered one, else one found in the scene, else one added to the auto-create object.
	public static T Instance
	{
		get
		{
			if (mInstance) return mInstance;
			mInstance = Object.FindObjectOfType(typeof(T)) as T;
			if (!mInstance && mAutoCreate)
			{
				mInstance = mAutoCreate.GetComponent<T>();
				if (!mInstance) mInstance = mAutoCreate.AddComponent<T>();
			}
			return mInstance;
		}
	}

	public static bool DoesInstanceExist() { return (bool)mInstance || (bool)(Object.FindObjectOfType(typeof(T)) as T); }

	/// Makes go the object the instance lives on when none exists yet.
	public static void SetSingletonAutoCreate(GameObject go)
	{
		mAutoCreate = go;
		if (!mInstance && go) { mInstance = go.GetComponent<T>(); if (!mInstance) mInstance = go.AddComponent<T>(); }
	}

	protected virtual void Awake() { if (!mInstance) mInstance = this as T; }

	protected virtual void OnDestroy() { if (mInstance == this) mInstance = null; }
}
