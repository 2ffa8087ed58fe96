/*
 * Shows one object of renderers at a time, advancing to the next on every tick and wrapping
 * around; Reset returns to startIndex.
 */
using UnityEngine;

using RenvaTra.Signals;

public class EnvironmentMeshCycler : TickReceiverBase
{	
	[SerializeField]
	private int startIndex = 0;
	
	[SerializeField]
	GameObject[] renderers;

	int currentIndex = 0;

	public override void Reset()
	{
		base.Reset();
		SetMesh(startIndex);
	}

	protected override void OnTickSignal(SignalObject signal, int beatPatternIndex)
	{
		SetMesh(currentIndex+1);
	}

	private void SetMesh(int index)
	{
		// Modulo wraps the index, e.g. index 3 with 3 objects becomes 0.
		index = index % renderers.Length;
		if(index == currentIndex)return;

		renderers[currentIndex].gameObject.SetActive(false);
		currentIndex = index;
		renderers[currentIndex].gameObject.SetActive(true);
	}
}
