/// <summary>
/// Pools fireball explosions, deactivating each instance on return and activating it with this pool
/// when it is fetched. ReturnAllToPool walks the in-use list from the end, so entries removed
/// during the loop do not shift those still to visit. It only logs entries of another type.
/// </summary>
public class PoolFireballExplosion : RenvaTra.ProgrammableResource.PRPool<FireballExplosion>
{
 
    public override void OnReturnedToPool ( FireballExplosion pInstance )
    {
        pInstance.Deactivate();
	}

    public override void OnFetchedFromPool ( FireballExplosion pInstance )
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
            if(poolHome.inUse[i] is FireballExplosion)
            {
                ReturnToPool((poolHome.inUse[i] as FireballExplosion));
            }
            else
            {
                UnityEngine.Debug.LogWarning(string.Format("Pool contains non FireballExplosion object: {0}", poolHome.inUse[i].name));
            }
        }
    }


}
