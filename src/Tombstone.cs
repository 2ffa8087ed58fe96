/*
 * Gravestone object that is placed on ground found by a downward raycast and is returned to its
 * pool when no ground lies within reach. Its look comes from a swag item: UpdateContent replaces
 * any earlier part collection with a fresh copy parented to the tombstone and applied to its rig.
 * Validation moves it to the Debris layer when that layer exists.
 */
using UnityEngine;

public class Tombstone : RenvaTra.ProgrammableValidation.PVMonoBehaviour
{
    public const float MAX_DISTANCE_GROUND = 10f;

    [SerializeField]
    LayerMask hitLayers;

    [SerializeField]
    SwagRigSimple rig;

    /// <summary>
    /// The layer is changed only when Debris exists, so a missing layer leaves it unchanged.
    /// </summary>
    protected override void OnValidation(RenvaTra.InCommon.OperationResultHandler pResultHandler)
    {
        if(AssertLayerExists("Debris"))
        {
            gameObject.layer = LayerMask.NameToLayer("Debris");
        }

        rig = GetComponent<SwagRigSimple>();
    }


    public void Deativate()
    {
        gameObject.SetActive(false);
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Place(Vector3 target, Vector3 backupPosition, Transform backupTransform, PoolTombstone tombstonePool)
    {
        // Casts straight down from target for at most MAX_DISTANCE_GROUND units, against hitLayers
        // only.
        RaycastHit2D hit = Physics2D.Raycast(target, -Vector2.up, MAX_DISTANCE_GROUND, hitLayers.value);
        if(hit.collider != null)
        {
            transform.position = hit.point;
            // Parenting to the hit object makes the tombstone follow that object if it moves.
            transform.parent = hit.transform;
        }
        else
        {
            tombstonePool.ReturnToPool(this);
        }
    }

    SwagItemPartCollection currentCollection = null;
    public void UpdateContent(SwagItem tombstone, Transform huskDump)
    {
        // A null item keeps the current look.
        if(tombstone == null)
        {
            return;
        }

        if(currentCollection != null)
        {
            currentCollection.Remove();
        }

        GameObject newTombstone = GameObject.Instantiate(tombstone.partCollection.gameObject);
        newTombstone.transform.parent = transform;
        currentCollection = newTombstone.GetComponent<SwagItemPartCollection>();
        currentCollection.Apply(rig);
    }
}
