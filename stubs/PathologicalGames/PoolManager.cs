// Replacement for the PathologicalGames pooling plug-in (third-party, not served by any registry):
// a pool that reuses despawned instances of a prefab and copies the prefab when none is free.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames {

	public static class PoolManager {
		/// <summary>The pools by name; a scene registers its own.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool {
		readonly Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();
		readonly HashSet<Transform> spawned = new HashSet<Transform>();

		/// <summary>Places a free instance of the prefab, or a new copy, sets it active and sends it OnSpawned.</summary>
		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation) {
			if (!instances.TryGetValue(prefab, out var list))
				instances[prefab] = list = new List<Transform>();
			var instance = list.FirstOrDefault(t => !spawned.Contains(t));
			if (instance == null) {
				instance = Copy(prefab.gameObject).transform;
				list.Add(instance);
			}
			instance.position = position;
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			instance.gameObject.SendMessage("OnSpawned");
			return instance;
		}

		/// <summary>Sends OnDespawned, then sets the instance inactive; one that is not out is left alone.</summary>
		public void Despawn(Transform instance) {
			if (!spawned.Remove(instance))
				return;
			instance.gameObject.SendMessage("OnDespawned");
			instance.gameObject.SetActive(false);
		}

		/// <summary>Its components are copied with their field values, references to other prefabs kept.</summary>
		static GameObject Copy(GameObject prefab) {
			var copy = new GameObject { tag = prefab.tag };
			copy.SetActive(false);
			copy.transform.localScale = prefab.transform.localScale;
			foreach (var component in prefab.components)
				copy.Attach(component.Copy());
			return copy;
		}
	}
}
