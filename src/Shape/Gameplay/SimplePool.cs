/*
 * Spawn pops a hidden copy from the stack kept for that prefab, skipping destroyed ones, and shows
 * it at the new position with its old rotation; failing that, it instantiates a copy and records
 * its stack. Despawn hides an active copy and pushes it back; an active object that Spawn never
 * made has no stack and throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shape.Gameplay
{
	/// <summary>
	/// Keeps despawned copies of each prefab hidden for reuse.
	/// </summary>
	public static class SimplePool
	{
		private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();

		private static readonly Dictionary<GameObject, Stack<GameObject>> poolOf = new Dictionary<GameObject, Stack<GameObject>>();

		public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
		{
			if (!pools.TryGetValue(prefab, out Stack<GameObject> pool))
			{
				pool = pools[prefab] = new Stack<GameObject>();
			}

			while (pool.Count > 0)
			{
				GameObject reused = pool.Pop();
				if (reused)
				{
					reused.transform.position = position;
					reused.SetActive(true);
					return reused;
				}
			}

			GameObject made = Object.Instantiate(prefab, position, rotation);
			poolOf[made] = pool;
			return made;
		}

		/// <summary>
		/// Despawning an object already despawned changes nothing.
		/// </summary>
		public static void Despawn(GameObject obj)
		{
			if (!obj.activeSelf)
			{
				return;
			}

			obj.SetActive(false);
			poolOf[obj].Push(obj);
		}
	}
}
