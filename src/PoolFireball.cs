/// <summary>
/// Pool of small fireballs; each instance receives this pool when fetched.
/// </summary>
public class PoolFireball : RenvaTra.ProgrammableResource.PRPool<Fireball>
{
	public override void OnReturnedToPool(Fireball pInstance)
	{
		pInstance.Deactivate();
	}

	public override void OnFetchedFromPool(Fireball pInstance)
	{
		pInstance.Activate(this);
	}

	public void ReturnAllToPool()
	{
		for(int i = poolHome.inUse.Count - 1 ; i >= 0 ; i--)
		{
			ReturnToPool((Fireball)poolHome.inUse[i]);
		}
	}
}
