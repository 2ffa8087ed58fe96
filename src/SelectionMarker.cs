using UnityEngine;

public class SelectionMarker : MonoBehaviour
{
	public Transform target;

	private void LateUpdate()
	{
		if(target != null)
			transform.position = target.position;
	}
}
