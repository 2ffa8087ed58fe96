using UnityEngine;

/// <summary>
/// One player action read from a key.
/// </summary>
public class PlayerAction
{
	private KeyCode key;

	public PlayerAction(KeyCode pKey)
	{
		key = pKey;
	}

	public bool IsPressed	{ get { return Input.GetKey(key); } }
	public bool WasPressed	{ get { return Input.GetKeyDown(key); } }
	public bool WasReleased	{ get { return Input.GetKeyUp(key); } }
}
