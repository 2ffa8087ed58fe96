/*
 * Moves its object onto the target after all Updates each frame, so it follows where the target
 * ended up.
 */
using UnityEngine;

public class SelectionMarker : MonoBehaviour
{
	public Transform target;

	private void LateUpdate()
	{
		transform.position = target.position;
	}
}
