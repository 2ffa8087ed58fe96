/*
 * Keeps the tagged listener object alive across scene loads and copies its target's position and
 * rotation in each LateUpdate.
 */
using UnityEngine;

using RenvaTra.InCommon;
using RenvaTra.ProgrammableValidation;

using System;

[RequireComponent(typeof(AudioListener))]
public class BorrowedAudioListener : PVMonoBehaviour
{
	public const string TAG = "BorrowedAudioListener";

	[NonSerialized]
	public Transform target;

	protected override void OnValidation(OperationResultHandler pResultHandler)
	{
		if(AssertTagExists(TAG))
		{
			tag = TAG;
		}

		if(Application.isPlaying)
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	private void LateUpdate()
	{
		// Stays where it is until a holder assigns a target.
		if(target == null)return;
		
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
