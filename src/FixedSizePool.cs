using UnityEngine;

/// <summary>
/// A pool that never grows: Fetch gives null while all size instances are in use.
/// </summary>
public class FixedSizePool<T> : RenvaTra.ProgrammableResource.PRPool<T> where T : Component
{
	public override T Fetch()
	{
		return poolHome.inUse.Count < size ? base.Fetch() : null;
	}
}
