/*
 * Calls Initialise(null) on the assigned manager during Awake.
 */
using Framework;
using UnityEngine;

public class CollectionInitializerDebug : MonoBehaviour
{
	public CollectionManager manager;

	public void Awake()
	{
		manager.Initialise(null);
	}
}
