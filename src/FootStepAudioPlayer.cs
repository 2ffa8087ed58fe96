/*
 * Plays the left-foot, right-foot and landing clips as one-shots on one AudioSource when called,
 * each only if sound is enabled and both the source and that clip are assigned.
 */
using UnityEngine;

using RenvaTra.InCommon;

public class FootStepAudioPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioSource audioSource;

	[SerializeField]
	private AudioClip leftFootClip;

	[SerializeField]
	private AudioClip rightFootClip;

	[SerializeField]
	private AudioClip landClip;

	public bool soundEnabled;

	public void LeftFootSFX()
	{
		if(soundEnabled && audioSource != null && leftFootClip != null)audioSource.PlayOneShot(leftFootClip);
	}

	public void RightFootSFX()
	{
		if(soundEnabled && audioSource != null && rightFootClip != null)audioSource.PlayOneShot(rightFootClip);
	}

	public void LandSFX()
	{
		if(soundEnabled && audioSource != null && landClip != null)audioSource.PlayOneShot(landClip);
	}

}
