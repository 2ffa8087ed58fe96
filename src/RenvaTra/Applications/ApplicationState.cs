/*
 * Base for application states. The runner attaches itself and the session, steps PreloadRoutine
 * over frames, calls Begin, then Update each frame, and End when the state is replaced. Scene
 * loads are enumerables to yield from PreloadRoutine. A scene recorded in the runner's loaded
 * table and still loaded is not loaded again. A module's roots, validation and Setup run only on
 * its first load.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RenvaTra.Applications
{
	/// <summary>
	/// A state of the application, run by an ApplicationStateRunner: preloaded, begun, updated each frame, ended.
	/// </summary>
	public class ApplicationState
	{
		protected ApplicationSession session;
		private ApplicationStateRunner runner;

		internal void Attach(ApplicationStateRunner pRunner, ApplicationSession pSession)
		{
			runner = pRunner;
			session = pSession;
		}

		public virtual IEnumerable PreloadRoutine()
		{
			yield break;
		}

		public virtual void Begin()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void End()
		{
		}

		protected void ChangeState(ApplicationState pState)
		{
			runner.ChangeState(pState);
		}

		protected IEnumerable LoadOrGetModule<T>(string pModuleName, Action<T> pOnLoaded) where T : ApplicationModule
		{
			return Load<T>(pModuleName, true, p =>
			{
				foreach (GameObject root in SceneManager.GetRootObjects(pModuleName))
				{
					p.sceneRoots.AddRange(root.GetComponents<MonoBehaviour>());
				}
				p.database.Validate();
				p.Setup();
			}, pOnLoaded);
		}

		protected IEnumerable LoadOrGetScene<T>(string pSceneName, bool pAdditive, Action<T> pOnLoaded) where T : Component
		{
			return Load<T>(pSceneName, pAdditive, null, pOnLoaded);
		}

		private IEnumerable Load<T>(string pSceneName, bool pAdditive, Action<T> pOnFirstLoad, Action<T> pOnLoaded) where T : Component
		{
			Component found;
			// Loads when the scene was never recorded, its component was destroyed (Unity null),
			// or the scene has been unloaded since.
			if (!runner.loaded.TryGetValue(pSceneName, out found) || found == null || !SceneManager.IsLoaded(pSceneName))
			{
				SceneManager.LoadScene(pSceneName, pAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
				// LoadScene completes on the next frame, so the routine yields once before
				// searching the roots.
				yield return null;
				found = null;
				foreach (GameObject root in SceneManager.GetRootObjects(pSceneName))
				{
					if (found == null)
					{
						// Keeps the first T found, inactive objects included; if none is found,
						// null is stored and passed on.
						found = root.GetComponentInChildren<T>(true);
					}
				}
				runner.loaded[pSceneName] = found;
				pOnFirstLoad?.Invoke((T)found);
			}
			pOnLoaded((T)found);
		}
	}
}
