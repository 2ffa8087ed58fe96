/*
 * Each LateUpdate, while updatePosition is set, places this object at root's position plus the
 * source's offset from its own root.
 */
using UnityEngine;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

public class RelativePositionReceiver : PVMonoBehaviour
{
    [SerializeField]
    Transform root;

    [SerializeField]
    RelativePositionSource source;

    public bool updatePosition = true;

    protected override void OnValidation(OperationResultHandler pResultHandler)
    {
        AssertNotNull(root, "root");
    }

    void LateUpdate()
    {
        if(updatePosition)
        {
            UpdatePosition();
        }
    }

    private void UpdatePosition()
    {
        // Example: a source 2 units right of its root, with this root at (5,0,0), gives (7,0,0).
        transform.position = source.GetRelativePosition() + root.position;
    }

}
