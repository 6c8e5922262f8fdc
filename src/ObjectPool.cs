/*
 * Creates Count inactive copies of each listed prefab at Start and hands out inactive ones on
 * request. An object counts as free while it is inactive, so callers return it by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjectPooled
{
	[HideInInspector]
	public List<GameObject> ListGameObjectPooleds;
	public GameObject ObjectPrefbs;
	public int Count;
}

public class ObjectPool : MonoBehaviour {
	public static ObjectPool instance; 
	public List<ObjectPooled> ListObjects;
	void Awake()
	{
		instance = this;
	}

	void Start () {
		foreach (ObjectPooled b in ListObjects) {
			for (int i = 0; i <b.Count ; i ++) {
			GameObject a = Instantiate (b.ObjectPrefbs);
				a.SetActive (false);
				b.ListGameObjectPooleds.Add (a);
			}
		}
	}
/// <summary>
/// Scans every entry whose prefab name matches and returns the last inactive copy found. It returns
/// null if all copies are active or no name matches.
/// </summary>
public GameObject GetObjectInPooled(string namePref)
	{
		GameObject a = null;
		foreach (ObjectPooled c in ListObjects)
		{
			if (c.ObjectPrefbs.name == namePref) {
				foreach (GameObject b in c.ListGameObjectPooleds) {
					if (!b.activeSelf) {
						a = b;			
					}
				}
			}
		}

		return a;
	}

	public GameObject GetObjectInPooled(int index)
	{
		GameObject a = null;
		foreach (ObjectPooled c in ListObjects)
		{
			if (c.ObjectPrefbs.name == ListObjects[index].ObjectPrefbs.name) {
				foreach (GameObject b in c.ListGameObjectPooleds) {
					if (b.gameObject != null) {
						if (!b.activeSelf) {
							a = b;			
						}
					}
				}
			}
		}

		return a;
	}
}
