using UnityEngine;
using RenvaTra.Applications;

public class ModuleGame : ApplicationModule
{
	[HideInInspector]
	public GameRoot gameRoot;

	/// <summary>
	/// Takes the GameRoot of the game scene, which the states load before this module.
	/// </summary>
	public override void Setup()
	{
		gameRoot = FindObjectOfType<GameRoot>();
	}
}
