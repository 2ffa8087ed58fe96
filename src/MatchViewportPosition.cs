/*
 * Moves a transform so that it shows at the same viewport spot in one camera as a source transform
 * shows in another. Align does nothing unless both cameras and both transforms are set and the
 * cameras share a projection mode, so it can be called every frame while references are missing.
 */
using UnityEngine;

public class MatchViewportPosition
{
    private Camera cameraSelf;
    private Camera cameraMatch;

    private Transform moveTransform;
    private Transform sourceTransform;


    private bool matchX = true;
    private bool matchY = true;
    private bool matchZ = true;

    public MatchViewportPosition(Camera cameraSelf, Camera cameraMatch, Transform moveTransform, Transform sourceTransform)
    {
        this.cameraSelf = cameraSelf;
        this.cameraMatch = cameraMatch;
        this.moveTransform = moveTransform;
        this.sourceTransform = sourceTransform;
    }

    public void ChangeSource(Transform sourceTransform)
    {
        this.sourceTransform = sourceTransform;
    }

    /// <summary>
    /// Warnings print only when printWarnings is set to true; otherwise the checks fail silently.
    /// </summary>
    private bool CheckValid()
    {
        bool printWarnings = false;

        if(cameraSelf == null)
        {
            if(printWarnings)
            {
                UnityEngine.Debug.LogWarning(string.Format("cameraSelf is null"));
            }
            return false;
        }

        if(cameraMatch == null)
        {
            if(printWarnings)
            {
                UnityEngine.Debug.LogWarning(string.Format("cameraMatch is null"));
            }
            return false;
        }

        if(moveTransform == null)
        {
            if(printWarnings)
            {
                UnityEngine.Debug.LogWarning(string.Format("moveTransform is null"));
            }
            return false;
        }

        if(sourceTransform == null)
        {
            if(printWarnings)
            {
                UnityEngine.Debug.LogWarning(string.Format("matchTransform is null"));
            }
            return false;
        }

        // Mixed orthographic and perspective cameras are rejected.
        if(cameraSelf.orthographic != cameraMatch.orthographic)
        {
            if(printWarnings)
            {
                UnityEngine.Debug.LogWarning(string.Format("cameraSelf({0}) and cameraMatch({1}) have different projection modes. Not handled", cameraSelf.name, cameraMatch.name));
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// The viewport point's z is its distance from cameraMatch, and ViewportToWorldPoint places the
    /// result that same distance in front of cameraSelf. Example: a source at the centre of
    /// cameraMatch, 10 units away, lands at the centre of cameraSelf, 10 units away.
    /// </summary>
    public void Align()
    {
        if(!CheckValid())
        {
            return;
        }

        Vector3 viewPosition = cameraMatch.WorldToViewportPoint(sourceTransform.position);
        Vector3 moveWorld = cameraSelf.ViewportToWorldPoint(viewPosition);

        // Axes that are not matched keep the moved transform's current world coordinate.
        if(!matchX)
        {
            moveWorld.x = moveTransform.position.x;
        }

        if(!matchY)
        {
            moveWorld.y = moveTransform.position.y;
        }

        if(!matchZ)
        {
            moveWorld.z = moveTransform.position.z;
        }


        moveTransform.position = moveWorld;
    }
}
