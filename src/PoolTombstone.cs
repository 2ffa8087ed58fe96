/*
 * Fixed-size pool of tombstones that activates and deactivates each instance as it is fetched and
 * returned. It also keeps a list of every pooled tombstone, rebuilt whenever the pool size
 * changes, so UpdateContents can restyle idle and in-use tombstones alike.
 */
using System.Collections.Generic;

public class PoolTombstone : FixedSizePool<Tombstone>
{
    [System.NonSerialized]
    public List<Tombstone> tombstones = new List<Tombstone>();

    public override void OnReturnedToPool ( Tombstone pInstance )
    {
        pInstance.Deativate();
	}

    public override void OnFetchedFromPool ( Tombstone pInstance )
    {
        pInstance.Activate();
	}


    protected override void BeforePoolCreated ()
    {

	}

    protected override void OnPoolCreated ()
    {

	}


    protected override void OnPoolSizeChange ()
    {
        FillTombstones();

	}

    private void FillTombstones()
    {
        tombstones.Clear();
        UnityEngine.Component[] all = poolHome.GetAll();
        for(int i = 0 ; i < all.Length ; i++)
        {
            // The as cast stores null for any pooled component that is not a Tombstone.
            tombstones.Add(all[i] as Tombstone);
        }
    }

    public void UpdateContents(SwagItem tombstone, UnityEngine.Transform huskDump)
    {
        for(int i = 0 ; i < tombstones.Count ; i++)
        {
            tombstones[i].UpdateContent(tombstone,huskDump);
        }
    }


    /// <summary>
    /// Walks backwards so removals made while returning entries do not skip the next entry.
    /// </summary>
    public void ReturnAllToPool()
    {
        for(int i = poolHome.inUse.Count - 1 ; i >= 0 ; i--)
        {
            if(poolHome.inUse[i] is Tombstone)
            {
                ReturnToPool((poolHome.inUse[i] as Tombstone));
            }
            else
            {
                UnityEngine.Debug.LogWarning(string.Format("Pool contains non tombstone object: {0}", poolHome.inUse[i].name));
            }
        }
    }


}
