/*
 * Binds each action to one fixed key and reads that key from Unity's Input each time a property is
 * read.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's actions on the keyboard.
/// </summary>
public class PlayerInput
{
	public PlayerAction Run				= new PlayerAction(KeyCode.RightArrow);
	public PlayerAction Jump			= new PlayerAction(KeyCode.Space);
	public PlayerAction Command			= new PlayerAction(KeyCode.Escape);
	public PlayerAction PlaceCheckpoint	= new PlayerAction(KeyCode.F);
	public PlayerAction SelectionLeft	= new PlayerAction(KeyCode.LeftArrow);
	/// <summary>
	/// Shares RightArrow with Run, so one press reads both as running and as a move right.
	/// </summary>
	public PlayerAction SelectionRight	= new PlayerAction(KeyCode.RightArrow);
	public PlayerAction SelectionUp		= new PlayerAction(KeyCode.UpArrow);
	public PlayerAction SelectionDown	= new PlayerAction(KeyCode.DownArrow);
	public PlayerAction SelectionOK		= new PlayerAction(KeyCode.Return);
	public PlayerAction SelectionCancel	= new PlayerAction(KeyCode.Backspace);
	public PlayerAction TabLeft			= new PlayerAction(KeyCode.Q);
	public PlayerAction TabRight		= new PlayerAction(KeyCode.E);

	public bool AnyWasPressed
	{
		get
		{
			// Builds the array anew on each read. It is true on the frame any of the twelve
			// actions' keys goes down.
			return Array.Exists(new PlayerAction[] { Run, Jump, Command, PlaceCheckpoint, SelectionLeft, SelectionRight,
				SelectionUp, SelectionDown, SelectionOK, SelectionCancel, TabLeft, TabRight }, p => p.WasPressed);
		}
	}
}
