/*
 * Copies the source's local position, rotation and scale onto this transform in LateUpdate, after
 * all Update calls have run; validation reports a failure when source is unset.
 */
using UnityEngine;
using RenvaTra.InCommon;

public class CopyTransform : RenvaTra.ProgrammableValidation.PVMonoBehaviour
{
    [SerializeField]
    Transform source;

    protected override void OnValidation(OperationResultHandler pResultHandler)
    {
        if(source == null)
        {
            pResultHandler(new OperationResultMessage(){ success= false, message=string.Empty, source=this});
        }
    }

    void LateUpdate()
    {
        transform.localPosition = source.localPosition;
        transform.localRotation = source.localRotation;
        transform.localScale = source.localScale;
    }
}
