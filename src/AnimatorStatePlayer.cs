using UnityEngine;

/// <summary>
/// Plays animationStateName on its Animator when enabled and whenever the name changes.
/// </summary>
public class AnimatorStatePlayer : MonoBehaviour
{
	public string animationStateName;
	private string played;

	private void OnEnable()
	{
		played = null;
	}

	private void Update()
	{
		if(played != animationStateName)
			GetComponent<Animator>().Play(played = animationStateName);
	}
}
