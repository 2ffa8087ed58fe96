using UnityEngine;

using RenvaTra.Applications;

public class ModuleGame : ApplicationModule
{
	[HideInInspector]
	public GameRoot gameRoot;

	/// <summary>
	/// Takes the GameRoot among the scene roots, else the one in the loaded game scene.
	/// </summary>
	public override void Setup()
	{
		gameRoot = sceneRoots.Find(p => p is GameRoot) as GameRoot ?? FindObjectOfType<GameRoot>();
	}
}
