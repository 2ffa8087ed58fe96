/*
 * Keeps every instance in poolHome.instances and the ones handed out in poolHome.inUse; Fetch
 * marks an instance in use and ReturnToPool unmarks it, while subclasses react through the virtual
 * hooks.
 */
using UnityEngine;

namespace RenvaTra.ProgrammableResource
{
	/// <summary>
	/// Creates size instances of prefab on Awake, hands them out with Fetch (growing when all are in use) and takes them back.
	/// </summary>
	public class PRPool<T> : MonoBehaviour where T : Component
	{
		public T prefab;
		public int size;

		public PoolHome poolHome = new PoolHome();

		private void Awake()
		{
			BeforePoolCreated();
			for (int i = 0; i < size; i++)
			{
				poolHome.instances.Add(Instantiate(prefab, transform));
			}
			OnPoolCreated();
			OnPoolSizeChange();
		}

		public virtual T Fetch()
		{
			// Takes the first created instance not in the in-use list; when every one is in use, a
			// new one is made and added to the pool.
			T instance = poolHome.instances.Find(p => !poolHome.inUse.Contains(p)) as T;
			if (instance == null)
			{
				instance = Instantiate(prefab, transform);
				poolHome.instances.Add(instance);
				OnPoolSizeChange();
			}
			poolHome.inUse.Add(instance);
			OnFetchedFromPool(instance);
			return instance;
		}

		public void ReturnToPool(T pInstance)
		{
			poolHome.inUse.Remove(pInstance);
			// Returning puts the instance back under the pool's transform, where Awake and Fetch
			// create them.
			pInstance.transform.SetParent(transform);
			OnReturnedToPool(pInstance);
		}

		public virtual void OnReturnedToPool(T pInstance)
		{
		}

		public virtual void OnFetchedFromPool(T pInstance)
		{
		}

		protected virtual void BeforePoolCreated()
		{
		}

		protected virtual void OnPoolCreated()
		{
		}

		protected virtual void OnPoolSizeChange()
		{
		}
	}
}
