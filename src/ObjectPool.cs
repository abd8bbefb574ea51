/*
 * Keeps inactive copies of configured prefabs under one container object and hands them out by
 * prefab name. Start fills each entry's array with Count instantiated copies, parking each through
 * PoolObject; GetObjectForType pops the last parked copy, and PoolObject pushes a returned object
 * back.
 */
using UnityEngine;
using System;

[AddComponentMenu("Gameplay/ObjectPool")]
public class ObjectPool : MonoBehaviour {
	
	[Serializable]
	public class ObjectPoolEntry
	{
		[SerializeField] public GameObject Prefab;
		[SerializeField] public int Count;
		
		[HideInInspector] public GameObject[] pool;
		/// <summary>
		/// Number of parked objects; they fill pool[0] to pool[objectsInPool-1], and the array is
		/// used as a stack.
		/// </summary>
		[HideInInspector] public int objectsInPool = 0;
	}	
	
	public static ObjectPool instance { get; private set; }

	public ObjectPoolEntry[] Entries;
	
	protected GameObject ContainerObject;
	
	void OnEnable()
	{
		instance = this;
	}
	
	void Start()
	{
		ContainerObject = new GameObject("ObjectPool");
		
		for(int i = 0; i < Entries.Length; i++)
		{
			ObjectPoolEntry entry = Entries[i];
			entry.pool = new GameObject[entry.Count];
			
			for(int n = 0; n < entry.Count; n++)
			{
				var newObj = (GameObject)Instantiate(entry.Prefab);
				// Renamed to the bare prefab name because PoolObject matches entries by name and
				// Instantiate appends "(Clone)".
				newObj.name = entry.Prefab.name;
				
				PoolObject(newObj);
			}
		}
	}
	
	public GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		for(int i = 0; i < Entries.Length; i++)
		{
			GameObject prefab = Entries[i].Prefab;
			
			if(prefab.name != objectType)
				continue;
			
			if(Entries[i].objectsInPool > 0)
			{
				GameObject obj = Entries[i].pool[--Entries[i].objectsInPool];
				obj.transform.parent = null;
				obj.SetActiveRecursively(true);
				return obj;
			}
			else if(!onlyPooled)
			{
				var newObj = (GameObject)Instantiate(Entries[i].Prefab);
				// The suffix means PoolObject finds no matching entry for this copy, so returning
				// it destroys it rather than pooling it.
				newObj.name = newObj.name + "_not_pooled";
				
				return newObj;
			}
		}
		
		// Null when no entry has that name, or when that pool is empty and onlyPooled is true.
		return null;
	}
	
	public void PoolObject(GameObject obj)
	{
		for(int i = 0; i < Entries.Length; i++)
		{
			if(Entries[i].Prefab.name != obj.name)
				continue;
			
			obj.SetActive(false);
			obj.transform.parent = ContainerObject.transform;
			
			if(obj.rigidbody)
				obj.rigidbody.velocity = Vector3.zero;
			
			Entries[i].pool[Entries[i].objectsInPool++] = obj;
			return;
		}
		
		Destroy(obj); // Not pooled, has no belongings, destroy immediately.
	}
}
