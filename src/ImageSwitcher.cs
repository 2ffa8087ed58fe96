using UnityEngine;

/// <summary>
/// Shows only the child image at the given index.
/// </summary>
public class ImageSwitcher : MonoBehaviour
{
	public void SetImage(int pIndex)
	{
		for(int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(i == pIndex);
	}
}
