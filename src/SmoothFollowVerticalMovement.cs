/*
 * Smoothly tracks only the target's height each frame and keeps its own x and z; validation
 * reports an unassigned target.
 */
using UnityEngine;


using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;

public class SmoothFollowVerticalMovement : PVMonoBehaviour
{
	[SerializeField]
	private Transform target;

	[SerializeField]
	private float smoothTime;

	private Vector3 currentVelocity;

	protected override void OnValidation(OperationResultHandler pResultHandler)
	{
		AssertNotNull(pObject:target, pName:"Target");
	}

	private void Update()
	{
		Vector3 targetPosition 		= target.position;
		targetPosition.x 			= transform.position.x;
		targetPosition.z 			= transform.position.z;
		
		// currentVelocity persists between frames, which SmoothDamp needs to ease continuously.
		transform.position 	= Vector3.SmoothDamp(transform.position, targetPosition, ref currentVelocity, smoothTime);
	}
}
