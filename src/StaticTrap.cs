using UnityEngine;

/// <summary>
/// A trap that stays in place and kills the player on touch; Reset starts its animation (its attack
/// pattern) over, when it has one.
/// </summary>
public class StaticTrap : MonoBehaviour
{
	[SerializeField]
	private Animator animator;

	public virtual void Reset()
	{
		if(animator != null)
		{
			animator.Rebind();
		}
	}
}
