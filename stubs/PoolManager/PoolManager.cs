// Stand-in of PoolManager, not that library: named pools that reuse despawned copies of their
// prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		public List<Transform> prefabs = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		// The pool of a reloaded scene replaces the old one.
		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation)
		{
			Transform ins = despawned.Find(t => t.name == prefabName && t);
			if (ins != null) {
				despawned.Remove(ins);
				ins.gameObject.SetActive(true);
			} else {
				ins = ((GameObject)Instantiate(prefabs.Find(p => p.name == prefabName).gameObject, position, rotation)).transform;
				ins.parent = transform;
			}
			ins.position = position;
			ins.rotation = rotation;
			return ins;
		}

		public void Despawn(Transform ins)
		{
			if (despawned.Contains(ins))
				return;
			ins.gameObject.SetActive(false);
			despawned.Add(ins);
		}
	}
}
