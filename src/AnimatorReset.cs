using UnityEngine;

/// <summary>
/// Puts its Animator back in the start state.
/// </summary>
public class AnimatorReset : MonoBehaviour
{
	[SerializeField]
	private string startState;

	public void ResetState()
	{
		GetComponent<Animator>().Play(startState, 0, 0f);
	}
}
