/*
 * Orthographic follow camera that frames the bounding box of its targets on each FixedUpdate,
 * smoothing the box centre into its position and the box size into its orthographic size. Target x
 * values are clamped so they are never below minX. The left-side collider object is active only
 * while the camera sits within one unit of that limit. AddTarget keeps duplicates out of the list.
 */
using UnityEngine;
using System.Collections.Generic;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

[RequireComponent(typeof(Camera))]
public class FollowCamera : PVMonoBehaviour
{
	public const string TAG = "FollowCamera";

    [SerializeField]
	private float							smoothTimePosition = 0.1F;

    [SerializeField]
	private float 							smoothTimeOrtographicSize = 0.1F;

    [SerializeField]
	private float 							ortographicSizePadding = 4F;

    [SerializeField]
	private float 							minimumCameraOrtographicSize = 10F;

    [SerializeField]
	private List<Transform>					targets;

    [SerializeField]
    private Vector3							velocity = Vector3.one;

    [SerializeField]
    private Vector3							centerObjectsPosition;

    private Vector2							lowestPositions;

    private Vector2							highestPositions;

    public float							minX;

    public GameObject						leftSideCollider;

    private float							ortographicSizeChangeVelocity = 1F;

    protected override void OnValidation(OperationResultHandler pResultHandler)
	{
		if(AssertTagExists(TAG))
		{
			gameObject.tag = TAG;
		}
	}
	
	public void AddTarget(Transform target)
	{
		if(!targets.Contains(target))targets.Add(target);
	}
	
	public void RemoveTarget(Transform target)
	{
		targets.Remove(target);
	}
	  
	
    
    void FixedUpdate()
    {
        // With no targets the camera keeps its last position and size.
        if (targets.Count == 0) return;
        // Seeds the box with the first target, clamped, so the loop only has to widen it.
        lowestPositions = targets[0].position;
		lowestPositions.x = Mathf.Max(lowestPositions.x, minX);
        highestPositions = lowestPositions;
        for (int i = 0; i < targets.Count; i++)
        {
            Vector3 position = targets[i].position;
            position.x = Mathf.Max(minX, position.x);
            if (position.x < lowestPositions.x) lowestPositions.x = position.x;
            if (position.y < lowestPositions.y) lowestPositions.y = position.y;
            if (position.x > highestPositions.x) highestPositions.x = position.x;
            if (position.y > highestPositions.y) highestPositions.y = position.y;
        }


		//calculate position of all objects
        centerObjectsPosition 		= new Vector2(lowestPositions.x + (highestPositions.x - lowestPositions.x) / 2, lowestPositions.y + (highestPositions.y - lowestPositions.y) / 2);
        
		//position camera there
		transform.position 			= SmoothDamp(transform.position, centerObjectsPosition, ref velocity, smoothTimePosition);

		//calculate how big the camera would be to cover all objects
        float aolWidth = highestPositions.x - lowestPositions.x;
        float aolHeight = highestPositions.y - lowestPositions.y;
        float aolAspect = aolWidth / aolHeight;
        // Picks the limiting side. For a 20x5 box with camera aspect 2, the box aspect of 4
        // exceeds 2, so 20/2 = 10 is halved to a half-height of 5; otherwise the box height is
        // halved directly.
        float cameraSizeMatchingAol = (aolAspect > GetComponent<Camera>().aspect ? aolWidth / GetComponent<Camera>().aspect : aolHeight) / 2;

		// Clamped to the minimum and then padded, so with the defaults a half-height of 5 becomes
		// max(5,10)+4 = 14.
		float newOrthographicSize = Mathf.Max(cameraSizeMatchingAol, minimumCameraOrtographicSize) + ortographicSizePadding;

		GetComponent<Camera>().orthographicSize = Mathf.SmoothDamp(GetComponent<Camera>().orthographicSize, newOrthographicSize, ref ortographicSizeChangeVelocity, smoothTimeOrtographicSize);

        // The collider changes state only when the camera crosses minX + 1 in either direction.
        if (leftSideCollider.activeSelf)
        {
			if (transform.position.x > minX + 1)
            {
                leftSideCollider.SetActive(false);
            }
        }
        else
        {
			if(transform.position.x <= minX + 1) leftSideCollider.SetActive(true);
        }
    }

    /// <summary>
    /// Works on x and y only; the Vector2 result assigned to the position carries z = 0.
    /// </summary>
    private Vector2 SmoothDamp(Vector2 from, Vector2 to, ref Vector3 velocity, float duration)
    {
        return Vector3.SmoothDamp(from, to, ref velocity, duration);
    }
}
