using System;
using UnityEngine;

/// <summary>
/// Calls onEnter and onExit when the player enters and leaves this object's trigger.
/// </summary>
public class TriggerZone : MonoBehaviour
{
	public Action onEnter;
	public Action onExit;

	void OnTriggerEnter2D(Collider2D pOther)
	{
		if(pOther.GetComponent<Player>() != null)
		{
			onEnter?.Invoke();
		}
	}

	void OnTriggerExit2D(Collider2D pOther)
	{
		if(pOther.GetComponent<Player>() != null)
		{
			onExit?.Invoke();
		}
	}
}
