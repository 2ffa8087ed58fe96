/// <summary>
/// Pools large fireballs, deactivating each instance on return and activating it with this pool
/// when it is fetched. ReturnAllToPool walks the in-use list from the end, so removals during the
/// loop do not shift entries still to visit. Entries of another type are only logged.
/// </summary>
public class PoolFireballLarge : RenvaTra.ProgrammableResource.PRPool<FireballLarge>
{
    
    public override void OnReturnedToPool ( FireballLarge pInstance )
    {
        pInstance.Deativate();
	}

    public override void OnFetchedFromPool ( FireballLarge pInstance )
    {
        pInstance.Activate(this);
	}


    protected override void BeforePoolCreated ()
    {
		
	}

    protected override void OnPoolCreated ()
    {
		     
	}


    protected override void OnPoolSizeChange ()
    {

		
	}

    public void ReturnAllToPool()
    {
        for(int i = poolHome.inUse.Count - 1 ; i >= 0 ; i--)
        {
            if(poolHome.inUse[i] is FireballLarge)
            {
                ReturnToPool((poolHome.inUse[i] as FireballLarge));
            }
            else
            {
                UnityEngine.Debug.LogWarning(string.Format("Pool contains non FireballLarge object: {0}", poolHome.inUse[i].name));
            }
        }
    }
}
