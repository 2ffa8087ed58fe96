/*
 * Gives this object's world offset from root, which RelativePositionReceiver adds to another root.
 */
using UnityEngine;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

public class RelativePositionSource : PVMonoBehaviour
{
    public Transform root;

    protected override void OnValidation(OperationResultHandler pResultHandler)
    {
        AssertNotNull(root, "root");
    }

    public Vector3 GetRelativePosition()
    {
        return transform.position - root.position;
    }

}
